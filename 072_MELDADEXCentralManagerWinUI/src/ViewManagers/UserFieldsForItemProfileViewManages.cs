/*
 * Hosts a user-fields editing control in a detail form that shares the card toolbar from
 * BaseCardViewManager. Initialize docks the control inside a panel that fills the form and wires
 * Load and toolbar clicks. Load derives a profile number from the context ID and asks the control
 * to load its fields, leaving SAVE1 as the only visible save action. Saving opens a SQL connection
 * and passes a single transaction to the control's SaveRecord, so its writes commit or roll back
 * together. The result sets the form's DialogResult. SetContext must be called before the form
 * loads.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.RMSPOP.Forms;
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public class UserFieldsForItemProfileViewManages: IViewManager<UserFieldsDetailForm>
    {
        private readonly BaseCardViewManager _cardViewManager;
        private UserFieldsDetailForm _form;
        private DetailContext _context;

        public UserFieldsForItemProfileViewManages(BaseCardViewManager cardViewManager)
        {
            this._cardViewManager = cardViewManager;
        }

        /// <summary>
        /// Public, so code holding this manager can reach the hosted user-fields control directly.
        /// </summary>
        public MELDADEX.Central.Manager.WinUI.UserControls.UserFields ctlUserFields1;
        private Infragistics.Win.Misc.UltraPanel ultraPanel1;

        public void Initialize(UserFieldsDetailForm form, System.ComponentModel.IContainer container)
        {
            this._form = form;
            _cardViewManager.Initialize(form, container);

            Infragistics.Win.Appearance Appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.ctlUserFields1 = new MELDADEX.Central.Manager.WinUI.UserControls.UserFields();
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            // Layout is suspended on the panel's client area, the panel and the form, and resumed
            // in the same nesting order at the end of this method.
            this.ultraPanel1.ClientArea.SuspendLayout();
            this.ultraPanel1.SuspendLayout();
            form.SuspendLayout();
            // 
            // ToolBar
            // 
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            // 
            // ApplicationMenu2010_ForPOSMainUltraToolbarsManager
            // 
            Appearance37.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = Appearance37;
            Appearance38.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = Appearance38;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            // Like the menu setting above, this marks the toolbar settings to be serialized even
            // when they hold default values.
            this._cardViewManager.ToolBar.ToolbarSettings.ForceSerialization = true;
            this._cardViewManager.ToolBar.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(OnToolBarToolClick);
            // 
            // ultraPanel1
            // 
            // 
            // ultraPanel1.ClientArea
            // 
            this.ultraPanel1.ClientArea.Controls.Add(this.ctlUserFields1);
            // Both the panel and the control dock Fill, so the 846×461 sizes are replaced by
            // whatever space the form gives them.
            this.ultraPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraPanel1.Location = new System.Drawing.Point(0, 0);
            this.ultraPanel1.Name = "ultraPanel1";
            this.ultraPanel1.Size = new System.Drawing.Size(846, 461);
            this.ultraPanel1.TabIndex = 1;
            // 
            // ctlUserFields1
            // 
            this.ctlUserFields1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlUserFields1.Location = new System.Drawing.Point(0, 0);
            this.ctlUserFields1.Name = "ctlUserFields1";
            this.ctlUserFields1.Size = new System.Drawing.Size(846, 461);
            this.ctlUserFields1.TabIndex = 0;
            // 
            // UserFieldsDetailForm
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(690, 423);
            this._form.Controls.Add(this.ultraPanel1);
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this._form.Icon = Resources.Tares;
            this._form.Name = "UserFieldsDetailForm";
            this._form.Text = "User Fields";
            // Moving the panel to z-order index 0 makes it dock last, so it fills only the space
            // left after the other docked controls the card setup may have added.
            this._form.Controls.SetChildIndex(this.ultraPanel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            this.ultraPanel1.ClientArea.ResumeLayout(false);
            this.ultraPanel1.ResumeLayout(false);
            this._form.ResumeLayout(false);

            // User fields are loaded on Load, so SetContext must have run by the time the form is
            // shown.
            this._form.Load += OnFormLoadAsync;
        }

        public UserFieldsForItemProfileViewManages SetContext(DetailContext context)
        {
            this._context = context;
            return this;
        }

        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            // For a context ID of 7, the profile number passed to the control is 70.
            int profileID = _context.ID * 10; // To avoid collision with ItemProfileID

            // The profile's fields are loaded first, then the user-field data, in that order.
            ctlUserFields1.LoadProfileUserFields(profileID);
            ctlUserFields1.LoadUserField();
            // Only the plain save button stays visible; the save-and-new and save-and-stay
            // variants are hidden for this form.
            _cardViewManager.ToolBar.Tools["SAVE1"].SharedProps.Visible = true;
            _cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["SAVE3"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["REFRESH"].SharedProps.Visible = false;
        }

        /// <summary>
        /// Only SAVE1 is handled. The save buttons are refreshed after SaveUserField whether it
        /// succeeded or not, because that method handles its own errors.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "SAVE1":
                    SaveUserField();
                    this._cardViewManager.changeTracking.RefreshSaveButtons();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Opens a connection from the global connection string and starts one transaction that
        /// every write in SaveRecord shares. On success it commits and sets DialogResult to OK,
        /// which closes the form when it was shown modally. On any caught exception it rolls back
        /// and sets None so the form stays open.
        /// </summary>
        private void SaveUserField()
        {
            using (SqlConnection sqlConn = new SqlConnection(Global.ConnectionString))
            {
                SqlTransaction sqlTrans = null;
                sqlConn.Open();
                sqlTrans = sqlConn.BeginTransaction();
                try
                {
                    ctlUserFields1.SaveRecord(sqlTrans);

                    sqlTrans.Commit();
                    sqlConn.Close();

                    this._form.DialogResult = DialogResult.OK;
                }
                catch (MELDADEX.APP.Core.ValidationException ex)
                {
                    GlobalRMS.HandleValidation(ex.Message);
                    sqlTrans.Rollback();
                    sqlConn.Close();
                    this._form.DialogResult = DialogResult.None;
                }
                catch (InvalidOperationException ex)
                {
                    sqlTrans.Rollback();
                    sqlConn.Close();
                    this._form.DialogResult = DialogResult.None;
                    MessageBox.Show(this._form, ex.Message, this._form.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    sqlTrans.Rollback();
                    sqlConn.Close();
                    this._form.DialogResult = DialogResult.None;
                    MessageBox.Show(this._form, ex.Message, this._form.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
