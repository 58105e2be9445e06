/*
 * Connects the schedule list grid to the schedule detail dialog: it captions the two visible
 * columns, supplies a default layout and opens the dialog for add and edit. Initialize must run
 * first, storing the owner form and the controller. Edit and add both go through
 * OpenAddOrEditScheduleForm; add passes ID 0 and edit passes the row's ID.
 */
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public sealed class SchedulesGridSubViewManager : IGridSubViewManger
    {
        #region Fields

        private Form _parentForm;
        private IGridController _controller;

        #endregion

        public void Initialize(Form parentForm, IGridController controller)
        {
            this._parentForm = parentForm;
            this._controller = controller;
        }

        #region Implementation of IGridSubViewManger

        /// <summary>
        /// All columns become read-only. Only Description and Increment stay visible, every other
        /// key is hidden and kept out of the column chooser, and the last column stretches to fill
        /// the grid. The work is synchronous, so a finished task is returned.
        /// </summary>
        public Task OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            foreach (UltraGridColumn column in layout.Bands[0].Columns)
            {
                column.CellActivation = Activation.NoEdit;

                switch (column.Key)
                {
                    case "Description":
                        column.Header.Caption = MELDADEX.APP.Resources.AppResource.DESCRIPTION_CAPTION;
                        break;
                    case "Increment":
                        column.Header.Caption = MELDADEX.APP.Resources.AppResource.COL_INCREMENT;
                        break;
                    default:
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;
                }
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Builds one band of three columns, each given a key, width and three boolean flags.
        /// </summary>
        public rrListLayout GetGridLayout()
        {
            rrListLayout listLayout = new rrListLayout();
            rrGridBand band = listLayout.AddBand();
            band.AddColumn("ID",            100, false, true, false);
            band.AddColumn("Description",   150, true, false, false);
            band.AddColumn("Increment",     200, false, true, false);
            return listLayout;
        }

        /// <summary>
        /// The row must hold "ID" as a boxed int; a missing key throws KeyNotFoundException and
        /// another boxed type throws InvalidCastException.
        /// </summary>
        public void EditRecord(IDictionary<string, object> rowData)
        {
            OpenAddOrEditScheduleForm((int)rowData["ID"]);
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Schedule hasn't been implemented yet");
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotImplementedException();
        }

        public void AddRecord()
        {
            this.OpenAddOrEditScheduleForm(0);
        }

        #endregion

        /// <summary>
        /// The controller must implement IParentGridManipulator. The context it builds for the
        /// given ID fills a modal ScheduleDetailForm owned by the grid's form.
        /// </summary>
        private void OpenAddOrEditScheduleForm(int id)
        {
            //add or edit mode based on row data
            new ScheduleDetailForm(
                    ((IParentGridManipulator) this._controller).GenerateDataContextForRowWithId(id, false))
                {Owner = _parentForm}
                .ShowDialog();
        }
    }
}
