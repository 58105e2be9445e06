/*
 * Turns style-351 worksheets into item price updates. The select query reads each worksheet row
 * and joins it to its Item row, computing SaleType and taking the server time as LastUpdated.
 * OnBuildJobs first reads two central options into AverageCostingEnabled and NotUpdateCentralData,
 * then hands off to the base builder. OnBuildJob and OnGetUpdateHQDatabaseQuery read those two
 * flags, so they depend on OnBuildJobs having set them; until then both are false. With average
 * costing on, cost is removed from store jobs and left out of every central update statement.
 */
using Newtonsoft.Json;
using MELDADEX.Central.Communication.Configuration;
using MELDADEX.Central.Models.Configuration;
using MELDADEX.Central.Communication.Central.Extension.Worksheet.Models;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Central.Communication.Models;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;
using MELDADEX.Framework.Logger;
using MELDADEX.Framework.Structural;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    /// <summary>
    /// The model type is Worksheet251Model, so this style reuses that row shape.
    /// </summary>
    public class Worksheet351Processor : WorksheetProcessorBase<Worksheet251Model>
    {
        public override int WorksheetStyle => 351;

        public override string TableName => "WorksheetUpdateItemPrices";

        /// <summary>
        /// Set from central configuration in OnBuildJobs, so any value assigned from outside is
        /// replaced when jobs are built.
        /// </summary>
        public bool NotUpdateCentralData { get; set; }

        /// <summary>
        /// This is an old-style comma join filtered by ItemID, so a worksheet row with no matching
        /// Item row is dropped. NOLOCK applies only to Item, and SaleType uses the same rule as the
        /// parameter built for the central update.
        /// </summary>
        protected override string SelectQuery => @"
                            SELECT [WorksheetUpdateItemPrices].*, [Item].[SyncGuid] AS ItemSyncGuid
                             , CAST(
                                         CASE 
                                              WHEN [WorksheetUpdateItemPrices].SalePrice != 0 OR 
					                               [WorksheetUpdateItemPrices].SaleStartDate IS NOT NULL  OR
					                               [WorksheetUpdateItemPrices].SaleEndDate IS NOT NULL
                                                 THEN 1 
                                              ELSE 0
                                         END AS int) as SaleType,
                            getdate() as [LastUpdated] 
                            FROM  [WorksheetUpdateItemPrices], [Item] WITH (NOLOCK)
                            WHERE [WorksheetUpdateItemPrices].[ItemID] = [Item].[ID]";

        /// <summary>
        /// Set in OnBuildJobs. When true, cost is owned by the weighted-average calculation, so no
        /// statement here writes Cost or SnapShotCost.
        /// </summary>
        private bool AverageCostingEnabled { get; set; }

        protected override List<SqlCommand> OnGetUpdateHQDatabaseQuery(List<WorksheetModelExt<Worksheet251Model>> models, SqlConnection connection)
        {
            // With no models there is nothing to update, so an empty list is returned at once.
            if (models.Count == 0)
            {
                return new List<SqlCommand>();
            }

            var list = new List<SqlCommand>();

            // Each model gets its own command, which carries up to two UPDATE statements that
            // share one parameter set.
            foreach (var model in models.Select(o => o.Model))
            {
                var cmd = new SqlCommand();
                var ExtendCommandText = string.Empty;

                // @Cost is added only when the SQL text below refers to it, which happens only
                // when average costing is off.
                if (!AverageCostingEnabled)
                {
                    cmd.Parameters.AddWithValue("Cost", model.Cost);
                }

                cmd.Parameters.AddWithValue("StoreID", model.StoreID);
                cmd.Parameters.AddWithValue("ItemID", model.ItemID);
                cmd.Parameters.AddWithValue("Price", model.Price);
                cmd.Parameters.AddWithValue("PriceA", model.PriceLevelA);
                cmd.Parameters.AddWithValue("PriceB", model.PriceLevelB);
                cmd.Parameters.AddWithValue("PriceC", model.PriceLevelC);
                cmd.Parameters.AddWithValue("MSRP", model.MSRP);
                cmd.Parameters.AddWithValue("SalePrice", model.SalePrice);
                // A null date is sent as DBNull so the column is written as SQL NULL, which clears
                // the sale date.
                cmd.Parameters.AddWithValue("SaleStartDate", model.SaleStartDate ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("SaleEndDate", model.SaleEndDate ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("PriceLowerBound", model.LowerBound);
                cmd.Parameters.AddWithValue("PriceUpperBound", model.UpperBound);
                cmd.Parameters.AddWithValue("BuydownPrice", model.BuydownPrice);
                cmd.Parameters.AddWithValue("BuydownQuantity", model.BuydownQuantity);
                // SaleType is 1 when any of sale price, start date or end date is set, as in the
                // select query. For example, 4.99 with no dates gives 1, and 0 with dates gives 1.
                cmd.Parameters.AddWithValue("SaleType", model.SalePrice != 0 || model.SaleStartDate != null || model.SaleEndDate != null ? 1 : 0);
                cmd.Parameters.AddWithValue("LastUpdated", model.LastUpdated);

                // When the option is set, the central Item row is left as it is and only the
                // per-store ItemDynamic row is updated.
                if(!NotUpdateCentralData)
                {
                    // Item names its columns PriceA and PriceLowerBound, while ItemDynamic below
                    // uses PriceLevelA and LowerBound, but both statements bind the same
                    // parameters.
                    ExtendCommandText += $@"
                            UPDATE  [Item] SET 
                                    [Price] = @Price
                                {(AverageCostingEnabled ? string.Empty : ",[Cost] = @Cost")}
                                  ,[PriceA] = @PriceA
                                  ,[PriceB] = @PriceB
                                  ,[PriceC] = @PriceC
                                  ,[MSRP] = @MSRP
                                  ,[SalePrice] = @SalePrice
                                  ,[SaleStartDate] = @SaleStartDate
                                  ,[SaleEndDate] = @SaleEndDate
                                  ,[PriceLowerBound] = @PriceLowerBound
                                  ,[PriceUpperBound] = @PriceUpperBound
                                  ,[BuydownPrice] = @BuydownPrice
                                  ,[BuydownQuantity] = @BuydownQuantity
                                  ,[SaleType]= @SaleType
                                  ,[LastUpdated]= @LastUpdated
                            WHERE   [ID] = @ItemID;";
                }


                // This statement is always added and is limited to one item in one store. It also
                // writes each value into the SnapShot columns, so the snapshot matches the new
                // prices. For example, with average costing on, neither the Cost line nor the
                // SnapShotCost line is emitted.
                ExtendCommandText += $@"
                            UPDATE [ItemDynamic] SET 
                                   [Price] = @Price
                                  {(AverageCostingEnabled ? string.Empty : ",[Cost] = @Cost")}
                                  ,[PriceLevelA] = @PriceA
                                  ,[PriceLevelB] = @PriceB
                                  ,[PriceLevelC] = @PriceC
                                  ,[MSRP] = @MSRP
                                  ,[SalePrice] = @SalePrice
                                  ,[SaleStartDate] = @SaleStartDate
                                  ,[SaleEndDate] = @SaleEndDate
                                  ,[LowerBound] = @PriceLowerBound
                                  ,[UpperBound] = @PriceUpperBound
                                  ,[BuydownPrice] = @BuydownPrice
                                  ,[BuydownQuantity] = @BuydownQuantity
                                  {(AverageCostingEnabled ? string.Empty : ",SnapShotCost = @Cost")}
                                    ,SnapShotPrice = @Price
                                    ,SnapShotPriceA = @PriceA
                                    ,SnapShotPriceB = @PriceB
                                    ,SnapShotPriceC = @PriceC
                                    ,SnapShotPriceLowerBound = @PriceLowerBound
                                    ,SnapShotPriceUpperBound = @PriceUpperBound
                                    ,SnapShotSaleEndDate =  @SaleEndDate
                                    ,SnapShotSalePrice = @SalePrice
                                    ,SnapShotSaleStartDate = @SaleStartDate
                                    WHERE   [ItemID] = @ItemID
                                    AND     [StoreID] = @StoreID";

                // Holds one statement or two separated by a semicolon, which run as a single
                // batch.
                cmd.CommandText = ExtendCommandText;

                list.Add(cmd);
            }

            return list;
        }

        protected override async Task<List<WorksheetModelExt<Worksheet251Model>>> OnBuildJobs(List<Worksheet251Model> models, SqlConnection connection)
        {
            // Both options are read on the given connection before the base builds any job, so
            // OnBuildJob and the update query see the current settings.
            AverageCostingEnabled = await CentralConfigurationHelper.GetOptionsValue(connection, CentralConfigurationOptions.CalculateCentralItemCostAsWeightedAverage);
            NotUpdateCentralData = await CentralConfigurationHelper.GetOptionsValue(connection, CentralConfigurationOptions.WS351DoesNotChangeCentralData);
            return await base.OnBuildJobs(models, connection);
        }

        protected override async Task<BusinessObject> OnBuildJob(Worksheet251Model model, SqlConnection connection, WorkSheetJobGenerator generator)
        {
            var business = await base.OnBuildJob(model, connection, generator);

            if (AverageCostingEnabled == false)
            {
                return business;
            }

            // Removes every field named Cost from every job, matched without regard to case, so
            // stores do not receive a cost when it is averaged centrally.
            business.Jobs.ForEach(j => j.Fields.RemoveAll(f => f.Name.Equals("Cost", StringComparison.OrdinalIgnoreCase)));

            return business;
        }
    }
}
