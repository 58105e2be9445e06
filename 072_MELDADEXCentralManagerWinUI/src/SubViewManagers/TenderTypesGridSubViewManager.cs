/*
 * Configures a tender-type list grid and opens a modal detail form for adding or editing a tender
 * type. Initialize only stores the parent form and controller and changes no toolbar tools. The
 * layout step keeps a fixed set of columns at fixed widths with localized captions and hides every
 * other column. Adding and editing share one path: an id goes to the controller, which builds the
 * data context for TenderTypeDetailForm.
 */
using System;
using System.Collections.Generic;
using MELDADEX.Central.Manager.ViewModels;
using Infragistics.Win.UltraWinGrid;
using System.Windows.Forms;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.APP.Resources;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public class TenderTypesGridSubViewManager : IGridSubViewManger
    {
        /// <summary>
        /// Owner of the detail dialog; it is set by Initialize, which must run before any add or
        /// edit.
        /// </summary>
        private Form _parentForm;
        /// <summary>
        /// Must also implement IParentGridManipulator, since the form-opening path casts it.
        /// </summary>
        private IGridController _controller;
       
        public void AddRecord()
        {
            // Passes 0 as the id through the same path used for editing; the data context built
            // for 0 comes from the controller.
            OpenAddOrEditDepartmentForm(0);
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Tender Type hasn't been implemented yet");
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
            // Reads the ID column, which the layout hides but which stays in the row data; the
            // value must be a boxed Int32 for the unboxing cast.
            OpenAddOrEditDepartmentForm((Int32)rowData["ID"]);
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

        public System.Threading.Tasks.Task OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            foreach (UltraGridColumn column in layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "Code":
                      
                        // Width, MinWidth and MaxWidth are equal, so the user cannot resize the
                        // column; Code stays at 70.
                        column.Width = 70;
                        column.MinWidth = column.Width;
                        column.MaxWidth = column.Width;
                        column.Header.Caption = AppResource.COL_CAP_CODE;
                        break;

                    case "Description":
                       
                        column.Width = 200;
                        column.MinWidth = column.Width;
                        column.MaxWidth = column.Width;
                        column.Header.Caption = AppResource.DESCRIPTION_CAPTION;
                        break;

                    case "Inactive":

                        column.Width = 50;
                        column.MinWidth = column.Width;
                        column.MaxWidth = column.Width;
                        column.Header.Caption = AppResource.LBL_STATUS;
                        break;

                    case "DisplayOrder":

                        column.Width = 80;
                        column.MinWidth = column.Width;
                        column.MaxWidth = column.Width;
                        column.Header.Caption = AppResource.TENDER_COLUMN_DISPLAYORDER;
                        break;

                    case "AdditionalDetailType":

                        column.Width = 130;
                        column.MinWidth = column.Width;
                        column.MaxWidth = column.Width;
                        column.Header.Caption = AppResource.TENDER_FORM_CAPTION;
                        break;

                    case "Currency":

                        column.Width = 100;
                        column.MinWidth = column.Width;
                        column.MaxWidth = column.Width;
                        column.Header.Caption = AppResource.COL_CAP_CURR;
                        break;

                    case "PreventOverTendering":

                        column.Width = 180;
                        column.MinWidth = column.Width;
                        column.MaxWidth = column.Width;
                        column.Header.Caption = AppResource.GRID_COLUMN_PREVENT_CASHIER_OVER_TENDERING;
                        break;

                    case "DoNotPopCashDrawer":

                        column.Width = 100;
                        column.MinWidth = column.Width;
                        column.MaxWidth = column.Width;
                        column.Header.Caption = AppResource.GRID_COLUMN_POP_CASH_DRAWER;
                        // The only column given an explicit style; its cells are drawn as
                        // checkboxes.
                        column.Style = ColumnStyle.CheckBox;
                        break;

                    case "SignatureRequired":

                        column.Width = 110;
                        column.MinWidth = column.Width;
                        column.MaxWidth = column.Width;
                        column.Header.Caption = AppResource.GRID_COLUMN_REQUIRED_SIGNATURE;
                        break;

                    case "AllowMultipleEntries":

                        column.Width = 120;
                        column.MinWidth = column.Width;
                        column.MaxWidth = column.Width;
                        column.Header.Caption = AppResource.GRID_COLUMN_ALLOW_MULTIPLE_ENTRIES;
                        break;

                    // Every column not listed, including ID, is hidden and removed from the column
                    // chooser, so only the ten columns above can be shown.
                    default:
                        column.Hidden = true;
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        break;
                }
            }

            // Returns a completed task, since the layout work is synchronous.
            return System.Threading.Tasks.Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            return null;
        }

        private void OpenAddOrEditDepartmentForm(Int32 id)
        {
            // Throws InvalidCastException if the controller does not implement
            // IParentGridManipulator.
            var tenderType = ((IParentGridManipulator)_controller).GenerateDataContextForRowWithId(id, false);
            var form = new TenderTypeDetailForm(tenderType);
            form.Owner = _parentForm;

            // Blocks until the dialog closes; Owner keeps the dialog above the parent form.
            form.ShowDialog();
        }
    }
}
