/*
 * Configures the reason code list grid and opens a modal ReasonCodeDetailForm to add or edit a
 * code. The grid includes a drop-down value list that shows each stored type number as localized
 * text. Initialize must run before AddRecord or EditRecord, because the form helper uses the
 * stored controller and parent form. The layout handler rebuilds the "ReasonType" value list, then
 * walks the first band: it captions Code, Description and Type, binds Type to that list, and hides
 * every other column and excludes it from the column chooser. GetGridLayout separately describes a
 * one-band layout with four columns.
 */
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Manager.WinUI.Forms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

using ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using Infragistics.Win;
using ValueList = Infragistics.Win.ValueList;
using ValueListItem = Infragistics.Win.ValueListItem;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public sealed class ReasonCodesGridSubViewManager : IGridSubViewManger
    {
        private Form _parentForm;
        private IGridController _controller;
        private ValueList lstReasonCode;

        #region IDataGridManipulationsService implementations

        #region Initialization Functions

        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // Clearing first means each layout pass starts from an empty collection, so the single
            // "ReasonType" entry is added once per pass instead of building up.
            layout.ValueLists.Clear();

            // Populate the ReasonType value list   
            layout.ValueLists.Add("ReasonType");
            // Each item pairs an enum value cast to int with its caption. The enum has no explicit
            // values, so ReturnToMainInventory is 0 and PayOut is 9, and a Type cell holding 5
            // displays the NoSale caption.
            layout.ValueLists["ReasonType"].ValueListItems.AddRange(new[]
            {
                new ValueListItem((int) ReasonCodeType.ReturnToMainInventory,CentralResource.CMB_RETURN_MAIN_INVENTORY),
                new ValueListItem((int) ReasonCodeType.ReturnToOfflineInventory, CentralResource.CMB_RETURN_TO_OFFLINE_INVENTORY),
                new ValueListItem((int) ReasonCodeType.InventoryManualAdjustment, CentralResource.CMB_INVENTORY_MANUL_ADJUSTMENT),
                new ValueListItem((int) ReasonCodeType.InventoryTransferFromMainToOffline, CentralResource.CMB_INV_TRANS_FROM_MAIN_TO_OFFLINE),
                new ValueListItem((int) ReasonCodeType.CustomerDiscount, CentralResource.CMB_CUST_DISCOUNT),
                new ValueListItem((int) ReasonCodeType.NoSale, CentralResource.CMB_NO_SALE),
                new ValueListItem((int) ReasonCodeType.TaxChange, CentralResource.CMB_TAX_CHANGE),
                new ValueListItem((int) ReasonCodeType.AccountAdjustment, CentralResource.CMB_ACC_ADJUSTMENT),
                new ValueListItem((int) ReasonCodeType.Drop, CentralResource.CMB_DROP),
                new ValueListItem((int) ReasonCodeType.PayOut, CentralResource.CMB_PAYOUT)
            });

            // The value list must already exist at this point, because the Type case looks it up
            // by key.
            foreach (var col in layout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case ReasonCodeModel.Property.ID:
                        col.Hidden = true;
                        col.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        break;
                    case ReasonCodeModel.Property.Code:
                        col.Header.Caption = AppResource.COL_CAP_CODE;
                        break;
                    case ReasonCodeModel.Property.Description:
                        col.Header.Caption = AppResource.DESCRIPTION_CAPTION;
                        break;
                    // Type is matched by a literal rather than a model constant. Binding the value
                    // list makes the cell show text instead of the raw number.
                    case "Type":
                        col.Header.Caption = AppResource.COL_CAPTION_TYPE;
                        col.ValueList = layout.ValueLists["ReasonType"];
                        break;
                    case ReasonCodeModel.Property.SyncGuid:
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
            var gridLayout = new rrListLayout();
            var band = gridLayout.AddBand();

            // Columns are declared in the order Code, Name, Inactive, Type. Code and Inactive are
            // keyed by model constants; Name and Type are keyed by literals.
            band.AddColumn(new rrGridColumn(ReasonCodeModel.Property.Code, 0, 100, true, true, false));
            band.AddColumn(new rrGridColumn("Name", 1, 200, true, true, false));
            band.AddColumn(new rrGridColumn(ReasonCodeModel.Property.Inactive, 2, 70, true, false, false));
            band.AddColumn(new rrGridColumn("Type", 3, 80, true, false, false));

            return gridLayout;
        }
        #endregion

        #region Data Entry Functions

        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            // Unboxes the ID cell to int, so a null or another boxed type throws before any form
            // opens.
            OpenAddOrEditReasonCodeForm((int)rowData[ReasonCodeModel.Property.ID]);
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying reasonCode hasn't been implemented yet");
        }

        void IGridSubViewManger.AddRecord()
        {
            OpenAddOrEditReasonCodeForm(0);
        }


        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotImplementedException();
        }

        #endregion

        #endregion

        #region Private functions

        /// <summary>
        /// AddRecord calls this with id 0 and EditRecord with the row's ID. ShowDialog blocks until
        /// the form closes, and its result is ignored.
        /// </summary>
        private void OpenAddOrEditReasonCodeForm(int id)
        {
            DetailContext model = _controller.GenerateDataContextForRowWithId(id, false);

            var reasonCodeForm = new ReasonCodeDetailForm(model) { Owner = _parentForm };

            reasonCodeForm.ShowDialog();

        }
     
    

    #endregion

    #region ReasonCodeType

    /// <summary>
    /// Member order fixes the numbers 0 to 9 that are stored in the Type column and used by the
    /// value list above. Reordering or inserting members changes which caption an existing stored
    /// number shows.
    /// </summary>
    private enum ReasonCodeType
    {
        ReturnToMainInventory,
        ReturnToOfflineInventory,
        InventoryManualAdjustment,
        InventoryTransferFromMainToOffline,
        CustomerDiscount,
        NoSale,
        TaxChange,
        AccountAdjustment,
        Drop,
        PayOut
    }

    #endregion



}
}
