/*
 * Holds loyalty programs from RHL_Loyalty and decides which programs apply to a customer account.
 * GetValidLoyaltyForCustomer takes each program's CollectionSchedule entry and parses its value as
 * a collection schedule ID. It then tests that schedule's include or exclude customer-group rule
 * against the group memberships that LoyaltyTransactionModel supplies. GetChildren returns the
 * entries from the entry factory whose LoyaltyID matches the program ID. A new program gets a
 * fresh Guid once the base insert succeeds.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneRia.Loyalty.Common.Factories
{
    public class LoyaltyFactory : LoyaltyFactoryBase<Models.LoyaltyModel>
    {
        public IEnumerable<Models.LoyaltyEntryModel> GetChildren(Guid groupId)
        {
            return ModelHelper.GetFactory<LoyaltyEntryModel>().Models.Where(o => o.LoyaltyID == groupId);
        }

        /// <summary>
        /// A program with no CollectionSchedule entry, or whose value does not parse as a Guid, is
        /// left out. Only the first include rule and the first exclude rule of a schedule count,
        /// and account numbers are compared without regard to case. For example, a schedule that
        /// includes group G keeps the program for "abc" when G lists "ABC".
        /// </summary>
        public IEnumerable<LoyaltyModel> GetValidLoyaltyForCustomer(String accountNumber)
        {
            List<LoyaltyModel> result = new List<LoyaltyModel>();
            foreach (LoyaltyModel loyalty in this.Models)
            {
                //Get the collection schedule of the program, if none then it is not valid
                var collectionEntry = loyalty.Children.FirstOrDefault(o => o.LoyaltyRule == LoyaltyRule.CollectionSchedule);
                if (collectionEntry != null)
                {
                    Guid? collectionID = DataParser.ToGuid(collectionEntry.Value);
                    if (collectionID.HasValue)
                    {
                        //check include rule
                        var include = LoyaltyTransactionModel.GetItems<CollectionScheduleEntryModel>().FirstOrDefault(o => o.CollectionScheduleID == collectionID && o.CollectionRule == PointCollectionRule.IncludeCustomerGroup);

                        // When an include rule exists, the program is kept only if the account is
                        // in that group, and no exclude rule is checked.
                        if (include != null)
                        {
                            Guid? customerGroupID = DataParser.ToGuid(include.Value);
                            // An include value that does not parse as a Guid leaves the program
                            // out.
                            if (customerGroupID.HasValue && LoyaltyTransactionModel.GetItems<CustomerGroupEntryModel>().Any(o => string.Compare(o.AccountNumber, accountNumber, true) == 0 && o.CustomerGroupID == customerGroupID.Value))
                            {
                                result.Add(loyalty);
                            }
                        }
                        else
                        {
                            //check if its in exclude
                            var exclude = LoyaltyTransactionModel.GetItems<CollectionScheduleEntryModel>().FirstOrDefault(o => o.CollectionScheduleID == collectionID && o.CollectionRule == PointCollectionRule.ExcludeCustomerGroup);
                            if (exclude != null)
                            {
                                Guid? customerGroupID = DataParser.ToGuid(exclude.Value);
                                // A program is dropped only when the exclude value parses and the
                                // account belongs to that group; otherwise it is kept.
                                if (customerGroupID.HasValue && LoyaltyTransactionModel.GetItems<CustomerGroupEntryModel>().Any(o => string.Compare(o.AccountNumber, accountNumber, true) == 0 && o.CustomerGroupID == customerGroupID.Value))
                                {
                                    continue;
                                }
                            }
                            result.Add(loyalty);
                        }
                    }
                }
            }

            return result;
        }

        protected override String GetTableName()
        {
            return "RHL_Loyalty";
        }

        protected override Models.LoyaltyModel OnGetItemByKey(Object key)
        {
            return this.Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        protected override bool OnInsert(Models.LoyaltyModel model)
        {
            if (!base.OnInsert(model))
            {
                return false;
            }

            model.ID = Guid.NewGuid();

            return true;
        }
    }
}
