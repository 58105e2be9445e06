/*
 * Shows and edits one sales representative record in a Windows Forms detail window built from
 * Infragistics controls. Initialize builds the controls and wires the toolbar and form Load
 * events, and SetContext says which record to open. The Load handler then asks
 * SalesRepDetailController to fill the window through this object's ISalesRepDetailViewModel
 * properties, which read and write the editors directly. Toolbar clicks send save, refresh and
 * record-navigation commands back to the controller, and a failed save shows the controller's
 * message instead of closing or reloading. The email box is checked against a pattern when focus
 * leaves it, and its button can open a new mail to the typed address.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;

using MELDADEX.APP.Forms.Helper;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Models;

using MELDADEXResCentralManager = MELDADEX.Central.Manager.WinUI.Properties.Resources;

using ResCentralManager = MELDADEX.APP.Resources.CentralResource;
using ResControl = MELDADEX.APP.Resources.AppResource;
using ResAppText = MELDADEX.APP.Resources.ResAppText;

using static MELDADEX.Central.Manager.Services.SyncGuidGenerator;


namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Serves both as the view manager that builds the form and as the view model the controller
    /// reads and writes, so the controller's data passes through the editor controls declared
    /// below.
    /// </summary>
    public sealed class SalesRepDetailFormViewManager : IViewManager<SalesRepDetailForm>, ISalesRepDetailViewModel
    {
        private Infragistics.Win.Misc.UltraPanel ultraPanel1;
        /// <summary>
        /// Shared card logic. It supplies the toolbar, the store-group setup and the
        /// change-tracking cache that the save commands refresh and reset.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Loads, saves and navigates records. Its SalesRep property is the record used for the
        /// caption and for the lock check in InitRecord.
        /// </summary>
        private readonly SalesRepDetailController _controller;

        /// <summary>
        /// Set by Initialize. CloseView, the Load handler and the toolbar commands all use it, so
        /// Initialize must run before the form is shown.
        /// </summary>
        private SalesRepDetailForm _form;
        /// <summary>
        /// Set by SetContext and read on load and by the toolbar. SAVE2 sets its ID to 0, so the
        /// same instance then describes a new record.
        /// </summary>
        private DetailContext _context;

        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTC;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.Misc.UltraLabel lblLabel;
        private Infragistics.Win.Misc.UltraGroupBox grbSaleRep;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEmail;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTelephone;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtID;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.Misc.UltraLabel lblEmail;
        private Infragistics.Win.Misc.UltraLabel lblTelephone;
        private Infragistics.Win.Misc.UltraLabel lblID;
        private Infragistics.Win.Misc.UltraGroupBox grbComm;
        private Infragistics.Win.Misc.UltraLabel lblProfit;
        private Infragistics.Win.Misc.UltraLabel lblSale;
        private Infragistics.Win.Misc.UltraLabel lblFixAmt;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtProfit;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtSale;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtFixAmt;
        private Infragistics.Win.Misc.UltraLabel lblName;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkInactive;


        /// <summary>
        /// Only stores the collaborators; no controls exist until Initialize runs.
        /// </summary>
        public SalesRepDetailFormViewManager(
            BaseCardViewManager cardViewManager, 
            SalesRepDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        #region ISalesRepDetailViewModel

        /// <summary>
        /// These key values have no control behind them. They hold whatever the controller assigns
        /// and hand it back when the record is saved.
        /// </summary>
        int ISalesRepDetailViewModel.StoreID { get; set; }
        int ISalesRepDetailViewModel.ID { get; set; }
        DateTime ISalesRepDetailViewModel.LastUpdated { get; set; }

        /// <summary>
        /// The text getters trim surrounding spaces, so a number typed as "  R01 " is read back as
        /// "R01". The setters write the value unchanged.
        /// </summary>
        string ISalesRepDetailViewModel.Number 
        {
            get { return txtID.Text.Trim(); }
            set { txtID.Text = value; }
        }

        string ISalesRepDetailViewModel.Name
        {
            get { return txtName.Text.Trim(); }
            set { txtName.Text = value; }
        }

        /// <summary>
        /// Converts the editor's boxed value. A null Value converts to 0 rather than throwing.
        /// </summary>
        double ISalesRepDetailViewModel.PercentOfSale
        {
            get { return Convert.ToDouble(txtSale.Value); }
            set { txtSale.Value = value; }
        }

        double ISalesRepDetailViewModel.PercentOfProfit
        {
            get { return Convert.ToDouble(txtProfit.Value); }
            set { txtProfit.Value = value; }
        }

        /// <summary>
        /// The same conversion, to decimal, for the currency-formatted fixed-amount editor.
        /// </summary>
        decimal ISalesRepDetailViewModel.FixedRate
        {
            get { return Convert.ToDecimal(txtFixAmt.Value); }
            set { txtFixAmt.Value = value; }
        }

        string ISalesRepDetailViewModel.EmailAddress
        {
            get { return txtEmail.Text.Trim(); }
            set { txtEmail.Text = value; }
        }

        string ISalesRepDetailViewModel.Telephone
        {
            get { return txtTelephone.Text.Trim(); }
            set { txtTelephone.Text = value; }
        }

        /// <summary>
        /// Reads and writes the check box state directly, so the inactive flag follows whatever is
        /// ticked when the controller saves.
        /// </summary>
        bool ISalesRepDetailViewModel.Inactive
        {
            get { return chkInactive.Checked; }
            set { chkInactive.Checked = value; }
        }

        /// <summary>
        /// Like StoreID and ID, these are kept in memory here for the controller's round trip.
        /// </summary>
        int ISalesRepDetailViewModel.AutoID { get; set; }
        int ISalesRepDetailViewModel.HQID { get; set; }

        #endregion ISalesRepDetailViewModel

        #region IWinView<T>
        /// <summary>
        /// Needs Initialize to have set _form.
        /// </summary>
        public void CloseView()
        {
            _form.Close();
        }
        #endregion IWinView<T>

        /// <summary>
        /// Returns this so the call can be chained after construction. It must be called before the
        /// form's Load event fires, because OnFormLoadAsync reads _context straight away.
        /// </summary>
        public SalesRepDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }

        /// <summary>
        /// Runs on the form's Load event. It awaits the controller filling this view model, sets up
        /// store groups only when needed, and only then applies labels and the caption, because
        /// InitRecord reads the SalesRep record the controller has just loaded.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            // Passing this lets the controller set the view model properties, which write straight
            // into the editors created by Initialize.
            await _controller.InitializeAsync(this, _context);

            // Store groups are set up for a new record, or for an existing record (ID above 0)
            // whose loaded StoreID is 0. An existing record with StoreID 5, for example, skips
            // this step.
            if (_context.IsNew || (_context.ID > 0 && _controller.SalesRep.StoreID == 0))
            {
                await _cardViewManager.InitialiseStoreGroupsAsync(
                    _controller, _context.ID, "SalesRep", "AutoID", _context);
            }

            // The label texts replace the design-time placeholders set in Initialize.
            AssignLabel();
            InitRecord();
        }
        /// <summary>
        /// Dispatches ribbon tool clicks by key. A key that is not listed matches no case, and
        /// nothing happens.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string error;

            switch(e.Tool.Key)
            {
                // SAVE1 saves and then closes the window. A non-null string from the controller
                // means the save failed; null means it succeeded.
                case "SAVE1":
                    if((error = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        // On failure the save buttons are refreshed and the error is shown. The
                        // method then returns, so the window stays open with the current field
                        // values.
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(error, 
                            ResCentralManager.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    _form.Close();
                    break;

                // SAVE2 saves and then starts a blank record. The change cache is cleared, the
                // context ID is set to 0 and the controller initializes again, so the same window
                // is reused for a new entry.
                case "SAVE2":
                    if((error = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        // Unlike SAVE1 and SAVE3, this passes true as the second argument when
                        // refreshing the save buttons.
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                        MessageBox.Show(error,
                            ResCentralManager.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    _cardViewManager.changeTracking.ResetCache();
                    _context.ID = 0;
                    await _controller.InitializeAsync(this, _context);
                    break;

                // SAVE3 saves and reinitializes with _context.ID unchanged, so the same record is
                // loaded again by the controller.
                case "SAVE3":
                    if((error = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(error,
                            ResCentralManager.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    _cardViewManager.changeTracking.ResetCache();
                    await _controller.InitializeAsync(this, _context);
                    break;

                // Refresh and the four navigation keys only delegate. The controller decides which
                // record is shown and writes it into this view model.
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
        /// <summary>
        /// Builds the form's controls in code, in designer style. This is where the Load and
        /// ToolClick handlers are attached, so it must run once, before the form is shown; running
        /// it again would attach each handler a second time.
        /// </summary>
        public void Initialize(SalesRepDetailForm form, System.ComponentModel.IContainer container)
        {
            _form = form;
            // The card view manager is initialized first because the toolbar configured below
            // belongs to it.
            _cardViewManager.Initialize(form, container);

            new System.ComponentModel.ComponentResourceManager(typeof(DetailModel));
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.lblLabel = new Infragistics.Win.Misc.UltraLabel();
            this.grbSaleRep = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtEmail = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtTelephone = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtID = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblEmail = new Infragistics.Win.Misc.UltraLabel();
            this.lblTelephone = new Infragistics.Win.Misc.UltraLabel();
            this.lblID = new Infragistics.Win.Misc.UltraLabel();
            this.lblName = new Infragistics.Win.Misc.UltraLabel();
            this.grbComm = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtProfit = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtSale = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtFixAmt = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkInactive = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblProfit = new Infragistics.Win.Misc.UltraLabel();
            this.lblSale = new Infragistics.Win.Misc.UltraLabel();
            this.lblFixAmt = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            // Every BeginInit and SuspendLayout in this block is matched by an EndInit or
            // ResumeLayout at the end of the method. A control added here needs an entry in both
            // places.
            this.ultraTabControl1.SuspendLayout();
            this.ultraTabSharedControlsPage1.SuspendLayout();
            this.ultraPanel1.ClientArea.SuspendLayout();
            this.ultraPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grbSaleRep)).BeginInit();
            this.grbSaleRep.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTelephone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grbComm)).BeginInit();
            this.grbComm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtProfit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFixAmt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInactive)).BeginInit();
            _form.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            // These ribbon settings fix the toolbar in place: customizing, docking to the bottom,
            // left or right, floating and hiding are all turned off.
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            var appearance2 = new Infragistics.Win.Appearance();
            appearance2.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance2;
            var appearance3 = new Infragistics.Win.Appearance();
            appearance3.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance3;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            // This is the only toolbar event wired here; every save and navigation command arrives
            // through OnToolBarToolClick.
            this._cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            // ultraPanel1 is registered as a shared control, so the tab control shows it whichever
            // tab is selected. With the single General tab, it fills that page.
            this.ultraTabControl1.SharedControls.AddRange(new System.Windows.Forms.Control[] {
            this.ultraPanel1});
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(380, 352);
            this.ultraTabControl1.TabIndex = 0;
            var tabs = new Infragistics.Win.UltraWinTabControl.UltraTab();
            tabs.TabPage = ultraTabPageControl1;
            tabs.Text = "General";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            tabs});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Controls.Add(this.ultraPanel1);
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(376, 326);
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(376, 326);
            // 
            // ultraPanel1
            // 
            // 
            // ultraPanel1.ClientArea
            // 
            this.ultraPanel1.ClientArea.Controls.Add(this.grbSaleRep);
            this.ultraPanel1.ClientArea.Controls.Add(this.grbComm);
            this.ultraPanel1.ClientArea.Controls.Add(this.lblLabel);
            this.ultraPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraPanel1.Location = new System.Drawing.Point(0, 0);
            this.ultraPanel1.Name = "ultraPanel1";
            this.ultraPanel1.Size = new System.Drawing.Size(376, 326);
            this.ultraPanel1.TabIndex = 0;
            // 
            // lblLabel
            // 
            this.lblLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLabel.Location = new System.Drawing.Point(7, 3);
            this.lblLabel.Name = "lblLabel";
            this.lblLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblLabel.Size = new System.Drawing.Size(450, 63);
            this.lblLabel.TabIndex = 10;
            // Set again by AssignLabel after the form loads.
            this.lblLabel.Text = ResControl.MSG_SALESREPR_TITLE;
            // 
            // grbSaleRep
            // 
            this.grbSaleRep.Controls.Add(this.chkInactive);
            this.grbSaleRep.Controls.Add(this.txtEmail);
            this.grbSaleRep.Controls.Add(this.txtTelephone);
            this.grbSaleRep.Controls.Add(this.txtID);
            this.grbSaleRep.Controls.Add(this.txtName);
            this.grbSaleRep.Controls.Add(this.lblEmail);
            this.grbSaleRep.Controls.Add(this.lblTelephone);
            this.grbSaleRep.Controls.Add(this.lblID);
            this.grbSaleRep.Controls.Add(this.lblName);
            this.grbSaleRep.Location = new System.Drawing.Point(7, 60);
            this.grbSaleRep.Name = "grbSaleRep";
            this.grbSaleRep.Size = new System.Drawing.Size(363, 163);
            this.grbSaleRep.TabIndex = 11;
            // 
            // txtEmail
            // 
            var delEmail = new EditorButton("delEmail");
            delEmail.Key = "delEmail";
            this.txtEmail.ButtonsRight.Add(delEmail);
            this.txtEmail.Location = new System.Drawing.Point(136, 106);
            // MaxLength limits typing to 255 characters for email, 30 for telephone, 10 for the
            // number and 30 for the name.
            this.txtEmail.MaxLength = 255;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(210, 21);
            this.txtEmail.TabIndex = 7;
            this.txtEmail.EditorButtonClick += txtEmail_EditorButtonClick;
            this.txtEmail.Leave += txtEmail_Leave;
            this.txtEmail.ButtonsRight[0].Appearance.Image = MELDADEXResCentralManager.Mail;
            // 
            // txtTelephone
            // 
            this.txtTelephone.Location = new System.Drawing.Point(136, 78);
            this.txtTelephone.MaxLength = 30;
            this.txtTelephone.Name = "txtTelephone";
            this.txtTelephone.Size = new System.Drawing.Size(210, 21);
            this.txtTelephone.TabIndex = 5;
            // 
            // txtID
            // 
            this.txtID.Location = new System.Drawing.Point(136, 50);
            this.txtID.MaxLength = 10;
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(210, 21);
            this.txtID.TabIndex = 3;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(136, 22);
            this.txtName.MaxLength = 30;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(210, 21);
            this.txtName.TabIndex = 1;
            // 
            // lblEmail
            // 
            appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.lblEmail.Appearance = appearance2;
            this.lblEmail.Location = new System.Drawing.Point(7, 106);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(123, 23);
            this.lblEmail.TabIndex = 6;
            this.lblEmail.Text = "Email";
            // 
            // lblTelephone
            // 
            this.lblTelephone.Location = new System.Drawing.Point(7, 80);
            this.lblTelephone.Name = "lblTelephone";
            this.lblTelephone.Size = new System.Drawing.Size(100, 23);
            this.lblTelephone.TabIndex = 4;
            this.lblTelephone.Text = "Telephone";
            // 
            // lblID
            // 
            this.lblID.Location = new System.Drawing.Point(7, 50);
            this.lblID.Name = "lblID";
            this.lblID.Size = new System.Drawing.Size(100, 23);
            this.lblID.TabIndex = 2;
            this.lblID.Text = "ID";
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(7, 20);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(100, 23);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            // 
            // grbComm
            // 
            this.grbComm.Controls.Add(this.txtProfit);
            this.grbComm.Controls.Add(this.txtSale);
            this.grbComm.Controls.Add(this.txtFixAmt);
            this.grbComm.Controls.Add(this.lblProfit);
            this.grbComm.Controls.Add(this.lblSale);
            this.grbComm.Controls.Add(this.lblFixAmt);
            this.grbComm.Location = new System.Drawing.Point(7, 234);
            this.grbComm.Name = "grbComm";
            this.grbComm.Size = new System.Drawing.Size(364, 116);
            this.grbComm.TabIndex = 12;
            // 
            // txtProfit
            // 
            this.txtProfit.FormatString = "";
            this.txtProfit.Location = new System.Drawing.Point(137, 76);
            this.txtProfit.Name = "txtProfit";
            // The Double numeric type matches the double PercentOfSale and PercentOfProfit
            // properties. The input mask is set later, in InitRecord, from the current culture.
            this.txtProfit.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtProfit.PromptChar = ' ';
            this.txtProfit.Size = new System.Drawing.Size(100, 21);
            this.txtProfit.TabIndex = 13;
            // 
            // txtSale
            // 
            this.txtSale.FormatString = "";
            this.txtSale.Location = new System.Drawing.Point(137, 48);
            this.txtSale.Name = "txtSale";
            this.txtSale.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtSale.PromptChar = ' ';
            this.txtSale.Size = new System.Drawing.Size(100, 21);
            this.txtSale.TabIndex = 11;
            // 
            // txtFixAmt
            // 
            this.txtFixAmt.FormatString = "C";
            this.txtFixAmt.Location = new System.Drawing.Point(137, 20);
            this.txtFixAmt.Name = "txtFixAmt";
            this.txtFixAmt.PromptChar = ' ';
            this.txtFixAmt.Size = new System.Drawing.Size(100, 21);
            this.txtFixAmt.TabIndex = 9;
            // 
            // chkInactive
            // 
            this.chkInactive.BackColor = System.Drawing.Color.Transparent;
            this.chkInactive.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkInactive.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkInactive.Location = new System.Drawing.Point(7, 137);
            this.chkInactive.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.chkInactive.Name = "chkInactive";
            this.chkInactive.Size = new System.Drawing.Size(144, 20);
            this.chkInactive.TabIndex = 16;
            // The design-time text is replaced by a resource text in AssignLabel.
            this.chkInactive.Text = "Inactive      ";
            // 
            // lblProfit
            // 
            appearance3.TextVAlignAsString = "Top";
            this.lblProfit.Appearance = appearance3;
            this.lblProfit.Location = new System.Drawing.Point(6, 76);
            this.lblProfit.Name = "lblProfit";
            this.lblProfit.Size = new System.Drawing.Size(116, 23);
            this.lblProfit.TabIndex = 12;
            this.lblProfit.Text = "Profit";
            // 
            // lblSale
            // 
            this.lblSale.Location = new System.Drawing.Point(6, 48);
            this.lblSale.Name = "lblSale";
            this.lblSale.Size = new System.Drawing.Size(116, 23);
            this.lblSale.TabIndex = 10;
            this.lblSale.Text = "Sale";
            // 
            // lblFixAmt
            // 
            this.lblFixAmt.Location = new System.Drawing.Point(6, 18);
            this.lblFixAmt.Name = "lblFixAmt";
            this.lblFixAmt.Size = new System.Drawing.Size(116, 23);
            this.lblFixAmt.TabIndex = 8;
            this.lblFixAmt.Text = "Fix Amount";
            // 
            // _form
            // 
            this._form.ClientSize = new System.Drawing.Size(500, 537);
            // The tab control is the form's only top-level control here. Because it is docked
            // Fill, its design Size gives way to the form's client area.
            this._form.Controls.Add(this.ultraTabControl1);
            this._form.Name = "frmSalesRep";
            this._form.Icon =  MELDADEX.Central.Manager.WinUI.Properties.Resources.Sales_Representative_3_161;
            // The Load handler is attached here and depends on SetContext having been called by
            // the time the form loads.
            this._form.Load += OnFormLoadAsync;
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            // A fixed single border stops the user from resizing the window.
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ultraTabSharedControlsPage1.ResumeLayout(false);
            this.ultraPanel1.ClientArea.ResumeLayout(false);
            this.ultraPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grbSaleRep)).EndInit();
            this.grbSaleRep.ResumeLayout(false);
            this.grbSaleRep.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTelephone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grbComm)).EndInit();
            this.grbComm.ResumeLayout(false);
            this.grbComm.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtProfit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFixAmt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInactive)).EndInit();
            _form.ResumeLayout(false);
        }
        /// <summary>
        /// Fills the visible texts from resource tables. Each field caption gets a colon appended,
        /// so a resource value "Name" shows as "Name:".
        /// </summary>
        private void AssignLabel()
        {
            lblLabel.Text = ResControl.MSG_SALESREPR_TITLE;
            lblName.Text = ResControl.LBL_PROPERTYNAME + ":";
            lblID.Text = ResControl.LBL_ID + ":";
            lblTelephone.Text = ResControl.SALESREP_COLUMN_TELEPHONE + ":";
            lblEmail.Text = ResControl.LBL_EMAIL + ":";
            lblFixAmt.Text = ResControl.COL_FIXEDAMOUNT + ":";
            lblSale.Text = ResControl.FRM_CONF_TAB_SL + ":";
            lblProfit.Text = ResControl.LBL_PROFIT + ":";
            // The group boxes and the check box take their texts from ResAppText lookups by key
            // rather than from typed resource properties.
            grbComm.Text = ResAppText.Text("GRB_SALESREPR");
            grbSaleRep.Text = ResAppText.Text("GRB_SALESREPR_COMM");
            chkInactive.Text = ResAppText.Text("LBL_SALESREPR_INACTIVE");
        }
        /// <summary>
        /// Sets the window caption and the percent masks. For records that belong to a store and
        /// did not come from the central side, it then disables all editing.
        /// </summary>
        private void InitRecord()
        {
            // An ID of 0 means the record has not been saved, so the caption ends with the "new"
            // text. Otherwise the caption is built as caption, " : ", name, " - ", number.
            if(_controller.SalesRep.ID == 0)
            {
                _form.Text = ResControl.SALESREP_FORM_CAPTION + " : " + ResControl.TXT_NEW;
            }
            else
            {
                _form.Text = string.Format("{0} : {1} - {2}",
                    ResControl.SALESREP_FORM_CAPTION, _controller.SalesRep.Name, _controller.SalesRep.Number);
            }

            // Both percentage editors get the same culture-based mask on every load.
            txtSale.MaskInput = GetWindowSetting_PercentMask();
            txtProfit.MaskInput = GetWindowSetting_PercentMask();

            // All three conditions must hold: an existing record, a StoreID above 0, and a
            // SyncGuid that IsSyncGuidFromCentralSide rejects. When they do, every tab page's
            // controls are disabled and the change cache is reset.
            if(_context.ID > 0 && _controller.SalesRep.StoreID > 0 && !IsSyncGuidFromCentralSide(_controller.SalesRep.SyncGuid))
            {
                foreach(var tab in ultraTabControl1.Tabs)
                {
                    ControlHelper.DisableControls(tab.TabPage);
                }
                _cardViewManager.changeTracking.ResetCache();
            }
        }

        /// <summary>
        /// Builds an input mask of eight 'n' positions, a '.', as many 'n' positions as the current
        /// culture's NumberDecimalDigits, and a '%'. With 2 decimal digits the result is
        /// "nnnnnnnn.nn%"; with 0 it is "nnnnnnnn.%".
        /// </summary>
        private string GetWindowSetting_PercentMask()
        {
            var ci = CultureInfo.CurrentCulture;
            StringBuilder builder = new StringBuilder();
            // PadRight on the one-character "n" to width 8 yields eight n characters.
            builder.Append("n".PadRight(8, 'n'));
            // Padding an empty string to NumberDecimalDigits gives exactly that many n characters,
            // so the fractional part follows the culture.
            builder.Append(
                "." +
                string.Empty.PadRight(ci.NumberFormat.NumberDecimalDigits, 'n'));
            builder.Append("%");
            return builder.ToString();
        }

        /// <summary>
        /// Handles the email box's right-hand button. With a non-empty address it validates the
        /// address, moving focus back to the box on failure or opening a new mail on success.
        /// </summary>
        private void txtEmail_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            // Convert.ToString turns a null Value into an empty string, so a null or empty box
            // does nothing.
            if (e.Button.Key == "delEmail" && Convert.ToString(txtEmail.Value) != "")
            {
                if (!IsValidEmail(txtEmail.Text))
                {
                    this.txtEmail.Focus();
                }
                else
                {
                    NewMail(txtEmail.Text);
                }
            }
        }
        /// <summary>
        /// Starts the "mailto:" URI for the address so that the system's handler can open a new
        /// message. An empty address returns early, and any exception while starting is caught and
        /// ignored, so the user sees no message if nothing opens.
        /// </summary>
        private void NewMail(string email)
        {
            try
            {
                if (string.IsNullOrEmpty(email))
                {
                    return;
                }
                Process Process = new Process();
                Process.StartInfo.FileName = string.Format("mailto:{0}", email);
                Process.Start();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Validates the address when focus leaves the email box. A non-empty invalid value shows
        /// the warning from IsValidEmail and moves focus back into the box.
        /// </summary>
        private void txtEmail_Leave(object sender, EventArgs e)
        {
            try
            {
                if (Convert.ToString(txtEmail.Value) != "")
                {
                    if (!IsValidEmail(txtEmail.Text))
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
        /// <summary>
        /// Wraps the pattern check and shows the warning box itself, so neither caller needs to
        /// show its own message.
        /// </summary>
        private bool IsValidEmail(String inputEmail)
        {
            if (ValidateEmailAddress(inputEmail))
            {
                return true;
            }
            else
            {
                MessageBox.Show(ResControl.MSG_VALIDEMAIL, ResCentralManager.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }
        private bool ValidateEmailAddress(string inputEmail)
        {
            const string strRegex = "^([a-zA-Z0-9_\\-\\.\\+\\']+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([a-zA-Z0-9\\-]+\\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$";
            Regex re = new Regex(strRegex);
            if (re.IsMatch(inputEmail))
            {
                return (true);
            }
            else
            {
                return (false);
            }
        }
    }
}
