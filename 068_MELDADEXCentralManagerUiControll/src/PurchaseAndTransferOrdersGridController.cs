/*
 * Drives one grid that lists purchase orders, transfer-ins or transfer-outs, depending on the
 * basic-filter keyword of the attached view model. GetDataAsync loads all orders through the
 * purchase order manager and flattens them into a DataSet. BasicFilter narrows that view with a
 * DocType condition taken from the keyword and a StoreID condition taken from the view model's
 * store. Title reads the same keyword, so the view model must be attached before Title or
 * BasicFilter is read.
 */
using System.Data;

using System.Linq;

using System.Threading.Tasks;

using MELDADEX.Central.Manager.Interfaces;

using MELDADEX.Central.Manager.Interfaces.Extensions;

using MELDADEX.Central.Manager.Services.Extensions;

using MELDADEX.Central.Manager.ViewModels;

using MELDADEX.Central.Manager.ViewModels.Enums;

using MELDADEX.APP.Resources;



namespace MELDADEX.Central.Manager.UiControllers

{

    public class PurchaseAndTransferOrdersGridController : BaseGridController

    {

        /// <summary>
        /// Caches the filter keyword: while it is null, GetFilter reads it from the view model on
        /// first use and keeps it, so later changes to the view model's filter are not seen. Being
        /// public, it can also be preset.
        /// </summary>
        public string styleFilter = null;

        private readonly IPurchaseOrderManager _poMgr;



        public override string Title { get { return GetTitle(); } }



        public override string RowIdKey { get { return "ID"; } }



        protected override string DefaultSelectedColumnKey { get { return "Number"; } }



        protected override string BasicFilter {

            get {

                // Joins the two conditions into one row-filter expression, e.g. "DocType=2 and
                // StoreID = 5" for the transfer-ins of store 5.
                return GetFilter() + " and " + StoreFilter(_viewModel.StoreID);

            }

        }



        protected override bool DefaultSelectedIsDesc { get { return true; } }



        public PurchaseAndTransferOrdersGridController(IPurchaseOrderManager poMgr)

        {

            _poMgr = poMgr;

        }



        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)

        {

            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();

            // A rowId of 0 means a new order and yields index -1; otherwise the row is searched by
            // its AutoID column.
            var rowIndex = rowId == 0 ? -1 : rows.GetIndexOf(r => (int)r["AutoID"] == rowId);

            return new DetailContext { GridRows = rows, CurrentRowIndex = rowIndex, GridController = this, ID = rowId , IsCopy = _IsCopy};

        }



        public override async Task<DataSet> GetDataAsync()

        {

            var posWithLocations = await _poMgr.GetPurchaseOrdersAsync();

            // The projected names such as Number, DocType and StoreID are the ones the sort key
            // and filter expressions refer to.
            return this._dataSet = posWithLocations.Select(PO => new {

                                        PO.AutoID,

                                        PO.Number,

                                        PO.Status,

                                        PO.DelStatus,

                                        PO.InvStatus,

                                        PO.DocSource,

                                        PO.MatrixLayout,

                                        PO.SupplierCode,

                                        PO.SupplierName,

                                        PO.SupplierDocNo,

                                        PO.ShipTo,

                                        PO.OrderDate,

                                        PO.RequiredDate,

                                        PO.PurchaserCode,

                                        PO.StoreName,

                                        PO.StoreID,

                                        PO.ID,

                                        PO.Reference,

                                        PO.PurchaserID,

                                        PO.DocType,

                                        PO.DateCreated,

                                        PO.SupplierID,

                                        PO.Requisitioner,

                                        PO.ShipViaID,

                                        PO.FOBPoint,

                                        PO.Freight,

                                        PO.PayTermID,

                                        PO.CurrencyID,

                                        PO.ExchangeRate,

                                        PO.InvDiscValue,

                                        PO.Comment,

                                        PO.SupplierDelNo,

                                        PO.SupplierDelDate,

                                        PO.SupplierInvNo,

                                        PO.SupplierInvDate,

                                        PO.SupplierInvAmt,

                                        PO.PostingComment,

                                        POType = (object)PO.POType,

                                        PO.AddrTo

                                    }).ToDataSet();

        }



        public override OperationPermission GetOperationPermissions(System.Collections.Generic.IDictionary<string, object> rowData)

        {

            // From this grid an order can only be edited; with no row selected nothing is offered,
            // and add or delete is never offered.
            if (rowData.Count > 0)

                return OperationPermission.Edit;



            return OperationPermission.None;

        }



        private string GetFilter()

        {

            if (this.styleFilter == null)

                this.styleFilter = ((IGridFormWithBasicFilterViewModel)this._viewModel).BasicFilter;

            // The keyword is compared case-insensitively: DocType 0, 2 and 3 select purchase
            // orders, transfer-ins and transfer-outs, and an unknown keyword gives an empty
            // condition.
            switch (this.styleFilter.ToLower())

            {

                case "purchaseorders": return "DocType=0";

                case "transferins": return "DocType=2";

                case "transferouts": return "DocType=3";

                default: return string.Empty;

            }

        }



        private string StoreFilter(int StoreID)

        {

            // Store 0 yields "StoreID <> 0", which keeps every row whose store is not 0; any other
            // store yields an exact match, e.g. "StoreID = 5".
            if (StoreID == 0)

                return "StoreID <> " + StoreID.ToString();

            else

                return "StoreID = " + StoreID.ToString();



        }



        private string GetTitle()

        {

            // Reads the view model's keyword directly rather than the cached styleFilter, with the
            // same case-insensitive mapping; an unknown keyword gives an empty title.
            switch (((IGridFormWithBasicFilterViewModel)_viewModel).BasicFilter.ToLower())

            {

                case "purchaseorders": return AppResource.INV_PURCHASE_ORDERS;

                case "transferins": return AppResource.INV_TRANSFER_INS;

                case "transferouts": return AppResource.INV_TRANSFER_OUTS;

                default: return string.Empty;

            }

        }

    }

}
