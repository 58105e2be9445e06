using MELDADEX.Store.Core.EntityFramework.Services;

namespace MELDADEX.Store.Core.EntityFramework
{
    /// <summary>
    /// The entry point of the store data layer: one service per table, all on the same connection string.
    /// </summary>
    public class MELDADEXStoreEntityFramework
    {
        public MELDADEXStoreEntityFramework(string connectionString)
        {
            ItemService = new ItemService(connectionString);
            AuditLogService = new AuditLogService(connectionString);
            PasswordHistoryService = new PasswordHistoryService(connectionString);
        }

        /// <summary>
        /// The data layer of the store database the program works on; the program sets it once it
        /// knows the database.
        /// </summary>
        public static MELDADEXStoreEntityFramework Instance { get; set; }

        public ItemService ItemService { get; }

        public AuditLogService AuditLogService { get; }

        public PasswordHistoryService PasswordHistoryService { get; }
    }
}
