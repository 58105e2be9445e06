/*
 * Drives a WinForms store card built from Infragistics controls. It lays out a General tab and an
 * Additional tab in code, and exposes the editors' values as view-model properties that the store
 * controller reads and writes. The caller sets a DetailContext with SetContext and then calls
 * Initialize, which builds the controls and hooks the toolbar and the form's Load event. On load
 * the controller initializes the view, then the store-group and existing-store combos are filled.
 * LoadFields copies a StoreModel into the editors and decompresses the store key. Toolbar clicks
 * send save, refresh and navigation requests to the controller, while the card manager's change
 * tracking records unsaved edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Forms.Helper;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;
using MELDADEX.Central.WinUI.Shared.ViewManager;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.SR.Rules;
using MELDADEX.Framework.Helpers;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers {
    /// <summary>
    /// This class both builds the store form and acts as the view model that StoreDetailController
    /// works against. The control-backed getters read straight from the controls, so the controller
    /// sees whatever is on screen at the moment it reads, with text values trimmed. Values with no
    /// control behind them, such as the schedule masks, retry settings and password, are plain
    /// auto-properties that hold only what is assigned to them.
    /// </summary>
    public sealed class StoreDetailFormViewManager : IViewManager<StoreDetailForm>, IStoreDetailViewModel, IStore, IBaseToolbarViewModel, IBaseViewModel {
        private readonly BaseCardViewManager _cardViewManager;
        private readonly StoreDetailController _controller;
        private StoreDetailForm _form;
        /// <summary>
        /// Set by SetContext and read by Initialize, PreprocessingManagingStore and the toolbar
        /// handlers. Its IsNew flag decides whether the existing-store row is shown, how tall the
        /// form is, and whether the ID can be edited.
        /// </summary>
        private DetailContext _context;
        readonly IStoreQueries _storeQueries;
        private readonly IEntityStoreGroupsQueries _sgQueries;
        private UltraTabControl ultraTC;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl lblSubDescription2;
        private UltraTextEditor txtName;
        private UltraTextEditor txtStoreKey;
        private Label lblInfo1;
        private Label lblInfo2;
        private Label lblInfo3;
        private Label lblInfo4;
        private Label lblStoreKeyInfo;
        private Label lblInfo5;
        private Label lblName;
        private Label lblID;
        private UltraTextEditor txtCode;
        private UltraNumericEditor txtID;
        private Label lblCode;
        private UltraTextEditor txtZip;
        private Label lblZip;
        private UltraTextEditor txtPayTerm;
        private Label lblPayTerm;
        private Label lblState;
        private UltraTextEditor txtState;
        private UltraTextEditor txtCity;
        private Label lblCity;
        private UltraTextEditor txtAddress2;
        private UltraTextEditor txtAddress1;
        private Label lblAddress;
        private UltraTextEditor txtCountry;
        private Label lblCountry;
        private Label lblStoreRegion;
        private Label lblStoreGroup;
        private Label lblStoreKey;
        private Label lblAssigneStore;
        private UltraTextEditor txtFaxNumber;
        private Label lblFaxNumber;
        private UltraTextEditor txtPhoneNumber;
        private Label lblPhoneNumber;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraCheckEditor chkInactive;
        private Button btnGenerateStoreKey;
        private System.ComponentModel.IContainer components;
        private string FORM_CAPTION;
        private bool isAdd;
        private bool _allowToClose;
        private readonly ICustomCaptionQueries _ccq;
        private readonly ICurrencyQueries _currencyQueries;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbStoreRegion;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbStoreGroup;
        private bool _inactive;
        private EntityStoreGroupsViewManager _storeGroupsVM;
        /// <summary>
        /// Holds the plain-text store key as LoadFields last loaded it. Generating a new key
        /// compares against this value to tell whether the key really differs from the stored one.
        /// </summary>
        private string _savedStoreKey;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbAssigneStore;

        /// <summary>
        /// Only stores its dependencies. No control exists until Initialize runs, so none of the
        /// control-backed properties can be used before then.
        /// </summary>
        public StoreDetailFormViewManager(BaseCardViewManager cardViewManager, StoreDetailController controller, ICustomCaptionQueries customCaptionQueries,
                                            ICurrencyQueries currencyQueries, IStoreQueries storeQueries, IEntityStoreGroupsQueries sgQueries) {
            _cardViewManager = cardViewManager;
            _controller = controller;

            _ccq = customCaptionQueries;
            _currencyQueries = currencyQueries;
            _storeQueries = storeQueries;
            _sgQueries = sgQueries;
        }

        /// <summary>
        /// Pushes a StoreModel into the editors through the view-model setters, which write the
        /// control text untrimmed. LastUpdated is the one value here that lands in an auto-property
        /// rather than in a control, so it is carried along without being shown.
        /// </summary>
        public void LoadFields(StoreModel store) {
            Address1 = store.Address1;
            Address2 = store.Address2;
            City = store.City;
            Country = store.Country;
            FaxNumber = store.FaxNumber;
            ID = store.ID;
            LastUpdated = store.LastUpdated;
            PhoneNumber = store.PhoneNumber;
            State = store.State;
            Zip = store.Zip;
            StoreCode = store.StoreCode;
            Name = store.Name;
            Inactive = store.Inactive;
            Region = store.Region;
            ID = store.ID;
            // The key may arrive compressed, so it is decompressed before display and the user
            // always edits plain text. The same plain value becomes _savedStoreKey, so the later
            // comparison in OnHandleGeneratingStoreKey is between two plain strings.
            string storeKey = store.StoreKey;
            if (DataStringHelper.IsCompressed(store.StoreKey)) {
                storeKey = DataStringHelper.Decompress(store.StoreKey);
            }
            StoreKey = storeKey;
            _savedStoreKey = storeKey;
        }

        #region Implementation of IStoreDetailViewModel
        public string AccountName { get; set; }

        /// <summary>
        /// Like the other text properties, the getter trims but the setter writes the value as
        /// given. A loaded value of " Main St " is displayed with its spaces but reads back as
        /// "Main St".
        /// </summary>
        public string Address1 {
            get { return txtAddress1.Text.Trim(); }
            set { txtAddress1.Text = value; }
        }

        public string Address2 {
            get { return txtAddress2.Text.Trim(); }
            set { txtAddress2.Text = value; }
        }

        public int AutoID { get; set; }

        public string City {
            get { return txtCity.Text.Trim(); }
            set { txtCity.Text = value; }
        }

        public string StoreCode {
            get { return txtCode.Text.Trim(); }
            set { txtCode.Text = value; }
        }

        public string Country {
            get { return txtCountry.Text.Trim(); }
            set { txtCountry.Text = value; }
        }

        public byte[] DBTimeStamp { get; set; }

        public string FaxNumber {
            get { return txtFaxNumber.Text.Trim(); }
            set { txtFaxNumber.Text = value; }
        }

        /// <summary>
        /// Reads the numeric editor's Value through its string form, and text that does not parse
        /// as an int yields 0. A Value of 42 becomes "42" and then 42, while a non-numeric value
        /// gives 0. The setter writes Text rather than Value.
        /// </summary>
        public int ID {
            get {
                int num;
                return int.TryParse(txtID.Value.ToString(), out num) ? num : 0;
            }
            set { txtID.Text = value.ToString(); }
        }

        public bool Inactive { 
            get {
                return chkInactive.Checked;
            }
            set {
                chkInactive.Checked = value;
            } 
        }
        public DateTime? LastUpdated { get; set; }

        public int ParentStoreID { get; set; }

        public string Password { get; set; }

        public string PhoneNumber {
            get { return txtPhoneNumber.Text.Trim(); }
            set {
                txtPhoneNumber.Text = value;
            }
        }

        /// <summary>
        /// Read from the combo's Text, not from its selected item, so a region the user typed that
        /// is not yet in the list is still returned.
        /// </summary>
        public string Region {
            get { return cmbStoreRegion.Text.Trim(); }
            set {
                cmbStoreRegion.Text = value;
            }
        }

        public int RetryCount { get; set; }

        public int RetryDelay { get; set; }

        public int ScheduleHourMask1 { get; set; }

        public int ScheduleHourMask2 { get; set; }

        public int ScheduleHourMask3 { get; set; }

        public int ScheduleHourMask4 { get; set; }

        public int ScheduleHourMask5 { get; set; }

        public int ScheduleHourMask6 { get; set; }

        public int ScheduleHourMask7 { get; set; }

        public int ScheduleMinute { get; set; }

        public string State {
            get { return txtState.Text.Trim(); }
            set { txtState.Text = value; }
        }

        public bool SyncedStoreStatus { get; set; }

        public string Zip {
            get { return txtZip.Text.Trim(); }
            set { txtZip.Text = value; }
        }

        public string Name {
            get { return txtName.Text.Trim(); }
            set { txtName.Text = value; }
        }

        public string StoreKey {
            get { return txtStoreKey.Text.Trim(); }
            set { 
                txtStoreKey.Text = value; 
            }
        }

        /// <summary>
        /// FillExistingStoreGroup sets this to the group the store was found in when the combo was
        /// filled, or to 0 when the store is new or in no group. Unlike SelectedSGId, it does not
        /// follow later changes in the combo, so the two together show whether the group selection
        /// moved.
        /// </summary>
        public int BaseSGId {
            get;
            set;
        }

        /// <summary>
        /// The combo's ValueMember is the group ID, so the selected item's DataValue is that ID,
        /// and the "None" entry gives 0. The getter needs an item to be selected;
        /// FillExistingStoreGroup ensures this by selecting "None" by default. The setter selects
        /// by value through the combo's Value.
        /// </summary>
        public int SelectedSGId {
            get {
                return (int)cmbStoreGroup.SelectedItem.DataValue;
            }
            set {
                cmbStoreGroup.Value = value;
            }
        }

        /// <summary>
        /// Backed by the existing-store combo, whose ValueMember is Id. The getter returns the
        /// chosen store's Id, or 0 for the "None" entry that FillExistingStore selects by default.
        /// </summary>
        public int SelectedAssignStore {
            get {
                return (int)cmbAssigneStore.SelectedItem.DataValue;
            }
            set {
                cmbAssigneStore.SelectedItem.DataValue = value;
            }
        }

        #endregion implementation of IStoreDetailViewModel

        /// <summary>
        /// Must be called before Initialize, which reads _context.IsNew while building the layout.
        /// Returning this lets the call be chained straight into Initialize.
        /// </summary>
        public StoreDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }

        /// <summary>
        /// Raises _allowToClose before closing, so the flag is already true while the form runs its
        /// closing.
        /// </summary>
        void IBaseViewModel.CloseView() {
            _allowToClose = true;
            _form.Close();
        }

        /// <summary>
        /// Shows or hides a ribbon group, found by its key, on the first non-inherited ribbon tab
        /// of the card manager's toolbar.
        /// </summary>
        void IBaseToolbarViewModel.SetGroupVisibility(string groupKey, bool isVisible) {
            _cardViewManager.ToolBar.Ribbon.NonInheritedRibbonTabs[0].Groups[groupKey].Visible = isVisible;
        }

        /// <summary>
        /// SetIconVisibility and SetIconEnable both find the tool by key in the card manager's
        /// toolbar and change its shared properties.
        /// </summary>
        void IBaseToolbarViewModel.SetIconVisibility(string iconKey, bool isVisible) {
            _cardViewManager.ToolBar.Tools[iconKey].SharedPropsInternal.Visible = isVisible;
        }

        void IBaseToolbarViewModel.SetIconEnable(string iconKey, bool isEnable) {
            _cardViewManager.ToolBar.Tools[iconKey].SharedPropsInternal.Enabled = isEnable;
        }

        /// <summary>
        /// Initialize the card manager
        /// </summary>
        public void Initialize(StoreDetailForm form, IContainer container) {
            // The card manager is initialized with the form first, because the toolbar it owns is
            // used by the ribbon settings and the ToolClick hook that follow. The form is kept for
            // CloseView, the toolbar handler and the load caption.
            _form = form;

            _cardViewManager.Initialize(form, container);
            // Delete is hidden, and OnToolBarToolClick has no case for it, so this card offers no
            // delete.
            _cardViewManager.HideButtons(ToolbarButton.Delete);

            // Icons
            var appearance1 = new Infragistics.Win.Appearance();
            var appearance = new Infragistics.Win.Appearance();
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            // The application menu's content area and its header each get their own Appearance
            // object carrying the same icon image.
            appearance1.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance1;
            appearance.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance;
            _cardViewManager.ToolBar.Ribbon.Visible = true;
            // Every ribbon command comes back through OnToolBarToolClick, which dispatches on the
            // tool key.
            _cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;

            #region General
            // Each control is created here and then configured in the pattern a forms designer
            // uses. BeginInit and SuspendLayout hold back layout while properties are set, and the
            // matching EndInit and ResumeLayout calls near the end of the method release it.
            // Changing a control here also means keeping its Begin and End calls paired.
            this.lblSubDescription2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.cmbStoreRegion = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbStoreGroup = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbAssigneStore = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblPhoneNumber = new Label();
            this.lblStoreRegion = new System.Windows.Forms.Label();
            this.lblStoreGroup = new System.Windows.Forms.Label();
            this.lblStoreKey = new System.Windows.Forms.Label();
            this.btnGenerateStoreKey = new System.Windows.Forms.Button();
            this.lblAssigneStore = new System.Windows.Forms.Label();
            this.txtFaxNumber = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblFaxNumber = new Label();
            this.txtPhoneNumber = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCountry = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblCountry = new Label();
            this.txtZip = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblZip = new Label();
            this.txtPayTerm = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblPayTerm = new Label();
            this.txtState = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblState = new Label();
            this.txtCity = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblCity = new Label();
            this.txtAddress2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtAddress1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblAddress = new Label();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtStoreKey = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblName = new Label();
            this.lblInfo1 = new System.Windows.Forms.Label();
            this.lblInfo2 = new System.Windows.Forms.Label();
            this.lblInfo3 = new System.Windows.Forms.Label();
            this.lblInfo4 = new System.Windows.Forms.Label();
            this.lblInfo5 = new System.Windows.Forms.Label();
            this.lblStoreKeyInfo = new System.Windows.Forms.Label();
            this.btnGenerateStoreKey = new System.Windows.Forms.Button();
            this.lblID = new Label();
            this.txtCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtID = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblCode = new Label();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.chkInactive = new UltraCheckEditor();
            this.ultraTC = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            this.lblSubDescription2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStoreRegion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStoreGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAssigneStore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFaxNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPhoneNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPayTerm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStoreKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).BeginInit();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkInactive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTC)).BeginInit();
            this.ultraTC.SuspendLayout();
            form.SuspendLayout();
            // 
            // lblSubDescription2
            // 
            this.lblSubDescription2.Controls.Add(this.cmbStoreRegion);
            this.lblSubDescription2.Controls.Add(this.lblStoreRegion);
            this.lblSubDescription2.Controls.Add(this.txtName);
            this.lblSubDescription2.Controls.Add(this.txtStoreKey);
            this.lblSubDescription2.Controls.Add(this.lblName);
            this.lblSubDescription2.Controls.Add(this.lblInfo1);
            this.lblSubDescription2.Controls.Add(this.lblInfo2);
            this.lblSubDescription2.Controls.Add(this.lblInfo3);
            this.lblSubDescription2.Controls.Add(this.lblID);
            this.lblSubDescription2.Controls.Add(this.txtID);
            this.lblSubDescription2.Controls.Add(this.txtCode);
            this.lblSubDescription2.Controls.Add(this.lblCode);
            this.lblSubDescription2.Controls.Add(this.chkInactive);
            this.lblSubDescription2.Controls.Add(this.cmbStoreGroup);
            this.lblSubDescription2.Controls.Add(this.lblStoreGroup);
            this.lblSubDescription2.Controls.Add(this.lblStoreGroup);
            this.lblSubDescription2.Controls.Add(this.lblInfo4);
            this.lblSubDescription2.Controls.Add(this.lblStoreKeyInfo);
            this.lblSubDescription2.Controls.Add(this.lblStoreKey);
            this.lblSubDescription2.Controls.Add(this.btnGenerateStoreKey);
            // The existing-store combo, its label and its info line go on the page only for a new
            // store. For an existing store these controls are still configured below and still
            // filled on load, but they are never shown.
            if(_context.IsNew) {
                this.lblSubDescription2.Controls.Add(this.cmbAssigneStore);
                this.lblSubDescription2.Controls.Add(this.lblAssigneStore);
                this.lblSubDescription2.Controls.Add(this.lblInfo5);
            }
            this.lblSubDescription2.Location = new System.Drawing.Point(1, 20);
            this.lblSubDescription2.Name = "lblSubDescription2";
            this.lblSubDescription2.Size = new System.Drawing.Size(716, 315);
            // 
            // lblInfo1
            // 
            this.lblInfo1.Location = new System.Drawing.Point(8, 9);
            this.lblInfo1.Name = "lblInfo1";
            this.lblInfo1.Size = new System.Drawing.Size(700, 16);
            this.lblInfo1.TabIndex = 2;
            this.lblInfo1.Text = CentralResource.MSG_STORE_INFORMATION_1;
            // 
            // lblID
            // 
            this.lblID.Location = new System.Drawing.Point(8, 34);
            this.lblID.Name = "lblID";
            this.lblID.Size = new System.Drawing.Size(100, 16);
            this.lblID.TabIndex = 2;
            this.lblID.Text = AppResource.MASK_STORE_ID + ":";
            // 
            // txtID
            // 
            this.txtID.Location = new System.Drawing.Point(116, 34);
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(192, 21);
            this.txtID.TabIndex = 1;
            this.txtID.PromptChar = '\0';
            // 
            // lblInfo2
            // 
            this.lblInfo2.Location = new System.Drawing.Point(8, 59);
            this.lblInfo2.Name = "lblInfo2";
            this.lblInfo2.Size = new System.Drawing.Size(500, 16);
            this.lblInfo2.TabIndex = 2;
            this.lblInfo2.Text = CentralResource.MSG_STORE_INFORMATION_2;
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(8, 84);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(100, 16);
            this.lblName.TabIndex = 2;
            this.lblName.Text = AppResource.FRM_SELECT_NAME + ":";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(116, 84);
            // Input lengths are capped at the editor: 30 characters for the name, 17 for the code,
            // 50 for the region and 12 for the store key. The key limit matches the length
            // OnHandleGeneratingStoreKey generates.
            this.txtName.MaxLength = 30;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(192, 21);
            this.txtName.TabIndex = 2;
            // 
            // lblInfo3
            // 
            this.lblInfo3.Location = new System.Drawing.Point(8, 109);
            this.lblInfo3.Name = "lblInfo3";
            this.lblInfo3.Size = new System.Drawing.Size(500, 16);
            this.lblInfo3.TabIndex = 2;
            this.lblInfo3.Text = CentralResource.MSG_STORE_INFORMATION_3;
            // 
            // lblCode
            // 
            this.lblCode.Location = new System.Drawing.Point(8, 134);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(100, 16);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = AppResource.FRM_SELECT_CODE + ":";
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(116, 134);
            this.txtCode.MaxLength = 17;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(192, 21);
            this.txtCode.TabIndex = 3;
            // 
            // lblStoreRegion
            // 
            this.lblStoreRegion.Location = new System.Drawing.Point(8, 159);
            this.lblStoreRegion.Name = "lblStoreRegion";
            this.lblStoreRegion.Size = new System.Drawing.Size(192, 16);
            this.lblStoreRegion.TabIndex = 21;
            this.lblStoreRegion.Text = CentralResource.LBL_STORE_REGION + ":";
            // 
            // cmbStoreRegion
            // 
            this.cmbStoreRegion.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            // The region combo stays editable with suggest-append completion. The user can pick a
            // known region or type a new one, and the Region property reads the typed text.
            this.cmbStoreRegion.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
            this.cmbStoreRegion.MaxLength = 50;
            this.cmbStoreRegion.Location = new System.Drawing.Point(116, 159);
            this.cmbStoreRegion.Name = "cmbStoreRegion";
            this.cmbStoreRegion.Size = new System.Drawing.Size(192, 21);
            this.cmbStoreRegion.TabIndex = 4;
            // 
            // chkInactive
            // 
            this.chkInactive.CheckAlign = ContentAlignment.MiddleRight;
            this.chkInactive.Location = new System.Drawing.Point(8, 184);
            this.chkInactive.Name = "chkInactive";
            this.chkInactive.Size = new System.Drawing.Size(120, 20);
            this.chkInactive.TabIndex = 5;
            this.chkInactive.Text = AppResource.LBL_INACTIVE;
            // Wired before any values are loaded. Ticking the box asks the controller whether the
            // store may be made inactive; see OnCheckedChangedchkInactive.
            this.chkInactive.CheckedChanged += OnCheckedChangedchkInactive;
            // 
            // lblStoreGroup
            // 
            this.lblStoreGroup.Location = new System.Drawing.Point(8, 209);
            this.lblStoreGroup.Name = "lblStoreGroup";
            this.lblStoreGroup.Size = new System.Drawing.Size(192, 16);
            this.lblStoreGroup.Text = CentralResource.LBL_EXISTINGSTOREGROUP + ":";
            // 
            // cmbStoreGroup
            // 
            this.cmbStoreGroup.DropDownStyle = DropDownStyle.DropDownList;
            this.cmbStoreGroup.Location = new System.Drawing.Point(116, 209);
            this.cmbStoreGroup.Name = "cmbStoreGroup";
            this.cmbStoreGroup.Size = new System.Drawing.Size(192, 21);
            this.cmbStoreGroup.TabIndex = 6;
            // 
            // lblInfo4
            // 
            this.lblInfo4.Location = new System.Drawing.Point(8, 234);
            this.lblInfo4.Name = "lblInfo4";
            this.lblInfo4.Size = new System.Drawing.Size(500, 16);
            this.lblInfo4.TabIndex = 2;
            this.lblInfo4.Text = CentralResource.LBL_EXISTINGSTOREGROUPINFO;
            // 
            // lblStoreKey
            // 
            this.lblStoreKey.Location = new System.Drawing.Point(8, 259);
            this.lblStoreKey.Name = "lblStoreKey";
            this.lblStoreKey.Size = new System.Drawing.Size(192, 16);
            this.lblStoreKey.Text = CentralResource.LBL_STOREKEY + ":";
            // 
            // txtStoreKey
            // 
            this.txtStoreKey.Location = new System.Drawing.Point(116, 259);
            this.txtStoreKey.Name = "txtStoreKey";
            this.txtStoreKey.MaxLength = 12;
            this.txtStoreKey.Size = new System.Drawing.Size(165, 21);
            this.txtStoreKey.TabIndex = 7;
            // 
            // btnGenerateStoreKey
            // 
            this.btnGenerateStoreKey.Location = new System.Drawing.Point(285, 259);
            this.btnGenerateStoreKey.Name = "btnGenerateStoreKey";
            this.btnGenerateStoreKey.Size = new System.Drawing.Size(23, 23);
            this.btnGenerateStoreKey.Image = Resources.generate_key_920;
            this.btnGenerateStoreKey.Click += OnHandleGeneratingStoreKey;
            // 
            // lblStoreKeyInfo
            // 
            this.lblStoreKeyInfo.Location = new System.Drawing.Point(8, 284);
            this.lblStoreKeyInfo.Name = "lblStoreKeyInfo";
            this.lblStoreKeyInfo.Size = new System.Drawing.Size(500, 16);
            this.lblStoreKeyInfo.TabIndex = 2;
            this.lblStoreKeyInfo.Text = CentralResource.LBL_STOREKEYINFO;

            // 
            // lblAssigneStore
            // 
            // The existing-store row sits below the store key row, which a new store shows too.
            this.lblAssigneStore.Location = new System.Drawing.Point(8, 309);
            this.lblAssigneStore.Name = "lblAssigneStore";
            this.lblAssigneStore.Size = new System.Drawing.Size(192, 16);
            this.lblAssigneStore.Text = CentralResource.LBL_EXISTINGSTORE + ":";
            // 
            // cmbAssigneStore
            // 
            this.cmbAssigneStore.DropDownStyle = DropDownStyle.DropDownList;
            this.cmbAssigneStore.Location = new System.Drawing.Point(116, 309);
            this.cmbAssigneStore.Name = "cmbAssigneStore";
            this.cmbAssigneStore.Size = new System.Drawing.Size(192, 21);
            this.cmbAssigneStore.TabIndex = 7;
            // 
            // lblInfo5
            // 
            this.lblInfo5.Location = new System.Drawing.Point(8, 334);
            this.lblInfo5.Name = "lblInfo5";
            this.lblInfo5.Size = new System.Drawing.Size(500, 16);
            this.lblInfo5.TabIndex = 2;
            this.lblInfo5.Text = CentralResource.LBL_EXISTINGSTOREINFO;
            #endregion

            #region Additional
            // 
            // txtCountry
            // 
            this.txtCountry.Location = new System.Drawing.Point(116, 134);
            this.txtCountry.MaxLength = 20;
            this.txtCountry.Name = "txtCountry";
            this.txtCountry.Size = new System.Drawing.Size(192, 21);
            this.txtCountry.TabIndex = 16;
            // 
            // lblCountry
            // 
            this.lblCountry.Location = new System.Drawing.Point(8, 134);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(100, 16);
            this.lblCountry.TabIndex = 15;
            this.lblCountry.Text = AppResource.COL_COUNTRY + ":";
            // 
            // lblPhoneNumber
            // 
            this.lblPhoneNumber.Location = new System.Drawing.Point(8, 159);
            this.lblPhoneNumber.Name = "lblPhoneNumber";
            this.lblPhoneNumber.Size = new System.Drawing.Size(100, 16);
            this.lblPhoneNumber.TabIndex = 25;
            this.lblPhoneNumber.Text = AppResource.SALESREP_COLUMN_TELEPHONE + ":";
            // 
            // txtPhoneNumber
            // 
            this.txtPhoneNumber.Location = new System.Drawing.Point(116, 159);
            this.txtPhoneNumber.MaxLength = 14;
            this.txtPhoneNumber.Name = "txtPhoneNumber";
            this.txtPhoneNumber.Size = new System.Drawing.Size(192, 21);
            this.txtPhoneNumber.TabIndex = 26;
            // 
            // lblFaxNumber
            // 
            this.lblFaxNumber.Location = new System.Drawing.Point(8, 184);
            this.lblFaxNumber.Name = "lblFaxNumber";
            this.lblFaxNumber.Size = new System.Drawing.Size(100, 16);
            this.lblFaxNumber.TabIndex = 27;
            this.lblFaxNumber.Text = AppResource.SUPPLIER_COLUMN_FAXNO + ":";
            // 
            // txtFaxNumber
            // 
            this.txtFaxNumber.Location = new System.Drawing.Point(116, 184);
            this.txtFaxNumber.MaxLength = 14;
            this.txtFaxNumber.Name = "txtFaxNumber";
            this.txtFaxNumber.Size = new System.Drawing.Size(192, 21);
            this.txtFaxNumber.TabIndex = 28;
            // 
            // txtZip
            // 
            this.txtZip.Location = new System.Drawing.Point(116, 109);
            this.txtZip.MaxLength = 15;
            this.txtZip.Name = "txtZip";
            this.txtZip.Size = new System.Drawing.Size(192, 21);
            this.txtZip.TabIndex = 14;
            // 
            // lblZip
            // 
            this.lblZip.Location = new System.Drawing.Point(8, 109);
            this.lblZip.Name = "lblZip";
            this.lblZip.Size = new System.Drawing.Size(100, 16);
            this.lblZip.TabIndex = 13;
            this.lblZip.Text = AppResource.COL_ZIP + ":";
            // 
            // txtState
            // 
            this.txtState.Location = new System.Drawing.Point(116, 84);
            this.txtState.MaxLength = 20;
            this.txtState.Name = "txtState";
            this.txtState.Size = new System.Drawing.Size(192, 21);
            this.txtState.TabIndex = 12;
            // 
            // lblState
            // 
            this.lblState.Location = new System.Drawing.Point(8, 84);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(100, 16);
            this.lblState.TabIndex = 11;
            this.lblState.Text = AppResource.COL_STATE + ":";
            // 
            // txtCity
            // 
            this.txtCity.Location = new System.Drawing.Point(116, 59);
            this.txtCity.MaxLength = 30;
            this.txtCity.Name = "txtCity";
            this.txtCity.Size = new System.Drawing.Size(192, 21);
            this.txtCity.TabIndex = 10;
            // 
            // lblCity
            // 
            this.lblCity.Location = new System.Drawing.Point(8, 59);
            this.lblCity.Name = "lblCity";
            this.lblCity.Size = new System.Drawing.Size(100, 16);
            this.lblCity.TabIndex = 9;
            this.lblCity.Text = AppResource.FRM_SNAP_GRID4 + ":";
            // 
            // txtAddress2
            // 
            this.txtAddress2.Location = new System.Drawing.Point(116, 34);
            this.txtAddress2.MaxLength = 50;
            this.txtAddress2.Name = "txtAddress2";
            this.txtAddress2.Size = new System.Drawing.Size(192, 21);
            this.txtAddress2.TabIndex = 8;
            // 
            // txtAddress1
            // 
            this.txtAddress1.Location = new System.Drawing.Point(116, 9);
            this.txtAddress1.MaxLength = 50;
            this.txtAddress1.Name = "txtAddress1";
            this.txtAddress1.Size = new System.Drawing.Size(192, 21);
            this.txtAddress1.TabIndex = 7;
            // 
            // lblAddress
            // 
            this.lblAddress.Location = new System.Drawing.Point(8, 9);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(100, 16);
            this.lblAddress.TabIndex = 6;
            this.lblAddress.Text = AppResource.COL_ADDR + ":";
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.lblPhoneNumber);
            this.ultraTabPageControl1.Controls.Add(this.txtFaxNumber);
            this.ultraTabPageControl1.Controls.Add(this.lblFaxNumber);
            this.ultraTabPageControl1.Controls.Add(this.txtPhoneNumber);
            this.ultraTabPageControl1.Controls.Add(this.txtCountry);
            this.ultraTabPageControl1.Controls.Add(this.lblCountry);
            this.ultraTabPageControl1.Controls.Add(this.txtZip);
            this.ultraTabPageControl1.Controls.Add(this.lblZip);
            this.ultraTabPageControl1.Controls.Add(this.txtState);
            this.ultraTabPageControl1.Controls.Add(this.lblState);
            this.ultraTabPageControl1.Controls.Add(this.txtCity);
            this.ultraTabPageControl1.Controls.Add(this.lblCity);
            this.ultraTabPageControl1.Controls.Add(this.txtAddress2);
            this.ultraTabPageControl1.Controls.Add(this.txtAddress1);
            this.ultraTabPageControl1.Controls.Add(this.lblAddress);
            // The page is parked off-screen; the tab control positions it when its tab is shown.
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(716, 315);
            #endregion

            #region TabControl
            // 
            // ultraTC
            // 
            this.ultraTC.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTC.Controls.Add(this.lblSubDescription2);
            this.ultraTC.Controls.Add(this.ultraTabPageControl1);
            // Docking to Fill overrides the fixed Location and Size, so the tab control takes
            // whatever client area the other docked controls leave.
            this.ultraTC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTC.Location = new System.Drawing.Point(8, 151);
            this.ultraTC.Name = "ultraTC";
            this.ultraTC.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTC.Size = new System.Drawing.Size(718, 336);
            this.ultraTC.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Office2010Ribbon;
            this.ultraTC.TabIndex = 9;
            // AssignLabel finds the tabs again by the keys "GN" and "AD", so the tab texts set
            // here are replaced once it runs.
            Infragistics.Win.UltraWinTabControl.UltraTab tabGeneral = new UltraTab { Key = "GN" };
            tabGeneral.TabPage = this.lblSubDescription2;
            tabGeneral.Text = AppResource.LBL_GENERAL;
            Infragistics.Win.UltraWinTabControl.UltraTab tabAdditional = new UltraTab { Key = "AD" };
            tabAdditional.TabPage = this.ultraTabPageControl1;
            tabAdditional.Text = AppResource.CUST_TAB_ADDITIONAL;
            this.ultraTC.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            tabGeneral,
            tabAdditional});
            this.ultraTC.TabStop = false;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(716, 315);

            // 
            // frmStoreDetail
            // 
            form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            // A new store's card is taller by the existing-store row and its info.
            form.ClientSize = new System.Drawing.Size(734, _context.IsNew ? 545 : 495);
            form.StartPosition = FormStartPosition.CenterScreen;
            form.Controls.Add(this.ultraTC);
            form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            form.Icon = Resources.StoreIcon;
            form.MinimumSize = new System.Drawing.Size(646, 418);
            form.Name = "frmStoreDetail";
            // The controller is initialized on Load rather than in this method, once the layout is
            // complete and the form is about to show.
            form.Load += OnFormLoadAsync;
            // Index 0 puts the tab control at the front of the z-order. WinForms docks that
            // control last, so its Fill takes only the space left by the other docked controls.
            form.Controls.SetChildIndex(this.ultraTC, 0);
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            this.lblSubDescription2.ResumeLayout(false);
            this.lblSubDescription2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStoreRegion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStoreGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAssigneStore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFaxNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPhoneNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPayTerm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).EndInit();
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkInactive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTC)).EndInit();
            this.ultraTC.ResumeLayout(false);
            form.ResumeLayout(false);
            #endregion

            // AssignLabel runs after the layout and overwrites several texts set above, including
            // the code, name, city, phone and fax labels and the inactive check box, so the final
            // captions come from it. PreprocessingManagingStore then sets whether the ID editor is
            // read-only.
            AssignLabel();
            PreprocessingManagingStore();
        }

        /// <summary>
        /// Generates a 12-character key, the editor's maximum length. The card is marked changed
        /// only when the displayed key differs from the one LoadFields kept. For example, a saved
        /// key "AB12" against a newly generated key gives HasChanges true. The comparison uses the
        /// raw editor text against the plain key.
        /// </summary>
        private void OnHandleGeneratingStoreKey(object sender, EventArgs e) {
            StoreKey = UniqueKeyHelper.GenerateUniqueKey(12);
            _cardViewManager.changeTracking.HasChanges = _savedStoreKey != txtStoreKey.Text;
        }

        //Check store in StoreGroup already active
        private async void OnCheckedChangedchkInactive(object sender, EventArgs e) {
            // Only a check triggers the query, using the ID currently in the ID editor. A non-null
            // message from the controller means the change is refused, so the message is shown and
            // the box is cleared. Clearing the box raises this handler again, but the Unchecked
            // state skips the query, so it does not loop.
            if (chkInactive.CheckState == CheckState.Checked) {
                string message;
                if ((message = await _controller.CheckStoreInStoreGroup(this.ID)) != null) {
                    MessageBox.Show(message, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    chkInactive.Checked = false;
                }
            }
        }
        private void PreprocessingManagingStore() {
            // The ID is editable only for a new store. The Save and Save & New paths call this
            // method again after a successful save, so the lock follows the context as it stands
            // then.
            txtID.ReadOnly = !this._context.IsNew;
        }

        private void HandleClick(object sender, EventArgs e) {
            var textControl = (UltraDateTimeEditor)sender;
            try {
                var ubutton = (StateEditorButton)textControl.ButtonsLeft[0];
                ubutton.Checked = true;
            } catch (Exception ex) {
                throw ex;
            }
        }

        private void HandleLeave(object sender, EventArgs e) {
            var textControl = (UltraDateTimeEditor)sender;
            try
            {
                if (textControl.Value == null)
                {
                    var ubutton = (StateEditorButton)textControl.ButtonsLeft[0];
                    ubutton.CheckState = CheckState.Unchecked;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads the known regions, keeps only entries that are not null, empty or whitespace, and
        /// rebinds the combo. For example, "North", "", " ", "South" becomes "North", "South". The
        /// region is set after binding, so the given value shows even if it is not in the list, and
        /// null is shown as empty. Because the method is async void, the caller cannot await it,
        /// and the combo fills after the call returns.
        /// </summary>
        public async void FillStoreRegion(string region) {
            IEnumerable<string> storeRegions = await _storeQueries.GetStoreRegionList();
            var storeRegionArray = new List<string> { };
            foreach (string s in storeRegions) {
                if(string.IsNullOrWhiteSpace(s) == false) {
                    storeRegionArray.Add(s);
                }
            }
            cmbStoreRegion.ResetDataSource();
            cmbStoreRegion.DataSource = storeRegionArray;
            this.Region = region != null ? region : string.Empty;
        }

        private async void FillExistingStoreGroup() {
            // Binds every store group plus a trailing "None" entry. For an existing store, it then
            // looks for the group whose stores include the current ID and makes that group both
            // BaseSGId and the selection.
            IEnumerable<EntityStoreGroupModel> SGList = await _sgQueries.GetAllEntityStoreGroupsAsync();

            // ToList gives a separate list, so the "None" entry can be appended without changing
            // SGList, which the lookup below walks.
            var dataSource = SGList.ToList();
            dataSource.Add(new EntityStoreGroupModel() {
                Code = "None",
                ID = 0
            });
            cmbStoreGroup.DataSource = dataSource;
            cmbStoreGroup.ValueMember = "ID";
            cmbStoreGroup.DisplayMember = "Code";
            // Selecting the last index picks "None" before any lookup. That is the final result
            // for a new store or for one found in no group, with BaseSGId left at 0.
            var index = dataSource.Count - 1;
            cmbStoreGroup.SelectedIndex = index;
            BaseSGId = 0;
            if (this._context.IsNew == false) {
                // set selected store group
                foreach (var storeGroup in SGList) {
                    // SingleOrDefault expects each group to list the store at most once. The loop
                    // stops at the first group that holds it, so a store in several groups takes
                    // the earliest one.
                    var store = storeGroup.Stores.SingleOrDefault(x => x.ID == this.ID);
                    if (store != null) {
                        BaseSGId = this.SelectedSGId = storeGroup.ID;
                        // "None" was appended after all groups, so a group's position in SGList
                        // equals its position in the combo. With three groups the combo has four
                        // entries and "None" at index 3; a store in the second group selects index
                        // 1.
                        cmbStoreGroup.SelectedIndex = SGList.ToList().IndexOf(storeGroup);
                        break;
                    }
                }
            }
        }

        private async void FillExistingStore() {
            // Binds the active stores plus a trailing "None" entry with Id 0 and selects it, so
            // SelectedAssignStore reads 0 unless the user picks a store. The combo is filled for
            // every card, even though it is placed on the page only for a new one.
            var allStores = (await _storeQueries.GetActiveStoresAsync()).ToList();
            allStores.Add(new IdAndName {
                Name = "None", Id = 0
            });
            var index = allStores.Count - 1;
            cmbAssigneStore.DataSource = allStores;
            cmbAssigneStore.ValueMember = "Id";
            cmbAssigneStore.DisplayMember = "Name";
            cmbAssigneStore.SelectedIndex = index;
        }

        private void AssignLabel() {
            // Sets the final caption of both tabs and of most labels from the resource classes.
            // Labels it does not touch, such as the info lines and the store key label, keep the
            // text given during layout.
            this.ultraTC.Tabs["GN"].Text = AppResource.FRM_CONF_TAB_GN;
            this.ultraTC.Tabs["AD"].Text = AppResource.CUST_TAB_ADDITIONAL;

            this.lblCode.Text = CentralResource.LBL_STORE_CODE + ":";
            this.lblName.Text = AppResource.CAP_STORE_NAME + ":";
            this.lblAddress.Text = AppResource.COL_ADDR + ":";
            this.lblCity.Text = AppResource.COL_CITY + ":";
            this.lblState.Text = AppResource.COL_STATE + ":";
            this.lblZip.Text = AppResource.COL_ZIP + ":";
            this.lblCountry.Text = AppResource.COL_COUNTRY + ":";
            this.lblStoreRegion.Text = CentralResource.LBL_STORE_REGION + ":";

            this.lblPhoneNumber.Text = AppResource.SUPPLIER_COLUMN_PHNO + ":";
            this.lblFaxNumber.Text = AppResource.CUST_FAXNUMBER + ":";

            this.chkInactive.Text = CentralResource.LBL_STORE_IS_INACTIVE + ":";
            this.lblStoreGroup.Text = CentralResource.LBL_EXISTINGSTOREGROUP + ":";
            this.lblAssigneStore.Text = CentralResource.LBL_EXISTINGSTORE + ":";
        }

        #region Implementation of IStoreDetailViewModel

        void IStoreDetailViewModel.SelectRecordWithID(int currentRecordId) {
        }
        #endregion

        /// <summary>
        /// The controller's InitializeAsync is awaited before the combos are filled.
        /// FillExistingStoreGroup reads ID from the ID editor to find the store's group, so it sees
        /// the editor as that initialization left it. Both fills are async void and not awaited, so
        /// this handler finishes before their queries return.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);
            _storeGroupsVM = ServiceFactory.Default.Resolve<EntityStoreGroupsViewManager>();
            // The caption is set after the controller has initialized, so this text is what the
            // form shows once loading ends.
            _form.Text = CentralResource.LBL_STORE_MANAGEMENT;
            FillExistingStoreGroup();
            FillExistingStore();
        }

        /// <summary>
        /// Dispatches on the ribbon tool key. Any key not listed here falls through with nothing
        /// done.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e) {
            string saveBeforeErrorMessage;
            var tool = e.Tool.Key;
            switch (tool) {
                // Save & Close
                case "SAVE1":
                    // Save & Close: on failure the save buttons are refreshed and the error is
                    // shown, leaving the card open with its edits. Only a successful save closes
                    // the form.
                    saveBeforeErrorMessage = await this._controller.TrySaveOrGetErrorMessageAsync();
                    if (saveBeforeErrorMessage != null) {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(saveBeforeErrorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    } else {
                        _form.Close();
                    }

                    break;

                // Save & New
                case "SAVE2":
                    saveBeforeErrorMessage = await this._controller.TrySaveOrGetErrorMessageAsync();
                    if (saveBeforeErrorMessage != null) {
                        // This failure path passes true as the second argument to
                        // RefreshSaveButtons, where the other two save paths pass null.
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                        MessageBox.Show(saveBeforeErrorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    } else {
                        // After a successful save the change cache is reset and the context ID is
                        // zeroed before the view is re-initialized. PreprocessingManagingStore and
                        // InitializeAsync therefore both see the cleared context.
                        _cardViewManager.changeTracking.ResetCache();
                        this._context.ID = 0;
                        this.PreprocessingManagingStore();
                        await this._controller.InitializeAsync(this, this._context);
                    }

                    break;

                // Save
                case "SAVE3":
                    saveBeforeErrorMessage = await this._controller.TrySaveOrGetErrorMessageAsync();
                    if (saveBeforeErrorMessage != null) {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(saveBeforeErrorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    } else {
                        // Unlike Save & New, the context ID is kept, so re-initialization runs
                        // against the same context after the change cache is reset.
                        _cardViewManager.changeTracking.ResetCache();
                        this.PreprocessingManagingStore();
                        await this._controller.InitializeAsync(this, this._context);
                    }

                    break;

                // Button Refresh
                case "Refresh":
                    // Refresh and the four navigation buttons are handed wholly to the controller;
                    // this handler does not touch change tracking for them.
                    await _controller.RefreshDataAsync();
                    break;

                // Button Previous
                case "PREV":
                    await this._controller.PrevAsync();
                    break;

                // Button Next
                case "NEXT":
                    await this._controller.NextAsync();
                    break;

                // Button First
                case "FIRST":
                    await this._controller.FirstAsync();
                    break;
                // Button Last
                case "LAST":
                    await this._controller.LastAsync();
                    break;
            }
        }
    }
}
