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
            PhysicalInventoryService = new PhysicalInventoryService(connectionString);
            PhysicalInventoryEntryService = new PhysicalInventoryEntryService(connectionString);
            InventoryTransferLogService = new InventoryTransferLogService(connectionString);
            TransactionEntryService = new TransactionEntryService(connectionString);
            AliasService = new AliasService(connectionString);
            ReasonCodeService = new ReasonCodeService(connectionString);
            ConfigurationService = new ConfigurationService(connectionString);
        }

        /// <summary>
        /// On the connection string named after the library's database (MELDADEXSampleTest) in the
        /// program's configuration file.
        /// </summary>
        public MELDADEXStoreEntityFramework()
            : this(System.Configuration.ConfigurationManager.ConnectionStrings["MELDADEXSampleTest"]?.ConnectionString)
        {
        }

        public ItemService ItemService { get; }

        public AuditLogService AuditLogService { get; }

        public PhysicalInventoryService PhysicalInventoryService { get; }

        public PhysicalInventoryEntryService PhysicalInventoryEntryService { get; }

        public InventoryTransferLogService InventoryTransferLogService { get; }

        public TransactionEntryService TransactionEntryService { get; }

        public AliasService AliasService { get; }

        public ReasonCodeService ReasonCodeService { get; }

        public ConfigurationService ConfigurationService { get; }
    }
}
