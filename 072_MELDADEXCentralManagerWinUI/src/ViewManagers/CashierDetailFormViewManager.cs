/*
 * Runs the cashier (store user) detail card: it builds the form's controls in code, binds them to
 * the controller's current cashier and writes the edited values back before a save. Initialize
 * must run first, because it creates every control and hooks the form's Load event. SetContext
 * must supply the DetailContext before Load fires, because OnFormLoadAsync hands it to
 * CashiersDetailController.InitializeAsync and then fills the form through InitRecord.
 * BindSecurity rebuilds the privileges grid from the controller's PrivilegesOptions, and
 * PopulateData reads it back by row position, so both depend on the rows being added in
 * UserPrivilegesEnum order. OnToolBarToolClick handles the toolbar: it saves through the
 * controller and then closes the form, reloads the record or starts a new one, resetting
 * BaseCardViewManager's change tracking after each reload.
 */
#region

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.RMSPOP.DB;
using System;
using MELDADEX.Central.Manager.UiControllers;
using System.Collections.Generic;
using MELDADEX.Central.Models.Security;
using System.Windows.Forms;
using System.ComponentModel;
using MELDADEX.Central.Manager.IoC;
using System.Data;
using MELDADEX.Framework;
using MELDADEX.APP.BO;
using MELDADEX.APP.DB;
using System.Linq;
using MELDADEX.APP.Forms.Helper;
using System.Text.RegularExpressions;

