/*
 * Shows a read-only history grid of purchase orders, transfer ins or transfer outs. The type is
 * picked by the basic-filter key on the view model. That key, cached in styleFilter, sets both the
 * title and the DocType on the shared queries. DocType is applied again in InitializeAsync and
 * GetDataAsync because no key can be read until a filtering view model is set. Rows are limited to
 * a store filter, and every detail context is read-only.
 */
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data.History;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.Interfaces.Extensions;

namespace MELDADEX.Central.Manager.UiControllers
{
    /// <summary>
    /// Controller for handle the Grid of the History 
    /// in Purchases, transfer out or transfer in 
    /// </summary>
    public class PurchaseOrderHistoryGridController : BaseGridController
    {
        /// <summary>
        /// Filled on the first read after a filtering view model is set. Once it is non-null, later
        /// changes to the view model's BasicFilter are not read.
        /// </summary>
        public string styleFilter;
        /// <summary>
        /// Keys compared with the view model's BasicFilter to choose the title and document type.
        /// </summary>
        private const string PurchaseOrdersHistoryDSK = "PurchaseOrdersHistory";
        private const string TransferInsHistoryDSK = "TransferInsHistory";
        private const string TransferOutsHistoryDSK = "TransferOutsHistory";
        private readonly IPODOrderQueries queries;
        public PurchaseOrderHistoryGridController(IPODOrderQueries queries)
        {
            this.queries = queries;
            // Without a filtering view model the key is empty, so this resolves to the
            // purchase-order type until InitializeAsync sets it again.
            this.queries.DocType = GetDocType();
        }
        public override string RowIdKey { get { return "ID"; } }
        public override string Title { get { return GetTitle(); } }
        protected override string DefaultSelectedColumnKey { get { return "Number"; } }
        protected override bool DefaultSelectedIsDesc { get { return false; } }
        protected override string BasicFilter { get { return GetStoreFilter(); } }

        public override Task InitializeAsync(IGridFormViewModel gridFormViewModel)
        {
            _viewModel = gridFormViewModel;
            // Runs after _viewModel is assigned, so the real filter key decides the type.
            queries.DocType = GetDocType();
            return base.InitializeAsync(gridFormViewModel);
        }
        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // A rowId of 0 gives index -1; any other ID is looked up in the AutoID column of the
            // current view's rows.
            var index = rowId == 0 ? -1 : rows.GetIndexOf(r => (int)r["AutoID"] == rowId);
            return new DetailContext
            {
                GridRows = rows,
                CurrentRowIndex = index,
                GridController = this,
                ID = rowId,
                IsReadOnly = true,
                IsCopy = _IsCopy
            };
        }
        public override async Task<DataSet> GetDataAsync()
        {
            // Set again before every load, because the queries object is shared state that another
            // caller could have changed.
            queries.DocType = GetDocType();
            var data = await queries.GetModelsAsync();
            // The anonymous projection decides which columns the grid gets; the result is also
            // stored in _dataSet.
            return _dataSet = data.Select(d => new
            {
                d.AutoID,
                d.Number,
                d.Status,
                d.DelStatus,
                d.InvStatus,
                d.DocSource,
                d.DocOption,
                d.SupplierCode,
                d.SupplierName,
                d.SupplierDocNo,
                d.AddrTo,
                d.ShipTo,
                d.OrderDate,
                d.RequiredDate,
                d.Reference,
                d.PurchaserID,
                d.PurchaserCode,
                d.StoreID,
                d.DateCreated,
                d.MatrixLayout,
                d.PurchaserName,
                d.StoreName,
                d.DocType,
                d.SupplierID,
                d.Requisitioner,
                d.ShipViaID,
                d.FOBPoint,
                d.Freight,
                d.PayTermID,
                d.CurrencyID,
                d.ExchangeRate,
                d.InvDiscValue,
                d.Comment,
                d.SupplierDelNo,
                d.SupplierDelDate,
                d.SupplierInvNo,
                d.SupplierInvDate,
                d.SupplierInvAmt,
                d.PostingComment,
                POType = (object)d.POType
            }).ToDataSet();
        }

        /// <summary>
        /// Any non-empty row can only be read; an empty row allows no operation.
        /// </summary>
        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            return rowData.Count > 0 ? OperationPermission.Read : OperationPermission.None;
        }

        /// <summary>
        /// An unknown or empty key gives an empty title.
        /// </summary>
        private string GetTitle()
        {
            switch (GetBasicFilter())
            {
                case PurchaseOrdersHistoryDSK:
                    return AppResource.RPT_PURCHASE_ORDERS;
                case TransferInsHistoryDSK:
                    return AppResource.INV_TRANSFER_INS;
                case TransferOutsHistoryDSK:
                    return AppResource.INV_TRANSFER_OUTS;
                default:
                    return string.Empty;
            }
        }


        /// <summary>
        /// The empty result for a missing or non-filtering view model is not cached, so later calls
        /// try again.
        /// </summary>
        private string GetBasicFilter()
        {
            if ((_viewModel == null) || !(_viewModel is IGridFormWithBasicFilterViewModel))
            {
                return string.Empty;
            }
            if (styleFilter == null)
            {
                styleFilter = ((IGridFormWithBasicFilterViewModel)_viewModel).BasicFilter;
            }
            return styleFilter;
        }

        /// <summary>
        /// An unknown or empty key falls back to the purchase-order type.
        /// </summary>
        private int GetDocType()
        {
            switch (GetBasicFilter())
            {
                case PurchaseOrdersHistoryDSK:
                    return (int)PODOrderDocumentType.PurshaseOrder;
                case TransferInsHistoryDSK:
                    return (int)PODOrderDocumentType.TransferIn;
                case TransferOutsHistoryDSK:
                    return (int)PODOrderDocumentType.TransferOut;
                default:
                    return (int)PODOrderDocumentType.PurshaseOrder;
            }
        }

        /// <summary>
        /// StoreID 5 gives "StoreID = 5"; StoreID 0 gives "StoreID &lt;&gt; 0", which shows rows
        /// from every non-zero store.
        /// </summary>
        private string GetStoreFilter()
        {
            if (_viewModel.StoreID != 0)
            {
                return "StoreID = " + _viewModel.StoreID.ToString();
            }
            return "StoreID <> " + _viewModel.StoreID.ToString();
        }

    }
}
