/*
 * Configures the item tax list grid and opens a modal ItemTaxesDetailForm to add or edit a tax.
 * OpenAddOrEditDiscountForm needs the parent form and controller stored by Initialize; AddRecord
 * calls it with id 0 and EditRecord with the row's ID. The layout handler enables multi-column
 * sorting from header clicks and fits all columns to the grid width. It captions Code and
 * Description, hides ID both from view and from the column chooser, and hides any other column.
 */
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public class ItemTaxesGridSubViewManager : IGridSubViewManger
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
            // Unboxes the ID cell to int, so a null or differently typed value throws before any
            // form opens.
            OpenAddOrEditDiscountForm((int)rowData[ItemTaxModel.Property.ID]);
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
            // Only the first band is touched. The default case hides a column but leaves it in the
            // column chooser.
            foreach (var col in layout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case ItemTaxModel.Property.ID:
                        col.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        col.Hidden = true;
                        break;
                    case ItemTaxModel.Property.Code:
                        col.Header.Caption = AppResource.FRM_SELECT_CODE;
                        break;
                    case ItemTaxModel.Property.Description:
                        col.Header.Caption = AppResource.FLD_ITEM_DESC;
                        break;
                    default:
                        col.Hidden = true;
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
        /// Modal: execution resumes only after the dialog closes, and the dialog result is not
        /// checked.
        /// </summary>
        private void OpenAddOrEditDiscountForm(int id)
        {
            DetailContext model = _controller.GenerateDataContextForRowWithId(id, false);

            var itemTaxForm = new ItemTaxesDetailForm(model) { Owner = _parentForm };

            itemTaxForm.ShowDialog();

        }
    }
}
