/*
 * Configures the sales tax list grid and opens a modal SalesTaxesDetailForm to add or edit a tax.
 * Initialize must be called first, so that OpenAddOrEditDiscountForm has the controller and parent
 * form. The layout handler enables multi-column sorting from header clicks and fit-to-width
 * columns, and captions the nine known columns. Money columns are formatted as currency with the
 * configured number of decimals, and the percentage column goes through an input mask. Every other
 * column is hidden and also excluded from the column chooser.
 */
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Manager.WinUI.Forms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.Central.Manager.WinUI.Helper;
using Infragistics.Win.UltraWinMaskedEdit;
using ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public class SalesTaxesGridSubViewManager : IGridSubViewManger
    {
        private Form _parentForm;
        private IGridController _controller;
        public void AddRecord()
        {
            OpenAddOrEditDiscountForm(0);
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Item Taxes hasn't been implemented yet");
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
            // Unboxes the ID cell to int, so a null or non-int value throws.
            OpenAddOrEditDiscountForm((int)rowData[SalesTaxModel.Property.ID]);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotImplementedException();
        }

        public void Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        public Task OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            layout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            // Built once before the loop and shared by FixedAmount, ItemMaximum and ItemMinimum.
            // If NumberOfDigitsAfterDecimal returns 2, the format is "c2", a .NET currency format
            // that shows 12.5 as 12.50 with the current culture's currency symbol.
            string format = string.Format("c{0}",Global.NumberOfDigitsAfterDecimal(false));
            // Percentage uses an input mask taken from the shared window settings rather than a
            // format string.
            string mask = FormHelper.GetWindowSetting_PercentMask(false);
            foreach (var col in layout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case SalesTaxModel.Property.Code:
                        col.Header.Caption = AppResource.COL_CAP_CODE;
                        break;
                    case SalesTaxModel.Property.Description:
                        col.Header.Caption = AppResource.DESCRIPTION_CAPTION;
                        break;
                    case SalesTaxModel.Property.FixedAmount:
                        col.Header.Caption = AppResource.LBL_FIXED_AMT;
                        col.Format = format;
                        break;
                    case SalesTaxModel.Property.Percentage:
                        col.Header.Caption = AppResource.LBL_RPT_PERCENTAGE;
                        col.MaskInput = mask;
                        // IncludeLiterals makes the mask's literal characters part of the
                        // displayed text.
                        col.MaskDisplayMode = MaskMode.IncludeLiterals;
                        break;
                    case SalesTaxModel.Property.UsePartialDollar:
                        col.Header.Caption = AppResource.COL_USE_PARTIAL;
                        break;
                    case SalesTaxModel.Property.ItemMaximum:
                        col.Header.Caption = AppResource.COL_ITEM_MAX;
                        col.Format = format;
                        break;
                    case SalesTaxModel.Property.IncludePreviousTax:
                        col.Header.Caption = AppResource.COL_INCLUDE_PREVIOUS_TAX;
                        break;
                    case SalesTaxModel.Property.ItemMinimum:
                        col.Header.Caption = AppResource.COL_ITEM_MIN;
                        col.Format = format;
                        break;
                    case SalesTaxModel.Property.ApplyOverMinimum:
                        col.Header.Caption = AppResource.COL_APPLY_OVER_MIN;
                        break;
                    // Unlike the managers whose default case only hides, columns landing here
                    // cannot be brought back from the column chooser.
                    default:
                        col.Hidden = true;
                        col.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        break;
                }
            }

            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            return null;
        }

        /// <summary>
        /// ShowDialog blocks until the form closes, and its result is not read.
        /// </summary>
        private void OpenAddOrEditDiscountForm(int id)
        {
            // Id 0 from AddRecord requests a new tax.
            DetailContext model = _controller.GenerateDataContextForRowWithId(id, false);

            var salesTaxForm = new SalesTaxesDetailForm(model) { Owner = _parentForm};

            salesTaxForm.ShowDialog();

        }
    }
}
