/*
 * Builds and runs a grid editor for the component items of a lot matrix or assembly item, on a
 * form whose controls are created in code. Initialize creates the header text boxes, labels and
 * grid, hides unused ribbon tools and hooks the grid and toolbar events. SetContext supplies the
 * context, view model and controller that the form's Load handler reads, so both must run before
 * the form loads. On Load the component list is fetched and bound, and the grid's InitializeLayout
 * handler then captions, orders, masks or hides each column and attaches dropdown lists filled
 * from the injected query services. Edit-time handlers check numeric and date input, limit the
 * serial count cell to serialized items and refill the category list when a department is picked;
 * the Save tool hands the bound list back to the controller.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.ItemMessages;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Per-form state lives in fields: Initialize sets _form and the controls, the Load handler
    /// sets itemList, and the Save tool reads itemList back. These members only hold meaningful
    /// values once both steps have run.
    /// </summary>
    public class LM_AssemblyItemPreviewDetailFormVeiwManager : IViewManager<LMAndAssemblyItemPropertiesEditForm>
    {
        #region Data

        /// <summary>
        /// Shared base manager that owns the ribbon toolbar and change tracking. Initialize hands
        /// base setup to it before customizing its ToolBar.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Fetches the component list and saves it. Set by SetContext and used by the Load handler
        /// and the Save tool.
        /// </summary>
        private LotMAndAssemblyDetailController _controller;
        /// <summary>
        /// Passed to the controller on load. Its ItemType decides whether the header label reads as
        /// an assembly or a lot matrix lookup code.
        /// </summary>
        private ItemDetailContext _context;
        LMAndAssemblyItemPropertiesEditForm _form;
        /// <summary>
        /// The constructor injects these query services. Each one feeds one dropdown value list
        /// (discounts, item messages, suppliers, taxes, departments) while the grid lays out its
        /// columns.
        /// </summary>
        private IDiscountQueries _discountQueries;
        private IItemMessageQueries _itemMessageQueries;
        private ISupplierQueries _supplierQueries;
        private IItemTaxesQueries _itemTaxesQueries;
        private IDepartmentQueries _departmentQueries;
        /// <summary>
        /// Supplies the lookup code and description shown read-only above the grid.
        /// </summary>
        private ILotAndAssemblyItemDetailViewModel _itemDetails;
        /// <summary>
        /// Used only to fetch the categories of one department when a department is picked in a
        /// row.
        /// </summary>
        readonly IMiscellaneousQueries _miscQueries;
        /// <summary>
        /// Component items bound to the grid. Because this list is the DataSource, cell edits land
        /// in these objects, and the Save tool sends the same list to the controller. Null until
        /// the Load handler's fetch completes.
        /// </summary>
        List<ItemModel> itemList;
        /// <summary>
        /// Fixed choices for the BarcodeFormat dropdown. Ids run 0 to 15 in array order and become
        /// the cell value; the names are display text only. Built with GetIdAndName, so each id
        /// must be an int literal.
        /// </summary>
        public static readonly IdAndName[] Barcodes = { GetIdAndName(0, "NONE"), GetIdAndName(1, "2 of 5"), GetIdAndName(2, "Interleaved 2 of 5"),
                GetIdAndName(3, "3 of 9"), GetIdAndName(4, "Codabar"), GetIdAndName(5, "3 of 9 (extended)"), GetIdAndName(6, "Code 128A"),
                GetIdAndName(7, "Code 128B"), GetIdAndName(8, "Code 128C"), GetIdAndName(9, "UPCA"), GetIdAndName(10, "MSI Plessey"),
                GetIdAndName(11, "Code 93"), GetIdAndName(12, "Extended Code 93"), GetIdAndName(13, "EAN 13"), GetIdAndName(14, "EAN 8"),
                    GetIdAndName(15, "Postnet")};

        #endregion

        #region Constructors

        /// <summary>
        /// Only stores the injected services. No form or context exists yet, so SetContext and
        /// Initialize must follow before the form is shown.
        /// </summary>
        public LM_AssemblyItemPreviewDetailFormVeiwManager(BaseCardViewManager cardViewManager, IDiscountQueries discountQueries,
            IItemMessageQueries itemMessageQueries, ISupplierQueries supplierQueries, IItemTaxesQueries itemTaxesQueries, IDepartmentQueries departmentQueries, IMiscellaneousQueries miscQueries)
        {
            _cardViewManager = cardViewManager;
            _discountQueries = discountQueries;
            _itemMessageQueries = itemMessageQueries;
            _supplierQueries = supplierQueries;
            _itemTaxesQueries = itemTaxesQueries;
            _departmentQueries = departmentQueries;
            _miscQueries = miscQueries;
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Stores the per-form inputs and returns this so the call can be chained after
        /// construction. Nothing is loaded here. OnFormLoad is the first to read these values, so
        /// this must run before the form's Load event fires.
        /// </summary>
        public LM_AssemblyItemPreviewDetailFormVeiwManager SetContext(ItemDetailContext context, ILotAndAssemblyItemDetailViewModel itemDetails,
            LotMAndAssemblyDetailController controller)
        {
            _context = context;
            _controller = controller;
            _itemDetails = itemDetails;
            return this;
        }
        /// <summary>
        /// Load handler hooked by Initialize. Being async void, it returns to the form at the await
        /// and finishes later on the UI thread, so the form can appear with an empty grid until the
        /// component fetch completes. Setting the DataSource and calling DataBind is what raises
        /// the grid's InitializeLayout event.
        /// </summary>
        private async void OnFormLoad(object sender, EventArgs e)
        {
            itemList = await _controller.GetLMAndAssemblyItemComponent(_context);
            grdLotMatrixItem.DataSource = itemList;
            grdLotMatrixItem.DataBind();
            txtLotMatrixLookupCode.Value = _itemDetails.ItemLookupCode;
            txtLotMatrixDesc.Text = _itemDetails.Description;
            // The window title comes from one resource string for every item type; only the
            // lookup-code label differs.
            _form.Text = AppResource.CONCAT_COL_ATTR;
            // The context stores the type as a number, and the cast to ItemType picks the header
            // label. Assembly gets the assembly caption; every other type gets the lot matrix
            // caption.
            if (((Models.Enums.ItemType)_context.ItemType) == Models.Enums.ItemType.Assembly)
            {
                lblLotMatrixLookupCode.Text = AppResource.ASSEMBLY_ITEMLC;
            }
            else
            {
                lblLotMatrixLookupCode.Text = AppResource.LOTMATRIX_ITEMLC;
            }
        }
        /// <summary>
        /// Runs when the layout for the bound list is created. Each column is matched by key: known
        /// keys get a caption, a fixed VisiblePosition and sometimes a style, mask or value list,
        /// and unknown keys are hidden. Because the method is async void, the grid's event returns
        /// at the first await that does not finish at once, and the remaining columns are
        /// configured later as each query completes.
        /// </summary>
        private async void GrdLotMatrixItem_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            try
            {
                // Single band, so any child collections of the items are not shown as nested rows.
                e.Layout.ViewStyle = ViewStyle.SingleBand;

                // Allows only one column scroll region, so the user cannot split the grid view
                // horizontally.
                e.Layout.MaxColScrollRegions = 1;
                // Iterates the grid's own first band, which is the layout this event describes.
                foreach (var col in grdLotMatrixItem.DisplayLayout.Bands[0].Columns)
                {
                    switch (col.Key)
                    {
                        // Read-only columns share one look: NoEdit activation plus a Gainsboro
                        // background, so the user can tell them apart from editable cells.
                        case "ItemLookupCode":
                            col.Header.Caption = "Item Lookup Code";
                            col.CellActivation = Activation.NoEdit;
                            col.CellAppearance.BackColor = Color.Gainsboro;
                            col.Header.VisiblePosition = 0;
                            break;

                        case "Description":
                            // Setting MinWidth and MaxWidth to the same 150 pixels stops the user
                            // from resizing the Description column.
                            col.Width = 150;
                            col.MaxWidth = col.Width;
                            col.MinWidth = col.Width;
                            col.Header.VisiblePosition = 1;
                            col.Header.Caption = "Description";
                            break;

                        case "Quantity":
                            col.Header.VisiblePosition = 2;
                            col.Header.Caption = "Quantity";
                            col.CellActivation = Activation.NoEdit;
                            col.CellAppearance.BackColor = Color.Gainsboro;
                            break;

                        case "QuantityCommitted":
                            col.Header.Caption = "Quantity Committed";
                            col.Header.VisiblePosition = 3;
                            break;

                        case "Price":
                            // Currency columns take their input mask from the shared form helper.
                            // IncludeLiterals keeps the mask's literal characters in display mode,
                            // and a space prompt character leaves unfilled positions blank.
                            col.MaskInput = FormHelper.GetCurrencyMaskForCost(true);
                            col.MaskDisplayMode = MaskMode.IncludeLiterals;
                            col.PromptChar = ' ';
                            col.Header.Caption = "Price";
                            col.Header.VisiblePosition = 4;
                            break;

                        case "PriceA":
                            col.MaskInput = FormHelper.GetCurrencyMaskForCost(true);
                            col.MaskDisplayMode = MaskMode.IncludeLiterals;
                            col.PromptChar = ' ';
                            col.Header.Caption = "PriceA";
                            col.Header.VisiblePosition = 5;
                            break;

                        case "PriceB":
                            col.MaskInput = FormHelper.GetCurrencyMaskForCost(true);
                            col.MaskDisplayMode = MaskMode.IncludeLiterals;
                            col.PromptChar = ' ';
                            col.Header.Caption = "PriceB";
                            col.Header.VisiblePosition = 6;

                            break;

                        case "PriceC":
                            col.Header.Caption = "PriceC";
                            col.MaskInput = FormHelper.GetCurrencyMaskForCost(true);
                            col.MaskDisplayMode = MaskMode.IncludeLiterals;
                            col.PromptChar = ' ';
                            col.Header.VisiblePosition = 7;
                            break;

                        case "Cost":
                            col.MaskInput = FormHelper.GetCurrencyMaskForCost(true);
                            col.MaskDisplayMode = MaskMode.IncludeLiterals;
                            col.PromptChar = ' ';
                            col.Header.Caption = "Cost";
                            col.Header.VisiblePosition = 8;
                            break;

                        case "SalePrice":
                            col.Header.Caption = "Sale Price";
                            col.MaskInput = FormHelper.GetCurrencyMaskForCost(true);
                            col.MaskDisplayMode = MaskMode.IncludeLiterals;
                            col.PromptChar = ' ';
                            col.Header.VisiblePosition = 9;
                            break;

                        case "SaleStartDate":
                            col.Header.Caption = "Sale Start Date";
                            // Date style gives the cell a date picker. Closing it triggers the
                            // start/end comparison in AfterCellListCloseUp.
                            col.Style = ColumnStyle.Date;
                            col.Header.VisiblePosition = 10;
                            break;

                        case "SaleEndDate":
                            col.Header.Caption = "Sale End Date";
                            col.Style = ColumnStyle.Date;
                            col.Header.VisiblePosition = 11;
                            break;

                        case "PriceLowerBound":
                            col.Header.Caption = "Price LowerBound";
                            col.MaskInput = FormHelper.GetCurrencyMaskForCost(true);
                            col.MaskDisplayMode = MaskMode.IncludeLiterals;
                            col.PromptChar = ' ';
                            col.Header.VisiblePosition = 12;
                            break;

                        case "PriceUpperBound":
                            col.Header.Caption = "Price UpperBound";
                            col.MaskInput = FormHelper.GetCurrencyMaskForCost(true);
                            col.MaskDisplayMode = MaskMode.IncludeLiterals;
                            col.PromptChar = ' ';
                            col.Header.VisiblePosition = 13;
                            break;

                        case "ItemType":
                            col.Header.Caption = "Item Type";
                            col.Style = ColumnStyle.DropDownList;
                            // This list is built synchronously. Its display text is what
                            // BeforeEnterEditMode compares against Serialized and Standard.
                            col.ValueList = FillItemTypeValueList();
                            col.Header.VisiblePosition = 14;
                            break;

                        case "BinLocation":
                            col.Header.Caption = "Bin Location";
                            col.Header.VisiblePosition = 15;
                            break;

                        case "ExtendedDescription":
                            col.Header.Caption = "Extended Description";
                            col.Header.VisiblePosition = 16;
                            break;

                        case "DepartmentID":
                            col.Header.Caption = "Department";
                            col.Style = ColumnStyle.DropDownList;
                            // First await in the loop. From here on the handler may already have
                            // returned to the grid, and the columns after this one are configured
                            // once the department query completes.
                            col.ValueList = await FillDepartmentList();
                            col.Header.VisiblePosition = 17;
                            break;

                        case "CategoryID":
                            col.Header.Caption = "Category";
                            // No value list is set at column level. Each row's CategoryID cell
                            // gets its own list only after a department is picked, through
                            // FillCategoryList.
                            col.Style = ColumnStyle.DropDownList;
                            col.Header.VisiblePosition = 18;
                            break;

                        case "TaxID":
                            col.Header.Caption = "Tax";
                            col.Style = ColumnStyle.DropDownList;
                            col.ValueList = await FillTaxList();
                            col.Header.VisiblePosition = 19;
                            break;

                        case "ReorderPoint":
                            col.Header.Caption = "Reorder Point";
                            col.Header.VisiblePosition = 20;
                            col.Format = "d";
                            break;

                        case "RestockLevel":
                            col.Header.Caption = "Restock Level";
                            col.Header.VisiblePosition = 21;
                            break;

                        case "Supplier":
                            col.Header.Caption = "Supplier";
                            col.Style = ColumnStyle.DropDownList;
                            col.ValueList = await FillSupplierList();
                            col.Header.VisiblePosition = 22;
                            break;

                        case "CommissionAmount":
                            col.Header.Caption = "Commission Amount";

                            col.MaskInput = FormHelper.GetCurrencyMaskForCost(true);
                            col.MaskDisplayMode = MaskMode.IncludeLiterals;
                            col.PromptChar = ' ';
                            col.Header.VisiblePosition = 23;
                            break;

                        case "CommissionMaximum":
                            col.Header.Caption = "Commission Maximum";

                            col.MaskInput = FormHelper.GetCurrencyMaskForCost(true);
                            col.MaskDisplayMode = MaskMode.IncludeLiterals;
                            col.PromptChar = ' ';
                            col.Header.VisiblePosition = 24;
                            break;

                        case "CommissionMode":
                            col.Header.Caption = "Commission Mode";
                            col.Style = ColumnStyle.DropDownList;
                            col.ValueList = FillCommissionMode();
                            col.Header.VisiblePosition = 25;
                            break;

                        case "CommissionPercentProfit":
                            col.Header.Caption = "Commission % Profit";
                            col.Header.VisiblePosition = 26;
                            break;

                        case "CommissionPercentSale":
                            col.Header.Caption = "Commission % Sale";
                            col.Header.VisiblePosition = 27;
                            break;

                        case "FoodStampable":
                            col.Header.Caption = "Food Stampable";
                            col.Header.VisiblePosition = 28;
                            break;

                        case "ItemNotDiscountable":
                            col.Header.Caption = "Item Not Discountable";
                            col.Header.VisiblePosition = 29;
                            break;

                        // Notes has a caption but no VisiblePosition, so the grid decides where it
                        // appears.
                        case "Notes":
                            col.Header.Caption = "Notes";
                            break;

                        case "SerialNumberCount":
                            col.Header.Caption = "Serial Number Count";
                            col.Style = ColumnStyle.DropDownList;
                            col.ValueList = FillSerialCount();
                            col.Header.VisiblePosition = 30;

                            break;

                        case "TareWeight":
                            col.Header.Caption = "Tare Weight";
                            col.Header.VisiblePosition = 31;
                            break;

                        case "TareWeightPercent":
                            col.Header.Caption = "TareWeight Percent";
                            col.Header.VisiblePosition = 32;
                            break;

                        // The Message and QuantityDiscount lists both start with a NONE entry,
                        // without angle brackets, valued 0.
                        case "MessageID":
                            col.Style = ColumnStyle.DropDownList;
                            col.ValueList = await FillMessage();
                            col.Header.Caption = "Message";
                            col.Header.VisiblePosition = 33;
                            break;

                        case "QuantityDiscountID":
                            col.Header.Caption = "Quantity Discount";
                            col.Style = ColumnStyle.DropDownList;
                            col.ValueList = await FillQuantityDisocunt();
                            col.Header.VisiblePosition = 34;
                            break;

                        case "BarcodeFormat":
                            col.Header.Caption = "Barcode Format";
                            col.Style = ColumnStyle.DropDownList;
                            // The values are the ids 0 to 15 from the static Barcodes table.
                            col.ValueList = FillBarcodeFormat();
                            col.Header.VisiblePosition = 35;
                            break;

                        case "PictureName":
                            col.Header.Caption = "Picture Name";
                            col.Header.VisiblePosition = 36;
                            break;

                        case "LastReceived":
                            col.Header.Caption = "Last Received";
                            col.CellAppearance.BackColor = Color.Gainsboro;
                            col.CellActivation = Activation.NoEdit;
                            col.Header.VisiblePosition = 37;
                            break;

                        case "LastSold":
                            col.Header.Caption = "Last Sold";
                            col.CellAppearance.BackColor = Color.Gainsboro;
                            col.CellActivation = Activation.NoEdit;
                            // Placed last, using the band's column count, which includes hidden
                            // columns. With 45 columns in the band it gets position 44.
                            col.Header.VisiblePosition = e.Layout.Bands[0].Columns.Count - 1;
                            break;

                        case "LastUpdated":
                            col.Header.Caption = "Last Updated";
                            col.CellAppearance.BackColor = Color.Gainsboro;
                            col.CellActivation = Activation.NoEdit;
                            // Fixed position 39, so where this column sits relative to LastSold
                            // depends on how many columns the item model exposes.
                            col.Header.VisiblePosition = 39;
                            break;
                        // Any item model property not named above is hidden, so a new property
                        // needs its own case to appear in the grid.
                        default:
                            col.Hidden = true;
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Builds the ItemType dropdown: a &lt;NONE&gt; entry with the int 0, then one entry per
        /// enum name. The loop casts the counter itself to ItemType, so the entries match the
        /// members only when they are numbered 0 to n-1 without gaps; an undefined value would show
        /// as a bare number from ToString. With three members the list holds &lt;NONE&gt;, then the
        /// members for 0, 1 and 2.
        /// </summary>
        public ValueList FillItemTypeValueList()
        {
            ValueList itemTypeValueField = new ValueList();

            itemTypeValueField.ValueListItems.Add(new ValueListItem(0, "<NONE>"));

            for (int counter = 0; counter < Enum.GetNames(typeof(Models.Enums.ItemType)).Length; counter++)
            {
                itemTypeValueField.ValueListItems.Add(new ValueListItem((Models.Enums.ItemType)counter,
                    ((Models.Enums.ItemType)counter).ToString()));
            }

            return itemTypeValueField;
        }
        /// <summary>
        /// Fetches departments, projects them to ID, Code and Name, and turns them into a DataSet.
        /// The loop reads the first table's ID and Name columns by the projected property names. A
        /// leading &lt;NONE&gt; entry valued 0 stands for no department, and AfterCellListCloseUp
        /// passes that 0 on to FillCategoryList unchanged.
        /// </summary>
        public async Task<ValueList> FillDepartmentList()
        {
            ValueList DepartmentValueField = new ValueList();
            var departments = await _departmentQueries.GetDepartmentsAsync();

            var departmentsDataSet = departments.Select(d => new
            {
                ID = d.ID,
                Code = d.Code,
                Name = d.Name
            }).ToDataSet();

            DepartmentValueField.ValueListItems.Add(new ValueListItem(0, "<NONE>"));
            for (int counter = 0; counter < departmentsDataSet.Tables[0].Rows.Count; counter++)
            {
                DepartmentValueField.ValueListItems.Add(new ValueListItem(departmentsDataSet.Tables[0].Rows[counter]["ID"],
                    departmentsDataSet.Tables[0].Rows[counter]["Name"].ToString()));
            }

            return DepartmentValueField;
        }
        /// <summary>
        /// Builds the Tax dropdown from the item tax query, shown by Description and valued by ID.
        /// No &lt;NONE&gt; entry is added, so the list holds only the returned taxes and is empty
        /// when the query returns none.
        /// </summary>
        public async Task<ValueList> FillTaxList()
        {
            ValueList TaxItemValueField = new ValueList();
            var departments = await _itemTaxesQueries.GetItemTaxes();
            var taxDataSet = departments.Select(d => new
            {
                ID = d.ID,
                Code = d.Code,
                Description = d.Description
            }).ToDataSet();

            for (int counter = 0; counter < taxDataSet.Tables[0].Rows.Count; counter++)
            {
                TaxItemValueField.ValueListItems.Add(new ValueListItem(taxDataSet.Tables[0].Rows[counter]["ID"],
                    taxDataSet.Tables[0].Rows[counter]["Description"].ToString()));
            }

            return TaxItemValueField;
        }
        /// <summary>
        /// Builds the Supplier dropdown: &lt;NONE&gt; valued 0 first, then each supplier's ID shown
        /// by its SupplierName.
        /// </summary>
        public async Task<ValueList> FillSupplierList()
        {
            ValueList SupplierValueField = new ValueList();
            var supplier = await _supplierQueries.GetSuppliersAsync();
            var supplierDataSet = supplier.Select(d => new
            {
                ID = d.ID,
                Code = d.Code,
                SupplierName = d.SupplierName
            }).ToDataSet();
            SupplierValueField.ValueListItems.Add(new ValueListItem(0, "<NONE>"));
            for (int counter = 0; counter < supplierDataSet.Tables[0].Rows.Count; counter++)
            {
                SupplierValueField.ValueListItems.Add(new ValueListItem(supplierDataSet.Tables[0].Rows[counter]["ID"],
                    supplierDataSet.Tables[0].Rows[counter]["SupplierName"].ToString()));
            }

            return SupplierValueField;
        }
        /// <summary>
        /// Three enumCommissionMode members, so the cell value is the enum member and the label is
        /// its fixed English name.
        /// </summary>
        public ValueList FillCommissionMode()
        {
            ValueList CommissionValueField = new ValueList();
            CommissionValueField.ValueListItems.AddRange(new ValueListItem[] {
                                                                   new ValueListItem(enumCommissionMode.NoCommission ,"NoCommission"),
                                                                   new ValueListItem(enumCommissionMode.CommissionOnSalesRepSchedule ,"CommissionOnSalesRepSchedule"),
                                                                   new ValueListItem(enumCommissionMode.CommissionOnSchedule,"CommissionOnSchedule")                                                                });

            return CommissionValueField;
        }
        /// <summary>
        /// Serial number counts Zero to Three as enum values. The cell is editable only on
        /// serialized items, as BeforeEnterEditMode sets it.
        /// </summary>
        public ValueList FillSerialCount()
        {
            ValueList SerialCountValueField = new ValueList();
            SerialCountValueField.ValueListItems.Add(new ValueListItem(enumSerialNumberCount.Zero, "Zero"));

            SerialCountValueField.ValueListItems.Add(new ValueListItem(enumSerialNumberCount.One, "One"));
            SerialCountValueField.ValueListItems.Add(new ValueListItem(enumSerialNumberCount.Two, "Two"));

            SerialCountValueField.ValueListItems.Add(new ValueListItem(enumSerialNumberCount.Three, "Three"));

            return SerialCountValueField;
        }
        /// <summary>
        /// Copies the static Barcodes table into a new ValueList on each call, keeping table order,
        /// so the dropdown lists ids 0 to 15 in sequence.
        /// </summary>
        public ValueList FillBarcodeFormat()
        {
            ValueList BarcodeFormatValueField = new ValueList();

            foreach (var kvp in Barcodes)
            {
                BarcodeFormatValueField.ValueListItems.Add(kvp.Id, kvp.Name);
            }

            return BarcodeFormatValueField;
        }
        /// <summary>
        /// Quantity discount dropdown: NONE valued 0, then each discount's ID shown by its
        /// Description.
        /// </summary>
        public async Task<ValueList> FillQuantityDisocunt()
        {
            ValueList QuantityDisValueField = new ValueList();
            var discounts = await _discountQueries.GetDiscountsAsync();
            var discountDataSet = discounts.Select(d => new
            {
                ID = d.ID,
                Description = d.Description
            }).ToDataSet();
            QuantityDisValueField.ValueListItems.Add(new ValueListItem(0, "NONE"));
            for (int counter = 0; counter < discountDataSet.Tables[0].Rows.Count; counter++)
            {
                QuantityDisValueField.ValueListItems.Add(new ValueListItem(discountDataSet.Tables[0].Rows[counter]["ID"],
                    discountDataSet.Tables[0].Rows[counter]["Description"].ToString()));
            }

            return QuantityDisValueField;
        }
        /// <summary>
        /// Item message dropdown: NONE valued 0, then each message's ID. The display text is the
        /// Message body rather than the Title.
        /// </summary>
        public async Task<ValueList> FillMessage()
        {
            ValueList MessageValueField = new ValueList();
            var Messages = await _itemMessageQueries.GetItemMessagesAsync();
            var MessageDataSet = Messages.Select(d => new
            {
                ID = d.ID,
                Title = d.Title,
                AgeLimit = d.AgeLimit,
                Message = d.Message
            }).ToDataSet();

            MessageValueField.ValueListItems.Add(new ValueListItem(0, "NONE"));

            for (int counter = 0; counter < MessageDataSet.Tables[0].Rows.Count; counter++)
            {
                MessageValueField.ValueListItems.Add(new ValueListItem(MessageDataSet.Tables[0].Rows[counter]["ID"],
                    MessageDataSet.Tables[0].Rows[counter]["Message"].ToString()));
            }

            return MessageValueField;
        }
        /// <summary>
        /// Builds the category list for one department, with &lt;NONE&gt; valued 0 first. It is
        /// called per row when a department is picked, so different rows can hold different
        /// category lists. A DeptID of 0 from the &lt;NONE&gt; department entry goes to the query
        /// as is.
        /// </summary>
        public async System.Threading.Tasks.Task<ValueList> FillCategoryList(int DeptID)
        {
            ValueList CategoryValueField = new ValueList();
            var categories = await _miscQueries.GetIdAndNameForCategoriesofDepartmentAsync(DeptID);
            var categoryDataSet = categories.ToArray().Select(d => new
            {
                ID = d.Id,
                Name = d.Name
            }).ToDataSet();

            CategoryValueField.ValueListItems.Add(new ValueListItem(0, "<NONE>"));
            for (int counter = 0; counter < categoryDataSet.Tables[0].Rows.Count; counter++)
            {
                CategoryValueField.ValueListItems.Add(new ValueListItem(categoryDataSet.Tables[0].Rows[counter]["ID"],
                    categoryDataSet.Tables[0].Rows[counter]["Name"].ToString()));
            }

            return CategoryValueField;
        }
        /// <summary>
        /// Boxes id and unboxes it as int, which works when T is int; a byte or long, for example,
        /// throws InvalidCastException at the unboxing. The Barcodes initializer passes int
        /// literals, so GetIdAndName(6, "Code 128A") gives id 6.
        /// </summary>
        static IdAndName GetIdAndName<T>(T id, string text) where T : struct
        {
            return new IdAndName((int)(object)id, text);
        }
        /// <summary>
        /// Runs after each committed cell change and looks only at the Notes column. It changes
        /// neither the cell nor the bound item.
        /// </summary>
        private void GrdLotMatrixItem_AfterCellUpdate(object sender, CellEventArgs e)
        {
            try
            {
                if (e.Cell.Column.Key == "Notes")
                {
                    Convert.ToString(e.Cell.Value);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Runs when a dropdown or date picker in the grid closes. It branches on the active cell's
        /// column key, not on e.Cell.
        /// </summary>
        private async void GrdLotMatrixItem_AfterCellListCloseUp(object sender, CellEventArgs e)
        {
            try
            {
                if (grdLotMatrixItem.ActiveCell.Column.Key == "DepartmentID")
                {
                    // The column's list tracks the item just picked, and its DataValue is the
                    // department ID. Picking the first real department after <NONE>, for example,
                    // reads index 1 and converts that department's ID.
                    int selectedIndex = e.Cell.Column.ValueList.SelectedItemIndex;
                    int selectedDepartment = Convert.ToInt32(((ValueList)e.Cell.Column.ValueList).ValueListItems[selectedIndex].DataValue);
                    // Category is reset to 0 before the list is swapped, so the row does not keep
                    // a category from the previous department. The new list is set on this row's
                    // cell only, not on the column.
                    grdLotMatrixItem.Rows[grdLotMatrixItem.ActiveRow.Index].Cells["CategoryID"].Value = 0;
                    grdLotMatrixItem.Rows[grdLotMatrixItem.ActiveRow.Index].Cells["CategoryID"].ValueList = await FillCategoryList(selectedDepartment);
                }
                else if ((grdLotMatrixItem.ActiveCell.Column.Key == "SaleStartDate") || (grdLotMatrixItem.ActiveCell.Column.Key == "SaleEndDate"))
                {
                    // Both date cells must have text before they are compared; if either is empty,
                    // no check is made.
                    if (!string.IsNullOrEmpty(grdLotMatrixItem.Rows[grdLotMatrixItem.ActiveRow.Index].Cells["SaleStartDate"].Text) &&
                        !string.IsNullOrEmpty(grdLotMatrixItem.Rows[grdLotMatrixItem.ActiveRow.Index].Cells["SaleEndDate"].Text))
                    {

                        DateTime SaleStartDate = Convert.ToDateTime(grdLotMatrixItem.Rows[grdLotMatrixItem.ActiveRow.Index].Cells["SaleStartDate"].Text);
                        DateTime SaleEndDate = Convert.ToDateTime(grdLotMatrixItem.Rows[grdLotMatrixItem.ActiveRow.Index].Cells["SaleEndDate"].Text);

                        // Equal dates pass. Only a start later than the end, such as a start one
                        // day after the end, shows the warning, and both values stay in their
                        // cells.
                        if (SaleStartDate > SaleEndDate)
                        {
                            MessageBox.Show("Ending date must be greater than Starting date", "MELDADEX Central Manager",
                             MessageBoxButtons.OK);
                            return;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Before any cell enters edit mode, sets whether the row's SerialNumberCount cell can be
        /// edited: only when the ItemType cell's display text is Serialized. The check uses display
        /// text, so it depends on the labels from FillItemTypeValueList. A change of ItemType takes
        /// effect on SerialNumberCount the next time editing starts in that row.
        /// </summary>
        private void GrdLotMatrixItem_BeforeEnterEditMode(object sender, CancelEventArgs e)
        {
            try
            {
                if ((grdLotMatrixItem.ActiveRow.Cells["ItemType"].Text == "Serialized"))
                {
                    grdLotMatrixItem.ActiveRow.Cells["SerialNumberCount"].Activation = Activation.AllowEdit;
                }
                else if (grdLotMatrixItem.ActiveRow.Cells["ItemType"].Text == "Standard")
                {
                    grdLotMatrixItem.ActiveRow.Cells["SerialNumberCount"].Activation = Activation.NoEdit;
                }
                else
                {
                    grdLotMatrixItem.ActiveRow.Cells["SerialNumberCount"].Activation = Activation.NoEdit;
                }
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Runs before a cell value is committed. For the numeric columns it parses the proposed
        /// value as a decimal and shows a warning when parsing fails; both case groups run the same
        /// check.
        /// </summary>
        private void GrdLotMatrixItem_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            decimal Test;
            switch (e.Cell.Column.Key)
            {
                case "Quantity":
                case "QuantityCommitted":
                    {
                        // Parsing uses the current culture. Text such as 12.50 parses, while abc
                        // triggers the warning.
                        bool check = decimal.TryParse(Convert.ToString(e.NewValue), out Test);
                        if (!check)
                        {
                            MessageBox.Show("The string is not a valid", "MELDADEX Central Manager ",
                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        break;
                    }

                case "Price":
                case "PriceA":
                case "PriceB":
                case "PriceC":
                case "Cost":
                case "SalePrice":
                case "PriceLowerBound":
                case "PriceUpperBound":
                case "ReorderPoint":
                case "RestockLevel":
                case "CommissionAmount":
                case "CommissionMaximum":
                case "CommissionPercentProfit":
                case "CommissionPercentSale":
                case "TareWeight":
                case "TareWeightPercent":
                    {
                        bool check = decimal.TryParse(Convert.ToString(e.NewValue), out Test);
                        if (!check)
                        {
                            MessageBox.Show("The string is not a valid", "MELDADEX Central Manager ",
                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        break;
                    }
            }

        }
        /// <summary>
        /// Handles the grid's failure to convert cell text into the column's type. For numeric
        /// columns it tests the active cell's text with char.IsNumber on every character. Digits
        /// only leave the grid's default handling in place; any other character shows a warning,
        /// suppresses the grid's own error event, keeps the cell in edit mode and restores the
        /// earlier value. Points, signs and currency literals are not digits, so 12.50 takes the
        /// warning branch, while empty text passes because All on an empty string is true.
        /// </summary>
        private void GrdLotMatrixItem_CellDataError(object sender, CellDataErrorEventArgs e)
        {
            switch (grdLotMatrixItem.ActiveCell.Column.Key)
            {
                case "Quantity":
                case "QuantityCommitted":
                case "Price":
                case "PriceA":
                case "PriceB":
                case "PriceC":
                case "Cost":
                case "SalePrice":
                case "PriceLowerBound":
                case "PriceUpperBound":
                case "ReorderPoint":
                case "RestockLevel":
                case "CommissionAmount":
                case "CommissionMaximum":
                case "CommissionPercentProfit":
                case "CommissionPercentSale":
                case "TareWeight":
                case "TareWeightPercent":
                    {
                        string str = Convert.ToString(grdLotMatrixItem.ActiveCell.Text);
                        bool IsNumber = str.All(char.IsNumber);
                        if (!IsNumber)
                        {
                            MessageBox.Show("The string is not a valid " + grdLotMatrixItem.ActiveCell.Column.Header.Caption, "MELDADEX Central Manager",
                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            e.RaiseErrorEvent = false;
                            e.StayInEditMode = true;
                            e.RestoreOriginalValue = true;
                        }
                        break;
                    }

            }
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Handles toolbar clicks by tool key; keys other than SAVE1 and CLOSE are ignored here.
        /// </summary>
        private async void ToolBar_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "SAVE1":
                    {
                        // Sends the bound item list, including any grid edits, to the controller.
                        // A null result means the save succeeded.
                        string errorMessage = await _controller.TrySave_Item_OrGetErrorMessageAsync(itemList);
                        if (errorMessage != null)
                        {
                            // On failure, the save buttons are refreshed through the shared change
                            // tracking before the error is shown, and the form stays open so the
                            // rows can be corrected.
                            _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                            MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            _form.Close();
                        }
                        break;
                    }

                case "CLOSE":
                    {
                        _form.Close();
                        break;
                    }
            }
        }
        #endregion


        /// <summary>
        /// Builds the form's controls in code and wires every handler. The form Load handler is
        /// attached here, so Initialize must run before the form is shown. Base initialization runs
        /// first because the toolbar configured below belongs to the card view manager.
        /// </summary>
        public void Initialize(LMAndAssemblyItemPropertiesEditForm form, IContainer container)
        {
            _form = form;
            //Base intialization
            _cardViewManager.Initialize(form, container);
            // Two separate Appearance objects carry the application menu image, one for the
            // content area and one for the header.
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            txtLotMatrixDesc = new UltraTextEditor();
            txtLotMatrixLookupCode = new UltraTextEditor();
            lblLotMatrixLookupCode = new Infragistics.Win.Misc.UltraLabel();
            lblLotMatrixDesc = new Infragistics.Win.Misc.UltraLabel();
            lblProperties = new Infragistics.Win.Misc.UltraLabel();
            grdLotMatrixItem = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtLotMatrixDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtLotMatrixLookupCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grdLotMatrixItem)).BeginInit();
            // SuspendLayout and the BeginInit calls defer layout and initialization until every
            // property is set. They pair with the EndInit and ResumeLayout calls at the end.
            _form.SuspendLayout();
            _cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            appearance34.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance34;
            appearance35.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance35;
            _cardViewManager.ToolBar.Ribbon.Visible = true;
            // The ribbon is locked: no customizing, no docking at the bottom, left or right, no
            // floating and no hiding.
            _cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            // Refresh, SAVE2 and SAVE3 are hidden, leaving SAVE1 as the save tool that
            // ToolBar_ToolClick handles.
            _cardViewManager.ToolBar.Tools["Refresh"].SharedPropsInternal.Visible = false;
            _cardViewManager.ToolBar.Tools["SAVE3"].SharedPropsInternal.Visible = false;
            _cardViewManager.ToolBar.Tools["SAVE2"].SharedPropsInternal.Visible = false;
            // All toolbar clicks are routed to ToolBar_ToolClick.
            _cardViewManager.ToolBar.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(ToolBar_ToolClick);

            // 
            // txtLotMatrixDesc
            // 
            this.txtLotMatrixDesc.Location = new System.Drawing.Point(322, 177);
            this.txtLotMatrixDesc.Name = "txtLotMatrixDesc";
            // Both header text boxes are read-only; OnFormLoad fills them from the view model.
            this.txtLotMatrixDesc.ReadOnly = true;
            this.txtLotMatrixDesc.Size = new System.Drawing.Size(591, 21);
            this.txtLotMatrixDesc.TabIndex = 1;
            // 
            // txtLotMatrixLookupCode
            // 
            this.txtLotMatrixLookupCode.Location = new System.Drawing.Point(15, 176);
            this.txtLotMatrixLookupCode.Name = "txtLotMatrixLookupCode";
            this.txtLotMatrixLookupCode.ReadOnly = true;
            this.txtLotMatrixLookupCode.Size = new System.Drawing.Size(301, 21);
            this.txtLotMatrixLookupCode.TabIndex = 0;
            // 
            // lblLotMatrixLookupCode
            // 
            this.lblLotMatrixLookupCode.Location = new System.Drawing.Point(15, 156);
            this.lblLotMatrixLookupCode.Name = "lblLotMatrixLookupCode";
            this.lblLotMatrixLookupCode.Size = new System.Drawing.Size(160, 23);
            this.lblLotMatrixLookupCode.TabIndex = 14;
            // Initial caption only. OnFormLoad replaces it with the assembly or lot matrix caption
            // from resources.
            this.lblLotMatrixLookupCode.Text = "Lot Matrix LookUp Code";
            // 
            // lblLotMatrixDesc
            // 
            this.lblLotMatrixDesc.Location = new System.Drawing.Point(322, 156);
            this.lblLotMatrixDesc.Name = "lblLotMatrixDesc";
            this.lblLotMatrixDesc.Size = new System.Drawing.Size(82, 23);
            this.lblLotMatrixDesc.TabIndex = 15;
            this.lblLotMatrixDesc.Text = "Description";
            // 
            // lblProperties
            // 
            this.lblProperties.Location = new System.Drawing.Point(15, 203);
            this.lblProperties.Name = "lblProperties";
            this.lblProperties.Size = new System.Drawing.Size(161, 23);
            this.lblProperties.TabIndex = 18;
            this.lblProperties.Text = "Properties";
            // 
            // grdLotMatrixItem
            // 
            this.grdLotMatrixItem.Location = new System.Drawing.Point(15, 226);
            this.grdLotMatrixItem.Name = "grdLotMatrixItem";
            this.grdLotMatrixItem.Size = new System.Drawing.Size(950, 250);
            this.grdLotMatrixItem.TabIndex = 2;
            // The grid handlers are hooked before any data is bound, so InitializeLayout runs when
            // OnFormLoad sets the DataSource.
            this.grdLotMatrixItem.InitializeLayout += new InitializeLayoutEventHandler(GrdLotMatrixItem_InitializeLayout);
            this.grdLotMatrixItem.AfterCellUpdate += new CellEventHandler(GrdLotMatrixItem_AfterCellUpdate);
            this.grdLotMatrixItem.AfterCellListCloseUp += new CellEventHandler(GrdLotMatrixItem_AfterCellListCloseUp);
            this.grdLotMatrixItem.BeforeEnterEditMode += new CancelEventHandler(GrdLotMatrixItem_BeforeEnterEditMode);
            this.grdLotMatrixItem.BeforeCellUpdate += new BeforeCellUpdateEventHandler(GrdLotMatrixItem_BeforeCellUpdate);
            this.grdLotMatrixItem.CellDataError += new CellDataErrorEventHandler(GrdLotMatrixItem_CellDataError);
            // lmAndAssemblyItemPropertiesEditForm
            // 
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            _form.ClientSize = new System.Drawing.Size(1000, 500);
            _form.Controls.Add(this.grdLotMatrixItem);
            _form.Controls.Add(this.lblProperties);
            _form.Controls.Add(this.txtLotMatrixDesc);
            _form.Controls.Add(this.txtLotMatrixLookupCode);
            _form.Controls.Add(this.lblLotMatrixLookupCode);
            _form.Controls.Add(this.lblLotMatrixDesc);
            _form.Icon = Resources.ItemsIcon;
            _form.Name = "frmLotMatrixItemPreiview";
            // Load fetches and binds the components using the values from SetContext.
            _form.Load += OnFormLoad;
            // Each SetChildIndex with 0 moves that control to the front. Given this order, the
            // grid ends frontmost and lblLotMatrixDesc furthest back among these six.
            _form.Controls.SetChildIndex(this.lblLotMatrixDesc, 0);
            _form.Controls.SetChildIndex(this.lblLotMatrixLookupCode, 0);
            _form.Controls.SetChildIndex(this.txtLotMatrixLookupCode, 0);
            _form.Controls.SetChildIndex(this.txtLotMatrixDesc, 0);
            _form.Controls.SetChildIndex(this.lblProperties, 0);
            _form.Controls.SetChildIndex(this.grdLotMatrixItem, 0);
            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtLotMatrixDesc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtLotMatrixLookupCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(grdLotMatrixItem)).EndInit();
            // ResumeLayout(false) skips an immediate layout, and PerformLayout then lays
            // everything out once with all properties set.
            _form.ResumeLayout(false);
            _form.PerformLayout();
        }

        /// <summary>
        /// Control fields created by Initialize rather than by a designer file. They are null until
        /// Initialize runs, and every handler above reaches them.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLotMatrixDesc;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLotMatrixLookupCode;
        private Infragistics.Win.Misc.UltraLabel lblLotMatrixLookupCode;
        private Infragistics.Win.Misc.UltraLabel lblLotMatrixDesc;
        private Infragistics.Win.Misc.UltraLabel lblProperties;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdLotMatrixItem;
    }
}
