/*
 * Manages the grid of items linked to one supplier. Initialize keeps the owning GridForm, casts
 * the controller to SupplierItemsGridController and hides the parent's "pnlCommand" panel. Add
 * picks an item through a lookup dialog, while edit rebuilds an ItemModel from the selected row.
 * Both then load the current supplier from the controller, copy its store list onto the item, open
 * frmSupplierItemEdit modally and refresh the grid once it closes. Delete passes the row to the
 * controller and refreshes, and the layout callback orders, captions and formats the visible
 * columns while hiding all the rest.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Central.Models.Item;
using MELDADEX.RMSPOP.Forms;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public sealed class SupplierItemsGridSubViewManager : IGridSubViewManger
    {
        /// <summary>
        /// Overwritten on each add or edit with the controller's current supplier id.
        /// </summary>
        private int suppID = 0;
        private SupplierItemsGridController _controller;
        private Form _parentForm;
        /// <summary>
        /// Being async void, the caller cannot await it, and control returns to the grid at the
        /// first await that does not complete at once.
        /// </summary>
        async void IGridSubViewManger.AddRecord()
        {
            LookupManager _lui = new LookupManager();
            var itemModel = _lui.ViewLookupDialog<ItemModel>(DataSourceKind.Items);
            // A cancelled lookup, with a null result or an item whose ID is 0, ends the add
            // without opening any form.
            if (itemModel == null)
            {
                return;
            }
            else if (itemModel.ID == 0)
            {
                return;
            }
            // The supplier comes from the controller's current supplier id, not from the picked
            // item.
            suppID = Convert.ToInt32(_controller._CurrnetSupplierID);
            SupplierModel suppmodel = await _controller.CurrnetSupplier(suppID);
            ((IEntityStoreGroupAssociatedStores)itemModel).Stores = ((IEntityStoreGroupAssociatedStores)suppmodel).Stores;

            // The context carries ID 0 here, while EditRecord passes the row's ItemId.
            var newForm = new frmSupplierItemEdit(new SupplierDiscountDetailContext { ID = 0, _suppModel = suppmodel, _ItemModel = itemModel});
            newForm.Owner = _parentForm;
            newForm.ShowDialog();

            // Runs only after the modal dialog has closed, whether or not anything was saved.
            await _controller.RefreshDataAsync();
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            _ = MessageBox.Show("Copying Supplier Item hasn't been implemented yet");
        }

        async void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {

            // rowData is ignored and the parent's selected row is read instead, which requires the
            // parent to be a GridForm.
            var sel = ((GridForm)_parentForm).GetSelectedRow;

            if (sel == null)
            {
                return;
            }
            suppID = Convert.ToInt32(_controller._CurrnetSupplierID);
            SupplierModel suppmodel = await _controller.CurrnetSupplier(suppID);
            // The selected row must contain each of these keys with exactly the cast type; for
            // example, an ItemId boxed as a long would throw InvalidCastException.
            var itemModel = new ItemModel()
            {
                ID = (int)sel["ItemId"],
                ItemLookupCode = (string)sel["ItemLookupCode"],
                Description = (string)sel["Description"],
                SupplierID = (int)sel["PrimarySupplierId"],
                SyncGuid = (Guid)sel["ItemSyncGuid"],
            };

            ((IEntityStoreGroupAssociatedStores)itemModel).Stores = ((IEntityStoreGroupAssociatedStores)suppmodel).Stores;

            // The item and supplier go to the edit form together with the store list copied onto
            // the item just above.
            var newForm = new frmSupplierItemEdit(new SupplierDiscountDetailContext
            {
                ID = (int)sel["ItemId"],
                _suppModel = suppmodel,
                _ItemModel = itemModel
            });

            newForm.Owner = _parentForm;
            newForm.ShowDialog();

            await _controller.RefreshDataAsync();


        }
        void IGridSubViewManger.Initialize(Form parentForm, IGridController manipulator)
        {

            _parentForm = parentForm;
            // Throws InvalidCastException unless the grid was given a SupplierItemsGridController,
            // whose members the other methods need.
            _controller = (SupplierItemsGridController)manipulator;


            var parentFormControls = _parentForm.Controls;
            // The string indexer returns null when no direct child control has this name, and
            // setting Visible on null then throws.
            parentFormControls["pnlCommand"].Visible = false;
            var subForm = (GridForm)parentForm;
            var tbMgr = subForm.ToolBar;
        }
        async void IGridSubViewManger.DeleteRecord(IDictionary<string, object> rowData)
        {
            // Null or empty row data is ignored. Otherwise deletion finishes before the refresh,
            // so the reloaded grid no longer shows the row.
            if (rowData != null && rowData.Count > 0)
            {
                await _controller.DeleteDataAsync(rowData);
                await _controller.RefreshDataAsync();
            }
        }

        async System.Threading.Tasks.Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // With external sorting, a header click changes only the sort indicator of one column;
            // the grid does not reorder the rows itself.
            layout.Override.HeaderClickAction = HeaderClickAction.ExternalSortSingle;
            // "c" plus a digit count is a .NET currency format; a result of 2 gives "c2", so 12.5
            // shows as 12.50 with the current culture's symbol.
            string numberMaskingFormat = string.Format("c{0}", Global.NumberOfDigitsAfterDecimal(false));

            foreach (UltraGridColumn column in layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "ItemLookupCode":
                        column.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                        column.Header.VisiblePosition = 1;
                        break;
                    case "ItemType":
                    // Either key gets the same caption and position 2.
                    case "Type":
                        column.Header.Caption = AppResource.SUPPLIER_COLUMN_TYPE;
                        column.Header.VisiblePosition = 2;
                        break;
                    case "Description":
                        column.Header.Caption = AppResource.LBL_GENERAL_DESCRIPTION;
                        column.Header.VisiblePosition = 3;
                        break;
                    case "ReorderNumber":
                        column.Header.Caption = AppResource.SUPPLIER_COLUMN_REORDERNO;
                        column.Header.VisiblePosition = 4;
                        break;
                    case "MinimumOrder":
                        column.Header.Caption = AppResource.SUPPLIER_COLUMN_MINORDER;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        column.Header.VisiblePosition = 5;
                        break;
                    case "MasterPackQuantity":
                        column.Header.Caption = AppResource.SUPPLIER_COLUMN_MPQ;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        column.Header.VisiblePosition = 6;
                        break;
                    case "Cost":
                        column.Header.Caption = AppResource.COL_CAPTION_COST;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        column.Format = numberMaskingFormat;
                        // Cost is given position 8, after the hidden TaxRate at 7.
                        column.Header.VisiblePosition = 8;
                        break;
                    case "TaxRate":
                        column.Hidden = true;
                        column.Header.VisiblePosition = 7;
                        break;
                    //--hidden columns group
                    case "SupplierId":
                    case "SyncGuid":
                    case "RecordChangeFlag":
                    case "StoreID":
                    case "SupplierItemsID":
                    case "SupplierItemSyncGuid":
                    case "ItemId":
                    case "ItemSyncGuid":
                    case "PrimarySupplierId":
                    case "PartAllStore":
                        column.Hidden = true;
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        break;
                    // Unlisted columns are treated the same as the hidden group above, so only the
                    // captioned columns can ever be shown.
                    default:
                        column.Hidden = true;
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        break;

                }
            }
            // Columns are first stretched to fill the grid width before GridHelper resizes them.
            layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;

            GridHelper.AutoResizeUltraGrid(layout);
        }

        public rrListLayout GetGridLayout() => null;
    }
}
