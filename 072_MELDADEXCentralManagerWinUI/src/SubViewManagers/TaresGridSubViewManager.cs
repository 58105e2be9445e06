/*
 * Sets up the tares grid as three ordered, masked columns and opens TaresDetailForm modally for
 * adding or editing. Initialize must run first, because the stored controller builds the form's
 * data context from an id: 0 when adding, and the row's "ID" when editing. Label, Weight and
 * Percent get captions, fixed positions and input masks. Every other column, including ID, is
 * hidden and kept out of the column chooser.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    /// <summary>
    /// Manager class for handling the tares grid container.
    /// </summary>
    /// This manager is made to handle the tab for tares in the 
    /// <see cref="TablesMasterForm"/>.
    public sealed class TaresGridSubViewManager : IGridSubViewManger
    {
        /// <summary>
        /// Assigned only in Initialize and used when the detail form is built.
        /// </summary>
        private Form _parentForm;
        private IGridController _controller;

        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // Only root-band columns are configured.
            foreach (var column in layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "Label":
                        column.Header.Caption = AppResource.LBL_LABEL;
                        // VisiblePosition fixes the order Label, Weight, Percent regardless of the
                        // data source's column order.
                        column.Header.VisiblePosition = 0;
                        break;
                    case "Weight":
                        column.Header.Caption = AppResource.COL_FIXED;
                        column.Header.VisiblePosition = 1;
                        // The n placeholders allow up to eight digits before the point and four
                        // after, so 12345678.1234 fits but a ninth integer digit does not.
                        column.MaskInput = "nnnnnnnn.nnnn";
                        break;
                    case "Percent":
                        column.Header.Caption = AppResource.LBL_PERCENTTEXT;
                        column.Header.VisiblePosition = 2;
                        // Same digit limits as Weight, followed by a literal percent sign.
                        column.MaskInput = "nnnnnnnn.nnnn%";
                        // IncludeLiterals keeps the "%" and decimal point in the displayed text,
                        // so the grid shows the sign and not just the digits.
                        column.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                        break;
                    // There is no ID case, so ID lands here and is hidden and excluded even though
                    // EditRecord reads it.
                    default:
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;
                }
            }

            // Returns an already completed task; nothing here is asynchronous.
            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            return null;
        }

        void IGridSubViewManger.AddRecord()
        {
            // Passes 0 where a row ID would go, reusing the edit helper for adding.
            OpenAddOrEditReasonCodeForm(0);
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Tares hasn't been implemented yet");
        }

        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            // Throws if "ID" is missing from the row data or is not a boxed int.
            OpenAddOrEditReasonCodeForm((int)rowData["ID"]);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotSupportedException();
        }

        private void OpenAddOrEditReasonCodeForm(int id)
        {
            // Despite the name OpenAddOrEditReasonCodeForm, this builds a TaresDetailForm owned by
            // the parent; ShowDialog blocks until it closes.
            var form = new TaresDetailForm(_controller.GenerateDataContextForRowWithId(id, false))
            {
                Owner = _parentForm
            };
            form.ShowDialog();
        }
    }
}
