/*
 * Startup controller for the loyalty manager application, reached through a lazily created single
 * instance. Its overrides register a trace logger and one transaction model, build that model's
 * data tables on top of the base tables, and open and show the main Shell window, returning it to
 * the base class.
 */
using SelneRia.Loyalty.Common.Controllers;
using SelneRia.Loyalty.Common.Helpers.Central;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.POS.Core.Shared.Service.Logging;
using System.Windows;

namespace SelneRia.Loyalty.Manager.Controller
{
    public class ManagerController : LoyaltyManagerControllerBase
    {
        private static ManagerController instance;

        /// <summary>
        /// Created on first access and reused afterwards, with no locking around the creation.
        /// </summary>
        public static ManagerController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ManagerController();
                }

                return instance;
            }
        }

        protected override void InitializeDataTables()
        {
            // After the base tables are built, the transaction model from the service provider
            // builds its own tables. The cast to LoyaltyTransactionModel also accepts the central
            // subclass that RegisterComponents may have picked.
            base.InitializeDataTables();

            /*  Construct Data tables   */
            (ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as LoyaltyTransactionModel).CreateDataTables();
        }

        protected override DependencyObject OpenShell()
        {
            Shell shell = new Shell();
            shell.Show();

            return shell;
        }

        protected override void RegisterComponents()
        {
            RegisterComponent(new TraceLogger("SelneRia.Loyalty.log") as ILogger);

            LoyaltyTransactionModel loyaltyTransactionModel;

            // The central model is used only when the central extension model exists and its
            // CentralMode flag is set. When that model is null, the local model is used.
            if (CentralExtensionHelper.Instance.MeldadexCentralModel != null && CentralExtensionHelper.Instance.MeldadexCentralModel.CentralMode)
            {
                loyaltyTransactionModel = new CentralLoyaltyTransactionModel();
            }
            else
            {
                loyaltyTransactionModel = new LoyaltyTransactionModel();
            }

            RegisterComponent(loyaltyTransactionModel);

            // The model is registered first and only then asked to register its own components.
            loyaltyTransactionModel.RegisterComponents();
        }
    }
}
