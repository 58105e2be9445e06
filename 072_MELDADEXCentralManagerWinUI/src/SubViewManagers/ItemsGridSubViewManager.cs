/*
 * Drives the item list grid. It captions, aligns, formats and hides the grid's columns, supplies a
 * default column layout, and turns grid commands (add, edit, copy, drill-down) into the matching
 * item detail dialog. Initialize must run first, because it stores the owner form and grid
 * controller that every later call uses, and it hooks the form's close so the controller is
 * disposed then. Edit, copy, add and drill-down all go through OpenAddOrEditItemForm, which asks
 * the controller for an ItemDetailContext and picks the dialog by item type. While rows
 * initialize, a dictionary of SyncGuid values kept across calls hides later duplicate rows when
 * the controller's alias join is on.
 */
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Common;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using Dialog = MELDADEX.Central.Manager.WinUI.ViewManagers.Dialog;
using ResAppText = MELDADEX.APP.Resources.ResAppText;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public sealed partial class ItemsGridSubViewManager : IGridSubViewManger, IGridSubViewManagerV2
    {
        #region Fields

        /// <summary>
        /// Compared with the logged-in user's role ID in OpenByDrillDown; a match opens the item
        /// even when the access-rights check returns false.
        /// </summary>
        private const int ADMIN_ROLE_ID = -91933321;

        private readonly Interfaces.Data.ICustomCaptionQueries _ccq;
        /// <summary>
        /// Set by Initialize and used as Owner of every dialog this class opens, so dialogs stay on
        /// top of the grid's form.
        /// </summary>
        private Form _parentForm;
        /// <summary>
        /// Set by Initialize; OpenAddOrEditItemForm casts it to IGridMainpulatorCustom or
        /// IParentGridManipulator depending on the path, and InitialzeRow casts it to
        /// ItemsGridController, so the controller passed in must support those casts.
        /// </summary>
        private IGridController _manipulator;
        /// <summary>
        /// Filled lazily from _manipulator on the first row initialization; InitialzeRow reads its
        /// includeAliasJoin flag on every row, so the controller must be an ItemsGridController.
        /// </summary>
        private ItemsGridController      itemsGridController;
        /// <summary>
        /// Maps each SyncGuid seen in the current load to the index of the first row that carried
        /// it; it is cleared whenever row 0 is initialized.
        /// </summary>
        private System.Collections.Generic.Dictionary<Guid, int> items = new Dictionary<Guid, int>();

        #endregion

        #region Ctor

        public ItemsGridSubViewManager(Interfaces.Data.ICustomCaptionQueries ccq)
        {
            this._ccq = ccq;
        }

        #endregion

        /// <summary>
        /// Calling this more than once adds another FormClosed handler each time, so the dispose
        /// path would then run once per call.
        /// </summary>
        void IGridSubViewManger.Initialize(Form parentForm, IGridController manipulator)
        {
            this._parentForm = parentForm;
            this._manipulator = manipulator;
            _parentForm.FormClosed += (sender, args) => OnFormClosed();
        }

        #region Implementation of IGridSubViewManger

        /// <summary>
        /// The finally block forces a garbage collection even when Dispose throws; the exception
        /// still propagates after the collection.
        /// </summary>
        private void OnFormClosed()
        {
            try
            {
                (this._manipulator as IDisposable)?.Dispose();
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Every column first gets NoEdit, so only cases that set activation again (Select) become
        /// editable. Listed keys get a resource caption, and numeric columns are right-aligned.
        /// Price-like columns also get currency format. Keys not listed are hidden and removed from
        /// the column chooser, while SourceTable and TaxID are hidden but stay in the chooser.
        /// </summary>
        async Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            foreach (UltraGridColumn column in layout.Bands[0].Columns)
            {
                column.CellActivation = Activation.NoEdit;
                
                switch (column.Key)
                {
                    // Select has an empty caption but always shows a header checkbox, and its
                    // cells are editable checkboxes, so rows can be ticked singly or all at once
                    // from the header.
                    case "Select":
                        column.Header.Caption = "";
                        layout.Bands[0].Columns["Select"].Header.CheckBoxVisibility = HeaderCheckBoxVisibility.Always;
                        column.CellActivation = Activation.AllowEdit;
                        column.Style = ColumnStyle.CheckBox;
                        column.CellActivation = Activation.AllowEdit;
                        break;
                    case "ItemLookupCode":
                        column.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                        break;
                    case "ItemTypeText":
                        column.Header.Caption = AppResource.ITEM_COLCAP_ITEMTY;
                        break;
                    case "Description":
                        column.Header.Caption = AppResource.DESCRIPTION_CAPTION;
                        break;
                    case "ExtendedDescription":
                        column.Header.Caption = AppResource.LBL_EXT_DESC;
                        column.Width = 100;
                        break;
                    case "SubDescription1":
                        // Custom captions are fetched again for each sub-description column. Each
                        // entry's Style is converted to int and compared with the enum value for
                        // this column. A matching non-empty caption replaces the header, and an
                        // empty one falls back to the resource default. With no match the header
                        // keeps its bound caption, and with several matches the last one wins.
                        foreach (CustomCaptionModel customCaption in await this.GetSubDescriptionCustomCaptionsAsync())
                        {
                            int customCaptionIndex = Convert.ToInt32(customCaption.Style);
                            string captionValue = customCaption.Caption;
                            if (customCaptionIndex == (int)CustomCaptionStyle01.SubDescription1)
                                column.Header.Caption = captionValue == "" ? AppResource.ITEM_COLCAP_SUBDESC1 : captionValue;
                        }
                        break;
                    case "SubDescription2":
                        foreach (CustomCaptionModel customCaption in await this.GetSubDescriptionCustomCaptionsAsync())
                        {
                            int customCaptionIndex = Convert.ToInt32(customCaption.Style);
                            string captionValue = customCaption.Caption;
                            if (customCaptionIndex == (int)CustomCaptionStyle01.SubDescription2)
                                column.Header.Caption = captionValue == "" ? AppResource.ITEM_COLCAP_SUBDESC2 : captionValue;
                        }
                        break;
                    case "SubDescription3":
                        foreach (CustomCaptionModel customCaption in await this.GetSubDescriptionCustomCaptionsAsync())
                        {
                            int customCaptionIndex = Convert.ToInt32(customCaption.Style);
                            string captionValue = customCaption.Caption;
                            if (customCaptionIndex == (int)CustomCaptionStyle01.SubDescription3)
                                column.Header.Caption = captionValue == "" ? AppResource.ITEM_COLCAP_SUBDESC3 : captionValue;
                        }
                        break;
                    case "Quantity":
                        column.Header.Caption = AppResource.ORDERCARD_LBL_QTYONHAND;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        break;
                    case "Available":
                        column.Header.Caption = AppResource.ITEM_COLCAP_AVAILQTY;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        break;
                    case "Price":
                        column.Header.Caption = AppResource.LBL_PRICE;
                        // The "c" format string shows the value as currency in the current
                        // culture.
                        column.Format = "c";
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        break;
                    case "PriceA":
                        column.Header.Caption = AppResource.COL_CAP_PRICEA;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        column.Format = "c";
                        break;
                    case "PriceB":
                        column.Header.Caption = AppResource.COL_CAP_PRICEB;
                        column.Format = "c";
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        break;
                    case "PriceC":
                        column.Header.Caption = AppResource.COL_CAP_PRICEC;
                        column.Format = "c";
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        break;
                    case "LastCost":
                        column.Header.Caption = AppResource.ITEM_COLCAP_LASTCOST;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        column.Format = "c";
                        break;
                    case "LastSold":
                        column.Header.Caption = AppResource.ITEM_COLCAP_LASTSOLD;
                        break;
                    case "Cost":
                        column.Header.Caption = AppResource.VAL_ITEM_COST;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        column.Format = "c";
                        break;
                    case "MSRP":
                        column.Header.Caption = AppResource.ITEMPRICING_LBL_MSRP;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        column.Format = "c";
                        break;
                    case "Department":
                        column.Header.Caption = AppResource.COL_CAP_DEPT;
                        break;
                    case "Category":
                        column.Header.Caption = AppResource.LBL_CATEGORY;
                        break;
                    case "Supplier":
                        column.Header.Caption = AppResource.COL_CAP_SUPPLIER;
                        break;
                    case "ReorderNumber":
                        column.Header.Caption = AppResource.COL_CAP_REORDER_NO;
                        // Set to False explicitly so this column can be picked in the column
                        // chooser.
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.False;
                        break;
                    case "SupplierName":
                        column.Header.Caption = AppResource.COL_SUPPLIER_NAME;
                        break;
                    case "BinLocation":
                        column.Header.Caption = AppResource.ITEMCARD_LBL_BINLOC;
                        break;
                    case "QuantityCommitted":
                        column.Header.Caption = AppResource.COL_CAPTION_QTY_COMMITTED;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        break;
                    case "ReplacementCost":
                        column.Header.Caption = AppResource.COL_CAPTION_REPLACEMENT_COST;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        column.Format = "c";
                        break;
                    case "RestockLevel":
                        column.Header.Caption = AppResource.COL_CAPTION_RESTOCK_LEVEL;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        break;
                    case "SerialNumberCount":
                        column.Header.Caption = AppResource.COL_CAPTION_SERIAL_NUM_CNT;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        break;
                    case "TareWeight":
                        column.Header.Caption = AppResource.COL_CAPTION_TARE_WEIGHT;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        break;
                    case "TareWeightPercent":
                        column.Header.Caption = AppResource.COL_CAPTION_TARE_WEIGHT_PERCENT;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        break;
                    case "ReorderPoint":
                        column.Header.Caption = AppResource.COL_CAPTION_REORDER_POINT;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        break;
                    case "Inactive":
                        column.Header.Caption = AppResource.CARD_COLUMN_INACTIVE;
                        column.Style = ColumnStyle.CheckBox;
                        break;
                    case "DateCreated":
                        column.Header.Caption = AppResource.ITEM_COLCAP_DATECREATED;
                        // Hidden at start but still offered in the column chooser, because the
                        // exclusion flag is left unset.
                        column.Hidden = true;
                        break;
                    case "LastUpdated":
                        column.Header.Caption = AppResource.ITEM_COLCAP_LASTUPDATED;
                        column.Hidden = true;
                        break;
                    case "DepartmentCode":
                        column.Header.Caption = AppResource.DEPT_CODE;
                        column.Hidden = true;
                        break;
                    case "CategoryCode":
                        column.Header.Caption = AppResource.CATEGORYCODE;
                        column.Hidden = true;
                        break;
                    case "Alias":
                        column.Header.Caption = AppResource.LBL_ALIAS;
                        break;
                    // Both keys are hidden without a caption and are not excluded from the column
                    // chooser.
                    case "SourceTable":
                    case "TaxID":
                        column.Hidden = true;
                        break;
                    // Any key not handled above, including ones added to the data later, is hidden
                    // and cannot be shown through the column chooser.
                    default:
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a single-band layout of 15 columns. Each entry gives the key, display order
        /// index, width in pixels and three boolean flags.
        /// </summary>
        public rrListLayout GetGridLayout()
        {
            rrListLayout listLayout = new rrListLayout();
            rrGridBand band = listLayout.AddBand();
            band.AddColumn(new rrGridColumn( "ItemLookupCode", 0, 150,  true, true,  false));
            band.AddColumn(new rrGridColumn( "ItemType", 1, 70,    true, false, false));
            band.AddColumn(new rrGridColumn( "Description", 2, 200,    true, true,  false));
            band.AddColumn(new rrGridColumn( "SubDescription1", 3, 120, false,true,  false));
            band.AddColumn(new rrGridColumn( "SubDescription2", 4, 120, false,true,  false));
            band.AddColumn(new rrGridColumn( "SubDescription3", 5, 120, false,true,  false));
            band.AddColumn(new rrGridColumn( "BinLocation", 6, 100,       false,true,  false));
            band.AddColumn(new rrGridColumn( "Inactive", 7, 70,              false,false, false));
            band.AddColumn(new rrGridColumn( "Price", 8, 80,               true, false, false));
            band.AddColumn(new rrGridColumn( "Cost", 9, 80,               false,false, false));
            band.AddColumn(new rrGridColumn( "Quantity", 10, 60,           true, false, false));
            band.AddColumn(new rrGridColumn( "DateCreated", 11, 100,           false,false, false));
            band.AddColumn(new rrGridColumn( "LastUpdated", 12, 100,           false,false, false));
            band.AddColumn(new rrGridColumn( "DepartmentCode", 13, 100,               false,false, false));
            band.AddColumn(new rrGridColumn( "CategoryCode", 14, 100,               false,false, false));
            return listLayout;
        }

        /// <summary>
        /// Null row data and rows without an ItemLookupCode key do nothing. A null value converts
        /// to an empty string, which OpenAddOrEditItemForm then treats as a new item.
        /// </summary>
        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            if (rowData == null) return;
            object itemLookupCode;
            if (rowData.TryGetValue("ItemLookupCode", out itemLookupCode))
            {
                var itemLookupCode_ = Convert.ToString(itemLookupCode);
                OpenAddOrEditItemForm(itemLookupCode_, false, -1);
            }
        }

        /// <summary>
        /// Same lookup as EditRecord, but with the copy flag set so the controller builds the
        /// context as a copy of the found item.
        /// </summary>
        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            if (rowData == null) return;
            object itemLookupCode;
            if (rowData.TryGetValue("ItemLookupCode", out itemLookupCode))
            {
                var itemLookupCode_ = Convert.ToString(itemLookupCode);
                OpenAddOrEditItemForm(itemLookupCode_, true, -1);
            }
        }

        /// <summary>
        /// An empty lookup code together with ID -1 sends OpenAddOrEditItemForm down its new-record
        /// branch.
        /// </summary>
        void IGridSubViewManger.AddRecord()
        {
            OpenAddOrEditItemForm("", false, -1);
        }

        /// <summary>
        /// Picks the context source in order of precedence. A non-empty lookup code wins. Otherwise
        /// an ID above -1 loads from the data set. Otherwise a new row with ID 0 is generated. For
        /// example, a drill-down on "42" passes "" and 42, so GenerateDataContextFromDataSet
        /// receives ("ID", 42). New contexts then need an item type before the matching detail
        /// dialog opens modally.
        /// </summary>
        private async void OpenAddOrEditItemForm(string itemLookupCode, bool _IsCopy, int id = -1)
        {
            ItemDetailContext _dataContext = null;
            if (itemLookupCode != "")
            {
                _dataContext = (ItemDetailContext) //get item detail context
                    ((IGridMainpulatorCustom) _manipulator).GenerateDataContextFor(
                        new KeyValuePair<string, object>("ItemLookupCode", itemLookupCode), _IsCopy);
            }
            else if (id > -1)
            {
                _dataContext = (ItemDetailContext) //get item detail context
                    ((IGridMainpulatorCustom) _manipulator).GenerateDataContextFromDataSet(
                        new KeyValuePair<string, object>("ID", id), _IsCopy);
            }
            else
                _dataContext =
                    (ItemDetailContext)
                    ((IParentGridManipulator) _manipulator).GenerateDataContextForRowWithId(0, false);
            //is new and need to chose item type
            if (_dataContext.IsNew)
            {
                // Only the drill-down path passes an ID above -1. A new context there is forced to
                // Regular without asking, while add and edit paths ask in ItemTypeForm, and
                // anything other than OK cancels the whole open.
                if (id > -1)
                {
                    _dataContext.ItemType = ItemType.Regular;
                }
                else
                    if (new ItemTypeForm(_dataContext) {Owner = this._parentForm}.ShowDialog() != DialogResult.OK)
                    return;
            }
            // Matrix items open MatrixItemDetailForm. LotMatrix and Assembly share
            // LotAndAssemblyItemDetailForm, which is told the type. All other types, Regular
            // included, open StandardItemDetailForm, the only one of the three created in a using
            // block and disposed after it closes.
            switch (_dataContext.ItemType) //open item form locked with item type
            {
                case ItemType.Matrix:
                    new MatrixItemDetailForm(_dataContext) {Owner = this._parentForm}.ShowDialog();
                    break;

                case ItemType.LotMatrix:
                case ItemType.Assembly:
                    new LotAndAssemblyItemDetailForm(_dataContext, _dataContext.ItemType) {Owner = this._parentForm}
                        .ShowDialog();
                    break;

                default:
                    using (var form = new StandardItemDetailForm(_dataContext) {Owner = this._parentForm})
                        form.ShowDialog();
                    break;
            }
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotImplementedException();
        }


        #endregion

        #region Implementation of IGridSubViewManagerV2

        /// <summary>
        /// Alias have more than one element for search (one for item and unlimited for alias search) so when core find it for each search element, it will generate different rows with duplicated value to be displayed in Grid. This code is preventing this, when the row is already displayed it is hidden
        /// </summary>
        void IGridSubViewManagerV2.InitialzeRow(UltraGridRow row)
        {
            // The cast is done once and cached; later rows reuse it.
            if (itemsGridController == null)
                this.itemsGridController = this._manipulator as ItemsGridController;

            // The first row of a load starts a new set of recorded guids.
            if (row.Index == 0)
                items.Clear();

            // Duplicates are only tracked when the alias join is on and SyncGuid parses as a Guid;
            // rows with a missing or unparsable SyncGuid are never hidden or recorded.
            if (itemsGridController.includeAliasJoin && Guid.TryParse(Convert.ToString(row.Cells["SyncGuid"].Value), out var guid))
            {

                int index;
                if (items.TryGetValue(guid, out index))
                {
                    // Only rows after the first occurrence are hidden. For example, rows 0, 1 and
                    // 2 with guids A, B and A record A at 0 and B at 1, then hide row 2.
                    // Re-initializing row 0 leaves it visible because its index is not less than
                    // itself.
                    if (index < row.Index)
                        row.Hidden = true;
                }
                else
                    items[guid] = row.Index;
            }
        }
        
        /// <summary>
        /// Resolves the security manager from the service factory and checks the item right before
        /// opening anything.
        /// </summary>
        void IGridSubViewManagerV2.OpenByDrillDown(object field)
        {                             

            #region Security

            ISecurityManager _securityMgr =
                ServiceFactory.Default.Resolve<ISecurityManager>();
            // Task.Run starts the async check on the thread pool, outside the UI synchronization
            // context. GetAwaiter().GetResult() blocks the caller until it finishes and rethrows
            // any failure as the original exception, not an AggregateException.
            var access = System.Threading.Tasks.Task.Run(async () => await _securityMgr.HasAccessRightsAsync(ManagerRights.Merchandising.ITEM))
                .GetAwaiter()
                .GetResult();

           
            #endregion

            // Either the access right or the role ID match is enough to continue.
            if (access || Global.LoggedUser.UserRoleID == ADMIN_ROLE_ID)
            {
                // The drill-down value must convert to an integer ID through ToString; any other
                // value does nothing, with no message.
                if (int.TryParse(field.ToString(), out var id))
                    OpenAddOrEditItemForm("", false, id);
            }                                                                  
            else                                                                  
            {                                                                     
                // Shown only when both the rights check and the role comparison fail.
                Dialog.HandleError(ResAppText.ErrorAccessDenied("Item"));        
            }
        }


        #endregion
    }
}
