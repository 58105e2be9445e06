/*
 * Supplies the central specifics to the shared loyalty controller base through one lazily created
 * instance. These are the connection string, the central transaction model and its data tables,
 * the trace logger, the HQ user factory and the shell window.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.CentralManager.Factories;
using SelneRia.Loyalty.CentralManager.Transactions;
using SelneRia.Loyalty.CentralManager.Views;
using SelneRia.Loyalty.Common.Controllers;
using SelneRia.Loyalty.Common.Factories;
using SelneRia.Loyalty.Common.Helpers.Central;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.POS.Core.Shared.Service.Logging;
using System.Windows;

namespace SelneRia.Loyalty.CentralManager.Controller
{
    public class CentralManagerController : LoyaltyManagerControllerBase
    {
        private static CentralManagerController instance = null;

        public static CentralManagerController Instance
        {
            get
            {
                // The instance is created on first access, and later reads return the same object.
                if (CentralManagerController.instance == null)
                {
                    CentralManagerController.instance = new CentralManagerController();
                }

                return CentralManagerController.instance;
            }
        }

        protected override void OnInitialize()
        {
            // The connection string is set before the base initialization runs.
            ModelHelper.SetConnectionString(CentralRHSettings.ConnectionString);

            base.OnInitialize();
        }

        protected override void InitializeDataTables()
        {
            base.InitializeDataTables();

            // Looks the model up under the base transaction model type, the key RegisterComponents
            // uses. The as cast gives null if another type sits under that key, and then the next
            // call throws.
            var transactionModel = this.ServiceProvider.GetService(typeof(Common.Transactions.LoyaltyTransactionModel))
                as Transactions.CentralManagerLoyaltyTransactionModel;

            transactionModel.CreateDataTables();
        }

        protected override DependencyObject OpenShell()
        {
            Shell view = new Shell();

            view.Show();

            return view;
        }

        protected override void RegisterComponents()
        {
            this.RegisterComponent<ILogger>(new TraceLogger("SelneRia.Loyalty.log"));

            var transactionModel = new CentralManagerLoyaltyTransactionModel();
            // Registered under the common base type so that lookups by that type, as in
            // InitializeDataTables, find this central subtype. The model then registers its own
            // components.
            this.RegisterComponent<Common.Transactions.LoyaltyTransactionModel>(transactionModel);
            transactionModel.RegisterComponents();

            this.RegisterComponent<IFactory<HQUserModel>>(new HQUserFactory());
        }
    }
}
