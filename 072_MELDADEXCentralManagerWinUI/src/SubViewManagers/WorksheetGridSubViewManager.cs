/*
 * Manages the worksheet grid inside a GridForm, mapping each worksheet style code to a
 * DataSourceKind and opening the matching detail or wizard dialog. Initialize must run first: it
 * stores the form and controller, adds an Add popup menu of worksheet styles and a ribbon group of
 * status toggle buttons, and subscribes to toolbar clicks. Toolbar_ToolClick either opens a
 * WorksheetWizardForm for a new worksheet, then reloads pending worksheets, or hides and shows
 * grid rows by status. When the grid layout is initialized, columns are captioned, ordered or
 * hidden, and every row gets a status image. Row visibility comes from the status codes cached in
 * _statusSelected.
 */
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabbedMdi;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using MELDADEX.Central.Models.Enums;
using Infragistics.Shared;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using System.Threading.Tasks;
using System.Drawing.Imaging;
using MELDADEX.Central.Models;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Services;
using MELDADEX.APP.Resources;
namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    /// <summary>
    /// Implements IGridSubViewManger, so its explicitly implemented members are reachable only
    /// through that interface; the private handlers are wired up inside Initialize.
    /// </summary>
    public sealed class WorksheetGridSubViewManager : IGridSubViewManger
    {
        /// <summary>
        /// Set in Initialize; DeleteRecord calls it, so it must not run before Initialize.
        /// </summary>
        private IGridController _controller;
        /// <summary>
        /// Read only by the MasterRef column rule; while it is not "340", that column stays hidden.
        /// </summary>
        private string _dataSourceKindSubType;
        private Form _parentForm;
        UltraToolbarsManager toolbar;
        /// <summary>
        /// Static, so every instance of this manager shares the same Bitmap per status once one has
        /// been built.
        /// </summary>
        private static Dictionary<WorksheetStatus, Bitmap> _statusImageDictionary = new Dictionary<WorksheetStatus, Bitmap>();
        /// <summary>
        /// Cached WorksheetStatus values, as shorts, whose status buttons were checked when
        /// SelectedWorksheetStatus last rebuilt it; null means it must be rebuilt from the toolbar.
        /// </summary>
        short[] _statusSelected;

        void IGridSubViewManger.AddRecord()
        {
        }

        /// <summary>
        /// Reads "Style" and "ID" from rowData, so both keys must be present or the indexer throws
        /// before any dialog opens.
        /// </summary>
        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {

            // Stays null when the Style value matches no case below, and the method then returns
            // without opening anything.
            DataSourceKind? dataSource = null;

            //Create new detail view for editing, copy information obtain from grid to detail view
            switch (rowData["Style"].ToString())
            {
                case "251":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_PriceChange;
                    break;
                case "252":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_MatrixPriceChange;
                    break;
                case "261":
                    dataSource = DataSourceKind.WorksheetDetailDataSource_DownloadItem;
                    break;
                case "303":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_Ordering;
                    break;
                case "304":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_RegularPrice;
                    break;
                case "308":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_Restocking;
                    break;
                case "320":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_SalesTax;
                    break;
                case "330":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_InventoryTransfer;
                    break;
                case "340":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_POPlanner;
                    break;
                case "501":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_FullItemCount;
                    break;
                case "351":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_RegularPriceCostChange;
                    break;
                case "321":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_BlockSales;
                    break;
                case "322":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_Discounts;
                    break;
            }

            // Style values outside the switch, such as "200", end here without any dialog or
            // message.
            if (!dataSource.HasValue)
                return;

            // IsCopy tells the detail form to open a copy of the worksheet with this ID;
            // Convert.ToInt32 throws if ID is not numeric.
            var popUpContext = new PopUpDetailContext()
            {
                ID = Convert.ToInt32(rowData["ID"]),
                DataSource = dataSource.Value,
                IsCopy = true
            };

            var f = new WorksheetDetailForm(popUpContext);
            // Modal, so control returns here only after the user closes the detail form.
            f.ShowDialog();

        }

        /// <summary>
        /// Uses the same Style-to-DataSourceKind mapping as CopyRecord, and also needs a "StoreId"
        /// value in rowData.
        /// </summary>
        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {

            DataSourceKind? dataSource = null;

            //Create new detail view for editing, copy information obtain from grid to detail view
            switch (rowData["Style"].ToString())
            {
                case "251":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_PriceChange;
                    break;
                case "252":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_MatrixPriceChange;
                    break;
                case "261":
                    dataSource = DataSourceKind.WorksheetDetailDataSource_DownloadItem;
                    break;
                case "303":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_Ordering;
                    break;
                case "304":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_RegularPrice;
                    break;
                case "308":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_Restocking;
                    break;
                case "320":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_SalesTax;
                    break;
                case "330":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_InventoryTransfer;
                    break;
                case "340":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_POPlanner;
                    break;
                case "501":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_FullItemCount;
                    break;
                case "351":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_RegularPriceCostChange;
                    break;
                case "321":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_BlockSales;
                    break;
                case "322":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_Discounts;
                    break;
            }

            // An unmapped Style returns quietly, as in CopyRecord.
            if (!dataSource.HasValue)
                return;

            // StoreId holds a comma-separated list. For example "3,7" splits into two entries, so
            // the worksheet is multi-store, while "5" or an empty string gives one entry and
            // counts as single-store.
            var storeId = rowData["StoreId"].ToString().Split(',');            
            var isMultipleStore = storeId.Count()  >1;

            // No IsCopy here, so the detail form edits the existing worksheet instead of copying
            // it.
            var popUpContext = new PopUpDetailContext()
            {
                ID = Convert.ToInt32(rowData["ID"]),
                DataSource = dataSource.Value,
                IsMultipleStoreInOneWorksheet = isMultipleStore
            };

            var f = new WorksheetDetailForm(popUpContext);
            f.ShowDialog();

            
        }

        /// <summary>
        /// async void, so the caller gets control back at the first await and cannot wait for the
        /// delete or catch its exceptions.
        /// </summary>
        async void IGridSubViewManger.DeleteRecord(IDictionary<string, object> rowData)
        {
            await _controller.DeleteDataAsync(rowData);
        }

        /// <summary>
        /// Casts parentForm to GridForm, which throws if another Form type is passed. It builds all
        /// the toolbar tools and must run before any other member that uses toolbar or _parentForm.
        /// </summary>
        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
            var gridForm = (GridForm)parentForm;
            toolbar = gridForm.ToolBar;
       
            // The Add popup menu and its style buttons use keys of the form "wksh" plus the style
            // code, and Toolbar_ToolClick later strips the "wksh" prefix to get that code.
            var popupMenuTool = new PopupMenuTool("WkshAddNew");
            var subButtonWksh251 = new ButtonTool("wksh251");
            var subButtonWksh252 = new ButtonTool("wksh252");
            var subButtonWksh303 = new ButtonTool("wksh303");
            var subButtonWksh304 = new ButtonTool("wksh304");
            var subButtonWksh308 = new ButtonTool("wksh308");
            var subButtonWksh320 = new ButtonTool("wksh320");
            var subButtonWksh330 = new ButtonTool("wksh330");
            var subButtonWksh340 = new ButtonTool("wksh340");
            var subButtonWksh200 = new ButtonTool("wksh200");
            var subButtonWksh501 = new ButtonTool("wksh501");
            var subButtonWksh261 = new ButtonTool("wksh261");
            var subButtonWksh351 = new ButtonTool("wksh351");
            var subButtonWksh321 = new ButtonTool("wksh321");
            var subButtonWksh322 = new ButtonTool("wksh322");

            popupMenuTool.SharedPropsInternal.Caption = "Add";
            popupMenuTool.SharedProps.AppearancesLarge.Appearance.Image = Resources.appearance21_Image;

            // Tools have to be in the toolbar's root Tools collection before popup menus and
            // ribbon groups can refer to them by key, so this AddRange comes before AddToolRange
            // and InsertTool.
            toolbar.Tools.AddRange(new ToolBase[]{popupMenuTool, subButtonWksh251, subButtonWksh252, subButtonWksh261 , subButtonWksh303,
                subButtonWksh304, subButtonWksh308, subButtonWksh320, subButtonWksh330,
                subButtonWksh340, subButtonWksh351,subButtonWksh200,subButtonWksh501,subButtonWksh321,subButtonWksh322});

            // Only the keys listed here appear in the Add menu, in this order; wksh200 is
            // registered above but not placed in the menu.
            popupMenuTool.Tools.AddToolRange(new string[]
            {
                "wksh251",
                "wksh252",
                "wksh261",
                "wksh303",
                "wksh304",
                "wksh308",
                "wksh320",
                "wksh321",
                "wksh322",
                "wksh330",
                "wksh340",
                "wksh351",
                "wksh501",                
            });

            subButtonWksh251.SharedPropsInternal.Caption = CentralResource.WKSH_251_UPDATE_INV_ITEM_PRICES;
            subButtonWksh252.SharedPropsInternal.Caption = CentralResource.WKSH_252_UPDATE_MATRIX_INV_ITEM_PRICES;
            subButtonWksh303.SharedPropsInternal.Caption = CentralResource.WKSH_303_CHANGE_ITEM_ORDERING_INFO;
            subButtonWksh304.SharedPropsInternal.Caption = CentralResource.WKSH_304_CHANGE_ITEM_PRICE_REGULAR;
            subButtonWksh308.SharedPropsInternal.Caption = "308: Change Item Restocking Info";
            subButtonWksh320.SharedPropsInternal.Caption = CentralResource.WKSH_320_ADJUST_ITEM_SALES_TAX;
            subButtonWksh330.SharedPropsInternal.Caption = CentralResource.WKSH_330_INVENTORY_TRANSFER;
            subButtonWksh340.SharedPropsInternal.Caption = CentralResource.WKSH_340_PO_PLANNER;
            subButtonWksh200.SharedPropsInternal.Caption = CentralResource.WKSH_200_SUPPLIER;
            subButtonWksh501.SharedPropsInternal.Caption = CentralResource.WKSH_501_REQUEST_A_FULL_ITEM_COUNT;
            subButtonWksh261.SharedPropsInternal.Caption = CentralResource.WKSH_261_DOWNLOAD_ITEMS;
            subButtonWksh351.SharedPropsInternal.Caption = CentralResource.WKSH_351_UPDATE_INV_ITEM_PRICES_COST_REGULAR;
            subButtonWksh321.SharedPropsInternal.Caption = CentralResource.WKSH_321_CHANGE_ITEM_BLOCK_SALES;
            subButtonWksh322.SharedPropsInternal.Caption = CentralResource.WKSH_322_CHANGE_ITEM_DISCOUNTS;

            var ribbon = toolbar.Ribbon;

            // Index 0 puts the Add menu first in the existing HOME/DATAOPT group, and the Large
            // size shows it as a big ribbon button.
            ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools.InsertTool(0, "WkshAddNew");            
            ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools["WkshAddNew"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;

            // Inserting at index 1 places the status filter group right after the first HOME
            // group.
            var rbnGrpWkshStatus = new RibbonGroup("rbnGrpWkshStatus");
            ribbon.Tabs["HOME"].Groups.Insert(1, rbnGrpWkshStatus);
            rbnGrpWkshStatus.Caption = CentralResource.LBL_WORKSHEET_STATUS;

            // Each key is "status" plus a WorksheetStatus member name. Toolbar_ToolClick and
            // SelectedWorksheetStatus parse that suffix back with Enum.Parse, so renaming a key or
            // an enum member breaks the parse.
            var statusNYA = new StateButtonTool("statusNotYetApproved", "");
            var statusAFP = new StateButtonTool("statusApprovedForProcessing", "");
            var statusIP = new StateButtonTool("statusInProcess", "");
            var statusCS = new StateButtonTool("statusCompletedSuccessfully", "");
            var statusCW = new StateButtonTool("statusCompletedWithErrors", "");
            var statusCW2 = new StateButtonTool("statusCompletedWithWarnings", "");
            var statusAAF = new StateButtonTool("statusAckAndFiled", "");

            var apptStatusNYA = new Infragistics.Win.Appearance();
            var apptStatusAFP = new Infragistics.Win.Appearance();
            var apptStatusIP = new Infragistics.Win.Appearance();
            var apptStatusCS = new Infragistics.Win.Appearance();
            var apptStatusCW = new Infragistics.Win.Appearance();
            var apptStatusCW2 = new Infragistics.Win.Appearance();
            var apptStatusAAF = new Infragistics.Win.Appearance();

            toolbar.Tools.AddRange(new ToolBase[]{
                 statusNYA,
                 statusAFP,
                 statusIP,
                 statusCS,
                 statusCW,
                 statusCW2,
                 statusAAF});

            // Replaces the caption set from LBL_WORKSHEET_STATUS above, since the later assignment
            // wins.
            rbnGrpWkshStatus.Caption = "filter by status";
            rbnGrpWkshStatus.PreferredToolSize = RibbonToolSize.Normal;
            rbnGrpWkshStatus.Tools.AddToolRange(new string[] {
                "statusNotYetApproved",
                "statusApprovedForProcessing",
                "statusInProcess",
                "statusCompletedSuccessfully",
                "statusCompletedWithErrors",
                "statusCompletedWithWarnings",
                "statusAckAndFiled"});


            toolbar.Ribbon.Visible = true;
            toolbar.ShowFullMenusDelay = 500;

            {
                // Every status button starts checked, so all statuses are visible the first time
                // rows are filtered.
                apptStatusNYA.Image = Resources.NotYetApproved1;
                statusNYA.SharedPropsInternal.AppearancesSmall.Appearance = apptStatusNYA;
                statusNYA.SharedPropsInternal.Caption = CentralResource.LBL_NOT_YET_APPROVED;
                statusNYA.Checked = true;
            }

            {
                apptStatusAFP.Image = Resources.ApprovedForProcessing1;
                statusAFP.SharedPropsInternal.AppearancesSmall.Appearance = apptStatusAFP;
                statusAFP.SharedPropsInternal.Caption = CentralResource.LBL_APPROVED_FOR_PROCESSING;
                statusAFP.Checked = true;
            }

            {
                apptStatusIP.Image = Resources.InProcess1;
                statusIP.SharedPropsInternal.AppearancesSmall.Appearance = apptStatusIP;
                statusIP.SharedPropsInternal.Caption = CentralResource.LBL_IN_PROCESS;
                statusIP.Checked = true;
            }

            {
                apptStatusCS.Image = Resources.CompletedSuccessfully1;
                statusCS.SharedPropsInternal.AppearancesSmall.Appearance = apptStatusCS;
                statusCS.SharedPropsInternal.Caption = CentralResource.LBL_COMPLETED_SUCCESSFULLY;
                statusCS.Checked = true;
            }

            {
                apptStatusCW.Image = Resources.CompletedWithErrro1;
                statusCW.SharedPropsInternal.AppearancesSmall.Appearance = apptStatusCW;
                statusCW.SharedPropsInternal.Caption = CentralResource.LBL_COMPLETED_WITH_ERRORS;
                statusCW.Checked = true;
            }

            {
                apptStatusCW2.Image = Resources.CompletedWithWarnings1;
                statusCW2.SharedPropsInternal.AppearancesSmall.Appearance = apptStatusCW2;
                statusCW2.SharedPropsInternal.Caption = CentralResource.LBL_COMPLETED_WITH_WARNINGS;
                statusCW2.Checked = true;
            }

            {
                apptStatusAAF.Image = Resources.AcknowledgeAndFiled___Copy1;
                statusAAF.SharedPropsInternal.AppearancesSmall.Appearance = apptStatusAAF;
                statusAAF.SharedPropsInternal.Caption = CentralResource.LBL_ACK_AND_FILED;
                statusAAF.Checked = true;
            }
            // Deferred to the Shown event, so these standard groups and the RecAdd tool are hidden
            // once the form is displayed, not while it is still being set up.
            parentForm.Shown += (s,e)=>{
                
                toolbar.Ribbon.Tabs["HOME"].Groups["REFRESH"].Visible = false;
                toolbar.Ribbon.Tabs["HOME"].Groups["Filter"].Visible = false;
                toolbar.Tools["RecAdd"].SharedProps.Visible = false;                
            };

           

            // A single handler serves both the Add menu buttons and the status toggles; it tells
            // them apart by tool key.
            toolbar.ToolClick += Toolbar_ToolClick;
        }

        /// <summary>
        /// Keys that are neither wksh style buttons nor status toggles leave dataSource null and
        /// drop through to the early return.
        /// </summary>
        void Toolbar_ToolClick(object sender, ToolClickEventArgs e)
        {
            DataSourceKind? dataSource = null;
            string wsStyle = string.Empty;

            switch (e.Tool.Key)
            {
                case "wksh251":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_PriceChange;
                    break;
                case "wksh252":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_MatrixPriceChange;
                    break;
                case "wksh261":
                    dataSource = DataSourceKind.WorksheetDetailDataSource_DownloadItem;
                    break;
                case "wksh303":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_Ordering;
                    break;
                case "wksh304":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_RegularPrice;
                    break;
                case "wksh308":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_Restocking;
                    break;
                case "wksh320":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_SalesTax;
                    break;
                case "wksh330":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_InventoryTransfer;
                    break;
                case "wksh340":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_POPlanner;
                    break;
                case "wksh501":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_FullItemCount;
                    break;
                case "wksh351":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_RegularPriceCostChange;
                    break;
                case "wksh321":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_BlockSales;
                    break;
                case "wksh322":
                    dataSource = DataSourceKind.InventoryWorksheetDetail_Discounts;
                    break;
                case "statusNotYetApproved":
                case "statusApprovedForProcessing":
                case "statusInProcess":
                case "statusCompletedSuccessfully":
                case "statusCompletedWithErrors":
                case "statusCompletedWithWarnings":
                case "statusAckAndFiled":
                    {
                        //note: because we have the Checked property set already, hidding with false works...

                        bool hide = ((StateButtonTool)e.Tool).Checked;

                        // Strips the six-character "status" prefix. For example "statusInProcess"
                        // becomes "InProcess", which Enum.Parse turns into
                        // WorksheetStatus.InProcess, ignoring case.
                        var statusStr = e.Tool.Key.Substring(("status").Length);
                        var status = (WorksheetStatus)Enum.Parse(typeof(WorksheetStatus), statusStr, ignoreCase: true);

                        // This only changes rows already in the grid; it does not touch
                        // _statusSelected, which InitializeRow uses for rows that are initialized
                        // later.
                        RefreshByWorksheetStatus(status, !hide); //note: We are using Hidden property: set this to the opposite state is equal to close/open the worksheet candies
                    }                    
                    break;
            }

            
            // Status toggles and unrelated tools end here, so only the Add menu styles open the
            // wizard.
            if (!dataSource.HasValue)
                return;

            // The wizard gets only the DataSource, with no ID, and runs OnPopupDialogClosed when
            // it closes so that the grid can reload.
            var wkstDetailFrm = new WorksheetWizardForm(new PopUpDetailContext
            {
                DataSource = dataSource.Value,
                OnPopupDialogClosed = () =>
                {
                    // Strips the four-character "wksh" prefix. For example "wksh340" gives "340",
                    // which is passed with the pending-worksheet source to
                    // GridForm.ReloadDataAsync.
                    wsStyle = e.Tool.Key.Substring(("wksh").Length);
                    ((GridForm)_parentForm).ReloadDataAsync(DataSourceKind.WorksheetGridDataSource_PendingWorksheet, wsStyle);
                }
            });

            // Setting Owner before ShowDialog ties the wizard to the grid form.
            wkstDetailFrm.Owner = _parentForm;
            wkstDetailFrm.ShowDialog();

        }

        /// <summary>
        /// Returns null, so this manager supplies no saved grid layout.
        /// </summary>
        public rrListLayout GetGridLayout()
        {
            return null;
        }

        /// <summary>
        /// Walks every top-level row of the GridForm grid and sets Hidden only on rows whose
        /// "status" cell, converted to short, equals the enum's numeric value. Rows with other
        /// statuses keep their current visibility.
        /// </summary>
        void RefreshByWorksheetStatus(WorksheetStatus status, bool hide)
        {
            foreach (UltraGridRow row in ((GridForm)_parentForm).Grid.Rows)
            {
                if (Convert.ToInt16(row.Cells["status"].Value) == Convert.ToInt16(status))
                {
                    row.Hidden = hide;
                }
            }
        }

        /// <summary>
        /// Runs when the grid layout is initialized; the work is synchronous and it returns a
        /// completed Task.
        /// </summary>
        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {         
            //If grid has no data, return otherwise will throw exceptions
            if (layout.Bands[0].SortedColumns.Count == 0)
                return Task.FromResult(0);
  
            // Adds an unbound Image column only once, so a repeated layout initialization does not
            // add it twice; InitializeRow fills it for each row.
            if (!layout.Bands[0].Columns.Exists("Image"))
            {
                layout.Bands[0].Columns.Add("Image").DataType = typeof(System.Drawing.Image);
                layout.Bands[0].Columns["Image"].CellAppearance.ImageHAlign = Infragistics.Win.HAlign.Center;
            }

            // Clearing the cache first makes SelectedWorksheetStatus rebuild it from the current
            // checked state of the status buttons.
            _statusSelected = null;
            _statusSelected = SelectedWorksheetStatus();

            // The handler is attached here, so row images and status filtering apply only to rows
            // initialized after the first layout pass.
            layout.Grid.InitializeRow += WorksheetGridSubViewManager_InitializeRow;
            foreach (UltraGridColumn column in layout.Bands[0].Columns)
            {
                // Keys are lower-cased, so column matching ignores case; any column not listed
                // here falls to the default case and is hidden.
                switch (column.Key.ToLower())
                {
                    case "storeid":
                        column.Header.Caption = CentralResource.COL_STORE_ID;
                        column.Header.VisiblePosition = 1;
                        break;
                    case "storename":
                        column.Header.Caption = CentralResource.LBL_STORE_NAME;
                        column.Header.VisiblePosition = 2;
                        break;
                    case "style":
                        column.Header.Caption = AppResource.LBL_STYLE;
                        column.Header.VisiblePosition = 3;
                        break;
                    case "masterref":
                        // MasterRef stays hidden unless _dataSourceKindSubType equals "340". It
                        // gets no VisiblePosition, so its place is left to the grid.
                        column.Hidden = _dataSourceKindSubType != "340"; //Only POPlanner supports this column
                        column.Header.Caption = CentralResource.LBL_MASTER_REFERENCE;
                        break;
                    case "worksheetref":
                        column.Header.Caption = CentralResource.LBL_REF;
                        column.Header.VisiblePosition = 4;
                        break;
                    case "image":
                        column.Width = 50;
                        column.Header.Caption = CentralResource.LBL_STATUS;
                        column.Header.VisiblePosition = 5;
                        break;
                    case "title":
                        column.Header.Caption = AppResource.RECEIPTFORMAT_LBL_TITLE;
                        // Sized from the grid's current width. For example an 800-pixel grid gives
                        // a Title column 400 pixels wide.
                        column.Width = Convert.ToInt32(layout.Grid.Width * 0.5);
                        break;
                    case "effectivedate":
                        column.Header.Caption = CentralResource.LBL_EFFECTIVE_DATE;
                        break;
                    default:
                        column.Hidden = true;
                        break;
                }
            }

            return Task.FromResult(0);
        }

        /// <summary>
        /// Sets the status image and visibility for each row the grid initializes. It reads the
        /// cell keyed "Status" for the image and "status" for the filter, and it uses the cached
        /// selection, not the live button states.
        /// </summary>
        void WorksheetGridSubViewManager_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            e.Row.Cells["Image"].Value = GetImageForWorksheetStatus((WorksheetStatus)e.Row.Cells["Status"].Value);
            // The row is hidden unless its status, as a short, is among the cached selected
            // statuses. With only InProcess checked, for example, every row with any other status
            // is hidden.
            e.Row.Hidden = !SelectedWorksheetStatus().Any(status => status == Convert.ToInt16(e.Row.Cells["status"].Value));
        }

        /// <summary>
        /// Looks the image up in the static cache first, so each status bitmap is created at most
        /// once per process.
        /// </summary>
        Bitmap GetImageForWorksheetStatus(WorksheetStatus worksheetStatus)
        {
            if (_statusImageDictionary.ContainsKey(worksheetStatus))
            {
                return _statusImageDictionary[worksheetStatus];
            }

            Bitmap imgToReturn = null;

            // Statuses outside these cases leave imgToReturn null, and that null is cached as
            // well, so the Image cell stays empty for them.
            switch (worksheetStatus)
            {
                case WorksheetStatus.NotYetApproved:
                    imgToReturn = Resources.NotYetApproved.ToBitmap();
                    break;
                case WorksheetStatus.InProcess:
                    imgToReturn = Resources.InProcess.ToBitmap();
                    break;
                case WorksheetStatus.ApprovedForProcessing:
                    imgToReturn = Resources.ApprovedForProcessing.ToBitmap();
                    break;
                case WorksheetStatus.CompletedWithErrors:
                    imgToReturn = Resources.CompletedWithErrro.ToBitmap();
                    break;
                case WorksheetStatus.CompletedWithWarnings:
                    imgToReturn = Resources.CompletedWithWarnings.ToBitmap();
                    break;
                case WorksheetStatus.CompletedSuccessfully:
                    imgToReturn = Resources.CompletedSuccessfully.ToBitmap();
                    break;
                case WorksheetStatus.AckAndFiled:
                    imgToReturn = Resources.AcknowledgeAndFiled___Copy.ToBitmap();
                    break;
            }

            // Stored before returning, so later rows with the same status reuse the same Bitmap
            // instance.
            _statusImageDictionary[worksheetStatus] = imgToReturn;

            return _statusImageDictionary[worksheetStatus];
        }

                    
        /// <summary>
        /// Returns the cached array when there is one. Otherwise it rebuilds the array from every
        /// toolbar tool whose exact type is StateButtonTool and whose Checked is true, and caches
        /// it. A null cache with no checked buttons gives an empty array, which hides every row.
        /// </summary>
        short[] SelectedWorksheetStatus()
        {

            List<short> itemSource = new List<short>();


            if (_statusSelected == null)
            {
                foreach (var item in toolbar.Tools)
                {
                    // The exact type check skips subclasses of StateButtonTool. Each matched key
                    // must still be "status" plus an enum name, or Enum.Parse throws.
                    if (item.GetType() == typeof(StateButtonTool))
                    {
                        var statusStr = item.Key.Substring(("status").Length);
                        var status = (WorksheetStatus)Enum.Parse(typeof(WorksheetStatus), statusStr, ignoreCase: true);

                        if (((StateButtonTool)item).Checked)
                        {                            
                            itemSource.Add(Convert.ToInt16(status));
                        }
                    }
                }
                // Cached until OnListGridInitializeLayoutAsync clears it, so status toggles in
                // between do not change this array.
                _statusSelected = itemSource.ToArray();
            }
            
            return _statusSelected;
        }
    }
}
