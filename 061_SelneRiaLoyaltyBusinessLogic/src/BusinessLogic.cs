/*
 * Tracks loyalty programs for the active point-of-sale transaction through one lazily created
 * BusinessLogic instance. It decides which programs each sale line belongs to, offers and applies
 * point redemptions at tender, and records collected, redeemed and reversed points once the
 * transaction is posted. Its services (the loyalty data model, the transaction, its view model and
 * the configuration) are resolved on first use from ModelHelper.ServiceProvider and then cached.
 * InitializeLoyalty builds the Loyalties map of LoyaltyHelperModel objects, AddItem and RemoveItem
 * keep each helper's Items and RedeemItems in step with the lines, TenderBefore runs
 * ApplyRedemption, and TransactionPosted closes redeemed batches and collects points. Session
 * state shared across these calls (Loyalties, CurrentBatches, ClosingBatches, coupons, price
 * backups and offset lines) is reset by RefreshSession, ClearItemsStatus and ClearRedemption.
 */
using System.Linq;

namespace SelneRia.Loyalty.BusinessLogic
{
    using SelneRia.CustomExtension.Framework.Data;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Contracts.ViewModels;
    using SelneRia.POS.Core.Shared.Enumerations;
    using SelneRia.POS.Core.Shared.Utilities;
    using SelneRia.Loyalty.Common.Helpers;
    using SelneRia.Loyalty.Common.Models;
    using SelneRia.Loyalty.BusinessLogic.Models;
    using SelneRia.Loyalty.BusinessLogic.ViewModels;
    using SelneRia.Loyalty.Common.Models.Enums;
    using SelneRia.Loyalty.Common.Models.Helper;
    using CouponDiscountType = SelneRia.POS.Core.Shared.Enumerations.CouponDiscountType;
    using SelneRia.Loyalty.Common.PosModels;
    using SelneRia.Loyalty.Common.Transactions;
    using SelneRia.Loyalty.Common.UI;
    using SelneRia.Loyalty.Resources;
    using PriceSource = SelneRia.POS.Core.Shared.Enumerations.PriceSource;
    using SelneRia.Loyalty.Common;

    /// <summary>
    /// A single instance is shared through Instance, and LoyaltyHelperModel also reaches the data
    /// model through that instance, so both work against the same registered services.
    /// </summary>
    public class BusinessLogic
    {
        /// <summary>
        /// Backing field for Instance; assigned on first read and not replaced afterwards.
        /// </summary>
        private static BusinessLogic instance;
        /// <summary>
        /// Cached ITransaction; when the service is not registered the property gets null, and
        /// because ??= only assigns over null, the next read asks the provider again.
        /// </summary>
        private ITransaction transaction;

        /// <summary>
        /// Returns the best accelerated value among all accelerators named by the schedule's
        /// Accelerator entries, never less than the input. Each entry's Value holds an accelerator
        /// id that the string overload evaluates; results are compared, not multiplied, so
        /// accelerators do not stack. Example: point 10 with accelerators yielding 15 and 20
        /// returns 20, and with no Accelerator entries 10 comes back unchanged. Every child is cast
        /// to CollectionScheduleEntryModel, so a child of another type throws InvalidCastException.
        /// </summary>
        public double ProcessAccelerator(double point, CollectionScheduleModel collectionSchedule)
        {
            // The query is deferred, so it is evaluated twice, once by Any and again by the
            // foreach.
            IEnumerable<string> accelerators = from o in collectionSchedule.Children where ((CollectionScheduleEntryModel)o).CollectionRule == PointCollectionRule.Accelerator select ((CollectionScheduleEntryModel)o).Value;
            if (!accelerators.Any())
            {
                return point;
            }
            // Starting at the input means a multiplier below 1 can never reduce the points.
            double maximum = point;
            foreach (string value in accelerators)
            {
                maximum = Math.Max(maximum, ProcessAccelerator(point, value));
            }
            return maximum;
        }

        /// <summary>
        /// Looks up the accelerator by the Guid in value and tests each of its child rules against
        /// the current clock and customer; every satisfied rule offers point times its multiplier
        /// and the largest offer wins. Example: point 10 with an active happy hour of 2 and an
        /// active promo of 3 returns 30, not 60. An unparsable id or an unknown accelerator returns
        /// point unchanged.
        /// </summary>
        public double ProcessAccelerator(double point, string value)
        {
            // Negative points, such as returns and coupon lines, skip acceleration here, so a
            // reversal is never multiplied by this method.
            if (point < 0)
            {
                return point;
            }
            Guid? acceleratorID = DataParser.ToGuid(value);
            double maximum = point;
            if (acceleratorID.HasValue)
            {
                AcceleratorModel accelerator = this.LoyaltyTransactionModel.GetItemByKey<AcceleratorModel>(acceleratorID.Value);
                if (accelerator != null)
                {
                    foreach (var childElement in accelerator.Children)
                    {
                        switch (childElement.AcceleratorRule)
                        {
                            case AcceleratorRule.HappyHour:
                                HappyHour happyHour = new HappyHour();
                                happyHour.ConvertFrom(childElement.Value);
                                // A happy hour matches only on its weekday and between TimeFrom
                                // and TimeTo inclusive; both time comparisons must hold, so a
                                // window whose TimeFrom is later than its TimeTo cannot match.
                                if (DateTime.Now.DayOfWeek == happyHour.DayOfWeek)
                                {
                                    if (DateTime.Now.TimeOfDay >= happyHour.TimeFrom)
                                    {
                                        if (DateTime.Now.TimeOfDay <= happyHour.TimeTo)
                                        {
                                            maximum = Math.Max(maximum, point * (double)happyHour.Multiplier);
                                        }
                                    }
                                }
                                break;
                            case AcceleratorRule.Promo:
                                Promo promo = new Promo();
                                promo.ConvertFrom(childElement.Value);
                                // Promo bounds are compared with today's date at midnight, so both
                                // end days count in full when DateFrom and DateTo carry no time
                                // part.
                                if (DateTime.Now.Date >= promo.DateFrom)
                                {
                                    if (DateTime.Now.Date <= promo.DateTo)
                                    {
                                        maximum = Math.Max(maximum, point * (double)promo.Multiplier);
                                    }
                                }
                                break;
                            case AcceleratorRule.ClubIncentive:
                                Club club = new Club();
                                club.ConvertFrom(childElement.Value);
                                // Club incentives apply when the customer's account number
                                // appears, compared case-insensitively, among the entries of the
                                // referenced customer group; Transaction.Customer is dereferenced,
                                // so this path needs a customer on the transaction.
                                CustomerGroupModel customerGroup = this.LoyaltyTransactionModel.GetItemByKey<CustomerGroupModel>(club.CustomerGroup);
                                if ((customerGroup != null) && ((((CustomExtension.Framework.Data.RootModelBase<CustomerGroupEntryModel>)customerGroup).Children).Any(o => string.Compare(o.AccountNumber, this.Transaction.Customer.AccountNumber, true) == 0)))
                                {
                                    maximum = Math.Max(maximum, point * (double)club.Multiplier);
                                }
                                break;
                            case AcceleratorRule.SalesIncentive:
                                Sales sales = new Sales();
                                sales.ConvertFrom(childElement.Value);
                                // Sales incentives compare the customer's stored TotalSales with
                                // the threshold, inclusive.
                                if (this.Transaction.Customer.TotalSales >= sales.TotalSales)
                                {
                                    maximum = Math.Max(maximum, point * (double)sales.Multiplier);
                                }
                                break;
                        }
                    }
                }
            }
            return maximum;
        }

        /// <summary>
        /// Created on first read and reused for the rest of the process.
        /// </summary>
        public static BusinessLogic Instance => instance ??= new BusinessLogic();

        private LoyaltyTransactionModel loyaltyTransactionModel;

        /// <summary>
        /// Resolved from the service provider on first read and cached; an unregistered type
        /// throws, so no loyalty logic can run before the model is registered. If the registered
        /// service is not a LoyaltyTransactionModel, the as-cast yields null and the next read
        /// resolves again.
        /// </summary>
        public LoyaltyTransactionModel LoyaltyTransactionModel => loyaltyTransactionModel ??= ModelHelper.ServiceProvider.IsRegistered(typeof(LoyaltyTransactionModel)) ? ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as LoyaltyTransactionModel : throw new Exception("The LoyaltyTransactionModel have not registered yet.");

        /// <summary>
        /// Unlike LoyaltyTransactionModel, a missing registration gives null instead of throwing,
        /// while most methods below dereference Transaction directly.
        /// </summary>
        public ITransaction Transaction => transaction ??= ModelHelper.ServiceProvider.IsRegistered(typeof(ITransaction)) ? (ITransaction)ModelHelper.ServiceProvider.GetService(typeof(ITransaction)) : null;

        private ITransactionViewModel transactionViewModel;

        /// <summary>
        /// Within this class it is used only to toggle IsBusy around the removal of redemption
        /// lines; null when unregistered.
        /// </summary>
        public ITransactionViewModel TransactionViewModel => transactionViewModel ??= ModelHelper.ServiceProvider.IsRegistered(typeof(ITransactionViewModel)) ? (ITransactionViewModel)ModelHelper.ServiceProvider.GetService(typeof(ITransactionViewModel)) : null;

        private IConfiguration configuration;

        /// <summary>
        /// Supplies the store id for new point records and the tax system for the cash redemption
        /// cap.
        /// </summary>
        public IConfiguration Configuration => configuration ??= ModelHelper.ServiceProvider.IsRegistered(typeof(IConfiguration)) ? (IConfiguration)ModelHelper.ServiceProvider.GetService(typeof(IConfiguration)) : null;

        /// <summary>
        /// Per batch being redeemed, Item1 is the customer's balance left after the redemption cost
        /// and Item2 the negative redemption record. ApplyRedemption fills it at tender and
        /// TransactionPosted uses it to close each batch and open a successor with that balance. A
        /// batch redeemed twice keeps only the last entry because the indexer overwrites.
        /// </summary>
        private Dictionary<LoyaltyBatchModel, Tuple<double, PointsHistoryModel>> closingBatches;

        public Dictionary<LoyaltyBatchModel, Tuple<double, PointsHistoryModel>> ClosingBatches => closingBatches ??= new Dictionary<LoyaltyBatchModel, Tuple<double, PointsHistoryModel>>();

        /// <summary>
        /// Batches of the current customer loaded at tender. Whether a program has a batch here
        /// decides if the customer counts as already enrolled, which drives the join confirmation
        /// and the DynamicReward bonus.
        /// </summary>
        private List<LoyaltyBatchModel> currentBatches;

        public List<LoyaltyBatchModel> CurrentBatches => currentBatches ??= new List<LoyaltyBatchModel>();

        #region initialize/refresh
        /// <summary>
        /// Builds the helper map and commits the data model; Loyalties is not cleared here, whereas
        /// RefreshSession clears it before rebuilding.
        /// </summary>
        public void Initialize()
        {
            this.InitializeLoyalty();
            this.LoyaltyTransactionModel.CommitData();
        }

        /// <summary>
        /// Order matters: RefreshSession empties and rebuilds Loyalties, which drops every item
        /// list, so each transaction line is added again before batches are loaded and redemption
        /// is offered.
        /// </summary>
        public void TenderBefore()
        {
            this.RefreshSession();
            foreach (ITransactionItem item in this.Transaction.TransactionItemCollection)
            {
                this.AddItem(item);
            }
            // Both collections are reset on every tender so batches and pending redemptions do not
            // carry over from an earlier attempt.
            this.CurrentBatches.Clear();
            this.ClosingBatches.Clear();
            if (this.Transaction.Customer != null)
            {
                // Batches are loaded before ApplyRedemption, which reads balances and enrolment
                // from CurrentBatches; redemption is offered only when a customer is attached
                // because points belong to an account.
                this.CurrentBatches.AddRange(this.LoyaltyTransactionModel.GetBatchByCustomer(this.Transaction.Customer.AccountNumber));
                this.ApplyRedemption();
            }
        }

        /// <summary>
        /// RefreshSession already restores prices and removes offset lines, so the following
        /// ClearRedemption finds those lists empty and only resets the IsRedeeming flags again.
        /// </summary>
        public void TenderCancelled()
        {
            this.RefreshSession();
            this.ClearRedemption();
        }

        /// <summary>
        /// Completion and cancellation share the same reset: coupon lines are removed, discounted
        /// prices restored and each helper's per-transaction state cleared.
        /// </summary>
        public void TransactionCompleted()
        {
            this.ClearItemsStatus();
        }

        public void TransactionCancelled()
        {
            this.ClearItemsStatus();
        }

        /// <summary>
        /// Assigns a new line to the helpers it can earn in and to those it can be redeemed
        /// against. Earning helpers are those with a schedule free of IncentiveGroup rules plus
        /// those whose schedules name one of the line's incentive groups; redeeming helpers come
        /// from a similar pair of lookups over redemption schedules. Example: a line in incentive
        /// group G joins every unrestricted program and any program whose collection schedule lists
        /// G.
        /// </summary>
        public void AddItem(ITransactionItem transactionItem)
        {
            IEnumerable<LoyaltyHelperModel> helpers = this.GetNoIncentiveLoyaltyByCollection();
            // Null when the lookup code has no ItemModel, such as coupon or charge lines, which
            // then reach only the unrestricted programs.
            IEnumerable<IncentiveGroupModel> incentives = this.GetIncentiveGroups(transactionItem);
            if (incentives != null && incentives.Any())
            {
                // Distinct drops helpers found by both lookups; LoyaltyHelperModel does not
                // override Equals, so references are compared, which works because Loyalties holds
                // one helper per program.
                helpers = helpers.Concat(this.GetLoyaltyByCollection(incentives)).Distinct();
            }
            if (helpers != null)
            {
                foreach (LoyaltyHelperModel loyalty in helpers)
                {
                    // Guards against adding the same line twice when AddItem runs again for it, as
                    // TenderBefore does for every line.
                    if (!loyalty.Items.Contains(transactionItem))
                    {
                        loyalty.Items.Add(transactionItem);
                    }
                    // A RedeemOnCollectionItems rule lets lines that earn points also be redeemed
                    // against; AddRedeemItem still filters by discountability and item rules.
                    if (loyalty.RedemptionSchedule != null && this.GetSingleRedemptionRule(loyalty.RedemptionSchedule, RedemptionRule.RedeemOnCollectionItems) != null)
                    {
                        this.AddRedeemItem(transactionItem, loyalty);
                    }
                }
            }
            // No Distinct here: a helper returned by both lookups is visited twice, which
            // AddRedeemItem tolerates because it skips lines it already holds.
            helpers = this.GetNoIncentiveLoyaltyByRedemption();
            if (incentives != null && incentives.Any())
            {
                helpers = helpers.Concat(this.GetLoyaltyByRedemption(incentives));
            }
            if (helpers != null)
            {
                foreach (LoyaltyHelperModel loyalty in helpers)
                {
                    this.AddRedeemItem(transactionItem, loyalty);
                }
            }
        }

