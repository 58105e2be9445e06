/*
 * Builds and runs a window that lists licensed products in a grouped grid and offers ribbon
 * actions on them. Initialize must run first: it creates the toolbar manager, grid and dock areas
 * on the given LicenseForm and wires every event handler. When the form loads, the handler sets
 * captions, then awaits the LicensingDetailController's prepare and initialise steps, passing this
 * object as the view model. The controller then fills ProductDetailsList (the grid's DataSource)
 * and calls RefreshToolBarButtons. From then on, grid events colour rows by licence status and
 * enable the Seats tool for the active row, and tool clicks close the window, relicense, hide or
 * show expired rows, or open the seat list dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.WinUI.Shared.Forms;
using MELDADEX.Central.WinUI.Shared.Properties;
using MELDADEX.ProdLicense.Rules;
using static MELDADEX.ProdLicense.Rules.Global;
namespace MELDADEX.Central.WinUI.Shared.ViewManager
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public sealed class LicensingFormViewManager : IViewManager<LicenseForm>, ILicensingDetailViewModel
    {
        /// <summary>
        /// What the opening screen hands the licence form: the product, its customer, token and
        /// free seats, and whether it is a diagnostic licence.
        /// </summary>
        public int ProductNumber { get; set; }
        public int CustomerNumber { get; set; }
        public string Token { get; set; }
        public int Availableseats { get; set; }
        public bool _DiagnosticNFR { get; set; }

        /// <summary>
        /// Reads and writes the grid's DataSource directly, with no copy. Assigning a list makes
        /// the grid raise InitializeLayout and then InitializeRow for each row. The getter casts,
        /// so it throws InvalidCastException if the grid is bound to anything other than a
        /// List&lt;RRAppKeyModel&gt;; a null DataSource comes back as null.
        /// </summary>
        List<RRAppKeyModel> ILicensingDetailViewModel.ProductDetailsList
        {
            get { return (List<RRAppKeyModel>)listGrid.DataSource; }
            set { listGrid.DataSource = value; }
        }

        /// <summary>
        /// Product ID checked against RRAppKeyModel.ID. Only the product with this ID can have its
        /// Seats tool enabled, and only it is treated as LicenseProductType.STORE when a tool is
        /// clicked.
        /// </summary>
        private const int MELDEZOPerStoreProduct = 30429;
        /// <summary>
        /// Supplies the connection string that RefreshToolBarButtons passes to the key data check.
        /// </summary>
        private IConnectionStringFactory _csf;
        private readonly LicensingDetailController _controller;
        private readonly BaseCardViewManagerShared _cardViewManager;
        private DetailContext _context;
        /// <summary>
        /// The window being driven. It is set only in Initialize, so every handler here depends on
        /// Initialize having run first.
        /// </summary>
        private LicenseForm _form;
        private BindingSource listSource;
        private UltraToolbarsManager ultraToolbarsManager1;
        private Infragistics.Win.Misc.UltraPanel frmModuleViewFill_Panel;
        /// <summary>
        /// The four dock areas frame the fill panel, and each is bound to ultraToolbarsManager1 so
        /// the ribbon can dock into the top one.
        /// </summary>
        private UltraToolbarsDockArea

            _frmModuleView_Toolbars_Dock_Area_Top,
            _frmModuleView_Toolbars_Dock_Area_Bottom,
            _frmModuleView_Toolbars_Dock_Area_Left,
            _frmModuleView_Toolbars_Dock_Area_Right;

        /// <summary>
        /// Shows one row per RRAppKeyModel, grouped by Name. Its band 0 column keys (Status,
        /// ExpDate, Name and others) are looked up by string throughout this class.
        /// </summary>
        private UltraGrid listGrid;
        /// <summary>
        /// Kept as a field so RefreshToolBarButtons can reset its Checked state. Checked means
        /// expired rows are shown, and the caption then offers to hide them.
        /// </summary>
        private StateButtonTool btnToggleExpired;

        /// <summary>
        /// Lets the controller switch the Seats tool on or off. It is write-only, and the Seats key
        /// must exist in the manager's Tools collection or the indexer lookup fails.
        /// </summary>
        bool ILicensingDetailViewModel.TerminalsButtonEnabled
        {
            set
            {
                ultraToolbarsManager1.Tools["Seats"].SharedProps.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the caption of the Activate root tool. The Load handler hides that tool, so
        /// changing its caption has no visible effect unless something shows it again.
        /// </summary>
        string ILicensingDetailViewModel.RenewActiveCaptionChange
        {
            get
            {
                return ultraToolbarsManager1.Tools["Activate"].SharedProps.Caption;
            }
            set
            {
                ultraToolbarsManager1.Tools["Activate"].SharedProps.Caption = value;
            }
        }

        /// <summary>
        /// Only stores the dependencies and builds no UI. Until Initialize runs, the toolbar
        /// manager and grid fields are null.
        /// </summary>
        public LicensingFormViewManager(BaseCardViewManagerShared cardViewManager,
                                        LicensingDetailController controller,
                                        IConnectionStringFactory csf)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
            _csf = csf;
        }

        /// <summary>
        /// Runs as each group-by row is created, so every product group opens with its rows visible
        /// and the user does not have to expand it.
        /// </summary>
        private void ListGrid_InitializeGroupByRow(object sender, InitializeGroupByRowEventArgs e)
        {
            e.Row.ExpandAll();
        }

        /// <summary>
        /// Raised for every data row on binding and refresh. Status must hold a boxed
        /// EnumLicenseCaption, because unboxing null or another type throws. For example, an
        /// Expired row gets a pale red background and red ExpDate text, an Unregistered row gets
        /// only the background, an Invalid row gets a tooltip, and an Active row is left as it is.
        /// </summary>
        private void ListGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if ((EnumLicenseCaption)(e.Row.Cells[listGrid.DisplayLayout.Bands[0].Columns["Status"]].Value) == EnumLicenseCaption.Unregistered ||
                (EnumLicenseCaption)(e.Row.Cells[listGrid.DisplayLayout.Bands[0].Columns["Status"]].Value) == EnumLicenseCaption.Expired
                )
            {
                e.Row.Appearance.BackColor = Color.FromArgb(255, 230, 230);
                // Only Expired rows get the extra red expiry text; Unregistered rows share just
                // the background colour.
                if ((EnumLicenseCaption)(e.Row.Cells[listGrid.DisplayLayout.Bands[0].Columns["Status"]].Value) == EnumLicenseCaption.Expired)
                {
                    e.Row.Cells["ExpDate"].Appearance.ForeColor = Color.Red;
                }
            }



            // Checked separately from the colour branch, so it adds a tooltip to Invalid rows and
            // leaves their background unchanged.
            if ((EnumLicenseCaption)(e.Row.Cells[listGrid.DisplayLayout.Bands[0].Columns["Status"]].Value) == EnumLicenseCaption.Invalid)
            {
                e.Row.ToolTipText = AppResource.MSG_LIC_INVALID;
            }
        }



        /// <summary>
        /// Recomputes whether Seats is enabled each time a row becomes active. If the active row is
        /// missing or its ListObject is not an RRAppKeyModel, Seats is disabled. Any exception
        /// raised in here is swallowed, so the tool keeps whatever state it had reached.
        /// </summary>
        private void listGrid_AfterRowActivate(object sender, EventArgs e)
        {
            try
            {
                RRAppKeyModel tAppKeyModel = listGrid.ActiveRow?.ListObject as RRAppKeyModel;
                if (tAppKeyModel != null)
                {
                    var tAppKeyStatus = listGrid.ActiveRow;

                    var licMode = tAppKeyModel.Action;

                    // Restores the Seats caption on each activation, so the caption always reads
                    // the stores label whatever text was set elsewhere.
                    ultraToolbarsManager1.Tools["Seats"].SharedProps.Caption = CentralResource.LBL_STORES;


                    // Action 9 and Action 1 give the same rule: Seats is enabled only when the
                    // row's ID equals the store product constant. Action values other than 9, 1
                    // and 0 leave Enabled as it was.
                    if (licMode == 9)
                    {
                        ultraToolbarsManager1.Tools["Seats"].SharedProps.Enabled = tAppKeyModel.ID == MELDEZOPerStoreProduct;
                    }


                    if (licMode == 1)
                    {
                        ultraToolbarsManager1.Tools["Seats"].SharedProps.Enabled = tAppKeyModel.ID == MELDEZOPerStoreProduct;
                    }

                    // Action 0 also requires that the licence mode is not TerminalMode. For
                    // example, with ID 30429 and LicenseMode TerminalMode, Enabled is set to
                    // false.
                    if (licMode == 0)
                    {
                        ultraToolbarsManager1.Tools["Seats"].SharedProps.Enabled = (tAppKeyModel.ID == MELDEZOPerStoreProduct) && (tAppKeyModel.LicenseMode != EnumLicenseMode.TerminalMode);
                    }

                }
                else
                {

                    ultraToolbarsManager1.Tools["Seats"].SharedProps.Enabled = false;

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs when the grid is bound, after Initialize has set its defaults. Values set here
        /// therefore override those defaults; for example, CellClickAction becomes RowSelect
        /// instead of EditAndSelectText.
        /// </summary>
        private void listGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Override.RowSelectors = DefaultableBoolean.False;
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            e.Layout.Override.DefaultRowHeight = 25;//Default Row Height
            e.Layout.Override.CellClickAction = CellClickAction.RowSelect;

            //Set Default GroupBy Layout
            listGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            // Hiding the group-by box keeps the grouping by Name fixed, because users cannot drag
            // columns in or out of it.
            listGrid.DisplayLayout.GroupByBox.Hidden = true;
            // Adds Name as a descending sort that also groups, which produces the group-by rows
            // that InitializeGroupByRow expands.
            e.Layout.Bands[0].SortedColumns.Add("Name", true, true);
            e.Layout.Bands[0].Override.GroupByRowAppearance.BackColor = Color.FromArgb(222, 233, 245);
            e.Layout.Bands[0].Override.GroupByRowAppearance.BackColor2 = Color.FromArgb(222, 233, 245);
            e.Layout.Bands[0].Override.GroupByRowAppearance.FontData.Bold = DefaultableBoolean.True;


            // Configure Display Columns
            foreach (UltraGridColumn item in e.Layout.Bands[0].Columns)
            {
                // Every column is made read-only and unfocusable, so a click can only select the
                // row and never edit a cell.
                item.CellActivation = Activation.Disabled;

                switch (item.Key)
                {
                    case "Name":
                        item.Header.Caption = CentralResource.LBL_PRODUCTS; item.Width = 200;
                        break;
                    case "Status":
                        // A new ValueList is built on each layout pass. It maps the enum values in
                        // the Status cells to the display text shown in the column.
                        var valueList = new ValueList();
                        valueList.ValueListItems.Add(new ValueListItem(EnumLicenseCaption.Active, "Active"));
                        valueList.ValueListItems.Add(new ValueListItem(EnumLicenseCaption.Expired, "Expired"));
                        valueList.ValueListItems.Add(new ValueListItem(EnumLicenseCaption.Unregistered, "Unregistered"));
                        valueList.ValueListItems.Add(new ValueListItem(EnumLicenseCaption.Invalid, "Invalid"));

                        item.ValueList = valueList;

                       
                        item.Width = 150;
                        item.Header.Caption = AppResource.LBL_STATUS; item.Header.VisiblePosition = 1;
                        break;
                    case "Version":
                        item.Header.Caption = AppResource.COL_VERSION; item.Width = 50;
                        item.Hidden = true;
                        break;
                    case "ExpDate":
                    // ExpDate and ExpireDate get the same caption and position, so the layout
                    // works whichever of the two the bound type exposes.
                    case "ExpireDate":
                        item.Header.Caption = AppResource.COL_EXP_DATE; item.Header.VisiblePosition = 3;
                        break;
                    case "LicType":
                    case "LicenseMode":
                        item.Header.Caption = AppResource.COL_LIC_TYPE; item.Header.VisiblePosition = 6;
                        item.Hidden = true;
                        break;
                    case "ExtData":
                        // The display order from left to right is Status at position 1, this
                        // column at 2 and the expiry date at 3.
                        item.Header.Caption = "Users/Stores"; item.Header.VisiblePosition = 2;
                        break;

                    // Any column not named in this switch is hidden, so new properties on the
                    // bound model stay invisible until a case is added here.
                    default:
                        item.Hidden = true;
                        break;
                }
            }

        }

        /// <summary>
        /// Runs once when the form loads, and only if Initialize wired it. Captions are set first,
        /// then the Deactivate and Activate tools are hidden. The two controller calls are awaited
        /// in order, and the controller fills the grid through this view model.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            _form.Text = AppResource.LBL_LICENSING;
            ultraToolbarsManager1.Ribbon.Tabs["ribbon1"].Caption = AppResource.LBL_HOME;
            ultraToolbarsManager1.Tools["Seats"].SharedProps.Caption = CentralResource.LBL_STORES;
            ultraToolbarsManager1.Tools["Close"].SharedProps.Caption = AppResource.BTN_CLOSE;
            ultraToolbarsManager1.Tools["DeactivateLic"].SharedProps.Visible = false;
            ultraToolbarsManager1.Tools["Activate"].SharedProps.Visible = false;

            await _controller.PrepareLicenseAsync();
            await _controller.InitializeAsync(this);

            //Form specific actions
            ultraToolbarsManager1.Tools["Seats"].SharedProps.Enabled = false;
        }

        /// <summary>
        /// Copies a grid row's cells into a new RRAppKeyModel and returns null for a null row. An
        /// empty or null expiry cell (Convert.ToString turns null into "") becomes the year-one
        /// default date. A Number cell above 32767 makes Convert.ToInt16 throw OverflowException.
        /// </summary>
        private RRAppKeyModel getModel(UltraGridRow dr)
        {
            if (dr == null)
                return null;

            var model = new RRAppKeyModel();

            model.Name = Convert.ToString(dr.Cells["Product"].Value);
            model.ID = Convert.ToInt16(dr.Cells["Number"].Value);
            model.ExpDate = Convert.ToString(dr.Cells["Expiry Date"].Value) == "" ? Convert.ToDateTime("01/01/0001") : Convert.ToDateTime(dr.Cells["Expiry Date"].Value);
            model.Version = Convert.ToString(dr.Cells["Version"].Value);
            model.ProdCode = Convert.ToString(dr.Cells["ProdCode"].Value);

            return model;
        }

        /// <summary>
        /// Handles clicks on every tool in the manager. The wait cursor stays up until the awaited
        /// work finishes, because the using block is only disposed when execution leaves it after
        /// the await.
        /// </summary>
        private async void UltraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            using (new WaitCursor(_form))
            {
               
                // Tools that do not need a selected product are handled here and return at once,
                // so they work even when no row is active.
                switch (e.Tool.Key)
                {
                    case "Close":
                        _form.Close();
                        return;
                    case "Re-License":
                        await ReLicense();
                        return;
                    case "ShowHideExpireLic":
                        // Only ShowHideExpireLic is a StateButtonTool. Checked holds the state
                        // after the click; when it is true, the caption offers Hide and expired
                        // rows are shown, because hide is passed as !toggleState.
                        var toggleState= ((StateButtonTool) e.Tool).Checked;
                        if (toggleState) 
                        {                            
                           
                            ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.Caption = AppResource.BTN_CAP_HIDE_EXPIRE_LIC;
                            ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.AppearancesLarge.Appearance.Image = Resources.Hide_license_2_48;
                            ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.AppearancesSmall.Appearance.Image = Resources.Hide_license_2_24;
                        }
                        else
                        {
                            
                            ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.Caption = AppResource.BTN_CAP_SHOW_EXPIRE_LIC;
                            ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.AppearancesLarge.Appearance.Image = Resources.SHOW_license2_48;
                            ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.AppearancesSmall.Appearance.Image = Resources.SHOW_license2_24;
                        }
                        ShowHideExpiredLiceRow(!toggleState);
                        return;

                }

                RRAppKeyModel prod;

                // A group-by row, or no active row at all, gives null here, and the click is
                // ignored.
                prod = listGrid.ActiveRow?.ListObject as RRAppKeyModel;

                if (prod == null)
                    return;

                // For example, ID 30429 gives STORE and any other ID gives PRODUCT. Only STORE
                // products open the seat dialog.
                LicenseProductType licProdType =
                      prod.ID != MELDEZOPerStoreProduct
                          ? LicenseProductType.PRODUCT
                          : LicenseProductType.STORE;

                switch (e.Tool.Key)
                {
                    case "Register":
                        break;

                    case "Seats":
                        if (licProdType == LicenseProductType.STORE)
                        {
                            var tlcSeats = _controller.GetAllSeatsOfProduct(prod);
                            // The dialog gets the product type, the product and its current seat
                            // list. Setting Owner keeps it above the licence window.
                            var tfLndForm = new LicensingUserListDetailForm(licProdType, prod, tlcSeats);
                            tfLndForm.Owner = _form;
                            // While the dialog is open it can ask for fresh data. The handler
                            // re-runs controller initialisation against this view model and then
                            // reads the seats of the same captured product back into the event
                            // args.
                            tfLndForm.RefreshLicense += async (args) =>
                            {
                                await _controller.InitializeAsync(this);
                                args.TotalSeats = _controller.GetAllSeatsOfProduct(prod);
                            };
                            // Modal call: it blocks the click handler, and the wait cursor stays
                            // up, until the dialog closes.
                            tfLndForm.ShowDialog();
                        }

                        break;

                    case "Close":
                        _form.Close();
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Walks every data row in band 0, including rows nested under group-by rows. It sets
        /// Hidden only on rows whose Status is Expired and leaves all other rows untouched. The
        /// refresh repaints the grid so the change appears at once.
        /// </summary>
        private void ShowHideExpiredLiceRow(bool hide)
        {
            foreach (UltraGridRow dr in listGrid.DisplayLayout.Bands[0].GetRowEnumerator(GridRowType.DataRow))
            {
                if ((EnumLicenseCaption)(dr.Cells["Status"].Value) == EnumLicenseCaption.Expired)
                {
                    dr.Hidden = hide;

                }
            }
            listGrid.Refresh();
        }

        /// <summary>
        /// Asks for confirmation and does nothing unless the answer is Yes. When the controller
        /// reports success, Re-License and Seats are disabled first. InitializeAsync runs after
        /// that, so anything it sets through this view model, such as RefreshToolBarButtons
        /// re-enabling Re-License, takes precedence. Any exception is shown to the user instead of
        /// being thrown.
        /// </summary>
        private async Task ReLicense()
        {
            try
            {
                if (MessageBox.Show(AppResource.MSG_CONFIRM_RELICENSE, "Retail Management Hero", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }

                if (await _controller.RelicenseAsync())
                {
                   
                    ultraToolbarsManager1.Tools["Re-License"].SharedProps.Enabled = false;
                    ultraToolbarsManager1.Tools["Seats"].SharedProps.Enabled = false;
                    await _controller.InitializeAsync(this);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, AppResource.LBL_MELDADEX_LICENSING_SERVER);
            }

        }

        /// <summary>
        /// Needs an active row bound to an RRAppKeyModel and a Yes answer, and otherwise returns
        /// without doing anything. It sends that product's Code as a one-element array. The grid is
        /// reloaded and a message shown only when the result is not null and carries a non-empty
        /// message; otherwise nothing visible changes.
        /// </summary>
        private async Task DeactivateLicenseAsync()
        {
            try
            {
                var row = listGrid.ActiveRow;
                if (row == null)
                {
                    return;
                }

                if (!(row.ListObject is RRAppKeyModel prod))
                {
                    return;
                }


                if (MessageBox.Show(AppResource.MSG_CONFIRM_DEACTIVATE, "Retail Management Hero", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }

                var DeActiveRet = await _controller.PerformDeactivateLicenseAsync(true, new[] { prod.Code });
                if (DeActiveRet != null)
                {
                    if (!string.IsNullOrEmpty(DeActiveRet.message))
                    {
                        // Re-initialises the controller first and then refreshes the terminals for
                        // the same product object, so the grid is repainted with the reloaded data
                        // before the message box blocks.
                        await _controller.InitializeAsync(this);
                        await _controller.RefreshTerminalsAsync(prod);
                        listGrid.Refresh();

                        MessageBox.Show(DeActiveRet.message, AppResource.LBL_MELDADEX_LICENSING_SERVER,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, AppResource.DLG_ERROR);
            }
        }

        /// <summary>
        /// Called by the controller after loading data. Re-License is enabled only when key data
        /// exists for the factory's connection string. The expired-rows toggle is then put back to
        /// its default state (Hide caption and images, Checked) and hidden. The grid must already
        /// be bound to a List&lt;RRAppKeyModel&gt;, because a null list makes Where throw
        /// ArgumentNullException.
        /// </summary>
        void ILicensingDetailViewModel.RefreshToolBarButtons()
        {
            var productList = (listGrid.DataSource as List<RRAppKeyModel>);
            var hasValidKeyData = ApplicationSession.Command.KeyDataExists(_csf.GetConnectionString());
            ultraToolbarsManager1.Tools["Re-License"].SharedProps.Enabled = hasValidKeyData;
            ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.Caption = AppResource.BTN_CAP_HIDE_EXPIRE_LIC;
            ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.Visible = false;
            ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.AppearancesLarge.Appearance.Image = Resources.Hide_license_2_48;
            ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.AppearancesSmall.Appearance.Image = Resources.Hide_license_2_24;
            // Checked true matches the Hide caption set above: expired rows are shown and the
            // button offers to hide them.
            btnToggleExpired.Checked = true; 
            // The toggle is shown only when some Expired product has LicProductType Active. For
            // example, one Expired row whose type is Active makes it visible, while Expired rows
            // of any other type leave it hidden.
            if (productList.Where(p => p.Status == EnumLicenseCaption.Expired).ToList().Any(x => x.LicProductType == EnumLicenseType.Active))
            {
                ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.Visible = true;

            }


        }

        /// <summary>
        /// Escape closes the window and every other key is ignored.
        /// </summary>
        private void _form_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                _form.Close();
            }
        }

        #region 'Designer'

        /// <summary>
        /// Builds the whole UI on the supplied form and records it in _form. It must run before the
        /// form is shown, because it wires the Load handler that starts data loading. The container
        /// argument is replaced by a new Container that owns the binding source and the toolbar
        /// manager.
        /// </summary>
        public void Initialize(LicenseForm form, IContainer container)
        {
            _form = form;
            container = new Container();
            Infragistics.Win.UltraWinToolbars.ButtonTool exitApplicationToolButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.ButtonTool static_launcher_tool_resetLicence = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset License");
            // The Load handler finds this tab by its key "ribbon1" to set its caption.
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("ribbon1");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
            // The ribbon group holds instance tools such as this one. The same-keyed root tools
            // added to the manager's Tools collection carry the shared caption and images, so
            // lookups like Tools["Activate"] change what the ribbon shows.
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonToolR = new Infragistics.Win.UltraWinToolbars.ButtonTool("Activate");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonToolS = new Infragistics.Win.UltraWinToolbars.ButtonTool("Seats");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup2");
            Infragistics.Win.UltraWinToolbars.ButtonTool exitToolButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonToolR2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Activate");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonToolS2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Seats");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool exitToolButton2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Re-License");
            Infragistics.Win.UltraWinToolbars.ButtonTool exitToolButton1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeactivateLic");
            // Created straight into the field so that later code can set Checked on this exact
            // instance.
            btnToggleExpired = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowHideExpireLic");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MELDADEX.Central.WinUI.Shared.Forms.LicenseForm));

            // Created with the container so it is disposed with the other components.
            this.listSource = new System.Windows.Forms.BindingSource(container);

            this._frmModuleView_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(container);
            this._frmModuleView_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmModuleView_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmModuleView_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.frmModuleViewFill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.listGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();


            ((System.ComponentModel.ISupportInitialize)this.listSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.ultraToolbarsManager1).BeginInit();
            // Layout and initialisation are suspended here and resumed at the end, so the many
            // property changes below are applied in one pass instead of one by one.
            this.frmModuleViewFill_Panel.ClientArea.SuspendLayout();
            this.frmModuleViewFill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listGrid)).BeginInit();
            this._form.SuspendLayout();
            // 
            // _frmModuleView_Toolbars_Dock_Area_Right
            // 
            this._frmModuleView_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmModuleView_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._frmModuleView_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._frmModuleView_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmModuleView_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._frmModuleView_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(622, 0);
            this._frmModuleView_Toolbars_Dock_Area_Right.Name = "_frmModuleView_Toolbars_Dock_Area_Right";
            this._frmModuleView_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 387);
            this._frmModuleView_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            // Docks the ribbon and toolbars into the form itself through the four dock areas
            // created above.
            this.ultraToolbarsManager1.DockWithinContainer = this._form;
            this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ultraToolbarsManager1.Office2007UICompatibility = false;
            exitApplicationToolButton.InstanceProps.IsFirstInGroup = true;

            // Places Exit in the application menu footer and Reset License in its left tool area.
            this.ultraToolbarsManager1.Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            exitApplicationToolButton});
            this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            static_launcher_tool_resetLicence});
            // 
            // ribbonTab1
            // 
            ribbonTab1.Caption = AppResource.LBL_HOME;
            ribbonGroup1.Caption = "";
            // IsFirstInGroup starts a new visual group before the tool, separating Activate,
            // Re-License, Deactivate and the toggle from the tools before them.
            ButtonToolR.InstanceProps.IsFirstInGroup = true;
            ButtonToolR.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ButtonToolR.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ButtonToolS.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ButtonToolS.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ButtonTool2.InstanceProps.IsFirstInGroup = true;
            btnToggleExpired.InstanceProps.IsFirstInGroup = true;
            ButtonTool1.InstanceProps.IsFirstInGroup = true;
            // Sets the order of the buttons in the first ribbon group: Activate, Seats,
            // Re-License, Deactivate, then the expired-rows toggle.
            ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonToolR,
            ButtonToolS,
            ButtonTool1,
            ButtonTool2,
            btnToggleExpired});
            ribbonGroup1.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup2.Caption = "";
            exitToolButton.InstanceProps.IsFirstInGroup = true;
            exitToolButton.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            exitToolButton});
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup2});
            this.ultraToolbarsManager1.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1});
            this.ultraToolbarsManager1.Ribbon.Visible = true;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            appearance3.Image = Resources.register_license_2_48a;
            ButtonToolR2.SharedPropsInternal.AppearancesLarge.Appearance = appearance3;
            appearance4.Image = Resources.register_license_2__24a;
            ButtonToolR2.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            ButtonToolR2.SharedPropsInternal.Caption = AppResource.LBL_ACTIVATE;
            appearance5.Image = Resources.Terminal_3_48;
            ButtonToolS2.SharedPropsInternal.AppearancesLarge.Appearance = appearance5;
            appearance6.Image = Resources.Terminal_3_24;
            ButtonToolS2.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            ButtonToolS2.SharedPropsInternal.Caption = CentralResource.LBL_STORES;
            appearance7.Image = Resources.exit_10_481;
            exitToolButton2.SharedPropsInternal.AppearancesLarge.Appearance = appearance7;
            exitToolButton2.SharedPropsInternal.Caption = AppResource.BTN_CLOSE;
            appearance9.Image = Resources.register_license_2_48a;
            appearance10.Image = Resources.register_license_2__24a;
            ButtonTool1.SharedPropsInternal.Caption = CentralResource.LBL_RELICENSE;
            ButtonTool1.SharedProps.AppearancesLarge.Appearance.Image = Resources.register_license_2_48a; ;
            exitToolButton1.SharedPropsInternal.Caption = AppResource.TOOL_EXIT;
            exitToolButton1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnly;
            appearance17.Image = Resources.DEACTIVE3_48;
            ButtonTool2.SharedPropsInternal.AppearancesLarge.Appearance = appearance17;
            ButtonTool2.SharedPropsInternal.Caption = "Deactivate License";
            btnToggleExpired.SharedProps.Caption = "Hide Expired";
            // Registers the root tools that ribbon instances with the same keys share their
            // caption and appearance with.
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonToolR2,
            ButtonToolS2,
            exitToolButton2,
            exitToolButton1});
            // A single handler serves every tool click, and it dispatches on e.Tool.Key.
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.UltraToolbarsManager1_ToolClick);
            // 
            // _frmModuleView_Toolbars_Dock_Area_Left
            // 
            this._frmModuleView_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmModuleView_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._frmModuleView_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._frmModuleView_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmModuleView_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._frmModuleView_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._frmModuleView_Toolbars_Dock_Area_Left.Name = "_frmModuleView_Toolbars_Dock_Area_Left";
            this._frmModuleView_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 387);
            this._frmModuleView_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmModuleView_Toolbars_Dock_Area_Bottom
            // 
            this._frmModuleView_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmModuleView_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._frmModuleView_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmModuleView_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmModuleView_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._frmModuleView_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(8, 379);
            this._frmModuleView_Toolbars_Dock_Area_Bottom.Name = "_frmModuleView_Toolbars_Dock_Area_Bottom";
            this._frmModuleView_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(614, 8);
            this._frmModuleView_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmModuleView_Toolbars_Dock_Area_Top
            // 
            this._frmModuleView_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmModuleView_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._frmModuleView_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmModuleView_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmModuleView_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(8, 0);
            this._frmModuleView_Toolbars_Dock_Area_Top.Name = "_frmModuleView_Toolbars_Dock_Area_Top";
            this._frmModuleView_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(614, 176);
            this._frmModuleView_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // frmModuleViewFill_Panel
            // 
            // 
            // frmModuleViewFill_Panel.ClientArea
            // 
            this.frmModuleViewFill_Panel.ClientArea.Controls.Add(this.listGrid);
            this.frmModuleViewFill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.frmModuleViewFill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frmModuleViewFill_Panel.Location = new System.Drawing.Point(1, 0);
            this.frmModuleViewFill_Panel.Name = "frmModuleViewFill_Panel";
            this.frmModuleViewFill_Panel.Size = new System.Drawing.Size(630, 387);
            this.frmModuleViewFill_Panel.TabIndex = 0;

            // A new Appearance is assigned to the variable, so the Activate tool keeps the image
            // appearance it was given earlier, and the grid gets a separate object.
            appearance3 = new Infragistics.Win.Appearance();
            appearance3.BackColor = System.Drawing.SystemColors.Window;
            appearance3.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.listGrid.DisplayLayout.Appearance = appearance3;
            this.listGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.listGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            // As with appearance3, the variable is reassigned with a new object, so the Activate
            // tool's small image stays as it was.
            appearance4 = new Infragistics.Win.Appearance();
            appearance4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance4.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.BorderColor = System.Drawing.SystemColors.Window;
            this.listGrid.DisplayLayout.GroupByBox.Appearance = appearance4;
            appearance21 = new Infragistics.Win.Appearance();
            appearance21.ForeColor = System.Drawing.SystemColors.GrayText;
            this.listGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance21;
            this.listGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance18 = new Infragistics.Win.Appearance();
            appearance18.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance18.BackColor2 = System.Drawing.SystemColors.Control;
            appearance18.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance18.ForeColor = System.Drawing.SystemColors.GrayText;
            this.listGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance18;
            this.listGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.listGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance22 = new Infragistics.Win.Appearance();
            appearance22.BackColor = System.Drawing.SystemColors.Window;
            appearance22.ForeColor = System.Drawing.SystemColors.ControlText;
            this.listGrid.DisplayLayout.Override.ActiveCellAppearance = appearance22;
            appearance32 = new Infragistics.Win.Appearance();
            appearance32.BackColor = System.Drawing.SystemColors.Highlight;
            appearance32.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.listGrid.DisplayLayout.Override.ActiveRowAppearance = appearance32;
            this.listGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.listGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance31 = new Infragistics.Win.Appearance();
            appearance31.BackColor = System.Drawing.SystemColors.Window;
            this.listGrid.DisplayLayout.Override.CardAreaAppearance = appearance31;
            appearance33 = new Infragistics.Win.Appearance();
            appearance33.BorderColor = System.Drawing.Color.Silver;
            appearance33.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.listGrid.DisplayLayout.Override.CellAppearance = appearance33;
            // Only a starting value. InitializeLayout replaces it with RowSelect once data is
            // bound.
            this.listGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.listGrid.DisplayLayout.Override.CellPadding = 0;
            appearance35 = new Infragistics.Win.Appearance();
            appearance35.BackColor = System.Drawing.SystemColors.Control;
            appearance35.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance35.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance35.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance35.BorderColor = System.Drawing.SystemColors.Window;
            this.listGrid.DisplayLayout.Override.GroupByRowAppearance = appearance35;
            appearance36 = new Infragistics.Win.Appearance();
            appearance36.TextHAlignAsString = "Left";
            this.listGrid.DisplayLayout.Override.HeaderAppearance = appearance36;
            this.listGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.listGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance38 = new Infragistics.Win.Appearance();
            appearance38.BackColor = System.Drawing.SystemColors.Window;
            appearance38.BorderColor = System.Drawing.Color.Silver;
            this.listGrid.DisplayLayout.Override.RowAppearance = appearance38;
            this.listGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance34 = new Infragistics.Win.Appearance();
            appearance34.BackColor = System.Drawing.SystemColors.ControlLight;
            this.listGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance34;
            this.listGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.listGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            // The OutlookGroupBy view style is needed for the Name grouping set in
            // InitializeLayout, which sets it again.
            this.listGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.listGrid.Dock = System.Windows.Forms.DockStyle.Fill;

            // These handlers are attached before any DataSource is assigned, so the first binding
            // already raises InitializeLayout, InitializeRow and InitializeGroupByRow through
            // them.
            this.listGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.listGrid_InitializeLayout);
            this.listGrid.AfterRowActivate += new System.EventHandler(this.listGrid_AfterRowActivate);
            this.listGrid.InitializeGroupByRow += new Infragistics.Win.UltraWinGrid.InitializeGroupByRowEventHandler(this.ListGrid_InitializeGroupByRow);
            this.listGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ListGrid_InitializeRow);

            // The grid is docked to Fill, so this location and size are overridden by its parent's
            // layout.
            this.listGrid.Location = new System.Drawing.Point(15, 157);
            this.listGrid.Name = "listGrid";
            this.listGrid.Size = new System.Drawing.Size(602, 216);
            this.listGrid.TabIndex = 4;
            this.listGrid.Text = "ultraGrid1";


            // 
            // frmModuleView
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(630, 389);
            // The fill panel is added first, so it is docked last and takes the area left after
            // the four toolbar dock areas are placed.
            this._form.Controls.Add(this.frmModuleViewFill_Panel);
            this._form.Controls.Add(this._frmModuleView_Toolbars_Dock_Area_Left);
            this._form.Controls.Add(this._frmModuleView_Toolbars_Dock_Area_Right);
            this._form.Controls.Add(this._frmModuleView_Toolbars_Dock_Area_Bottom);
            this._form.Controls.Add(this._frmModuleView_Toolbars_Dock_Area_Top);
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this._form.Icon = Resources.LicICO;
            this._form.MaximizeBox = true;
            this._form.MinimizeBox = false;
            this._form.Name = "frmModuleView";
            this._form.ShowInTaskbar = false;
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            // Placeholder title; the Load handler replaces it with the licensing label.
            this._form.Text = "Modules";
            // Load starts the captions and controller initialisation; without this wiring the grid
            // would stay empty.
            this._form.Load += new System.EventHandler(this.OnFormLoadAsync);
            this._form.KeyDown += new KeyEventHandler(this._form_KeyDown);


            ((System.ComponentModel.ISupportInitialize)(this.listSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            // Ends the suspension begun above, mirroring the earlier order, so the queued layout
            // work is applied in one pass.
            this.frmModuleViewFill_Panel.ClientArea.ResumeLayout(false);
            this.frmModuleViewFill_Panel.ClientArea.PerformLayout();
            this.frmModuleViewFill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listGrid)).EndInit();
            this._form.ResumeLayout(false);
        }
        #endregion

    }
}
