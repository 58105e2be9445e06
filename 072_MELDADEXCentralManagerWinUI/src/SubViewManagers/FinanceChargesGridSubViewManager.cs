/*
 * Configures the finance charge list grid and sends the add and edit commands to a finance charge
 * detail form. Initialize must run first, because both commands ask the stored controller for the
 * form's data context. OnListGridInitializeLayoutAsync sets captions and widths for six columns
 * and hides every other one. GetGridLayout lists the same six columns in positions 0 to 5.
 */
namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    using Infragistics.Shared;
    using Infragistics.Win.UltraWinGrid;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using ViewModels;
    using Forms.Layout;
    using APP.Resources;
    using Forms;

    public class FinanceChargesGridSubViewManager : IGridSubViewManger
    {
        #region Fields
        private Form _parentForm;
        private IGridController _controller;
        #endregion Fields

        #region Methods

        public void AddRecord()
        {
            // Uses id 0 in place of a row ID; the controller decides what context is built for it.
            OpenAddOrEditFinanceChargesForm(0);
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Finance charges hasn't been implemented yet");
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
            // The unboxing cast needs the ID boxed as an int; a long or null throws instead of
            // converting.
            OpenAddOrEditFinanceChargesForm((int)rowData["ID"]);
        }

        public void Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
        }

        public Task OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // Only the first band's columns are configured. For example, a column keyed Rate is
            // not listed, so it falls to the default case and, like ID and SyncGuid, is hidden and
            // removed from the column chooser.
            foreach (var col in layout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case "ID":
                        col.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        col.Hidden = true;
                        break;

                    case "Code":
                        col.Width = 150;
                        col.Header.Caption = AppResource.FRM_SELECT_CODE;
                        break;

                    case "Name":
                        col.Width = 200;
                        col.Header.Caption = AppResource.FRM_SELECT_NAME;
                        break;

                    case "Inactive":
                        col.Width = 100;
                        col.Header.Caption = AppResource.CARD_COLUMN_INACTIVE;
                        break;

                    case "ApplyToFinCharge":
                        col.Width = 150;
                        col.Header.Caption = AppResource.COL_APPLY_TO_FIN_CHARGE;
                        break;

                    case "MinimumCharge":
                        col.Width = 150;
                        col.Header.Caption = AppResource.COL_MIN_CHARGE;
                        break;

                    case "AnnualInterestRate":
                        col.Width = 150;
                        col.Header.Caption = AppResource.COL_ANNUAL_INTREST_RATE;
                        break;

                    case "SyncGuid":
                        col.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        col.Hidden = true;
                        break;

                    default:
                        col.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        col.Hidden = true;
                        break;
                }
            }
            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            // Describes one band whose columns take positions 0 to 5 in the order added. The
            // widths given here are separate from the ones OnListGridInitializeLayoutAsync sets on
            // the live grid.
            rrListLayout resultLayout = new rrListLayout();
            rrGridBand targetBand = resultLayout.AddBand();
            targetBand.AddColumn(new rrGridColumn("Code", 0, 100, true, true, false));
            targetBand.AddColumn(new rrGridColumn("Name", 1, 200, true, true, false));
            targetBand.AddColumn(new rrGridColumn("Inactive", 2, 70, true, false, false));
            targetBand.AddColumn(new rrGridColumn("ApplyToFinCharge", 3, 80, true, false, false));
            targetBand.AddColumn(new rrGridColumn("MinimumCharge", 4, 80, true, false, false));
            targetBand.AddColumn(new rrGridColumn("AnnualInterestRate", 5, 60, true, false, false));
            return resultLayout;
        }

        private void OpenAddOrEditFinanceChargesForm(int id)
        {
            // Passes the controller's context for the given id straight to the form constructor.
            FinanceChargeDetailForm detailform = new FinanceChargeDetailForm(_controller.GenerateDataContextForRowWithId(id));
        }

        #endregion
    }
}
