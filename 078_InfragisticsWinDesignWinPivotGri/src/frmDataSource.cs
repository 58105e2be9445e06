/*
 * Lets the user edit an OLAP pivot grid data source: choose XMLA or ADOMD, give a server URL and
 * credentials, then either type catalog, cube and axis lists into text boxes while disconnected,
 * or connect and pick them from combo boxes and checked lists filled by the data source.
 * Initialize converts the caller's settings and runs InitializeUI, which resets to the
 * disconnected layout and copies the values in through InitializeFrom. Connect builds the data
 * source, and OnModeChanged(Connecting) starts a chain of async calls in which each completion
 * handler reaches EndAsyncMethod, which starts the next step until the mode becomes Connected.
 * Only one async call may be pending at a time, tracked in inProgress, and the enabled state of
 * the dialog is saved before each call and restored after it. The Settings getter reads the result
 * back after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using Infragistics.Olap.Core;
using Infragistics.Olap.Core.Data.Members;
using Infragistics.Olap.Core.Data;
using Infragistics.Olap;
using Infragistics.Olap.Mdx;
using Infragistics.Olap.Xmla;
using Infragistics.Olap.Adomd;


namespace Infragistics.Win.Design.WinPivotGrid
{
    /// <summary>
    /// Dialog for editing an <see cref="Infragistics.Win.UltraWinPivotGrid.UltraPivotGrid.DataSource"/> property.
    /// </summary>
    internal partial class frmDataSource : Form
    {
        #region Fields

        /// <summary>
        /// The live data source built by Connect, or null while disconnected. List boxes store the
        /// instance that filled them in their Tag, and OnTabChanging compares that Tag with this
        /// field.
        /// </summary>
        private Infragistics.Olap.Mdx.MdxDataSource dataSource;
        /// <summary>
        /// Drives the layout: text panel when Disconnected, tab control when Connected. Connecting
        /// is the state while the async chain runs.
        /// </summary>
        private Mode mode = Mode.Disconnected;
        /// <summary>
        /// The one async operation awaiting its completion event, or AsyncMethod.None when idle.
        /// StartAsyncMethod throws if this is not None, and EndAsyncMethod ignores completions of
        /// any other method.
        /// </summary>
        private AsyncMethod inProgress;
        /// <summary>
        /// The enabled sections captured by StartAsyncMethod before it disables everything.
        /// EndAsyncMethod re-enables them and clears this field.
        /// </summary>
        private DialogSection? lastEnabledState = null;
        /// <summary>
        /// Holds what Clone returned for the settings passed to InitializeUI, or null after Reset.
        /// After connecting, its catalog and cube are preselected and its axis strings decide which
        /// list items start checked.
        /// </summary>
        private DataSourceDesignerSettings initialSettings;
        /// <summary>
        /// URL of the last connection that reached Connected. Connect returns early while the URL
        /// box still matches it.
        /// </summary>
        private string lastConnectionURL;


        #endregion // Fields

        #region Constructor

        /// <summary>
        /// <see cref="frmDataSource"/> constructor.
        /// </summary>
        public frmDataSource()
        {
            // The controls must exist before LocalizeDialogStrings walks them.
            this.InitializeComponent();
            // Replaces the designer captions of the form and every control with resource strings
            // keyed by control name.
            LocalizeDialogStrings(this);
        }

        #endregion // Constructor

        #region Methods

        /// <summary>
        /// The XMLA cast is tried first. If the argument is neither type, including null, settings
        /// stays null and the dialog starts blank.
        /// </summary>
        internal void Initialize(InitialSettings initialSettings)
        {
            var xmlaSettings = initialSettings as XmlaInitialSettings;
            var adomdSettings = xmlaSettings == null ? initialSettings as AdomdInitialSettings : null;
            DataSourceDesignerSettings settings = null;

            if (xmlaSettings != null)
                settings = DataSourceDesignerSettings.FromXMLASettings(xmlaSettings);
            else if (adomdSettings != null)
                settings = DataSourceDesignerSettings.FromADOMDSettings(adomdSettings);

            // Binds to the private overload below, which takes the converted designer settings.
            this.Initialize(settings);
        }

        #region Initialize

        /// <summary>
        /// Always hooks the UI events. The Reset path calls InitializeUI directly with hooking
        /// turned off.
        /// </summary>
        private void Initialize(DataSourceDesignerSettings designerSettings = null)
        {
            this.InitializeUI(designerSettings, true);
        }
        #endregion // Initialize

        #region HookUIEvents

        /// <summary>
        /// Removes every handler before adding any. Each removal uses a new delegate over the same
        /// method and target, and such delegates compare equal, so repeated calls never attach a
        /// handler twice. Passing false only detaches.
        /// </summary>
        private void HookUIEvents(bool hook)
        {
            var selectingEvent = new TabControlCancelEventHandler(OnTabChanging);
            var textchanged = new EventHandler(OnTextChanged);
            var buttonclick = new EventHandler(OnButtonClick);
            var optionsChanged = new EventHandler(OnOptionChanged);
            var listBoxItemCheck = new ItemCheckEventHandler(OnCheckedListBoxItemCheck);
            this.optXMLA.CheckedChanged -= optionsChanged;
            this.optADOMD.CheckedChanged -= optionsChanged;
            this.cmdOk.Click -= buttonclick;
            this.cmdCancel.Click -= buttonclick;
            this.cmdConnect.Click -= buttonclick;
            this.cmdReset.Click -= buttonclick;
            this.txtURL.TextChanged -= textchanged;
            // Selecting a tab is what triggers loading of hierarchies or measures.
            this.tbProperties.Selecting -= selectingEvent;
            this.HookCheckedListBoxBoxEvents(false);
            this.HookComboBoxEvents(false);

            if (hook)
            {
                this.optADOMD.CheckedChanged += optionsChanged;
                this.optXMLA.CheckedChanged += optionsChanged;
                this.cmdOk.Click += buttonclick;
                this.cmdCancel.Click += buttonclick;
                this.cmdConnect.Click += buttonclick;
                this.cmdReset.Click += buttonclick;
                this.txtURL.TextChanged += textchanged;
                this.tbProperties.Selecting += selectingEvent;
                this.HookCheckedListBoxBoxEvents(true);
                this.HookComboBoxEvents(true);
            }
        }
        #endregion // HookUIEvents

        #region HookComboBoxEvents

        /// <summary>
        /// Kept separate so InitializeFrom can set the combo text without starting SetCatalog or
        /// SetCube.
        /// </summary>
        private void HookComboBoxEvents(bool hook)
        {
            var comboboxSelection = new EventHandler(OnComboBoxSelection);
            this.cboCatalog.SelectedIndexChanged -= comboboxSelection;
            this.cboCube.SelectedIndexChanged -= comboboxSelection;


            if (hook)
            {
                this.cboCatalog.SelectedIndexChanged += comboboxSelection;
                this.cboCube.SelectedIndexChanged += comboboxSelection;
            }
        }
        #endregion // HookComboBoxEvents

        #region HookCheckedListBoxBoxEvents

        /// <summary>
        /// Toggled around programmatic check changes so that unchecking items in other lists does
        /// not re-enter ValidateCheckedItem.
        /// </summary>
        private void HookCheckedListBoxBoxEvents(bool hook)
        {
            var listBoxItemCheck = new ItemCheckEventHandler(OnCheckedListBoxItemCheck);
            this.lstColumns.ItemCheck -= listBoxItemCheck;
            this.lstFilters.ItemCheck -= listBoxItemCheck;
            this.lstMeasures.ItemCheck -= listBoxItemCheck;
            this.lstRows.ItemCheck -= listBoxItemCheck;

            if (hook)
            {
                this.lstColumns.ItemCheck += listBoxItemCheck;
                this.lstFilters.ItemCheck += listBoxItemCheck;
                this.lstMeasures.ItemCheck += listBoxItemCheck;
                this.lstRows.ItemCheck += listBoxItemCheck;
            }
        }
        #endregion // HookCheckedListBoxBoxEvents

        #region InitializeUI

        /// <summary>
        /// Returns the dialog to the disconnected layout and reloads it from designerSettings. The
        /// settings must be stored in initialSettings before InitializeFrom runs, because
        /// InitializeFrom reads that field rather than the argument.
        /// </summary>
        private void InitializeUI(DataSourceDesignerSettings designerSettings, bool hookEvents = true)
        {
            this.dataSource = null;
            this.tbProperties.SelectedIndex = 0;
            this.initialSettings = designerSettings != null ? designerSettings.Clone() : null;
            this.optXMLA.Checked = false;
            this.optADOMD.Checked = false;
            // Sets the mode and lays out the text panel in a single call.
            this.OnModeChanged(this.mode = WinPivotGrid.Mode.Disconnected);

            MakeListBoxesLessAnnoying();
            // The connection section stays off until a provider option is chosen in
            // OnOptionChanged.
            SetEnabledState(false, WinPivotGrid.DialogSection.Connection);

            // On the first call the change handlers are not yet hooked, so filling the text boxes
            // does not enable OK.
            InitializeFrom(this.initialSettings);

            if (hookEvents)
            {
                HookUIEvents(true);
                // From here on, any edit enables OK, and Modified treats that as the dirty flag.
                HookChanged(true);
            }
        }
        #endregion // InitializeUI

        #region HookChanged

        /// <summary>
        /// Hooks the controls textchanged and index changed events to detect when the designer has made changes that can
        /// be accepted.
        /// </summary>
        private void HookChanged(bool hook)
        {

            // One handler shared by every editable control. Any text, selection or option change
            // marks the dialog as modified.
            var genericEvents = new EventHandler(OnValueChanged);

            this.optADOMD.CheckedChanged -= genericEvents;
            this.optXMLA.CheckedChanged -= genericEvents;
            this.txtURL.TextChanged -= genericEvents;
            this.txtUsername.TextChanged -= genericEvents;
            this.txtPassword.TextChanged -= genericEvents;
            this.cboCatalog.SelectedIndexChanged -= genericEvents;
            this.cboCube.SelectedIndexChanged -= genericEvents;
            // With CheckOnClick set, clicking an item both selects and toggles it, so this catches
            // check changes in the lists.
            this.lstColumns.SelectedIndexChanged -= genericEvents;
            this.lstFilters.SelectedIndexChanged -= genericEvents;
            this.lstRows.SelectedIndexChanged -= genericEvents;
            this.lstMeasures.SelectedIndexChanged -= genericEvents;
            this.txtCatalog.TextChanged -= genericEvents;
            this.txtCube.TextChanged -= genericEvents;
            this.txtColumns.TextChanged -= genericEvents;
            this.txtFilters.TextChanged -= genericEvents;
            this.txtMeasures.TextChanged -= genericEvents;
            this.txtRows.TextChanged -= genericEvents;

            if (hook)
            {
                this.optADOMD.CheckedChanged += genericEvents;
                this.optXMLA.CheckedChanged += genericEvents;
                this.txtURL.TextChanged += genericEvents;
                this.txtUsername.TextChanged += genericEvents;
                this.txtPassword.TextChanged += genericEvents;
                this.cboCatalog.SelectedIndexChanged += genericEvents;
                this.cboCube.SelectedIndexChanged += genericEvents;
                this.lstColumns.SelectedIndexChanged += genericEvents;
                this.lstFilters.SelectedIndexChanged += genericEvents;
                this.lstRows.SelectedIndexChanged += genericEvents;
                this.lstMeasures.SelectedIndexChanged += genericEvents;
                this.txtCatalog.TextChanged += genericEvents;
                this.txtCube.TextChanged += genericEvents;
                this.txtColumns.TextChanged += genericEvents;
                this.txtFilters.TextChanged += genericEvents;
                this.txtMeasures.TextChanged += genericEvents;
                this.txtRows.TextChanged += genericEvents;
            }
        }
        #endregion // HookChanged

        #region OnCheckedListBoxItemCheck

        /// <summary>
        /// ItemCheck fires before the new state is applied. Only newly checked items in the
        /// columns, filters and rows lists are checked against the other lists. Measures are not
        /// restricted.
        /// </summary>
        private void OnCheckedListBoxItemCheck(object sender, ItemCheckEventArgs e)
        {
            var listBox = sender as CheckedListBox;
            if (e.NewValue == CheckState.Checked)
            {
                if (listBox == lstColumns || listBox == lstFilters || listBox == lstRows)
                    this.ValidateCheckedItem(listBox, e.Index);
            }
        }
        #endregion // OnCheckedListBoxItemCheck

        #region ValidateCheckedItem

        /// <summary>
        /// Keeps a hierarchy on at most one of the columns, filters and rows axes. The three lists
        /// are filled from the same hierarchies collection in the same order, so an equal index
        /// means the same hierarchy. For example, checking index 2 in columns unchecks index 2 in
        /// filters and rows if it is checked there.
        /// </summary>
        private void ValidateCheckedItem(CheckedListBox listBox, int index)
        {
            try
            {
                // Unhooked so the unchecks below do not call back into this method.
                this.HookCheckedListBoxBoxEvents(false);
                var otherLists = listBox == this.lstColumns ? new CheckedListBox[] { this.lstFilters, this.lstRows} :
                                 listBox == this.lstFilters ? new CheckedListBox[] { this.lstColumns, this.lstRows } :
                                 listBox == this.lstRows ? new CheckedListBox[] { this.lstColumns, this.lstFilters} : null;

                // The finally block still rehooks the lists on this early return.
                if (otherLists == null)
                    return;

                foreach (var l in otherLists)
                {
                    for (int i = 0; i < l.CheckedIndices.Count; i++)
                    {
                        var checkedIndex = l.CheckedIndices[i];
                        if (checkedIndex == index)
                        {
                            l.SetItemCheckState(index, CheckState.Unchecked);
                            // An index appears at most once in CheckedIndices, and
                            // SetItemCheckState changes that collection, so scanning stops here.
                            break;
                        }
                    }
                }
            }
            finally
            {
                // Rehooks on every exit path, including exceptions.
                this.HookCheckedListBoxBoxEvents(true);
            }
        }
        #endregion // ValidateCheckedItem

        #region OnValueChanged

        /// <summary>
        /// Enables only the OK button. That enabled state is what Modified reports.
        /// </summary>
        private void OnValueChanged(object sender, EventArgs e)
        {
            this.SetEnabledState(true, DialogSection.OkButton);
        }
        #endregion // OnValueChanged

        #region MakeListBoxesLessAnnoying

        /// <summary>
        /// CheckOnClick makes a single click toggle the check box. IntegralHeight false lets a
        /// docked list fill its tab page without snapping to whole rows.
        /// </summary>
        private void MakeListBoxesLessAnnoying()
        {
            var lbs = new CheckedListBox[] { this.lstColumns, this.lstRows, this.lstFilters, this.lstMeasures };
            foreach (var lb in lbs)
            {
                lb.CheckOnClick = true;
                lb.IntegralHeight = false;
            }
        }
        #endregion // MakeListBoxesLessAnnoying

        #region OnTabChanging

        /// <summary>
        /// Loads list contents only when a tab is about to be shown. A list whose Tag is the
        /// current data source is already loaded. OnCubeChanged clears the Tags so the next
        /// selection reloads.
        /// </summary>
        private void OnTabChanging(object sender, TabControlCancelEventArgs e)
        {
            var tabPage = e.TabPage;
            var listBox = this.ListBoxFromTabPage(tabPage);
            var listBoxDS = listBox != null ? listBox.Tag as Infragistics.Olap.Mdx.MdxDataSource : null;

            // Dont bother re-requesing cuz we've done it for this dataSource
            if (listBoxDS != null && listBoxDS == this.dataSource)
                return;

            // The three axis tabs share one hierarchies request, and its completion fills all
            // three lists. The catalog tab requests nothing.
            if (tabPage == this.tpFilters || tabPage == this.tpColumns || tabPage == this.tpRows)
            {
                this.StartAsyncMethod(AsyncMethod.GetHierarchies);
            }
            else if (tabPage == this.tpMeasures)
            {
                this.StartAsyncMethod(AsyncMethod.GetMeasures);
            }
        }
        #endregion // OnTabChanging

        #region OnTextChanged

        /// <summary>
        /// Only the URL box is hooked to this handler. Connect and Reset are enabled exactly while
        /// the URL is non-empty.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            var txt = sender as TextBox;
            var length = txt != null && txt.Text.Length > 0;

            if (txt == this.txtURL)
                this.SetEnabledState(length, DialogSection.ConnectButton | DialogSection.ResetButton);
        }
        #endregion // OnTextChanged

        #region OnOptionChanged

        /// <summary>
        /// Choosing a provider opens the server and properties sections. The connection section
        /// follows whether either option is checked.
        /// </summary>
        private void OnOptionChanged(object sender, EventArgs e)
        {
            this.SetEnabledState(true, DialogSection.Server);
            this.SetEnabledState(true, DialogSection.Properties);

            var anyOptSelected = this.optADOMD.Checked || this.optXMLA.Checked;
            this.SetEnabledState(anyOptSelected, DialogSection.Connection);
        }
        #endregion // OnOptionChanged

        #region OnComboBoxSelection

        /// <summary>
        /// Sends the picked catalog or cube to the data source asynchronously. Each item's
        /// DataValue holds the catalog or cube object set by PopulateCatalogs or PopulateCubes. The
        /// inProgress check skips the request while another call is pending, which StartAsyncMethod
        /// would otherwise reject with an exception.
        /// </summary>
        private void OnComboBoxSelection(object sender, EventArgs e)
        {
            var comboBox = sender as ComboBox;
            var item = comboBox.SelectedItem as ValueListItem;
            if (comboBox == this.cboCatalog)
            {
                var catalog = item.DataValue as Catalog;
                if (this.inProgress == AsyncMethod.None)
                    this.StartAsyncMethod(AsyncMethod.SetCatalog, new object[] { catalog.Name });
            }
            else if (comboBox == this.cboCube)
            {
                var cube = item.DataValue as Infragistics.Olap.Core.Data.Cube;
                if (this.inProgress == AsyncMethod.None)
                    this.StartAsyncMethod(AsyncMethod.SetCube, new object[] { cube.Name });
            }
        }
        #endregion // OnComboBoxSelection

        #region OnButtonClick

        /// <summary>
        /// Ok and Cancel set DialogResult and close the dialog. Connect and Reset leave it open.
        /// </summary>
        private void OnButtonClick(object sender, EventArgs e)
        {
            var close = true;
            if (sender == this.cmdOk)
            {
                this.DialogResult = DialogResult.OK;
            }
            else if (sender == this.cmdCancel)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else if (sender == this.cmdConnect)
            {
                this.Connect();
                close = false;
            }
            else if (sender == this.cmdReset)
            {
                close = false;
                var result = this.Prompt(_Prompt.Reset);
                // Prompt returns None without asking when nothing was modified, and that counts as
                // consent.
                if (result == DialogResult.Yes || result == DialogResult.None)
                {
                    // Cleared so that a later Connect to the same URL is not skipped.
                    this.lastConnectionURL = null;
                    // Events are not re-hooked because the handlers from the first initialization
                    // are still attached.
                    this.InitializeUI(null, false);
                }
            }

            if (close)
                this.Close();
        }
        #endregion // OnButtonClick

        #region OlapVersion
        /// <summary>
        /// Reads the default value of the msolap\curver key under HKEY_CLASSES_ROOT, strips the
        /// "MSOLAP." prefix and parses the rest; for example, "MSOLAP.5" gives 5. Returns 0 when
        /// the key is absent or the remainder is not a number. The registry is read again on every
        /// access.
        /// </summary>
        private int OlapVersion
        {
            get
            {
                var curVersion = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"msolap\curver");
                var name = curVersion != null ? curVersion.Name : null;
                // An opened key's Name is its full path, so this check mainly covers a missing
                // key.
                if (string.IsNullOrEmpty(name))
                    return 0;

                var curVersionClsid = curVersion.GetValue(null) as string;
                curVersionClsid = curVersionClsid.Replace(@"MSOLAP.", string.Empty);
                var ver = 0;
                // TryParse leaves ver at 0 on failure, so the result is 0 rather than an
                // exception.
                int.TryParse(curVersionClsid, out ver);
                return ver;
            }
        }
        #endregion // OlapVersion

        #region Connect

        /// <summary>
        /// Builds a data source for the chosen provider and starts connecting. While connected,
        /// only the URL is compared (case-insensitively), so a change of username or password alone
        /// returns early. A different URL unhooks and drops the old source first.
        /// </summary>
        private void Connect()
        {
            if (this.mode == WinPivotGrid.Mode.Connected)
            {
                if (string.Equals(this.txtURL.Text, this.lastConnectionURL, StringComparison.InvariantCultureIgnoreCase))
                    return;

                this.HookDataSourceEvents(this.dataSource, false);
                this.dataSource = null;
                this.mode = WinPivotGrid.Mode.Connecting;
            }

            // XMLA is used whenever ADOMD is not checked, including when neither option is set.
            DataSourceProvider type = this.optADOMD.Checked ? DataSourceProvider.ADOMD : DataSourceProvider.XMLA;

            Infragistics.Olap.Mdx.MdxDataSource ds = null;
            switch (type)
            {
                case DataSourceProvider.ADOMD:

                    var adomdSettings = new AdomdInitialSettings();
                    // Combines the URL, the registry version and the credentials into an ADOMD
                    // connection string.
                    var connectionString = Infragistics.Olap.Adomd.AdomdDataSource.BuildConnectionString(this.txtURL.Text, this.OlapVersion, this.txtUsername.Text, this.txtPassword.Text);
                    adomdSettings.ConnectionString = connectionString;
                    ds = new Infragistics.Olap.Adomd.AdomdDataSource(adomdSettings);
                    break;
                case DataSourceProvider.XMLA:
                    ds = new Infragistics.Olap.Xmla.XmlaDataSource(new XmlaInitialSettings() { ServerUrl = this.txtURL.Text, Username = this.txtUsername.Text, Password = this.txtPassword.Text });
                    break;
            }

            if (ds != null)
            {
                this.dataSource = ds;
                this.mode = WinPivotGrid.Mode.Connecting;
                // OnModeChanged hooks this source's events and starts Initialize. The rest of the
                // connection runs through EndAsyncMethod.
                this.OnModeChanged(this.mode);
            }
        }
        #endregion // Connect

        #region OnHandleCreated

        /// <summary>
        /// Only forwards to the base class.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }
        #endregion // OnHandleCreated

        #endregion // Methods

        #region Properties

        #region Public Properties


        #region Settings
        /// <summary>
        /// Read by the caller after the dialog closes. Returns null when DialogResult is Cancel.
        /// When connected, catalog and cube come from the combos and the axes from the checked
        /// lists as comma-separated unique names. Otherwise every value is taken from the text
        /// boxes as typed.
        /// </summary>
        public DataSourceDesignerSettings Settings
        {
            get
            {
                if (this.DialogResult == DialogResult.Cancel)
                    return null;

                DataSourceDesignerSettings settings = new DataSourceDesignerSettings();
                // The provider is stored as the enum name string that InitializeFrom compares
                // case-insensitively.
                settings.Provider = this.optADOMD.Checked ? DataSourceProvider.ADOMD.ToString() : DataSourceProvider.XMLA.ToString();
                settings.ServerURL = this.txtURL.Text;
                settings.Username = this.txtUsername.Text;
                settings.Password = this.txtPassword.Text;

                // connected mode
                if (this.mode == WinPivotGrid.Mode.Connected)
                {
                    settings.Catalog = this.cboCatalog.Text;
                    settings.Cube = this.cboCube.Text;
                    settings.Columns = GenerateList(this.lstColumns);
                    settings.Filters = GenerateList(this.lstFilters);
                    settings.Measures = GenerateList(this.lstMeasures);
                    settings.Rows = GenerateList(this.lstRows);
                }
                else // clear mode
                {
                    settings.Catalog = this.txtCatalog.Text;
                    settings.Cube = this.txtCube.Text;
                    settings.Columns = this.txtColumns.Text;
                    settings.Filters = this.txtFilters.Text;
                    settings.Measures = this.txtMeasures.Text;
                    settings.Rows = this.txtRows.Text;
                }
                // Read from the registry when this getter runs, not when the connection was made.
                settings.OLAPVersion = this.OlapVersion;

                return settings;
            }
            private set
            {
                // Routes assignment through the same path InitializeUI uses.
                InitializeFrom(value);
            }
        }

        /// <summary>
        /// Copies settings into the controls and resets the enabled sections. Null is treated as
        /// blank settings and also drops the current data source. A provider string that matches
        /// neither enum name leaves both options unchecked.
        /// </summary>
        private void InitializeFrom(DataSourceDesignerSettings settings)
        {
            var newSettings = settings == null;
            if (settings == null)
                settings = new DataSourceDesignerSettings();

            if (string.Equals(settings.Provider, DataSourceProvider.ADOMD.ToString(), StringComparison.InvariantCultureIgnoreCase))
                this.optADOMD.Checked = true;
            else if (string.Equals(settings.Provider, DataSourceProvider.XMLA.ToString(), StringComparison.InvariantCultureIgnoreCase))
                this.optXMLA.Checked = true;
            else
            {
                this.optADOMD.Checked = false;
                this.optXMLA.Checked = false;
            }

            this.txtURL.Text = settings.ServerURL;
            this.txtUsername.Text = settings.Username;
            this.txtPassword.Text = settings.Password;
            this.txtCatalog.Text = settings.Catalog;
            this.txtCube.Text = settings.Cube;
            this.txtColumns.Text = settings.Columns;
            this.txtFilters.Text = settings.Filters;
            this.txtMeasures.Text = settings.Measures;
            this.txtRows.Text = settings.Rows;

            // Combo text is set only for real settings, with combo events off so no SetCatalog or
            // SetCube starts.
            if (newSettings == false)
            {
                this.HookComboBoxEvents(false);
                this.cboCatalog.Text = settings.Catalog;
                this.cboCube.Text = settings.Cube;
                this.HookComboBoxEvents(true);
            }

            // Turns everything off, then back on only the server, properties and provider
            // sections. Connect and Reset follow the URL below.
            this.SetEnabledState(false, DialogSection.All);
            this.SetEnabledState(true, DialogSection.Server);
            this.SetEnabledState(true, DialogSection.Properties);
            this.SetEnabledState(true, DialogSection.Provider);

            // Events are unhooked before the source is dropped so its later completions no longer
            // reach this dialog.
            if (newSettings)
            {
                this.HookDataSourceEvents(this.dataSource, false);
                this.dataSource = null;
            }

            if (this.txtURL.TextLength > 0)
                SetEnabledState(true, DialogSection.ConnectButton | DialogSection.ResetButton);
        }

        /// <summary>
        /// Preselects the initial catalog and cube once connected. Setting the combo text can fire
        /// OnValueChanged and enable OK, so the prior Modified value is captured and OK is turned
        /// off again if the user had not edited anything.
        /// </summary>
        private void InitializeConnectedProperties(DataSourceDesignerSettings settings)
        {
            if (this.initialSettings == null || settings == null)
                return;

            var modified = this.Modified;
            
            this.cboCatalog.Text = settings.Catalog;
            this.cboCube.Text = settings.Cube;

            if (!modified)
                this.SetEnabledState(false, DialogSection.OkButton);
        }

        /// <summary>
        /// Joins the unique names of checked items with ", ". For example, checked items named A
        /// and B give "A, B". With nothing checked it returns an empty string. An item with an
        /// empty unique name still gets its separator.
        /// </summary>
        private string GenerateList(CheckedListBox listBox)
        {
            var sb = new StringBuilder();
            var end = listBox.CheckedItems.Count - 1;
            if (end < 0)
                return string.Empty;

            for (int i = 0; i <= end; i++)
            {
                var item = listBox.CheckedItems[i] as ValueListItem;
                var member = item != null ? item.DataValue as ICoreOlapElement : null;
                if (!string.IsNullOrEmpty(member.UniqueName))
                    sb.Append(member.UniqueName);
                if (i < end)
                    sb.Append(@", ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reverses GenerateList: splits on commas, drops zero-length pieces and trims each one.
        /// "A, B" yields "A" and "B". "A, ,B" yields "A", an empty string and "B", because the
        /// blank piece only becomes empty after Trim. A null or empty input yields nothing. Items
        /// are produced lazily.
        /// </summary>
        private IEnumerable<string> ParseList(string s)
        {
            if (!string.IsNullOrEmpty(s))
            {
                var items = s.Split(new string[] { ",", },StringSplitOptions.RemoveEmptyEntries);
                foreach (var i in items)
                {
                    var item = i;
                    yield return item.Trim();
                }
            }
        }
        #endregion // Settings
        #endregion // Public Properties

        #region Private Properties

        #region SetEnabledState

        /// <summary>
        /// Applies value to each section whose flags are all present in the mask and leaves the
        /// other controls untouched. Defaults to every section except OK.
        /// </summary>
        private void SetEnabledState(bool value, DialogSection section = DialogSection.AllExceptOkButton)
        {
            if ((section & Design.WinPivotGrid.DialogSection.Axes) == DialogSection.Axes)
            {
                this.lstColumns.Enabled = value;
                this.lstRows.Enabled = value;
                this.lstMeasures.Enabled = value;
                this.lstFilters.Enabled = value;
            }

            if ((section & Design.WinPivotGrid.DialogSection.CatalogAndCube) == DialogSection.CatalogAndCube)
            {
                this.cboCatalog.Enabled = value;
                this.cboCube.Enabled = value;
            }

            if ((section & Design.WinPivotGrid.DialogSection.ConnectButton) == DialogSection.ConnectButton)
                this.cmdConnect.Enabled = value;

            if ((section & Design.WinPivotGrid.DialogSection.ResetButton) == DialogSection.ResetButton)
                this.cmdReset.Enabled = value;

            if ((section & Design.WinPivotGrid.DialogSection.Properties) == DialogSection.Properties)
            {
                this.grpProperties.Enabled = value;
                this.pnlProperties.Enabled = value;
            }
            if ((section & Design.WinPivotGrid.DialogSection.Provider) == DialogSection.Provider)
                this.grpProvider.Enabled = value;
            if ((section & Design.WinPivotGrid.DialogSection.Server) == DialogSection.Server)
                this.grpServer.Enabled = value;
            if ((section & Design.WinPivotGrid.DialogSection.OkButton) == DialogSection.OkButton)
                this.cmdOk.Enabled = value;

            // Cancel is re-enabled on every call, so the dialog can always be dismissed, even
            // during an async call.
            this.cmdCancel.Enabled = true;
        }
        #endregion // SetEnabledState

        #region EnabledState

        /// <summary>
        /// Rebuilds a section mask from the current enabled state of the controls so it can be
        /// restored later. One control stands for each section: lstColumns for the axes and
        /// cboCatalog for the catalog and cube.
        /// </summary>
        private DialogSection EnabledState
        {
            get
            {
                DialogSection state = DialogSection.None;
                if (this.lstColumns.Enabled)
                    state |= Design.WinPivotGrid.DialogSection.Axes;
                if (this.cboCatalog.Enabled)
                    state |= Design.WinPivotGrid.DialogSection.CatalogAndCube;
                if (this.cmdConnect.Enabled)
                    state |= Design.WinPivotGrid.DialogSection.ConnectButton;
                if (this.cmdReset.Enabled)
                    state |= Design.WinPivotGrid.DialogSection.ResetButton;
                if (this.cmdConnect.Enabled)
                    state |= Design.WinPivotGrid.DialogSection.ConnectButton;
                if (this.cmdReset.Enabled)
                    state |= Design.WinPivotGrid.DialogSection.ResetButton;
                if (this.grpProperties.Enabled)
                    state |= Design.WinPivotGrid.DialogSection.Properties;
                if (this.grpProvider.Enabled)
                    state |= Design.WinPivotGrid.DialogSection.Provider;
                if (this.grpServer.Enabled)
                    state |= Design.WinPivotGrid.DialogSection.Server;
                if (this.cmdOk.Enabled)
                    state |= Design.WinPivotGrid.DialogSection.OkButton;

                return state;
            }
        }
        #endregion // EnabledState

        #region StartAsyncMethod

        /// <summary>
        /// Starts one data source operation. Its completion arrives through a handler that calls
        /// EndAsyncMethod. The method records what is pending, shows the busy cursor, snapshots the
        /// enabled sections and disables all of them so nothing else can start meanwhile.
        /// </summary>
        private void StartAsyncMethod(AsyncMethod method, object[] args = null)
        {
            if (this.inProgress != AsyncMethod.None)
                throw new Exception(string.Format("StartAsyncMethod({0}) called when {1} still in progress.", method, inProgress));


            //  Call the Duration Code method asynch.
            this.inProgress = method;
            this.Cursor = Cursors.AppStarting;
            this.lastEnabledState = this.EnabledState;
            this.SetEnabledState(false, DialogSection.All);

            switch (method)
            {
                case AsyncMethod.Initialize:
                    this.dataSource.InitializeAsync(this);
                    break;
                case AsyncMethod.GetCatalogs:
                    this.dataSource.GetCatalogsAsync(this);
                    break;
                case AsyncMethod.GetCubes:
                    this.dataSource.GetCubesAsync(this);
                    break;
                case AsyncMethod.SetCatalog:
                    // SetCatalog and SetCube expect the name as a string in args[0].
                    string catalogName = args[0] as string;
                    this.dataSource.SetCatalogAsync(catalogName, true, this);
                    break;
                case AsyncMethod.SetCube:
                    string cubeName = args[0] as string;
                    this.dataSource.SetCubeAsync(cubeName, true, this);
                    break;
                case AsyncMethod.GetHierarchies:

                    this.dataSource.GetHierarchiesAsync(this);
                    break;
                case AsyncMethod.GetMeasures:
                    this.dataSource.GetMeasuresAsync(this);

                    break;
            }
        }
        #endregion // StartAsyncMethod

        #region EndAsyncMethod

        /// <summary>
        /// Ends the pending operation and continues the connection chain: Initialize, GetCatalogs,
        /// GetCubes, then SetCatalog and SetCube when the initial settings name a catalog or cube,
        /// and finally Connected. Passing None, as the error handler does, ends whatever is
        /// pending. A completion for a different method is ignored. The enabled state is restored
        /// before the next StartAsyncMethod takes its own snapshot.
        /// </summary>
        private void EndAsyncMethod(AsyncMethod method, object[] args = null)
        {

            if (method != AsyncMethod.None && this.inProgress != method)
                return;

            this.inProgress = AsyncMethod.None;
            this.Cursor = Cursors.Default;
            // The snapshot is applied with true, so it only re-enables sections. It never disables
            // one.
            if (this.lastEnabledState.HasValue)
            {
                var state = this.lastEnabledState.Value;
                this.lastEnabledState = null;
                this.SetEnabledState(true, state);
            }

            switch (method)
            {
                case AsyncMethod.Initialize:

                    this.StartAsyncMethod(AsyncMethod.GetCatalogs);
                    break;
                case AsyncMethod.GetCatalogs:

                    this.StartAsyncMethod(AsyncMethod.GetCubes);
                    break;
                case AsyncMethod.GetCubes:
                case AsyncMethod.SetCatalog:
                    // SetCatalog completion carries the cubes of the new catalog. For GetCubes,
                    // the handler has already filled the combo.
                    if (method == AsyncMethod.SetCatalog && args != null && args[0] is CubesCollection)
                        this.PopulateCubes((CubesCollection)args[0]);
                    // The chain continues only while connecting. A catalog chosen by the user
                    // after connecting just refreshes the cube list.
                    if (this.mode == WinPivotGrid.Mode.Connecting)
                    {
                        // verify the initial preferred catalog
                        if (method == AsyncMethod.GetCubes && this.initialSettings != null && !string.IsNullOrEmpty(this.initialSettings.Catalog))
                        {
                            // For example, with initial catalog X and cube Y the steps run
                            // GetCubes, SetCatalog(X), SetCube(Y), Connected. Without a cube,
                            // SetCatalog ends the chain. Without a catalog, GetCubes ends it.
                            this.StartAsyncMethod(AsyncMethod.SetCatalog, new object[] { this.initialSettings.Catalog });
                        }
                        // verify the initial preferred cube
                        else if (method == AsyncMethod.SetCatalog && this.initialSettings != null && !string.IsNullOrEmpty(this.initialSettings.Cube))
                        {
                            this.StartAsyncMethod(AsyncMethod.SetCube, new object[] { this.initialSettings.Cube });
                        }
                        else
                        {
                            this.mode = WinPivotGrid.Mode.Connected;
                            this.OnModeChanged(this.mode);
                        }
                    }
                    break;
                case AsyncMethod.SetCube:
                    var cube = this.dataSource.Cube;
                    // Resets the list Tags so every tab reloads for the new cube.
                    this.OnCubeChanged(cube != null ? cube.Name : string.Empty);
                    if (this.mode == WinPivotGrid.Mode.Connecting)
                    {
                        this.mode = WinPivotGrid.Mode.Connected;
                        this.OnModeChanged(this.mode);
                    }
                    break;
                case AsyncMethod.GetMeasures:
                    var measures = args[0] as MeasuresCollection;
                    this.PopulateListbox(this.lstMeasures, measures);

                    break;
                case AsyncMethod.GetHierarchies:
                    // One hierarchies result fills all three axis lists.
                    var hierarchies = args[0] as HierarchiesCollection;
                    this.PopulateListbox(this.lstFilters, hierarchies);
                    this.PopulateListbox(this.lstColumns, hierarchies);
                    this.PopulateListbox(this.lstRows, hierarchies);

                    break;
            }
        }
        #endregion // EndAsyncMethod

        #region OnCubeChanged

        /// <summary>
        /// Nulling the Tags makes OnTabChanging request fresh data the next time each tab is
        /// selected.
        /// </summary>
        private void OnCubeChanged(string cubeName)
        {
            //  Clear out the listboxes that rely on dimension data from the old cube.
            this.lstColumns.Tag = null;
            this.lstFilters.Tag = null;
            this.lstMeasures.Tag = null;
            this.lstRows.Tag = null;
        }
        #endregion // OnCubeChanged

        #region PopulateCatalogs

        /// <summary>
        /// Each item carries the catalog object as DataValue and its name as text.
        /// OnComboBoxSelection reads the DataValue back.
        /// </summary>
        private void PopulateCatalogs(CatalogsCollection catalogs)
        {
            this.cboCatalog.Items.Clear();

            foreach (var catalog in catalogs)
            {
                var item = new ValueListItem(catalog, catalog.Name);
                this.cboCatalog.Items.Add(item);
            }
        }
        #endregion // PopulateCatalogs

        #region PopulateListbox

        /// <summary>
        /// Refills the list and checks each hierarchy whose unique name appears in the matching
        /// axis string of the initial settings. Those checks raise ItemCheck, so the one-axis rule
        /// applies to them too. Setting Tag marks the list as loaded for the current data source.
        /// </summary>
        private void PopulateListbox(CheckedListBox listBox, IEnumerable<Hierarchy> hierarchies)
        {
            listBox.Items.Clear();
            var list = AxisPropertyValueFromListBox(listBox);
            // Preselection always comes from the initial settings. Any checks the user made are
            // lost when the list is cleared and refilled.
            var checkedList = string.IsNullOrEmpty(list) ? null : ParseList(list);
            var hashSet = checkedList != null ? new HashSet<string>(checkedList) : null;

            foreach (var hierarchy in hierarchies)
            {
                var item = new ValueListItem(hierarchy, hierarchy.Caption);
                var index = listBox.Items.Add(item);

                if (hashSet != null && hashSet.Contains(hierarchy.UniqueName))
                {
                    listBox.SetItemCheckState(index, CheckState.Checked);
                }
            }

            listBox.Tag = dataSource;
        }

        /// <summary>
        /// Same as the hierarchy overload, but fills the list with measures.
        /// </summary>
        private void PopulateListbox(CheckedListBox listBox, IEnumerable<Measure> measures)
        {
            listBox.Items.Clear();
            var list = AxisPropertyValueFromListBox(listBox);
            var checkedList = string.IsNullOrEmpty(list) ? null : ParseList(list);
            var hashSet = checkedList != null ? new HashSet<string>(checkedList) : null;

            foreach (var measure in measures)
            {
                var item = new ValueListItem(measure, measure.Caption);
                var index = listBox.Items.Add(item);

                if (hashSet != null && hashSet.Contains(measure.UniqueName))
                {
                    listBox.SetItemCheckState(index, CheckState.Checked);
                }
            }

            listBox.Tag = dataSource;
        }
        #endregion // PopulateListbox

        #region ListBoxFromTabPage

        /// <summary>
        /// Maps a tab to its list. The catalog tab and unknown pages give null, so OnTabChanging
        /// finds no Tag and does not skip.
        /// </summary>
        private CheckedListBox ListBoxFromTabPage(TabPage tabPage)
        {
            if (tabPage == this.tpCatalog)
                return null;
            if (tabPage == this.tpColumns)
                return this.lstColumns;
            if (tabPage == this.tpMeasures)
                return this.lstMeasures;
            if (tabPage == this.tpFilters)
                return this.lstFilters;
            if (tabPage == this.tpRows)
                return this.lstRows;

            return null;
        }
        #endregion // ListBoxFromTabPage

        #region AxisPropertyValueFromListBox

        /// <summary>
        /// Returns the initial axis string for the list. It returns an empty string when there are
        /// no initial settings and null for any other list; callers treat both as no preselection.
        /// </summary>
        private string AxisPropertyValueFromListBox(CheckedListBox listBox)
        {
            if (this.initialSettings == null)
                return string.Empty;

            if (listBox == this.lstColumns)
                return this.initialSettings.Columns;
            if (listBox == this.lstMeasures)
                return this.initialSettings.Measures;
            if (listBox == this.lstFilters)
                return this.initialSettings.Filters;
            if (listBox == this.lstRows)
                return this.initialSettings.Rows;

            return null;
        }
        #endregion // AxisPropertyValueFromListBox

        #region PopulateCubes

        /// <summary>
        /// Same pattern as PopulateCatalogs, with the cube object as DataValue.
        /// </summary>
        private void PopulateCubes(CubesCollection cubes)
        {
            this.cboCube.Items.Clear();

            foreach (var cube in cubes)
            {
                var item = new ValueListItem(cube, cube.Name);
                this.cboCube.Items.Add(item);
            }
        }
        #endregion // PopulateCubes

        #region HookDataSourceEvents

        /// <summary>
        /// Called to add or remove event handlers from the datasource.
        /// </summary>
        /// <param name="dataSource"><see cref="Infragistics.Olap.Mdx.MdxDataSource"/> instance to hook into.</param>
        /// <param name="hook">If true, hook the events, otherwise unhook.</param>
        private void HookDataSourceEvents(Infragistics.Olap.Mdx.MdxDataSource dataSource, bool hook)
        {
            // Fresh delegates are built on each call. Removal still works because delegates to the
            // same method and target compare equal. A null source is ignored.
            if (dataSource == null)
                return;

            var onDataSourceError = new DataSourceErrorHandler(OnDataSourceError);
            var onDataSourceChanged = new DataSourceChangedHandler(this.OnDataSourceChanged);
            var onDataSourceChanging = new DataSourceChangingHandler(this.OnDataSourceChanging);
            var onGetCatalogsAsyncCompleted = new Infragistics.Olap.Mdx.GetCatalogsAsyncCompletedHandler(this.OnGetCatalogsAsyncCompleted);
            var onGetCubesAsyncCompleted = new GetCubesAsyncCompletedHandler(this.OnGetCubesAsyncCompleted);
            var onInitializeAsyncCompleted = new InitializeAsyncCompletedHandler(this.OnInitializeAsyncCompleted);
            var onSetCatalogAsyncCompleted = new Infragistics.Olap.Mdx.SetCatalogAsyncCompletedHandler(this.OnSetCatalogAsyncCompleted);
            var onSetCubeAsyncCompleted = new SetCubeAsyncCompletedHandler(this.OnSetCubeAsyncCompleted);
            var onGetHierarchiesAsyncCompleted = new GetHierarchiesAsyncCompletedHandler(this.OnGetHierarchiesAsyncCompleted);
            var onGetMeasuresAsyncCompleted = new GetMeasuresAsyncCompletedHandler(this.OnGetMeasuresAsyncCompleted);


            if (hook)
            {
                dataSource.DataSourceError += onDataSourceError;
                dataSource.DataSourceChanging += onDataSourceChanging;
                dataSource.DataSourceChanged += onDataSourceChanged;
                dataSource.GetCatalogsAsyncCompleted += onGetCatalogsAsyncCompleted;
                dataSource.GetCubesAsyncCompleted += onGetCubesAsyncCompleted;
                dataSource.SetCatalogAsyncCompleted += onSetCatalogAsyncCompleted;
                dataSource.SetCubeAsyncCompleted += onSetCubeAsyncCompleted;
                dataSource.InitializeAsyncCompleted += onInitializeAsyncCompleted;
                dataSource.GetHierarchiesAsyncCompleted += onGetHierarchiesAsyncCompleted;
                dataSource.GetMeasuresAsyncCompleted += onGetMeasuresAsyncCompleted;
            }
            else
            {
                dataSource.DataSourceError -= onDataSourceError;
                dataSource.DataSourceChanging -= onDataSourceChanging;
                dataSource.DataSourceChanged -= onDataSourceChanged;
                dataSource.GetCatalogsAsyncCompleted -= onGetCatalogsAsyncCompleted;
                dataSource.GetCubesAsyncCompleted -= onGetCubesAsyncCompleted;
                dataSource.SetCatalogAsyncCompleted -= onSetCatalogAsyncCompleted;
                dataSource.SetCubeAsyncCompleted -= onSetCubeAsyncCompleted;
                dataSource.InitializeAsyncCompleted -= onInitializeAsyncCompleted;
                dataSource.GetHierarchiesAsyncCompleted -= onGetHierarchiesAsyncCompleted;
                dataSource.GetMeasuresAsyncCompleted -= onGetMeasuresAsyncCompleted;
            }
        }
        #endregion // HookDataSourceEvents

        #region Datasource event handlers


        #region OnGetMeasuresAsyncCompleted

        private void OnGetMeasuresAsyncCompleted(object sender, GetMeasuresAsyncCompletedEventArgs e)
        {
            // The collection travels in args[0] for EndAsyncMethod to read.
            this.EndAsyncMethod(AsyncMethod.GetMeasures, new object[] { e.Measures });
        }
        #endregion // OnGetMeasuresAsyncCompleted

        #region OnGetHierarchiesAsyncCompleted

        private void OnGetHierarchiesAsyncCompleted(object sender, GetHierarchiesAsyncCompletedEventArgs e)
        {
            this.EndAsyncMethod(AsyncMethod.GetHierarchies, new object[] { e.Hierarchies });
        }
        #endregion // OnGetHierarchiesAsyncCompleted

        #region OnDataSourceError

        /// <summary>
        /// Ends whatever is pending. A failure while connecting shows the exception message and
        /// returns the mode to Disconnected, with Connect off until the URL is edited and the URL
        /// text selected for retyping. After the dialog has connected, an error only ends the
        /// pending call.
        /// </summary>
        void OnDataSourceError(object sender, DataSourceErrorEventArgs e)
        {
            this.EndAsyncMethod(AsyncMethod.None);

            if (this.mode == WinPivotGrid.Mode.Connecting)
            {
                this.Prompt(_Prompt.ConnectionFailed, new object[] { e.Exception.Message });
                this.mode = WinPivotGrid.Mode.Disconnected;
                this.SetEnabledState(false, DialogSection.ConnectButton);
                this.SetEnabledState(true, DialogSection.Server | DialogSection.Connection | DialogSection.Properties);
                // SelectAll highlights the text, and Select moves focus to the box.
                this.txtURL.SelectAll();
                this.txtURL.Select();
            }
        }
        #endregion // OnDataSourceError

        #region OnInitializeAsyncCompleted

        void OnInitializeAsyncCompleted(object sender, InitializeAsyncCompletedEventArgs e)
        {
            this.EndAsyncMethod(AsyncMethod.Initialize);
        }
        #endregion // OnInitializeAsyncCompleted

        #region OnDataSourceChanging

        /// <summary>
        /// Subscribed in HookDataSourceEvents but takes no action.
        /// </summary>
        void OnDataSourceChanging(object sender, DataSourceChangingEventArgs e)
        {
        }
        #endregion // OnDataSourceChanging

        #region OnDataSourceChanged

        /// <summary>
        /// Subscribed in HookDataSourceEvents but takes no action.
        /// </summary>
        void OnDataSourceChanged(object sender, DataSourceChangedEventArgs e)
        {
        }
        #endregion // OnDataSourceChanged

        #region OnGetCatalogsAsyncCompleted

        void OnGetCatalogsAsyncCompleted(object sender, Infragistics.Olap.Mdx.GetCatalogsAsyncCompletedEventArgs e)
        {
            // Fills the combo while inProgress is still GetCatalogs, so selection changes here
            // start no request.
            this.PopulateCatalogs(e.Catalogs);
            this.EndAsyncMethod(AsyncMethod.GetCatalogs);
        }
        #endregion // OnGetCatalogsAsyncCompleted

        #region OnGetCubesAsyncCompleted

        void OnGetCubesAsyncCompleted(object sender, GetCubesAsyncCompletedEventArgs e)
        {
            //  Sync to the source collection
            this.PopulateCubes(e.Cubes);
            this.EndAsyncMethod(AsyncMethod.GetCubes);
        }
        #endregion // OnGetCubesAsyncCompleted

        #region OnSetCatalogAsyncCompleted

        void OnSetCatalogAsyncCompleted(object sender, Infragistics.Olap.Mdx.SetCatalogAsyncCompletedEventArgs e)
        {
            // Forwards the new catalog's cubes, which EndAsyncMethod loads into the cube combo.
            this.EndAsyncMethod(AsyncMethod.SetCatalog, new object[] { e.Cubes });
        }
        #endregion // OnSetCatalogAsyncCompleted

        #region OnSetCubeAsyncCompleted

        void OnSetCubeAsyncCompleted(object sender, SetCubeAsyncCompletedEventArgs e)
        {
            this.EndAsyncMethod(AsyncMethod.SetCube);
        }
        #endregion // OnSetCubeAsyncCompleted


        #endregion // Datasource event handlers

        #region OnModeChanged

        /// <summary>
        /// Switches layout and enabled sections for the new mode. Connected swaps the text panel
        /// for the tab control, enables all but OK, disables Connect, remembers the URL and
        /// preselects the initial catalog and cube. Connecting disables the dialog, rehooks the
        /// source and starts Initialize. Disconnected shows the text panel with only the provider
        /// and properties sections enabled.
        /// </summary>
        private void OnModeChanged(WinPivotGrid.Mode mode)
        {
            switch (mode)
            {
                case WinPivotGrid.Mode.Connected:
                    this.pnlProperties.Visible = false;
                    this.tbProperties.Dock = DockStyle.Fill;
                    this.tbProperties.Visible = true;
                    this.SetEnabledState(true, DialogSection.AllExceptOkButton);
                    this.SetEnabledState(false, DialogSection.ConnectButton);
                    this.lastConnectionURL = this.txtURL.Text;
                    this.InitializeConnectedProperties(this.initialSettings);
                    this.SetEnabledState(true, DialogSection.ResetButton);
                    this.Cursor = Cursors.Default;
                    break;
                case WinPivotGrid.Mode.Connecting:
                    this.SetEnabledState(false, DialogSection.AllExceptOkButton);
                    this.Cursor = Cursors.AppStarting;

                    // Unhooked first so handlers are never attached to the same source twice.
                    this.HookDataSourceEvents(this.dataSource, false);
                    this.HookDataSourceEvents(this.dataSource, true);

                    // The snapshot taken here already has the sections off, so restoring it after
                    // each step keeps them off until Connected turns them on.
                    this.StartAsyncMethod(AsyncMethod.Initialize);
                    break;

                case WinPivotGrid.Mode.Disconnected:
                    this.tbProperties.Visible = false;
                    this.pnlProperties.Dock = DockStyle.Fill;
                    this.pnlProperties.Visible = true;
                    this.SetEnabledState(false, DialogSection.All);
                    this.SetEnabledState(true, DialogSection.Provider);
                    this.SetEnabledState(true, DialogSection.Properties);
                    break;
            }
        }
        #endregion // OnModeChanged

        #region Prompt

        /// <summary>
        /// Shows a warning message box and returns the user's choice. The Reset prompt is skipped,
        /// returning None, when nothing was modified. ConnectionFailed uses args[0] as the message
        /// text. Any other value shows an empty box with an OK button.
        /// </summary>
        private DialogResult Prompt(_Prompt prompt, object[] args = null)
        {
            var caption = string.Empty;
            var text = string.Empty;
            var buttons = MessageBoxButtons.OK;
            var icon = MessageBoxIcon.Warning;
            switch (prompt)
            {
                case _Prompt.Reset:
                    if (this.Modified == false)
                        return DialogResult.None;

                    caption = Infragistics.Shared.SR.GetString("PivotGrid.Prompt.Reset.Caption");
                    text = Infragistics.Shared.SR.GetString("PivotGrid.Prompt.Reset.Text");
                    buttons = MessageBoxButtons.YesNo;
                    break;
                case _Prompt.ConnectionFailed:
                    caption = Infragistics.Shared.SR.GetString("PivotGrid.Prompt.ConnectionFailed.Caption");
                    text = args[0] as string;
                    buttons = MessageBoxButtons.OK;
                    break;

            }

            return MessageBox.Show(this, text, caption, buttons, icon);
        }
        #endregion // Prompt

        #region LocalizeDialogStrings

        /// <summary>
        /// The form caption has its own key. The controls follow by name through the recursive
        /// overload.
        /// </summary>
        private static void LocalizeDialogStrings(frmDataSource form)
        {
            form.Text = Infragistics.Shared.SR.GetString("PivotGrid.frmDataSource.Text");
            LocalizeDialogStrings(form.Controls);
        }

        /// <summary>
        /// Each key is the template filled with the control name; for example, lblURL looks up
        /// PivotGrid.frmDataSource.lblURL. Every control's Text is replaced, text boxes included.
        /// Recursion reaches controls inside group boxes, tab pages and the panel.
        /// </summary>
        private static void LocalizeDialogStrings(Control.ControlCollection controls)
        {
            string template = "PivotGrid.frmDataSource.{0}";

            foreach (Control control in controls)
            {
                var resName = string.Format(template, control.Name);
                var strValue = Infragistics.Shared.SR.GetString(resName);
                control.Text = strValue;

                if (control.HasChildren)
                    LocalizeDialogStrings(control.Controls);
            }
        }
        #endregion // LocalizeDialogStrings

        #region Modified

        /// <summary>
        /// The enabled state of the OK button is the dirty flag. OnValueChanged sets it, and
        /// InitializeFrom and InitializeConnectedProperties clear it.
        /// </summary>
        private bool Modified { get { return this.cmdOk.Enabled; } }
        #endregion // Modified

        #endregion // Private Properties


        #endregion // Properties

        #region _Prompt

        /// <summary>
        /// Selects the message box that Prompt shows. None has no case there.
        /// </summary>
        private enum _Prompt
        {
            None = 0,
            Reset = 1,
            ConnectionFailed = 2,
        }
        #endregion // _Prompt
    }
}
