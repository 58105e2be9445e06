/*
 * Binds the matrix item detail form's editors, combos and grids to IMatrixItemDetailViewModel
 * through explicit interface members, so the controller reads trimmed text and combo selections
 * and pushes lookup lists back in. Most lookup setters put a NONE entry with id 0 in front of the
 * list and select it. SetStoreTax merges the item's per-store tax rows with the controller's full
 * store list. When a store has no rows, or its rows disagree on TaxID, it binds a rebuilt table
 * that marks disagreement with -1. The component grid helpers paint rows red when a lookup code or
 * a dimension combination appears again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Extensions;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.UserControls;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.WinUI.Shared.Extensions;
using MELDADEX.APP.Resources;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Timer = System.Windows.Forms.Timer;
using Appearance = Infragistics.Win.Appearance;
using AutoCompleteMode = Infragistics.Win.AutoCompleteMode;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class MatrixItemDetailFormViewManager : IViewManager<MatrixItemDetailForm>, IMatrixItemDetailViewModel
    {
        private const string _Source = "MATRIX";
        const string _CopyContextMenuItem = "Copy";
        const string _PasteAllContextMenuItem = "Paste to All rows";
        private readonly BaseCardViewManager _cardViewManager;
        private readonly MatrixItemDetailController _controller;
        private readonly ChooseColumnsDetailController _Column_controller;
        private ItemDetailContext _context;
        private MatrixExtension extn;
        private string strOldAttribute = "";
        private string _copiedDescription = "";
        private string _selectedDescription = "";
        /// <summary>
        /// getDimensionCount reads indexes 0, 1 and 2, so this array must hold at least three
        /// entries before DimensionsCount is read.
        /// </summary>
        private IDimensionData[] _dimensions;
        private DataTable _dtQuantityView;
        private enumQuantityView _DisplayQtyView;
        private bool _PromptForSavetoViewQty;
        /// <summary>
        /// Holds the value last written to DimensionsCount; the getter of that property computes
        /// its result from _dimensions and does not read this field.
        /// </summary>
        int DCount;

        private UltraTabSharedControlsPage _ultraTabSharedControlsPage1;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel15;
        private UltraTextEditor _txtNotes;
        private UltraComboEditor _txtDesc3;
        private UltraComboEditor _txtSubDesc2;
        private UltraComboEditor _txtSubDesc1;
        private UltraTextEditor _txtDescription;
        private UltraComboEditor _cmbSupplier;
        private UltraComboEditor _cmbCategory;
        private UltraComboEditor _cmbDepartment;
        private UltraTextEditor _txtLookupCode;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel14;
        private Infragistics.Win.Misc.UltraLabel _lblSubDescription3;
        private Infragistics.Win.Misc.UltraLabel _lblSubDescription2;
        private Infragistics.Win.Misc.UltraLabel _lblSubDescription1;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel10;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel22;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel21;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel20;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel19;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel18;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel17;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel16;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel9;
        private UltraTabPageControl _ultraTabPageControl2;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel8;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel6;
        private Infragistics.Win.Misc.UltraButton _btnFilter;
        private Infragistics.Win.Misc.UltraButton _btnRemove;
        private Infragistics.Win.Misc.UltraButton _btnAddItems;
        private Infragistics.Win.Misc.UltraButton _btnChooseColms;
        private Infragistics.Win.Misc.UltraButton _btnCreateComp;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel7;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel1;
        private UltraTabPageControl _ultraTabPageControl3;
        private UltraTabPageControl _ultraTabPageControl4;
        private UltraGrid _grdQuantity;
        private UltraGrid _listStoreTaxGrid;
        private UltraComboEditor _cmbQty3;
        private UltraComboEditor _cmbQty2;
        private UltraComboEditor _cmbQty1;
        private UltraComboEditor _cmbDisplayQty;
        private UltraComboEditor _cmbDisplayStore;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel24;
        private Infragistics.Win.Misc.UltraLabel lblStore;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel23;

        private System.Windows.Forms.ImageList _imageList1;
        private UltraComboEditor _cmbBarcode;
        private UltraNumericEditor _txtCost;
        private UltraNumericEditor _txtPrice;
        private UltraComboEditor _cmbItemTax;
        private DimensionControl _ctlDimension1;
        private DimensionControl _ctlDimension2;
        private DimensionControl _ctlDimension3;
        private Infragistics.Win.Misc.UltraButton _btnCreatComponent;
        protected Infragistics.Win.UltraWinTabControl.UltraTabControl _tabMatrix;
        protected Infragistics.Win.UltraWinTabControl.UltraTabPageControl _ultraTabPageControl1;
        private System.Windows.Forms.Panel _panel2;
        private System.Windows.Forms.Panel _panel1;
        private System.Windows.Forms.SplitContainer _splitContainer1;
        private Infragistics.Win.UltraWinGrid.UltraGrid _grdCompItem;
        private System.Windows.Forms.ContextMenuStrip _cmItemComponent;
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel3;
        private Panel _pnlStoreTaxGrid;
        private MatrixItemDetailForm _form;

        /// <summary>
        /// Stores the collaborators and creates the MatrixExtension; no form control is touched
        /// here, so the control fields must be set before any view model member is used.
        /// </summary>
        public MatrixItemDetailFormViewManager(BaseCardViewManager cardViewManager,
           MatrixItemDetailController controller, ChooseColumnsDetailController Column_controller)
        {
            _Column_controller = Column_controller;
            _cardViewManager = cardViewManager;
            _controller = controller;
            extn = new MatrixExtension();
        }
        /// <summary>
        /// Text members trim on read but write the value unchanged, so a code typed as " AB1 " is
        /// read back as "AB1".
        /// </summary>
        string IMatrixItemDetailViewModel.ItemLookupCode
        {
            get { return _txtLookupCode.Text.Trim(); }
            set { _txtLookupCode.Text = value; }
        }
        string IMatrixItemDetailViewModel.SubDescription1
        {
            get { return _txtSubDesc1.Text.Trim(); }
            set { _txtSubDesc1.Text = value; }
        }
        string IMatrixItemDetailViewModel.SubDescription2
        {
            get { return _txtSubDesc2.Text.Trim(); }
            set { _txtSubDesc2.Text = value; }
        }
        string IMatrixItemDetailViewModel.SubDescription3
        {
            get { return _txtDesc3.Text.Trim(); }
            set { _txtDesc3.Text = value; }
        }
        string IMatrixItemDetailViewModel.Description
        {
            get { return _txtDescription.Text.Trim(); }
            set { _txtDescription.Text = value; }
        }
        string IMatrixItemDetailViewModel.Notes
        {
            get { return _txtNotes.Text.Trim(); }
            set { _txtNotes.Text = value; }
        }
        decimal IMatrixItemDetailViewModel.Price
        {
            // Convert.ToDecimal(object) returns 0 for a null editor value, so an empty price reads
            // as 0 rather than throwing.
            get { return Convert.ToDecimal(_txtPrice.Value); }
            set { _txtPrice.Value = value; }
        }
        decimal IMatrixItemDetailViewModel.Cost
        {
            get { return Convert.ToDecimal(_txtCost.Value); }
            set { _txtCost.Value = value; }
        }
        int IMatrixItemDetailViewModel.TaxID
        {
            get { return _cmbItemTax.GetValue<int>(); }
            set { _cmbItemTax.SetValue(value); }
        }
        /// <summary>
        /// Taxes, Departments, Categories, Barcodes and Suppliers share one pattern: the list is
        /// prefixed with a NONE entry of id 0 and selection resets to it.
        /// </summary>
        IdAndName[] IMatrixItemDetailViewModel.Taxes
        {
            get { return (IdAndName[])_cmbItemTax.DataSource; }
            set
            {
                // Concat throws ArgumentNullException on a null list, and because SelectedIndex is
                // reset to 0 on every assignment, set the list before the matching ID property or
                // the chosen ID is lost.
                _cmbItemTax.DataSource = (new[] { new IdAndName(0, "NONE") })
                                        .Concat(value)
                                        .ToArray();

                _cmbItemTax.SelectedIndex = 0;
            }
        }
        int IMatrixItemDetailViewModel.DepartmentID
        {
            get { return _cmbDepartment.GetValue<int>(); }
            set { _cmbDepartment.SetValue(value); }
        }
        IdAndName[] IMatrixItemDetailViewModel.Departments
        {
            get { return (IdAndName[])_cmbDepartment.DataSource; }
            set
            {
                _cmbDepartment.DataSource = (new[] { new IdAndName(0, "NONE") })
                                                .Concat(value)
                                                .ToArray();
                _cmbDepartment.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Unlike the other lookups, stores get no NONE entry, so index 0 selects the first real
        /// store.
        /// </summary>
        IdAndName[] IMatrixItemDetailViewModel.Stores
        {
            get { return (IdAndName[])_cmbDisplayStore.DataSource; }
            set
            {
                _cmbDisplayStore.DataSource = value;
                _cmbDisplayStore.DisplayMember = "Name";
                _cmbDisplayStore.Refresh();
                _cmbDisplayStore.RefreshList();
                _cmbDisplayStore.SelectedIndex = 0;
            }
        }
        DataSet IMatrixItemDetailViewModel.GetStoreTax
        {
            // After SetStoreTax this is either the caller's itemTaxes set or the rebuilt
            // one-row-per-store set, depending on whether every store matched cleanly.
            get { return (DataSet)_listStoreTaxGrid.DataSource; }
        }
        int IMatrixItemDetailViewModel.CategoryID
        {
            get { return _cmbCategory.GetValue<int>(); }
            set { _cmbCategory.SetValue(value); }
        }
        IdAndName[] IMatrixItemDetailViewModel.Categories
        {
            get { return (IdAndName[])_cmbCategory.DataSource; }
            set
            {
                _cmbCategory.DataSource = (new[] { new IdAndName(0, "NONE") })
                                                .Concat(value)
                                                .ToArray();
                _cmbCategory.SelectedIndex = 0;
            }
        }
        int IMatrixItemDetailViewModel.BarcodeID
        {
            get { return _cmbBarcode.GetValue<int>(); }
            set { _cmbBarcode.SetValue(value); }
        }
        IdAndName[] IMatrixItemDetailViewModel.Barcodes
        {
            get { return (IdAndName[])_cmbBarcode.DataSource; }
            set
            {
                _cmbBarcode.DataSource = (new[] { new IdAndName(0, "NONE") })
                                                .Concat(value)
                                                .ToArray();
                _cmbBarcode.SelectedIndex = 0;

            }
        }
        int IMatrixItemDetailViewModel.SupplierID
        {
            get { return _cmbSupplier.GetValue<int>(); }
            set { _cmbSupplier.SetValue(value); }
        }
        IdAndName[] IMatrixItemDetailViewModel.Suppliers
        {
            get { return (IdAndName[])_cmbSupplier.DataSource; }
            set
            {
                _cmbSupplier.DataSource = (new[] { new IdAndName(0, "NONE") })
                                                .Concat(value)
                                                .ToArray();
                _cmbSupplier.SelectedIndex = 0;
            }
        }
        int IMatrixItemDetailViewModel.DimensionsCount
        {
            get { return getDimensionCount(); }
            // Writes only DCount; a following read still returns the count derived from the
            // dimension texts.
            set { DCount = value; }
        }
        /// <summary>
        /// Counts the dimensions filled from the first one onward with no gap. For example,
        /// "Size","Color","" gives 2, while "","Color","" and "Size","","Width" match none of the
        /// three tests and give 0.
        /// </summary>
        private int getDimensionCount()
        {
            int cnt = 0;
            if (_dimensions[0].DimensionText != "" && _dimensions[1].DimensionText == "" && _dimensions[2].DimensionText == "")
            {
                cnt = 1;
            }

            if (_dimensions[0].DimensionText != "" && _dimensions[1].DimensionText != "" && _dimensions[2].DimensionText == "")
            {
                cnt = 2;
            }
            if (_dimensions[0].DimensionText != "" && _dimensions[1].DimensionText != "" && _dimensions[2].DimensionText != "")
            {
                cnt = 3;
            }
            return cnt;
        }
        DataSet IMatrixItemDetailViewModel.DimComponent
        {
            get { return (DataSet)_grdCompItem.DataSource; }
            set
            {
                // Setting the source rebinds the component grid; the refresh and
                // SetDesign_grdCompItem must follow so column layout is applied to the new bands.
                _grdCompItem.DataSource = value;
                _grdCompItem.Refresh();
                SetDesign_grdCompItem();
            }
        }
        /// <summary>
        /// Loads all stores from the controller and builds one tax row per store in store-list
        /// order. IsOk stays true only when each store has rows and all of a store's rows share one
        /// TaxID; then the grid is bound to itemTaxes itself. Otherwise it is bound to the rebuilt
        /// table, where missing stores get TaxID 0 and disagreeing stores get -1.
        /// </summary>
        async Task IMatrixItemDetailViewModel.SetStoreTax(DataSet itemTaxes, IdAndName[] allItemTaxes)
        {
            bool IsOk = true;
            DataSet dsStoreTax = new DataSet();
            IdAndName[] stores = await _controller.GetStoreList();
            // Copy keeps the schema, so NewRow below yields rows with the StoreID, StoreName,
            // TaxID and ID columns that getDataRowForNewStore fills.
            var dtStoreTax = itemTaxes.Tables[0].Copy();
            // With no tax rows at all, every store gets a default row and the rebuilt set is used.
            if (dtStoreTax.Rows.Count == 0)
            {
                IsOk = false;
                foreach (IdAndName store in stores)
                {
                    dtStoreTax.Rows.Add(getDataRowForNewStore(dtStoreTax.NewRow(), store));
                }
            }
            else
            {
                // Rows are cleared but the columns remain, so the table is refilled in the order
                // of the store list rather than the order of itemTaxes.
                dtStoreTax.Rows.Clear();
                foreach (IdAndName store in stores)
                {
                    // Single quotes are doubled for DataTable.Select, so a store named North's
                    // builds StoreName='North''s'.
                    string exp = String.Format("StoreName='{0}'", store.Name.Replace("'", "''"));
                    if (itemTaxes.Tables[0].Select(exp).Length != 0)
                    {
                        DataRow dtRow = dtStoreTax.NewRow();
                        // More than one row for a store means several component rows; they are
                        // sorted by TaxID and compared against the first.
                        if (itemTaxes.Tables[0].Select(exp).Length > 1)
                        {
                            // Set to true as soon as any row's TaxID differs from the first row's;
                            // for TaxIDs 3, 3, 5 it becomes true at 5.
                            bool IDMatches = false;
                            DataRow[] filteredRows = itemTaxes.Tables[0].Select(exp, "TaxID",
                                           DataViewRowState.CurrentRows);
                            var firstRow = Convert.ToString(filteredRows[0]["TaxID"]);
                            foreach (DataRow filteredRow in filteredRows)
                            {
                                if (firstRow != Convert.ToString(filteredRow["TaxID"]))
                                {
                                    IDMatches = true;
                                    break;
                                }
                            }
                            // The row starts as a copy of the lowest-TaxID row, so StoreID and
                            // StoreName come from the data even when TaxID is then overridden.
                            dtRow.ItemArray = filteredRows[0].ItemArray;
                            if (IDMatches)
                            {
                                IsOk = false;
                                // -1 is the marker that the value list below shows as "varies by
                                // component item".
                                dtRow["TaxID"] = "-1";
                                dtRow.ItemArray[1] = -1;
                            }
                        }
                        else
                        {
                            dtRow.ItemArray = itemTaxes.Tables[0].Select(exp)[0].ItemArray;
                        }

                        dtStoreTax.Rows.Add(dtRow);
                    }
                    else
                    {
                        // A store without any tax row gets a default row with TaxID 0 and forces
                        // the rebuilt set to be bound.
                        IsOk = false;
                        dtStoreTax.Rows.Add(getDataRowForNewStore(dtStoreTax.NewRow(), store));
                    }
                }
            }

            dsStoreTax.Tables.Add(dtStoreTax);
            if (IsOk)
            {
                _listStoreTaxGrid.DataSource = itemTaxes;
            }
            else
            {
                _listStoreTaxGrid.DataSource = dsStoreTax;
            }
            _listStoreTaxGrid.Refresh();
            // Light grey used as the read-only background for the StoreName column.
            var background = Color.FromArgb(239, 239, 239);
            foreach (UltraGridColumn col in _listStoreTaxGrid.DisplayLayout.Bands[0].Columns)
            {
                // Every column is first made non-editable and the ID columns hidden; only TaxID is
                // reopened for editing just below.
                InitializeCommonStoreTabFields(col, background);

                if (col.Key == "TaxID")
                {
                    col.Header.Caption = AppResource.MERCH_SALES_TAXES;
                    col.CellActivation = Activation.AllowEdit;
                    col.Style = ColumnStyle.DropDownList;

                    // The value list is created only once per grid layout; on later calls it is
                    // refilled and bound to the current column.
                    if (!_listStoreTaxGrid.DisplayLayout.ValueLists.Exists("SalesTaxes"))
                    {
                        _listStoreTaxGrid.DisplayLayout.ValueLists.Add("SalesTaxes");
                    }
                    {
                        var valueList = _listStoreTaxGrid.DisplayLayout.ValueLists["SalesTaxes"];
                        valueList.ValueListItems.Clear();
                        // The -1 entry exists only when the rebuilt set is bound, which is also
                        // the only case where rows carry -1.
                        if (!IsOk)
                        {
                            valueList.ValueListItems.Add(-1, "varies by component item");
                        }
                        // Id 0 matches the "0" TaxID written into default rows, so those cells
                        // display "<not assigned>".
                        valueList.ValueListItems.Add(0, "<not assigned>");
                        foreach (var tax in allItemTaxes)
                        {
                            valueList.ValueListItems.Add(tax.Id, tax.Name);
                        }
                        col.ValueList = valueList;
                    }
                }
            }
            // Rows whose TaxID reads as "-1" are set to the integer -1 so the cell value equals
            // the -1 key of the value list.
            foreach (var row in _listStoreTaxGrid.Rows)
            {
                if (Convert.ToString(row.Cells["TaxID"].Value) == "-1")
                {
                    row.Cells["TaxID"].Value = -1;
                }
            }
            // Runs after binding and value-list setup because it works on the grid rows that the
            // new data source created.
            EnableDisableStoreGridRows(_listStoreTaxGrid);
        }
        /// <summary>
        /// Fills an unattached row with the store's id and name and zero for TaxID and the item
        /// ids; the "0" strings are converted to each column's type by the DataRow. The caller must
        /// add the returned row to the table.
        /// </summary>
        private DataRow getDataRowForNewStore(DataRow dr, IdAndName store)
        {
            dr["StoreID"] = store.Id;
            dr["StoreName"] = store.Name;
            dr["TaxID"] = "0";
            dr["ItemDynamicID"] = "0";
            dr["ItemID"] = "0";
            return dr;
        }

        /// <summary>
        /// Only the three matrix sub-description styles are handled; other styles are ignored. A
        /// null or empty caption leaves the label's existing text, and a later entry of the same
        /// style overwrites an earlier one.
        /// </summary>
        void IMatrixItemDetailViewModel.SetCaptions(IEnumerable<CustomCaptionModel> captions)
        {
            foreach (var caps in captions)
            {
                string Caption = caps.Caption;
                if (String.IsNullOrEmpty(Caption) == false)
                {
                    switch (caps.Style)
                    {
                        case CustomCaptionStyle.MatrixSubDescription1:
                            _lblSubDescription1.Text = Caption;
                            break;
                        case CustomCaptionStyle.MatrixSubDescription2:
                            _lblSubDescription2.Text = Caption;
                            break;
                        case CustomCaptionStyle.MatrixSubDescription3:
                            _lblSubDescription3.Text = Caption;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// If previously defined sub descriptions can be shown, get the description list and
        /// assign data source to SubDescriptions on first, second and third levels. Highlight
        /// that the fields have dropdown buttons.
        /// 
        /// Otherwise set the dropdown button to display style 'OnMouseEnter'
        /// </summary>
        async Task IMatrixItemDetailViewModel.PrepareSubDescriptionsAsync(bool canShowPreiouslyDefinedSubDescriptions)
        {
            if (canShowPreiouslyDefinedSubDescriptions)
            {
                _txtSubDesc1.DropDownButtonDisplayStyle = ButtonDisplayStyle.Always;
                _txtSubDesc2.DropDownButtonDisplayStyle = ButtonDisplayStyle.Always;
                _txtDesc3.DropDownButtonDisplayStyle = ButtonDisplayStyle.Always;

                _txtSubDesc1.AutoCompleteMode = AutoCompleteMode.Suggest;
                _txtSubDesc2.AutoCompleteMode = AutoCompleteMode.Suggest;
                _txtDesc3.AutoCompleteMode = AutoCompleteMode.Suggest;

                // The lists are indexed 1 to 3 below, one per sub-description level, so the loaded
                // collection must provide those three indexes.
                var descriptions = await _controller.LoadSubDescriptionsAsync();


                // Sources are reset before assignment so a null result from the controller leaves
                // empty lists rather than stale ones.
                _txtSubDesc1.ResetDataSource();
                _txtSubDesc2.ResetDataSource();
                _txtDesc3.ResetDataSource();

                if (descriptions != null)
                {
                    _txtSubDesc1.DataSource = descriptions[1];
                    _txtSubDesc2.DataSource = descriptions[2];
                    _txtDesc3.DataSource = descriptions[3];
                }
            }
            else
            {
                _txtSubDesc1.DropDownButtonDisplayStyle = ButtonDisplayStyle.OnMouseEnter;
                _txtSubDesc2.DropDownButtonDisplayStyle = ButtonDisplayStyle.OnMouseEnter;
                _txtDesc3.DropDownButtonDisplayStyle = ButtonDisplayStyle.OnMouseEnter;

                _txtSubDesc1.AutoCompleteMode = AutoCompleteMode.None;
                _txtSubDesc2.AutoCompleteMode = AutoCompleteMode.None;
                _txtDesc3.AutoCompleteMode = AutoCompleteMode.None;
            }
        }

        /// <summary>
        /// Walks the component rows in grid order. The first row whose lookup code is in
        /// distinctComponents keeps the default colour and records the code; later rows with a
        /// recorded code and rows whose code is not in distinctComponents turn red. For distinct
        /// {A,B} and rows A, A, C, B the colours are default, red, red, default.
        /// </summary>
        void IMatrixItemDetailViewModel.HighlightDuplicateComponents(IEnumerable<string> distinctComponents)
        {
            // A fresh Appearance supplies the default BackColor used to clear any earlier red
            // highlight.
            Appearance ap = new Appearance();
            var duplicateComponents = new List<string>();
            foreach (var row in _grdCompItem.Rows)
            {
                if (!duplicateComponents.Any(u => u == Convert.ToString(row.Cells["ItemLookupCode"].Value)))
                {
                    if (distinctComponents.Any(comp => comp == Convert.ToString(row.Cells["ItemLookupCode"].Value)))
                    {
                        row.Appearance.BackColor = ap.BackColor;
                        duplicateComponents.Add(Convert.ToString(row.Cells["ItemLookupCode"].Value));
                    }
                    else
                    {
                        row.Appearance.BackColor =  Color.Red;
                    }
                }
                else 
                {
                    row.Appearance.BackColor = Color.Red;
                }
            }
        }
        /// <summary>
        /// Resets every row's colour, then keys each row by Dimension1-Dimension2-Dimension3 with
        /// "(none)" removed. The first row with a key stays plain and later rows with the same key
        /// turn red. Removing "(none)" makes "Red","(none)","" and "Red","","" both give "Red--",
        /// so they count as duplicates.
        /// </summary>
        void IMatrixItemDetailViewModel.HighlightDuplicateDimensionOfComponents()
        {
            Appearance ap = new Appearance();
            var duplicateDimensions = new List<string>();
            foreach (var row in _grdCompItem.Rows)
            {
                row.Appearance.BackColor = ap.BackColor;
                string dim = string.Format("{0}-{1}-{2}", Convert.ToString(row.Cells["Dimension1"].Value), 
                    Convert.ToString(row.Cells["Dimension2"].Value),Convert.ToString(row.Cells["Dimension3"].Value)).Replace("(none)","");

                if (duplicateDimensions.Contains(dim))
                {
                    row.Appearance.BackColor = System.Drawing.Color.Red;
                }
                else
                {
                    duplicateDimensions.Add(dim); 
                }
            }
        }
        /// <summary>
        /// Shared by every store tax column: all cells become non-editable, the three ID columns
        /// are hidden, and StoreName gets a caption and the read-only colour. Any column not listed
        /// keeps its default header.
        /// </summary>
        private void InitializeCommonStoreTabFields(UltraGridColumn col, Color readOnlyColor)
        {
            col.CellActivation = Activation.NoEdit;
            switch (col.Key)
            {
                case "ItemDynamicID":
                case "ItemID":
                case "StoreID":
                    col.Hidden = true;
                    break;

                case "StoreName":
                    col.Header.Caption = AppResource.MNU_STORE;
                    col.CellAppearance.BackColor = readOnlyColor;
                    break;
            }
        }
        /// <summary>
        /// Rows of stores in the card's selected store groups stay editable and all others are
        /// disabled. The disabled rows are then moved to the bottom.
        /// </summary>
        private void EnableDisableStoreGridRows(UltraGrid grid)
        {
            foreach (var row in grid.Rows)
            {
                if (Convert.ToInt32(row.Cells["StoreID"].Value).IsAssociatedStoreInSelectedStoreGroups(_cardViewManager.StoreGroups))
                {
                    row.Activation = Activation.AllowEdit;
                }
                else
                {
                    row.Activation = Activation.Disabled;
                }
            }

            // The disabled rows are collected into an array first so that moving rows does not
            // change the sequence being looped over.
            var list = grid.Rows.Where(rw => rw.Activation == Activation.Disabled).ToArray();
            for (int i = 0; i < list.Length; i++)
            {
                // Each disabled row is moved to the last position in turn, so disabled rows X then
                // Y end as …, X, Y and keep their relative order.
                grid.Rows.Move(list[i], grid.Rows.Count - 1);
            }

        }
    }
}
