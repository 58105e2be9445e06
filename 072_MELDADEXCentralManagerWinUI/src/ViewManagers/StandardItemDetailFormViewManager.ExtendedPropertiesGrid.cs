/*
 * Keeps the item detail form's extended-property grid and its dependent editors in line with two
 * flags, WholeNumber and DoNotAllowEditUnitOfMeasure. The format method walks the grid rows and
 * locks WholeNumber to false for stock items. The reset method sets both flags back to false. The
 * property-changed handler reacts to the controller's extended object by switching the quantity
 * editors between integer and decimal masks, or by toggling whether the unit-of-measure box is
 * read-only. Rows are matched by the text of their PropertyName cell, so these strings must match
 * both the grid data and the raised property names.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Common;
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Enums;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class StandardItemDetailFormViewManager : IViewManager<StandardItemDetailForm>, IStandardItemDetailViewModel
    {
        #region Methods

        private void FrmCreateItem_FormatExtendedGrid(object obj)
        {
            // Anything other than an UltraGrid, including null, leaves the grid untouched.
            UltraGrid _grdExtended = obj as UltraGrid;
            if (_grdExtended == null) return;

            foreach (UltraGridRow row in _grdExtended.DisplayLayout.Rows)
            {
                switch (Convert.ToString(row.Cells["PropertyName"].Value))
                {
                    case "WholeNumber":
                        // Stock items cannot be whole-number items, so the flag is cleared and the
                        // row is disabled to stop the user turning it back on. Any other item type
                        // re-enables editing, which undoes an earlier lock when the selected type
                        // changes.
                        if ((ItemType)_cmbItemType.SelectedItem.DataValue == ItemType.StockItem)
                        {
                            row.Cells["Value"].Value = false;
                            row.Activation = Activation.Disabled;
                        }
                        else
                            row.Activation = Activation.AllowEdit;

                        break;

                    // This row gets no formatting and keeps whatever activation state it already
                    // has.
                    case "DoNotAllowEditUnitOfMeasure":
                        break;
                }
            }
        }

        private void FrmCreateItem_ResetExtendedGrid(UltraGrid obj)
        {
            UltraGrid _grdExtended = obj;
            if (_grdExtended == null) return;

            foreach (UltraGridRow row in _grdExtended.DisplayLayout.Rows)
            {
                // Both known flags go back to false, while rows with any other name keep their
                // values.
                switch (Convert.ToString(row.Cells["PropertyName"].Value))
                {
                    case "WholeNumber":
                        row.Cells["Value"].Value = false;
                        break;

                    case "DoNotAllowEditUnitOfMeasure":
                        row.Cells["Value"].Value = false;
                        break;
                }
            }
        }

        private void ExtendedObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "WholeNumber":
                    if (_controller.ExtendedObject.WholeNumber)
                    {
                        _txtAvailable.MaskInput = "nnnnnnnnnnn";
                        // Keeps only the integer part of the current value. For text 12.75, the
                        // part before the first '.' is 12, so the editor holds 12 instead of 13.
                        _txtAvailable.Value = double.Parse(_txtAvailable.Value.ToString().Split('.')[0]);

                        _txtOnHand.MaskInput = "nnnnnnnnnnn";
                        _txtOnHand.Value = double.Parse(_txtOnHand.Value.ToString().Split('.')[0]);

                        _txtBuydownqty.MaskInput = "nnnnnnnnnnn";
                        _txtBuydownqty.Value = double.Parse(_txtBuydownqty.Value.ToString().Split('.')[0]);

                        var gridColumn = _grdPriceTable.DisplayLayout.Bands[0].Columns["Quantity"];
                        gridColumn.MaskInput = "nnnnnnnnnnn";
                        gridColumn.Format = FormHelper.GetWindowSetting_GridNumberMask();
                    }
                    else
                    {
                        // Setting the numeric type back to Double lets these editors accept
                        // fractions again under a decimal mask.
                        _txtAvailable.NumericType = NumericType.Double;
                        _txtAvailable.MaskInput = "{LOC}-nnnnnnnnnnnn.nn";

                        _txtOnHand.NumericType = NumericType.Double;
                        _txtOnHand.MaskInput = FormHelper.GetWindowSetting_NumberMask(false);

                        _txtBuydownqty.NumericType = NumericType.Double;
                        _txtBuydownqty.MaskInput = FormHelper.GetWindowSetting_NumberMask(false);

                        var gridColumn = _grdPriceTable.DisplayLayout.Bands[0].Columns["Quantity"];
                        gridColumn.MaskInput = "{LOC}-nnnnnnnnnnnn.nn";
                        gridColumn.Format = FormHelper.GetDoubleFormat(0);
                    }
                    break;

                // Any other property name is ignored, and placing default before the last case
                // does not change which case matches.
                default:
                    break;

                case "DoNotAllowEditUnitOfMeasure":
                    // The text box follows the flag directly: true makes the unit of measure
                    // read-only, and false makes it editable.
                    _txtUOM.ReadOnly = _controller.ExtendedObject.DoNotAllowEditUnitOfMeasure;
                    break;
            }
        }

        #endregion
    }
}
