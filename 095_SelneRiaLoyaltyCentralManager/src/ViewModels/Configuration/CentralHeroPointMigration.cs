/*
 * A lazily created single instance of the hero point migration. Its commit first syncs
 * configuration through the central transaction model, then commits the data.
 */
using SelneRia.Loyalty.CentralManager.Transactions;
using SelneRia.Loyalty.Manager.ViewModels.Configuration;

namespace SelneRia.Loyalty.CentralManager.ViewModels.Configuration
{
    public class CentralHeroPointMigration : HeroPointMigration
    {
        private static CentralHeroPointMigration instance = null;

        public static CentralHeroPointMigration Instance
        {
            get
            {
                if (CentralHeroPointMigration.instance == null)
                    CentralHeroPointMigration.instance = new CentralHeroPointMigration();

                return CentralHeroPointMigration.instance;
            }
        }

        protected override void CommitData()
        {
            // The cast gives null if the model is not the central subtype.
            var transactionModel = this.LoyaltyTransactionModel as CentralManagerLoyaltyTransactionModel;

            // Config is synced first, then data is committed without a second sync.
            transactionModel.SyncConfig();
            transactionModel.CommitDataWithoutSync();
        }
    }
}
