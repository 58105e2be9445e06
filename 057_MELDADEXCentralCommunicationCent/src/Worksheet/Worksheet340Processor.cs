/*
 * Prepares and sends PO Planner worksheets (style 340) as purchase orders through the
 * WorksheetOrderProcessor base, supplying header and line SQL, totals and per-item hooks. Header
 * rows add supplier and master PO data, while lines come from Worksheet_PurchaseOrder as item
 * lines unioned with charge lines that have a negative ItemID.
 * CalculateOrderTotalAndTaxAmountAsync fills _totalAmount and _totalTax, which TotalAmount and
 * TotalTax return. BuildOrderHeaderJob runs PrepareOrderAsync after the base header build.
 * OnOrderEntryJobProcessing writes each entry's tax group into POA_Item locally before returning
 * that entry's insert jobs for central.
 */
using MELDADEX.Central.Communication.Components;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Communication.Core.Base.Generators;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;
using MELDADEX.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public class Worksheet340Processor : WorksheetOrderProcessor
    {
        #region Override
        /// <summary>
        /// Both fields are set only by CalculateOrderTotalAndTaxAmountAsync and are returned by
        /// TotalAmount and TotalTax.
        /// </summary>
        private decimal _totalAmount = 0;
        private decimal _totalTax = 0;

        public override int WorksheetStyle => 340;   
        
        public override short POType => 0;

        public override short DocType => 0;

        public override string JobName => "WorkSheet 340-PO Planner";

        public override string JobNameCustom => "WorkSheet 340-PO Planner(Extended)";

        /// <summary>
        /// Header query for store {0}; unlike style 330 it has no Originator filter. It also reads
        /// SupplierID, the master PO number and the supplier SyncGuid, each null when its left join
        /// finds no match.
        /// </summary>
        protected override string SelectQuery => @"SELECT  WPO.ID AS ID,WPO.WorksheetID,WPO.PONumber,WPO.DateCreated,WPO.[To],WPO.ShipTo,WPO.Requisitioner,WPO.ShipVia,WPO.FOBPoint,WPO.Terms,
        WPO.TaxRate,WPO.Shipping,WPO.Freight,WPO.RequiredDate,WPO.ConfirmingTo,WPO.Remarks, [WPO].[SupplierID], [WPO].[CurrencyID],WPO.ExchangeRate,WPO.OtherFees,WPO.MasterPOID,MPO.MasterPO,[WS].[StoreID],
        [S].[SyncGuid] AS [SupplierSyncGuid],[C].[SyncGuid] AS [CurrencySyncGuid]
        , [POA_Purchaser].ID AS PurchaserID
        , [POA_ShipVia].ID as ShipViaID, [POA_PayTerm].ID as PayTermID
        FROM WorksheetHeader_PurchaseOrder WPO WITH (NOLOCK) INNER JOIN WORKSHEETSTORE WS ON WPO.WORKSHEETID=WS.WORKSHEETID
        LEFT OUTER JOIN WorksheetHeader_MasterPO MPO ON WPO.MASTERPOID= MPO.ID
        LEFT OUTER JOIN SUPPLIER S ON WPO.SUPPLIERID=S.ID   
        LEFT OUTER JOIN CURRENCY C ON WPO.CURRENCYID=C.ID 
        LEFT OUTER JOIN POA_Purchaser ON WPO.ConfirmingTo= [POA_Purchaser].Code
        LEFT OUTER JOIN POA_ShipVia ON WPO.ShipVia= [POA_ShipVia].Code
        LEFT OUTER JOIN POA_PayTerm ON WPO.Terms= [POA_PayTerm].Code 
        WHERE WS.[StoreID] = {0} ";

        /// <summary>
        /// Item lines inner-join Item, and charge lines inner-join POA_Charge on the negated ID
        /// (ItemID -7 matches charge 7). Tax comes from the session temp table #Wksh340TaxCalc, and
        /// UNION drops rows that are identical in every column.
        /// </summary>
        public override string orderLineQuery => @"select WP.ID, WP.ItemDescription,WP.QuantityOrdered,WP.OrderNumber,WP.Price,[tx].TaxRate,[tx].[ID] AS [ItemTaxID],[ItemTax].[SyncGuid] AS [ItemTaxSyncGuid],
       [WP].[ItemID],[WP].[StoreID],[I].[SyncGuid] AS [ItemSyncGuid],[WP].[WorksheetID] FROM Worksheet_PurchaseOrder WP WITH (NOLOCK)
       Inner Join Item I On WP.ItemID=I.ID
       LEFT OUTER JOIN [#Wksh340TaxCalc] [tx] ON [tx].[ID]=[WP].[TaxRate] 
       LEFT OUTER JOIN [ItemTax] ON [tx].[ID]=[ItemTax].[ID]        
       UNION
        SELECT WP.ID, WP.ItemDescription,WP.QuantityOrdered,WP.OrderNumber,WP.Price,[tx].TaxRate,[tx].[ID] AS [ItemTaxID],[ItemTax].[SyncGuid] AS [ItemTaxSyncGuid],
        [WP].[ItemID],[WP].[StoreID],[C].[SyncGuid] AS [ItemSyncGuid],[WP].[WorksheetID] FROM Worksheet_PurchaseOrder WP WITH (NOLOCK)
        Inner Join [POA_Charge] C On WP.ItemID=-C.ID
        LEFT OUTER JOIN [#Wksh340TaxCalc] [tx] ON [tx].[ID]=[WP].[TaxRate] 
        LEFT OUTER JOIN [ItemTax] ON [tx].[ID]=[ItemTax].[ID] ";

        public override string TableName => "Worksheet_PurchaseOrder";

        public override decimal TotalAmount => _totalAmount;

        public override decimal TotalTax => _totalTax;

        /// <summary>
        /// Subtotal is the worksheet's sum of QuantityOrdered × Price, and tax adds QuantityOrdered
        /// × Price × TaxRate / 100, with the rate looked up in #Wksh340TaxCalc by the line's
        /// TaxRate ID. Lines with no rate add nothing to tax: 10 × 2.00 at 8 plus 5 × 4.00 with no
        /// match give a 40.00 subtotal and 1.60 tax.
        /// </summary>
        protected override async Task CalculateOrderTotalAndTaxAmountAsync(SqlTransaction transaction, int WorksheetID)
        {
            //Order tax exec        
            SqlCommand cmdTotals = new SqlCommand(
                @"SELECT ISNULL(SUM([wpo].[QuantityOrdered]*[wpo].[Price]),0) AS [SubTotal],
            ISNULL(SUM(([wpo].[QuantityOrdered]*[wpo].[Price])*[tx].[TaxRate]/100),0) AS [TotalTax]
            FROM [Worksheet_PurchaseOrder] [wpo] WITH (NOLOCK) LEFT OUTER JOIN [#Wksh340TaxCalc] [tx] ON [wpo].[TaxRate]=[tx].[ID]
            where [wpo].WorksheetID= @WorksheetID", transaction.Connection);
            cmdTotals.Transaction = transaction;
            cmdTotals.Parameters.AddWithValue("@WorksheetID", WorksheetID);

            using (SqlDataReader readerTotals = await cmdTotals.ExecuteReaderAsync())
            {
                // An aggregate with no GROUP BY always returns one row, and ISNULL makes both
                // values 0 for a worksheet with no lines.
                if (readerTotals.Read())
                {
                    _totalAmount = Convert.ToDecimal(readerTotals["SubTotal"]);
                    _totalTax = Convert.ToDecimal(readerTotals["TotalTax"]);
                    readerTotals.Close();                    
                }
            }
        }

		protected override async Task<BusinessObject> BuildOrderHeaderJob(SqlTransaction transaction, string ruleFile, IWorksheetModel parameters, string tableName)
		{
			BusinessObject bofMain = await base.BuildOrderHeaderJob(transaction, ruleFile, parameters, tableName);
			// Runs on the same transaction after the base has built the header; the base's header
			// object is what gets returned.
			await PrepareOrderAsync(transaction);
			return bofMain;
		}

		protected override async Task PrepareItemDynamicAsync(SqlTransaction transaction, WorksheetStore worksheetStore)
        {
            //Nlike host always have data, the store not have any item yet.
            SqlCommand cmdPreItem = null;

            // Inserts zero-quantity ItemDynamic rows only for lines of the given store: the
            // StoreID comes from each worksheet line, filtered to worksheetStore.StoreID, and only
            // positive ItemIDs that lack a row are added.
            cmdPreItem = new SqlCommand(@"INSERT INTO ItemDynamic(itemid,StoreID,QuantityCommitted,Quantity)
            SELECT [WPO].[ItemID],[WPO].[StoreID],0,0 FROM [Worksheet_PurchaseOrder] [WPO]
            LEFT OUTER JOIN [ItemDynamic] ON [WPO].[ItemID]=[ItemDynamic].[ItemID] AND [WPO].[StoreID]=[ItemDynamic].[StoreID]
            WHERE [WPO].[ItemID] > 0 AND [WPO].WorksheetID=@WorksheetID AND [WPO].[StoreID]=@StoreID AND [ItemDynamic].[ItemID] IS NULL", transaction.Connection);

            cmdPreItem.Transaction = transaction;
            cmdPreItem.Parameters.AddRange(new[]{
                new SqlParameter("@WorksheetID", worksheetStore.WorksheetID),
                new SqlParameter("@StoreID", worksheetStore.StoreID) });

            await cmdPreItem.ExecuteNonQueryAsync();
        }

        protected override async Task<List<Job>> OnOrderEntryJobProcessing(SqlTransaction transaction, WorksheetJobGeneratorWithCachedPrerequisites jobGenerator, WorksheetOrderEntryModel entry)
        {
            using (SqlCommand cmd = new SqlCommand(@"SELECT * FROM POA_ITEM WITH (NOLOCK) WHERE ID=@ItemID", transaction.Connection))
            {
                cmd.Transaction = transaction;
                cmd.Parameters.AddWithValue("@ItemID", entry.ItemID);
                // Loads the existing POA_Item row for the entry's ItemID, if any.
                var res= await DataHelpers.Map<POA_ItemModel>(transaction, cmd);
                POA_ItemModel itemToUpdate = null;
                if (res?.Count == 0)
                {
                    // With no existing row, a new model is built with a fresh SenderV1 SyncGuid,
                    // the current local time and an empty ExtCode.
                    itemToUpdate = new POA_ItemModel
                    {
                        ID = entry.ItemID,
                        SyncGuid = SyncGuidHelpers.GenerateSyncGuid(SyncStatus.SenderV1),
                        LastUpdated = DateTime.Now,
                        ExtCode = string.Empty
                    };
                }
                else
                {
                    itemToUpdate = res[0];
                }

                // In both cases the entry's ItemTaxID becomes the item's tax group.
                itemToUpdate.TaxGroupID = entry.ItemTaxID;

                // Generates an insert job set for Central from the custom rule file; these jobs
                // are what the method returns.
                var bof = jobGenerator.GenerateJob(RuleFileCustom, JobOperation.Insert, Destination.Central, itemToUpdate);

                // The local update is built from a clone, keeping only jobs whose table is
                // POA_Item, compared case-insensitively.
                var bo = new BusinessObject
                {
                    Jobs = new JobCollection(((BusinessObject)bof.Clone()).Jobs.Where(j => j.Table.Equals("POA_Item", StringComparison.OrdinalIgnoreCase)))
                };

                //Update job
                bo.Jobs.ForEach(
                    j =>
                    {
                        // Each kept job is switched to an update, and its TaxGroupId foreign-field
                        // entries are removed.
                        j.Operation = JobOperation.Update;
                        j.ForeignFields.RemoveAll(ff => ff.Name.Equals("TaxGroupId", StringComparison.OrdinalIgnoreCase));
                    }
                );

                //Exec prepare item job
                using (MELDEZOServerSqlGenerator sqlGenerator = new MELDEZOServerSqlGenerator())
                {
                    // The generated commands run one by one inside the caller's transaction, so
                    // they commit or roll back with it.
                    var cmds = sqlGenerator.GenerateCommand(bo);
                    foreach (var sqlcmd in cmds)
                    {
                        await DataHelpers.ExecuteNonQueryAsync(transaction, sqlcmd);
                    }
                }

                // Returns the jobs of the generated insert set, not the filtered update copy.
                return bof.Jobs;
            }
        }

        #endregion
    }
}
