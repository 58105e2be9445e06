/*
 * A lazily created single instance of the QReward migration. It overrides the batch query with a
 * central version and commits through the central transaction model.
 */
using SelneRia.Loyalty.CentralManager.Transactions;
using SelneRia.Loyalty.Manager.ViewModels.Configuration;

namespace SelneRia.Loyalty.CentralManager.ViewModels.Configuration
{
    public class CentralQRewardMigration : QRewardMigration
    {
        private static CentralQRewardMigration instance = null;

        public static CentralQRewardMigration Instance
        {
            get
            {
                if (CentralQRewardMigration.instance == null)
                    CentralQRewardMigration.instance = new CentralQRewardMigration();

                return CentralQRewardMigration.instance;
            }
        }

        protected override string SelectBatchQuery
        {
            // The {0} placeholder takes the group ID. The query keeps only batch rows with
            // StatusTypeID '1' and joins Customer on the RMS customer ID to add AccountNumber.
            get { return "SELECT *, [Customer].[AccountNumber] FROM [dbo].[RH_3_Batch]  JOIN [Customer] ON [dbo].[RH_3_Batch].[RMSCustomerID] = [dbo].[Customer].[AutoID] WHERE [GroupID] = '{0}' AND [StatusTypeID] = '1'"; }
        }

        protected override void CommitData()
        {
            var transactionModel = this.LoyaltyTransactionModel as CentralManagerLoyaltyTransactionModel;

            // As in the hero point migration, config is synced before the data is committed
            // without sync.
            transactionModel.SyncConfig();
            transactionModel.CommitDataWithoutSync();
        }
    }
}
