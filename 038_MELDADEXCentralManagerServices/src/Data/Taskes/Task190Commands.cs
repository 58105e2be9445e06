/*
 * Writes new Quantity and QuantityCommitted values back to ItemDynamic rows as one SQL batch
 * inside the caller's transaction. The batch creates a temp table and fills it with literal rows
 * from the models. It then updates ItemDynamic by joining on ID and drops the temp table.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Taskes;
using MELDADEX.Central.Models.Taskes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.Taskes
{
    public class Task190Commands : ITask190Commands
    {
        /// <summary>
        /// SQL Server accepts at most 1000 rows in one INSERT ... VALUES list, so each INSERT
        /// carries no more than this many rows.
        /// </summary>
        private const int MaxInsertedRow = 1000;

        public async Task UpdateQuantity(IMeldadexTransactionContext context, List<Task190Model> models)
        {
            var query = @"
                            CREATE TABLE #temp
                            (
                                [ID] INT,
                                [Quantity] FLOAT,
                                [QuantityCommitted] FLOAT
                            )";

            // For example, 2500 models give i = 0, 1000 and 2000, which is three INSERTs of 1000,
            // 1000 and 500 rows. With an empty list no INSERT is added, and the UPDATE joins an
            // empty table and changes nothing.
            for (var i = 0; i < models.Count; i += MaxInsertedRow)
            {
                query += @"
                            INSERT INTO #temp ([ID], [Quantity], [QuantityCommitted]) VALUES";

                query += String.Join(",",
                    models.Skip(i).Take(MaxInsertedRow)
                        .Select(o => string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", o.ID, o.Quantity, o.QuantityCommitted))
                    );
            }

            query += @"
                            UPDATE [ItemDynamic] SET [Quantity] = T.[Quantity], [QuantityCommitted] = T.[QuantityCommitted] FROM [ItemDynamic] INNER JOIN #temp T ON [ItemDynamic].[ID] = T.[ID];

                            DROP TABLE #temp";

            await context.Connection.ExecuteAsync(query, null, context.Transaction);
        }
    }
}
