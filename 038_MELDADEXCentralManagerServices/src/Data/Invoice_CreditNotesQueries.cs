/*
 * Reads purchase invoice and credit note headers and their item and charge lines from SQL Server
 * through Dapper, turning lookup IDs into display codes in SQL. Each method opens its own
 * connection and runs one parameterised query. Dapper buffers results by default, so the rows are
 * fully read before the connection is disposed. Headers are listed by document type or fetched
 * singly by AutoID. Lines are split into item entries and charge entries by EntryType, and item
 * entries are reduced to one row per entry ID in memory.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Invoice_CreditNote;
using MELDADEX.Central.Models.Invoice_CreditNotes;

namespace MELDADEX.Central.Manager.Services.Data
{
    public class Invoice_CreditNotesQueries : IInvoice_CreditNotesQueries
    {
        #region SQL Queries
        #region Invoice 
        /// <summary>
        /// Lists headers of one document type and status, sorted by Number. Each CASE shows the raw
        /// ID as text when the lookup row is missing but the ID is non-zero. For example, supplier
        /// ID 42 with no Supplier row yields SupplierCode '42', while ID 0 with no match yields
        /// null.
        /// </summary>
        private const string sqlSelectInvoices = @"SELECT A.AutoID,A.StoreID,Store.Name as 'StoreName', A.ID, A.Number, A.SupplierID, CASE WHEN 
            (Supplier.Code IS NULL AND A.SupplierID <> 0) THEN CAST(A.SupplierID AS nvarchar) ELSE Supplier.Code END AS SupplierCode, 
            A.SupplierInvNo, A.SupplierInvDate, A.DatePosted, A.Reference, A.PurchaserID, CASE WHEN(POA_Purchaser.Code IS NULL AND A.PurchaserID<> 0) 
            THEN CAST(A.PurchaserID AS nvarchar) ELSE POA_Purchaser.Code END AS PurchaserCode,
            A.DocType,A.Status,A.UserID,A.DateCreated,A.PayTermID,A.CurrencyID,A.ExchangeRate,A.InvDiscMode,A.InvDiscValue,A.Comment,A.SupplierInvAmt
            FROM POD_Invoice AS A LEFT OUTER JOIN POA_Purchaser ON 
            A.PurchaserID = POA_Purchaser.ID 
            LEFT OUTER JOIN Supplier ON A.SupplierID = Supplier.ID LEFT OUTER JOIN Store ON A.StoreID = Store.ID
            WHERE ((A.[DocType] = @DocType) AND(A.[Status] = @Status)) ORDER BY Number";

        private const string sqlSelectInvoiceByID = @"SELECT PI.AutoID,PI.ID, PI.DBTimeStamp, PI.LastUpdated, PI.DocType, PI.DocOption, PI.Number, PI.Status, PI.SupplierID, 
                      PI.SupplierTaxID, PI.DateCreated,PI.DatePosted, PI.UserID, PI.Reference, PI.AddrTo, PI.ShipTo, PI.OrderID, PI.OrderNo, PI.PurchaserID, 
                      POA_Purchaser.Code AS PurchaserCode, POA_Purchaser.Name AS PurchaserName, PI.PayTermID, POA_PayTerm.Code AS PayTermCode,
                      POA_PayTerm.Name AS PayTermName,PI.CurrencyID, PI.ExchangeRate, PI.InvDiscMode, PI.InvDiscValue, PI.Comment, PI.ExternalDocNo, 
                      PI.SupplierInvNo, PI.SupplierInvDate, PI.SupplierInvAmt, CASE WHEN (Supplier.Code IS NULL AND PI.SupplierID <> 0) 
                      THEN CAST(PI.SupplierID AS nvarchar) ELSE Supplier.Code END AS SupplierCode, Supplier.SupplierName, CASE 
                      WHEN (Currency.Code IS NULL AND PI.CurrencyID <> 0) THEN CAST(PI.CurrencyID AS nvarchar) ELSE Currency.Code END AS CurrencyCode,
                      PI.TotalAmount, PI.TotalTax
        FROM         POD_Invoice AS PI LEFT OUTER JOIN
                              Supplier ON PI.SupplierID = Supplier.ID LEFT OUTER JOIN
                              Currency ON PI.CurrencyID = Currency.ID LEFT OUTER JOIN
                              POA_PayTerm ON PI.PayTermID = POA_PayTerm.ID LEFT OUTER JOIN
                              POA_Purchaser ON PI.PurchaserID = POA_Purchaser.ID 
        WHERE     (PI.AutoID = @ID)";
        #endregion 
        #region Item Entry
        /// <summary>
        /// Item lines are entries of EntryType 0 or 2. The PRE subquery links each line to its
        /// receipt entry and receipt and computes QtyRecNotInv as quantity received minus quantity
        /// invoiced; for example, 10 received and 4 invoiced gives 6. ISNULL turns a missing
        /// receipt into 0 for that quantity, the receipt cost and the receipt and order IDs.
        /// </summary>
        private const string sqlSelectInvoiceItemEntryID = @"SELECT PIE.ID, PIE.DBTimeStamp, PIE.LastUpdated, PIE.InvoiceID, PIE.LineType, PIE.LineNumber, 
                      PIE.EntryType, PIE.EntryID, PIE.ItemTaxID, PIE.OrderNumber, PIE.Description, PIE.UOMID, PIE.Quantity, PIE.QtyReceived, PIE.QtyPerUOM, 
                      PIE.UnitCost, PIE.LineDiscRate, PIE.UnitCharge,PIE.UnitCostRMS, PIE.UnitCostInv, PIE.OrderType, PIE.OrderEntryID, PIE.ReceiptEntryID, 
                      PIE.InvoiceEntryID, PIE.Comment, ISNULL(Item.ItemType, 0) AS ItemType, CASE WHEN (Item.ItemLookupCode IS NULL AND PIE.EntryID <> 0) 
                      THEN CAST(PIE.EntryID AS nvarchar) ELSE Item.ItemLookupCode END AS EntryCode, CASE WHEN (POA_UOM.Code IS NULL AND PIE.UOMID <> 0) 
                      THEN CAST(PIE.UOMID AS nvarchar) ELSE POA_UOM.Code END AS UOMCode, CASE WHEN (ItemTax.Code IS NULL AND PIE.ItemTaxID <> 0) 
                      THEN CAST(PIE.ItemTaxID AS nvarchar) ELSE ItemTax.Code END AS ItemTaxCode, Item.ExtendedDescription, Item.SubDescription1, Item.SubDescription2, 
                      Item.SubDescription3, ISNULL(PRE.QtyRecNotInv, 0) AS QtyRecNotInv, ISNULL(PRE.UnitCostRMS, 0) AS UnitCostRMSRec, ISNULL(PRE.ReceiptID, 0) AS ReceiptID, 
                      ISNULL(PRE.OrderID, 0) AS OrderID, PRE.Number AS ReceiptNumberCode, PIE.BIDPrice, PRE.OrderDate
                      FROM POD_InvoiceEntry AS PIE LEFT OUTER JOIN
                           ItemTax ON PIE.ItemTaxID = ItemTax.ID LEFT OUTER JOIN
                           POA_UOM ON PIE.UOMID = POA_UOM.ID LEFT OUTER JOIN
                           Item ON PIE.EntryID = Item.ID LEFT OUTER JOIN
                           (SELECT POD_ReceiptEntry.ID, POD_ReceiptEntry.ReceiptID, POD_Receipt.OrderID, POD_Receipt.Number, 
                           POD_ReceiptEntry.Quantity - POD_ReceiptEntry.QtyInvoiced AS QtyRecNotInv, POD_ReceiptEntry.UnitCostRMS, POD_Receipt.OrderDate
                           FROM POD_ReceiptEntry INNER JOIN POD_Receipt ON POD_ReceiptEntry.ReceiptID = POD_Receipt.ID) AS PRE ON PRE.ID = PIE.ReceiptEntryID
                      WHERE (PIE.EntryType in (0,2)) AND (PIE.InvoiceID = @InvoiceID) ORDER BY PIE.ID";

        /// <summary>
        /// Charge lines are entries of EntryType 3, whose EntryID points into POA_Charge instead of
        /// Item, with the same ID-as-text fallback for codes.
        /// </summary>
        private const string sqlSelectInvoiceChargeEntryID = @"SELECT PIE.ID, PIE.DBTimeStamp, PIE.LastUpdated, PIE.InvoiceID, PIE.LineType, PIE.LineNumber, PIE.EntryType,
                      PIE.EntryID, PIE.ItemTaxID, PIE.OrderNumber, PIE.Description, PIE.UOMID, PIE.Quantity, PIE.QtyReceived, PIE.QtyPerUOM, PIE.UnitCost, 
                      PIE.LineDiscRate, PIE.UnitCharge, PIE.UnitCostRMS, PIE.UnitCostInv, PIE.OrderType, PIE.OrderEntryID, PIE.ReceiptEntryID, PIE.InvoiceEntryID, 
                      PIE.Comment, CASE WHEN (POA_Charge.Code IS NULL AND PIE.EntryID <> 0) THEN CAST(PIE.EntryID AS nvarchar) ELSE POA_Charge.Code END AS EntryCode, 
                      CASE WHEN (ItemTax.Code IS NULL AND PIE.ItemTaxID <> 0) THEN CAST(PIE.ItemTaxID AS nvarchar) ELSE ItemTax.Code END AS ItemTaxCode, 
                      POA_Charge.ExtendedDescription, PIE.BIDPrice
                      FROM POD_InvoiceEntry AS PIE LEFT OUTER JOIN
                           ItemTax ON PIE.ItemTaxID = ItemTax.ID LEFT OUTER JOIN
                           POA_Charge ON PIE.EntryID = POA_Charge.ID
                      WHERE (PIE.EntryType = 3) AND (PIE.InvoiceID = @InvoiceID) ORDER BY PIE.ID";
        #endregion
        #endregion
        private readonly IConnectionStringFactory _csf;
        public Invoice_CreditNotesQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }
        async Task<IEnumerable<InvoiceModel>> IInvoice_CreditNotesQueries.GetInvoicesAsync(int doc_type)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                //get invoice records
                return await sql.QueryAsync<InvoiceModel>(sqlSelectInvoices, new { DocType = doc_type, Status = 0 });
            }
        }
        async Task<InvoiceModel> IInvoice_CreditNotesQueries.GetInvoice_CreditNoteByIDAsync(int id)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                //get invoice by id
                return await sql.QueryFirstAsync<InvoiceModel>(sqlSelectInvoiceByID, new { ID = id });
            }
        }

        async Task<IEnumerable<InvoiceItemChargeEntry>> IInvoice_CreditNotesQueries.GetChargeEntryByIdAsync(int InvoiceID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                //Get Charge Entries by Invoice ID
                return await sql.QueryAsync<InvoiceItemChargeEntry>(sqlSelectInvoiceChargeEntryID, new { InvoiceID = InvoiceID });
            }
        }
        async Task<IEnumerable<InvoiceItemChargeEntry>> IInvoice_CreditNotesQueries.GetItemEntryByIdAsync(int InvoiceID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                //Get Item Entries by Invoice ID
                var ret = await sql.QueryAsync<InvoiceItemChargeEntry>(sqlSelectInvoiceItemEntryID, new { InvoiceID = InvoiceID });
                var retTmp = new List<InvoiceItemChargeEntry>();

                // If the joins return several rows for one entry ID, only the row with the latest
                // OrderDate is kept. For example, two rows for entry 7 with an earlier and a later
                // receipt order date reduce to the later one.
                foreach (var rec in ret.GroupBy(x => x.ID))
                {
                    var receipt = rec.OrderByDescending(xy => xy.OrderDate).First();
                    retTmp.Add(receipt);
                }

                // The final order is by EntryCode rather than the query's PIE.ID order, and the
                // default string comparer sorts a null code first.
                return retTmp.OrderBy(i => i.EntryCode);
            }
        }
    }
}
