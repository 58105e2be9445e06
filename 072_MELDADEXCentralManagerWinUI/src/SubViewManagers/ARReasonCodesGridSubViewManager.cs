/*
 * Configures the reason code list grid and sends the grid's add and edit commands to a reason code
 * detail form. Initialize must run first, because AddRecord and EditRecord ask the stored
 * controller for the form's data context. OnListGridInitializeLayoutAsync sets captions and widths
 * for the Code, Name, Inactive and Type columns and hides every other column. GetGridLayout
 * describes the same four columns in positions 0 to 3.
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

    public class ARReasonCodesGridSubViewManager : IGridSubViewManger
    {
        #region Fields
        private Form _parentForm;
        private IGridController _controller;
        #endregion Fields


        #region Methods
        public void AddRecord()
        {
            // Passes id 0 in place of a row's ID; the controller alone decides what context that
            // id produces.
            OpenAddOrEditReasonCodeForm(0);
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Reason code hasn't been implemented yet");
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
            // The unboxing cast needs the ID value boxed as an int; a long, a string or null
            // throws instead of converting.
            OpenAddOrEditReasonCodeForm((int)rowData["ID"]);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
        }

        public void Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        public Task OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // Only the first band is configured. ID and SyncGuid are hidden and kept out of the
            // column chooser, while the default case hides unlisted columns but leaves them in the
            // chooser.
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

                    case "Type":
                        col.Width = 150;
                        col.Header.Caption = AppResource.COL_CAPTION_TYPE;
                        break;

                    case "SyncGuid":
                        col.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        col.Hidden = true;
                        break;

                    default:
                        col.Hidden = true;
                        break;
                }
            }
            // Returns a task that is already complete, because all the layout work above runs
            // synchronously.
            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            rrListLayout resultLayout = new rrListLayout();
            rrGridBand targetBand = resultLayout.AddBand();
            targetBand.AddColumn(new rrGridColumn("Code", 0, 100, true, true, false));
            targetBand.AddColumn(new rrGridColumn("Name", 1, 200, true, true, false));
            targetBand.AddColumn(new rrGridColumn("Inactive", 2, 70, true, false, false));
            targetBand.AddColumn(new rrGridColumn("Type", 3, 80, true, false, false));
            return resultLayout;
        }

        private void OpenAddOrEditReasonCodeForm(int id)
        {
            // Builds the detail form from the controller's context for the given id.
            ARReasonCodeDetailForm detailform = new ARReasonCodeDetailForm(_controller.GenerateDataContextForRowWithId(id));
        }
        #endregion
    }
}
