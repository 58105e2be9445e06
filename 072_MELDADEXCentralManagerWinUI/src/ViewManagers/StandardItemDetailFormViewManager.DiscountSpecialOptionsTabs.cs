/*
 * Connects the discount, aliases, substitutes, kit, purchase, special and options tabs of the
 * standard item detail form to their view-model interfaces through explicit interface members that
 * read and write the form's controls directly. Getters derive values from control state, such as
 * which radio button is checked, a text box's Tag or a grid's active row. Setters push values back
 * and often enable, disable or reset the controls that depend on them. Alias and substitute grids
 * get layout and row handlers before being bound. Adding entries goes through _controller, which
 * returns an error message that is shown to the user.
 */
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.UiControllers.Helper;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Activation = Infragistics.Win.UltraWinGrid.Activation;
using MELDADEX.Central.WinUI.Shared.Extensions;
using System.Linq;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class StandardItemDetailFormViewManager : IViewManager<StandardItemDetailForm>, IStandardItemDetailViewModel
    {
        ViewQuantityDiscountType IDiscountTabStandardItemDetailViewModel.ViewQuantityDiscountType
        {
            get
            {
                // The radio buttons are tested in a fixed order and the first checked one wins; if
                // none is checked the result falls back to None.
                if (_optNoDiscount.Checked) return ViewQuantityDiscountType.None;
                if (_optBuyXDiscount.Checked) return ViewQuantityDiscountType.BuyXGetY;
                if (_optMixDiscount.Checked) return ViewQuantityDiscountType.MixAndMatch;
                if (_optQtyDiscount.Checked) return ViewQuantityDiscountType.PricingTable;
                return ViewQuantityDiscountType.None;
            }
            set
            {
                // A cached null means no type has been applied yet, so the first assignment always
                // runs; later assignments of the same type return without touching any control.
                if (_viewQuantityDiscountType != null && _viewQuantityDiscountType == value) return;
                // The cache is cleared while the controls are reset and is stored again only after
                // the switch has set the new state.
                _viewQuantityDiscountType = null;
                // Every option is unchecked and every dependent editor disabled first, so only the
                // chosen type's editors end up enabled.
                _optNoDiscount.Checked = _optMixDiscount.Checked = _optBuyXDiscount.Checked = _optQtyDiscount.Checked = false;
                _cmbMixDiscount.Enabled = _cmbBuyDiscount.Enabled = _chkOddItems.Enabled = _grdPriceTable.Enabled = false;
                switch (value)
                {
                    case ViewQuantityDiscountType.MixAndMatch:
                        _cmbMixDiscount.Enabled = _optMixDiscount.Checked = true;
                        break;
                    case ViewQuantityDiscountType.BuyXGetY:
                        _cmbBuyDiscount.Enabled = _optBuyXDiscount.Checked = true;
                        break;
                    case ViewQuantityDiscountType.PricingTable:
                        // A pricing table needs both the price grid and the odd-items check box,
                        // while the other two types need only their own combo box.
                        _grdPriceTable.Enabled = _chkOddItems.Enabled = _optQtyDiscount.Checked = true;
                        break;
                    // None and any value not listed above check the no-discount option and leave
                    // every dependent editor disabled.
                    default:
                        _optNoDiscount.Checked = true;
                        break;
                }
                _viewQuantityDiscountType = value;
            }
        }

        bool IDiscountTabStandardItemDetailViewModel.DiscountOddItems
        {
            get { return _chkOddItems.Checked; }
            set { _chkOddItems.Checked = value; }
        }

        DataSet IDiscountTabStandardItemDetailViewModel.DiscountPriceTableDataSource
        {
            // Returns whatever the setter bound, cast to DataSet.
            get { return (DataSet)_grdPriceTable.DataSource; }
            set
            {
                _grdPriceTable.DataSource = value;
                _grdPriceTable.Refresh();
                // After binding, each column of the first band is right aligned and rejects nulls.
                // Quantity uses the integer format "d" and every other column uses the currency
                // format "c", so a table with Quantity and Price shows 5 and a currency amount.
                foreach (var column in _grdPriceTable.DisplayLayout.Bands[0].Columns)
                {
                    var quantityColumn = column.Key == "Quantity";
                    column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                    column.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Disallow;
                    column.Format = quantityColumn ? "d" : "c";
                }
            }
        }

        IdAndName[] IDiscountTabStandardItemDetailViewModel.MixAndMatrixDiscounts
        {
            get { return (IdAndName[])_cmbMixDiscount.DataSource; }
            set
            {
                _cmbMixDiscount.DataSource = value;
                // A null or empty list leaves the selection alone; otherwise the first discount is
                // preselected, so the combo never opens blank when choices exist.
                if (value != null && value.Length > 0) _cmbMixDiscount.SelectedIndex = 0;
            }
        }

        IdAndName[] IDiscountTabStandardItemDetailViewModel.BuyXGetYDiscounts
        {
            get { return (IdAndName[])_cmbBuyDiscount.DataSource; }
            set
            {
                _cmbBuyDiscount.DataSource = value;
                if (value != null && value.Length > 0) _cmbBuyDiscount.SelectedIndex = 0;
            }
        }
        int IDiscountTabStandardItemDetailViewModel.BuyXGeyYQuantityDiscountSelectedId
        {
            // The selected discount id is read and written through the combo's GetValue and
            // SetValue helpers.
            get { return _cmbBuyDiscount.GetValue<int>(); }
            set { _cmbBuyDiscount.SetValue(value); }
        }

        int IDiscountTabStandardItemDetailViewModel.MixAndMatchQuantityDiscountSelectedId
        {
            get { return _cmbMixDiscount.GetValue<int>(); }
            set { _cmbMixDiscount.SetValue(value); }
        }

        void IAliasesTabStandardItemDetailViewModel.LoadAliases(IEnumerable<AliasModel> aliasModels)
        {
            // The layout handler hides every column except Alias. Both handlers are attached
            // before SetDataBinding so they take effect for the rows it creates.
            _grdAlias.InitializeLayout += (s, e) =>
            {
                foreach (var column in _grdAlias.DisplayLayout.Bands[0].Columns)
                {
                    if (column.Key != "Alias")
                    {
                        column.Hidden = true;
                    }
                }
            };

            // Rows whose IsDeleted converts to 1 (true or 1) stay in the bound list but are
            // hidden, so deleted aliases disappear from view without being removed from the
            // source.
            _grdAlias.InitializeRow += (s, e) => e.Row.Hidden = Convert.ToInt16(e.Row.Cells["IsDeleted"].Value) == 1;

            _grdAlias.SetDataBinding(aliasModels, "");
        }

        void IAliasesTabStandardItemDetailViewModel.RefreshAliasList()
        {
            // Rebinds the grid to its current data source.
            _grdAlias.DataBind();
        }

        int IAliasesTabStandardItemDetailViewModel.SelectedAliasID
        {
            get
            {
                // Reads the grid's active row, not its selected rows; with no active row or no
                // bound object the id is 0.
                if (_grdAlias?.ActiveRow?.ListObject != null)
                    return ((AliasModel)_grdAlias.ActiveRow.ListObject).ID;
                return 0;
            }
            set
            {
                // Marks each row whose alias id matches as selected without clearing other
                // selections or moving the active row, which is what the getter reads.
                foreach (UltraGridRow row in _grdAlias.Rows)
                {
                    var aliasModel = row.ListObject as AliasModel;
                    if (aliasModel != null && aliasModel.ID == value)
                        row.Selected = true;
                }
            }
        }

        AliasModel IAliasesTabStandardItemDetailViewModel.SelectedAlias
        {
            get
            {
                if (_grdAlias?.ActiveRow?.ListObject != null)
                    return (AliasModel)_grdAlias.ActiveRow.ListObject;
                return null;
            }
        }

        int IKitTabStandardItemDetailViewModel.SelectedKitComponentID
        {
            get
            {
                if (_grdKit?.ActiveRow?.ListObject != null)
                    return ((KitModel)(KitTabViewModel)_grdKit.ActiveRow.ListObject).ID;
                return 0;
            }
            set
            {
                foreach (UltraGridRow row in _grdKit.Rows)
                {
                    // Rows whose object is not a KitTabViewModel are skipped; matching rows are
                    // marked selected and the active row is left unchanged.
                    if (row.ListObject is KitTabViewModel kitViewModel && ((KitModel)kitViewModel).ID == value)
                        row.Selected = true;
                }
            }
        }

        KitTabViewModel IKitTabStandardItemDetailViewModel.SelectedKitComponent
        {
            get
            {
                if (_grdKit?.ActiveRow?.ListObject != null)
                    return (KitTabViewModel)_grdKit.ActiveRow.ListObject;
                return null;
            }
        }

        /// <summary>
        /// Returns the supplier behind the supplier grid's active row, or null when no row is
        /// active.
        /// </summary>
        SupplierListViewModel IPurchaseTabStandardItemDetailViewModel.SelectedSupplier
        {
            get
            {
                if (ugSupl?.ActiveRow?.ListObject != null)
                    return (SupplierListViewModel)ugSupl.ActiveRow.ListObject;
                return null;
            }
        }

        SupplierCostViewModel IPurchaseTabStandardItemDetailViewModel.SelectedSupplierCost
        {
            get
            {
                // Returns the cost entry behind the cost grid's active row, or null when no row is
                // active.
                if (ugCost?.ActiveRow?.ListObject != null)
                    return (SupplierCostViewModel)ugCost.ActiveRow.ListObject;
                return null;
            }
        }

        async Task<bool> IAliasesTabStandardItemDetailViewModel.TryAddNewAliasAsync(string alias)
        {
            // The controller returns null on success or a message describing why the alias was
            // refused.
            var error = await _controller.AddNewAliasOrGetErrorMessageAsync(alias);
            if (error == null) return true;

            // The refusal is shown as a warning and false is returned so the caller can keep the
            // entry for correction.
            MessageBox.Show(error, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }

        void ISubstitutesTabStandardItemDetailViewModel.LoadSubstitues(IEnumerable<SubstituteSummary> substituteSummaries)
        {
            // Every column is set to ActivateOnly so cells can be focused but not edited. The id,
            // link, sync and deleted columns are hidden and Price is shown as currency.
            _grdSubstitute.InitializeLayout += (s, e) =>
            {
                foreach (var column in _grdSubstitute.DisplayLayout.Bands[0].Columns)
                {
                    column.CellActivation = Activation.ActivateOnly;

                    if (column.Key == "ID")
                    {
                        column.Hidden = true;
                    }
                    else if (column.Key == "ItemID")
                    {
                        column.Hidden = true;
                    }
                    else if (column.Key == "SubstituteItemID")
                    {
                        column.Hidden = true;
                    }
                    else if (column.Key == "SyncGuid")
                    {
                        column.Hidden = true;
                    }
                    else if (column.Key == "IsDeleted")
                    {
                        column.Hidden = true;
                    }
                    else if (column.Key == "Price")
                    {
                        column.Format = "c";
                    }

                }
            };

            // As with aliases, rows flagged IsDeleted stay bound but hidden.
            _grdSubstitute.InitializeRow += (s, e) => e.Row.Hidden = Convert.ToInt16(e.Row.Cells["IsDeleted"].Value) == 1;

            _grdSubstitute.SetDataBinding(substituteSummaries, "");
        }

        void ISubstitutesTabStandardItemDetailViewModel.RefreshSubstituteList()
        {
            _grdSubstitute.DataBind();
        }

        SubstituteModel ISubstitutesTabStandardItemDetailViewModel.SelectedSubstitute
        {
            // Yields null both when no row is active and when the row's object is not a
            // SubstituteModel.
            get => _grdSubstitute?.ActiveRow?.ListObject as SubstituteModel;
        }

        async Task<bool> ISubstitutesTabStandardItemDetailViewModel.TryAddNewSubstituteAsync(int itemId, int substituteItemId)
        {
            // Same contract as adding an alias: null means success, anything else is the message
            // shown to the user.
            var error = await _controller.AddNewSubstituteOrGetErrorMessageAsync(itemId, substituteItemId);
            if (error == null) return true;

            MessageBox.Show(error, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }

        string ISpecialTabStandardItemDetailViewModel.TagAlongItemName
        {
            get { return _txtTagAlongItem.Text; }
            set { _txtTagAlongItem.Text = value; }
        }

        int ISpecialTabStandardItemDetailViewModel.TagAlongItemId
        {
            // The item id lives in the text box's Tag; an unset (null) Tag converts to 0.
            get { return Convert.ToInt32(_txtTagAlongItem.Tag); }
            set
            {
                _txtTagAlongItem.Tag = value;
                // The quantity box is usable only for a positive id. An id of 0 also resets the
                // quantity to 0, while a negative id disables the box but keeps its value.
                _txtTagQuantity.Enabled = (value > 0);
                if (value == 0) _txtTagQuantity.Value = 0;
            }
        }

        double ISpecialTabStandardItemDetailViewModel.TagAlongQuantity
        {
            get { return Convert.ToDouble(_txtTagQuantity.Value); }
            set { _txtTagQuantity.Value = value; }
        }

        string ISpecialTabStandardItemDetailViewModel.ParentItemName
        {
            get { return _txtParentItem.Text; }
            set { _txtParentItem.Text = value; }
        }

        int ISpecialTabStandardItemDetailViewModel.ParentItemId
        {
            get { return Convert.ToInt32(_txtParentItem.Tag); }
            set
            {
                // Same pattern as the tag-along item: a positive id enables the child quantity and
                // 0 disables it and zeroes the quantity.
                _txtParentItem.Tag = value;
                _txtChildQty.Enabled = (value > 0);
                if (value == 0) _txtChildQty.Value = 0;
            }
        }

        double ISpecialTabStandardItemDetailViewModel.ParentQuantity
        {
            get { return Convert.ToDouble(_txtChildQty.Value); }
            set { _txtChildQty.Value = value; }
        }

        public string ItemMessageName
        {
            get { return _txtItemMessage.Text; }
            set { _txtItemMessage.Text = value; }
        }

        /// <summary>
        /// The message id is kept in the Tag of the same text box that shows the message name.
        /// </summary>
        int ISpecialTabStandardItemDetailViewModel.ItemMessageId
        {
            get { return Convert.ToInt32(_txtItemMessage.Tag); }
            set
            {
                _txtItemMessage.Tag = value;
                // An id of 0 clears the displayed name; any other id leaves the text for
                // ItemMessageName to supply, so setting the id to 0 after the name erases it.
                if (value == 0) _txtItemMessage.Text = "";
            }
        }

        string ISpecialTabStandardItemDetailViewModel.BinLocation
        {
            get { return _txtBinLocation.Text; }
            set { _txtBinLocation.Text = value; }
        }

        double ISpecialTabStandardItemDetailViewModel.Weight
        {
            get { return Convert.ToDouble(_txtWeight.Value); }
            set { _txtWeight.Value = value; }
        }

        string ISpecialTabStandardItemDetailViewModel.Notes
        {
            get
            {
                // A null editor value converts to an empty string rather than null.
                return Convert.ToString(_txtNotes.Value);
            }
            set { _txtNotes.Value = value; }
        }

        string ISpecialTabStandardItemDetailViewModel.Picture
        {
            get { return _txtPicture.Text; }
            set
            {
                // The text keeps the stored file name; only the preview image depends on whether
                // that file can be found.
                _txtPicture.Text = value;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // The name is taken relative to the default image folder, so "shirt.jpg"
                    // resolves to that folder's shirt.jpg; a rooted path makes Path.Combine ignore
                    // the folder.
                    var picturePath = Path.Combine(ImageHelper.GetDefaultImagePath(), value);
                    // A missing file clears the preview instead of failing, as does a blank name
                    // below.
                    if (File.Exists(picturePath)) _picItem.BackgroundImage = Image.FromFile(picturePath);
                    else _picItem.BackgroundImage = null;
                }
                else
                {
                    _picItem.BackgroundImage = null;
                }
            }
        }

        bool IOptionsTabStandardItemDetailViewModel.PriceMustBeEntered
        {
            get { return _chkEnterPrice.Checked; }
            set { _chkEnterPrice.Checked = value; }
        }

        bool IOptionsTabStandardItemDetailViewModel.FoodStampable
        {
            get { return _chkFoodStamp.Checked; }
            set { _chkFoodStamp.Checked = value; }
        }

        bool IOptionsTabStandardItemDetailViewModel.QuantityEntryNotAllowed
        {
            get { return _chkQtyAtPOS.Checked; }
            set { _chkQtyAtPOS.Checked = value; }
        }

        bool IOptionsTabStandardItemDetailViewModel.ItemNotDiscountable
        {
            get { return _chkItemDiscountatPOS.Checked; }
            set { _chkItemDiscountatPOS.Checked = value; }
        }

        bool IOptionsTabStandardItemDetailViewModel.WebItem
        {
            get { return _chkWebsite.Checked; }
            set { _chkWebsite.Checked = value; }
        }

        bool IOptionsTabStandardItemDetailViewModel.Inactive
        {
            get { return _chkInactive.Checked; }
            set { _chkInactive.Checked = value; }
        }

        bool IOptionsTabStandardItemDetailViewModel.BlockSales
        {
            get { return _chkBlockSale.Checked; }
            set
            {
                _chkBlockSale.Checked = value;
                // After the check box changes, UpdateOptionsControls is called to bring the rest
                // of the options tab in line with the new block settings.
                UpdateOptionsControls();
            }
        }

        string IOptionsTabStandardItemDetailViewModel.BlockSalesReason
        {
            get { return _txtReason.Text; }
            set { _txtReason.Text = value; }
        }

        bool IOptionsTabStandardItemDetailViewModel.BlockSalesForPeriod
        {
            get { return _optBlockPeriod.Checked; }
            set
            {
                _optBlockPeriod.Checked = value;
                // Choosing the period option also refreshes the dependent controls.
                UpdateOptionsControls();
            }
        }

        DateTime? IOptionsTabStandardItemDetailViewModel.BlockSalesBeforeDate
        {
            // Both block dates go through GetDateWithCheck and SetDateWithCheck with their own
            // date picker.
            get { return GetDateWithCheck(_dtpBlockBefore); }
            set { SetDateWithCheck(_dtpBlockBefore, value); }
        }

        DateTime? IOptionsTabStandardItemDetailViewModel.BlockSalesAfterDate
        {
            get { return GetDateWithCheck(_dtpBlockAfter); }
            set { SetDateWithCheck(_dtpBlockAfter, value); }
        }

        bool IOptionsTabStandardItemDetailViewModel.BlockSalesWithSchedule
        {
            get { return _optBlockSchedule.Checked; }
            set
            {
                // Choosing the schedule option also refreshes the dependent controls.
                _optBlockSchedule.Checked = value;
                UpdateOptionsControls();
            }
        }

        int IOptionsTabStandardItemDetailViewModel.BlockSalesScheduleID
        {
            // The schedule id is read and written through the combo's GetValue and SetValue
            // helpers.
            get { return _cmbBlockSchedule.GetValue<int>(); }
            set { _cmbBlockSchedule.SetValue(value); }
        }

        IdAndName[] IOptionsTabStandardItemDetailViewModel.BlockSalesSchedules
        {
            // The returned array includes the leading NONE entry, so it holds one more item than
            // was assigned.
            get { return (IdAndName[])_cmbBlockSchedule.DataSource; }
            set
            {
                // An entry with id 0 named NONE is put in front and selected, so a new list starts
                // with no schedule chosen. Two schedules become three entries. Concat throws if
                // the assigned list is null.
                _cmbBlockSchedule.DataSource = new IdAndName[] { new IdAndName(0, "NONE") }.Concat(value).ToArray();
                _cmbBlockSchedule.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Prepares one store-tab grid column. Every column becomes ActivateOnly; the three id
        /// columns are hidden, StoreName gets the store caption and the given read-only back color,
        /// and other columns get no further change.
        /// </summary>
        private void InitializeCommonStoreTabFields(UltraGridColumn col, Color readOnlyColor)
        {
            col.CellActivation = Activation.ActivateOnly;

            switch (col.Key)
            {
                case "ItemDynamicID":
                case "ItemID":
                case "StoreID":
                    col.Hidden = true;
                    break;
                case "StoreName":
                    col.Header.Caption = AppResource.COL_STOREID;
                    col.CellAppearance.BackColor = readOnlyColor;
                    break;
            }
        }

    }
}
