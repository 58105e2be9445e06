/*
 * Fills the point-collection dialog with one row per loyalty program that earned points.
 * RefreshData gives the customer to a LoyaltyInfoFactory and reloads its models. It then matches
 * each points-history entry to a factory model by program id, copies the collected points onto
 * that model and adds it to Messages.
 */
using System.Collections.ObjectModel;
using System.Linq;
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.BusinessLogic.Factory;
using SelneRia.Loyalty.BusinessLogic.Models;
using SelneRia.Loyalty.BusinessLogic.Views;
using SelneRia.Loyalty.Common.Models;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.Generic;

namespace SelneRia.Loyalty.BusinessLogic.ViewModels
{
    public class PointCollectDialogViewModel : RHDialogViewModelBase
    {
        #region [Fields]

        private ObservableCollection<LoyaltyInfoModel> messages;
        private LoyaltyInfoFactory factory;
        #endregion

        #region [Construction]
        public PointCollectDialogViewModel() : this(new PointCollectDialogView()) { }

        public PointCollectDialogViewModel(PointCollectDialogView view) : base(view)
        {
        }
        #endregion

        #region [Public properties]
        public ObservableCollection<LoyaltyInfoModel> Messages
        {
            get
            {
                if (this.messages == null)
                {
                    this.messages = new ObservableCollection<LoyaltyInfoModel>();
                }
                return this.messages;
            }
        }

        /// <summary>
        /// Created once and reused, so each RefreshData swaps the factory's customer and reloads it
        /// instead of building a new factory.
        /// </summary>
        protected LoyaltyInfoFactory Factory
        {
            get
            {
                if (this.factory == null)
                {
                    this.factory = new LoyaltyInfoFactory();
                }
                return this.factory;
            }
        }
        #endregion

        #region [Methods]

        public void RefreshData(ICustomer customer, IEnumerable<PointsHistoryModel> pointsCollecting)
        {
            // Returns before clearing, so a call with no customer or no history leaves the
            // previous Messages on screen. pointsCollecting is enumerated here and again in the
            // loop below.
            if (customer == null || pointsCollecting == null || !pointsCollecting.Any())
                return;
            this.Factory.Customer = customer;
            this.Factory.ReloadData();

            this.Messages.Clear();

            foreach (var group in pointsCollecting)
            {
                // History entries whose program is not among the factory's models are skipped. Two
                // entries for the same program add the same model twice, and both rows show the
                // later value: 5 then 8 gives two rows of 8.
                var loyaltyInfo = this.Factory.Models.FirstOrDefault(o => o.LoyaltyID == group.LoyaltyProgramID);
                if (loyaltyInfo != null)
                {
                    loyaltyInfo.PointCollecting = group.PointsCollected;

                    this.Messages.Add(loyaltyInfo);
                }
            }
        }

        #endregion
    }
}
