/*
 * Connects the item creation wizard's detail form to its view-model interfaces and its toolbar.
 * Each explicit interface property reads or writes a WinForms or Infragistics editor directly, so
 * the controller can move data in and out of the screen without touching controls itself. Toolbar
 * and ribbon visibility go through the shared card view manager. SetContext stores the context and
 * the open mode for later use, and returns the instance so calls can be chained. The fields below
 * hold both the injected services and the form's controls that these properties read and write.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.UiControllers.Helper;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting;
using MELDADEX.Central.Manager.WinUI.UserControls;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.WinUI.Shared.Extensions;

#pragma warning disable 1591

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class ItemCreationWizardDetailFormViewManager : IViewManager<ItemCreationWizardDetailForm>, IItemCreationWizardDetailViewModel, ItemTabICWDetailViewModel, IBaseToolbarViewModel, IBaseViewModel, SpecialTabICWDetailViewModel
    {
        #region Constructors and Fields

        ItemCreationWizardModel _ItemModel;
        ItemCreationWizardModel _ItemModel2;
        /// <summary>
        /// Card view manager whose toolbar and ribbon are changed by SetGroupVisibility,
        /// SetIconVisibility and SetIconEnable; it is assigned once in the constructor.
        /// </summary>
        readonly BaseCardViewManager _cardViewManager;
        readonly ItemsCreationWizardDetailController _controller;
        /// <summary>
        /// CloseView dereferences this field, so it must hold the form before that call.
        /// </summary>
        private ItemCreationWizardDetailForm _form;
        private ItemClassModel _ICModel;
        private ICW_ItemClassModel _ICWICModel;
        private MaskDetailContex _context;
        private DimensionsICWContext _DimnesionContext;
        private DimensionMatrixICWDetailForm _MatrixForm;
        /// <summary>
        /// Backing value for ParentItem. No control shows it, so it lives only in this instance.
        /// </summary>
        private int iParentItem;
        private Boolean FCalcNeed;
        private Boolean ISCopy = false;
        /// <summary>
        /// Stored by SetContext together with _context; a later SetContext call replaces both.
        /// </summary>
        private OpenFormType _openFormType;
        private ItemsCreationWizardControllerBase _ICWBase;
        IItemQueries _itemQueries;
        private ItemProfile _itemProfile;
        /// <summary>
        /// The controls from here down are the form's editors. Most interface properties below map
        /// to one of them; PictureName, Picture, MatrixControlsEnable and ItemAlias each touch two.
        /// </summary>
        private UltraPanel ultraPanel1;
        private UltraTabControl tabItemAttrib;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraLabel ultraLabel42;
        private MaskButton1 ctlExtDescription;
        private MaskButton1 ctlSubDesc3;
        private MaskButton1 ctlSubDesc2;
        private MaskButton1 ctlSubDesc1;
        private MaskButton1 ctlBinLocation;
        private MaskButton1 ctlDescription;
        private MaskButton1 ctlItemLookupCode;
        private MaskButton1 ctlMatrixLookupCode;
        private MaskButton1 ctlMatrixDescription;
        private UltraComboEditor cmbItemType;
        private UltraLabel ultraLabel2;
        private UltraLabel ultraLabel3;
        private UltraTextEditor txtSuppPartNo;
        private UltraComboEditor cmbBarcode;
        private UltraLabel ultraLabel5;
        private UltraNumericEditor txtWeight;
        private UltraComboEditor txtSupplier;
        private UltraComboEditor cmbTax;
        private UltraLabel ultraLabel4;
        private UltraLabel ultraLabel10;
        /// <summary>
        /// Each price or cost field has a partner with the _1 suffix; the plain editor backs the
        /// property without a suffix and the _1 editor backs the matching _1 property.
        /// </summary>
        private UltraNumericEditor txtPriceC;
        private UltraNumericEditor txtPriceC_1;
        private UltraLabel ultraLabel22;
        private UltraComboEditor txtDept;
        private UltraNumericEditor txtPriceB;
        private UltraNumericEditor txtPriceB_1;
        private UltraLabel ultraLabel21;
        private UltraLabel ultraLabel18;
        private UltraNumericEditor txtPriceA;
        private UltraNumericEditor txtPriceA_1;
        private UltraLabel ultraLabel20;
        private UltraComboEditor txtCat;
        private UltraNumericEditor txtPrice;
        private UltraNumericEditor txtPrice_1;
        private UltraLabel ultraLabel11;
        private UltraLabel ultraLabel12;
        private UltraNumericEditor txtReplaceMe;
        private UltraNumericEditor txtReplaceMe_1;
        private UltraLabel ultraLabel19;
        private UltraLabel ultraLabel7;
        private UltraNumericEditor txtCost;
        private UltraNumericEditor txtCost_1;
        private UltraLabel lblCost;
        private UltraNumericEditor txtSuppCost;
        private UltraNumericEditor txtSuppCost_1;
        private UltraLabel lblSupplierCost;
        private UltraNumericEditor txtMPQ;
        private UltraLabel ultraLabel8;
        private UltraTabPageControl ultraTabPageControl4;
        private PictureBox picItem;
        private UltraCheckEditor chkNoDiscount;
        private UltraTextEditor txtItemAlias;
        private UltraCheckEditor chkInactive;
        private UltraNumericEditor RestockLevel;
        private UltraLabel ultraLabel27;
        private UltraTextEditor txtItemalias;
        private UltraLabel lblItemAlias;
        private UltraNumericEditor txtReorderPoint;
        private UltraLabel ultraLabel26;
        private UltraNumericEditor txtSuppTaxRate;
        private UltraLabel ultraLabel25;
        private UltraTextEditor txtNotes;
        private UltraLabel ultraLabel24;
        private UltraTextEditor txtPicture;
        private UltraLabel ultraLabel23;
        private UltraTabPageControl ultraTabPageControl8;
        private UltraNumericEditor txtAutoQty;
        private UltraComboEditor cmbMode;
        private UltraComboEditor cmbItemProfile;
        private UltraLabel ultraLabel34;
        private UltraLabel lblItemProfile;
        private UltraNumericEditor txtChildQty;
        private UltraLabel lblSubMode;
        private UltraLabel lblSubChild;
        private UltraGroupBox ultraGroupBox1;
        private UltraLabel ultraLabel13;
        private UltraLabel ultraLabel28;
        private UltraLabel ultraLabel17;
        private UltraLabel ultraLabel16;
        private UltraLabel ultraLabel15;
        private UltraLabel ultraLabel14;
        private UltraLabel ultraLabel39;
        private UltraLabel ultraLabel38;
        private UltraLabel ultraLabel37;
        private UltraLabel ultraLabel36;
        private UltraLabel ultraLabel35;
        private UltraLabel ultraLabel33;
        private UltraLabel ultraLabel32;
        private UltraLabel ultraLabel31;
        private UltraLabel ultraLabel30;
        private UltraLabel ultraLabel29;
        private UltraButton btnMatrix;
        private System.Windows.Forms.ImageList _imageList1;
        private UltraLabel lblUserField1;
        private UltraLabel lblUserField2;
        private UltraLabel lblUserField3;
        private UltraLabel lblUserField4;
        private UltraLabel lblUserField5;
        private UltraTextEditor txtUserField1;
        private UltraTextEditor txtUserField2;
        private UltraTextEditor txtUserField3;
        private UltraTextEditor txtUserField4;
        private UltraTextEditor txtUserField5;
        private UltraComboEditor cmbUserField1;
        private UltraComboEditor cmbUserField2;
        private UltraComboEditor cmbUserField3;
        private UltraComboEditor cmbUserField4;
        private UltraComboEditor cmbUserField5;
        private UltraCheckEditor chkUserField1;
        private UltraCheckEditor chkUserField2;
        private UltraCheckEditor chkUserField3;
        private UltraCheckEditor chkUserField4;
        private UltraCheckEditor chkUserField5;
        private UltraNumericEditor numUserField1;
        private UltraNumericEditor numUserField2;
        private UltraNumericEditor numUserField3;
        private UltraNumericEditor numUserField4;
        private UltraNumericEditor numUserField5;
        /// <summary>
        /// Last value given to the ItemAlias setter. It decides, together with cmbMode's text,
        /// whether the alias editor is visible.
        /// </summary>
        private bool _allowToCreateItemAlias;
        private ValueListItem valueListItem1 = new ValueListItem();
        private ValueListItem valueListItem2 = new ValueListItem();
        private ValueListItem valueListItem3 = new ValueListItem();



        /// <summary>
        /// Stores only the injected services. Neither the form nor any control is used here, and
        /// the context arrives later through SetContext.
        /// </summary>
        public ItemCreationWizardDetailFormViewManager(
           BaseCardViewManager cardViewManager,
           ItemsCreationWizardDetailController controller, IItemQueries itemQueries)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
            _itemQueries = itemQueries;

        }
        /// <summary>
        /// Returns this so that construction and context can be written as one chained expression.
        /// </summary>
        public ItemCreationWizardDetailFormViewManager SetContext(MaskDetailContex context, OpenFormType openFormType)
        {
            _context = context;
            _openFormType = openFormType;
            return this;
        }

        public void CloseView()
        {
            _form.Close();
        }

        /// <summary>
        /// Changes only the first non-inherited ribbon tab. The group key must belong to that tab's
        /// Groups collection.
        /// </summary>
        public void SetGroupVisibility(string groupKey, bool isVisible)
        {
            _cardViewManager.ToolBar.Ribbon.NonInheritedRibbonTabs[0].Groups[groupKey].Visible = isVisible;
        }

        /// <summary>
        /// Goes through the tool's shared properties, not one placement of the tool.
        /// </summary>
        public void SetIconVisibility(string iconKey, bool isVisible)
        {
            _cardViewManager.ToolBar.Tools[iconKey].SharedPropsInternal.Visible = isVisible;
        }

        /// <summary>
        /// Enables or disables through the same shared tool properties as SetIconVisibility.
        /// </summary>
        public void SetIconEnable(string iconKey, bool isEnable)
        {
            _cardViewManager.ToolBar.Tools[iconKey].SharedPropsInternal.Enabled = isEnable;
        }

        #endregion

        #region MyRegion

        /// <summary>
        /// This is a position in cmbMode's item list, not an ID from data. The setter selects by
        /// position, so callers must pass an index that exists in the list.
        /// </summary>
        int ItemTabICWDetailViewModel.FormModeID
        {
            get
            {
                return cmbMode.SelectedIndex;
            }
            set
            {
                cmbMode.SelectedIndex = value;
            }
        }

        /// <summary>
        /// Reads and writes the masked text part of the lookup-code control, while the matrix and
        /// sub-description properties use that control type's combo text.
        /// </summary>
        string ItemTabICWDetailViewModel.ItemLookupCode
        {
            get
            {
                return this.ctlItemLookupCode.GetText;
            }
            set
            {
                this.ctlItemLookupCode.SetText = value;
            }
        }

        string ItemTabICWDetailViewModel.Description
        {
            get
            {
                return this.ctlDescription.GetText;
            }
            set
            {
                this.ctlDescription.SetText = value;
            }
        }

        /// <summary>
        /// Uses the combo-text part of the control; its list comes from MatrixList below.
        /// </summary>
        string ItemTabICWDetailViewModel.MatrixLookupCode
        {
            get
            {
                return this.ctlMatrixLookupCode.GetTextcmbText;
            }
            set
            {
                this.ctlMatrixLookupCode.SetTextcmbText = value;
            }
        }

        string ItemTabICWDetailViewModel.MatrixDescription
        {
            get
            {
                return this.ctlMatrixDescription.GetText;
            }
            set
            {
                this.ctlMatrixDescription.SetText = value;
            }
        }


        /// <summary>
        /// GetValue&lt;int&gt; reads the selected item's value, not its display text;
        /// DepartmentName returns the displayed text instead.
        /// </summary>
        int ItemTabICWDetailViewModel.DepartmentID
        {
            get { return this.txtDept.GetValue<int>(); }
            set { this.txtDept.SetValue(value); }
        }

        /// <summary>
        /// The getter casts DataSource back to IdAndName[], so DataSource must only ever be given
        /// such an array or null; any other type makes the cast throw InvalidCastException.
        /// </summary>
        IdAndName[] ItemTabICWDetailViewModel.Departments
        {
            get { return (IdAndName[])this.txtDept.DataSource; }
            set { this.txtDept.DataSource = value; }
        }

        string ItemTabICWDetailViewModel.DepartmentName
        {
            get { return txtDept.Text; }
        }

        /// <summary>
        /// Same cast rule as Departments; a null data source is returned as null.
        /// </summary>
        IdAndName[] ItemTabICWDetailViewModel.Categories
        {
            get { return (IdAndName[])this.txtCat.DataSource; }
            set { this.txtCat.DataSource = value; }
        }

        string ItemTabICWDetailViewModel.CategorieName
        {
            get { return txtCat.Text; }
        }

        /// <summary>
        /// SetValue selects by the supplier's id, so the id must exist in the Suppliers list for a
        /// selection to appear.
        /// </summary>
        int ItemTabICWDetailViewModel.SupplierID
        {
            get { return this.txtSupplier.GetValue<int>(); }
            set { this.txtSupplier.SetValue(value); }
        }

        IdAndName[] ItemTabICWDetailViewModel.Suppliers
        {
            get { return (IdAndName[])this.txtSupplier.DataSource; }
            set { this.txtSupplier.DataSource = value; }
        }

        IdAndName[] ItemTabICWDetailViewModel.MatrixList
        {
            get { return this.ctlMatrixLookupCode.GetTextcmbList; }
            set { this.ctlMatrixLookupCode.SetTextcmbList = value; }
        }

        string ItemTabICWDetailViewModel.SupplierName
        {
            get { return txtSupplier.Text; }
        }

        int ItemTabICWDetailViewModel.CategoryID
        {
            get { return this.txtCat.GetValue<int>(); }
            set { this.txtCat.SetValue(value); }
        }

        /// <summary>
        /// The three sub-description controls each pair a combo text with its own list, set through
        /// the matching _List property.
        /// </summary>
        string ItemTabICWDetailViewModel.SubDescription1
        {
            get
            {
                return this.ctlSubDesc1.GetTextcmbText;
            }
            set
            {
                this.ctlSubDesc1.SetTextcmbText = value;
            }
        }

        string ItemTabICWDetailViewModel.SubDescription2
        {
            get
            {
                return this.ctlSubDesc2.GetTextcmbText;
            }
            set
            {
                this.ctlSubDesc2.SetTextcmbText = value;
            }
        }

        string ItemTabICWDetailViewModel.SubDescription3
        {
            get
            {
                return this.ctlSubDesc3.GetTextcmbText;
            }
            set
            {
                this.ctlSubDesc3.SetTextcmbText = value;
            }
        }

        IdAndName[] ItemTabICWDetailViewModel.SubDescription1_List
        {
            get { return this.ctlSubDesc1.GetTextcmbList; }
            set { this.ctlSubDesc1.SetTextcmbList = value; }
        }
        IdAndName[] ItemTabICWDetailViewModel.SubDescription2_List
        {
            get { return this.ctlSubDesc2.GetTextcmbList; }
            set { this.ctlSubDesc2.SetTextcmbList = value; }
        }
        IdAndName[] ItemTabICWDetailViewModel.SubDescription3_List
        {
            get { return this.ctlSubDesc3.GetTextcmbList; }
            set { this.ctlSubDesc3.SetTextcmbList = value; }
        }
        string ItemTabICWDetailViewModel.BinLocation
        {
            get
            {
                return this.ctlBinLocation.GetText;
            }
            set
            {
                this.ctlBinLocation.SetText = value;
            }
        }

        string ItemTabICWDetailViewModel.ExtendedDescription
        {
            get { return this.ctlExtDescription.GetText; }
            set { this.ctlExtDescription.SetText = value; }
        }

        double ItemTabICWDetailViewModel.Weight
        {
            get { return Convert.ToDouble(this.txtWeight.Value); }
            set { this.txtWeight.Value = value; }
        }

        /// <summary>
        /// Convert.ToDecimal on a null Value gives 0, so a blank price reads as 0; the same holds
        /// for every decimal editor below.
        /// </summary>
        decimal ItemTabICWDetailViewModel.Price
        {
            get { return Convert.ToDecimal(this.txtPrice.Value); }
            set { this.txtPrice.Value = value; }
        }

        decimal ItemTabICWDetailViewModel.PriceA
        {
            get { return Convert.ToDecimal(this.txtPriceA.Value); }
            set { this.txtPriceA.Value = value; }
        }

        decimal ItemTabICWDetailViewModel.PriceB
        {
            get { return Convert.ToDecimal(this.txtPriceB.Value); }
            set { this.txtPriceB.Value = value; }
        }

        decimal ItemTabICWDetailViewModel.PriceC
        {
            get { return Convert.ToDecimal(this.txtPriceC.Value); }
            set { this.txtPriceC.Value = value; }
        }

        decimal ItemTabICWDetailViewModel.Cost
        {
            get { return Convert.ToDecimal(this.txtCost.Value); }
            set { this.txtCost.Value = value; }
        }

        decimal ItemTabICWDetailViewModel.ReplacementCost
        {
            get { return Convert.ToDecimal(this.txtReplaceMe.Value); }
            set { this.txtReplaceMe.Value = value; }
        }

        decimal ItemTabICWDetailViewModel.SupplierCost
        {
            get { return Convert.ToDecimal(this.txtSuppCost.Value); }
            set { this.txtSuppCost.Value = value; }
        }
        /// <summary>
        /// Second supplier-cost editor, paired with SupplierCost above.
        /// </summary>
        decimal ItemTabICWDetailViewModel.SupplierCost_1
        {
            get { return Convert.ToDecimal(this.txtSuppCost_1.Value); }
            set { this.txtSuppCost_1.Value = value; }
        }
        int ItemTabICWDetailViewModel.TaxID
        {
            get
            {
                return this.cmbTax.GetValue<int>();
            }
            set
            {
                this.cmbTax.SetValue(value);
            }
        }

        /// <summary>
        /// The getter returns the full bound array, including the added NONE row.
        /// </summary>
        IdAndName[] ItemTabICWDetailViewModel.ItemTax
        {
            get
            {
                return (IdAndName[])this.cmbTax.DataSource;
            }
            set
            {
                // Prepends a NONE entry with id 0. For example, two tax rows from the caller
                // become three entries with NONE first. Concat throws ArgumentNullException if
                // value is null.
                this.cmbTax.DataSource = new[] {
                    new IdAndName(0, "NONE" )
                }.Concat(value).ToArray();
                // Selecting index 0 means TaxID reads 0, the NONE entry, until the user or code
                // chooses a tax.
                this.cmbTax.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Reads the selected value as the ItemType enum, so list values must convert to that enum.
        /// </summary>
        ItemType ItemTabICWDetailViewModel.ItemType
        {
            get { return this.cmbItemType.GetValue<ItemType>(); }
            set { this.cmbItemType.SetValue(value); }
        }

        IdAndName[] ItemTabICWDetailViewModel.ItemTypes
        {
            get
            {
                return (IdAndName[])(cmbItemType.DataSource);
            }
            set
            {
                // Binding a new list resets the selection to the first entry, so any earlier
                // ItemType choice is lost.
                this.cmbItemType.DataSource = value;
                this.cmbItemType.SelectedIndex = 0;
            }
        }




        /// <summary>
        /// BarcodeFormat and BarcodeFormatID read and write the same combo: one as the enum, the
        /// other as an int.
        /// </summary>
        BarcodeFormat ItemTabICWDetailViewModel.BarcodeFormat
        {
            get { return this.cmbBarcode.GetValue<BarcodeFormat>(); }
            set { this.cmbBarcode.SetValue(value); }
        }

        int ItemTabICWDetailViewModel.BarcodeFormatID
        {
            get { return this.cmbBarcode.GetValue<int>(); }
            set { this.cmbBarcode.SetValue(value); }
        }

        IdAndName[] ItemTabICWDetailViewModel.Barcodes
        {
            get
            {
                return (IdAndName[])this.cmbBarcode.DataSource;
            }
            set
            {
                // As with ItemTypes, rebinding selects the first barcode entry.
                this.cmbBarcode.DataSource = value;
                this.cmbBarcode.SelectedIndex = 0;
            }
        }


        /// <summary>
        /// Get-only and always 0; nothing in this view chooses a store.
        /// </summary>
        int ItemTabICWDetailViewModel.StoreID
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// The reorder number is shown and edited in the supplier part-number editor.
        /// </summary>
        string ItemTabICWDetailViewModel.ReorderNumber
        {
            get
            {
                return this.txtSuppPartNo.Text;
            }

            set
            {
                this.txtSuppPartNo.Text = Convert.ToString(value);
            }
        }

        /// <summary>
        /// Convert.ToInt16 limits this int property to -32768..32767. For example, an editor
        /// holding 40000 throws OverflowException on read. The setter writes the value as a string.
        /// </summary>
        int ItemTabICWDetailViewModel.MasterPackQuantity
        {
            get
            {
                return Convert.ToInt16(this.txtMPQ.Value);
            }
            set
            {
                this.txtMPQ.Value = Convert.ToString(value);
            }
        }
        /// <summary>
        /// Plain field access with no control and no side effects.
        /// </summary>
        int ItemTabICWDetailViewModel.ParentItem
        {
            get
            {
                return iParentItem;
            }
            set
            {
                iParentItem = value;
            }
        }


        /// <summary>
        /// The setter calls SetChildItemDesign after the quantity editor has the new value, so that
        /// call sees the updated quantity.
        /// </summary>
        double ItemTabICWDetailViewModel.ParentQuantity
        {
            get
            {
                return Convert.ToDouble(this.txtChildQty.Value);
            }
            set
            {
                this.txtChildQty.Value = Convert.ToString(value);
                SetChildItemDesign();
            }
        }

        double ItemTabICWDetailViewModel.Quantity
        {
            get
            {
                return Convert.ToDouble(this.txtAutoQty.Value);
            }
            set
            {
                this.txtAutoQty.Value = Convert.ToString(value);
            }
        }

        #endregion

        #region IICWItemClass Properties

        /// <summary>
        /// Notes map straight onto the text of txtNotes.
        /// </summary>
        string SpecialTabICWDetailViewModel.Notes
        {
            get
            {
                return txtNotes.Text;
            }
            set
            {
                this.txtNotes.Text = value;
            }
        }

        /// <summary>
        /// Setting the name also loads the preview. The name is combined with the default image
        /// folder, and a blank name or a missing file clears the picture.
        /// </summary>
        string SpecialTabICWDetailViewModel.PictureName
        {
            get
            {
                return txtPicture.Text;
            }
            set
            {
                this.txtPicture.Text = value;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // Path.Combine returns the second argument unchanged when it is rooted. For
                    // example, a full path like C:\img\a.png ignores the default folder, while
                    // a.png is looked up inside it.
                    string pictureToLoad = Path.Combine(ImageHelper.GetDefaultImagePath(), value);
                    if (File.Exists(pictureToLoad))
                    {
                        // Image.FromFile throws if the file exists but is not a readable image,
                        // and that exception leaves the setter.
                        picItem.BackgroundImage = Image.FromFile(pictureToLoad);
                    }
                    else
                    {
                        picItem.BackgroundImage = null;
                    }
                }
                else
                {
                    picItem.BackgroundImage = null;
                }
            }
        }


        /// <summary>
        /// Same logic as PictureName and the same txtPicture editor, so setting either one
        /// overwrites what the other shows.
        /// </summary>
        string SpecialTabICWDetailViewModel.Picture
        {
            get
            {
                return txtPicture.Text;
            }
            set
            {
                this.txtPicture.Text = value;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    string pictureToLoad = Path.Combine(ImageHelper.GetDefaultImagePath(), value);
                    if (File.Exists(pictureToLoad))
                    {
                        picItem.BackgroundImage = Image.FromFile(pictureToLoad);
                    }
                    else
                    {
                        picItem.BackgroundImage = null;
                    }
                }
                else
                {
                    picItem.BackgroundImage = null;
                }
            }
        }

        /// <summary>
        /// The tax rate is held in the supplier tax-rate editor; an empty editor reads as 0.
        /// </summary>
        decimal SpecialTabICWDetailViewModel.TaxRate
        {
            get { return Convert.ToDecimal(this.txtSuppTaxRate.Value); }
            set { this.txtSuppTaxRate.Value = value; }
        }

        double SpecialTabICWDetailViewModel.ReorderPoint
        {
            get { return Convert.ToDouble(this.txtReorderPoint.Value); }
            set { this.txtReorderPoint.Value = value; }
        }

        /// <summary>
        /// Inside this member, this.RestockLevel names the numeric editor field, because an
        /// explicit interface member cannot be reached by its simple name.
        /// </summary>
        double SpecialTabICWDetailViewModel.RestockLevel
        {
            get { return Convert.ToDouble(this.RestockLevel.Value); }
            set { this.RestockLevel.Value = value; }
        }

        /// <summary>
        /// Reads and writes the check state directly; there is no third, indeterminate value in
        /// this mapping.
        /// </summary>
        Boolean SpecialTabICWDetailViewModel.Inactive
        {
            get
            {
                return this.chkInactive.Checked;
            }
            set
            {
                this.chkInactive.Checked = value;
            }
        }

        Boolean SpecialTabICWDetailViewModel.ItemNotDiscountable
        {
            get
            {
                return this.chkNoDiscount.Checked;
            }
            set
            {
                this.chkNoDiscount.Checked = value;
            }
        }
        #endregion
        #region New
        /// <summary>
        /// The _1 properties from here on read the second editor of each price and cost pair, with
        /// the same null-to-0 conversion.
        /// </summary>
        decimal ItemTabICWDetailViewModel.Cost_1
        {
            get { return Convert.ToDecimal(this.txtCost_1.Value); }
            set { this.txtCost_1.Value = value; }
        }

        decimal ItemTabICWDetailViewModel.ReplacementCost_1
        {
            get { return Convert.ToDecimal(this.txtReplaceMe_1.Value); }
            set { this.txtReplaceMe_1.Value = value; }
        }
        decimal ItemTabICWDetailViewModel.Price_1
        {
            get { return Convert.ToDecimal(this.txtPrice_1.Value); }
            set { this.txtPrice_1.Value = value; }
        }

        decimal ItemTabICWDetailViewModel.PriceA_1
        {
            get { return Convert.ToDecimal(this.txtPriceA_1.Value); }
            set { this.txtPriceA_1.Value = value; }
        }

        decimal ItemTabICWDetailViewModel.PriceB_1
        {
            get { return Convert.ToDecimal(this.txtPriceB_1.Value); }
            set { this.txtPriceB_1.Value = value; }
        }

        decimal ItemTabICWDetailViewModel.PriceC_1
        {
            get { return Convert.ToDecimal(this.txtPriceC_1.Value); }
            set { this.txtPriceC_1.Value = value; }
        }

        /// <summary>
        /// Set-only. Passing true shows both matrix controls but disables them, so they display
        /// without editing; passing false hides them and leaves them enabled.
        /// </summary>
        Boolean ItemTabICWDetailViewModel.MatrixControlsEnable
        {
            set
            {
                ctlMatrixLookupCode.Visible = value;
                ctlMatrixDescription.Visible = value;
                ctlMatrixLookupCode.Enabled = !value;
                ctlMatrixDescription.Enabled = !value;
            }
        }
        #endregion
        /// <summary>
        /// The alias label and editor are shown only when aliases are allowed and cmbMode's text is
        /// blank after trimming. This is checked only when the setter runs, so later mode changes
        /// do not update it.
        /// </summary>
        public bool ItemAlias
        {
            set
            {
                _allowToCreateItemAlias = value;
                // The chained assignment gives the label and the editor the same visibility.
                this.lblItemAlias.Visible =
                this.txtItemalias.Visible = _allowToCreateItemAlias && string.IsNullOrEmpty(this.cmbMode.Text.Trim());

            }
        }
        /// <summary>
        /// Set-only caption for the supplier cost label; this.lblSupplierCost inside the setter is
        /// the label control, not this interface member.
        /// </summary>
        string ItemTabICWDetailViewModel.lblSupplierCost
        { set { this.lblSupplierCost.Text = value; } }
        /// <summary>
        /// Same pattern for the cost label's caption.
        /// </summary>
        string ItemTabICWDetailViewModel.lblCost
        { set { this.lblCost.Text = value; } }

    }
}
