/*
 * Holds one loyalty program's schedule ids and excluded groups, as built by
 * BusinessLogic.InitializeLoyalty, together with the per-transaction state BusinessLogic fills in:
 * earning lines, redeem lines, the redeeming flag and the collected and running point records. The
 * loyalty and schedule models are fetched lazily through BusinessLogic.Instance and cached, while
 * ClearCurrentState resets only the per-transaction state.
 */
namespace SelneRia.Loyalty.BusinessLogic.Models
{
    using System.Collections.Generic;
    using System;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using Common.Models;
    using SelneRia.Loyalty.Common.Helpers;
    using Common;

    public class LoyaltyHelperModel
    {
        /// <summary>
        /// Every list except ItemsToDisplay starts empty, so callers can add to them directly.
        /// </summary>
        public LoyaltyHelperModel()
        {
            this.ExcludeIncentiveGroups = new List<Guid>();
            this.ExcludeCustomerGroups = new List<Guid>();
            this.CollectionIDs = new List<Guid>();
            this.RedeemItems = new List<ITransactionItem>();
            this.Items = new List<ITransactionItem>();
        }

        #region configuration
        public Guid LoyaltyID { get; set; }

        public List<Guid> CollectionIDs { get; set; }

        public Guid RedemptionID { get; set; }

        public List<Guid> ExcludeIncentiveGroups { get; set; }

        public List<Guid> ExcludeCustomerGroups { get; set; }
        #endregion

        #region contextloyalty
        private LoyaltyModel loyalty;

        public LoyaltyModel Loyalty => loyalty ??= BusinessLogic.Instance.LoyaltyTransactionModel.GetItemByKey<LoyaltyModel>(this.LoyaltyID);

        private List<CollectionScheduleModel> collectionSchedule;

        /// <summary>
        /// Resolved from CollectionIDs on first read and cached; ids added later are not picked up,
        /// and ids without a stored schedule are skipped.
        /// </summary>
        public List<CollectionScheduleModel> CollectionSchedules
        {
            get
            {
                if (this.collectionSchedule == null)
                {
                    this.collectionSchedule = new List<CollectionScheduleModel>();
                    foreach (Guid id in this.CollectionIDs)
                    {
                        CollectionScheduleModel schedule = BusinessLogic.Instance.LoyaltyTransactionModel.GetItemByKey<CollectionScheduleModel>(id);
                        if (schedule != null)
                        {
                            this.collectionSchedule.Add(schedule);
                        }
                    }
                }
                return this.collectionSchedule;
            }
        }

        private RedemptionScheduleModel redemption;

        /// <summary>
        /// A null lookup is not cached, so each read retries while the schedule is missing.
        /// </summary>
        public RedemptionScheduleModel RedemptionSchedule => redemption ??= BusinessLogic.Instance.LoyaltyTransactionModel.GetItemByKey<RedemptionScheduleModel>(this.RedemptionID);
        #endregion

        #region contextcollection
        public List<ITransactionItem> Items { get; set; }

        public List<ITransactionItem> ItemsToDisplay { get; set; }

        /// <summary>
        /// Clone of the collected record used for the summary, lowered by any redemption cost.
        /// </summary>
        public PointsHistoryModel PointRunning;

        #region update
        /// <summary>
        /// Clears per-transaction state only; configuration, cached models and IsRedeeming stay,
        /// the flag being reset by ClearDiscount.
        /// </summary>
        public void ClearCurrentState()
        {
            if (Items != null)
            {
                Items.Clear();
            }
            if (ItemsToDisplay != null)
            {
                ItemsToDisplay.Clear();
            }
            this.CollectedPoint = null;
            this.PointRunning = null;
            this.RedeemItems.Clear();
        }
        #endregion

        /// <summary>
        /// Set when points were collected at tender, which makes TransactionPosted skip collecting
        /// again.
        /// </summary>
        public PointsHistoryModel CollectedPoint { get; set; }
        #endregion

        #region context redeeming
        public bool IsRedeeming { get; set; }

        public List<ITransactionItem> RedeemItems { get; set; }
        #endregion
    }
}
