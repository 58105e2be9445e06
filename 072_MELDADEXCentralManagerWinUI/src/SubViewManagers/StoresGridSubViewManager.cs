/*
 * Configures the stores grid and opens StoreDetailForm modally for adding or editing a store.
 * Unlike the other managers here, editing takes its id from the "AutoID" column, which is hidden
 * and excluded from the column chooser. The visible "ID" column is captioned as the store ID.
 * Every column not listed in the switch is left as the grid built it, so it stays visible.
 * Initialize must be called first, because OpenAddOrEditSupplierForm uses the stored controller
 * and parent form.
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
    /// Manager class for handling the stores grid container.
    /// </summary>
    /// This manager is made to handle the tab for stores in the 
    /// <see cref="TablesMasterForm"/>.
    public sealed class StoresGridSubViewManager : IGridSubViewManger
    {
        /// <summary>
        /// Set only through Initialize; until then adding or editing fails on a null controller.
        /// </summary>
        private Form _parentForm;
        private IGridController _controller;

        /// <summary>
        /// Explicit implementation, so callers reach it only through IGridSubViewManger.
        /// </summary>
        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            foreach (var column in layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    // Unlike the other grids here, ID stays visible and gets a caption; the edit
                    // key is AutoID instead.
                    case "ID":
                        column.Header.Caption = AppResource.STORE_ID;
                        break;
                    // Hidden and excluded, so users never see AutoID, yet EditRecord reads its
                    // value from the row data.
                    case "AutoID":
                        column.Hidden= true;
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        break;
                    case "Name":
                        column.Header.Caption = AppResource.LBL_PROPERTYNAME;
                        break;
                    case "Company":
                        column.Header.Caption = AppResource.COL_COMPANY;
                        break;
                    case "StoreCode":
                        column.Header.Caption = AppResource.COL_CAP_CODE;
                        break;
                    case "Address1":
                        column.Header.Caption = AppResource.LBL_ADDRESS1;
                        break;
                    case "Address2":
                        column.Header.Caption = AppResource.LBL_ADDRESS2;
                        break;
                    case "City":
                        column.Header.Caption = AppResource.COL_CITY;
                        break;
                    case "State":
                        column.Header.Caption = AppResource.COL_STATE;
                        break;
                    case "Zip":
                        column.Header.Caption = AppResource.COL_ZIP;
                        break;
                    case "Country":
                        column.Header.Caption = AppResource.COL_COUNTRY;
                        break;
                    // Region's caption comes from AppResource.FRM_SNAP_GRID5.
                    case "Region":
                        column.Header.Caption = AppResource.FRM_SNAP_GRID5;
                        break;
                    case "FaxNumber":
                        column.Header.Caption = AppResource.CUST_FAXNUMBER;
                        break;
                    case "PhoneNumber":
                        column.Header.Caption = AppResource.SUPPLIER_COLUMN_PHNO;
                        break;
                    case "AccountNumber":
                        column.Header.Caption = AppResource.COL_ACC_NUM;
                        break;
                    case "Inactive":
                        column.Header.Caption = AppResource.LBL_INACTIVE;
                        break;
                    // Unlisted columns keep their default visibility and caption, so new columns
                    // appear without any change here.
                    default:
                        break;
                }
            }

            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            return null;
        }

        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            // Unboxes "AutoID", not "ID"; the cast throws if that key is missing or its value is
            // not a boxed int.
            OpenAddOrEditSupplierForm((int)rowData["AutoID"]);
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Store hasn't been implemented yet");
        }

        void IGridSubViewManger.AddRecord()
        {
            // Zero goes where a row's AutoID would, so the edit helper also handles adding.
            OpenAddOrEditSupplierForm(0);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotSupportedException();
        }

        private void OpenAddOrEditSupplierForm(int id)
        {
            // Despite the helper's name, this opens StoreDetailForm; ShowDialog blocks until it
            // closes.
            var form = new StoreDetailForm(_controller.GenerateDataContextForRowWithId(id, false))
                {
                    Owner = _parentForm
                };
            form.ShowDialog();
        }
    }
}
