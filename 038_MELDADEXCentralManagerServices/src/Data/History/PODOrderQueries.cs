/*
 * Loads purchase orders of one document type whose Status is 5 for the shared query base, which
 * takes the table name and the loading step from the overrides here. DocType must be set before
 * loading because its value is bound to @doctype on each call.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.History;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Services.Data.History
{
    public class PODOrderQueries : QueriesBase<PurchaseOrderModel>, IPODOrderQueries
    {
        /// <summary>
        /// Left joins keep orders whose purchaser or supplier row is missing, and each CASE then
        /// falls back to the ID as text. For example, SupplierID 42 with no Supplier row yields
        /// SupplierCode "42", while SupplierID 0 yields null. Rows are ordered by Number.
        /// </summary>
        private const string SelectAllQuery = @"SELECT A.AutoID, A.Number, A.Status, A.DelStatus, A.InvStatus, A.DocSource, A.DocOption, A.SupplierID, CASE WHEN (Supplier.Code IS NULL AND A.SupplierID <> 0) THEN CAST(A.SupplierID AS nvarchar) ELSE Supplier.Code END AS SupplierCode, Supplier.SupplierName, A.SupplierDocNo,A.AddrTo,A.ShipTo, A.OrderDate, A.RequiredDate, A.Reference, A.PurchaserID, A.StoreID, CASE WHEN (POA_Purchaser.Code IS NULL AND A.PurchaserID <> 0) THEN CAST(A.PurchaserID AS nvarchar) ELSE POA_Purchaser.Code END AS PurchaserCode, A.DateCreated FROM POD_Order AS A LEFT OUTER JOIN POA_Purchaser ON A.PurchaserID = POA_Purchaser.ID LEFT OUTER JOIN Supplier ON A.SupplierID = Supplier.ID WHERE (([DocType]= @doctype) AND ([Status]= 5)) ORDER BY Number";

        public PODOrderQueries(IConnectionStringFactory csf) : base(csf)
        {
        }

        public int DocType { get; set; }

        protected override string TableName { get { return "POD_Order"; } }

        protected override async Task<IEnumerable<PurchaseOrderModel>> OnGetModelsAsync()
        {
            return await QueryAsync(SelectAllQuery, new { doctype = DocType });
        }
    }
}
