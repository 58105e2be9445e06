/*
 * Connects a charges grid to a detail dialog and sets how that grid looks. Initialize stores the
 * owning form and the grid controller. AddRecord and EditRecord both go through
 * OpenAddOrEditChargeForm, which asks the controller for a data context for a row ID and shows it
 * in a modal ChargesDetailForm. The layout method sets sorting and column fit, captions four known
 * columns and hides every other column.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;

using CMResources = MELDADEX.APP.Resources.AppResource;


namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public sealed class ChargesGridSubViewManager : IGridSubViewManger
    {
        private Form _parentForm;
        private IGridController _manipulator;

        public void Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _manipulator = controller;
        }

        /// <summary>
        /// Builds the dialog's data context through the controller and blocks until the user closes
        /// the dialog. Initialize must have run first, or the controller field is still null.
        /// </summary>
        private void OpenAddOrEditChargeForm(int id)
        {            
            var chargeDataContext = _manipulator.GenerateDataContextForRowWithId(id);
            var chargeForm = new ChargesDetailForm(chargeDataContext)
            {
                Owner = _parentForm
            };

            chargeForm.ShowDialog();
        }

        public void AddRecord()
        {
            // Passes 0 where EditRecord passes a real row ID; the controller decides what context
            // an ID of 0 produces.
            OpenAddOrEditChargeForm(0);
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying discount hasn't been implemented yet");
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
            // Unboxing needs the ID to be a boxed int. A missing key, a null value or another
            // numeric type such as long throws.
            OpenAddOrEditChargeForm((int)rowData["ID"]);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new System.NotImplementedException();
        }

        public Task OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // A header click asks for a single-column external sort rather than having the grid
            // reorder the rows itself.
            layout.Override.HeaderClickAction = HeaderClickAction.ExternalSortSingle;
            layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            
            foreach (var column in layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "ID":
                        // ID is hidden and also left out of the column chooser, so the user can't
                        // show it again. Columns hidden by the default branch stay in the chooser.
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;

                    case "Code":
                        column.Header.Caption = CMResources.FRM_SELECT_CODE;
                        break;

                    case "Description":
                        column.Header.Caption = CMResources.FLD_ITEM_DESC;
                        break;

                    case "Inactive":
                        column.Header.Caption = CMResources.LBL_INACTIVE;
                        break;
                    
                    default:
                        column.Hidden = true;
                        break;
                }
            }

            // All of the work is synchronous, so an already completed task is returned.
            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            return null;
        }
    }
}
