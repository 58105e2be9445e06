/*
 * Holds one loyalty program's working state for the current transaction: its ids, the items it
 * applies to, the items it redeems and its point results. The program, its collection schedules
 * and its redemption schedule are loaded lazily from the LoyaltyTransactionModel resolved through
 * ModelHelper.ServiceProvider, and each is cached on its first non-null read. LoyaltyID,
 * RedemptionID and CollectionIDs must therefore be set before those getters run, because later id
 * changes do not reload a cached value. Reading RedemptionSchedule may also load
 * CollectionSchedules. ClearCurrentState resets the per-transaction lists and leaves the cached
 * lookups alone.
 */
using System;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using System.Collections.Generic;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.CustomExtension.Framework.MVVM;
using System.Linq;

namespace SelneRia.Loyalty.BusinessLogic.Models
{
    public class LoyaltyHelperModel : ModelBase
    {
        private LoyaltyTransactionModel loyaltyTransactionModel;
        private List<CollectionScheduleModel> collectionSchedules;
        private RedemptionScheduleModel redemptionSchedule;
        private List<ITransactionItem> items;
        private List<ITransactionItem> redeemItems;
        private LoyaltyModel loyalty;
        private bool isRedeeming;

        #region [Public properties]

        public LoyaltyTransactionModel LoyaltyTransactionModel
        {
            get
            {
                // The service is looked up only while the field is null. If the cast yields null,
                // nothing is kept and the next read looks it up again.
                if (this.loyaltyTransactionModel == null)
                {
                    if (ModelHelper.ServiceProvider.IsRegistered(typeof(LoyaltyTransactionModel)))
                    {
                        this.loyaltyTransactionModel = ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as LoyaltyTransactionModel;
                    }
                    else
                    {
                        // Thrown on every read until the model is registered. Loyalty,
                        // CollectionSchedules and RedemptionSchedule therefore also throw while
                        // their own cache is empty.
                        throw new Exception("The LoyaltyTransactionModel have not registered yet.");
                    }
                }
                return loyaltyTransactionModel;
            }
        }

        public Guid LoyaltyID { get; set; }

        public Guid RedemptionID { get; set; }

        /// <summary>
        /// Read only when CollectionSchedules is first loaded, so replace or edit this list before
        /// that getter runs.
        /// </summary>
        public List<Guid> CollectionIDs { get; set; } = new List<Guid>();

        public List<Guid> ExcludeIncentiveGroups { get; } = new List<Guid>();

        public List<Guid> ExcludeCustomerGroups { get; } = new List<Guid>();

        public LoyaltyModel Loyalty
        {
            get
            {
                // A null lookup result is not cached, so a missing program is looked up again on
                // each read.
                if (this.loyalty == null)
                {
                    this.loyalty = this.LoyaltyTransactionModel.GetItemByKey<LoyaltyModel>(this.LoyaltyID);
                }
                return this.loyalty;
            }
        }

        public List<CollectionScheduleModel> CollectionSchedules
        {
            get
            {
                if (this.collectionSchedules == null)
                {
                    this.collectionSchedules = this.LoyaltyTransactionModel.GetItemsByKey<CollectionScheduleModel>(this.CollectionIDs);
                }
                return this.collectionSchedules;
            }
        }

        public RedemptionScheduleModel RedemptionSchedule
        {
            get
            {
                // A null result is not cached either, so every read while no schedule exists
                // repeats the lookup and the clone.
                if (this.redemptionSchedule == null)
                {
                    this.redemptionSchedule = this.GetRedemption(this.RedemptionID);
                }

                return this.redemptionSchedule;
            }
        }

        public List<ITransactionItem> Items
        {
            get
            {
                // Created on demand so callers can add to it without a null check.
                // ClearCurrentState empties this same instance, so references held elsewhere see
                // the clear.
                if (this.items == null)
                {
                    this.items = new List<ITransactionItem>();
                }
                return this.items;
            }
        }

        public List<ITransactionItem> RedeemItems
        {
            get
            {
                if (this.redeemItems == null)
                {
                    this.redeemItems = new List<ITransactionItem>();
                }

                return this.redeemItems;
            }
        }

        public bool IsRedeeming
        {
            get
            {
                return this.isRedeeming;
            }
            set
            {
                // Notifies only on a real change, so setting the same flag twice raises nothing.
                if (this.isRedeeming != value)
                {
                    this.isRedeeming = value;
                    this.OnPropertyChanged("IsRedeeming");
                }
            }
        }

        public PointsHistoryModel CollectedPoint { get; set; }

        public PointsHistoryModel PointRunning { get; set; }
        #endregion

        #region [Methods]

        /// <summary>
        /// PointRunning, the ids, the exclusion lists and the cached program and schedules stay as
        /// they are, so the same program data carries over to the next transaction.
        /// </summary>
        public void ClearCurrentState()
        {
            this.Items.Clear();
            this.RedeemItems.Clear();
            this.CollectedPoint = null;
        }

        /// <summary>
        /// Returns a cloned schedule, or null when the program has none. When it has an
        /// ApplyPointForRemainingAmount entry, every FoodSubTotalInTicket or
        /// BeverageSubTotalInTicket collection entry adds an ApplyFoodSubTotalInTicket or
        /// ApplyBeverageSubTotalInTicket entry with the same Value. E.g. two collection schedules
        /// each with one food entry add two ApplyFoodSubTotalInTicket entries.
        /// </summary>
        private RedemptionScheduleModel GetRedemption(Guid redemptionID)
        {
            // New entries are added to the object returned by Clone, not to the one held by
            // LoyaltyTransactionModel.
            var redemption = this.LoyaltyTransactionModel.GetItemByKey<RedemptionScheduleModel>(this.RedemptionID)?.Clone() as RedemptionScheduleModel;

            if (redemption != null && redemption.Children.FirstOrDefault(o => o.RedemptionRule == RedemptionRule.ApplyPointForRemainingAmount) != null)
            {
                // Collection entries with any other collection rule add nothing. For example, a
                // schedule with a food entry of Value 2 and a beverage entry of Value 1 yields
                // ApplyFoodSubTotalInTicket with 2 and ApplyBeverageSubTotalInTicket with 1.
                foreach (var collectionEntry in this.CollectionSchedules.SelectMany(o => o.Children))
                {
                    if (collectionEntry.CollectionRule == PointCollectionRule.FoodSubTotalInTicket)
                    {
                        var entry = new RedemptionScheduleEntryModel()
                        {
                            RedemptionRule = RedemptionRule.ApplyFoodSubTotalInTicket,
                            Value = collectionEntry.Value
                        };
                        redemption.AddChild(entry);
                    }
                    else if (collectionEntry.CollectionRule == PointCollectionRule.BeverageSubTotalInTicket)
                    {
                        var entry = new RedemptionScheduleEntryModel()
                        {
                            RedemptionRule = RedemptionRule.ApplyBeverageSubTotalInTicket,
                            Value = collectionEntry.Value
                        };
                        redemption.AddChild(entry);
                    }
                }
            }

            return redemption;
        }
        #endregion
    }
}
