/*
 * Builds the purchaser detail form in code and acts as that form's view model for a purchaser
 * record. Initialize must run first: it creates and lays out the editors and registers the Load
 * and toolbar ToolClick handlers. SetContext must also run before the form loads. On load, the
 * form passes itself and the context to the controller, then sets up store groups, labels and the
 * window title. The controller reads and writes the record through the explicit
 * IPurchaserDetailViewModel members, some of which are backed by the editors and some by plain
 * auto-properties. Toolbar clicks are routed to the controller's save, refresh and navigation
 * calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed class PurchaserDetailFormViewManager
        : IViewManager<PurchaserDetailForm>, IPurchaserDetailViewModel
    {
        /// <summary>
        /// Supplies the shared toolbar (ribbon) and store-group handling; its Initialize is called
        /// with the same form and container before the editors are built.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Loads and saves the record and navigates between records; it gets this object as the
        /// view model, so it fills and reads the editors through the interface members below.
        /// </summary>
        private readonly PurchaserDetailController _controller;
        /// <summary>
        /// Assigned only in Initialize, so CloseView, InitRecord and the save handlers need
        /// Initialize to have run first.
        /// </summary>
        private PurchaserDetailForm _form;
        /// <summary>
        /// Set by SetContext; OnFormLoadAsync reads _context.ID, so the context must be set before
        /// the form's Load event fires.
        /// </summary>
        private DetailContext _context;

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTC;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkInactive;
        private System.Windows.Forms.Label lblCode;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCode;
        private System.Windows.Forms.Label lblName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private System.Windows.Forms.Label lblTelephone;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTelephone;
        private System.Windows.Forms.Label lblEmailAddress;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEmailAddress;

        public PurchaserDetailFormViewManager(
            BaseCardViewManager cardViewManager,
            PurchaserDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        #region IPurchaserDetailViewModel members

        /// <summary>
        /// ID, LastUpdated, ExtCode and HQID have no editor, so these auto-properties only keep
        /// whatever the controller last set, between its load and save calls.
        /// </summary>
        int IPurchaserDetailViewModel.ID { get; set; }

        DateTime IPurchaserDetailViewModel.LastUpdated { get; set; }

        string IPurchaserDetailViewModel.Code
        {
            // Getters trim and setters do not: a stored " P01 " shows as is but reads back as
            // "P01". Because txtCode forces upper case, typing "p01" reads back as "P01".
            get { return txtCode.Text.Trim(); }
            set { txtCode.Text = value; }
        }

        string IPurchaserDetailViewModel.ExtCode { get; set; }

        string IPurchaserDetailViewModel.Name
        {
            get { return txtName.Text.Trim(); }
            set { txtName.Text = value; }
        }

        string IPurchaserDetailViewModel.EmailAddress
        {
            get { return txtEmailAddress.Text.Trim(); }
            set { txtEmailAddress.Text = value; }
        }

        string IPurchaserDetailViewModel.Telephone
        {
            get { return txtTelephone.Text.Trim(); }
            set { txtTelephone.Text = value; }
        }

        int IPurchaserDetailViewModel.HQID { get; set; }

        bool IPurchaserDetailViewModel.Inactive
        {
            // Inactive maps straight to the check box; true means the purchaser is marked
            // inactive.
            get { return chkInactive.Checked; }
            set { chkInactive.Checked = value; }
        }

        #endregion

        #region IViewManager members

        public void CloseView()
        {
            // Requires Initialize to have assigned _form; otherwise this throws a
            // NullReferenceException.
            _form.Close();
        }

        /// <summary>
        /// Returns this so that a caller can set the context in the same expression that passes the
        /// manager on.
        /// </summary>
        public PurchaserDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }

        #endregion

        /// <summary>
        /// Registered as the form's Load handler in Initialize; async void because it is an event
        /// handler. ConfigureAwait(true) keeps each continuation on the UI thread, which is needed
        /// because the later steps touch controls.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            // Must finish before InitRecord, which reads _controller.Purchaser to choose the
            // window title.
            await _controller.InitializeAsync(this, _context).ConfigureAwait(true);
            // Sets up store groups for the current record ID, passing "POA_Purchaser" and "ID"
            // along with a null last argument.
            await _cardViewManager.InitialiseStoreGroupsAsync(_controller, _context.ID,
                "POA_Purchaser", "ID", null).ConfigureAwait(true);

            // Replaces the placeholder captions from Initialize with resource text; AssignLabel
            // runs only on load, not after later saves or navigation.
            AssignLabel();
            InitRecord();
        }

        /// <summary>
        /// Every save key first asks the controller to save; a non-null string is the error text.
        /// On failure, a message box shows the error and the handler returns, so the form stays
        /// open with the user's input still in place.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string error;

            // Keys that do not match any case are ignored.
            switch (e.Tool.Key)
            {
                // Save & Close closes the form only after a successful save.
                case "SAVE1": // Save & Close
                    if ((error = await _controller.TrySaveOrGetErrorMessageAsync()
                        .ConfigureAwait(true)) != null)
                    {
                        MessageBox.Show(error, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    _form.Close();
                    break;

                // Save & New sets the context ID to 0 before re-initializing, so the controller is
                // asked for record 0, which InitRecord treats as a new purchaser.
                case "SAVE2": // Save & New
                    if ((error = await _controller.TrySaveOrGetErrorMessageAsync()
                        .ConfigureAwait(true)) != null)
                    {
                        MessageBox.Show(error, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // This changes the shared _context object, so any later InitializeAsync call,
                    // including one from SAVE3, also uses ID 0.
                    _context.ID = 0;
                    await _controller.InitializeAsync(this, _context).ConfigureAwait(true);
                    break;

                case "SAVE3": // Save
                    if ((error = await _controller.TrySaveOrGetErrorMessageAsync()
                        .ConfigureAwait(true)) != null)
                    {
                        MessageBox.Show(error, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Save re-initializes with the current context, reloading the record that is
                    // being edited.
                    await _controller.InitializeAsync(this, _context).ConfigureAwait(true);
                    break;

                // Refresh and the four navigation keys hand off to the controller, which updates
                // the editors through the view-model setters.
                case "Refresh": await _controller.RefreshDataAsync().ConfigureAwait(true); break;

                case "PREV": await _controller.PrevAsync().ConfigureAwait(true); break;

                case "NEXT": await _controller.NextAsync().ConfigureAwait(true); break;

                case "FIRST": await _controller.FirstAsync().ConfigureAwait(true); break;

                case "LAST": await _controller.LastAsync().ConfigureAwait(true); break;
            }
        }

        /// <summary>
        /// Builds the whole layout in code, in the same style as designer output. All editors are
        /// created before any properties are set. BeginInit and SuspendLayout are paired with
        /// EndInit and ResumeLayout at the end, so the controls are not initialized or laid out
        /// while they are only half configured.
        /// </summary>
        public void Initialize(PurchaserDetailForm form, IContainer container)
        {
            _form = form;
            // Initializing the card view manager first ensures its ToolBar exists before it is
            // configured and hooked up below.
            _cardViewManager.Initialize(form, container);

            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailModel));

            // Creating these controls replaces any earlier instances, so this method is meant to
            // run once per form.
            ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            lblEmailAddress = new System.Windows.Forms.Label();
            txtEmailAddress = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            lblTelephone = new System.Windows.Forms.Label();
            txtTelephone = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            chkInactive = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            lblName = new System.Windows.Forms.Label();
            lblCode = new System.Windows.Forms.Label();
            txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            txtCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ultraTC = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();

            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).BeginInit();

            ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtEmailAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtTelephone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkInactive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTC)).BeginInit();

            ultraTC.SuspendLayout();
            form.SuspendLayout();

            // 
            // _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea
            // 
            _cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            // Both ribbon application-menu areas (the content area and the header) get their own
            // Appearance objects with the same image key.
            appearance38.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance38;

            // 
            // _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderArea
            // 
            appearance39.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance39;
            _cardViewManager.ToolBar.Ribbon.Visible = true;
            // With customizing, docking on the bottom, left and right, floating and hiding all
            // turned off, the ribbon stays fixed at the top of the form.
            _cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
            // The only place toolbar clicks are routed to OnToolBarToolClick.
            _cardViewManager.ToolBar.ToolClick +=
                new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(OnToolBarToolClick);

            // ultraTabPageControl1
            // 
            ultraTabPageControl1.Controls.Add(lblEmailAddress);
            // All editors and labels sit on the single General tab page, at fixed pixel positions.
            ultraTabPageControl1.Controls.Add(txtEmailAddress);
            ultraTabPageControl1.Controls.Add(lblTelephone);
            ultraTabPageControl1.Controls.Add(txtTelephone);
            ultraTabPageControl1.Controls.Add(chkInactive);
            ultraTabPageControl1.Controls.Add(lblName);
            ultraTabPageControl1.Controls.Add(lblCode);
            ultraTabPageControl1.Controls.Add(txtName);
            ultraTabPageControl1.Controls.Add(txtCode);
            ultraTabPageControl1.Location = new System.Drawing.Point(1, 20);
            ultraTabPageControl1.Name = "ultraTabPageControl1";
            ultraTabPageControl1.Size = new System.Drawing.Size(459, 165);
            // 
            // lblEmailAddress
            // 
            this.lblEmailAddress.Location = new System.Drawing.Point(8, 96);
            this.lblEmailAddress.Name = "lblEmailAddress";
            this.lblEmailAddress.Size = new System.Drawing.Size(100, 34);
            this.lblEmailAddress.TabIndex = 6;
            // The "&" sets the Alt access key. These placeholder captions are replaced by
            // AssignLabel when the form loads.
            this.lblEmailAddress.Text = "&E-Mail:";
            // 
            // txtEmailAddress
            // 
            this.txtEmailAddress.Location = new System.Drawing.Point(116, 92);
            // The MaxLength values (Code 20, Name 50, Telephone 30, E-Mail 255) cap what the user
            // can type; the setters used by the controller do not trim to these lengths.
            this.txtEmailAddress.MaxLength = 255;
            this.txtEmailAddress.Name = "txtEmailAddress";
            this.txtEmailAddress.Size = new System.Drawing.Size(224, 21);
            this.txtEmailAddress.TabIndex = 7;
            this.txtEmailAddress.WordWrap = false;
            // 
            // lblTelephone
            // 
            this.lblTelephone.Location = new System.Drawing.Point(8, 68);
            this.lblTelephone.Name = "lblTelephone";
            this.lblTelephone.Size = new System.Drawing.Size(100, 16);
            this.lblTelephone.TabIndex = 4;
            this.lblTelephone.Text = "&Telephone:";
            // 
            // txtTelephone
            // 
            this.txtTelephone.Location = new System.Drawing.Point(116, 64);
            // TabIndex values run from Code (0–1) through Name, Telephone and E-Mail to Inactive
            // (8), so Tab moves down the form in visual order.
            this.txtTelephone.MaxLength = 30;
            this.txtTelephone.Name = "txtTelephone";
            this.txtTelephone.Size = new System.Drawing.Size(224, 21);
            this.txtTelephone.TabIndex = 5;
            this.txtTelephone.WordWrap = false;
            // 
            // chkInactive
            // 
            this.chkInactive.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkInactive.Location = new System.Drawing.Point(8, 128);
            this.chkInactive.Name = "chkInactive";
            this.chkInactive.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkInactive.Size = new System.Drawing.Size(120, 20);
            this.chkInactive.TabIndex = 8;
            this.chkInactive.Text = "Inactive";
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(8, 40);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(100, 16);
            this.lblName.TabIndex = 2;
            this.lblName.Text = "&Name:";
            // 
            // lblCode
            // 
            this.lblCode.Location = new System.Drawing.Point(8, 12);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(100, 16);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "&Code:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(116, 36);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(224, 21);
            this.txtName.TabIndex = 3;
            this.txtName.WordWrap = false;
            // 
            // txtCode
            // 
            this.txtCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCode.Location = new System.Drawing.Point(116, 8);
            this.txtCode.MaxLength = 20;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(180, 21);
            this.txtCode.TabIndex = 1;
            this.txtCode.WordWrap = false;
            // 
            // ultraTC
            // 
            ultraTC.Controls.Add(ultraTabSharedControlsPage1);
            ultraTC.Controls.Add(ultraTabPageControl1);
            // With Dock set to Fill, the Location and Size below are overridden by docking;
            // MinimumSize still applies.
            ultraTC.Dock = System.Windows.Forms.DockStyle.Fill;
            ultraTC.Location = new System.Drawing.Point(8, 151);
            ultraTC.MinimumSize = new System.Drawing.Size(373, 171);
            ultraTC.Name = "ultraTC";
            ultraTC.SharedControlsPage = ultraTabSharedControlsPage1;
            ultraTC.Size = new System.Drawing.Size(461, 186);
            ultraTC.Style = UltraTabControlStyle.Office2007Ribbon;
            ultraTC.TabIndex = 0;
            // The key "GN" is how AssignLabel finds this tab to retitle it.
            ultraTab1.Key = "GN";
            ultraTab1.TabPage = ultraTabPageControl1;
            ultraTab1.Text = AppResource.LBL_GENERAL;
            ultraTC.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1});
            ultraTC.TabStop = false;
            // 
            // ultraTabSharedControlsPage1
            // 
            ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            ultraTabSharedControlsPage1.Size = new System.Drawing.Size(459, 165);
            // 
            // _form
            // 
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.ClientSize = new System.Drawing.Size(477, 345);
            _form.Controls.Add(ultraTC);
            // FixedSingle stops the user from resizing the form; MinimumSize still limits
            // programmatic sizing.
            _form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            _form.Icon = Resources.Purchase_4_16;
            _form.MinimumSize = new System.Drawing.Size(360, 228);
            _form.Name = "frmPurchaserCard";
            _form.Text = AppResource.MERCH_PURCHASERS;
            // This load handler is what starts the controller. Without it, the editors would stay
            // empty and the title would never be set.
            _form.Load += OnFormLoadAsync;
            // Moving the tab control to z-order 0 makes it dock last, so Fill takes only the space
            // that is left after the toolbar's docked areas.
            _form.Controls.SetChildIndex(ultraTC, 0);
            ultraTabPageControl1.ResumeLayout(false);
            ultraTabPageControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtEmailAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtTelephone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkInactive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTC)).EndInit();
            ultraTC.ResumeLayout(false);
            // ResumeLayout(false) skips an immediate layout pass; the form lays itself out when it
            // is shown.
            _form.ResumeLayout(false);
        }

        /// <summary>
        /// Called once on load; it must run after Initialize, because it looks up the "GN" tab and
        /// writes to the labels that Initialize created.
        /// </summary>
        private void AssignLabel()
        {
            ultraTC.Tabs["GN"].Text = AppResource.LBL_GENERAL;

            // Each caption is the resource text plus ":"; the "&" access keys from Initialize are
            // not kept.
            lblCode.Text = AppResource.COL_CAP_CODE + ":";
            lblName.Text = AppResource.LBL_NAME + ":";
            lblTelephone.Text = AppResource.LBL_TELEPHONE + ":";
            lblEmailAddress.Text = AppResource.LBL_SALESREPR_EMAIL + ":";
            chkInactive.Text = AppResource.CARD_COLUMN_INACTIVE;
        }

        /// <summary>
        /// Chooses the title by record ID. For example, ID 0 gives "{PURCHASER_CARD} : {TXT_NEW}",
        /// while name "North" with code "P01" gives "{PURCHASER_CARD} : North - P01".
        /// </summary>
        private void InitRecord()
        {
            if (_controller.Purchaser.ID == 0)
            {
                _form.Text = AppResource.PURCHASER_CARD + " : " + AppResource.TXT_NEW;
            }
            else
            {
                _form.Text = string.Format("{0} : {1} - {2}", AppResource.PURCHASER_CARD, _controller.Purchaser.Name, _controller.Purchaser.Code);
            }
        }

        /// <summary>
        /// Passing true makes all four text editors read-only and disables the check box; passing
        /// false makes them all editable again.
        /// </summary>
        private void UpdateFieldStatus(bool disable)
        {
            txtCode.ReadOnly = disable;
            txtName.ReadOnly = disable;
            txtTelephone.ReadOnly = disable;
            txtEmailAddress.ReadOnly = disable;
            chkInactive.Enabled = !disable;
        }
    }
}
