/*
 * Reuses the base manager configuration view model but supplies the central migration objects.
 * Each property read returns the same shared singleton, whose commit goes through the central
 * transaction model.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.CentralManager.Transactions;
using SelneRia.Loyalty.CentralManager.ViewModels.Configuration;
using SelneRia.Loyalty.Common.Helpers.Central;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.Loyalty.Manager.ViewModels;
using SelneRia.Loyalty.Manager.Views;

namespace SelneRia.Loyalty.CentralManager.ViewModels
{
    public class CentralConfigurationViewModel : ConfigurationViewModel
    {
        public CentralConfigurationViewModel(ManagerTabViewBase view)
            : base(view)
        {
        }

        /// <summary>
        /// The base class asks for this property instead of a migration object of its own.
        /// </summary>
        protected override Manager.ViewModels.Configuration.HeroPointMigration HeroPointMigration
        {
            get { return CentralHeroPointMigration.Instance; }
        }

        protected override Manager.ViewModels.Configuration.QRewardMigration QRewardMigration
        {
            get { return CentralQRewardMigration.Instance; }
        }
    }
}
