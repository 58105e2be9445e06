/*
 * Configures the statement-types grid and opens StatementTypeDetailForm modally for adding or
 * editing. Initialize must run first, because OpenAddOrEditStatementTypeForm reads the stored
 * controller and parent form. Editing takes the row's "ID", and adding passes 0. Unlike the
 * shipping and store-group managers, this one also builds an explicit column layout in
 * GetGridLayout. It sets fixed widths instead of auto-fitting, and every column it does not list
 * ends up hidden and kept out of the column chooser.
 */
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using Infragistics.Win.UltraWinGrid;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading.Tasks;
using System;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    /// <summary>
    /// Manager class for handling the statement types grid container.
    /// </summary>
    /// This manager is made to handle the tab for statement types in the 
    /// <see cref="TablesMasterForm"/>.
    public class StatementTypesGridSubViewManager : IGridSubViewManger
    {
        /// <summary>
        /// Assigned only in Initialize; they are null until it runs.
        /// </summary>
        private Form _parentForm;
        private IGridController _controller;

        public void AddRecord()
        {
            // Zero replaces a row ID, so adding and editing share the same form path.
            OpenAddOrEditStatementTypeForm(0);
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Statement type hasn't been implemented yet");
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
            // Throws if "ID" is missing or its value is not a boxed int.
            OpenAddOrEditStatementTypeForm((int) rowData["ID"]);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotSupportedException();
        }

        public void Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        public Task OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // Only the root band's columns are touched; any child bands keep their defaults.
            foreach (var column in layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "ID":
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;
                    case "Code":
                        // These widths are set on the grid itself and are separate from the widths
                        // passed in GetGridLayout; for example, Code is 200 here and 100 there.
                        column.Width = 200;
                        column.Header.Caption = AppResource.COL_CAP_CODE;
                        break;
                    case "Name":
                        column.Width = 400;
                        column.Header.Caption = AppResource.FRM_SELECT_NAME;
                        break;
                    case "Inactive":
                        column.Width = 100;
                        column.Header.Caption = AppResource.CARD_COLUMN_INACTIVE;
                        break;
                    case "DataSet":
                        column.Width = 100;
                        column.Header.Caption = AppResource.LBL_DATASET;
                        break;
                    case "Customized":
                        column.Width = 100;
                        column.Header.Caption = AppResource.LBL_CUSTOMIZED;
                        break;
                    // SyncGuid is hidden and excluded just as ID is, so neither can be restored
                    // from the column chooser.
                    case "SyncGuid":
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;
                    // Unlisted columns are both hidden and excluded, so the chooser offers only
                    // the five captioned columns.
                    default:
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;
                }
            }

            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            // Builds a single band in display order Code, Name, DataSet, Customized, Inactive; ID
            // and SyncGuid are not part of it.
            var layout = new rrListLayout();
            var mainBand = layout.AddBand();

            mainBand.AddColumn("Code", 100, true, true);
            mainBand.AddColumn("Name", 200, true, true);
            mainBand.AddColumn("DataSet", 150, true, true);
            // Customized and Inactive pass three arguments where the first three columns pass
            // four.
            mainBand.AddColumn("Customized", 70, true);
            mainBand.AddColumn("Inactive", 70, true);

            return layout;
        }

        private void OpenAddOrEditStatementTypeForm(int id)
        {
            var form = new StatementTypeDetailForm(_controller.GenerateDataContextForRowWithId(id,false))
            {
                Owner = _parentForm
            };
            // Blocks until the detail form closes; Owner keeps it tied to the parent form.
            form.ShowDialog();
        }
    }
}
