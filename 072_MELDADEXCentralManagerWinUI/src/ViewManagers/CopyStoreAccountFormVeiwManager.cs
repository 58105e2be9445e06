/*
 * Builds a small dialog that lists stores and returns the ones the user picks. SetContext supplies
 * the store list and must be called before the form loads, because OnformLoad fills the list view
 * from it. Initialize creates the labels, list and buttons on the given form. OK packs the
 * selected items into an IdAndName array on the form's copyStoreList and closes with
 * DialogResult.OK. Cancel closes with DialogResult.Cancel and leaves copyStoreList unwritten.
 */
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// The type argument is the form class this manager configures. The card view manager does the
    /// shared setup, and its toolbar is hidden.
    /// </summary>
    public class CopyStoreAccountFormVeiwManager : IViewManager<CopyStoreAccountDetailFormViewManager>
    {
        #region variables

        /// <summary>
        /// Set by SetContext and read only in OnformLoad. If it is still null there, the foreach
        /// throws NullReferenceException.
        /// </summary>
        private StoreAndStoreGroupListModel[] _StoreList;
        private readonly BaseCardViewManager _cardViewManager;
        private readonly GLAccountDetailController _controller;
        private CopyStoreAccountDetailFormViewManager _form;
        private DetailContext _context;

        #endregion
        public CopyStoreAccountFormVeiwManager(BaseCardViewManager cardViewManager)
        {
            this._cardViewManager = cardViewManager;
        }

        /// <summary>
        /// Returns this so the call can be chained, for example onto construction.
        /// </summary>
        public CopyStoreAccountFormVeiwManager SetContext(DetailContext context, StoreAndStoreGroupListModel[] StoreList)
        {
            this._context = context;
            this._StoreList = StoreList;

            return this;
        }
        /// <summary>
        /// Each store becomes one list item, with its ID as a string in Key and its name in Value.
        /// </summary>
        private void OnformLoad(object sender, EventArgs e)
        {
            foreach (StoreAndStoreGroupListModel item in _StoreList)
            {
                Infragistics.Win.UltraWinListView.UltraListViewItem litem = new Infragistics.Win.UltraWinListView.UltraListViewItem();
                // The ID travels as a string and is parsed back with Convert.ToInt16 in onOKClick,
                // so an ID outside -32768..32767 makes that parse throw OverflowException.
                litem.Key = Convert.ToString(item.ID);
                litem.Value = Convert.ToString(item.Name);
                lstStoreGroup.Items.Add(litem);
            }
        }

        /// <summary>
        /// The caller sees DialogResult.Cancel, and copyStoreList is not written.
        /// </summary>
        private void onCancelClick(object sender, EventArgs e)
        {
            _form.DialogResult = DialogResult.Cancel;
            _form.Close();
        }

        /// <summary>
        /// The array is sized to the selection count, and i advances as each selected item is
        /// copied in. Example: with items keyed "3" and "7" selected, the array holds IdAndName(3,
        /// name) and IdAndName(7, name).
        /// </summary>
        private void onOKClick(object sender, EventArgs e)
        {
            int i = 0;
            // When nothing is selected, a prompt appears; choosing OK on it returns and leaves the
            // dialog open so a selection can be made.
            if ((lstStoreGroup.SelectedItems.Count() == 0) && MessageBox.Show(CentralResource.MSG_PLZ_SELECT_STORES, CentralResource.LBL_COPYSTORE_ACCOUNTS, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
            {
                return;
            }

            Models.IdAndName[] copystoreList = new Models.IdAndName[lstStoreGroup.SelectedItems.Count()];
            foreach (var item in lstStoreGroup.SelectedItems)
            {
                copystoreList[i] = new Models.IdAndName(Convert.ToInt16(item.Key), Convert.ToString(item.Value));
                i++;
            }
            // copyStoreList is filled before DialogResult is set to OK, so a caller that checks
            // for OK finds the selection ready.
            _form.copyStoreList = copystoreList;
            _form.DialogResult = DialogResult.OK;
            _form.Close();
        }
        #region IViewManager Implementation 
        /// <summary>
        /// Stores the form, lets the card manager initialize it, and then builds this dialog's own
        /// controls on it.
        /// </summary>
        public void Initialize(CopyStoreAccountDetailFormViewManager form, IContainer container)
        {
            // init instances
            _form = form;

            // initialize shared controller
            _cardViewManager.Initialize(form, container);
            // The shared toolbar is hidden; the dialog is driven only by its own OK and Cancel
            // buttons.
            _cardViewManager.ToolBar.Visible = false;

            #region init controls

            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.lstStoreGroup = new Infragistics.Win.UltraWinListView.UltraListView();
            this.lblStore = new Infragistics.Win.Misc.UltraLabel();
            this.lblStatement = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.lstStoreGroup)).BeginInit();
            // Layout is suspended while the controls are configured and resumed at the end of this
            // method.
            _form.SuspendLayout();

            #endregion 
            #region ButtonOK
            this.btnOK.Location = new System.Drawing.Point(35, 342);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(76, 22);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = AppResource.BTN_OK;
            this.btnOK.Click += new System.EventHandler(this.onOKClick);

            #endregion
            #region ButtonCancel
            this.btnCancel.Location = new System.Drawing.Point(117, 342);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(76, 22);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = AppResource.BTN_CANCEL;
            this.btnCancel.Click += new System.EventHandler(this.onCancelClick);
            #endregion
            #region Store Listing

            this.lstStoreGroup.Location = new System.Drawing.Point(12, 75);
            this.lstStoreGroup.Name = "ultraListView1";
            this.lstStoreGroup.Size = new System.Drawing.Size(187, 261);
            this.lstStoreGroup.TabIndex = 2;
            this.lstStoreGroup.Text = "ultraListView1";
            // Details view lists items as rows, and the zero image sizes reserve no space for
            // images.
            this.lstStoreGroup.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.lstStoreGroup.ViewSettingsDetails.ColumnHeaderImageSize = new System.Drawing.Size(0, 0);
            this.lstStoreGroup.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);
            #endregion
            #region lblStore
            this.lblStore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStore.Location = new System.Drawing.Point(12, 50);
            this.lblStore.Name = "lblStore";
            this.lblStore.Size = new System.Drawing.Size(187, 19);
            this.lblStore.TabIndex = 3;
            this.lblStore.Text = CentralResource.LBL_STORE_NAME;
            #endregion

            this.lblStatement.Location = new System.Drawing.Point(12, 5);
            this.lblStatement.Name = "lblStatement";
            this.lblStatement.Size = new System.Drawing.Size(187, 39);
            this.lblStatement.TabIndex = 4;
            this.lblStatement.Text = "Select the store[s] you wish to copy accounts to and then press OK";

            #region Detail Form 


            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            _form.ClientSize = new System.Drawing.Size(211, 377);
            _form.Controls.Add(this.lblStatement);
            _form.Controls.Add(this.lblStore);
            _form.Controls.Add(this.lstStoreGroup);
            _form.Controls.Add(this.btnCancel);
            _form.Controls.Add(this.btnOK);
            _form.MaximizeBox = false;
            _form.MinimizeBox = false;
            _form.Name = "TEST";
            // Filling the list waits for Load, so SetContext may come after Initialize as long as
            // it comes before the form is shown.
            _form.Load += new System.EventHandler(this.OnformLoad);
            _form.Icon = Resources.Account_Groups_2_16;
            _form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            _form.Text = CentralResource.LBL_COPYSTORE_ACCOUNTS;

            ((System.ComponentModel.ISupportInitialize)(this.lstStoreGroup)).EndInit();
            _form.ResumeLayout(false); 
            #endregion

        }
        #endregion

        #region controls variables
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.UltraWinListView.UltraListView lstStoreGroup;
        private Infragistics.Win.Misc.UltraLabel lblStore;
        private Infragistics.Win.Misc.UltraLabel lblStatement;
        #endregion
    }
}
