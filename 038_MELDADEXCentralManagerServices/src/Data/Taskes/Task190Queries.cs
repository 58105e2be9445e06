/*
 * Reads Task190 inventory rows by joining ItemDynamic to Item, adding the differences between
 * current and snapshot quantities. The class plugs its select text into the QueriesBase machinery
 * through SqlSelectModels. GetModelsByStoreID narrows that same select to one store.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Taskes;
using MELDADEX.Central.Models.Taskes;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dapper;

namespace MELDADEX.Central.Manager.Services.Data.Taskes
{
    public class Task190Queries : QueriesBase<Task190Model>, ITask190Queries
    {
        public Task190Queries(IConnectionStringFactory csf) : base(csf)
        {
        }

        protected override string TableName
        {
            get { return string.Empty; }
        }

        protected override string SqlSelectModels { get { return SelectAllTask190Model; } }

        public async Task<IEnumerable<Task190Model>> GetModelsByStoreID(int storeID)
        {
            return await QueryAsync(SelectTask190ByStoreID, new { storeID });
        }

        /// <summary>
        /// WITH (NOLOCK) reads without taking shared locks. DifferentQuantity is current minus
        /// snapshot, so Quantity 12 and SnapShotQuantity 10 give 2. NewQuantity and
        /// NewQuantityCommitted start out equal to the snapshot values.
        /// </summary>
        private static readonly string SelectAllTask190Model = @"
            SELECT [ItemDynamic].[ID],
                   [Item].[ItemLookupCode],
                   [Item].[Description],
                   [ItemDynamic].[Quantity],
                   [ItemDynamic].[QuantityCommitted],
                   [ItemDynamic].[SnapShotQuantity],
                   [ItemDynamic].[SnapShotQuantityCommitted],
                   [ItemDynamic].[SnapShotTime],
                   ([ItemDynamic].[Quantity] - [ItemDynamic].[SnapShotQuantity]) AS DifferentQuantity,
                   ([ItemDynamic].[QuantityCommitted] - [ItemDynamic].[SnapShotQuantityCommitted]) AS DifferentQuantityCommitted,
                   [ItemDynamic].[SnapShotQuantity] AS [NewQuantity],
                   [ItemDynamic].[SnapShotQuantityCommitted] AS [NewQuantityCommitted],
                   [ItemDynamic].[SyncGuid],
                   [ItemDynamic].[StoreID]
                FROM [ItemDynamic] WITH (NOLOCK) JOIN [Item] WITH (NOLOCK) ON [Item].[ID] = [ItemDynamic].[ItemID]";

        /// <summary>
        /// This is the full select plus a store filter, so it returns the same columns and mapping
        /// as SelectAllTask190Model.
        /// </summary>
        private static readonly string SelectTask190ByStoreID = SelectAllTask190Model + @"
            WHERE [ItemDynamic].[StoreID] = @storeID";
    }
}
