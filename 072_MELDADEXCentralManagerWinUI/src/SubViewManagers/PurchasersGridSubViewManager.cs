/*
 * Links a purchaser list grid to a modal PurchaserDetailForm and sets the grid's column captions.
 * OnListGridInitializeLayoutAsync is implemented twice. Calls made through IGridSubViewManger
 * reach the explicit implementation, which captions the known columns and hides the sync and audit
 * fields. The public method with the same name runs only when it is called on the class type.
 * AddRecord and EditRecord share one form path through the stored controller.
 */
using rrGrid = MELDADEX.APP.Forms.rrListLayout;

using System.Collections.Generic;
using System.Threading.Tasks;

using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.ViewModels;

using CMResources = MELDADEX.APP.Resources.AppResource;
using Form = System.Windows.Forms.Form;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers {
    public sealed class PurchasersGridSubViewManager : IGridSubViewManger{

        private Form _parentForm;
        private IGridController _manipulator;

        public void Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _manipulator = controller;
        }

        /// <summary>
        /// Requires Initialize to have run first. The dialog's data context comes from the
        /// controller for the given ID, which is 0 when called from AddRecord. The call blocks
        /// until the dialog closes.
        /// </summary>
        private void OpenAddOrEditPurchaserForm(int id)
        {            
            var PurchaserDataContext = _manipulator.GenerateDataContextForRowWithId(id);
            var PurchaserForm = new WinUI.Forms.PurchaserDetailForm(PurchaserDataContext)
            {
                Owner = _parentForm
            };

            PurchaserForm.ShowDialog();
        }

        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {            
            foreach (var column in layout.Bands[0].Columns)
            {
                // Columns that aren't listed keep their default visibility. Only ID is also
                // removed from the column chooser.
                switch (column.Key)
                {
                    case "ID":
                        column.Hidden = true;
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        break;

                    case "Code":
                        column.Header.Caption = CMResources.FRM_SELECT_CODE;
                        break;

                    case "Name":
                        column.Header.Caption = CMResources.FRM_SELECT_NAME;
                        break;

                    case "Telephone":
                        column.Header.Caption = CMResources.SALESREP_COLUMN_TELEPHONE;
                        break;

                    case "Inactive":
                        column.Header.Caption = CMResources.CARD_COLUMN_INACTIVE;
                        break;

                    // These four columns are hidden but stay in the column chooser, so the user
                    // can show them again.
                    case "HQId": 
                    case "SyncGuid":
                    case "LastUpdated":
                    case "DBTimeStamp":
                        column.Hidden = true;                                              
                        break;

                    default:
                        break;
                }                
            }

            return Task.FromResult(0);
        }

        public rrGrid GetGridLayout()
        {
            return null;
        }

        public void AddRecord()
        {
            OpenAddOrEditPurchaserForm(0);
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
            
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
            // The ID in the row data must be a boxed int. Otherwise the unboxing throws.
            OpenAddOrEditPurchaserForm((int)rowData["ID"]);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// This method is reached only through a PurchasersGridSubViewManager reference. The loop
        /// stops after the first column in every case. That column is hidden only if its key is ID,
        /// and all later columns are left unchanged.
        /// </summary>
        public Task OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            foreach (var column in layout.Bands[0].Columns)
            {
                if (column.Key != "ID")
                {
                    break;
                }

                column.Hidden = true;
                break;
            }

            return Task.FromResult(0);
        }
    }
}