#endregion

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Acts as the view manager for CashierDetailForm and as the ICashierDetailViewModel that
    /// OnFormLoadAsync and the save handlers pass to the controller as "this". The controller owns
    /// the cashier record (CurrentCashier) and its privilege flags (PrivilegesOptions). This class
    /// owns only the controls and moves values between them and the controller, so every read of
    /// CurrentCashier assumes that InitializeAsync has already completed.
    /// </summary>
    public class CashierDetailFormViewManager : IViewManager<CashierDetailForm>, ICashierDetailViewModel
    {
        private const string RES_PREFIX = "FRM_Cashiers_";
        private const int DefaultPrivileges = 2096896 ;
        /// <summary>
        /// The Temp_ fields hold values captured from the cashier when a record is shown.
        /// SetDetails fills all of them. BindSecurity refreshes Temp_OverShortLimitType. The POS
        /// role Delete button restores Temp_Privileges. PopulateData compares the password text
        /// against Temp_Password to decide whether the password change date moves.
        /// </summary>
        private int Temp_Privileges;
        private int Temp_OverShortLimitType;
        private decimal Temp_MaxOverShortAmount;
        private decimal Temp_MaxOverShortPercent;
        private string Temp_Password;

        /// <summary>
        /// Set only by Initialize. Every other method dereferences it, so none of them may run
        /// before Initialize.
        /// </summary>
        private CashierDetailForm _form;
        /// <summary>
        /// Owns the cashier being edited and the data operations: load, save, refresh and record
        /// navigation. The form reads and writes CurrentCashier and PrivilegesOptions through it.
        /// </summary>
        private readonly CashiersDetailController _controller;
        /// <summary>
        /// Shared card behaviour supplied by the caller: the ribbon toolbar, store-group setup and
        /// the changeTracking object that save and reload reset.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Identifies the record to show (ID, IsNew). SetContext stores it, OnFormLoadAsync and the
        /// save handlers pass it to the controller, and Save &amp; New sets its ID to 0 before
        /// reloading.
        /// </summary>
        private DetailContext _context;
        private UltraTextEditor txtUserID;
        private UltraTextEditor txtName;
        private UltraTextEditor txtEmail;
        private UltraTextEditor txtPassword;
        private int userPrivileges;
        private frmUserRoleList _fUserRoleList;
        private UltraComboEditor cmbUserRoles;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTC;

        #region Constructor

        /// <summary>
        /// Takes the card helper and controller from the caller and stores them only. No controls
        /// exist until Initialize runs, and no data is loaded until the form's Load event.
        /// </summary>
        public CashierDetailFormViewManager(BaseCardViewManager cardViewManager, CashiersDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        #endregion

        #region From Events

        /// <summary>
        /// Load handler hooked by Initialize. It waits for the controller to load the record before
        /// touching CurrentCashier, then configures the controls, subscribes the remaining event
        /// handlers and fills the form through InitRecord. Because it is async void, any exception
        /// thrown after an await surfaces on the UI thread's synchronization context and is not
        /// returned to a caller.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            // Must finish first. Every later line reads _controller.CurrentCashier, which this
            // call prepares from _context.
            await _controller.InitializeAsync(this, _context);

            _form.Text = "Store User" ;

            // Store groups are set up for a new record, or for an existing record (ID above 0)
            // whose StoreID is 0. Existing records with a StoreID above 0 skip this step, and
            // InitRecord disables their controls instead.
            if (_context.IsNew || (_context.ID > 0 && _controller.CurrentCashier.StoreID == 0))
                await _cardViewManager.InitialiseStoreGroupsAsync(_controller, _context.ID,
                                                                  "Cashier", "AutoID");


            // The e-mail editor has a single right button, added in Initialize. Index 0 is that
            // button, and this gives it the mail image that TxtEmail_EditorButtonClick acts on.
            txtEmail.ButtonsRight[0].Appearance.Image = ImgAppCore.Mail;

            lblLoginID.Text = _controller.CurrentCashier.Number;

            // Builds one currency input mask from FormHelper and applies it to both the floor
            // limit and the return limit editors, so both accept the same currency format.
            string redix = FormHelper.GetCurrencyMask(0, true);

            this.txtFloorLimit.MaskInput = redix;
            this.txtReturnLimit.MaskInput = redix;

            // Sets the group and label captions again from AppResource. These texts replace the
            // ones from Initialize, and unlike Initialize they do not append ":" to the label
            // captions.
            AssignLabel();

            // These handlers are attached after InitializeAsync and before InitRecord. As a
            // result, the radio CheckedChanged and grid handlers are already live when InitRecord
            // sets the radios and binds the grid.
            this.txtRMHPOSRole.EditorButtonClick += new EditorButtonEventHandler(txtRMHPOSRole_EditorButtonClick);
            this.txtMELDADEXStoreManagerRole.EditorButtonClick += new EditorButtonEventHandler(txtMELDADEXStoreManagerRole_EditorButtonClick);
            this.ultraGridSecurity.InitializeLayout += new InitializeLayoutEventHandler(ultraGridSecurity_InitializeLayout);
            this.rdNoLimit.CheckedChanged += new System.EventHandler(rdNoLimit_CheckedChanged);
            this.rdLimitPercent.CheckedChanged += new System.EventHandler(rdLimitPercent_CheckedChanged);
            this.rdLimitAmount.CheckedChanged += new System.EventHandler(rdLimitAmount_CheckedChanged);
            this.txtEmail.EditorButtonClick += new EditorButtonEventHandler(TxtEmail_EditorButtonClick);
            ultraGridSecurity.CellChange += new CellEventHandler(ultraGridSecurity_CellChange);
            ultraGridSecurity.AfterCellUpdate += new CellEventHandler(ultraGridSecurity_AfterCellUpdate);
            // Guards the rows that BindSecurity hides (manager, administrator and the two
            // time-clock rights). If an update to a hidden row's cell would set it to 1, the
            // update is cancelled. An update to 0 on a hidden row, or any update on a visible row,
            // goes through.
            ultraGridSecurity.BeforeCellUpdate += (s, eargs) =>
            {
                if (eargs.Cell.Row.Hidden == true
                    && Convert.ToInt16(eargs.NewValue) == 1)
                {
                    eargs.Cancel = true;
                }
            };

            // The record ID argument is passed to InitRecord, but InitRecord reads CurrentCashier
            // for everything it shows.
            InitRecord(CardFormAction.Add, _controller.CurrentCashier.AutoID);
        }



        /// <summary>
        /// Stores the context and returns this instance so the call can be chained. It must be
        /// called before the form's Load event, because OnFormLoadAsync dereferences _context
        /// without a null check.
        /// </summary>
        public CashierDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;

            return this;
        }

        /// <summary>
        /// Creates and lays out every control in code, attaches data bindings to recSource and
        /// hooks the toolbar and Load events. Layout is suspended and each ISupportInitialize
        /// control is put into BeginInit at the start. The matching EndInit and ResumeLayout calls
        /// at the end apply all property changes in one pass, so any new control should be added
        /// between those two blocks.
        /// </summary>
        public void Initialize(CashierDetailForm form, IContainer container)
        {
            _form = form;
            // Runs before the toolbar is used below, because the ToolBar this method configures
            // belongs to the card view manager and is set up for this form here.
            _cardViewManager.Initialize(form, container);

            // Constructing the BindingSource with the form's container adds it to that container,
            // so it is disposed together with the form's other components.
            recSource = new BindingSource(container);


            Infragistics.Win.Misc.UltraPanel ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.txtUserID = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtEmail = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton("Delete");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton5 = new Infragistics.Win.UltraWinEditors.EditorButton("StoreManagerRole");
            Infragistics.Win.Appearance appearance9491 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CashierDetailForm));
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1a = new Infragistics.Win.UltraWinEditors.EditorButton("Delete");
            Infragistics.Win.Appearance appearance13a = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1f = new Infragistics.Win.UltraWinEditors.EditorButton("POSRole");
            Infragistics.Win.Appearance appearance94f1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton2 = new Infragistics.Win.UltraWinEditors.EditorButton("delete");
            Infragistics.Win.Appearance appearance13p = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButtonLookup = new Infragistics.Win.UltraWinEditors.EditorButton("lookup");
            Infragistics.Win.Appearance appearancedc1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();


            // Paired with the ToolBar.EndInit call near the end of this method. The ribbon
            // properties set in between are applied when EndInit runs.
            _cardViewManager.ToolBar.BeginInit();

            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.grbPOSSetUpOverwrite = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtLimitPercent = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtLimitAmount = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.rdLimitPercent = new System.Windows.Forms.RadioButton();
            this.rdLimitAmount = new System.Windows.Forms.RadioButton();
            this.lblShortLimit = new System.Windows.Forms.Label();
            this.rdNoLimit = new System.Windows.Forms.RadioButton();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGridSecurity = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.grbUserProperties = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblUserStatus = new Infragistics.Win.Misc.UltraLabel();
            this.chkInactive = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grbUserRoles = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtMELDADEXStoreManagerRole = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.imageList1 = new System.Windows.Forms.ImageList(container);
            this.txtRMHPOSRole = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblStoreManagerRole = new Infragistics.Win.Misc.UltraLabel();
            this.lblRMHPOSRole = new Infragistics.Win.Misc.UltraLabel();
            this.grbUserDetails = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtTelephone = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblEMail = new System.Windows.Forms.Label();
            this.lblTelephone = new System.Windows.Forms.Label();
            this.txtEmail = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblLoginID = new System.Windows.Forms.Label();
            this.txtLoginID = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.grbRegisterProp = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtPOSTaskpad = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblGenPOS = new Infragistics.Win.Misc.UltraLabel();
            this.lblReturnlimit = new System.Windows.Forms.Label();
            this.txtReturnLimit = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtFloorLimit = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.cmbCashdrawer = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblCashdrawer = new System.Windows.Forms.Label();
            this.lblFloorlimit = new System.Windows.Forms.Label();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTC = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            // Suspends layout on each container and calls BeginInit on each ISupportInitialize
            // control. The second half of this method resumes them in roughly the same grouping.
            ultraPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.recSource)).BeginInit();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grbPOSSetUpOverwrite)).BeginInit();
            this.grbPOSSetUpOverwrite.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitAmount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridSecurity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grbUserProperties)).BeginInit();
            this.grbUserProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkInactive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grbUserRoles)).BeginInit();
            this.grbUserRoles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMELDADEXStoreManagerRole)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRMHPOSRole)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grbUserDetails)).BeginInit();
            this.grbUserDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTelephone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLoginID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grbRegisterProp)).BeginInit();
            this.grbRegisterProp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPOSTaskpad)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReturnLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFloorLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCashdrawer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTC)).BeginInit();
            this.ultraTC.SuspendLayout();
            _form.SuspendLayout();

            // 
            // toolbar
            // 
            _cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;

            appearance6.Image = @"SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance6;
            appearance7.Image = @"SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance7;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            // All ribbon tool clicks are routed to OnToolBarToolClick, which switches on the tool
            // key (SAVE1, SAVE2, SAVE3, Refresh and the navigation keys).
            this._cardViewManager.ToolBar.ToolClick += this.OnToolBarToolClick;


            // 
            // recSource
            // 
            recSource.DataSource = typeof(CashierModel);


            this.ultraTabPageControl1.Controls.Add(this.grbPOSSetUpOverwrite);
            this.ultraTabPageControl1.Controls.Add(this.grbUserProperties);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(642, 472);
            // 
            // grbPOSSetUpOverwrite
            // 

            this.grbPOSSetUpOverwrite.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.grbPOSSetUpOverwrite.Controls.Add(this.ultraGroupBox2);
            this.grbPOSSetUpOverwrite.Controls.Add(this.ultraGroupBox1);
            this.grbPOSSetUpOverwrite.Location = new System.Drawing.Point(8, 262);
            this.grbPOSSetUpOverwrite.Name = "grbPOSSetUpOverwrite";
            this.grbPOSSetUpOverwrite.Size = new System.Drawing.Size(624, 201);
            this.grbPOSSetUpOverwrite.TabIndex = 75;
            this.grbPOSSetUpOverwrite.Text = AppResource.LBL_POSROLEOVERWRITE;
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox2.Controls.Add(this.txtLimitPercent);
            this.ultraGroupBox2.Controls.Add(this.txtLimitAmount);
            this.ultraGroupBox2.Controls.Add(this.rdLimitPercent);
            this.ultraGroupBox2.Controls.Add(this.rdLimitAmount);
            this.ultraGroupBox2.Controls.Add(this.lblShortLimit);
            this.ultraGroupBox2.Controls.Add(this.rdNoLimit);
            this.ultraGroupBox2.Location = new System.Drawing.Point(357, 19);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(264, 179);
            this.ultraGroupBox2.TabIndex = 73;
            this.ultraGroupBox2.Text = AppResource.GRP_OVER_LIMIT;
            // 
            // txtLimitPercent
            // 
            this.txtLimitPercent.Location = new System.Drawing.Point(137, 137);
            this.txtLimitPercent.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.txtLimitPercent.Name = "txtLimitPercent";
            this.txtLimitPercent.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtLimitPercent.PromptChar = ' ';
            this.txtLimitPercent.Size = new System.Drawing.Size(100, 21);
            this.txtLimitPercent.TabIndex = 11;
            // 
            // txtLimitAmount
            // 
            this.txtLimitAmount.Location = new System.Drawing.Point(137, 110);
            this.txtLimitAmount.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            // The amount editor rejects negative values. The percent editor above has no MinValue
            // set in this method.
            this.txtLimitAmount.MinValue = 0D;
            this.txtLimitAmount.Name = "txtLimitAmount";
            this.txtLimitAmount.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtLimitAmount.PromptChar = ' ';
            this.txtLimitAmount.Size = new System.Drawing.Size(100, 21);
            this.txtLimitAmount.TabIndex = 9;
            // 
            // rdLimitPercent
            // 
            this.rdLimitPercent.AutoSize = true;
            this.rdLimitPercent.Location = new System.Drawing.Point(21, 137);
            this.rdLimitPercent.Name = "rdLimitPercent";
            this.rdLimitPercent.Size = new System.Drawing.Size(85, 17);
            this.rdLimitPercent.TabIndex = 10;
            this.rdLimitPercent.Text = AppResource.RD_LIMIT_PERCENT;
            this.rdLimitPercent.UseVisualStyleBackColor = true;
            // 
            // rdLimitAmount
            // 
            this.rdLimitAmount.AutoSize = true;
            this.rdLimitAmount.Location = new System.Drawing.Point(21, 110);
            this.rdLimitAmount.Name = "rdLimitAmount";
            this.rdLimitAmount.Size = new System.Drawing.Size(84, 17);
            this.rdLimitAmount.TabIndex = 8;
            this.rdLimitAmount.Text = AppResource.RD_LIMIT_AMT;
            this.rdLimitAmount.UseVisualStyleBackColor = true;
            // 
            // lblShortLimit
            // 
            this.lblShortLimit.AutoSize = true;
            this.lblShortLimit.BackColor = System.Drawing.Color.Transparent;
            this.lblShortLimit.Location = new System.Drawing.Point(18, 21);
            this.lblShortLimit.MaximumSize = new System.Drawing.Size(220, 0);
            this.lblShortLimit.MinimumSize = new System.Drawing.Size(125, 0);
            this.lblShortLimit.Name = "lblShortLimit";
            this.lblShortLimit.Size = new System.Drawing.Size(219, 39);
            this.lblShortLimit.TabIndex = 0;
            this.lblShortLimit.Text = AppResource.LBL_OVER_SHORT_AMT;
            // 
            // rdNoLimit
            // 
            this.rdNoLimit.AutoSize = true;
            this.rdNoLimit.Location = new System.Drawing.Point(21, 83);
            this.rdNoLimit.Name = "rdNoLimit";
            this.rdNoLimit.Size = new System.Drawing.Size(63, 17);
            this.rdNoLimit.TabIndex = 7;
            this.rdNoLimit.Text = AppResource.RD_NO_LIMIT;
            this.rdNoLimit.UseVisualStyleBackColor = true;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox1.Controls.Add(this.ultraGridSecurity);
            this.ultraGroupBox1.Location = new System.Drawing.Point(10, 19);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(334, 182);
            this.ultraGroupBox1.TabIndex = 72;
            this.ultraGroupBox1.Text = AppResource.FRM_POS_USER_ROLES;
            // 
            // ultraGridSecurity
            // 
            this.ultraGridSecurity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)));
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            appearance6.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ultraGridSecurity.DisplayLayout.Appearance = appearance6;
            this.ultraGridSecurity.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGridSecurity.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance7.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance7.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance7.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGridSecurity.DisplayLayout.GroupByBox.Appearance = appearance7;
            appearance11.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGridSecurity.DisplayLayout.GroupByBox.BandLabelAppearance = appearance11;
            this.ultraGridSecurity.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance12.BackColor2 = System.Drawing.SystemColors.Control;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance12.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGridSecurity.DisplayLayout.GroupByBox.PromptAppearance = appearance12;
            this.ultraGridSecurity.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGridSecurity.DisplayLayout.MaxRowScrollRegions = 1;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraGridSecurity.DisplayLayout.Override.ActiveCellAppearance = appearance13;
            appearance14.BackColor = System.Drawing.SystemColors.Highlight;
            appearance14.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ultraGridSecurity.DisplayLayout.Override.ActiveRowAppearance = appearance14;
            this.ultraGridSecurity.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGridSecurity.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance15.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGridSecurity.DisplayLayout.Override.CardAreaAppearance = appearance15;
            appearance16.BorderColor = System.Drawing.Color.Silver;
            appearance16.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraGridSecurity.DisplayLayout.Override.CellAppearance = appearance16;
            // With EditAndSelectText, one click on a check box cell enters edit mode. The
            // CellChange handler then leaves edit mode immediately, so each click is committed at
            // once.
            this.ultraGridSecurity.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ultraGridSecurity.DisplayLayout.Override.CellPadding = 0;
            appearance17.BackColor = System.Drawing.SystemColors.Control;
            appearance17.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance17.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance17.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGridSecurity.DisplayLayout.Override.GroupByRowAppearance = appearance17;
            appearance10.TextHAlignAsString = "Left";
            this.ultraGridSecurity.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.ultraGridSecurity.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGridSecurity.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance18.BackColor = System.Drawing.SystemColors.Window;
            appearance18.BorderColor = System.Drawing.Color.Silver;
            this.ultraGridSecurity.DisplayLayout.Override.RowAppearance = appearance18;
            this.ultraGridSecurity.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance8.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGridSecurity.DisplayLayout.Override.TemplateAddRowAppearance = appearance8;
            this.ultraGridSecurity.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraGridSecurity.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGridSecurity.Location = new System.Drawing.Point(9, 18);
            this.ultraGridSecurity.Name = "ultraGridSecurity";
            this.ultraGridSecurity.Size = new System.Drawing.Size(316, 160);
            this.ultraGridSecurity.TabIndex = 5;
            this.ultraGridSecurity.Text = "ultraGrid1";
            // 
            // grbUserProperties
            // 


            this.grbUserProperties.Controls.Add(this.lblUserStatus);
            this.grbUserProperties.Controls.Add(this.chkInactive);
            this.grbUserProperties.Controls.Add(this.grbUserRoles);
            this.grbUserProperties.Controls.Add(this.grbUserDetails);
            this.grbUserProperties.Controls.Add(this.grbRegisterProp);
            this.grbUserProperties.Location = new System.Drawing.Point(8, 4);
            this.grbUserProperties.Name = "grbUserProperties";
            this.grbUserProperties.Size = new System.Drawing.Size(624, 251);
            this.grbUserProperties.TabIndex = 74;
            this.grbUserProperties.Text = AppResource.LBL_USERPROPERTIES;
            // 
            // lblUserStatus
            // 
            appearance9.TextVAlignAsString = "Middle";
            this.lblUserStatus.Appearance = appearance9;
            this.lblUserStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserStatus.Location = new System.Drawing.Point(441, 155);
            this.lblUserStatus.Name = "lblUserStatus";
            this.lblUserStatus.Size = new System.Drawing.Size(172, 46);
            this.lblUserStatus.TabIndex = 12;
            this.lblUserStatus.Text = AppResource.MSG_ACTIVE_USER + ":";
            // 
            // chkInactive
            // 
            this.chkInactive.DataBindings.Add(new System.Windows.Forms.Binding("Checked", recSource, "Inactive", true));
            this.chkInactive.Location = new System.Drawing.Point(307, 159);
            this.chkInactive.Name = "chkInactive";
            this.chkInactive.Size = new System.Drawing.Size(132, 38);
            this.chkInactive.TabIndex = 11;
            this.chkInactive.Text = AppResource.CHK_CASHIER_IS_INACTIVE;
            this.chkInactive.CheckedChanged += new EventHandler(this.chkInactive_CheckedChanged);
            // 
            // grbUserRoles
            // 

            this.grbUserRoles.Controls.Add(this.txtMELDADEXStoreManagerRole);
            this.grbUserRoles.Controls.Add(this.txtRMHPOSRole);
            this.grbUserRoles.Controls.Add(this.lblStoreManagerRole);
            this.grbUserRoles.Controls.Add(this.lblRMHPOSRole);
            this.grbUserRoles.Location = new System.Drawing.Point(10, 193);
            this.grbUserRoles.Name = "grbUserRoles";
            this.grbUserRoles.Size = new System.Drawing.Size(603, 51);
            this.grbUserRoles.TabIndex = 74;
            this.grbUserRoles.Text = AppResource.LBL_USERROLES;
            // 

            appearance4.Image = "Delete.BMP";
            editorButton1.Appearance = appearance4;
            editorButton1.Key = "Delete";

            appearance9491.Image = "lookup.ico";
            editorButton5.Appearance = appearance9491;
            editorButton5.Key = "StoreManagerRole";

            // The button keys set above, "Delete" and "StoreManagerRole", are the case labels that
            // txtMELDADEXStoreManagerRole_EditorButtonClick switches on.
            this.txtMELDADEXStoreManagerRole.ButtonsRight.Add(editorButton1);
            this.txtMELDADEXStoreManagerRole.ButtonsRight.Add(editorButton5);
            this.txtMELDADEXStoreManagerRole.ImageList = this.imageList1;
            this.txtMELDADEXStoreManagerRole.Location = new System.Drawing.Point(408, 19);
            this.txtMELDADEXStoreManagerRole.Name = "txtMELDADEXStoreManagerRole";
            // The role boxes are read-only: their text changes only through the lookup and Delete
            // buttons, which also update the matching ID on CurrentCashier.
            this.txtMELDADEXStoreManagerRole.ReadOnly = true;
            this.txtMELDADEXStoreManagerRole.Size = new System.Drawing.Size(185, 21);
            this.txtMELDADEXStoreManagerRole.TabIndex = 3;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "lookup.ico");
            this.imageList1.Images.SetKeyName(1, "Delete.BMP");
            // 
            // txtRMHPOSRole
            // 

            appearance13a.Image = "Delete.BMP";
            editorButton1a.Appearance = appearance13a;
            editorButton1a.Key = "Delete";

            appearance94f1.Image = "lookup.ico";
            editorButton1f.Appearance = appearance94f1;
            editorButton1f.Key = "POSRole";

            // The keys here are "Delete" and "POSRole", which txtRMHPOSRole_EditorButtonClick
            // switches on. A different key would leave the button without an action.
            this.txtRMHPOSRole.ButtonsRight.Add(editorButton1a);
            this.txtRMHPOSRole.ButtonsRight.Add(editorButton1f);
            this.txtRMHPOSRole.ImageList = this.imageList1;
            this.txtRMHPOSRole.Location = new System.Drawing.Point(106, 19);
            this.txtRMHPOSRole.Name = "txtRMHPOSRole";
            this.txtRMHPOSRole.ReadOnly = true;
            this.txtRMHPOSRole.Size = new System.Drawing.Size(175, 21);
            this.txtRMHPOSRole.TabIndex = 2;
            // 
            // lblStoreManagerRole
            // 
            this.lblStoreManagerRole.Location = new System.Drawing.Point(302, 19);
            this.lblStoreManagerRole.Name = "lblStoreManagerRole";
            this.lblStoreManagerRole.Size = new System.Drawing.Size(107, 23);
            this.lblStoreManagerRole.TabIndex = 1;
            this.lblStoreManagerRole.Text = AppResource.LBL_STOREMANAGERROLE + ":";
            // 
            // lblRMHPOSRole
            // 
            this.lblRMHPOSRole.Location = new System.Drawing.Point(9, 19);
            this.lblRMHPOSRole.Name = "lblRMHPOSRole";
            this.lblRMHPOSRole.Size = new System.Drawing.Size(73, 23);
            this.lblRMHPOSRole.TabIndex = 0;
            this.lblRMHPOSRole.Text = AppResource.LBL_RMHPOSROLE + ":";
            // 
            // grbUserDetails
            // 


            this.grbUserDetails.Controls.Add(this.txtTelephone);
            this.grbUserDetails.Controls.Add(this.lblPassword);
            this.grbUserDetails.Controls.Add(this.lblEMail);
            this.grbUserDetails.Controls.Add(this.lblTelephone);
            this.grbUserDetails.Controls.Add(this.txtEmail);
            this.grbUserDetails.Controls.Add(this.txtPassword);
            this.grbUserDetails.Controls.Add(this.txtName);
            this.grbUserDetails.Controls.Add(this.lblUserName);
            this.grbUserDetails.Controls.Add(this.lblLoginID);
            this.grbUserDetails.Controls.Add(this.txtLoginID);
            this.grbUserDetails.Location = new System.Drawing.Point(10, 16);
            this.grbUserDetails.Name = "grbUserDetails";
            this.grbUserDetails.Size = new System.Drawing.Size(292, 172);
            this.grbUserDetails.TabIndex = 1;
            this.grbUserDetails.Text = AppResource.LBL_USERDETAILS;
            // 
            // txtTelephone
            // 
            this.txtTelephone.DataBindings.Add(new System.Windows.Forms.Binding("Text", recSource, "Telephone", true));
            this.txtTelephone.Location = new System.Drawing.Point(106, 83);
            this.txtTelephone.MaxLength = 30;
            this.txtTelephone.Name = "txtTelephone";
            this.txtTelephone.Size = new System.Drawing.Size(175, 21);
            this.txtTelephone.TabIndex = 5;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblPassword.Location = new System.Drawing.Point(6, 142);
            this.lblPassword.MaximumSize = new System.Drawing.Size(90, 0);
            this.lblPassword.MinimumSize = new System.Drawing.Size(70, 0);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(70, 13);
            this.lblPassword.TabIndex = 8;
            this.lblPassword.Text = AppResource.COL_PASSWORD + ":";
            // 
            // lblEMail
            // 
            this.lblEMail.AutoSize = true;
            this.lblEMail.BackColor = System.Drawing.Color.Transparent;
            this.lblEMail.Location = new System.Drawing.Point(6, 111);
            this.lblEMail.MaximumSize = new System.Drawing.Size(106, 0);
            this.lblEMail.MinimumSize = new System.Drawing.Size(50, 0);
            this.lblEMail.Name = "lblEMail";
            this.lblEMail.Size = new System.Drawing.Size(76, 13);
            this.lblEMail.TabIndex = 6;
            this.lblEMail.Text = AppResource.LBL_SALESREPR_EMAIL + ":";
            // 
            // lblTelephone
            // 
            this.lblTelephone.AutoSize = true;
            this.lblTelephone.BackColor = System.Drawing.Color.Transparent;
            this.lblTelephone.Location = new System.Drawing.Point(6, 83);
            this.lblTelephone.MaximumSize = new System.Drawing.Size(90, 0);
            this.lblTelephone.MinimumSize = new System.Drawing.Size(70, 0);
            this.lblTelephone.Name = "lblTelephone";
            this.lblTelephone.Size = new System.Drawing.Size(70, 13);
            this.lblTelephone.TabIndex = 4;
            this.lblTelephone.Text = AppResource.SALESREP_COLUMN_TELEPHONE + ":";
            // 
            // txtEmail
            // 


            this.txtEmail.ButtonsRight.Add(editorButton);
            // Bound to the model's EmailAddress. PopulateData also copies the editor's text to
            // EmailAddress explicitly, after checking it with CommonHelper.isValidEmail when it is
            // not empty.
            this.txtEmail.DataBindings.Add(new System.Windows.Forms.Binding("Text", recSource, "EmailAddress", true));
            this.txtEmail.Location = new System.Drawing.Point(106, 111);
            this.txtEmail.MaxLength = 255;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(175, 21);
            this.txtEmail.TabIndex = 7;

            // 
            // txtPassword
            // 
            this.txtPassword.DataBindings.Add(new System.Windows.Forms.Binding("Text", recSource, "Password", true));
            this.txtPassword.Location = new System.Drawing.Point(106, 142);
            this.txtPassword.MaxLength = 12;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(175, 21);
            this.txtPassword.TabIndex = 9;
            // 
            // txtName
            // 
            this.txtName.DataBindings.Add(new System.Windows.Forms.Binding("Text", recSource, "Name", true));
            this.txtName.Location = new System.Drawing.Point(106, 52);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(175, 21);
            this.txtName.TabIndex = 3;
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.BackColor = System.Drawing.Color.Transparent;
            this.lblUserName.Location = new System.Drawing.Point(6, 52);
            this.lblUserName.MaximumSize = new System.Drawing.Size(90, 0);
            this.lblUserName.MinimumSize = new System.Drawing.Size(70, 0);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(70, 13);
            this.lblUserName.TabIndex = 2;
            this.lblUserName.Text = AppResource.LBL_USER_NAME + ":";
            // 
            // lblLoginID
            // 
            this.lblLoginID.AutoSize = true;
            this.lblLoginID.BackColor = System.Drawing.Color.Transparent;
            this.lblLoginID.Location = new System.Drawing.Point(6, 21);
            this.lblLoginID.MaximumSize = new System.Drawing.Size(90, 0);
            this.lblLoginID.MinimumSize = new System.Drawing.Size(70, 0);
            this.lblLoginID.Name = "lblLoginID";
            this.lblLoginID.Size = new System.Drawing.Size(70, 13);
            this.lblLoginID.TabIndex = 0;
            this.lblLoginID.Text = AppResource.LBL_LOGINID;
            // 
            // txtLoginID
            // 
            this.txtLoginID.DataBindings.Add(new System.Windows.Forms.Binding("Text", recSource, "Number", true));
            this.txtLoginID.Location = new System.Drawing.Point(106, 21);
            this.txtLoginID.MaxLength = 9;
            this.txtLoginID.Name = "txtLoginID";
            this.txtLoginID.Size = new System.Drawing.Size(175, 21);
            this.txtLoginID.TabIndex = 1;
            // 
            // grbRegisterProp
            // 

            this.grbRegisterProp.Controls.Add(this.txtPOSTaskpad);
            this.grbRegisterProp.Controls.Add(this.lblGenPOS);
            this.grbRegisterProp.Controls.Add(this.lblReturnlimit);
            this.grbRegisterProp.Controls.Add(this.txtReturnLimit);
            this.grbRegisterProp.Controls.Add(this.txtFloorLimit);
            this.grbRegisterProp.Controls.Add(this.cmbCashdrawer);
            this.grbRegisterProp.Controls.Add(this.lblCashdrawer);
            this.grbRegisterProp.Controls.Add(this.lblFloorlimit);
            this.grbRegisterProp.Location = new System.Drawing.Point(308, 16);
            this.grbRegisterProp.Name = "grbRegisterProp";
            this.grbRegisterProp.Size = new System.Drawing.Size(305, 140);
            this.grbRegisterProp.TabIndex = 71;
            this.grbRegisterProp.Text = AppResource.GRB_GENERAL_REG_PROP;
            // 
            // txtPOSTaskpad
            // 


            this.txtPOSTaskpad.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            appearance39.BackColor = System.Drawing.Color.FromArgb( 251 , 250 , 247 );
            this.txtPOSTaskpad.Appearance = appearance39;
            this.txtPOSTaskpad.BackColor = System.Drawing.Color.FromArgb(251, 250, 247);


            appearance13p.Image = "Delete.BMP";
            editorButton2.Appearance = appearance13p;
            editorButton2.Key = "delete";

            appearancedc1.Image = "lookup.ico";
            editorButtonLookup.Appearance = appearancedc1;
            editorButtonLookup.Key = "lookup";

            this.txtPOSTaskpad.ButtonsRight.Add(editorButton2);
            this.txtPOSTaskpad.ButtonsRight.Add(editorButtonLookup);
            this.txtPOSTaskpad.ImageList = this.imageList1;
            this.txtPOSTaskpad.Location = new System.Drawing.Point(110, 111);
            this.txtPOSTaskpad.Name = "txtPOSTaskpad";
            this.txtPOSTaskpad.ReadOnly = true;
            this.txtPOSTaskpad.Size = new System.Drawing.Size(185, 21);
            this.txtPOSTaskpad.TabIndex = 23;
            this.txtPOSTaskpad.Enabled = false;
            // 
            // lblGenPOS
            // 
            this.lblGenPOS.Location = new System.Drawing.Point(12, 113);
            this.lblGenPOS.Name = "lblGenPOS";
            this.lblGenPOS.Size = new System.Drawing.Size(97, 23);
            this.lblGenPOS.TabIndex = 20;
            this.lblGenPOS.Text = AppResource.COL_POST_TASKPAD + ":";
            // 
            // lblReturnlimit
            // 
            this.lblReturnlimit.AutoSize = true;
            this.lblReturnlimit.BackColor = System.Drawing.Color.Transparent;
            this.lblReturnlimit.Location = new System.Drawing.Point(12, 80);
            this.lblReturnlimit.MaximumSize = new System.Drawing.Size(90, 0);
            this.lblReturnlimit.MinimumSize = new System.Drawing.Size(70, 0);
            this.lblReturnlimit.Name = "lblReturnlimit";
            this.lblReturnlimit.Size = new System.Drawing.Size(70, 13);
            this.lblReturnlimit.TabIndex = 18;
            this.lblReturnlimit.Text = AppResource.COL_RETURN_LIMIT + ":";
            // 
            // txtReturnLimit
            // 
            this.txtReturnLimit.DataBindings.Add(new System.Windows.Forms.Binding("Value", recSource, "ReturnLimit", true));
            this.txtReturnLimit.Location = new System.Drawing.Point(110, 80);
            this.txtReturnLimit.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.txtReturnLimit.MaxValue = 9999999999999D;
            this.txtReturnLimit.MinValue = -9999999999999D;
            this.txtReturnLimit.Name = "txtReturnLimit";
            this.txtReturnLimit.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtReturnLimit.PromptChar = ' ';
            this.txtReturnLimit.Size = new System.Drawing.Size(185, 21);
            this.txtReturnLimit.TabIndex = 19;
            // 
            // txtFloorLimit
            // 
            this.txtFloorLimit.DataBindings.Add(new System.Windows.Forms.Binding("Value", recSource, "FloorLimit", true));
            this.txtFloorLimit.Location = new System.Drawing.Point(110, 49);
            this.txtFloorLimit.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.txtFloorLimit.MaxValue = 999999999999D;
            this.txtFloorLimit.MinValue = -999999999999D;
            this.txtFloorLimit.Name = "txtFloorLimit";
            this.txtFloorLimit.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtFloorLimit.PromptChar = ' ';
            this.txtFloorLimit.Size = new System.Drawing.Size(185, 21);
            this.txtFloorLimit.TabIndex = 17;
            // 
            // cmbCashdrawer
            // 
            this.cmbCashdrawer.DataBindings.Add(new System.Windows.Forms.Binding("Value", recSource, "CashDrawerNumber", true));
            this.cmbCashdrawer.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbCashdrawer.Location = new System.Drawing.Point(110, 18);
            this.cmbCashdrawer.Name = "cmbCashdrawer";
            this.cmbCashdrawer.Size = new System.Drawing.Size(185, 21);
            this.cmbCashdrawer.TabIndex = 15;
            this.cmbCashdrawer.Enabled=false;
            // 
            // lblCashdrawer
            // 
            this.lblCashdrawer.AutoSize = true;
            this.lblCashdrawer.BackColor = System.Drawing.Color.Transparent;
            this.lblCashdrawer.Location = new System.Drawing.Point(12, 18);
            this.lblCashdrawer.MaximumSize = new System.Drawing.Size(90, 0);
            this.lblCashdrawer.MinimumSize = new System.Drawing.Size(70, 0);
            this.lblCashdrawer.Name = "lblCashdrawer";
            this.lblCashdrawer.Size = new System.Drawing.Size(70, 13);
            this.lblCashdrawer.TabIndex = 14;
            this.lblCashdrawer.Text = AppResource.COL_CASH_DRAWER + ":";
            // 
            // lblFloorlimit
            // 
            this.lblFloorlimit.AutoSize = true;
            this.lblFloorlimit.BackColor = System.Drawing.Color.Transparent;
            this.lblFloorlimit.Location = new System.Drawing.Point(12, 49);
            this.lblFloorlimit.MaximumSize = new System.Drawing.Size(90, 0);
            this.lblFloorlimit.MinimumSize = new System.Drawing.Size(70, 0);
            this.lblFloorlimit.Name = "lblFloorlimit";
            this.lblFloorlimit.Size = new System.Drawing.Size(70, 13);
            this.lblFloorlimit.TabIndex = 16;
            this.lblFloorlimit.Text = AppResource.COL_FLOOR_LIMIT + ":";
            // 
            // _tabControl
            // 
            this.ultraTC.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTC.Controls.Add(this.ultraTabPageControl1);
            this.ultraTC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTC.Location = new System.Drawing.Point(8, 151);
            this.ultraTC.Name = "ultraTC";
            this.ultraTC.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTC.Size = new System.Drawing.Size(646, 498);
            this.ultraTC.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Flat;
            this.ultraTC.TabIndex = 9;
            ultraTab1.Key = "GN";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = AppResource.LBL_GENERAL;
            this.ultraTC.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1});
            this.ultraTC.TabStop = false;

            // The form's size and minimum size are set after the tab control is added. The fixed
            // border keeps the user from resizing the window.
            _form.Controls.Add(this.ultraTC );
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            _form.ClientSize = new System.Drawing.Size(659, 662);
            form.StartPosition = FormStartPosition.CenterScreen;
            _form.MinimumSize = new System.Drawing.Size(646, 418);
            _form.Name = "frmCashier";
            _form.FormBorderStyle = FormBorderStyle.FixedSingle;

            // The record is loaded and shown only when the form loads. Before Load, the bound
            // controls hold no cashier data.
            _form.Load += OnFormLoadAsync;
            _form.Icon = Resources.Customer_Form_Icon;
            // Moving the tab control to child index 0 makes it the last control docked. It then
            // fills only the space that other docked controls on the form leave free.
            _form.Controls.SetChildIndex(this.ultraTC, 0);

            // Closes the BeginInit calls from the start of this method, in the same grouping:
            // toolbar first, then each container's EndInit and ResumeLayout. PerformLayout is
            // called where child labels use AutoSize.
            _cardViewManager.ToolBar.EndInit();
            ultraPanel1.ClientArea.ResumeLayout(false);
            ultraPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.recSource)).EndInit();
            this.ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grbPOSSetUpOverwrite)).EndInit();
            this.grbPOSSetUpOverwrite.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitAmount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridSecurity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grbUserProperties)).EndInit();
            this.grbUserProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkInactive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grbUserRoles)).EndInit();
            this.grbUserRoles.ResumeLayout(false);
            this.grbUserRoles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMELDADEXStoreManagerRole)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRMHPOSRole)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grbUserDetails)).EndInit();
            this.grbUserDetails.ResumeLayout(false);
            this.grbUserDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTelephone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLoginID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grbRegisterProp)).EndInit();
            this.grbRegisterProp.ResumeLayout(false);
            this.grbRegisterProp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPOSTaskpad)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReturnLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFloorLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCashdrawer)).EndInit();
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkInactive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTC)).EndInit();
            this.ultraTC.ResumeLayout(false);
            _form.ResumeLayout(false);
        }

        private void txtEmail_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {

            if (Convert.ToString(this.txtEmail.Value) != "")
            {
                if (!CommonHelper.isValidEmail(this.txtEmail.Text))
                {
                    this.txtEmail.Focus();
                    e.Cancel = true;
                }
            }
        }
        #region General Create Optional Item
        /// <summary>
        /// Called from OnFormLoadAsync after the controls exist. It resets the captions of the
        /// groups, labels, check box and one radio button from AppResource.
        /// </summary>
        private void AssignLabel()
        {
            this.grbUserProperties.Text = AppResource.LBL_USERPROPERTIES;
            this.grbUserDetails.Text = AppResource.LBL_USERDETAILS;
            this.grbRegisterProp.Text = AppResource.GRB_GENERAL_REG_PROP;
            this.grbUserRoles.Text = AppResource.LBL_USERROLES;
            this.grbPOSSetUpOverwrite.Text = AppResource.LBL_POSROLEOVERWRITE;
            this.lblLoginID.Text = AppResource.LBL_LOGINID;
            this.lblUserName.Text = AppResource.LBL_SMTP_USERNAME;
            this.lblTelephone.Text = AppResource.SALESREP_COLUMN_TELEPHONE;
            this.lblEMail.Text = AppResource.LBL_EMAIL;
            this.lblPassword.Text = AppResource.LBL_PASSWORD;
            this.lblCashdrawer.Text = AppResource.COL_CASH_DRAWER;
            this.lblFloorlimit.Text = AppResource.COL_FLOOR_LIMIT;
            this.lblReturnlimit.Text = AppResource.COL_RETURN_LIMIT;
            this.chkInactive.Text = AppResource.CHK_CASHIER_IS_INACTIVE;
            this.lblRMHPOSRole.Text = AppResource.LBL_RMHPOSROLE;
            this.lblStoreManagerRole.Text = AppResource.LBL_STOREMANAGERROLE;
            rdLimitPercent.Text = AppResource.RD_LIMIT_PERCENT;
            lblGenPOS.Text = AppResource.LBL_GENERAL_POS;
        }

        /// <summary>
        /// Turns editing of the detail, register, role and POS override groups on or off together.
        /// The check box that calls this sits outside these groups, so it stays usable while the
        /// others are disabled.
        /// </summary>
        private void ActivateUser(bool _enableUser)
        {
            grbUserDetails.Enabled = _enableUser;
            grbRegisterProp.Enabled = _enableUser;
            grbUserRoles.Enabled = _enableUser;

            ultraGroupBox1.Enabled = _enableUser;
            ultraGroupBox2.Enabled = _enableUser;

        }

        /// <summary>
        /// Change the active user of the card
        /// </summary>
        private void chkInactive_CheckedChanged(object sender, EventArgs e)
        {
            // The checked state means the cashier is inactive. The status label text changes and
            // every editable group is disabled, so an inactive cashier's other fields cannot be
            // edited until the box is cleared.
            if (chkInactive.Checked == true)
            {
                lblUserStatus.Text = AppResource.MSG_INACTIVE_USER;
                ActivateUser(false);

            }
            else
            {
                lblUserStatus.Text = AppResource.MSG_ACTIVE_USER;
                ActivateUser(true);

            }
        }
        /// <summary>
        /// Runs after any cell update, not only updates in the Z/ZZ row. It re-reads the "Allowed"
        /// cell of the row at the AllowedToGenerateZAndZZReports position: a non-zero value enables
        /// the over/short limit group, and 0 disables it.
        /// </summary>
        private void ultraGridSecurity_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            ultraGroupBox2.Enabled = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToGenerateZAndZZReports)].Cells["Allowed"].Value);
        }
        /// <summary>
        /// Leaving edit mode on every change commits a check box click at once, which raises
        /// BeforeCellUpdate and AfterCellUpdate. The over/short group therefore follows the Z/ZZ
        /// box immediately, without the user moving to another cell.
        /// </summary>
        private void ultraGridSecurity_CellChange(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            ultraGridSecurity.PerformAction(UltraGridAction.ExitEditMode);
        }
        /// <summary>
        /// Each of the three radio handlers acts only when its own button becomes checked, and it
        /// enables at most one of the two limit editors. Unchecking a radio does nothing, because
        /// the radio being checked at the same time runs its own handler.
        /// </summary>
        private void rdLimitAmount_CheckedChanged(object sender, EventArgs e)
        {
            if (rdLimitAmount.Checked == true)
            {
                txtLimitAmount.Enabled = true;
                txtLimitPercent.Enabled = false;
            }
        }

        private void rdLimitPercent_CheckedChanged(object sender, EventArgs e)
        {
            if (rdLimitPercent.Checked == true)
            {
                txtLimitPercent.Enabled = true;
                txtLimitAmount.Enabled = false;
            }
        }

        private void rdNoLimit_CheckedChanged(object sender, EventArgs e)
        {
            if (rdNoLimit.Checked == true)
            {
                txtLimitAmount.Enabled = false;
                txtLimitPercent.Enabled = false;
            }
        }
        #endregion
        /// <summary>
        /// Button to perform the lookup to the User Role Search Form
        /// </summary>
        private void txtMELDADEXStoreManagerRole_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            // Switches on the button key set in Initialize: "StoreManagerRole" opens the role
            // lookup, and "Delete" clears the role.
            switch (e.Button.Key)
            {
                // These case labels must match the button keys set on txtMELDADEXStoreManagerRole
                // in Initialize.
                case "StoreManagerRole":
                    // A fresh lookup record is created for each click and passed to UserRole. When
                    // the dialog is confirmed, UserRole fills it through GetRow, and the chosen
                    // row is then read from ObjectType.
                    MELDADEX.RMSPOP.Common.recLookup lookup = new MELDADEX.RMSPOP.Common.recLookup();
                    DateTime timestamp = DateTime.Now;

                    // List type 0 is passed for the store manager role, while the POS role handler
                    // passes ListType.POS_User. UserRole forwards this value to the
                    // frmUserRoleList constructor.
                    if (UserRole(lookup, timestamp, 0 ))
                    {
                        DataRowView r = lookup.ObjectType;

                        // Only the role ID is stored on the cashier. The name goes into the
                        // read-only text box for display, and the privileges and limits are left
                        // unchanged, unlike the POS role handler.
                        _controller.CurrentCashier.StoreManagerID = Convert.ToInt32(r["ID"]);
                        txtMELDADEXStoreManagerRole.Value = Convert.ToString(r["Name"]);
                    }
                    break;
                // Clears both the displayed name and the stored StoreManagerID, and sets the ID to
                // 0.
                case "Delete":
                    txtMELDADEXStoreManagerRole.Value = "";
                    _controller.CurrentCashier.StoreManagerID = 0;
                    break;
            }
        }

        /// <summary>
        /// Button to perform the lookup to the User Role Search Form
        /// </summary>
        private void txtRMHPOSRole_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            // Handles the POS role box's "POSRole" lookup and "Delete" buttons. A chosen POS role
            // replaces the cashier's privileges and over/short limits, and the grid is rebuilt
            // from them.
            switch (e.Button.Key)
            {
                case "POSRole":
                    MELDADEX.RMSPOP.Common.recLookup lookup = new MELDADEX.RMSPOP.Common.recLookup();
                    DateTime timestamp = DateTime.Now;

                    // Passes the POS_User list type so that frmUserRoleList is constructed for POS
                    // user roles.
                    if (UserRole(lookup, timestamp, (int)MELDADEX.RMSPOP.Common.ListType.POS_User))
                    {
                        DataRowView r = lookup.ObjectType;

                        _controller.CurrentCashier.POSRoleID = Convert.ToInt32(r["ID"]);
                        txtRMHPOSRole.Value = Convert.ToString(r["Name"]);
                        // The role row's Privileges value goes both to the cashier and to
                        // PrivilegesOptions, because BindSecurity builds the grid from
                        // PrivilegesOptions. The limit type and the two maximums are copied too,
                        // so BindSecurity selects the role's limit radio.
                        _controller.CurrentCashier.Privileges = Convert.ToInt32(r["Privileges"]);
                        _controller.PrivilegesOptions.Privileges = Convert.ToInt32(r["Privileges"]);
                        _controller.CurrentCashier.OverShortLimitType = Convert.ToInt32(r["OverShortLimitType"]);
                        _controller.CurrentCashier.MaxOverShortAmount = Convert.ToDecimal(r["MaxOverShortAmount"]);
                        _controller.CurrentCashier.MaxOverShortPercent = Convert.ToDouble(r["MaxOverShortPercent"]);
                        // Rebuilds the grid and the limit controls from the values just copied.
                        // This overwrites any unsaved ticks the user made in the grid.
                        BindSecurity();
                    }
                    break;
                // Clears the role and restores the privileges captured in Temp_Privileges when the
                // record was shown. The over/short limit fields on the cashier keep whatever a
                // previous lookup set.
                case "Delete":
                    txtRMHPOSRole.Text = "";
                    _controller.CurrentCashier.POSRoleID = 0;
                    // Both the cashier and PrivilegesOptions receive the saved value, so that
                    // BindSecurity rebuilds the grid from the privileges that were loaded with the
                    // record.
                    _controller.CurrentCashier.Privileges = Temp_Privileges;
                    _controller.PrivilegesOptions.Privileges = Temp_Privileges;
                    BindSecurity();
                    break;
            }
        }

        /// <summary>
        /// Shows a modal role picker and reports whether the user confirmed a row. It returns true
        /// only after the dialog returns OK and GetRow fills the lookup. It returns false when
        /// initialisation fails, when the form is already visible, when Open fails, or when the
        /// dialog is cancelled.
        /// </summary>
        private bool UserRole(MELDADEX.RMSPOP.Common.recLookup lookup, DateTime timestamp, int ListType  )
        {
            // A new picker is created on every call, replacing any earlier instance held in
            // _fUserRoleList.
            _fUserRoleList = new frmUserRoleList (ListType);
            // The picker is initialised with the table descriptor built by ApplicationRole. If
            // initialisation fails, the picker is disposed at once and the field is cleared.
            if (_fUserRoleList.Initialize(ApplicationRole(), true))
            {
                if (!_fUserRoleList.Visible)
                {
                    // The timestamp comes from the button handler, which takes DateTime.Now just
                    // before calling. If Open fails, the picker is disposed and the field is set
                    // to null.
                    if (_fUserRoleList.Open(timestamp))
                    {
                        //	Locate record
                        _fUserRoleList.FindByID(lookup.ID);

                        // The picker is shown modally, so the button handler waits here until it
                        // closes. GetRow fills the lookup and its result becomes this method's
                        // result.
                        if (_fUserRoleList.ShowDialog() == DialogResult.OK)
                            return _fUserRoleList.GetRow(lookup);
                    }
                    else
                    {
                        _fUserRoleList.Dispose();
                        _fUserRoleList = null;
                    }
                }
            }
            else
            {
                _fUserRoleList.Dispose();
                _fUserRoleList = null;
            }
            return false;
        }

        /// <summary>
        /// Creates a Table Object that represents the Application Role Table
        /// </summary>
        private rrTable ApplicationRole()
        {
            // Describes the table the role picker searches: the table name is used for both names
            // given, ID is the key, and Code and Name are SEARCH columns.
            rrTable tblApplicationRole = new rrTable("MELDADEX_ApplicationRole", "MELDADEX_ApplicationRole", "ID");
            tblApplicationRole.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.SEARCH));
            tblApplicationRole.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.SEARCH));

            return tblApplicationRole;
        }

        private bool ValidatePassword()
        {
            return true;
        }

        /// <summary>
        /// Shows CurrentCashier on the form: it sets the title, rebinds recSource, sets the
        /// over/short radios from OverShortLimitType, then calls SetDetails and BindSecurity. Load
        /// and Save &amp; New both call it after the controller has loaded a record. The action
        /// argument only decides an ActiveControl assignment, which the method repeats
        /// unconditionally a few lines later.
        /// </summary>
        private bool InitRecord(CardFormAction action, int ID)
        {
            if (action == CardFormAction.Add)
                _form.ActiveControl = txtLoginID;

            // An AutoID of 0 is taken to mean a record that has not been saved yet. It keeps the
            // title set earlier ("Store User" on load), while saved records show the name and
            // number.
            if (_controller.CurrentCashier.AutoID != 0)
            {
                _form.Text = AppResource.REC_USER_TITLE1 + " : " + _controller.CurrentCashier.Name  + " - " + _controller.CurrentCashier.Number;
            }

            this._form.ActiveControl = txtLoginID;

            // Pointing the binding source at the live cashier makes every bound editor read from
            // it and write to it. This must happen before SetDetails, which also writes some of
            // the same controls directly.
            recSource.DataSource = _controller.CurrentCashier;

            // The limit type maps to the radios as follows: 0 is no limit, 1 is an amount limit,
            // and any other value selects the percent limit. For example, a stored type of 2
            // checks rdLimitPercent, enables only txtLimitPercent and shows MaxOverShortPercent
            // there.
            if (_controller.CurrentCashier.OverShortLimitType == 0)
            {
                rdNoLimit.Checked = true;
                txtLimitAmount.Enabled = false;
                txtLimitPercent.Enabled = false;
                rdLimitAmount.Checked = false;
                rdLimitPercent.Checked = false;
            }
            else if (_controller.CurrentCashier.OverShortLimitType == 1)
            {
                rdNoLimit.Checked = false;
                rdLimitPercent.Checked = false;
                rdLimitAmount.Checked = true;
                txtLimitPercent.Enabled = false;
                txtLimitAmount.Enabled = true;
                txtLimitAmount.Text = Convert.ToString(_controller.CurrentCashier.MaxOverShortAmount);
            }
            else
            {
                rdNoLimit.Checked = false;
                rdLimitAmount.Checked = false;
                rdLimitPercent.Checked = true;
                txtLimitAmount.Enabled = false;
                txtLimitPercent.Enabled = true;
                txtLimitPercent.Text = Convert.ToString(_controller.CurrentCashier.MaxOverShortPercent);
            }
            // SetDetails captures the Temp_ baseline values, which BindSecurity then reads for the
            // limit text. The order of these two calls must stay as it is.
            SetDetails(_controller.CurrentCashier);
            BindSecurity();

            // An existing record tied to a store (StoreID above 0) is shown read-only: every
            // control on every tab page is disabled through ControlHelper. OnFormLoadAsync also
            // skips store-group setup for such a record.
            if (_context.ID >0 && _controller.CurrentCashier.StoreID > 0)
            {

                 foreach (var tab in ultraTC.Tabs)
                {
                    ControlHelper.DisableControls(tab.TabPage );
                }
                 // Resetting the cache after the form is filled makes the values now shown the
                 // baseline, so the changes made while loading do not count as user edits.
                 _cardViewManager.changeTracking.ResetCache();
            }

             return true;
        }


        /// <summary>
        /// Copies values that need direct assignment into the controls: the cash drawer, the
        /// limits, the inactive flag, both role names and the two over/short maximums. It also sets
        /// the masks on the limit editors and captures the Temp_ baseline that the role Delete
        /// button and PopulateData compare against later.
        /// </summary>
        private void SetDetails(CashierModel borCashiersEdit)
        {
            this.cmbCashdrawer.Value = borCashiersEdit.CashDrawerNumber;
            this.txtFloorLimit.Value = borCashiersEdit.FloorLimit;
            this.txtReturnLimit.Value = borCashiersEdit.ReturnLimit;
            this.chkInactive.Checked = borCashiersEdit.Inactive;
            this.txtRMHPOSRole.Value = borCashiersEdit.POSRoleName;
            this.txtMELDADEXStoreManagerRole.Value = borCashiersEdit.StoreManagerName;
            // The amount editor gets the currency mask, and the percent editor gets the percent
            // mask from the window settings. Both are set before values are assigned.
            this.txtLimitAmount.MaskInput = FormHelper.GetCurrencyMask(0, true);
            this.txtLimitPercent.MaskInput = FormHelper.GetWindowSetting_PercentMask();
            this.txtLimitAmount.Value = _controller.CurrentCashier.MaxOverShortAmount;
            this.txtLimitPercent.Value = _controller.CurrentCashier.MaxOverShortPercent;
            // These Temp_ values are captured from the record as first shown. The POS role Delete
            // button restores Temp_Privileges, and PopulateData compares the password text against
            // Temp_Password, so they must not be refreshed after the user edits.
            this.Temp_Privileges = _controller.CurrentCashier.Privileges;
            this.Temp_Password = _controller.CurrentCashier.Password;
            this.Temp_OverShortLimitType = _controller.CurrentCashier.OverShortLimitType;
            this.Temp_MaxOverShortAmount = _controller.CurrentCashier.MaxOverShortAmount;
            // MaxOverShortPercent is a double on the model and is kept here as decimal.
            // BindSecurity shows it as text through Convert.ToString.
            this.Temp_MaxOverShortPercent = Convert.ToDecimal(_controller.CurrentCashier.MaxOverShortPercent);
        }

        /// <summary>
        /// Rebuilds the over/short limit controls and the privileges grid from the controller.
        /// Every call creates a new DataTable and rebinds the grid, which discards any unsaved
        /// ticks in the grid.
        /// </summary>
        private void BindSecurity()
        {
            // Uses the same mapping as InitRecord: 0 is no limit, 1 is amount, any other value is
            // percent. It reads the limit type from the cashier, while the text shown in the
            // selected editor comes from the Temp_ values captured by SetDetails.
            Temp_OverShortLimitType = _controller.CurrentCashier.OverShortLimitType;

            if (Temp_OverShortLimitType == 0)
            {
                rdNoLimit.Checked = true;
                txtLimitAmount.Enabled = false;
                txtLimitPercent.Enabled = false;
                rdLimitAmount.Checked = false;
                rdLimitPercent.Checked = false;
            }
            else if (Temp_OverShortLimitType == 1)
            {
                rdNoLimit.Checked = false;
                rdLimitPercent.Checked = false;
                rdLimitAmount.Checked = true;
                txtLimitPercent.Enabled = false;
                txtLimitAmount.Enabled = true;
                txtLimitAmount.Text = Convert.ToString(Temp_MaxOverShortAmount);
            }
            else
            {
                rdNoLimit.Checked = false;
                rdLimitAmount.Checked = false;
                rdLimitPercent.Checked = true;
                txtLimitAmount.Enabled = false;
                txtLimitPercent.Enabled = true;
                txtLimitPercent.Text = Convert.ToString(Temp_MaxOverShortPercent);
            }

            // These assignments run after the branch above, so both editors end up showing the
            // cashier's current maximums. After a POS role lookup, they show the role's amounts.
            txtLimitAmount.Value = _controller.CurrentCashier.MaxOverShortAmount;
            txtLimitPercent.Value = _controller.CurrentCashier.MaxOverShortPercent;

            // A two-column table: Allowed (short, 0 or 1, shown as a check box by
            // InitializeLayout) and Rights (the caption text).
            var dtPrivileges = new DataTable();
            DataColumn dtcAllowed = new DataColumn("Allowed", typeof(short));
            dtcAllowed.Caption = AppResource.COL_ALLOWED;
            dtPrivileges.Columns.Add(dtcAllowed);
            dtcAllowed = new DataColumn("Rights", typeof(string));
            dtcAllowed.Caption = AppResource.COL_CASHIERRIGHT;
            dtPrivileges.Columns.Add(dtcAllowed);

            // The order of these Rows.Add calls is what the rest of the class relies on.
            // PopulateData, AfterCellUpdate and the Hidden lines below index rows by a
            // UserPrivilegesEnum value cast to Int16, so each enum value must equal its row's
            // position here. Inserting a row anywhere but at the end shifts every later index.
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToViewCostInformation, AppResource.PRIVILEGES_ALLOWEDTOVIEWCOSTINFOR);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToReviewPrintedJournals, AppResource.PRIVILEGES_ALLOWEDTOREVIEWPRINTEDJOURNALS);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToExitPOS, AppResource.PRIVILEGES_ALLOWEDTOEXITPOS);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToViewSalesGraphs, AppResource.PRIVILEGES_ALLOWEDTOVIEWSALESGRAPHS);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToGenerateXReports, AppResource.PRIVILEGES_ALLOWDTOGENERATEXREPORTS);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToEditTimeClockEntries, AppResource.PRIVILEGES_ALLOWEDTOEDITTIMECLOCKENTRIES);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToViewOthersTimeClockEntries, AppResource.PRIVILEGES_ALLOWEDTOVIEWOTHERSTIMECLOCKENTRIES);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToEnterOpeningAmounts, AppResource.PRIVILEGES_ALLOWEDTOENTEROPENINGAMT);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToEnterClosingAmounts, AppResource.PRIVILEGES_ALLOWEDTOENTERCLOSINGAMT);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Manager_Rights, AppResource.PRIVILEGES_MANAGERRIGHTS);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToAccessPricing, AppResource.PRIVILEGES_ALLOWEDTOACCESSPRICING);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToChangeTaxStatus, AppResource.PRIVILEGES_ALLOWEDTOCHANGETAXSTATUS);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToPerformNoSales, AppResource.PRIVILEGES_ALLOWEDTOPERFORMNOSALES);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToPerformDropsAndPayOuts, AppResource.PRIVILEGES_ALLOWEDTOPERFORMDROPSANDPAYOUTS);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToPutTransactionsOnHold, AppResource.PRIVILEGES_ALLOWEDTOPUTTRANSONHOLD);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToPerformCloseouts, AppResource.PRIVILEGES_ALLOWEDTOPERFORMCLOSEOUTS);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Administrator_Rights, AppResource.PRIVILEGES_ADMINRIGHTS);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToGenerateZAndZZReports, AppResource.PRIVILEGES_ALLOWEDTOGENERATEZANDZZREPORTS);
            // The over/short limit group is enabled only when the Z/ZZ report privilege is
            // granted. AfterCellUpdate keeps it in step when that box is ticked later.
            if (_controller.PrivilegesOptions.Allowed_ToGenerateZAndZZReports)
                ultraGroupBox2.Enabled = true;
            else
                ultraGroupBox2.Enabled = false;
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToDeleteEntriesFromTransactions, AppResource.PRIVILEGES_ALLOWEDTODELETEENTRIESFROMTRANS);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.AllowedToViewAndEditAllCustomers, AppResource.PRIVILEGES_ALLOWEDTOVIEWANDEDITALLCUSTS);

            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToPostEmptyTransactions, AppResource.PRIVILEGES_ALLOWEDTOPOSTEMPTYTRANS);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToSellToEmployeesWithDiscounts, AppResource.PRIVILEGES_ALLOWEDTOSELLTOEMPSWITHDIS);
            dtPrivileges.Rows.Add(_controller.PrivilegesOptions.Allowed_ToAbortTransaction, AppResource.PREVILEGES_ALLOWEDTOABOUTTRANS);


            // Binding a new table raises the grid's InitializeLayout, whose handler turns the
            // first column into check boxes and disables the second.
            this.ultraGridSecurity.DataSource = dtPrivileges;
            this.ultraGridSecurity.DataBind();
            // These four rows stay in the table, so PopulateData still reads them by position, but
            // they are hidden from the user. The BeforeCellUpdate handler in OnFormLoadAsync then
            // refuses any update that would set a hidden row to 1.
            ultraGridSecurity.Rows[Convert.ToInt16(
                UserPrivilegesEnum.ManagerRights)].Hidden = true;

            ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AdministratorRights)].Hidden = true;
            ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToEditTimeClockEntries)].Hidden = true;
            ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToViewOthersTimeClockEntries)].Hidden = true;
        }
        /// <summary>
        /// Runs for the e-mail box's mail button. An empty box does nothing. A value that fails
        /// CommonHelper.isValidEmail moves focus back to the box without a message. A valid address
        /// is passed to Mail.NewMail.
        /// </summary>
        private void TxtEmail_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            if (Convert.ToString(this.txtEmail.Value) != "")
            {
                if (!CommonHelper.isValidEmail(this.txtEmail.Text))
                {
                    this._form.ActiveControl = txtEmail;
                }
                else
                {
                    Mail.NewMail(txtEmail.Text);
                }
            }
        }

        /// <summary>
        /// Runs each time the grid binds a data source. Column 0 (Allowed) becomes a check box
        /// column, column 1 (Rights) cannot be activated, and header clicks lose the multi-column
        /// sort set in Initialize.
        /// </summary>
        private void ultraGridSecurity_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            e.Layout.Bands[0].Columns[0].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            e.Layout.Bands[0].Columns[1].CellActivation = Activation.Disabled;
            e.Layout.Override.HeaderClickAction = HeaderClickAction.Default;
            // Shows a check box in the Allowed column header, which lets the user set the column
            // as a whole. The BeforeCellUpdate guard stops such a change from turning on the
            // hidden rows.
            e.Layout.Bands[0].Columns["Allowed"].Header.CheckBoxVisibility = HeaderCheckBoxVisibility.Always;
        }

        /// <summary>
        /// Each save key first calls PopulateData to move the control values into CurrentCashier. A
        /// null message from TrySaveOrGetErrorMessageAsync means success. A non-null message
        /// refreshes the save buttons, shows the error and leaves the form open with the edits in
        /// place.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string serr;

            switch (e.Tool.Key)
            {
                // SAVE1 saves and closes. The form closes only when the save returns no error
                // message.
                case "SAVE1":
                    if (PopulateData())
                    {
                        // Save Record and close from
                        serr =  await _controller.TrySaveOrGetErrorMessageAsync();

                        if (serr != null)
                        {
                            _cardViewManager.changeTracking.RefreshSaveButtons();
                            MessageBox.Show(serr ,  CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        }

                        _form.Close();
                    }

                    break;
                // After a successful save, setting the context ID to 0 makes the following
                // InitializeAsync prepare an empty cashier. Change tracking is reset and
                // InitRecord then shows the new record.
                case "SAVE2":           //Save & New
                    if (PopulateData())
                    {

                        serr = await _controller.TrySaveOrGetErrorMessageAsync();

                        if (serr != null)
                        {
                            _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                            MessageBox.Show(serr, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        }
                        _context.ID = 0;


                        await _controller.InitializeAsync(this, _context);
                        _cardViewManager.changeTracking.ResetCache();
                        InitRecord(CardFormAction.Add, _controller.CurrentCashier.AutoID);

                    }
                    break;
                // SAVE3 saves and stays on the record. After a successful save the controller
                // reloads through the same context, and change tracking is reset so the saved
                // state becomes the new baseline.
                case "SAVE3":               //save
                    if (PopulateData())
                    {
                        serr = await _controller.TrySaveOrGetErrorMessageAsync();

                        if (serr != null)
                        {
                            _cardViewManager.changeTracking.RefreshSaveButtons();
                            MessageBox.Show(serr, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        }
                        await _controller.InitializeAsync(this, _context);
                        _cardViewManager.changeTracking.ResetCache();
                    }
                    break;
                // Refresh and the four navigation keys are delegated to the controller without
                // PopulateData, so unsaved edits in controls that are not bound are not copied
                // into the cashier first.
                case "Refresh":
                    await _controller.RefreshDataAsync();
                    break;
                case "PREV":
                    await _controller.PrevAsync();
                    break;
                case "NEXT":
                    await _controller.NextAsync();
                    break;
                case "FIRST":
                    await _controller.FirstAsync();
                    break;
                case "LAST":
                    await _controller.LastAsync();
                    break;
            }
        }

        private async void AdminCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            //1. if the check box is not valid, then return this function
            UltraCheckEditor checkbox = sender as UltraCheckEditor;
            if (checkbox == null)
                return;

            bool isValidActionOnAdminPrivileges = !checkbox.Checked;
            if (isValidActionOnAdminPrivileges)
                isValidActionOnAdminPrivileges = (!(await _controller.ValidateAdminPrivileges()));

            if (isValidActionOnAdminPrivileges)
            {
                checkbox.Checked = true;
                MessageBox.Show("This is the last Central User with Administrator rights. You cannot turn off this option since the system requires at least one Central User with Administrator rights.", 
                    CentralResource.LBL_CENTRAL_OPR_MANAGER,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);                
            }
        }

        private void txtEmail_Leave(object sender, EventArgs e)
        {
            try
            {
                if (Convert.ToString(this.txtEmail.Value) != "")
                {
                    if (!IsValidEmail(this.txtEmail.Text))
                    {
                        this.txtEmail.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private bool IsValidEmail(string inputEmail)
        {
            if (ValidateEmailAddress(inputEmail))
            {
                return true;
            }

            MessageBox.Show(AppResource.MSG_VALIDEMAIL, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        private bool ValidateEmailAddress(string inputEmail)
        {
            Regex exRegExpression = new Regex("^([a-zA-Z0-9_\\-\\.\\+\\']+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([a-zA-Z0-9\\-]+\\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$");

            return exRegExpression.IsMatch(inputEmail);
        }

        /// <summary>
        /// Moves everything shown on the form into CurrentCashier and PrivilegesOptions before a
        /// save. It returns false, and the save handler skips the save, only when a check fails. A
        /// non-empty e-mail that fails CommonHelper.isValidEmail puts focus back on the e-mail box.
        /// </summary>
        private bool PopulateData()
        {
            if (!ValidatePassword())
            {
                this.txtPassword.Focus();
                return false;
            }

            if (Convert.ToString(this.txtEmail.Value) != "")
            {
                if (!CommonHelper.isValidEmail(this.txtEmail.Text))
                {
                    this.txtEmail.Focus();
                    return false;
                }
            }

            // The checked radio becomes the limit type: 0 for no limit, 1 for amount, 2 for
            // percent. The three ifs run in turn, so if more than one radio were checked, the last
            // one (percent) would win.
            if (rdNoLimit.Checked == true)
                _controller.CurrentCashier.OverShortLimitType = 0;
            if (rdLimitAmount.Checked == true)
                _controller.CurrentCashier.OverShortLimitType = 1;
            if (rdLimitPercent.Checked == true)
                _controller.CurrentCashier.OverShortLimitType = 2;

            _controller.CurrentCashier.FloorLimit = Convert.ToDecimal(this.txtFloorLimit.Value);
            _controller.CurrentCashier.ReturnLimit = Convert.ToDecimal(this.txtReturnLimit.Value);

            _controller.CurrentCashier.Inactive = this.chkInactive.Checked;
            _controller.CurrentCashier.MaxOverShortAmount = Convert.ToDecimal(txtLimitAmount.Value);
            _controller.CurrentCashier.MaxOverShortPercent = Convert.ToDouble(txtLimitPercent.Value);

            // Both privilege values are cleared before the grid is read back, and
            // PrivilegesOptions.Privileges is copied to the cashier once every flag below has been
            // set.
            _controller.CurrentCashier.Privileges = 0;
            _controller.PrivilegesOptions.Privileges = 0;

            //Force the Cell Update Event...
            ultraGridSecurity.PerformAction(UltraGridAction.ExitEditMode);
            ultraGridSecurity.PerformAction(UltraGridAction.ExitEditMode);

            // Each flag is read from the row whose position equals its UserPrivilegesEnum value,
            // so this list must follow the row order that BindSecurity creates. Convert.ToBoolean
            // turns the stored short into a flag: 0 gives false and any other value gives true.
            // Hidden rows are read like the others, so their stored values are preserved.
            _controller.PrivilegesOptions.Allowed_ToViewCostInformation = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToViewCostInformation)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToReviewPrintedJournals = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToReviewPrintedJournals)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToExitPOS = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToExitPOS)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToViewSalesGraphs = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToViewSalesGraphs)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToGenerateXReports = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToGenerateXReports)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToEditTimeClockEntries = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToEditTimeClockEntries)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToViewOthersTimeClockEntries = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToViewOthersTimeClockEntries)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToEnterOpeningAmounts = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToEnterOpeningAmounts)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToEnterClosingAmounts = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToEnterClosingAmounts)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Manager_Rights = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.ManagerRights)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToAccessPricing = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToAccessPricing)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToChangeTaxStatus = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToChangeTaxStatus)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToPerformNoSales = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToPerformNoSales)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToPerformDropsAndPayOuts = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToPerformDropsAndPayOuts)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToPutTransactionsOnHold = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToPutTransactionsOnHold)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToPerformCloseouts = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToPerformCloseouts)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Administrator_Rights = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AdministratorRights)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToGenerateZAndZZReports = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToGenerateZAndZZReports)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToDeleteEntriesFromTransactions = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToDeleteEntriesFromTransactions)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.AllowedToViewAndEditAllCustomers = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToViewAndEditAllCustomers)].Cells["Allowed"].Value );

            _controller.PrivilegesOptions.Allowed_ToPostEmptyTransactions = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToPostEmptyTransactions)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToSellToEmployeesWithDiscounts = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToSellToEmployeesWithDiscounts)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToAbortTransaction = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToAbortTransaction)].Cells["Allowed"].Value);
		    _controller.PrivilegesOptions.Allowed_ToEditTimeClockEntries = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToEditTimeClockEntries)].Cells["Allowed"].Value);
            _controller.PrivilegesOptions.Allowed_ToViewOthersTimeClockEntries = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToViewOthersTimeClockEntries)].Cells["Allowed"].Value);

            // Takes the privileges value from PrivilegesOptions after all the flags have been
            // assigned from the grid.
            _controller.CurrentCashier.Privileges = _controller.PrivilegesOptions.Privileges;

            // The text fields are copied explicitly as well as through their bindings, so the
            // model holds the editors' current text even if a binding has not pushed it yet.
            _controller.CurrentCashier.Telephone = txtTelephone.Text;
            _controller.CurrentCashier.Number = txtLoginID.Text;
            _controller.CurrentCashier.Name = txtName.Text;
            _controller.CurrentCashier.EmailAddress = txtEmail.Text;

            // The comparison uses the password captured when the record was loaded, since the
            // binding may already have pushed the new text into the model. The change date
            // then moves only when the text differs from the stored password.
            if (Temp_Password != this.txtPassword.Text)
            {
                _controller.CurrentCashier.PasswordChangedDate = DateTime.Now;
                Temp_Password = this.txtPassword.Text;
            }

            _controller.CurrentCashier.Password = this.txtPassword.Text;
            _controller.CurrentCashier.Telephone = this.txtTelephone.Text;
            // A task pad box that is empty, or that shows the "use register default" caption,
            // stores 1 in POSTaskpad. Any other text leaves the cashier's POSTaskpad value
            // unchanged.
            if (this.txtPOSTaskpad.Text.Equals(AppResource.LBL_USE_REGISTER_DEFAULT) || String.IsNullOrEmpty(this.txtPOSTaskpad.Text))
            {
                _controller.CurrentCashier.POSTaskpad = 1;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// These control fields are assigned in Initialize, and the handlers above refer to them by
        /// name. None of them exists before Initialize runs.
        /// </summary>
        private UltraTextEditor txtRMHPOSRole;
        private UltraTextEditor txtLoginID;
        private UltraTextEditor txtTelephone;
        private UltraComboEditor cmbCashdrawer;
        private UltraNumericEditor txtFloorLimit;
        private UltraNumericEditor txtReturnLimit;
        private UltraCheckEditor chkInactive;
        private Infragistics.Win.Misc.UltraGroupBox grbUserProperties;
        private Infragistics.Win.Misc.UltraGroupBox grbRegisterProp;
        private Infragistics.Win.Misc.UltraGroupBox grbUserRoles;
        private System.Windows.Forms.Label lblLoginID;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblTelephone;
        private System.Windows.Forms.Label lblEMail;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblCashdrawer;
        private System.Windows.Forms.Label lblReturnlimit;
        private System.Windows.Forms.Label lblFloorlimit;
        private Infragistics.Win.Misc.UltraLabel lblStoreManagerRole;
        private Infragistics.Win.Misc.UltraLabel lblRMHPOSRole;
        private Infragistics.Win.Misc.UltraGroupBox grbUserDetails;
        private UltraTextEditor txtMELDADEXStoreManagerRole;
        private Infragistics.Win.Misc.UltraLabel lblUserStatus;
        private System.Windows.Forms.ImageList imageList1;
        private Infragistics.Win.Misc.UltraGroupBox grbPOSSetUpOverwrite;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridSecurity;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private System.Windows.Forms.RadioButton rdLimitPercent;
        private System.Windows.Forms.RadioButton rdLimitAmount;
        private System.Windows.Forms.Label lblShortLimit;
        private System.Windows.Forms.RadioButton rdNoLimit;
        private UltraNumericEditor txtLimitPercent;
        private UltraNumericEditor txtLimitAmount;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.Misc.UltraLabel lblGenPOS;
        private UltraTextEditor txtPOSTaskpad;
        /// <summary>
        /// Binds the editors to the cashier. It is created in Initialize with the form's container,
        /// and InitRecord points it at CurrentCashier each time a record is shown.
        /// </summary>
        protected BindingSource recSource;


        private readonly Dictionary<int, string> privileges = new Dictionary<int, string>
        {
            {0, "Approve worksheets"},
            {1, "Acknowledge worksheets"},
            {2, "Create/ Edit worksheets"},
            {3, "Delete worksheets"},
            {6, "Administrator privileges"}
        };


        private UltraCheckEditor[] _checkEditorPrivilges = new UltraCheckEditor[7];


        private List<UltraCheckEditor> privilegeCheckBoxes = new List<UltraCheckEditor>();
    }
}
