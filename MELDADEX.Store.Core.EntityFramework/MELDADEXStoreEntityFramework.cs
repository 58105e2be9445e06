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
            MELDADEXCentralUserPasswordHistoryService = new MELDADEXCentralUserPasswordHistoryService(connectionString);
            StoreUserPasswordHistoryService = new StoreUserPasswordHistoryService(connectionString);
            PhysicalInventoryService = new PhysicalInventoryService(connectionString);
            PhysicalInventoryEntryService = new PhysicalInventoryEntryService(connectionString);
            InventoryTransferLogService = new InventoryTransferLogService(connectionString);
            TransactionEntryService = new TransactionEntryService(connectionString);
            AliasService = new AliasService(connectionString);
            ReasonCodeService = new ReasonCodeService(connectionString);
            ConfigurationService = new ConfigurationService(connectionString);
            ARService = new ARService(connectionString, ignoredFields);
            ARAccountService = new ARAccountService(connectionString);
            ARAccountLinkService = new ARAccountLinkService(connectionString);
            CustomerService = new CustomerService(connectionString);
        }

        /// <summary>
        /// On the connection string named after the library's database (MELDADEXSampleTest) in the
        /// program's configuration file.
        /// </summary>
        public MELDADEXStoreEntityFramework()
            : this(System.Configuration.ConfigurationManager.ConnectionStrings["MELDADEXSampleTest"]?.ConnectionString)
        {
        }

        /// <summary>
        /// The data layer of the store database the program works on; the program sets it once it
        /// knows the database.
        /// </summary>
        public static MELDADEXStoreEntityFramework Instance { get; set; }

        public ItemService ItemService { get; }

        public AuditLogService AuditLogService { get; }

        public PasswordHistoryService PasswordHistoryService { get; }

        public MELDADEXCentralUserPasswordHistoryService MELDADEXCentralUserPasswordHistoryService { get; }

        public StoreUserPasswordHistoryService StoreUserPasswordHistoryService { get; }

        public PhysicalInventoryService PhysicalInventoryService { get; }

        public PhysicalInventoryEntryService PhysicalInventoryEntryService { get; }

        public InventoryTransferLogService InventoryTransferLogService { get; }

        public TransactionEntryService TransactionEntryService { get; }

        public AliasService AliasService { get; }

        public ReasonCodeService ReasonCodeService { get; }

        public ConfigurationService ConfigurationService { get; }

        public ARService ARService { get; }

        public ARAccountService ARAccountService { get; }

        public ARAccountLinkService ARAccountLinkService { get; }

        public CustomerService CustomerService { get; }

        private readonly System.Collections.Generic.HashSet<string> ignoredFields = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The services leave the properties of these names out of the rows they write (columns the
        /// database fills itself).
        /// </summary>
        public void IgnoreFields(params string[] fields)
        {
            ignoredFields.UnionWith(fields);
        }
    }
}
