using Dapper;
using MELDADEX.Store.Core.EntityFramework.Models;
using System.Data.SqlClient;
using System.Linq;

namespace MELDADEX.Store.Core.EntityFramework.Services
{
    /// <summary>
    /// Reads and writes dbo.PhysicalInventoryEntry, the items of the counts.
    /// </summary>
    public class PhysicalInventoryEntryService : BaseService
    {
        public PhysicalInventoryEntryService(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// The entry with that id; null when there is none.
        /// </summary>
        public PhysicalInventoryEntryModel Get(int id) => FindBy<PhysicalInventoryEntryModel>("ID = @id", new { id }).FirstOrDefault();

        /// <summary>
        /// Inserts the entries, each given its new ID; returns how many were inserted.
        /// </summary>
        public int Create(params PhysicalInventoryEntryModel[] entries)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                foreach (var entry in entries)
                {
                    entry.Id = connection.ExecuteScalar<int>(
                        "insert into dbo.PhysicalInventoryEntry (PhysicalInventoryID, ItemID, StoreID, CountTime, QuantityCounted, QuantityRefreshed, QuantitySold, QuantityReturned, QuantityXferIn, QuantityXferOut, QuantityAdjusted, QuantityToOffline, QuantityFromOffline, BinLocation, Price, Cost, ReasonCodeID) " +
                        "values (@PhysicalInventoryId, @ItemId, @StoreId, @CountTime, @QuantityCounted, @QuantityRefreshed, @QuantitySold, @QuantityReturned, @QuantityXferIn, @QuantityXferOut, @QuantityAdjusted, @QuantityToOffline, @QuantityFromOffline, @BinLocation, @Price, @Cost, @ReasonCodeId); select cast(SCOPE_IDENTITY() as int)",
                        entry);
                }
                return entries.Length;
            }
        }

        /// <summary>
        /// Deletes the entries that match the where clause, whose @names bind to anonParams; returns how many.
        /// </summary>
        public int Delete(string whereClause, object anonParams)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                return connection.Execute("delete from dbo.PhysicalInventoryEntry where " + whereClause, anonParams);
            }
        }
    }
}