        /// <summary>
        /// Removes the line from every helper's lists, then drops issued coupons whose reward line
        /// is no longer in the transaction.
        /// </summary>
        public void RemoveItem(ITransactionItem transactionItem)
        {
            foreach (LoyaltyHelperModel loyalty in this.Loyalties.Values)
            {
                if (loyalty.Items.Contains(transactionItem))
                {
                    loyalty.Items.Remove(transactionItem);
                }
                if (loyalty.RedeemItems.Contains(transactionItem))
                {
                    loyalty.RedeemItems.Remove(transactionItem);
                }
            }
            this.ClearCoupon(false);
        }

        /// <summary>
        /// Finalises loyalty after the sale is posted. Recall reversals and coupons are handled
        /// first, queued redemptions are stamped, written and their batches closed, and pending
        /// changes are committed before any points are collected. Totals and reports are then
        /// updated and committed again, and the RewardApplied and PointsCollected events receive
        /// the redemption and collection records.
        /// </summary>
        public void TransactionPosted()
        {
            // Without a customer there is no account to credit, so the session state is only
            // reset.
            if (this.Transaction.Customer == null)
            {
                this.ClearItemsStatus();
                return;
            }
            // Recalled or fully returned sales first reverse the points originally collected for
            // them.
            if (this.Transaction.RecallType == RecallType.ImportRetailTransaction || this.Transaction.RecallType == RecallType.CompleteReturn)
            {
                this.ProcessRecallTransaction();
            }
            // Coupons still backed by a reward line are inserted with this transaction number
            // before the session's coupon state is cleared.
            this.SaveCoupon();
            List<PointsHistoryModel> redeemedPoints = new List<PointsHistoryModel>();
            foreach (LoyaltyBatchModel batch in this.ClosingBatches.Keys)
            {
                // Item2 is the negative redemption record built during tender; it receives the
                // final transaction number here before being written.
                PointsHistoryModel closedPoint = this.ClosingBatches[batch].Item2;
                closedPoint.TransactionNumber = this.Transaction.Transaction_Number;
                ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).UpdateModel<PointsHistoryModel>(closedPoint);
                redeemedPoints.Add(closedPoint);
                // Item1, the balance left after the redemption cost, becomes the opening balance
                // of the batch opened in place of the closed one.
                this.CloseLoyaltyBatch(batch, this.ClosingBatches[batch].Item1, closedPoint);
            }
            // Programs that already collected during tender because of EarnOnRedeem keep that
            // record with only its transaction number updated, and CollectPointForLoyalty later
            // skips them.
            foreach (LoyaltyHelperModel loyalty in this.Loyalties.Values)
            {
                if (loyalty.CollectedPoint != null)
                {
                    loyalty.CollectedPoint.TransactionNumber = this.Transaction.Transaction_Number;
                }
            }
            // Commits the redemption and batch changes before collection starts.
            this.LoyaltyTransactionModel.CommitDataWithoutSync();
            Dictionary<Guid, PointsHistoryModel> collectedPoints = new Dictionary<Guid, PointsHistoryModel>();
            foreach (LoyaltyHelperModel loyalty in this.Loyalties.Values)
            {
                // A customer belonging to any group in the program's ExcludeCustomerGroups earns
                // nothing in that program; an empty list excludes no one.
                if (!loyalty.ExcludeCustomerGroups.Any(o => this.IsCustomerGroupValid(o)))
                {
                    PointsHistoryModel collectedPoint = this.CollectPointForLoyalty(loyalty);
                    if (collectedPoint != null)
                    {
                        // Add cannot collide because each helper in Loyalties carries a distinct
                        // LoyaltyID.
                        collectedPoints.Add(loyalty.LoyaltyID, collectedPoint);
                    }
                }
            }
            // Attaches each new record to an open batch, opening it if needed, and adds the points
            // to the running total.
            this.UpdateLoyaltyBatches(collectedPoints.Values);
            this.UpdateReports(this.Transaction.Customer.AccountNumber);
            this.LoyaltyTransactionModel.CommitDataWithoutSync();
            // Events are raised after the second commit, with the redemption records from
            // ClosingBatches and the new collection records.
            this.LoyaltyTransactionModel.RaiseRewardAppliedEvent(redeemedPoints);
            this.LoyaltyTransactionModel.RaisePointsCollectedEvent(collectedPoints.Values.ToList());
            foreach (LoyaltyHelperModel loyalty in this.Loyalties.Values)
            {
                // Resets items, redeem items and the collected and running point records so the
                // next transaction starts empty.
                loyalty.ClearCurrentState();
            }
            List<PointsHistoryModel> shownPoints = new List<PointsHistoryModel>();
            foreach (LoyaltyHelperModel loyalty in this.Loyalties.Values.Where(o => o.PointRunning != null))
            {
                // A program contributes to the summary only when one of its collection schedules
                // carries a SummaryShown rule.
                if (loyalty.CollectionSchedules.Any(o => this.GetSingleCollectionScheduleRule(o, PointCollectionRule.SummaryShown) != null))
                {
                    shownPoints.Add(loyalty.PointRunning);
                }
            }
            if (shownPoints.Count > 0)
            {
                PointCollectDialogViewModel dialog = new PointCollectDialogViewModel();
                dialog.RefreshData(this.Transaction.Customer, shownPoints);
                dialog.Active();
            }
        }

        /// <summary>
        /// Discards uncommitted changes, undoes this session's coupons and discounts, runs
        /// CleanupData for every loyalty model type and rebuilds the helper map. The rebuild
        /// matters because each LoyaltyHelperModel caches its loyalty and schedule models on first
        /// read, so new helpers resolve them again.
        /// </summary>
        public void RefreshSession()
        {
            this.LoyaltyTransactionModel.CleanChanges();
            // ClearCoupon(true) removes coupon lines from the transaction before the coupon list
            // is emptied.
            this.ClearCoupon(true);
            this.ClearRedemption();
            this.LoyaltyTransactionModel.CleanupData<PointsHistoryModel>();
            this.LoyaltyTransactionModel.CleanupData<PointsTotalModel>();
            this.LoyaltyTransactionModel.CleanupData<PointsHistoryEntryModel>();
            this.LoyaltyTransactionModel.CleanupData<LoyaltyBatchModel>();
            this.LoyaltyTransactionModel.CleanupData<LoyaltyEntryModel>();
            this.LoyaltyTransactionModel.CleanupData<LoyaltyModel>();
            this.LoyaltyTransactionModel.CleanupData<CollectionScheduleModel>();
            this.LoyaltyTransactionModel.CleanupData<CollectionScheduleEntryModel>();
            this.LoyaltyTransactionModel.CleanupData<RedemptionScheduleEntryModel>();
            this.LoyaltyTransactionModel.CleanupData<RedemptionScheduleModel>();
            this.LoyaltyTransactionModel.CleanupData<IncentiveGroupModel>();
            this.LoyaltyTransactionModel.CleanupData<IncentiveGroupEntryModel>();
            this.LoyaltyTransactionModel.CleanupData<AcceleratorEntryModel>();
            this.LoyaltyTransactionModel.CleanupData<AcceleratorModel>();
            this.LoyaltyTransactionModel.CleanupData<CustomerGroupEntryModel>();
            this.LoyaltyTransactionModel.CleanupData<CustomerGroupModel>();
            // Clearing drops the old helpers along with their item lists and cached schedules.
            this.Loyalties.Clear();
            this.InitializeLoyalty();
        }

        /// <summary>
        /// These overloads forward to the data model's point recalculation for all accounts, for
        /// one account, or for the given customerSyncGuid.
        /// </summary>
        public void RecalculatePointData()
        {
            this.LoyaltyTransactionModel.RecalculatePointData();
        }

        public void RecalculatePointData(string accountNumner)
        {
            this.LoyaltyTransactionModel.RecalculatePointData(accountNumner);
        }

        public void RecalculatePointData(Guid customerSyncGuid)
        {
            this.LoyaltyTransactionModel.RecalculatePointData(customerSyncGuid);
        }

        /// <summary>
        /// Shared reset used on completion and cancellation; unlike RefreshSession it keeps the
        /// helper map and the data model's data.
        /// </summary>
        private void ClearItemsStatus()
        {
            this.ClearCoupon(true);
            this.ClearRedemption();
            foreach (LoyaltyHelperModel loyalty in this.Loyalties.Values)
            {
                loyalty.ClearCurrentState();
            }
        }

        /// <summary>
        /// Only the first backup of a line is kept, so restoring returns the price from before any
        /// loyalty discount even if several were applied.
        /// </summary>
        private void BackupTransactionItem(ITransactionItem item)
        {
            if (!this.backupItems.ContainsKey(item))
            {
                var backup = new BackupTransactionItem(item);
                this.backupItems.Add(item, backup);
            }
        }
        #endregion

