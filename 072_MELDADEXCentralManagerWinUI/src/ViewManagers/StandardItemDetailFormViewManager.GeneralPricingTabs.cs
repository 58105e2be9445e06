/*
 * Implements the entity-picker, General, Inventory, Pricing and Commission view-model interfaces
 * of the item detail form. It reads and writes the form's WinForms and Infragistics controls
 * directly. Getters convert control values with Convert or trim text, and setters push values into
 * controls, in some cases into a pair of controls at once. Some setters have side effects: the
 * item type enables tabs and switches price precision, the department setter detaches its
 * selection handler while it works, and the sale flags re-run the pricing-control evaluation. The
 * picker sends a picked entity ID to the matching controller call by relation and shows any
 * returned error as a warning.
 */
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using Infragistics.Win;

using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.WinUI.Shared.Extensions;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.APP.Core.Shared;
using MELDADEX.Central.Manager.Interfaces;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{

    #region MELDADEX.Central.Manager.WinUI.StandardItemDetailFormViewManager

    public sealed partial class StandardItemDetailFormViewManager : IViewManager<StandardItemDetailForm>,
        IStandardItemDetailViewModel,
        IGeneralTabStandardItemDetailViewModel,
        IPricingTabStandardItemDetailViewModel,
        ICommissionTabStandardItemDetailViewModel,
        IInventoryTabStandardItemDetailViewModel,
        IDiscountTabStandardItemDetailViewModel,
        IAliasesTabStandardItemDetailViewModel,
        ISubstitutesTabStandardItemDetailViewModel,
        ISpecialTabStandardItemDetailViewModel,
        IOptionsTabStandardItemDetailViewModel,
        IStoreQuantityTabStandardItemDetailViewModel,
        IStoreTaxTabStandardItemDetailViewModel,
        IStorePricesTabStandardItemDetailViewModel,
        IStoreSalePricesTabStandardItemDetailViewModel,
        IStoreCostTabStandardItemDetailViewModel,
        IVoucherTabStandardItemDetailViewModel,
        ISerialTabStandardItemDetailViewModel,
        IKitTabStandardItemDetailViewModel,
        IPurchaseTabStandardItemDetailViewModel,

        IEntityPickerViewModel
    {

        async Task<bool> IEntityPickerViewModel.TryPickEntityAsync(int entityId, int ItemType, RelatedEntity relatedTo)
        {
            string errorMessage = null;
            // When the context is a copy, 0 is passed as the current item ID instead of the loaded
            // item's ID. The Substitute call and the ParentItem and TagAlongItem assignments below
            // all use this value.
            var currentItemId = ((DetailContext)_context).IsCopy ? 0 : _controller.CurrentItem.ID;
            // A relation value with no case here leaves errorMessage null, so the method returns
            // true without calling the controller.
            switch (relatedTo)
            {
                case RelatedEntity.Substitute:
                    errorMessage = await _controller.AddNewSubstituteOrGetErrorMessageAsync(currentItemId, entityId);
                    break;
                case RelatedEntity.ParentItem:
                    // ParentItem is written before the controller call and is not restored if the
                    // call returns an error message. The TagAlongItem case below follows the same
                    // order.
                    _controller.CurrentItem.ParentItem = currentItemId;
                    errorMessage = await _controller.SetParentItemOrGetErrorMessageAsync(entityId);
                    break;
                case RelatedEntity.TagAlongItem:
                    _controller.CurrentItem.TagAlongItem = currentItemId;
                    errorMessage = await _controller.SetTagAlongItemOrGetErrorMessageAsync(entityId);
                    break;
                case RelatedEntity.Kit:
                    errorMessage = await _controller.AddKitItemOrGetErrorMessageAsync(entityId);
                    break;
            }
            // Any non-null message counts as failure, including an empty string, which shows a
            // warning box with no text.
            if (errorMessage != null)
            {
                MessageBox.Show(errorMessage, "",
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Warning);
                return false;
            }
            return true;

        }
        #region IGeneralTabStandardItemDetailViewModel Members

        string IGeneralTabStandardItemDetailViewModel.FormTitle
        {
            // Getters trim but setters store text as given, so a title set to "Item  " reads back
            // as "Item". The other text properties in this region behave the same way.
            get => _form.Text.Trim();
            set => _form.Text = value;
        }

        string IGeneralTabStandardItemDetailViewModel.ItemLookupCode
        {
            get => _txtItemlookupcode.Text.Trim();
            set => _txtItemlookupcode.Text = value;
        }

        string IGeneralTabStandardItemDetailViewModel.Description
        {
            get => _txtDescription.Text.Trim();
            set => _txtDescription.Text = value;
        }

        string IGeneralTabStandardItemDetailViewModel.SubDescription1
        {
            get => _txtSubDescription1.Text.Trim();
            set => _txtSubDescription1.Text = value;
        }

        string IGeneralTabStandardItemDetailViewModel.SubDescription2
        {
            get => _txtSubDescription2.Text.Trim();
            set => _txtSubDescription2.Text = value;
        }

        string IGeneralTabStandardItemDetailViewModel.SubDescription3
        {
            get => _txtSubDescription3.Text.Trim();
            set => _txtSubDescription3.Text = value;
        }

        string IGeneralTabStandardItemDetailViewModel.ExtendedDescription
        {
            get => _txtExtDescription.Text.Trim();
            set => _txtExtDescription.Text = value;
        }

        ItemType IGeneralTabStandardItemDetailViewModel.ItemType
        {
            get => _cmbItemType.GetValue<ItemType>();
            set
            {
                _cmbItemType.SetValue(value);

                // The gasoline flag is updated on every item-type change, before the tab and
                // format updates below.
                _isGasolineItem = value == ItemType.Gasoline;
                // The Voucher tab is enabled only for Voucher items, and the Kit tab only for Kit
                // items.
                _tabItem.Tabs["Voucher"].Enabled = value == ItemType.Voucher;

                // The Serial tab reads the combo's Value after SetValue rather than the incoming
                // value, and is enabled for both Serialized and Voucher items.
                _tabItem.Tabs["Serial"].Enabled = (ItemType)_cmbItemType.Value == ItemType.Serialized
                                                       || (ItemType)_cmbItemType.Value == ItemType.Voucher;

                _tabItem.Tabs["Kit"].Enabled = value == ItemType.Kit;

                // Gasoline prices get three decimal places ("c3" and a mask ending .3), and all
                // other types get two, so 2.599 keeps its third digit only for Gasoline. Only the
                // two price boxes change, not the cost boxes.
                if (value == ItemType.Gasoline)
                {
                    _txtGPrice.FormatString = "c3";
                    _txtPPrice.FormatString = "c3";

                    _txtGPrice.MaskInput = "{currency:-11.3}";
                    _txtPPrice.MaskInput = "{currency:-11.3}";
                }
                else
                {
                    _txtGPrice.FormatString = "c";
                    _txtPPrice.FormatString = "c";

                    _txtGPrice.MaskInput = "{currency:-11.2}";
                    _txtPPrice.MaskInput = "{currency:-11.2}";
                }
            }
        }

        IdAndName[] IGeneralTabStandardItemDetailViewModel.ItemTypes
        {
            // A direct cast is used, so the getter works only when DataSource holds an IdAndName
            // array, as set here.
            get => (IdAndName[])_cmbItemType.DataSource;
            set => _cmbItemType.DataSource = value;
        }

        int IGeneralTabStandardItemDetailViewModel.DepartmentID
        {
            get => _cmbDepartment.GetValue<int>();
            set
            {
                // The selection-changed handler is removed while the value is set, so a
                // programmatic selection does not run OnDepartmentsSelectionChanged. It is
                // re-attached afterwards.
                _cmbDepartment.SelectionChanged -= OnDepartmentsSelectionChanged;
                _cmbDepartment.SetValue(value);
                _cmbDepartment.SelectionChanged += OnDepartmentsSelectionChanged;
            }
        }

        IdAndName[] IGeneralTabStandardItemDetailViewModel.Departments
        {
            get => (IdAndName[])_cmbDepartment.DataSource;
            set
            {
                _cmbDepartment.SelectionChanged -= OnDepartmentsSelectionChanged;
                // A (0, "NONE") entry is put first, so two departments give a three-entry list
                // with NONE at index 0. The getter returns that extended array, so writing it back
                // would add a second NONE. A null value makes Concat throw.
                _cmbDepartment.DataSource = new IdAndName[] { new IdAndName(0, "NONE") }.Concat(value).ToArray();
                // Index 0 is selected after each reload, so the NONE entry is shown until
                // DepartmentID is set. The handler is still detached at this point.
                _cmbDepartment.SelectedIndex = 0;
                _cmbDepartment.SelectionChanged += OnDepartmentsSelectionChanged;
            }
        }

        int IGeneralTabStandardItemDetailViewModel.CategoryID
        {
            get => _cmbCategory.GetValue<int>();
            set => _cmbCategory.SetValue(value);
        }

        IdAndName[] IGeneralTabStandardItemDetailViewModel.Categories
        {
            get => (IdAndName[])_cmbCategory.DataSource;
            set
            {
                // Categories get the same NONE prefix and reset to index 0 as departments, but no
                // handler is detached here.
                _cmbCategory.DataSource = new IdAndName[] { new IdAndName(0, "NONE") }.Concat(value).ToArray();
                _cmbCategory.SelectedIndex = 0;
            }
        }

        int IGeneralTabStandardItemDetailViewModel.BarcodeID
        {
            get => _cmbBarcode.GetValue<int>();
            set => _cmbBarcode.SetValue(value);
        }

        IdAndName[] IGeneralTabStandardItemDetailViewModel.Barcodes
        {
            get => (IdAndName[])_cmbBarcode.DataSource;
            // Barcodes are bound as given, with no NONE entry added.
            set => _cmbBarcode.DataSource = value;
        }

        decimal IGeneralTabStandardItemDetailViewModel.Price
        {
            get
            {
                // For Gasoline items with a stored last gasoline price input, that stored value is
                // returned instead of the price box's value. The item type is read from the combo
                // here, not from _isGasolineItem.
                if (_lastGasolinePriceInput != null && _cmbItemType.GetValue<ItemType>() == ItemType.Gasoline)
                {
                    return _lastGasolinePriceInput.Value;
                }

                // Convert.ToDecimal returns 0 for a null Value.
                return Convert.ToDecimal(_txtGPrice.Value);
            }
            // The chained assignment puts the same price into both price boxes. The Cost and
            // ProfitMargin setters below work the same way with their own pairs.
            set => _txtGPrice.Value = _txtPPrice.Value = value;
        }

        decimal IGeneralTabStandardItemDetailViewModel.Cost
        {
            get => Convert.ToDecimal(_txtGCost.Value);
            set => _txtGCost.Value = _txtPCost.Value = value;
        }

        double? IGeneralTabStandardItemDetailViewModel.ProfitMargin
        {
            get => Convert.ToDouble(_txtGProfitMargin.Value);
            set => _txtGProfitMargin.Value = _txtPProfitMargin.Value = value;
        }

        ItemTypeAndCode[] IGeneralTabStandardItemDetailViewModel.MemberOf
        {

            get => (ItemTypeAndCode[])_grdMemberof.DataSource;
            set
            {
                // The captions are replaced only when the converted DataSet has at least one
                // table. The first column gets the item-type caption and the second gets the
                // lookup-code caption.
                var ds = value.ToDataSet();

                if (ds.Tables.Count > 0)
                {
                    ds.Tables[0].Columns[0].Caption = APP.Resources.AppResource.ITEM_COLCAP_ITEMTY;
                    ds.Tables[0].Columns[1].Caption = APP.Resources.AppResource.LBL_LOOKUP_CODE;
                }

                _grdMemberof.DataSource = ds;
            }
        }
        #endregion

        #region IGeneralTabStandardItemDetailViewModel Members

        /// <summary>
        /// Only non-empty captions with one of the three sub-description styles relabel a control.
        /// Other styles are ignored, and a missing caption leaves the label's current text
        /// unchanged.
        /// </summary>
        void IGeneralTabStandardItemDetailViewModel.SetCaptions(IEnumerable<CustomCaptionModel> captions)
        {
            foreach (var oneCaption in captions)
            {
                var caption = oneCaption.Caption;
                if (!string.IsNullOrEmpty(caption))
                {
                    switch (oneCaption.Style)
                    {
                        case CustomCaptionStyle.ItemSubDescription1:
                            _lblSubDescription1.Text = caption;
                            break;

                        case CustomCaptionStyle.ItemSubDescription2:
                            _lblSubDescription2.Text = caption;
                            break;

                        case CustomCaptionStyle.ItemSubDescription3:
                            _lblSubDescription3.Text = caption;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        async Task IGeneralTabStandardItemDetailViewModel.PrepareSubDescriptionsAsync(bool canShowPreiouslyDefinedSubDescriptions)
        {
            if (canShowPreiouslyDefinedSubDescriptions)
            {
                // The drop-down and suggest-append settings are applied before the await, so they
                // are in place while the lists load.
                _txtSubDescription1.DropDownButtonDisplayStyle = ButtonDisplayStyle.WhenNeeded;
                _txtSubDescription2.DropDownButtonDisplayStyle = ButtonDisplayStyle.WhenNeeded;
                _txtSubDescription3.DropDownButtonDisplayStyle = ButtonDisplayStyle.WhenNeeded;

                _txtSubDescription1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
                _txtSubDescription2.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
                _txtSubDescription3.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;

                var subDsDict = await _controller.LoadSubDescriptionsAsync();

                // The data sources are reset before checking the result. When the controller
                // returns null, the boxes keep their drop-down styles but have no lists.
                _txtSubDescription1.ResetDataSource();
                _txtSubDescription2.ResetDataSource();
                _txtSubDescription3.ResetDataSource();

                if (subDsDict != null)
                {
                    // The result is indexed by keys 1, 2 and 3, one for each sub-description box
                    // in order.
                    _txtSubDescription1.DataSource = subDsDict[1];
                    _txtSubDescription2.DataSource = subDsDict[2];
                    _txtSubDescription3.DataSource = subDsDict[3];
                }
            }
            else
            {
                // The disabled branch hides the drop-downs and turns off auto-complete, but it
                // does not reset the data sources.
                _txtSubDescription1.DropDownButtonDisplayStyle = ButtonDisplayStyle.Never;
                _txtSubDescription2.DropDownButtonDisplayStyle = ButtonDisplayStyle.Never;
                _txtSubDescription3.DropDownButtonDisplayStyle = ButtonDisplayStyle.Never;

                _txtSubDescription1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
                _txtSubDescription2.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
                _txtSubDescription3.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            }

        }
        #endregion
        // Inventory Tab
        #region IInventoryTabStandardItemDetailViewModel Members

        double IInventoryTabStandardItemDetailViewModel.OnHand
        {
            // OnHand and QuantityAvailable read the control's Value, while Committed, OnOrder and
            // TransferOut below parse its Text. Those three therefore go through culture-dependent
            // string parsing, and an empty text throws FormatException.
            get => Convert.ToDouble(_txtOnHand.Value);
            set => _txtOnHand.Value = value;
        }

        double IInventoryTabStandardItemDetailViewModel.Committed
        {
            get => Convert.ToDouble(_txtCommitted.Text);
            set => _txtCommitted.Value = value;
        }
        double IInventoryTabStandardItemDetailViewModel.OnOrder
        {
            get => Convert.ToDouble(_txtOnOrder.Text);
            set => _txtOnOrder.Value = value;
        }
        double IInventoryTabStandardItemDetailViewModel.TransferOut
        {
            get => Convert.ToDouble(_txtTransferOut.Text);
            set => _txtTransferOut.Value = value;
        }
        string IInventoryTabStandardItemDetailViewModel.UnitOfMeasure
        {
            // Unlike the General tab's text properties, the unit of measure is not trimmed.
            get => _txtUOM.Text;
            set => _txtUOM.Text = value;
        }
        double IInventoryTabStandardItemDetailViewModel.QuantityAvailable
        {
            get => Convert.ToDouble(_txtAvailable.Value);
            set => _txtAvailable.Value = value;
        }
        DateTime IInventoryTabStandardItemDetailViewModel.DateCreated
        {
            // Convert.ToDateTime gives DateTime.MinValue for a null Value.
            get => Convert.ToDateTime(_txtDateCreated.Value);
            set => _txtDateCreated.Value = value;
        }
        DateTime? IInventoryTabStandardItemDetailViewModel.LastReceived
        {
            get => ConvertToNullableDateTime(_txtLastReceived.Value);
            set => _txtLastReceived.Value = value;
        }
        DateTime? IInventoryTabStandardItemDetailViewModel.LastOrdered
        {
            // Only DBNull maps to null here. A null Value goes through Convert.ToDateTime and
            // comes back as DateTime.MinValue, not null.
            get => _txtLastOrdered.Value != DBNull.Value ? (DateTime?)Convert.ToDateTime(_txtLastOrdered.Value) : null;
            set => _txtLastOrdered.Value = value;
        }
        DateTime? IInventoryTabStandardItemDetailViewModel.LastSold
        {
            get => ConvertToNullableDateTime(_txtLastSold.Value);
            set => _txtLastSold.Value = value;
        }
        decimal IInventoryTabStandardItemDetailViewModel.ReplacementCost
        {
            // Both cost getters return 0 for a null Value through Convert.ToDecimal.
            get => Convert.ToDecimal(_txtReplacementcost.Value);
            set => _txtReplacementcost.Value = value;
        }
        decimal IInventoryTabStandardItemDetailViewModel.LastCost
        {
            get => Convert.ToDecimal(_txtLastCost.Value);
            set => _txtLastCost.Value = value;
        }
        #endregion

        #region IPricingTabStandardItemDetailViewModel Members

        decimal IPricingTabStandardItemDetailViewModel.PriceA
        {
            get => Convert.ToDecimal(_txtPriceA.Value);
            set => _txtPriceA.Value = value;
        }

        decimal IPricingTabStandardItemDetailViewModel.PriceB
        {
            get => Convert.ToDecimal(_txtPriceB.Value);
            set => _txtPriceB.Value = value;
        }

        decimal IPricingTabStandardItemDetailViewModel.PriceC
        {
            get => Convert.ToDecimal(_txtPriceC.Value);
            set => _txtPriceC.Value = value;
        }

        decimal IPricingTabStandardItemDetailViewModel.MSRP
        {
            get => Convert.ToDecimal(_txtMSRP.Value);
            set => _txtMSRP.Value = value;
        }

        decimal IPricingTabStandardItemDetailViewModel.PriceLowerBound
        {
            get => Convert.ToDecimal(_txtLowerBound.Value);
            set => _txtLowerBound.Value = value;
        }

        decimal IPricingTabStandardItemDetailViewModel.PriceUpperBound
        {
            get => Convert.ToDecimal(_txtUpperBound.Value);
            set => _txtUpperBound.Value = value;
        }

        decimal IPricingTabStandardItemDetailViewModel.SalePrice
        {
            get => Convert.ToDecimal(_txtSalePrice.Value);
            set => _txtSalePrice.Value = value;
        }

        decimal IPricingTabStandardItemDetailViewModel.BuydownPrice
        {
            get => Convert.ToDecimal(_txtBuydownprice.Value);
            set => _txtBuydownprice.Value = value;
        }

        double IPricingTabStandardItemDetailViewModel.BuydownQuantity
        {
            // The buydown quantity is a double, unlike the decimal buydown price above.
            get => Convert.ToDouble(_txtBuydownqty.Value);
            set => _txtBuydownqty.Value = value;
        }

        bool IPricingTabStandardItemDetailViewModel.IsItemOnSale
        {
            get => _chkItemOnSale.Checked;
            set
            {
                _chkItemOnSale.Checked = value;
                // Each of the three sale setters re-runs EvaluatePricingControlsToEnableOrDisable
                // after changing its checkbox or option. Setting all three runs it three times,
                // and each run sees the states set so far.
                this.EvaluatePricingControlsToEnableOrDisable();
            }
        }

        bool IPricingTabStandardItemDetailViewModel.IsItemOnSaleForSpecificPeriod
        {
            get => _optPeriod.Checked;
            set
            {
                _optPeriod.Checked = value;
                this.EvaluatePricingControlsToEnableOrDisable();
            }
        }

        bool IPricingTabStandardItemDetailViewModel.IsItemOnSaleForSpecificSchedule
        {
            get => _optSchedule.Checked;
            set
            {
                _optSchedule.Checked = value;
                this.EvaluatePricingControlsToEnableOrDisable();
            }
        }

        DateTime? IPricingTabStandardItemDetailViewModel.SaleStartDate
        {
            // Both sale dates go through the shared GetDateWithCheck and SetDateWithCheck helpers,
            // and nullable DateTime values pass straight through.
            get => GetDateWithCheck(_dtpSaleStartDate);
            set => SetDateWithCheck(_dtpSaleStartDate, value);
        }

        DateTime? IPricingTabStandardItemDetailViewModel.SaleEndDate
        {
            get => GetDateWithCheck(_dtpSaleEndDate);
            set => SetDateWithCheck(_dtpSaleEndDate, value);
        }

        int IPricingTabStandardItemDetailViewModel.SaleScheduleID
        {
            get => _cmbSchedule.GetValue<int>();
            set => _cmbSchedule.SetValue(value);
        }

        IdAndName[] IPricingTabStandardItemDetailViewModel.Schedules
        {
            get => (IdAndName[])_cmbSchedule.DataSource;
            set
            {
                // A NONE entry with ID 0 is placed first, and index 0 is selected after each
                // reload. So two schedules give three entries with NONE shown until SaleScheduleID
                // is set.
                _cmbSchedule.DataSource = new IdAndName[] { new IdAndName(0, "NONE") }
                                               .Concat(value)
                                               .ToArray();
                _cmbSchedule.SelectedIndex = 0;
            }
        }
        #endregion
        #region ICommissionTabStandardItemDetailViewModel Members

        CommissionMode ICommissionTabStandardItemDetailViewModel.CommissionMode
        {
            // The commission mode is the checked option's index cast to the enum, so the option
            // order must match the enum's values. Nothing checks the index range in either
            // direction.
            get => (CommissionMode)_optCommissionBasis.CheckedIndex;
            set => _optCommissionBasis.CheckedIndex = (int)value;
        }

        decimal ICommissionTabStandardItemDetailViewModel.CommissionAmount
        {
            get => Convert.ToDecimal(_txtFixedAmt.Value);
            set => _txtFixedAmt.Value = value;
        }

        float ICommissionTabStandardItemDetailViewModel.CommissionPercentSale
        {
            // The percentages are converted to float with Convert.ToSingle, which gives 0 for a
            // null Value.
            get => Convert.ToSingle(_txtPercentSale.Value);
            set => _txtPercentSale.Value = value;
        }
        float ICommissionTabStandardItemDetailViewModel.CommissionPercentProfit
        {
            get => Convert.ToSingle(_txtPercentProfit.Value);
            set => _txtPercentProfit.Value = value;
        }
        decimal ICommissionTabStandardItemDetailViewModel.CommissionMaximum
        {
            // The maximum commission is a decimal read from its own box, separate from the fixed
            // amount above.
            get => Convert.ToDecimal(_txtMaxCommission.Value);
            set => _txtMaxCommission.Value = value;
        }
        #endregion
    }

    #endregion

}
