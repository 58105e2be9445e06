/*
 * Connects a grid controller's list of item custom properties to the grid view. Initialize must
 * run first to keep the owning form and the controller. The layout step shows only the name, type
 * name and inactive columns, in that order, and hides everything else. Add, copy and edit each ask
 * the controller for a data context by row ID, then show it in a modal detail form owned by the
 * parent form.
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
    /// The item custom properties' grid (068's ItemCustomPropertiesGridController): it opens
    /// ItemCustomPropertyDetailForm to add, copy or edit a property.
    /// </summary>
    public sealed class ItemCustomPropertiesGridSubViewManager : IGridSubViewManger
    {
        private Form _parentForm;
        private IGridController _controller;

        /// <summary>
        /// Must run before any record action, because OpenItemCustomPropertyForm reads both fields
        /// and would throw on a null controller.
        /// </summary>
        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // Only band 0 is touched. Positions 0, 1 and 2 put the name first, then the type name,
            // then the inactive flag.
            foreach (var column in layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "Name":
                        column.Header.Caption = AppResource.LBL_PROPERTYNAME;
                        column.Header.VisiblePosition = 0;
                        break;
                    case "TypeName":
                        column.Header.Caption = "Type";
                        column.Header.VisiblePosition = 1;
                        break;
                    case "Inactive":
                        column.Header.Caption = AppResource.LBL_INACTIVE;
                        column.Header.VisiblePosition = 2;
                        break;
                    default:
                        // ID and the type's number stay hidden, out of the column chooser.
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;
                }
            }

            // The work is synchronous, so an already completed task is returned.
            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            // Always returns null, so this grid gets no rrListLayout from here.
            return null;
        }

        void IGridSubViewManger.AddRecord()
        {
            // ID 0 with isCopy false asks the controller for the data context of a new property.
            OpenItemCustomPropertyForm(0, false);
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            // The unboxing cast needs rowData["ID"] to hold a boxed int; any other type throws
            // InvalidCastException.
            OpenItemCustomPropertyForm((int)rowData["ID"], true);
        }

        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            OpenItemCustomPropertyForm((int)rowData["ID"], false);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            // Deleting from this grid always throws NotSupportedException.
            throw new NotSupportedException();
        }

        private void OpenItemCustomPropertyForm(int id, bool isCopy)
        {
            var form = new ItemCustomPropertyDetailForm(_controller.GenerateDataContextForRowWithId(id, isCopy))
            {
                Owner = _parentForm
            };
            // The modal call blocks until the detail form closes.
            form.ShowDialog();
        }
    }
}