        /// <summary>
        /// True when a customer is attached and a CustomerGroupEntryModel links the customer's
        /// account, compared case-insensitively, to the group. An empty id or a missing customer
        /// gives false, so an exclusion rule then excludes no one and an inclusion rule admits no
        /// one.
        /// </summary>
        public bool IsCustomerGroupValid(Guid customerGroupId)
        {
            if ((customerGroupId == Guid.Empty) || (this.Transaction.Customer == null))
            {
                return false;
            }
            return ((((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetItems<CustomerGroupEntryModel>()).Any(o => (string.Compare(o.AccountNumber, this.Transaction.Customer.AccountNumber, true) == 0) && (o.CustomerGroupID == customerGroupId)));
        }

        /// <summary>
        /// Collects the incentive groups whose entries match the line's item. An entry matches on
        /// an equal lookup code, otherwise on equal category and department codes, otherwise only
        /// when it names no category and its department matches. Example: entry {category A,
        /// department D} skips an item of category A in department E, while entry {no category,
        /// department E} matches it. Returns null for an unknown lookup code, otherwise a possibly
        /// empty list holding each group once.
        /// </summary>
        public IEnumerable<IncentiveGroupModel> GetIncentiveGroups(ITransactionItem transaction)
        {
            ItemModel item = this.LoyaltyTransactionModel.GetItemByItemLookupCode(transaction.ItemLookupCode);
            if (item == null)
            {
                return null;
            }
            List<Guid> guids = new List<Guid>();
            foreach (IncentiveGroupEntryModel entry in this.LoyaltyTransactionModel.GetItems<IncentiveGroupEntryModel>())
            {
                if (entry.ItemLookupCode != item.ItemLookupCode)
                {
                    if ((entry.CategoryCode != item.Category?.Code) || (entry.DepartmentCode != item.Department?.Code))
                    {
                        // An entry that names a category but differs in category or department is
                        // rejected outright.
                        if (!string.IsNullOrEmpty(entry.CategoryCode))
                        {
                            continue;
                        }
                        // A department-only entry matches every item of that department.
                        if (entry.DepartmentCode != item.Department?.Code)
                        {
                            continue;
                        }
                    }
                }
                // Keeps each group id once, in order of first match.
                if (!guids.Contains(entry.IncentiveGroupID))
                {
                    guids.Add(entry.IncentiveGroupID);
                }
            }
            List<IncentiveGroupModel> results = new List<IncentiveGroupModel>();
            foreach (Guid id in guids)
            {
                IncentiveGroupModel incentive = this.LoyaltyTransactionModel.GetItemByKey<IncentiveGroupModel>(id);
                // Ids whose group model is missing are skipped.
                if (incentive != null)
                {
                    results.Add(incentive);
                }
            }
            return results.ToList();
        }

        /// <summary>
        /// Checks one incentive group against the line's item with looser matching than
        /// GetIncentiveGroups: an equal lookup code or an equal category code is enough, and a
        /// department match counts only for entries without a category. An unknown item or an empty
        /// id gives false.
        /// </summary>
        public bool IsIncentiveGroupValid(Guid incentiveId, ITransactionItem transaction)
        {
            ItemModel item = this.LoyaltyTransactionModel.GetItemByItemLookupCode(transaction.ItemLookupCode);
            if (item == null)
            {
                return false;
            }
            if (incentiveId == Guid.Empty)
            {
                return false;
            }
            return ((((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetItems<IncentiveGroupEntryModel>()).Any(o =>
            {
                if (o.IncentiveGroupID == incentiveId)
                {
                    if (o.ItemLookupCode == item.ItemLookupCode)
                    {
                        return true;
                    }
                    if (item.Category != null && o.CategoryCode == item.Category.Code)
                    {
                        return true;
                    }
                    return string.IsNullOrEmpty(o.CategoryCode) && item.Department != null && o.DepartmentCode == item.Department.Code;
                }
                return false;
            }));
        }

        #region initialize loyalty
        private Dictionary<Guid, LoyaltyHelperModel> loyalties;

        /// <summary>
        /// Keyed by loyalty program id; each helper's LoyaltyID equals its key.
        /// </summary>
        public Dictionary<Guid, LoyaltyHelperModel> Loyalties => loyalties ??= new Dictionary<Guid, LoyaltyHelperModel>();

        /// <summary>
        /// Builds one helper per loyalty program from its entries. Entries come from programs whose
        /// GroupName entry holds an effective date range containing now, plus programs with no
        /// GroupName entry. Each parsable CollectionScheduleId adds a schedule id together with
        /// that schedule's IncentiveGroupExclusion and ExcludeCustomerGroup values; each parsable
        /// RedeemScheduleId sets the redemption id.
        /// </summary>
        public void InitializeLoyalty()
        {
            // Programs whose GroupName date range does not contain now contribute no entries, so
            // they get no helper and take no part in this session.
            IEnumerable<LoyaltyEntryModel> groups = (from o in ((((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetItems<LoyaltyEntryModel>(o => (o.LoyaltyRule == LoyaltyRule.GroupName) && (o.Parent != null) && this.IsValidDate(o.Value))).Select(o => o.Parent)).Concat((((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetItems<LoyaltyModel>(o => o.Children.All(c => c.LoyaltyRule != LoyaltyRule.GroupName)))) from e in o.Children select e);
            IEnumerable<CollectionScheduleEntryModel> excludeIncentiveCollections = ((((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetItems<CollectionScheduleEntryModel>(o => o.CollectionRule == PointCollectionRule.IncentiveGroupExclusion)));
            IEnumerable<CollectionScheduleEntryModel> excludeCustomerCollections = ((((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetItems<CollectionScheduleEntryModel>(o => o.CollectionRule == PointCollectionRule.ExcludeCustomerGroup)));
            foreach (LoyaltyEntryModel group in groups.Where(o => o.LoyaltyRule == LoyaltyRule.CollectionScheduleId))
            {
                Guid id = Guid.Empty;
                // TryParse skips malformed schedule ids silently.
                if (Guid.TryParse(group.Value, out id))
                {
                    if (!this.Loyalties.ContainsKey(group.LoyaltyID))
                    {
                        // The first schedule of a program creates its helper; later ones append to
                        // CollectionIDs.
                        this.Loyalties.Add(group.LoyaltyID, new LoyaltyHelperModel { LoyaltyID = group.LoyaltyID, CollectionIDs = new List<Guid> { id } });
                    }
                    else
                    {
                        this.Loyalties[group.LoyaltyID].CollectionIDs.Add(id);
                    }
                    foreach (var groupEntry in excludeIncentiveCollections.Where(o => o.CollectionScheduleID == id))
                    {
                        // new Guid throws FormatException on a malformed exclusion value, unlike
                        // the TryParse used for the schedule id.
                        this.Loyalties[group.LoyaltyID].ExcludeIncentiveGroups.Add(new Guid(groupEntry.Value));
                    }
                    foreach (var groupEntry in excludeCustomerCollections.Where(o => o.CollectionScheduleID == id))
                    {
                        this.Loyalties[group.LoyaltyID].ExcludeCustomerGroups.Add(new Guid(groupEntry.Value));
                    }
                }
            }
            // Runs after the collection pass so a program with both kinds of entries ends up with
            // a single helper; a program with only a redemption schedule gets a helper with no
            // collection ids.
            foreach (LoyaltyEntryModel group in groups.Where(o => o.LoyaltyRule == LoyaltyRule.RedeemScheduleId))
            {
                Guid id = Guid.Empty;
                if (Guid.TryParse(group.Value, out id))
                {
                    if (this.Loyalties.ContainsKey(group.LoyaltyID))
                    {
                        // A later RedeemScheduleId entry overwrites an earlier one, so a helper
                        // holds at most one redemption schedule.
                        this.Loyalties[group.LoyaltyID].RedemptionID = id;
                    }
                    else
                    {
                        this.Loyalties.Add(group.LoyaltyID, new LoyaltyHelperModel { LoyaltyID = group.LoyaltyID, RedemptionID = id });
                    }
                }
            }
        }
        #endregion

        #region loyalty process
        /// <summary>
        /// True when the program has a RequiredConfirm entry; CollectPointForLoyalty then asks
        /// before enrolling a customer who has no batch in it.
        /// </summary>
        public bool RequireConfirmation(Guid loyaltyID)
        {
            return ((((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetItems<LoyaltyEntryModel>()).Any(o => (o.LoyaltyID == loyaltyID) && (o.LoyaltyRule == LoyaltyRule.RequiredConfirm)));
        }

        public double GetTotalPoints(LoyaltyBatchModel batch)
        {
            return this.GetTotalPoints(batch.LoyaltyProgramID, batch.AccountNumber);
        }

        /// <summary>
        /// Running total for the program and account, or 0 when no total exists yet.
        /// </summary>
        public double GetTotalPoints(Guid loyaltyProgramId, string accountNumber)
        {
            PointsTotalModel total = this.LoyaltyTransactionModel.GetPointTotal(loyaltyProgramId, accountNumber);
            if (total == null)
            {
                return 0;
            }
            return total.PointsRunning;
        }

        public IEnumerable<PointsTotalModel> GetTotalPoints(string accountNumber)
        {
            return this.LoyaltyTransactionModel.GetPointTotal(accountNumber);
        }

        /// <summary>
        /// True when now falls inside the parsed range, bounds inclusive; unlike the promo check
        /// this compares the full time of day.
        /// </summary>
        private bool IsValidDate(string effectiveDate)
        {
            EffectiveDate validDate = new EffectiveDate();
            validDate.ConvertFrom(effectiveDate);
            return (DateTime.Now >= validDate.DateFrom) && (DateTime.Now <= validDate.DateTo);
        }

        private PointsTotalModel GetPointsTotalByLoyaltyAndAccount(Guid loyaltyProgramID, string accountNumber)
        {
            return this.LoyaltyTransactionModel.GetPointTotal(loyaltyProgramID, accountNumber);
        }

        /// <summary>
        /// Returns the batch used for each record, in input order.
        /// </summary>
        private List<LoyaltyBatchModel> UpdateLoyaltyBatches(IEnumerable<PointsHistoryModel> groups)
        {
            List<LoyaltyBatchModel> results = new List<LoyaltyBatchModel>();
            foreach (PointsHistoryModel group in groups)
            {
                LoyaltyBatchModel result = this.UpdateLoyaltyBatch(group);
                results.Add(result);
            }
            return results;
        }

        /// <summary>
        /// The open batch is dereferenced without a null check, so GetOpenLoyaltyBatch has to
        /// return a batch, possibly a fresh one in status None.
        /// </summary>
        private LoyaltyBatchModel UpdateLoyaltyBatch(PointsHistoryModel group)
        {
            LoyaltyBatchModel batch = this.LoyaltyTransactionModel.GetOpenLoyaltyBatch(group.LoyaltyProgramID, this.Transaction.Customer.AccountNumber);
            // The record is tied to the batch before the running total is updated.
            group.LoyaltyBatchID = batch.ID;
            // A new batch (None) is opened by its first collection; an open one stays as it is.
            if (batch.BatchStatus == LoyaltyBatchStatus.None)
            {
                batch.OpenBatch(group);
                ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).UpdateModel<LoyaltyBatchModel>(batch);
            }
            this.UpdatePointTotal(group);
            // Only a non-zero record is written back; the record itself was inserted when it was
            // created.
            if (group.PointsCollected != 0)
            {
                ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).UpdateModel<PointsHistoryModel>(group);
            }
            return batch;
        }

        /// <summary>
        /// Adds the record's points, positive or negative, to the program total for the account,
        /// creating the total on first use. Example: a total of 120 and a redemption record of -100
        /// leave 20; the result is not clamped at zero.
        /// </summary>
        private void UpdatePointTotal(PointsHistoryModel group)
        {
            PointsTotalModel total = this.GetPointsTotalByLoyaltyAndAccount(group.LoyaltyProgramID, group.AccountNumber);
            if (total == null)
            {
                // The first record for this program and account starts the total at its own
                // points.
                total = ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetNewItem<PointsTotalModel>();
                total.LoyaltyProgramID = group.LoyaltyProgramID;
                total.AccountNumber = group.AccountNumber;
                total.PointsRunning = group.PointsCollected;
                ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).InsertModel(total);
            }
            else
            {
                total.PointsRunning += group.PointsCollected;
                ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).UpdateModel<PointsTotalModel>(total);
            }
        }

        #region closing batch
        /// <summary>
        /// Closes the redeemed batch with its redemption record and remaining balance, then opens a
        /// new batch for the same program and account with that balance. Example: 150 points with a
        /// 100-point redemption closes the old batch and opens one holding 50.
        /// </summary>
        private void CloseLoyaltyBatch(LoyaltyBatchModel batch, double remainingPoint, PointsHistoryModel closedPoint)
        {
            batch.CloseBatch(closedPoint, remainingPoint);
            ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).UpdateModel<LoyaltyBatchModel>(batch);
            LoyaltyBatchModel newBatch = this.LoyaltyTransactionModel.CreateNewBatch(batch.LoyaltyProgramID, batch.AccountNumber);
            // The same redemption record is passed to both CloseBatch and OpenBatch.
            newBatch.OpenBatch(closedPoint);
            newBatch.BatchOpenedBalance = remainingPoint;
            ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).UpdateModel<LoyaltyBatchModel>(newBatch);
        }
        #endregion

        #region confirm dialog
        /// <summary>
        /// Programs without RequiredConfirm enrol without asking; otherwise a modal Yes/No box
        /// decides, and any answer other than Yes skips collection.
        /// </summary>
        private bool ConfirmJoinLoyaltyProgram(LoyaltyHelperModel loyalty)
        {
            if (this.RequireConfirmation(loyalty.LoyaltyID))
            {
                return MessageBox.Show(string.Format(Strings.BusinessLogic_Message_JoinLoyalty_Message, loyalty.Loyalty.Name), Strings.BusinessLogic_Message_JoinLoyalty_Title, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            }
            return true;
        }
        #endregion

        #region collect
        /// <summary>
        /// Computes and inserts one points record for a program, or returns null when it must not
        /// collect; every gate runs before the record is created. Each line earns from its
        /// best-yielding schedule, gets a per-line entry unless that schedule is BasketPercentual,
        /// and its points are summed per schedule. Each schedule's sum is then accelerated, rounded
        /// or tiered by ProcessPointCollection and added to PointsCollected.
        /// </summary>
        private PointsHistoryModel CollectPointForLoyalty(LoyaltyHelperModel loyalty)
        {
            //if loyalty is collected
            if (loyalty.CollectedPoint != null)
            {
                return null;
            }
            //if any exclusion redemption isn't met.
            if (loyalty.IsRedeeming && (loyalty.CollectionSchedules.All(o => this.ExcludeRedemption(o))))
            {
                return null;
            }
            if (this.Transaction.RecallType == RecallType.ImportRetailTransaction || this.Transaction.RecallType == RecallType.CompleteReturn)
            {
                // Recalled or completed returns with no positive line earn nothing; their reversal
                // is handled by ProcessRecallTransaction.
                if (loyalty.Items.All(o => o.Quantity <= 0))
                {
                    return null;
                }
            }
            // At least one line and at least one schedule passing all its transaction-level rules
            // are required; an empty schedule list also stops here.
            if (loyalty.Items.Count == 0 || loyalty.CollectionSchedules.All(o => !this.IsPointCollectionValid(o)))
            {
                return null;
            }
            //if it needs to confirm
            if (!CurrentBatches.Any(o => o.LoyaltyProgramID == loyalty.LoyaltyID) && !this.ConfirmJoinLoyaltyProgram(loyalty))
            {
                return null;
            }
            // A PointsCollecting handler can veto collection for this account and program.
            if (!this.LoyaltyTransactionModel.RaisePointsCollectingEvent(this.Transaction.Customer.AccountNumber, loyalty.LoyaltyID))
            {
                return null;
            }
            // The record is inserted now with zero points and filled in below.
            PointsHistoryModel groupPointsHistory = this.CreatePointsHistoryModel(loyalty);
            //collect points for transaction items
            Dictionary<Guid, double> totalPoints = new Dictionary<Guid, double>();
            foreach (ITransactionItem item in loyalty.Items)
            {
                // When the redemption discounts items, discounted lines earn nothing, including
                // lines discounted by this redemption.
                if (loyalty.IsRedeeming && loyalty.RedemptionSchedule.RedemptionType == RedemptionType.PointToItemDiscount && item.IsDiscounted)
                {
                    continue;
                }
                CollectionScheduleModel collection = null;
                // collection stays null only when no schedule can be chosen: for sales when the
                // program has no schedules, for returns when no schedule yields a negative value.
                double point = this.HighestCollectPoint(item, loyalty, out collection);
                if (collection != null)
                {
                    // Basket schedules turn the summed spend into tier points later, so no
                    // per-line entry or receipt comment is written for them.
                    if (collection.CollectionType != PointCollectionType.BasketPercentual)
                    {
                        if (this.GetSingleCollectionScheduleRule(collection, PointCollectionRule.DetailShown) != null)
                        {
                            if (!string.IsNullOrWhiteSpace(item.Comment))
                            {
                                item.Comment += "\r\n";
                            }
                            item.Comment += string.Format(Strings.Receipt_Points_ItemComment, point, loyalty.Loyalty.Name);
                        }
                        PointsHistoryEntryModel loyaltyPointEntry = ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetNewItem<PointsHistoryEntryModel>();
                        loyaltyPointEntry.PointsHistoryID = groupPointsHistory.ID;
                        loyaltyPointEntry.ItemId = item.Item.ID;
                        loyaltyPointEntry.SalePrice = item.EffectivePrice;
                        // The stored quantity is the one used for earning, pickup quantity for
                        // pickups; GetReversePoint later matches returned quantities against it.
                        loyaltyPointEntry.Quantity = this.Transaction.Transaction_IsRecbraneNiader && this.Transaction.OrderSaveType == OrderSaveType.Pickup ? item.PickUpQuantity : item.Quantity;
                        loyaltyPointEntry.PointsTotal = point;
                        // A readable snapshot of the schedule's rules at earning time.
                        loyaltyPointEntry.AppliedRuleSet = this.GetRuleSet(collection);
                        ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).InsertModel(loyaltyPointEntry);
                    }
                    // Sums per schedule, each line counting only for its best schedule. Example:
                    // line A best in S1 with 10 and line B best in S2 with 4 give {S1: 10, S2: 4}.
                    if (!totalPoints.ContainsKey(collection.ID))
                    {
                        totalPoints.Add(collection.ID, point);
                    }
                    else
                    {
                        totalPoints[collection.ID] += point;
                    }
                }
            }
            //check the points group for accelerators.
            foreach (CollectionScheduleModel group in loyalty.CollectionSchedules)
            {
                // Each schedule's sum is processed separately, so accelerators, rounding and
                // basket tiers apply per schedule before the results are added.
                if (totalPoints.ContainsKey(group.ID))
                {
                    groupPointsHistory.PointsCollected += this.ProcessPointCollection(loyalty, group, totalPoints[group.ID]);
                }
            }
            // A clone keeps the running view for the summary; ApplyRedemption lowers it by the
            // redemption cost without touching the stored record.
            loyalty.PointRunning = ((SelneRia.CustomExtension.Framework.Data.ModelBase)groupPointsHistory).Clone() as PointsHistoryModel;
            return groupPointsHistory;
        }

        /// <summary>
        /// Returns the best value any schedule yields for the line and the schedule that gave it.
        /// Sales keep the largest value with the first schedule winning ties; negative-quantity
        /// lines go to HighestReturnPoint, which keeps the most negative. With no schedules the
        /// result is 0 and no schedule.
        /// </summary>
        private double HighestCollectPoint(ITransactionItem transactionItem, LoyaltyHelperModel loyalty, out CollectionScheduleModel highestCollection)
        {
            //when user return item will collect the highest greater one.
            if (transactionItem.Quantity < 0)
            {
                return this.HighestReturnPoint(transactionItem, loyalty, out highestCollection);
            }
            // Starting below any real value lets a schedule yielding 0 still be chosen.
            double maximum = double.MinValue;
            highestCollection = null;
            foreach (CollectionScheduleModel collectionSchedule in loyalty.CollectionSchedules)
            {
                double point = this.CollectedPointsAfterPosted(transactionItem, loyalty, collectionSchedule);
                if (point > maximum)
                {
                    maximum = point;
                    highestCollection = collectionSchedule;
                }
            }
            // double.MinValue survives only when there are no schedules, because each schedule
            // returns a finite value.
            if (maximum == double.MinValue)
            {
                maximum = 0;
            }
            return maximum;
        }

        /// <summary>
        /// Points a line earns under one schedule, or 0 when the transaction or line may not earn.
        /// Orders earn only when Transaction_IsRecbraneNiader is set and the save type is Order or
        /// Pickup; any PaymentAmount blocks earning; recalled lines in recalled or complete-return
        /// transactions earn nothing because they are reversed separately.
        /// </summary>
        private double CollectedPointsAfterPosted(ITransactionItem transactionItem, LoyaltyHelperModel loyalty, CollectionScheduleModel collectionSchedule)
        {
            if (this.Transaction.IsOrder)
            {
                if (!this.Transaction.Transaction_IsRecbraneNiader || (this.Transaction.OrderSaveType != OrderSaveType.Order && this.Transaction.OrderSaveType != OrderSaveType.Pickup))
                {
                    //order not collect point
                    return 0;
                }
            }
            if (this.Transaction.PaymentAmount != null)
            {
                //invalid for points collect.
                return 0;
            }
            if (transactionItem.IsRecallItem)
            {
                //recall return item not collect point
                if ((this.Transaction.RecallType == RecallType.ImportRetailTransaction) || (this.Transaction.RecallType == RecallType.CompleteReturn))
                {
                    return 0;
                }
            }
            // The schedule has to accept this particular line: incentive group membership and
            // every item-level rule.
            if (this.IsPointCollectionValid(collectionSchedule, transactionItem))
            {
                double point = this.GetPoint(collectionSchedule, transactionItem.ItemLookupCode, transactionItem);
                if (point != 0)
                {
                    return point;
                }
            }
            return 0;
        }

        /// <summary>
        /// Creates and inserts an empty record stamped with program, transaction, account, time and
        /// store.
        /// </summary>
        private PointsHistoryModel CreatePointsHistoryModel(LoyaltyHelperModel loyalty)
        {
            PointsHistoryModel model = null;
            model = ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetNewItem<PointsHistoryModel>();
            model.LoyaltyProgramID = loyalty.LoyaltyID;
            model.TransactionNumber = this.Transaction.Transaction_Number;
            model.AccountNumber = this.Transaction.Customer.AccountNumber;
            model.DateTime = this.Transaction.Transaction_Time;
            model.StoreNumber = this.Configuration.StoreID;
            ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).InsertModel(model);
            return model;
        }

        /// <summary>
        /// Finds programs whose collection schedules include an IncentiveGroup entry naming one of
        /// the given groups. Values are matched as exact strings against Guid.ToString(), so a
        /// value stored in another Guid format or letter case does not match.
        /// </summary>
        private IEnumerable<LoyaltyHelperModel> GetLoyaltyByCollection(IEnumerable<IncentiveGroupModel> incentives)
        {
            IEnumerable<string> incentivesID = incentives.Select(o => o.ID.ToString());
            IEnumerable<Guid> groupsID = ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetItems<CollectionScheduleEntryModel>(o => (o.CollectionRule == PointCollectionRule.IncentiveGroup) && incentivesID.Contains(o.Value) && this.Loyalties.Values.Any(l => l.CollectionIDs.Contains(o.CollectionScheduleID))).Select(o => o.CollectionScheduleID).Distinct();
            if (!groupsID.Any())
            {
                return new List<LoyaltyHelperModel>();
            }
            return this.Loyalties.Values.Where(o => groupsID.Any(g => o.CollectionIDs.Contains(g)));
        }

        /// <summary>
        /// Programs with at least one schedule that has no IncentiveGroup rule accept every line.
        /// </summary>
        private IEnumerable<LoyaltyHelperModel> GetNoIncentiveLoyaltyByCollection()
        {
            return this.Loyalties.Values.Where(o => ((o.CollectionSchedules != null) && (o.CollectionSchedules.Any(c => c.Children.All(r => r.CollectionRule != PointCollectionRule.IncentiveGroup)))));
        }

        /// <summary>
        /// Raw points for a line under a schedule: Percentual gives rate × quantity × effective
        /// price, FixedQuantity gives rate × quantity, and BasketPercentual returns plain spend for
        /// ProcessBacketPoint to convert. Example: rate 0.1, quantity 2 and price 15 give 3 as
        /// Percentual and 0.2 as FixedQuantity.
        /// </summary>
        private double GetPoint(CollectionScheduleModel collection, string lookupCode, ITransactionItem transactionItem)
        {
            ItemModel item = this.LoyaltyTransactionModel.GetItemByItemLookupCode(lookupCode);
            if (item == null)
            {
                // Without item data the line can only count as a coupon.
                return this.DetectCoupon(collection, transactionItem);
            }
            double quantity = transactionItem.Quantity;
            // Pickups earn on the picked-up quantity rather than the ordered one.
            if ((this.Transaction.Transaction_IsRecbraneNiader) && (this.Transaction.OrderSaveType == OrderSaveType.Pickup))
            {
                quantity = transactionItem.PickUpQuantity;
            }
            switch (collection.CollectionType)
            {
                case PointCollectionType.Percentual:
                    return (this.GetPointPerUnit(collection) * quantity * (double)transactionItem.EffectivePrice);
                case PointCollectionType.BasketPercentual:
                    return (quantity * (double)transactionItem.EffectivePrice);
                case PointCollectionType.FixedQuantity:
                    return (this.GetPointPerUnit(collection) * quantity);
                default:
                    // Any other collection type earns nothing.
                    return (0);
            }
        }

        /// <summary>
        /// A line with no lookup code and a negative price under a Percentual schedule counts as a
        /// coupon and earns negative points, lowering the schedule total. Example: rate 0.1,
        /// quantity 1 and effective price -5 give -0.5. The test uses Price while the amount uses
        /// EffectivePrice.
        /// </summary>
        private double DetectCoupon(CollectionScheduleModel collection, ITransactionItem transactionItem)
        {
            if (string.IsNullOrWhiteSpace(transactionItem.ItemLookupCode) && (transactionItem.Price < 0) && (collection.CollectionType == PointCollectionType.Percentual))
            {
                return this.GetPointPerUnit(collection) * transactionItem.Quantity * (double)transactionItem.EffectivePrice;
            }
            return 0;
        }

        /// <summary>
        /// Reads the first Point rule's value as the rate; a missing or unparsable rule gives 0, so
        /// the schedule earns nothing from it.
        /// </summary>
        private double GetPointPerUnit(CollectionScheduleModel collection)
        {
            var point = this.GetSingleCollectionScheduleRule(collection, PointCollectionRule.Point);
            if (point == null)
            {
                return 0;
            }
            double? result = DataParser.ToDouble(point.Value, false);
            return result ?? 0;
        }

        /// <summary>
        /// Joins each rule as "description: value | ", leaving a trailing separator.
        /// </summary>
        private string GetRuleSet(CollectionScheduleModel collection)
        {
            string result = string.Empty;
            foreach (CollectionScheduleEntryModel rule in collection.Children)
            {
                result += $"{EnumHelpes.GetEnumDescription(rule.CollectionRule)}: {PointCollectionRuleValueConverter.Convert(rule, this.LoyaltyTransactionModel)} | ";
            }
            return result;
        }

        /// <summary>
        /// Returns the first matching rule; later duplicates are ignored.
        /// </summary>
        private CollectionScheduleEntryModel GetSingleCollectionScheduleRule(CollectionScheduleModel collection, PointCollectionRule rule)
        {
            return (collection.Children).FirstOrDefault(o => o.CollectionRule == rule);
        }

        private bool ExcludeRedemption(CollectionScheduleModel collection)
        {
            return this.GetSingleCollectionScheduleRule(collection, PointCollectionRule.ExcludeRedemption) != null;
        }

        /// <summary>
        /// Transaction-level check: the schedule is usable only if every rule passes
        /// IsCollectionRuleValid.
        /// </summary>
        private bool IsPointCollectionValid(CollectionScheduleModel collection)
        {
            foreach (CollectionScheduleEntryModel rule in collection.Children)
            {
                if (!this.IsCollectionRuleValid(rule))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Line-level check: with any IncentiveGroup rules the line must belong to at least one
        /// listed group, and then every rule must pass the item-level IsCollectionRuleValid.
        /// </summary>
        private bool IsPointCollectionValid(CollectionScheduleModel collection, ITransactionItem item)
        {
            if (collection.Children.Any(o => o.CollectionRule == PointCollectionRule.IncentiveGroup))
            {
                bool itemValid = false;
                foreach (CollectionScheduleEntryModel rule in collection.Children.Where(o => o.CollectionRule == PointCollectionRule.IncentiveGroup))
                {
                    Guid? incentiveID = DataParser.ToGuid(rule.Value);
                    if (this.IsIncentiveGroupValid(incentiveID ?? Guid.Empty, item))
                    {
                        itemValid = true;
                        break;
                    }
                }
                if (!itemValid)
                {
                    return false;
                }
            }
            foreach (CollectionScheduleEntryModel rule in collection.Children)
            {
                if (!this.IsCollectionRuleValid(rule, item))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Turns a schedule's summed raw points into collected points. Basket schedules take their
        /// own path; others take the best accelerator and then apply each rule in stored order, so
        /// where Rounding sits relative to DynamicReward matters. Example: 12.4 with a ×2
        /// accelerator is 24.8, Rounding Down stored first makes 24, and a DynamicReward of 5 for a
        /// new member gives 29.
        /// </summary>
        private double ProcessPointCollection(LoyaltyHelperModel loyalty, CollectionScheduleModel collectionSchedule, double point)
        {
            if (collectionSchedule.CollectionType == PointCollectionType.BasketPercentual)
            {
                return this.ProcessBacketPoint(loyalty, collectionSchedule, point);
            }
            // The accelerator applies to the schedule total, not to each line.
            point = this.ProcessAccelerator(point, collectionSchedule);
            foreach (CollectionScheduleEntryModel rule in collectionSchedule.Children)
            {
                point = this.ProcessTransactionCollectionRule(loyalty, rule, point);
            }
            return point;
        }

        /// <summary>
        /// Converts summed spend into tier points: spend is rounded up, accelerated, and the
        /// highest tier whose BasketValue does not exceed it supplies the points. Example: spend
        /// 47.2 becomes 48, and with tiers 20→2, 40→4 and 50→5 the 40 tier gives 4, while a ×2
        /// accelerator makes 96 and gives 5. Without any BasketRule the accelerated spend itself is
        /// returned as points.
        /// </summary>
        private double ProcessBacketPoint(LoyaltyHelperModel loyalty, CollectionScheduleModel collectionSchedule, double point)
        {
            if (collectionSchedule.CollectionType == PointCollectionType.BasketPercentual)
            {
                double maximum = 0;
                // Rounding up happens before tier matching, so a spend of 49.01 reaches a tier set
                // at 50.
                point = Math.Ceiling(point);
                point = this.ProcessAccelerator(point, collectionSchedule);
                var basketRules = ((collectionSchedule.Children).Where(o => o.CollectionRule == PointCollectionRule.BasketRule));
                if ((basketRules == null) || (!basketRules.Any()))
                {
                    return point;
                }
                PointsPerBasketValue basket = null;
                foreach (CollectionScheduleEntryModel basketRule in basketRules)
                {
                    PointsPerBasketValue basketValue = new PointsPerBasketValue();
                    basketValue.ConvertFrom(basketRule.Value);
                    // A tier qualifies when its BasketValue does not exceed the spend; among
                    // qualifying tiers the largest BasketValue wins.
                    if (basketValue.BasketValue <= (decimal)point)
                    {
                        if ((basket == null) || (basket.BasketValue < basketValue.BasketValue))
                        {
                            basket = basketValue;
                        }
                    }
                }
                if (basket != null)
                {
                    maximum = basket.Point;
                }
                // Rounding and DynamicReward apply only for positive spend; otherwise the tier
                // value, or 0 without a tier, is returned as it is.
                if (point > 0)
                {
                    foreach (CollectionScheduleEntryModel rule in collectionSchedule.Children)
                    {
                        maximum = this.ProcessTransactionCollectionRule(loyalty, rule, maximum);
                    }
                }
                return (maximum);
            }
            return point;
        }

        /// <summary>
        /// Applies one rule to a schedule total. Rounding goes through ProcessRounding;
        /// DynamicReward adds its value only when the customer has no batch in this program, an
        /// unparsable value adding 0; other rules leave the total unchanged.
        /// </summary>
        private double ProcessTransactionCollectionRule(LoyaltyHelperModel loyalty, CollectionScheduleEntryModel rule, double point)
        {
            switch (rule.CollectionRule)
            {
                case PointCollectionRule.Rounding:
                    return this.ProcessRounding(point, rule.Value);
                case PointCollectionRule.DynamicReward:
                    // Enrolment is judged by CurrentBatches, which also includes batches added
                    // during redemption at this tender.
                    if (!this.CurrentBatches.Any(o => o.LoyaltyProgramID == loyalty.LoyaltyID))
                    {
                        double? addition = DataParser.ToDouble(rule.Value, false);
                        return point + (addition ?? 0);
                    }
                    break;
            }
            return point;
        }

        /// <summary>
        /// Transaction-level rule check in which unlisted rules pass. MinimumPurchase needs the
        /// total to reach the value; SalesTransaction rejects return transactions, SalesInvoice
        /// rejects invoices and Return rejects sales; FullPriceOnly needs a customer discount of 0,
        /// CustomerPriceLevelZero needs PriceLevel.None and ExcludeEmployee rejects employees;
        /// ExcludeCustomerGroup rejects members and CustomerGroup admits only members. The
        /// customer-based rules dereference Customer.
        /// </summary>
        private bool IsCollectionRuleValid(CollectionScheduleEntryModel rule)
        {
            switch (rule.CollectionRule)
            {
                case PointCollectionRule.MinimumPurchase:
                    return this.ProcessMinimumPurchase(rule.Value);
                case PointCollectionRule.SalesTransaction:
                    if (this.Transaction.Transaction_TransactionType == TransactionType.Return)
                    {
                        return false;
                    }
                    break;
                case PointCollectionRule.SalesInvoice:
                    if (this.Transaction.Transaction_TransactionType == TransactionType.Invoices)
                    {
                        return false;
                    }
                    break;
                case PointCollectionRule.Return:
                    if (this.Transaction.Transaction_TransactionType == TransactionType.Sale)
                    {
                        return false;
                    }
                    break;
                case PointCollectionRule.FullPriceOnly:
                    if (this.Transaction.Customer.CurrentDiscount != 0)
                    {
                        return false;
                    }
                    break;
                case PointCollectionRule.CustomerPriceLevelZero:
                    if (this.Transaction.Customer.PriceLevel != PriceLevel.None)
                    {
                        return false;
                    }
                    break;
                case PointCollectionRule.ExcludeEmployee:
                    if (this.Transaction.Customer.Employee)
                    {
                        return false;
                    }
                    break;
                case PointCollectionRule.ExcludeCustomerGroup:
                    Guid? excludeCollectionID = DataParser.ToGuid(rule.Value);
                    if (this.IsCustomerGroupValid(excludeCollectionID ?? Guid.Empty))
                    {
                        return false;
                    }
                    break;
                case PointCollectionRule.CustomerGroup:
                    Guid? collectionID = DataParser.ToGuid(rule.Value);
                    if (!this.IsCustomerGroupValid(collectionID ?? Guid.Empty))
                    {
                        return false;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Line-level rule check in which unlisted rules pass. It rejects discounted lines for
        /// ExcnclusdeOnDiscount, manually priced lines for ExcludeManualPriceItem, charge,
        /// loyalty-reward and mix-and-match item types for ExcludeCoupon, ExcludeLoyaltyReward and
        /// ExcludeMixAndMatch respectively, and lines in the named group for
        /// IncentiveGroupExclusion.
        /// </summary>
        private bool IsCollectionRuleValid(CollectionScheduleEntryModel rule, ITransactionItem item)
        {
            switch (rule.CollectionRule)
            {
                case PointCollectionRule.ExcnclusdeOnDiscount:
                    if (item.IsDiscounted)
                    {
                        return false;
                    }
                    break;
                case PointCollectionRule.ExcludeCoupon:
                    if (item.Item.ItemType == ItemType.Charge)
                    {
                        return false;
                    }
                    break;
                case PointCollectionRule.ExcludeLoyaltyReward:
                    if (item.Item.ItemType == ItemType.LoyaltyReward)
                    {
                        return false;
                    }
                    break;
                case PointCollectionRule.ExcludeManualPriceItem:
                    if (item.IsPriceManuallySet)
                    {
                        return false;
                    }
                    break;
                case PointCollectionRule.ExcludeMixAndMatch:
                    if (item.Item.ItemType == ItemType.MixAndMatch)
                    {
                        return false;
                    }
                    break;
                case PointCollectionRule.IncentiveGroupExclusion:
                    Guid? incentiveID = DataParser.ToGuid(rule.Value);
                    if (this.IsIncentiveGroupValid(incentiveID ?? Guid.Empty, item))
                    {
                        return false;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Parses the value as a Rounding name with Enum.TryParse, which is case-sensitive here and
        /// also accepts numeric text; an unparsable value leaves the points unchanged. Normal uses
        /// Math.Round with its default banker's rounding, so 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        private double ProcessRounding(double point, string value)
        {
            Rounding rounding = default(Rounding);
            if (Enum.TryParse(value, out rounding))
            {
                switch (rounding)
                {
                    case Rounding.Down:
                        point = Math.Floor(point);
                        break;
                    case Rounding.Up:
                        point = Math.Ceiling(point);
                        break;
                    case Rounding.Normal:
                        point = Math.Round(point, 0);
                        break;
                }
            }
            return point;
        }

        /// <summary>
        /// Fails only when a parsable minimum exceeds the transaction total. Example: minimum 50
        /// with total 49.99 fails, and an unparsable value always passes.
        /// </summary>
        private bool ProcessMinimumPurchase(string value)
        {
            decimal? minimumPurchase = DataParser.ToDecimal(value, false);
            if (minimumPurchase.HasValue && this.Transaction.Transaction_Total < minimumPurchase)
            {
                return false;
            }
            return true;
        }
        #endregion
        #endregion

        #region prediction info
        /// <summary>
        /// Prepares the redemption dialog by computing, for each offered reward, the net point
        /// change this transaction would bring, and removing rewards the customer could not afford.
        /// A reward stays when balance plus that change is at least 0. Example: balance 80 and 25
        /// predicted earnings: a 100-point reward gives -75 and stays (80 - 75 = 5), a 120-point
        /// reward gives -95 and is removed.
        /// </summary>
        private void PredictCollectPointForLoyalty(SufficientLoyaltyModel sufficientLoyalty)
        {
            LoyaltyHelperModel loyalty = sufficientLoyalty.Loyalty;
            sufficientLoyalty.PredictPoints.Clear();
            // The balance is the program's running total when a batch exists, otherwise 0.
            double point = (sufficientLoyalty.LoyaltyBatch != null ? this.GetTotalPoints(sufficientLoyalty.LoyaltyBatch) : 0);
            //if loyalty is collected
            if (loyalty.CollectedPoint != null)
            {
                return;
            }
            //if any exclusion redemption isn't met.
            if (loyalty.IsRedeeming && (loyalty.CollectionSchedules.All(o => this.ExcludeRedemption(o))))
            {
                return;
            }
            if (this.Transaction.RecallType == RecallType.ImportRetailTransaction || this.Transaction.RecallType == RecallType.CompleteReturn)
            {
                if (loyalty.Items.All(o => o.Quantity <= 0))
                {
                    return;
                }
            }
            double collectedPoint = 0;
            // Predicted earnings count only for EarnOnRedeem schedules that do not discount items;
            // item discount rewards fold their own earnings into PredictForRewardItem.
            if (loyalty.RedemptionSchedule.RedemptionType != RedemptionType.PointToItemDiscount && this.GetSingleRedemptionRule(loyalty.RedemptionSchedule, RedemptionRule.EarnOnRedeem) != null)
            {
                collectedPoint = this.PredictForLoyalty(sufficientLoyalty);
            }
            // Iterating a copy allows rewards to be removed from Redemptions inside the loop.
            List<RedemptionScheduleEntryModel> temps = sufficientLoyalty.Redemptions.ToList();
            foreach (RedemptionScheduleEntryModel reward in temps)
            {
                double different = 0;
                different = collectedPoint - this.PredictForRedeemEntry(reward, sufficientLoyalty);
                // A negative sum means the reward would cost more than the balance plus this
                // transaction's earnings.
                if ((different + point) < 0)
                {
                    sufficientLoyalty.Redemptions.Remove(reward);
                }
                else
                {
                    sufficientLoyalty.PredictPoints.Add(reward, different);
                }
            }
        }

        /// <summary>
        /// Predicts collected points with the same per-schedule aggregation as
        /// CollectPointForLoyalty, but without gates, receipt comments or stored records.
        /// </summary>
        private double PredictForLoyalty(SufficientLoyaltyModel sufficientLoyalty)
        {
            double result = 0;
            LoyaltyHelperModel loyalty = sufficientLoyalty.Loyalty;
            Dictionary<Guid, double> totalPoints = new Dictionary<Guid, double>();
            foreach (ITransactionItem item in loyalty.Items)
            {
                if (loyalty.IsRedeeming && loyalty.RedemptionSchedule.RedemptionType == RedemptionType.PointToItemDiscount && item.IsDiscounted)
                {
                    continue;
                }
                CollectionScheduleModel collection = null;
                double point = this.HighestCollectPoint(item, loyalty, out collection);
                if (collection != null)
                {
                    if (!totalPoints.ContainsKey(collection.ID))
                    {
                        totalPoints.Add(collection.ID, point);
                    }
                    else
                    {
                        totalPoints[collection.ID] += point;
                    }
                }
            }
            foreach (CollectionScheduleModel collection in loyalty.CollectionSchedules)
            {
                if (totalPoints.ContainsKey(collection.ID))
                {
                    result += this.ProcessPointCollection(loyalty, collection, totalPoints[collection.ID]);
                }
            }
            return result;
        }

        /// <summary>
        /// Cost of a reward as a positive number: for item discount redemptions it is the reward's
        /// point cost minus what the undiscounted units still earn, otherwise the rule's point
        /// cost.
        /// </summary>
        private double PredictForRedeemEntry(RedemptionScheduleEntryModel rewardEntry, SufficientLoyaltyModel sufficientLoyalty)
        {
            if (sufficientLoyalty.Loyalty.RedemptionSchedule.RedemptionType == RedemptionType.PointToItemDiscount)
            {
                return -this.PredictForRewardItem(rewardEntry, sufficientLoyalty);
            }
            return this.GetRedemptionPoint(rewardEntry, 0).GetValueOrDefault();
        }

        /// <summary>
        /// Returns points earned minus the reward cost, counting for each line only the units not
        /// given away. Example: a line of 3 units earning 30 with 1 unit discounted counts 30 / 3 ×
        /// 2 = 20.
        /// </summary>
        private double PredictForRewardItem(RedemptionScheduleEntryModel rewardEntry, SufficientLoyaltyModel sufficientLoyalty)
        {
            ItemRewardValuePerPoint itemReward = new ItemRewardValuePerPoint();
            itemReward.ConvertFrom(rewardEntry.Value);
            var discountItems = this.PredictDiscountItems(itemReward, sufficientLoyalty.Loyalty.RedeemItems);
            double needPoint = -itemReward.Point;
            LoyaltyHelperModel loyalty = sufficientLoyalty.Loyalty;
            Dictionary<Guid, double> totalPoints = new Dictionary<Guid, double>();
            foreach (ITransactionItem item in loyalty.Items)
            {
                CollectionScheduleModel collection = null;
                double point = this.HighestCollectPoint(item, loyalty, out collection);
                if (collection != null)
                {
                    if (discountItems.ContainsKey(item))
                    {
                        // Double division means a zero-quantity line yields NaN or infinity here
                        // rather than an exception.
                        point = (point / item.Quantity) * (item.Quantity - discountItems[item]);
                    }
                    if (!totalPoints.ContainsKey(collection.ID))
                    {
                        totalPoints.Add(collection.ID, point);
                    }
                    else
                    {
                        totalPoints[collection.ID] += point;
                    }
                }
            }
            foreach (CollectionScheduleModel collection in loyalty.CollectionSchedules)
            {
                if (totalPoints.ContainsKey(collection.ID))
                {
                    needPoint += ProcessPointCollection(loyalty, collection, totalPoints[collection.ID]);
                }
            }
            return needPoint;
        }

        /// <summary>
        /// Spreads the reward's unit count over the redeem items in order, taking pickup quantities
        /// for pickups. Example: a reward of 3 units over lines of 2 and 4 units gives {first: 2,
        /// second: 1}.
        /// </summary>
        private Dictionary<ITransactionItem, double> PredictDiscountItems(ItemRewardValuePerPoint itemReward, List<ITransactionItem> redeemItems)
        {
            double idealQuantity = itemReward.RewardValue;
            Dictionary<ITransactionItem, double> results = new Dictionary<ITransactionItem, double>();
            foreach (ITransactionItem item in redeemItems)
            {
                double itemQuantity = this.Transaction.Transaction_IsRecbraneNiader && (this.Transaction.OrderSaveType == OrderSaveType.Pickup) ? item.PickUpQuantity : item.Quantity;
                // A line holding more units than still needed takes only the remainder; otherwise
                // it is taken whole and the need shrinks by its quantity.
                if (idealQuantity < itemQuantity)
                {
                    results.Add(item, idealQuantity);
                    idealQuantity = 0;
                }
                else
                {
                    results.Add(item, itemQuantity);
                    idealQuantity -= itemQuantity;
                }
                if (idealQuantity <= 0)
                {
                    break;
                }
            }
            return results;
        }
        #endregion

        #region recalled transaction
        /// <summary>
        /// Reverses the points earned by the recalled transaction, one program at a time, using the
        /// stored records for that transaction number; nothing happens without a recalled
        /// transaction or stored records.
        /// </summary>
        private void ProcessRecallTransaction()
        {
            IPurchaseHistory recallTransaction = this.Transaction.RecallTransaction;
            if (recallTransaction == null)
            {
                return;
            }
            IEnumerable<PointsHistoryModel> pointsHistory = this.LoyaltyTransactionModel.GetPointHistoryByTransaction(recallTransaction.TransactionNumber);
            if ((pointsHistory == null) || (!pointsHistory.Any()))
            {
                return;
            }
            foreach (IGrouping<Guid, PointsHistoryModel> group in pointsHistory.GroupBy(o => o.LoyaltyProgramID))
            {
                this.ProcessRecallTransaction(group.Key, group.AsEnumerable());
            }
        }

        /// <summary>
        /// Needs the program and an open batch for the customer; each positive record gets a
        /// negative counterpart charged to the current batch and subtracted from the running total,
        /// while negative redemption records are left alone.
        /// </summary>
        private void ProcessRecallTransaction(Guid loyaltyProgram, IEnumerable<PointsHistoryModel> pointsHistory)
        {
            if (!pointsHistory.Any())
            {
                return;
            }
            LoyaltyModel loyaltyModel = this.LoyaltyTransactionModel.GetItemByKey<LoyaltyModel>(loyaltyProgram);
            LoyaltyBatchModel loyaltyBatchModel = this.LoyaltyTransactionModel.GetOpenLoyaltyBatch(loyaltyProgram, this.Transaction.Customer.AccountNumber);
            if ((loyaltyModel == null) || (loyaltyBatchModel == null))
            {
                return;
            }
            List<PointsHistoryModel> reversePoints = pointsHistory.Where(o => o.PointsCollected > 0).ToList();
            foreach (PointsHistoryModel point in reversePoints)
            {
                PointsHistoryModel reversePoint = this.GetReversePoint(loyaltyModel, loyaltyBatchModel, point);
                this.UpdatePointTotal(reversePoint);
                ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).UpdateModel<PointsHistoryModel>(reversePoint);
            }
        }

        /// <summary>
        /// Builds a reversal record cloned from the original. With per-line entries, each returned
        /// line is matched by item id and sale price: an entry of the same quantity is reversed in
        /// full, an entry with more units is reversed proportionally and reduced, and otherwise the
        /// largest entry is reversed and the line examined again with what is left. Without entries
        /// the whole original amount is reversed.
        /// </summary>
        private PointsHistoryModel GetReversePoint(LoyaltyModel loyaltyModel, LoyaltyBatchModel loyaltyBatchModel, PointsHistoryModel pointHistory)
        {
            PointsHistoryModel result = ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetNewItemAndInsert<PointsHistoryModel>();
            ((SelneRia.CustomExtension.Framework.Data.ModelBase)result).CloneFrom(pointHistory);
            double points = 0;
            List<PointsHistoryEntryModel> pointHistoryEntries = this.LoyaltyTransactionModel.GetPointHistoryEntries(pointHistory.ID).ToList();
            if (pointHistoryEntries.Count > 0)
            {
                // rerun the calculation of points with current setting.
                for (int i = 0; i < this.Transaction.TransactionItemCollection.Count;)
                {
                    ITransactionItem entry = this.Transaction.TransactionItemCollection[i];
                    if (!entry.IsReturn)
                    {
                        i++;
                        continue;
                    }
                    // Only entries for the same item sold at the same effective price qualify.
                    var validPointEntries = pointHistoryEntries.Where(o => (o.ItemId == entry.Item.ID) && (o.SalePrice == entry.EffectivePrice));
                    PointsHistoryEntryModel pointHistoryEntry = validPointEntries.FirstOrDefault(o => o.Quantity == (-entry.Quantity));
                    if (pointHistoryEntry != null)
                    {
                        // Returned lines carry negative quantities, so an entry of 2 units matches
                        // a returned line of -2.
                        points -= pointHistoryEntry.PointsTotal;
                        i++;
                        continue;
                    }
                    pointHistoryEntry = validPointEntries.FirstOrDefault(o => o.Quantity > (-entry.Quantity));
                    if (pointHistoryEntry != null)
                    {
                        // Example: an entry of 3 units and 30 points with 1 unit returned gives 30
                        // / 3 × -1 = -10, leaving the entry at 2 units and 20 points for later
                        // lines in this loop.
                        double reversed = (pointHistoryEntry.PointsTotal / pointHistoryEntry.Quantity) * entry.Quantity;
                        points += reversed;
                        pointHistoryEntry.PointsTotal += reversed;
                        pointHistoryEntry.Quantity += entry.Quantity;
                        i++;
                        continue;
                    }
                    // No single entry covers the return, so the largest is consumed and the rest
                    // tried again: returning 5 units against entries of 3 and 2 reverses the
                    // 3-unit entry, leaves -2 on the line, and the next pass matches the 2-unit
                    // entry exactly.
                    pointHistoryEntry = validPointEntries.FirstOrDefault(o => o.Quantity == (validPointEntries.Max(t => t.Quantity)));
                    if (pointHistoryEntry != null)
                    {
                        points -= pointHistoryEntry.PointsTotal;
                        // This changes the returned line's own quantity, and i is not advanced so
                        // the same line is examined again.
                        entry.Quantity += pointHistoryEntry.Quantity;
                        continue;
                    }
                    i++;
                }
                if (((CustomExtension.Framework.Data.RootModelBase<LoyaltyEntryModel>)loyaltyModel).Children.Count > 0)
                {
                    // Rounding follows the program's first collection schedule and is applied to
                    // the positive size of the reversal, then negated back: -12.6 with Down
                    // becomes -12.
                    string collectionIdString = (loyaltyModel.Children.FirstOrDefault(o => o.LoyaltyRule == LoyaltyRule.CollectionScheduleId))?.Value;
                    if (collectionIdString != null)
                    {
                        // A malformed schedule id makes new Guid throw; the exception is swallowed
                        // and the points stay unrounded.
                        try
                        {
                            Guid collectionId = new Guid(collectionIdString);
                            var collectionSchedule = (this.LoyaltyTransactionModel.GetCollection<CollectionScheduleModel>()).FirstOrDefault(o => o.ID == collectionId);
                            if (collectionSchedule != null)
                            {
                                var roundRule = this.GetSingleCollectionScheduleRule(collectionSchedule, PointCollectionRule.Rounding);
                                if (roundRule != null)
                                {
                                    points = -this.ProcessRounding(-points, roundRule.Value);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            else
            {
                // Without line entries, as for basket schedules, the full collected amount is
                // reversed.
                points = -pointHistory.PointsCollected;
            }
            //save the point to pointshistory of the new transaction.
            result.LoyaltyBatchID = loyaltyBatchModel.ID;
            // The reversal belongs to the current transaction and the current open batch, not to
            // the recalled ones.
            result.TransactionNumber = this.Transaction.Transaction_Number;
            result.PointsCollected = points;
            return result;
        }

        /// <summary>
        /// For returned lines, keeps the most negative value across schedules; with none below 0
        /// the result is 0 and no schedule.
        /// </summary>
        private double HighestReturnPoint(ITransactionItem transactionItem, LoyaltyHelperModel loyalty, out CollectionScheduleModel highestCollection)
        {
            double minimum = 0;
            highestCollection = null;
            //set the max value to return point.
            foreach (CollectionScheduleModel collectionSchedule in loyalty.CollectionSchedules)
            {
                double point = this.CollectedPointsAfterPosted(transactionItem, loyalty, collectionSchedule);
                if (point < minimum)
                {
                    minimum = point;
                    highestCollection = collectionSchedule;
                }
            }
            return minimum;
        }
        #endregion

        #region redemption
        /// <summary>
        /// Points still missing to reach the cheapest reward costing at least the given balance.
        /// Example: balance 70 with rewards at 50, 100 and 200 gives 30. The result is 0 when the
        /// balance equals a cost, exceeds every cost, or the program has no redemption schedule.
        /// </summary>
        public double GetNearestRedemptionPoint(double point, LoyaltyBatchModel batch)
        {
            if (!this.Loyalties.ContainsKey(batch.LoyaltyProgramID))
            {
                return 0;
            }
            LoyaltyHelperModel loyalty = this.Loyalties[batch.LoyaltyProgramID];
            if (loyalty.RedemptionSchedule == null)
            {
                return 0;
            }
            var rules = (loyalty.RedemptionSchedule.Children).Where(o => (o.RedemptionRule == RedemptionRule.CashRewardToPithRatio) || (o.RedemptionRule == RedemptionRule.PercentageRewardToPointRatio) || (o.RedemptionRule == RedemptionRule.ItemRewardToPointRatio));
            double gap = double.MaxValue;
            foreach (RedemptionScheduleEntryModel rule in rules)
            {
                double value = 0;
                switch (rule.RedemptionRule)
                {
                    case RedemptionRule.CashRewardToPithRatio:
                        CashRewardValuePerPoint cashRatio = new CashRewardValuePerPoint();
                        cashRatio.ConvertFrom(rule.Value);
                        value = cashRatio.Point;
                        break;
                    case RedemptionRule.PercentageRewardToPointRatio:
                        PercentRewardValuePerPoint percentRatio = new PercentRewardValuePerPoint();
                        percentRatio.ConvertFrom(rule.Value);
                        value = percentRatio.Point;
                        break;
                    case RedemptionRule.ItemRewardToPointRatio:
                        ItemRewardValuePerPoint itemRatio = new ItemRewardValuePerPoint();
                        itemRatio.ConvertFrom(rule.Value);
                        value = itemRatio.Point;
                        break;
                }
                // Only rewards costing at least the balance count, and the smallest such gap is
                // kept.
                if (point <= value && gap > (value - point))
                {
                    gap = value - point;
                }
            }
            if (gap != double.MaxValue)
            {
                return gap;
            }
            return 0;
        }

        /// <summary>
        /// This overload passes decimal.MaxValue as the subtotal, so the cash cap becomes the
        /// maximum percentage of decimal.MaxValue.
        /// </summary>
        public RedemptionScheduleEntryModel GetSufficientRedemption(LoyaltyBatchModel batch, double batchPoint, out double different)
        {
            return this.GetSufficientRedemption(batch, batchPoint, out different, decimal.MaxValue);
        }

        /// <summary>
        /// Among rewards whose cost is known under the subtotal cap and covered by batchPoint,
        /// chooses the one leaving the smallest remainder, which is the dearest affordable reward.
        /// Example: 130 points with rewards at 50 and 100 picks 100 with different 30; with nothing
        /// affordable it returns null and different 0.
        /// </summary>
        public RedemptionScheduleEntryModel GetSufficientRedemption(LoyaltyBatchModel batch, double batchPoint, out double different, decimal subTotal)
        {
            different = 0;
            if (!this.Loyalties.ContainsKey(batch.LoyaltyProgramID))
            {
                return null;
            }
            LoyaltyHelperModel loyalty = this.Loyalties[batch.LoyaltyProgramID];
            if (loyalty.RedemptionSchedule == null)
            {
                return null;
            }
            var rules = (loyalty.RedemptionSchedule.Children).Where(o => (o.RedemptionRule == RedemptionRule.CashRewardToPithRatio) || (o.RedemptionRule == RedemptionRule.PercentageRewardToPointRatio) || (o.RedemptionRule == RedemptionRule.ItemRewardToPointRatio));
            RedemptionScheduleEntryModel maxRule = null;
            double gap = double.MaxValue;
            foreach (RedemptionScheduleEntryModel rule in rules)
            {
                int? needPoint = this.GetRedemptionPoint(rule, subTotal);
                if (needPoint.HasValue && (batchPoint >= needPoint))
                    if (gap > (batchPoint - needPoint.Value))
                    {
                        gap = batchPoint - needPoint.Value;
                        maxRule = rule;
                    }
            }
            different = (gap == double.MaxValue ? 0 : gap);
            return maxRule;
        }

        public List<RedemptionScheduleEntryModel> GetSufficientRedemptions(Guid loyaltyID, decimal subTotal)
        {
            if (!this.Loyalties.ContainsKey(loyaltyID))
            {
                return null;
            }
            LoyaltyHelperModel loyalty = this.Loyalties[loyaltyID];
            return this.GetSufficientRedemptions(loyalty, subTotal);
        }

        /// <summary>
        /// Lists every reward rule whose cost is known under the subtotal cap without checking the
        /// customer's balance; PredictCollectPointForLoyalty removes the unaffordable ones. Rules
        /// are sorted by the length of their stored value and then by the value text. Null when the
        /// program has no redemption schedule.
        /// </summary>
        public List<RedemptionScheduleEntryModel> GetSufficientRedemptions(LoyaltyHelperModel loyalty, decimal subTotal)
        {
            if (loyalty.RedemptionSchedule == null)
            {
                return null;
            }
            var rules = (((IEnumerable<RedemptionScheduleEntryModel>)loyalty.RedemptionSchedule.Children).Where(o => (o.RedemptionRule == RedemptionRule.CashRewardToPithRatio) || (o.RedemptionRule == RedemptionRule.PercentageRewardToPointRatio) || (o.RedemptionRule == RedemptionRule.ItemRewardToPointRatio))).OrderBy(o => o.Value.Length).ThenBy(o => o.Value);
            List<RedemptionScheduleEntryModel> results = new List<RedemptionScheduleEntryModel>();
            foreach (RedemptionScheduleEntryModel rule in rules)
            {
                int? needPoint = this.GetRedemptionPoint(rule, subTotal);
                int? point = (needPoint);
                if (point != null)
                {
                    results.Add(rule);
                }
            }
            return results;
        }

        /// <summary>
        /// Offers and applies redemptions at tender. For each program it decides eligibility and
        /// predicts affordability, shows one dialog for all candidates, and applies every selected
        /// reward. Then, per selection, it collects early for EarnOnRedeem programs and queues a
        /// negative redemption record in ClosingBatches.
        /// </summary>
        private void ApplyRedemption()
        {
            // Orders take part only when Transaction_IsRecbraneNiader is set.
            if (this.Transaction.IsOrder && !this.Transaction.Transaction_IsRecbraneNiader)
            {
                return;
            }
            // A RewardApplying handler can cancel redemption for the whole transaction.
            if (!this.LoyaltyTransactionModel.RaiseRewardApplyingEvent())
            {
                return;
            }
            List<SufficientLoyaltyModel> retails = new List<SufficientLoyaltyModel>();
            foreach (LoyaltyHelperModel loyalty in this.Loyalties.Values)
            {
                // A program that already holds a coupon from this session is marked as redeeming
                // and not offered again.
                if (this.currentCoupons.ContainsKey(loyalty.LoyaltyID))
                {
                    loyalty.IsRedeeming = true;
                    continue;
                }
                if (loyalty.RedemptionSchedule == null)
                {
                    continue;
                }
                // Item-scoped redemption types need at least one redeem item; whole-transaction
                // types do not.
                if (!RedemptionTypeHelper.IsAppliedForWholeTransaction(loyalty.RedemptionSchedule.RedemptionType) && (loyalty.RedeemItems.Count <= 0))
                {
                    continue;
                }
                loyalty.IsRedeeming = false;
                LoyaltyBatchModel batch = this.CurrentBatches.FirstOrDefault(o => o.LoyaltyProgramID == loyalty.LoyaltyID);
                double point = 0;
                // Without a batch the balance stays 0, and the program is offered only with
                // EarnOnRedeem, since this transaction's own points might then pay for the reward.
                if (batch != null)
                {
                    point = this.GetTotalPoints(batch);
                }
                else
                {
                    if (this.GetSingleRedemptionRule(loyalty.RedemptionSchedule, RedemptionRule.EarnOnRedeem) == null)
                    {
                        continue;
                    }
                }
                // The schedule's transaction rules must pass and at least one transaction line
                // must pass its item rules.
                if (this.IsRedemptionValid(loyalty.RedemptionSchedule) && !this.Transaction.TransactionItemCollection.All(o => !this.IsRedemptionValid(loyalty.RedemptionSchedule, o)))
                {
                    // GetMaximumCash is passed as the subtotal, so cash rewards above the cap are
                    // left out.
                    var sufficinet = this.GetSufficientRedemptions(loyalty, this.GetMaximumCash(loyalty.RedemptionSchedule));
                    if (sufficinet == null || !sufficinet.Any())
                    {
                        continue;
                    }
                    SufficientLoyaltyModel sufficientLoyalty = new SufficientLoyaltyModel { Loyalty = loyalty, Redemptions = sufficinet, CustomerPoint = point, LoyaltyBatch = batch };
                    this.PredictCollectPointForLoyalty(sufficientLoyalty);
                    // Programs left with no affordable reward after prediction are not offered.
                    if (sufficientLoyalty.Redemptions.Any())
                    {
                        retails.Add(sufficientLoyalty);
                    }
                }
            }
            if (retails.Count > 0)
            {
                var dialog = new SelectRedemptionDialogViewModel { Loyalties = retails, Customer = this.Transaction.Customer };
                // A RewardDialogOpening handler can stop the dialog from showing; the DialogResult
                // test below still decides whether anything is applied.
                if (this.LoyaltyTransactionModel.RaiseRewardDialogOpeningEvent(dialog.Customer.AccountNumber, dialog.Loyalties.Select(o => o.Loyalty.LoyaltyID).ToList()))
                {
                    dialog.Active();
                }
                if (dialog.DialogResult == true)
                {
                    // All selected discounts are applied before any collection below, so
                    // earn-on-redeem collection sees the discounted prices and the IsDiscounted
                    // state.
                    foreach (var sufficientLoyalty in retails)
                    {
                        if (sufficientLoyalty.SelectedRedemption != null)
                        {
                            RedemptionScheduleEntryModel selectedRedemption = sufficientLoyalty.SelectedRedemption;
                            // The helper fetched by id is the same object held in
                            // sufficientLoyalty.Loyalty, since the candidates were built from
                            // Loyalties.Values.
                            this.ApplyRedemption(selectedRedemption, this.Loyalties[sufficientLoyalty.Loyalty.LoyaltyID]);
                        }
                    }
                    foreach (var sufficientLoyalty in retails)
                    {
                        if (sufficientLoyalty.SelectedRedemption != null)
                        {
                            // Set before collecting so ExcludeRedemption and the discounted-line
                            // skip in CollectPointForLoyalty take effect.
                            sufficientLoyalty.Loyalty.IsRedeeming = true;
                            var selectedRedemption = sufficientLoyalty.SelectedRedemption;
                            bool shouldCollect = this.GetSingleRedemptionRule(sufficientLoyalty.Loyalty.RedemptionSchedule, RedemptionRule.EarnOnRedeem) != null;
                            if (shouldCollect)
                            {
                                // Collects now rather than at posting; storing CollectedPoint
                                // makes TransactionPosted skip this program. When collection is
                                // refused, this program gets no redemption record.
                                PointsHistoryModel collectedPoint = this.CollectPointForLoyalty(sufficientLoyalty.Loyalty);
                                if (collectedPoint == null)
                                {
                                    continue;
                                }
                                sufficientLoyalty.Loyalty.CollectedPoint = collectedPoint;
                                // The batch may be newly opened by this collection; adding it to
                                // CurrentBatches makes later checks in this transaction treat the
                                // customer as enrolled.
                                sufficientLoyalty.LoyaltyBatch = this.UpdateLoyaltyBatch(collectedPoint);
                                if (!CurrentBatches.Contains(sufficientLoyalty.LoyaltyBatch))
                                {
                                    CurrentBatches.Add(sufficientLoyalty.LoyaltyBatch);
                                }
                                this.UpdateReports(this.Transaction.Customer.AccountNumber);
                            }
                            // A subtotal of 0 returns the plain point cost for any of the three
                            // reward types.
                            int? gap = GetRedemptionPoint(selectedRedemption, 0);
                            PointsHistoryModel pointsHistory = ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetNewItemAndInsert<PointsHistoryModel>();
                            // LoyaltyBatch is set here: without a prior batch the program is
                            // offered only with EarnOnRedeem, and the collection above either
                            // supplies the batch or skips this program.
                            pointsHistory.LoyaltyBatchID = sufficientLoyalty.LoyaltyBatch.ID;
                            pointsHistory.LoyaltyProgramID = sufficientLoyalty.Loyalty.LoyaltyID;
                            pointsHistory.PointsCollected = -gap.GetValueOrDefault();
                            pointsHistory.TransactionNumber = this.Transaction.Transaction_Number;
                            pointsHistory.AccountNumber = this.Transaction.Customer.AccountNumber;
                            pointsHistory.DateTime = this.Transaction.Transaction_Time;
                            pointsHistory.StoreNumber = this.Configuration.StoreID;
                            // The negative record lowers the running total immediately; it is
                            // stamped and updated at posting through ClosingBatches.
                            this.UpdatePointTotal(pointsHistory);
                            // Remaining balance is the balance read at tender minus the cost: 150
                            // points and a 100-point reward leave 50 as the next batch's opening
                            // balance.
                            this.ClosingBatches[sufficientLoyalty.LoyaltyBatch] = new Tuple<double, PointsHistoryModel>(sufficientLoyalty.CustomerPoint - gap.Value, pointsHistory);
                            if (shouldCollect && (sufficientLoyalty.Loyalty.PointRunning != null))
                            {
                                // Keeps the running summary net of the redemption.
                                sufficientLoyalty.Loyalty.PointRunning.PointsCollected -= gap.GetValueOrDefault();
                            }
                        }
                    }
                }
            }
        }

        private bool ApplyRedemption(LoyaltyHelperModel loyalty)
        {
            return true;
        }

        /// <summary>
        /// Point cost of a reward rule, or null when unknown. Cash rewards count only if their
        /// value fits the cap of maximum percentage × subtotal, or when subtotal is 0; percentage
        /// and item rewards always report their cost. Example: maximum 0.5 with subtotal 40 caps
        /// cash at 20, so a cash reward of 25 gives null.
        /// </summary>
        private int? GetRedemptionPoint(RedemptionScheduleEntryModel redemption, decimal subTotal)
        {
            // The cap comes from the schedule that owns the rule.
            decimal maximumDiscount = (decimal)this.GetMaximumPercent(redemption.Parent) * subTotal;
            switch (redemption.RedemptionRule)
            {
                case RedemptionRule.CashRewardToPithRatio:
                    CashRewardValuePerPoint cashRatio = new CashRewardValuePerPoint();
                    cashRatio.ConvertFrom(redemption.Value);
                    if ((cashRatio.RewardValue <= maximumDiscount) || (subTotal == 0))
                    {
                        return cashRatio.Point;
                    }
                    return null;
                case RedemptionRule.PercentageRewardToPointRatio:
                    PercentRewardValuePerPoint percentRatio = new PercentRewardValuePerPoint();
                    percentRatio.ConvertFrom(redemption.Value);
                    return percentRatio.Point;
                case RedemptionRule.ItemRewardToPointRatio:
                    ItemRewardValuePerPoint itemRatio = new ItemRewardValuePerPoint();
                    itemRatio.ConvertFrom(redemption.Value);
                    return itemRatio.Point;
                default:
                    return null;
            }
        }

        private void ClearRedemption()
        {
            this.ClearDiscount();
        }

        /// <summary>
        /// Applies a chosen reward to the program's redeem items. Coupon-based redemption types
        /// issue a coupon; otherwise cash rewards are capped by GetMaximumCash and either added as
        /// an offset line or spread over items, percentage rewards are capped by the maximum
        /// percentage, and item rewards discount a number of units.
        /// </summary>
        private void ApplyRedemption(RedemptionScheduleEntryModel redemption, LoyaltyHelperModel loyalty)
        {
            // The item-discount reason code is preferred, with the transaction-discount one as
            // fallback.
            RedemptionScheduleEntryModel reasonCodeRule = this.GetSingleRedemptionRule(loyalty.RedemptionSchedule, RedemptionRule.ReportItemDiscountToReasonCode);
            if (reasonCodeRule == null)
            {
                reasonCodeRule = this.GetSingleRedemptionRule(loyalty.RedemptionSchedule, RedemptionRule.ReportTransactionDiscountToReasonCode);
            }
            IReasonCode reasonCode = null;
            if (reasonCodeRule != null)
            {
                // Matched by comparing each reason code's Code as text with the rule value; no
                // match leaves the discounts without a reason code.
                reasonCode = (this.Transaction.ReasonCode_GetAll()).FirstOrDefault(o => o.Code.ToString() == reasonCodeRule.Value);
            }
            if ((loyalty.RedemptionSchedule.RedemptionType == RedemptionType.PointToImmediateDiscount) || (loyalty.RedemptionSchedule.RedemptionType == RedemptionType.PointToImmediateFreeCoupon) || (loyalty.RedemptionSchedule.RedemptionType == RedemptionType.PointToNextVisitFreeCoupon))
            {
                // Coupon types stop here; the reward's value is carried by the coupon instead of
                // line discounts.
                this.ApplyCoupon(redemption, loyalty);
                return;
            }
            switch (redemption.RedemptionRule)
            {
                case RedemptionRule.CashRewardToPithRatio:
                    CashRewardValuePerPoint cashRatio = new CashRewardValuePerPoint();
                    cashRatio.ConvertFrom(redemption.Value);
                    // Example: a cash reward of 25 against a cap of 16 discounts 16.
                    decimal discountAmount = Math.Min(cashRatio.RewardValue, this.GetMaximumCash(redemption.Parent));
                    if (loyalty.RedemptionSchedule.RedemptionType == RedemptionType.PointToItemDiscountOffset)
                    {
                        // Offset redemptions add a single negative line instead of changing item
                        // prices.
                        this.ApplyOffsetDiscount(loyalty.RedemptionSchedule, loyalty.RedeemItems, discountAmount, reasonCode);
                        return;
                    }
                    this.ApplyCashDiscount(loyalty.RedeemItems, discountAmount, reasonCode);
                    return;
                case RedemptionRule.PercentageRewardToPointRatio:
                    PercentRewardValuePerPoint percentRatio = new PercentRewardValuePerPoint();
                    percentRatio.ConvertFrom(redemption.Value);
                    // Example: a 0.3 reward under a 0.2 cap takes 20% off each line.
                    this.ApplyPecentDiscount(loyalty.RedeemItems, Math.Min(percentRatio.RewardValue, (decimal)this.GetMaximumPercent(redemption.Parent)), reasonCode);
                    break;
                case RedemptionRule.ItemRewardToPointRatio:
                    ItemRewardValuePerPoint itemRatio = new ItemRewardValuePerPoint();
                    itemRatio.ConvertFrom(redemption.Value);
                    // Discount is the fraction taken off each unit and RewardValue the number of
                    // units discounted.
                    this.ApplyItemDiscount(itemRatio.Discount, loyalty.RedeemItems, reasonCode, itemRatio.RewardValue);
                    break;
            }
        }

        /// <summary>
        /// A line becomes redeemable only if it is discountable, not already held, and passes the
        /// schedule's item rules.
        /// </summary>
        private void AddRedeemItem(ITransactionItem transactionItem, LoyaltyHelperModel loyalty)
        {
            if (transactionItem.IsDiscountable && !loyalty.RedeemItems.Contains(transactionItem) && this.IsRedemptionValid(loyalty.RedemptionSchedule, transactionItem))
            {
                loyalty.RedeemItems.Add(transactionItem);
            }
        }

        /// <summary>
        /// Transaction-level redemption check: every rule must pass and the transaction type must
        /// be permitted. A Return, Invoices or Sale transaction is permitted only when the schedule
        /// holds ExcludeReturnTransaction, ExcludeSaleInvoiceTransaction or ExcludeSalesTransaction
        /// respectively, and when Transaction_IsReturn is set ExcludeReturnItem is required as
        /// well.
        /// </summary>
        private bool IsRedemptionValid(RedemptionScheduleModel redemption)
        {
            foreach (var childModel in redemption.Children)
            {
                if (!this.IsRedemptionRuleValid(childModel))
                {
                    return false;
                }
            }
            switch (this.Transaction.Transaction_TransactionType)
            {
                case TransactionType.Return:
                    if (redemption.Children.All(o => o.RedemptionRule != RedemptionRule.ExcludeReturnTransaction))
                    {
                        return false;
                    }
                    break;
                case TransactionType.Invoices:
                    if (redemption.Children.All(o => o.RedemptionRule != RedemptionRule.ExcludeSaleInvoiceTransaction))
                    {
                        return false;
                    }
                    break;
                case TransactionType.Sale:
                    if (redemption.Children.All(o => o.RedemptionRule != RedemptionRule.ExcludeSalesTransaction))
                    {
                        return false;
                    }
                    break;
            }
            if (this.Transaction.Transaction_IsReturn)
            {
                if (redemption.Children.All(o => o.RedemptionRule != RedemptionRule.ExcludeReturnItem))
                {
                    return false;
                }
            }
            return true;
        }

        private bool IsRedemptionValid(RedemptionScheduleModel redemption, ITransactionItem transactionItem)
        {
            foreach (var childModel in redemption.Children)
            {
                if (!this.IsRedemptionRuleValid(childModel, transactionItem))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ValidCustomerGroup admits only members and ExcludeCustomerGroup rejects them; an
        /// unparsable id counts as no membership.
        /// </summary>
        private bool IsRedemptionRuleValid(RedemptionScheduleEntryModel rule)
        {
            switch (rule.RedemptionRule)
            {
                case RedemptionRule.ValidCustomerGroup:
                    Guid? id = DataParser.ToGuid(rule.Value);
                    return this.IsCustomerGroupValid(id ?? Guid.Empty);
                case RedemptionRule.ExcludeCustomerGroup:
                    Guid? excludeId = DataParser.ToGuid(rule.Value);
                    return !this.IsCustomerGroupValid(excludeId ?? Guid.Empty);
            }
            return true;
        }

        /// <summary>
        /// ValidIncentiveGroup admits only lines in the group and ExcludeIncentiveGroup rejects
        /// them.
        /// </summary>
        private bool IsRedemptionRuleValid(RedemptionScheduleEntryModel rule, ITransactionItem transactionItem)
        {
            switch (rule.RedemptionRule)
            {
                case RedemptionRule.ValidIncentiveGroup:
                    Guid? id = DataParser.ToGuid(rule.Value);
                    return this.IsIncentiveGroupValid(id ?? Guid.Empty, transactionItem);
                case RedemptionRule.ExcludeIncentiveGroup:
                    Guid? excludeId = DataParser.ToGuid(rule.Value);
                    return !this.IsIncentiveGroupValid(excludeId ?? Guid.Empty, transactionItem);
            }
            return true;
        }

        private RedemptionScheduleEntryModel GetSingleRedemptionRule(RedemptionScheduleModel redemption, RedemptionRule rule)
        {
            return (redemption.Children).FirstOrDefault(o => o.RedemptionRule == rule);
        }

        /// <summary>
        /// Largest cash discount allowed: the maximum percentage of the total under VAT, otherwise
        /// of the subtotal, while a negative percentage lifts the cap. Example: 0.2 of 80 gives 16.
        /// </summary>
        private decimal GetMaximumCash(RedemptionScheduleModel redemptionSchedule)
        {
            double percent = this.GetMaximumPercent(redemptionSchedule);
            if (percent < 0)
            {
                return decimal.MaxValue;
            }
            return (decimal)percent * (this.Configuration.TaxSystem == TaxSystem.VAT ? this.Transaction.Transaction_Total : this.Transaction.Transaction_SubTotal);
        }

        /// <summary>
        /// Maximum discount as a fraction. An ItemMaxDiscount rule sets it, 1 if unparsable;
        /// without the rule, PointToImmediateDiscount and PointToNextVisitFreeCoupon get 0 and
        /// other types 1.
        /// </summary>
        private double GetMaximumPercent(RedemptionScheduleModel redemptionSchedule)
        {
            RedemptionScheduleEntryModel maximumRule = this.GetSingleRedemptionRule(redemptionSchedule, RedemptionRule.ItemMaxDiscount);
            if (maximumRule != null)
            {
                double? percent = DataParser.ToDouble(maximumRule.Value, false);
                return percent ?? 1;
            }
            if (redemptionSchedule.RedemptionType == RedemptionType.PointToImmediateDiscount || redemptionSchedule.RedemptionType == RedemptionType.PointToNextVisitFreeCoupon)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Issues a single-use, transaction-scoped coupon for the reward and adds it to the
        /// transaction; its number is "CP" followed by ten random digits.
        /// </summary>
        private void ApplyCoupon(RedemptionScheduleEntryModel redemption, LoyaltyHelperModel loyalty)
        {
            CouponModel couponDetail = new CouponModel
            {
                CouponNumber = $"CP{Utils.RandomString(10, "0123456789")}",
                AccountNumber = this.Transaction.Customer.AccountNumber,
                TransactionNumber = this.Transaction.Transaction_Number,
                MultiUse = false,
                IssuedAtStoreID = this.Transaction.Configuration.StoreID,
                IssuedOn = DateTime.Now,
                ApplicationScope = CouponApplicationScope.Transaction
            };
            RedemptionScheduleEntryModel redeemTime = this.GetSingleRedemptionRule(loyalty.RedemptionSchedule, RedemptionRule.CouponUseTimeLimit);
            if (redeemTime != null)
            {
                CouponTimeLimit timeLimit = new CouponTimeLimit();
                timeLimit.ConvertFrom(redeemTime.Value);
                // Validity starts DaysBefore days after today and lasts DaysAfter days from that
                // start; without a time limit rule both dates stay unset.
                couponDetail.ValidFrom = DateTime.Now.Date.AddDays(timeLimit.DaysBefore);
                couponDetail.ValidThrough = couponDetail.ValidFrom.Value.AddDays(timeLimit.DaysAfter);
            }
            switch (loyalty.RedemptionSchedule.RedemptionType)
            {
                case RedemptionType.PointToImmediateDiscount:
                    couponDetail.ApplicationMethod = CouponApplicationMethod.Manual;
                    couponDetail.DiscountType = CouponDiscountType.Amount;
                    break;
                case RedemptionType.PointToImmediateFreeCoupon:
                    couponDetail.ApplicationMethod = CouponApplicationMethod.Manual;
                    couponDetail.DiscountType = CouponDiscountType.Percentage;
                    break;
                case RedemptionType.PointToNextVisitFreeCoupon:
                    couponDetail.ApplicationMethod = CouponApplicationMethod.Barcode;
                    couponDetail.DiscountType = CouponDiscountType.Amount;
                    break;
            }
            // The reward rule overrides the discount type chosen from the redemption type; item
            // rewards leave CouponValue unset.
            switch (redemption.RedemptionRule)
            {
                case RedemptionRule.CashRewardToPithRatio:
                    CashRewardValuePerPoint cashRatio = new CashRewardValuePerPoint();
                    cashRatio.ConvertFrom(redemption.Value);
                    couponDetail.DiscountType = CouponDiscountType.Amount;
                    couponDetail.CouponValue = cashRatio.RewardValue;
                    break;
                case RedemptionRule.PercentageRewardToPointRatio:
                    PercentRewardValuePerPoint percentRatio = new PercentRewardValuePerPoint();
                    percentRatio.ConvertFrom(redemption.Value);
                    couponDetail.DiscountType = CouponDiscountType.Percentage;
                    // Stored as a whole percentage: a 0.15 reward under a 0.5 cap becomes 15.
                    couponDetail.CouponValue = Math.Min(percentRatio.RewardValue, (decimal)this.GetMaximumPercent(redemption.Parent)) * 100;
                    break;
            }
            // One coupon per program id, replacing any earlier one; ApplyRedemption uses this map
            // to mark the program as redeeming and ClearCoupon to find its line.
            this.currentCoupons[loyalty.LoyaltyID] = couponDetail;
            this.Transaction.Coupon_AddCouponItem(couponDetail);
        }

        /// <summary>
        /// Discounts each line from its Price, not its current EffectivePrice. Example: price 20
        /// with 0.1 gives 18, applied only if below the current effective price.
        /// </summary>
        private void ApplyPecentDiscount(IEnumerable<ITransactionItem> items, decimal value, IReasonCode reasonCode)
        {
            foreach (ITransactionItem item in items)
            {
                decimal newPrice = item.Price * (decimal.One - value);
                this.ApplyDiscount(item, newPrice, reasonCode);
            }
        }

        /// <summary>
        /// Spreads a cash amount over the lines by scaling every effective price by (sum - value) /
        /// sum. Example: 30 × 1 and 10 × 2 sum to 50, and a value of 10 gives ratio 0.8 and prices
        /// 24 and 8, totalling 40. A zero sum throws DivideByZeroException.
        /// </summary>
        private void ApplyCashDiscount(IEnumerable<ITransactionItem> items, decimal value, IReasonCode reasonCode)
        {
            decimal sum = items.Sum(o => o.EffectivePrice * (decimal)o.Quantity);
            decimal ratio = (sum - value) / sum;
            foreach (ITransactionItem item in items)
            {
                decimal newPrice = item.EffectivePrice * ratio;
                this.ApplyDiscount(item, newPrice, reasonCode);
            }
        }

        /// <summary>
        /// Offset lines added for redemptions, removed again by ClearDiscount.
        /// </summary>
        private List<ITransactionItem> offsetItems = new List<ITransactionItem>();

        /// <summary>
        /// Adds one line priced at minus the reward value for the item named by the schedule's
        /// BillingOffsetDiscountItem rule, creating the item from its charge when the lookup code
        /// finds none. Without the rule or an item no discount is applied.
        /// </summary>
        private void ApplyOffsetDiscount(RedemptionScheduleModel redemptionSchedule, List<ITransactionItem> redeemItems, decimal rewardValue, IReasonCode reasonCode)
        {
            var billSequence = redemptionSchedule.Children.FirstOrDefault(o => o.RedemptionRule == RedemptionRule.BillingOffsetDiscountItem);
            if (billSequence == null)
            {
                return;
            }
            ItemCharge offsetItem = new ItemCharge();
            offsetItem.ConvertFrom(billSequence.Value);
            IItem item = this.Transaction.Item_GetByILC(offsetItem.ItemLookupCode);
            if (item == null)
            {
                ICharge charge = offsetItem.GetChargeItem();
                if (charge != null)
                {
                    item = this.Transaction.Item_CreateFromCharge(charge, 1, 0);
                }
            }
            if (item == null)
            {
                return;
            }
            ITransactionItem transactionItem = this.Transaction.TransactionItem_Add(item, 1, -rewardValue, PriceSource.Loyalty, false, true);
            if (reasonCode != null)
            {
                transactionItem.DiscountReasonCode = reasonCode;
            }
            this.offsetItems.Add(transactionItem);
        }

        /// <summary>
        /// Discounts up to quantity units across the lines, splitting a line that holds more units
        /// than remain. Example: 2 units at 0.5 off a 5-unit line split it into 3 and 2 and
        /// discount the 2-unit part. A split that does not yield two parts skips the line; the loop
        /// walks a copy of the item list.
        /// </summary>
        private void ApplyItemDiscount(decimal value, IEnumerable<ITransactionItem> items, IReasonCode reasonCode, double quantity)
        {
            foreach (ITransactionItem item in items.ToList())
            {
                double itemQuantity = this.Transaction.Transaction_IsRecbraneNiader && this.Transaction.OrderSaveType == OrderSaveType.Pickup ? item.PickUpQuantity : item.Quantity;
                ITransactionItem target = item;
                if (quantity < itemQuantity)
                {
                    List<ITransactionItem> splittedItems = this.Transaction.TransactionItem_SplitQuantity(item, new List<double> { itemQuantity - quantity, quantity });
                    if (splittedItems.Count <= 1)
                    {
                        continue;
                    }
                    target = splittedItems[1];
                }
                // The discounted price is derived from the target part's Price.
                decimal newPrice = target.Price * (decimal.One - value);
                if (this.ApplyDiscount(target, newPrice, reasonCode))
                {
                    // Subtracts the original line's quantity, so after a split the remaining count
                    // falls to zero or below and the loop stops.
                    quantity -= itemQuantity;
                }
                if (quantity <= 0)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Applies a price only if it lowers the effective price, backing up the line first and
        /// setting the price source to Manual; returns whether a change was made.
        /// </summary>
        private bool ApplyDiscount(ITransactionItem item, decimal newPrice, IReasonCode reasonCode)
        {
            if (newPrice < item.EffectivePrice)
            {
                this.BackupTransactionItem(item);
                item.ChangeItemEffectivePrice(newPrice);
                item.PriceSource = PriceSource.Manual;
                if (reasonCode != null)
                {
                    item.DiscountReasonCode = reasonCode;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Undoes redemption: restores every backed-up line, clears the redeeming flags and removes
        /// offset lines from the transaction.
        /// </summary>
        private void ClearDiscount()
        {
            foreach (BackupTransactionItem item in this.backupItems.Values)
            {
                item.Restore();
            }
            this.backupItems.Clear();
            foreach (LoyaltyHelperModel loyalty in this.Loyalties.Values)
            {
                loyalty.IsRedeeming = false;
            }
            if (this.offsetItems.Count > 0)
            {
                this.TransactionViewModel.IsBusy = false;
                this.Transaction.TransactionItems_RemoveRedemptions(this.offsetItems);
                this.TransactionViewModel.IsBusy = true;
                this.offsetItems.Clear();
            }
        }

        #region coupon
        /// <summary>
        /// One backup per transaction line, holding its state from before the first loyalty
        /// discount.
        /// </summary>
        private Dictionary<ITransactionItem, BackupTransactionItem> backupItems = new Dictionary<ITransactionItem, BackupTransactionItem>();

        private Dictionary<Guid, CouponModel> currentCoupons = new Dictionary<Guid, CouponModel>();

        public List<ICoupon> GetCurrentCoupons()
        {
            return this.currentCoupons.Values.ToList<ICoupon>();
        }

        /// <summary>
        /// With cancelled set, removes every transaction line whose lookup code equals an issued
        /// coupon number and forgets all coupons. Otherwise keeps only coupons whose number appears
        /// in the description of a LoyaltyReward line, forgetting all of them when no such line
        /// exists.
        /// </summary>
        private void ClearCoupon(bool cancelled)
        {
            if (cancelled && (this.currentCoupons.Count > 0))
            {
                // A copy is iterated because removing redemption lines changes the collection.
                var collections = this.Transaction.TransactionItemCollection.ToList();
                foreach (ITransactionItem item in collections)
                {
                    if (this.currentCoupons.Values.Any(o => o.CouponNumber == item.ItemLookupCode))
                    {
                        this.TransactionViewModel.IsBusy = false;
                        this.Transaction.TransactionItem_RemoveRedemption(item);
                        this.TransactionViewModel.IsBusy = true;
                    }
                }
                this.currentCoupons.Clear();
            }
            if (this.currentCoupons.Count == 0)
            {
                return;
            }
            IEnumerable<ITransactionItem> transactionItems = this.Transaction.TransactionItemCollection.Where(o => o.Item.ItemType == ItemType.LoyaltyReward);
            if (!transactionItems.Any())
            {
                this.currentCoupons.Clear();
                return;
            }
            foreach (var pair in this.currentCoupons.ToList())
            {
                // Descriptions are searched for the coupon number as a substring.
                if (!transactionItems.Any(o => o.Description.Contains(pair.Value.CouponNumber)))
                {
                    this.currentCoupons.Remove(pair.Key);
                }
            }
        }

        /// <summary>
        /// Prunes coupons that lost their reward line, inserts the rest with the final transaction
        /// number, then clears the coupon state and its lines.
        /// </summary>
        private void SaveCoupon()
        {
            this.ClearCoupon(false);
            foreach (var item in this.currentCoupons.ToList())
            {
                item.Value.TransactionNumber = this.Transaction.Transaction_Number;
                ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).InsertModel(item.Value);
            }
            this.ClearCoupon(true);
        }
        #endregion
        #endregion

        #region report
        #region view
        /// <summary>
        /// Rebuilds report rows for every batch in the data model: one row per program and account
        /// with its running points, the points still needed for the next reward and whether a
        /// reward is affordable. Changed rows are updated, new ones inserted, and rows matched by
        /// no batch are deleted.
        /// </summary>
        public void UpdateReports()
        {
            List<LoyaltyReportModel> oldReports = (((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetItems<LoyaltyReportModel>()).ToList();
            IEnumerable<LoyaltyBatchModel> batches = (((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetItems<LoyaltyBatchModel>());
            Dictionary<Guid, Dictionary<string, LoyaltyReportModel>> dictionary = new Dictionary<Guid, Dictionary<string, LoyaltyReportModel>>();
            foreach (LoyaltyReportModel report in oldReports)
            {
                if (!dictionary.ContainsKey(report.LoyaltyProgramID))
                {
                    dictionary[report.LoyaltyProgramID] = new Dictionary<string, LoyaltyReportModel>();
                }
                // Indexes existing rows by program and then by account number.
                dictionary[report.LoyaltyProgramID][report.AccountNumber] = report;
            }
            var totalPoints = (((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetItems<PointsTotalModel>());
            foreach (LoyaltyBatchModel batch in batches)
            {
                LoyaltyReportModel report = null;
                if (dictionary.ContainsKey(batch.LoyaltyProgramID) && dictionary[batch.LoyaltyProgramID].ContainsKey(batch.AccountNumber))
                {
                    report = dictionary[batch.LoyaltyProgramID][batch.AccountNumber];
                }
                if (report == null)
                {
                    report = ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetNewItemAndInsert<LoyaltyReportModel>();
                    report.AccountNumber = batch.AccountNumber;
                    report.LoyaltyProgramID = batch.LoyaltyProgramID;
                }
                // Points come from the running total matched case-insensitively on account number,
                // 0 when none exists.
                report.Points = ((totalPoints.FirstOrDefault(o => o.LoyaltyProgramID == batch.LoyaltyProgramID && string.Compare(o.AccountNumber, batch.AccountNumber, true) == 0))?.PointsRunning ?? 0);
                // Remain is the gap to the nearest reward at or above the balance, and Eligible
                // tells whether any reward is affordable now.
                report.Remain = Instance.GetNearestRedemptionPoint(report.Points, batch);
                double different = 0;
                RedemptionScheduleEntryModel rule = Instance.GetSufficientRedemption(batch, report.Points, out different);
                report.Eligible = rule != null;
                if (oldReports.Contains(report))
                {
                    if (report.HasChanged)
                    {
                        ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).UpdateModel<LoyaltyReportModel>(report);
                    }
                    // Removing a matched row leaves only unmatched rows for deletion below.
                    oldReports.Remove(report);
                }
            }
            foreach (LoyaltyReportModel report in oldReports)
            {
                ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).DeleteModel<LoyaltyReportModel>(report);
            }
        }

        /// <summary>
        /// Same rebuild limited to one account, using that account's batches and totals; its rows
        /// without a batch are deleted.
        /// </summary>
        public void UpdateReports(string accountNumber)
        {
            List<LoyaltyReportModel> oldReports = (((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetItems<LoyaltyReportModel>(o => string.Compare(o.AccountNumber, accountNumber, true) == 0)).ToList();
            IEnumerable<LoyaltyBatchModel> batches = Instance.LoyaltyTransactionModel.GetBatchByCustomer(accountNumber);
            Dictionary<Guid, LoyaltyReportModel> dictionary = new Dictionary<Guid, LoyaltyReportModel>();
            foreach (LoyaltyReportModel report in oldReports)
            {
                // Rows are keyed by program only, since all of them belong to the given account.
                dictionary[report.LoyaltyProgramID] = report;
            }
            var totalPoints = Instance.GetTotalPoints(accountNumber);
            foreach (LoyaltyBatchModel batch in batches)
            {
                LoyaltyReportModel report = null;
                if (dictionary.ContainsKey(batch.LoyaltyProgramID))
                {
                    report = dictionary[batch.LoyaltyProgramID];
                }
                if (report == null)
                {
                    report = ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetNewItemAndInsert<LoyaltyReportModel>();
                    report.AccountNumber = batch.AccountNumber;
                    report.LoyaltyProgramID = batch.LoyaltyProgramID;
                }
                report.Points = ((totalPoints.FirstOrDefault(o => o.LoyaltyProgramID == batch.LoyaltyProgramID))?.PointsRunning ?? 0);
                report.Remain = Instance.GetNearestRedemptionPoint(report.Points, batch);
                double different = 0;
                RedemptionScheduleEntryModel rule = Instance.GetSufficientRedemption(batch, report.Points, out different);
                report.Eligible = rule != null;
                if (oldReports.Contains(report))
                {
                    if (report.HasChanged)
                    {
                        ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).UpdateModel<LoyaltyReportModel>(report);
                    }
                    oldReports.Remove(report);
                }
            }
            foreach (LoyaltyReportModel report in oldReports)
            {
                ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).DeleteModel<LoyaltyReportModel>(report);
            }
        }
        #endregion
        #endregion

        #region RedemptionGroup
        /// <summary>
        /// Finds programs whose redemption schedule has a ValidIncentiveGroup entry naming one of
        /// the given groups, compared as exact Guid.ToString() text.
        /// </summary>
        private IEnumerable<LoyaltyHelperModel> GetLoyaltyByRedemption(IEnumerable<IncentiveGroupModel> incentives)
        {
            IEnumerable<string> incentivesID = incentives.Select(o => o.ID.ToString());
            IEnumerable<Guid> groupsID = ((CustomExtension.Framework.Data.TransactionModelBase)this.LoyaltyTransactionModel).GetItems<RedemptionScheduleEntryModel>(o => (o.RedemptionRule == RedemptionRule.ValidIncentiveGroup) && incentivesID.Contains(o.Value) && this.Loyalties.Values.Any(l => l.RedemptionID == o.RedemptionScheduleID)).Select(o => o.RedemptionScheduleID).Distinct();
            if (!groupsID.Any())
            {
                return new List<LoyaltyHelperModel>();
            }
            return this.Loyalties.Values.Where(o => groupsID.Contains(o.RedemptionID));
        }

        /// <summary>
        /// Programs whose redemption schedule has neither ValidIncentiveGroup nor
        /// RedeemOnCollectionItems rules accept redeem items from any line; RedeemOnCollectionItems
        /// programs are fed by the collection pass of AddItem instead.
        /// </summary>
        private IEnumerable<LoyaltyHelperModel> GetNoIncentiveLoyaltyByRedemption()
        {
            return this.Loyalties.Values.Where(o => (o.RedemptionSchedule != null) && (!(o.RedemptionSchedule.Children.Any(c => (c.RedemptionRule == RedemptionRule.ValidIncentiveGroup) || (c.RedemptionRule == RedemptionRule.RedeemOnCollectionItems)))));
        }
        #endregion
    }
}
