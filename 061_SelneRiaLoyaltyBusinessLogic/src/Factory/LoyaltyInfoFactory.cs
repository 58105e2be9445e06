/*
 * Builds one loyalty summary row per program for a single customer, computed from loyalty logic
 * rather than read from a table, since key lookup returns null and only OnGetAll yields rows.
 * Customer must be set before OnGetAll is called. Each of the customer's batches whose program is
 * in BusinessLogic.Instance.Loyalties becomes one row with the program name, collection types,
 * running points, nearest redemption point and eligibility.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.BusinessLogic.Models;
using SelneRia.Loyalty.Common.Models;
using POSCoreModels = SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.ObjectModel;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Resources;
using System.Linq;
using System;

namespace SelneRia.Loyalty.BusinessLogic.Factory
{
    public class LoyaltyInfoFactory : FactoryBase<LoyaltyInfoModel>
    {
        #region Properties
        private POSCoreModels.ICustomer customer;

        public POSCoreModels.ICustomer Customer
        {
            get
            {
                return customer;
            }
            set
            {
                if (customer != value)
                {
                    customer = value;
                }
            }
        }

        protected override bool IsDataFactory
        {
            get { return false; }
        }
        #endregion

        protected override string GetTableName()
        {
            return string.Empty;
        }

        protected override LoyaltyInfoModel OnGetItemByKey(object key)
        {
            return null;
        }

        protected override ObservableCollection<LoyaltyInfoModel> OnGetAll()
        {
            var result = new ObservableCollection<LoyaltyInfoModel>();
            // An unset Customer gives an empty collection, not an error.
            if (Customer == null) return result;

            var batches = BusinessLogic.Instance.LoyaltyTransactionModel.GetBatchByCustomer(Customer.AccountNumber);
            var totalPoints = BusinessLogic.Instance.GetTotalPoints(Customer.AccountNumber);
            foreach (var batch in batches)
            {
                // Batches whose program ID is not a key in Loyalties are skipped, so there can be
                // fewer rows than batches.
                if (!BusinessLogic.Instance.Loyalties.ContainsKey(batch.LoyaltyProgramID)) continue;

                var info = new LoyaltyInfoModel();
                var helper = BusinessLogic.Instance.Loyalties[batch.LoyaltyProgramID];
                info.LoyaltyName = helper.Loyalty.Name;
                info.LoyaltyID = helper.LoyaltyID;
                // Duplicate collection types are collapsed before mapping, e.g. schedules Cash,
                // Cash, Visits become "B$pts/ #pts".
                info.LoyaltyType = String.Join("/ ",helper.CollectionSchedules.Select(o => o.CollectionType).Distinct().Select(o => GetLoyaltyType(o)));
                // A program with no entry in the running totals reports 0 points.
                info.Points = totalPoints.FirstOrDefault(o=>o.LoyaltyProgramID == batch.LoyaltyProgramID)?.PointsRunning ?? 0;
                info.RemainPoint = BusinessLogic.Instance.GetNearestRedemptionPoint(info.Points, batch);
                var remainPoints = 0.0;
                // Only whether a redemption comes back null decides Eligible; the remainPoints out
                // value is not used afterwards.
                var sufficient = BusinessLogic.Instance.GetSufficientRedemption(batch, info.Points, out remainPoints);

                info.Eligible = sufficient == null ? Strings.Global_Label_No : Strings.Global_Label_Yes;
                
                result.Add(info);
            }

            return result;
        }

        /// <summary>
        /// Any type other than the three listed maps to an empty string, which still takes a slot
        /// in the joined LoyaltyType text.
        /// </summary>
        private string GetLoyaltyType(PointCollectionType type)
        {
            switch (type)
            {
                case PointCollectionType.Cash:
                    return "B$pts";
                case PointCollectionType.Items:
                    return "$pts";
                case PointCollectionType.Visits:
                    return "#pts";
                default:
                    return string.Empty;
            }
        }
    }
}
