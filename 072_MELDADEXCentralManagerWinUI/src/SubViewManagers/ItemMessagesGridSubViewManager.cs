/*
 * Sets up the item messages list grid and opens a modal ItemMessageDetailForm to add or edit a
 * message. Initialize stores the parent form and grid controller that OpenAddOrEditItemMessageForm
 * uses later, so it must run first. The layout handler turns on multi-column sorting from header
 * clicks and stretches the columns to the grid width. It captions Title, AgeLimit and Message and
 * hides every other column. GetGridLayout supplies a separate one-band description with Title and
 * Message columns.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Manager.WinUI.Forms;
using ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public sealed class ItemMessagesGridSubViewManager : IGridSubViewManger
    {
        private Form _parentForm;
        private IGridController _manipulator;
        public void Initialize(Form parentForm, IGridController manipulator)
        {
            _parentForm = parentForm;
            _manipulator = manipulator;
        }

        /// <summary>
        /// Loops over the first band only. ID is both hidden and kept out of the column chooser,
        /// while the default case only hides a column, so a user can still show any other unlisted
        /// column.
        /// </summary>
        public Task OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            layout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            foreach (var col in layout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case ItemMessageModel.Property.Title:
                        col.Header.Caption = AppResource.RECEIPTFORMAT_LBL_TITLE;
                        break;
                    case ItemMessageModel.Property.AgeLimit:
                        col.Header.Caption = AppResource.COL_AGE_LIMIT;
                        break;
                    case ItemMessageModel.Property.Message:
                        col.Header.Caption = AppResource.COL_MESSAGE;
                        break;
                    case ItemMessageModel.Property.ID:
                        col.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        col.Hidden = true;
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
            // Only two columns are declared here, Title then Message, and each takes its localized
            // caption text as the first argument. AgeLimit, which the grid above captions, is not
            // part of this layout.
            var gridLayout = new rrListLayout();
            var band = gridLayout.AddBand();

            band.AddColumn(new rrGridColumn(AppResource.RECEIPTFORMAT_LBL_TITLE, 0, 150, true, true, false));
            band.AddColumn(new rrGridColumn(AppResource.COL_MESSAGE, 1, 400, true, true, false));

            return gridLayout;
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
            // The ID cell is unboxed directly to int, so a null or non-int value throws before any
            // form opens.
            OpenAddOrEditItemMessageForm((int)rowData[ItemMessageModel.Property.ID]);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotImplementedException();
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Item Message hasn't been implemented yet");
        }

        public void AddRecord()
        {
            OpenAddOrEditItemMessageForm(0);
        }


        /// <summary>
        /// AddRecord passes 0 and EditRecord passes the row's ID. The call blocks in ShowDialog
        /// until the user closes the form.
        /// </summary>
        private void OpenAddOrEditItemMessageForm(int id)
        {
            DetailContext model = _manipulator.GenerateDataContextForRowWithId(id, false);

            var itemMessageForm = new ItemMessageDetailForm(model) { Owner = _parentForm };

            itemMessageForm.ShowDialog();
        }
    }
}
