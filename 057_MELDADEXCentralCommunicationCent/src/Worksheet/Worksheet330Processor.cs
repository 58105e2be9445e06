/*
 * Prepares and sends inventory-transfer worksheets (style 330) as orders, supplying
 * transfer-specific SQL and hooks to the WorksheetOrderProcessor base. OnPrepareForProcess stores
 * the non-originator store in _otherStoreID and queues a WorksheetStoreJob row for each charge
 * line (negative ItemID) before the base preparation runs. After base processing succeeds,
 * OnProcess looks that store up again and records its prerequisites to the global catalog. Lines
 * come from WORKSHEET_INVENTORYTRANSFER, priced at the store's ItemDynamic cost, with charge lines
 * from Worksheet_PurchaseOrder added. The total is cost times transferred quantity at the
 * originator store, and tax is always zero.
 */
using MELDADEX.Central.Communication.Components;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Communication.Core.Base.Generators;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;
using MELDADEX.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public class Worksheet330Processor : WorksheetOrderProcessor
    {
		/// <summary>
		/// Null until OnPrepareForProcess or OnProcess fills it; both set it to the StoreID of a
		/// WorksheetStore row with Originator = 0, and OtherStoreID returns it.
		/// </summary>
		private int? _otherStoreID = null;
		/// <summary>
		/// Set only by CalculateOrderTotalAndTaxAmountAsync and read through TotalAmount; it keeps
		/// its last value until recalculated.
		/// </summary>
		private decimal _totalAmount = 0;
#region Override
		public override int WorksheetStyle => 330;   
        
        public override short POType => 3;

        public override short DocType => 3;

        public override string JobName => "WorkSheet 330-Inventory Transfer";

		public override string JobNameCustom => "WorkSheet 330-Inventory Transfer(Extended)";

		protected override int? OtherStoreID => _otherStoreID;

		public override decimal TotalAmount => _totalAmount;

        public override decimal TotalTax => 0;

        /// <summary>
        /// Header query for store {0}: only WorksheetStore rows with Originator other than 0 match,
        /// and the purchaser, ship-via and pay-term IDs come from code lookups that give null when
        /// no code matches.
        /// </summary>
        protected override string SelectQuery => @"SELECT  WPO.ID AS ID,WPO.WorksheetID,WPO.PONumber,WPO.DateCreated,WPO.[To],WPO.ShipTo,WPO.Requisitioner,WPO.ShipVia,WPO.FOBPoint,WPO.Terms,
        WPO.TaxRate,WPO.Shipping,WPO.Freight,WPO.RequiredDate,WPO.ConfirmingTo,WPO.Remarks, WPO.[CurrencyID],WPO.ExchangeRate,WPO.OtherFees,WPO.MasterPOID,WS.[StoreID],
        [C].[SyncGuid] AS [CurrencySyncGuid]
        , [POA_Purchaser].ID AS PurchaserID
        , [POA_ShipVia].ID as ShipViaID, [POA_PayTerm].ID as PayTermID
        FROM WorksheetHeader_PurchaseOrder WPO  WITH (NOLOCK)
        INNER JOIN WORKSHEETSTORE WS ON WPO.WORKSHEETID=WS.WORKSHEETID AND ORIGINATOR<>0
        LEFT OUTER JOIN CURRENCY C ON WPO.CURRENCYID=C.ID
        LEFT OUTER JOIN POA_Purchaser ON WPO.ConfirmingTo= [POA_Purchaser].Code
        LEFT OUTER JOIN POA_ShipVia ON WPO.ShipVia= [POA_ShipVia].Code
        LEFT OUTER JOIN POA_PayTerm ON WPO.Terms= [POA_PayTerm].Code 
        WHERE WS.[StoreID] = {0}";

        /// <summary>
        /// Unions transfer lines and charge lines for worksheet {0}, both limited to non-originator
        /// WorksheetStore rows. Transfer lines report QuantityToTransfer as QuantityOrdered and
        /// that store's ItemDynamic cost as Price. Charge lines are Worksheet_PurchaseOrder rows
        /// whose ItemID is the negated POA_Charge ID, e.g. ItemID -7 matches charge 7. Both halves
        /// join the session temp table #Wksh340TaxCalc, so the query fails on a connection where it
        /// does not exist.
        /// </summary>
        public override string orderLineQuery => @"SELECT WP.ID, I.[Description] as ItemDescription,WP.QuantityToTransfer AS QuantityOrdered,ID.Cost as [Price], [tx].TaxRate,[tx].[ID] AS [ItemTaxID], [ItemTax].[SyncGuid] AS [ItemTaxSyncGuid], 
        [WP].[ItemID],[WS].[StoreID],[I].[SyncGuid] AS [ItemSyncGuid],[WS].[WorksheetID] from WORKSHEET_INVENTORYTRANSFER WP WITH (NOLOCK)
		INNER JOIN WORKSHEETSTORE WS ON WP.WorksheetID= WS.WorksheetID 
        Inner Join Item I On WP.ItemID=I.ID
        LEFT OUTER JOIN [Worksheet_PurchaseOrder] ON WP.WorksheetID = [Worksheet_PurchaseOrder].WorksheetID and WP.ItemID = [Worksheet_PurchaseOrder].ItemID
        LEFT OUTER JOIN [#Wksh340TaxCalc] [tx] ON [tx].[ID]= [Worksheet_PurchaseOrder].[TaxRate] 
        LEFT OUTER JOIN [ItemTax] ON [tx].[ID]=[ItemTax].[ID]
		LEFT OUTER JOin ItemDynamic ID on I.ID=ID.ItemID AND ID.STOREID= WS.STOREID
        WHERE WS.Originator<>0 AND WS.WorksheetID= {0}
        UNION
        SELECT WP.ID, WP.ItemDescription,WP.QuantityOrdered,WP.Price,[tx].TaxRate,[tx].[ID] AS [ItemTaxID],[ItemTax].[SyncGuid] AS [ItemTaxSyncGuid],
        [WP].[ItemID],[WP].[StoreID],[C].[SyncGuid] AS [ItemSyncGuid],[WP].[WorksheetID] FROM Worksheet_PurchaseOrder WP WITH (NOLOCK)
        INNER JOIN WORKSHEETSTORE WS ON [WP].WorksheetID= WS.WorksheetID 
        Inner Join [POA_Charge] C On WP.ItemID=-C.ID
        LEFT OUTER JOIN [#Wksh340TaxCalc] [tx] ON [tx].[ID]=[WP].[TaxRate] 
        LEFT OUTER JOIN [ItemTax] ON [tx].[ID]=[ItemTax].[ID]
        WHERE WS.Originator<>0 AND WS.WorksheetID= {0}";

        public override string TableName => "WORKSHEET_INVENTORYTRANSFER";

		protected override async Task OnPrepareForProcess(WorksheetStore worksheetStore)
        {
            using (var connection = RHSqlConnectionHelper.CreateSqlConnection(ConnectionString))
            {
                // This connection is used only by the WorksheetStoreJob insert below;
                // GetOtherStoreID opens its own.
                await connection.OpenAsync();
				//Set other stores id
				var otherStoreID = await GetOtherStoreID(worksheetStore.WorksheetID);
				// The insert below queues one WorksheetStoreJob, tagged style 330 and this store,
				// for every Worksheet_PurchaseOrder row of the worksheet with a negative ItemID,
				// i.e. every charge line.
				_otherStoreID = otherStoreID;
				//Update store jobs table
				await DataHelpers.ExecuteNonQueryAsync(connection,
                            $@"
                            INSERT INTO [WorksheetStoreJob] ([WorksheetStoreID], [WorksheetRecordID], [WorksheetStyle], [StoreID])
                            SELECT '{worksheetStore.ID}', [WP].[ID], '330', {worksheetStore.StoreID}
                            FROM [Worksheet_PurchaseOrder] [WP] WITH (NOLOCK) WHERE [WP].[ItemID]<0 AND [WP].[WorksheetID] = {worksheetStore.WorksheetID}");
            }
            // Runs after _otherStoreID is set, so OtherStoreID already holds the non-originator
            // store during the base preparation.
            await base.OnPrepareForProcess(worksheetStore);
        }

        protected override async Task<bool> OnProcess(WorksheetStoreJob worksheetStoreJob)
        {
            // Base processing must succeed first; on false nothing below runs and the failure is
            // passed on.
            bool res = await base.OnProcess(worksheetStoreJob);

            if (!res)
            {
                return false;
            }

            try
            {
                //Reget the other store id this time for central
                using (SqlConnection connection = new SqlConnection(ConnectionString))
                {
                    await connection.OpenAsync();
                    // COALESCE turns a null WorksheetID into 0 before the Originator = 0 store is
                    // looked up.
                    var worksheetID = Convert.ToInt32(await DataHelpers.ExecuteScalarAsync(connection,
                                                    $@"SELECT COALESCE([WorksheetID],0) FROM [WorksheetStore] WHERE [ID] = {worksheetStoreJob.WorksheetStoreID}"));
                    var originalWorksheetStore = (await DataHelpers.Map<WorksheetStore>(connection,
                        $@"SELECT TOP (1) * FROM WORKSHEETSTORE WS WITH (NOLOCK) WHERE Originator = 0 AND WORKSHEETID = {worksheetID} "))?.FirstOrDefault();
                    // A worksheet with no Originator = 0 store fails the job, even though base
                    // processing succeeded.
                    if (originalWorksheetStore == null) return false;                   
                    // Replaces the value set in OnPrepareForProcess with the store read here; TOP
                    // (1) takes one row if several match.
                    _otherStoreID = originalWorksheetStore.StoreID;                    

					await RecordPrerequisiteToGlobalCatalog(connection, Convert.ToInt32(OtherStoreID));
				}
			}
			catch(Exception ex)
            {
				// Errors in the lookup or in recording prerequisites are only logged, and the
				// method still returns true.
				MELDEZOLogger.Instance.Error($"Failed at creating dependancies for destination store:{ex.Message}");
			}
			return true;
        }        

        protected override async Task CalculateOrderTotalAndTaxAmountAsync(SqlTransaction transaction, int WorksheetID)
        {
            //Calc order subtotal
            string qryUpdateTotals = @"SELECT Isnull(SUM([ItemDynamic].[Cost]* [WIT].[QuantityToTransfer]),0) as [SubTotal] FROM [Worksheet_InventoryTransfer] [WIT] WITH (NOLOCK) INNER JOIN [ItemDynamic] 
            ON [WIT].[ItemID]=[ItemDynamic].[ItemID] AND [ItemDynamic].[StoreID]=@StoreID 
            AND [WIT].[WorksheetID]=@WorksheetId";

            // Cost comes from the originator store (Originator = 1). With no such row,
            // ExecuteScalarAsync returns null and Convert.ToInt32 gives 0, so the sum runs against
            // StoreID 0.
            SqlCommand cmdStoreBudgetID = new SqlCommand(@"SELECT [StoreID] FROM [WorksheetStore]  WITH (NOLOCK) WHERE [Originator]=1 AND [WorksheetID]= @worksheetID", transaction.Connection) { Transaction = transaction };
            cmdStoreBudgetID.Parameters.AddWithValue("@worksheetID", WorksheetID);
            var barAdapterStoreId = Convert.ToInt32(await cmdStoreBudgetID.ExecuteScalarAsync());

            // Sums ItemDynamic.Cost × QuantityToTransfer for that store; lines with no ItemDynamic
            // row for it drop out of the inner join, and charge lines are not counted. E.g. 2.50 ×
            // 4 and 1.00 × 3 give 13.00; no lines give 0 through ISNULL.
            SqlCommand cmdTotals = new SqlCommand(qryUpdateTotals, transaction.Connection) { Transaction = transaction };
            cmdTotals.Parameters.AddWithValue("@WorksheetID", WorksheetID);
            cmdTotals.Parameters.AddWithValue("@StoreID", barAdapterStoreId);
            var result = await cmdTotals.ExecuteScalarAsync();
            _totalAmount = Convert.ToDecimal(result);
        }

        protected override async Task PrepareItemDynamicAsync(SqlTransaction transaction, WorksheetStore worksheetStore)
        {	
            SqlCommand cmdPreItem = null;
            // Adds a zero-quantity ItemDynamic row for the given store for each positive ItemID on
            // the worksheet's transfer lines that has none yet; negative charge IDs are skipped.
            cmdPreItem = new SqlCommand(@"INSERT INTO ItemDynamic(ItemID,StoreID,QuantityCommitted,Quantity)
            SELECT [WIT].[ItemID],@StoreID,0,0 FROM [Worksheet_InventoryTransfer] [WIT]
            LEFT OUTER JOIN [ItemDynamic] ON [WIT].[ItemID]=[ItemDynamic].[ItemID] AND [ItemDynamic].[StoreID] =@StoreID
            WHERE [WIT].[ItemID] > 0 AND [WIT].WorksheetID=@WorksheetID AND [ItemDynamic].[ItemID] IS NULL", transaction.Connection);
			cmdPreItem.Transaction = transaction;
			
			//Add the host store
			cmdPreItem.Parameters.AddRange(new[]{
                        new SqlParameter("@WorksheetID", worksheetStore.WorksheetID),
                        new SqlParameter("@StoreID", worksheetStore.StoreID) });

			await cmdPreItem.ExecuteNonQueryAsync();
        }

        protected override void AddJobToHolder(BusinessObject businessObject, Guid syncGuid, Destination destination)
        {
            // With no jobs, nothing is passed on to the base.
            if (businessObject.Jobs == null || businessObject.Jobs.Count == 0)
            {
                return;
            }
            if (!destination.IsToCentral)
            {
                // For destinations other than central, every field named exactly "ID" in every job
                // is flagged IgnoreForInsert before the base adds the jobs.
                businessObject.Jobs.SelectMany(o => o.Fields).Where(o => o.Name == "ID").ToList()
                .ForEach(o => o.IgnoreForInsert = true);
            }
           
            base.AddJobToHolder(businessObject, syncGuid, destination);
        }

        /// <summary>
        /// Opens its own connection and returns the StoreID of the worksheet's WorksheetStore row
        /// with Originator = 0; ExecuteScalarAsync takes the first row if several match.
        /// </summary>
        protected override async Task<int> GetOtherStoreID(int WorksheetID)
        {
            using (var connection = RHSqlConnectionHelper.CreateSqlConnection(ConnectionString))
            {
                await connection.OpenAsync();
                return Convert.ToInt32(await DataHelpers.ExecuteScalarAsync(connection,
                    $@"SELECT [WS].[StoreID] FROM WORKSHEETSTORE WS
                WHERE Originator = 0 AND 
                WORKSHEETID = {WorksheetID} "));
            }
        }
        #endregion
    }
}
