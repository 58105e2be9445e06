/*
 * Handles worksheet style 251 by reading price-update rows from WorksheetUpdateItemPrices and
 * writing them onto ItemDynamic. SelectQuery loads each row together with its item's SyncGuid and
 * a computed SaleType flag. OnGetUpdateHQDatabaseQuery turns a list of loaded models into one
 * batch of UPDATE statements. Worksheet252Processor inherits all of this and changes only the
 * style number.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.Central.Communication.Central.Worksheet;
using MELDADEX.Central.Communication.Central.Extension.Worksheet.Models;
using MELDADEX.Framework.Helpers;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    /// <summary>
    /// 251 is Item Prices
    /// DataBase: WorksheetUpdateItemPrices
    /// ModelName : Worksheet251Model
    /// </summary>
    public class Worksheet251Processor : WorksheetProcessorBase<Worksheet251Model>
    {
        public override int WorksheetStyle
        {
            get { return 251; }
        }

        public override string TableName
        {
            get { return "WorksheetUpdateItemPrices"; }
        }

        protected override string SelectQuery
        {
            // SaleType is 1 when the row carries any sale data (a nonzero SalePrice, or either
            // sale date set) and 0 otherwise. For example, a SalePrice of 0 with only SaleEndDate
            // filled still gives 1. A NULL SalePrice by itself gives 0, because NULL != 0 is not
            // true. Rows whose ItemID has no Item row are dropped by the join.
            get
            {
                //try to select out sale price styles
                return "\r\n" +
                    "                            SELECT [WorksheetUpdateItemPrices].*, [Item].[SyncGuid] AS ItemSyncGuid\r\n" +
                    "                             , CAST(\r\n" +
                    "                                         CASE \r\n" +
                    "                                              WHEN [WorksheetUpdateItemPrices].SalePrice != 0 OR \r\n" +
                    "\t\t\t\t\t                               [WorksheetUpdateItemPrices].SaleStartDate IS NOT NULL  OR\r\n" +
                    "\t\t\t\t\t                               [WorksheetUpdateItemPrices].SaleEndDate IS NOT NULL\r\n" +
                    "                                                 THEN 1 \r\n" +
                    "                                              ELSE 0\r\n" +
                    "                                         END AS int) as SaleType\r\n" +
                    "                            FROM  [WorksheetUpdateItemPrices], [Item] WITH (NOLOCK)\r\n" +
                    "                            WHERE [WorksheetUpdateItemPrices].[ItemID] = [Item].[ID]";
            }
        }

        /// <summary>
        /// Builds one SqlCommand holding one UPDATE per model inside BEGIN ... END. An empty list
        /// gives a command whose text is only BEGIN and END.
        /// </summary>
        protected override List<SqlCommand> OnGetUpdateHQDatabaseQuery(List<WorksheetModelExt<Worksheet251Model>> models, SqlConnection connection)
        {
            var updateSql = @"
                                BEGIN";
            // Only the inner Model of each WorksheetModelExt wrapper is read when building the
            // SQL.
            foreach (var model in models.Select(o=>o.Model))
            {
                // Values are written into the SQL text, not passed as parameters. Money values and
                // BuydownQuantity are quoted, and the dates are quoted only when present, otherwise
                // NULL. ItemID and StoreID go in unquoted. Each statement touches only the
                // ItemDynamic row for that item at that model's store.
                updateSql += string.Format(@"
                            UPDATE [ItemDynamic] SET 
                                   [Price] = '{0}'
                                  ,[Cost] = '{1}'
                                  ,[PriceLevelA] = '{2}'
                                  ,[PriceLevelB] = '{3}'
                                  ,[PriceLevelC] = '{4}'
                                  ,[MSRP] = '{5}'
                                  ,[SalePrice] = '{6}'
                                  ,[SaleStartDate] = {7}
                                  ,[SaleEndDate] = {8}
                                  ,[LowerBound] = '{9}'
                                  ,[UpperBound] = '{10}'
                                  ,[BuydownPrice] = '{11}'
                                  ,[BuydownQuantity] = '{12}'
                            WHERE [ItemID] = {13}
                            AND [StoreID] = {14}",
                               SqlValueHelper.ToSQLString(model.Price),
                               SqlValueHelper.ToSQLString(model.Cost),
                               SqlValueHelper.ToSQLString(model.PriceLevelA),
                               SqlValueHelper.ToSQLString(model.PriceLevelB),
                               SqlValueHelper.ToSQLString(model.PriceLevelC),
                               SqlValueHelper.ToSQLString(model.MSRP),
                               SqlValueHelper.ToSQLString(model.SalePrice),
                               model.SaleStartDate.HasValue ? "'" + SqlValueHelper.ToSQLString(model.SaleStartDate.Value) + "'" : "NULL",
                               model.SaleEndDate.HasValue ? "'" + SqlValueHelper.ToSQLString(model.SaleEndDate.Value) + "'" : "NULL",
                               SqlValueHelper.ToSQLString(model.LowerBound),
                               SqlValueHelper.ToSQLString(model.UpperBound),
                               SqlValueHelper.ToSQLString(model.BuydownPrice),
                               SqlValueHelper.ToSQLString(model.BuydownQuantity),
                               model.ItemID,
                               model.StoreID);
            }
            // Closes the block opened before the loop. BEGIN ... END only groups the statements;
            // it does not start a transaction.
            updateSql += @"
                            END ";

            // Returns a one-element list whatever the number of models, with no connection or
            // parameters set on the command.
            return new List<SqlCommand>() { new SqlCommand(updateSql) };
        }
    }
}
