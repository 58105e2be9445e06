/*
 * Builds and runs a small modal dialog for entering or editing one invoice GL account line.
 * Initialize creates the editors on the supplied form, lays them out beside the shared card
 * toolbar, and wires the toolbar click and form load handlers. The incoming record, or null for a
 * new entry, is read from the form's Result, and OnFormLoad fills the account-type list and copies
 * that record into the editors. On SAVE1, GetFillGLAccountDetails validates the editors and builds
 * a fresh model that replaces Result, and the form closes with DialogResult.OK; CLOSE closes it
 * with DialogResult.Cancel. Initialize must run before the form is shown, because the load handler
 * and the controls it touches only exist after it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// The outcome is left on the form itself: Result carries the built model and DialogResult
    /// tells OK from Cancel.
    /// </summary>
    public class InvoiceGLAccountDetailFormViewManager : MELDADEX.Central.Manager.WinBase.IViewManager<MELDADEX.Central.Manager.WinUI.Forms.InvoiceGLAccountDetailForm>
    {
        #region Fields

        /// <summary>
        /// Taken from the form's Result on load and replaced by a new instance on each successful
        /// validation.
        /// </summary>
        public Invoice_GLAccountModel _invGLAccount;
        private readonly GLAccountDetailController _controller;
        /// <summary>
        /// Id of the record being edited, copied from the incoming model on load; it stays 0 when
        /// Result was null, so a new entry is saved with ID 0.
        /// </summary>
        private int AccID;
        /// <summary>
        /// Owns the ribbon toolbar; its Initialize must run on the form before this class changes
        /// ToolBar settings or hooks ToolClick.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        private InvoiceGLAccountDetailForm _form;

        #endregion

        #region Constructors
        public InvoiceGLAccountDetailFormViewManager(BaseCardViewManager cardViewManager, GLAccountDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Checks the two required editors in order, account type first. On the first failure it
        /// shows a message, focuses that editor and returns false without touching _invGLAccount;
        /// on success it builds a new model from the editors and AccID and returns true.
        /// </summary>
        private bool GetFillGLAccountDetails()
        {
            if (cmbAccType.Value == null)
            {
                MessageBox.Show("Account Type cannot be blank");
                cmbAccType.Focus();
                return false;
            }
            // A number made only of spaces counts as blank here.
            if (string.IsNullOrEmpty(txtAccNumber.Text.Trim()))
            {
                MessageBox.Show("Account Number cannot be blank");
                txtAccNumber.Focus();
                return false;
            }
            _invGLAccount = new Invoice_GLAccountModel();
            // Both the display text and the position are stored: picking "Freight" gives Type
            // "Freight" and AccountType 4, because OnFormLoad adds the items in order so that each
            // item's position equals its value.
            _invGLAccount.Type = cmbAccType.Text;
            _invGLAccount.AccountType = cmbAccType.SelectedIndex;
            _invGLAccount.AccountNo = Convert.ToString(txtAccNumber.Value);
            _invGLAccount.Description = Convert.ToString(txtDescription.Value);
            _invGLAccount.ID = AccID;
            return true;
        }
        #endregion

        #region Events

        /// <summary>
        /// Only SAVE1 and CLOSE act; any other toolbar key is ignored.
        /// </summary>
        private void ToolBar_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "SAVE1":
                    // A failed validation leaves the dialog open with the input intact, with focus
                    // on the field to correct.
                    if (GetFillGLAccountDetails())
                    {
                        // The validated model goes back through Result, the same property
                        // OnFormLoad read the incoming record from.
                        _form.Result = _invGLAccount;
                        _form.DialogResult = DialogResult.OK;
                        _form.Close();
                    }
                    break;
                case "CLOSE":
                    _form.DialogResult = DialogResult.Cancel;
                    _form.Close();
                    break;
            }
        }
        /// <summary>
        /// Runs on form load, after Initialize has created the editors. It rebuilds the value list,
        /// then copies the incoming record, if any, into the editors; with a null Result the
        /// editors stay empty and AccID keeps 0.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            // Values 0 to 6 equal their positions. Both the SelectedIndex assignment below and
            // GetFillGLAccountDetails depend on that, so inserting an item out of order would
            // shift the saved AccountType numbers.
            ValueList cmbType = new ValueList();
            cmbType.ValueListItems.Add(0, "Control");
            cmbType.ValueListItems.Add(1, "Stock");
            cmbType.ValueListItems.Add(2, "Non Stock");
            cmbType.ValueListItems.Add(3, "Stock Adj.");
            cmbType.ValueListItems.Add(4, "Freight");
            cmbType.ValueListItems.Add(5, "Discount");
            cmbType.ValueListItems.Add(6, "Tax");
            cmbAccType.ValueList = cmbType;

            _invGLAccount = _form.Result;

            if (_invGLAccount != null)
            {
                // Selecting by index instead of by value works only because of that matching
                // order.
                cmbAccType.SelectedIndex = _invGLAccount.AccountType;
                txtAccNumber.Value = _invGLAccount.AccountNo;
                txtDescription.Value = _invGLAccount.Description;
                AccID = _invGLAccount.ID;
            }
        }
        #endregion

        /// <summary>
        /// Builds the dialog in designer order. The card view manager sets up the form and toolbar
        /// first, then the editors and labels are created and configured between BeginInit/EndInit
        /// and SuspendLayout/ResumeLayout, and finally the Load and ToolClick handlers are
        /// attached.
        /// </summary>
        public void Initialize(InvoiceGLAccountDetailForm form, IContainer container)
        {
            _form = form;

            #region UI Layout
            this._cardViewManager.Initialize(form, container);
            cmbAccType = new UltraComboEditor();
            txtAccNumber = new UltraTextEditor();
            txtDescription = new UltraTextEditor();
            lblDesc = new Infragistics.Win.Misc.UltraLabel();
            lblAccNumber = new Infragistics.Win.Misc.UltraLabel();
            lblAccountType = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAccType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAccNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription)).BeginInit();
            this._form.SuspendLayout();

            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            // 
            // mainToolbarsManager
            // 
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            // 
            // ApplicationMenu
            // 
            appearance1.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance1;
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            appearance2.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance2;
            // 
            // Ribbon
            // 
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            this._cardViewManager.ToolBar.ToolbarSettings.ForceSerialization = true;
            // Hidden keys cannot be clicked, and the click handler has no case for them.
            this._cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Visible = false;
            this._cardViewManager.ToolBar.Tools["SAVE3"].SharedProps.Visible = false;
            this._cardViewManager.ToolBar.Tools["Refresh"].SharedProps.Visible = false;
            this._cardViewManager.ToolBar.ToolClick += new ToolClickEventHandler(this.ToolBar_ToolClick);
            // 
            // cmbAccType
            // 
            this.cmbAccType.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbAccType.Location = new System.Drawing.Point(105, 159);
            this.cmbAccType.Name = "cmbAccType";
            this.cmbAccType.Size = new System.Drawing.Size(262, 21);
            this.cmbAccType.TabIndex = 9;

            // 
            // txtAccNumber
            // 
            this.txtAccNumber.Location = new System.Drawing.Point(105, 186);
            this.txtAccNumber.Name = "txtAccNumber";
            this.txtAccNumber.Size = new System.Drawing.Size(262, 21);
            this.txtAccNumber.TabIndex = 11;
            // Typed input is capped at 20 characters for the number and 50 for the description.
            this.txtAccNumber.MaxLength = 20;
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(105, 213);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(262, 21);
            this.txtDescription.TabIndex = 13;
            this.txtDescription.MaxLength = 50;
            // 
            // lblDesc
            // 
            this.lblDesc.Location = new System.Drawing.Point(14, 215);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(100, 23);
            this.lblDesc.TabIndex = 14;
            this.lblDesc.Text = "Description";
            // 
            // lblAccNumber
            // 
            this.lblAccNumber.Location = new System.Drawing.Point(14, 186);
            this.lblAccNumber.Name = "lblAccNumber";
            this.lblAccNumber.Size = new System.Drawing.Size(100, 23);
            this.lblAccNumber.TabIndex = 12;
            this.lblAccNumber.Text = "Account Number";
            // 
            // lblAccountType
            // 
            this.lblAccountType.Location = new System.Drawing.Point(14, 157);
            this.lblAccountType.Name = "lblAccountType";
            this.lblAccountType.Size = new System.Drawing.Size(100, 23);
            this.lblAccountType.TabIndex = 10;
            this.lblAccountType.Text = "Account Type";
            // 
            // InvoiceGLAccountDetail
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(400, 260);
            this._form.Controls.Add(this.cmbAccType);
            this._form.Controls.Add(this.txtAccNumber);
            this._form.Controls.Add(this.txtDescription);
            this._form.Controls.Add(this.lblDesc);
            this._form.Controls.Add(this.lblAccNumber);
            this._form.Controls.Add(this.lblAccountType);
            this._form.Name = "InvoiceGLAccount";
            this._form.Text = "Invoice GL Account";
            // Each call moves a control to the front, so cmbAccType ends at index 0 and all labels
            // sit behind the editors. This matters because the labels are 100 wide at x 14,
            // reaching x 114, and overlap the editors that start at x 105.
            this._form.Controls.SetChildIndex(this.lblAccountType, 0);
            this._form.Controls.SetChildIndex(this.lblAccNumber, 0);
            this._form.Controls.SetChildIndex(this.lblDesc, 0);
            this._form.Controls.SetChildIndex(this.txtDescription, 0);
            this._form.Controls.SetChildIndex(this.txtAccNumber, 0);
            this._form.Controls.SetChildIndex(this.cmbAccType, 0);
            this._form.StartPosition = FormStartPosition.CenterScreen;
            this._form.FormBorderStyle = FormBorderStyle.FixedSingle;
            this._form.Icon = Properties.Resources.SETTING_Icon;

            this._form.Load += new System.EventHandler(this.OnFormLoad);
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAccType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAccNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription)).EndInit();
            // ResumeLayout(false) skips an immediate layout pass, and PerformLayout then lays out
            // all controls once.
            this._form.ResumeLayout(false);
            this._form.PerformLayout();
            #endregion

        }


        #region UI Members
        private UltraComboEditor cmbAccType;
        private UltraTextEditor txtAccNumber;
        private UltraTextEditor txtDescription;
        private Infragistics.Win.Misc.UltraLabel lblDesc;
        private Infragistics.Win.Misc.UltraLabel lblAccNumber;

        private Infragistics.Win.Misc.UltraLabel lblAccountType;
        #endregion
    }
}
