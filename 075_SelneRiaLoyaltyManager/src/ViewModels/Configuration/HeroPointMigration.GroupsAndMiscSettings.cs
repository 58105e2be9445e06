/*
 * Turns entries from an imported legacy loyalty data set into incentive-group entries,
 * customer-group entries and collection-schedule rules in the loyalty transaction model. Each
 * group entity is matched against departments, categories, items or customers already held in
 * LoyaltyTransactionModel. A failed match returns false and inserts nothing. Misc settings are
 * mapped by key to a PointCollectionRule and copied, with their raw value, into every collection
 * schedule of the loyalty program. New rows come from GetNewItemAndInsert and are linked to their
 * parent both by ID and by AddChild.
 */
using System.Linq;
using SelneRia.Loyalty.Common.PosModels;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using SelneRia.CustomExtension.Framework.Helpers;
using SelneRia.Loyalty.BusinessLogic.Models;

namespace SelneRia.Loyalty.Manager.ViewModels.Configuration
{
    public partial class HeroPointMigration
    {
        #region Parsing Methods

        /// <summary>
        /// Picks the entry kind from the shape of entity. "{Department\Category}" gives a
        /// department-and-category entry, "{Department}" gives a department-only entry, and any
        /// other text is treated as an item lookup code. The two-part pattern must be tested first
        /// because the single-brace pattern also matches it: for "{Grocery\Dairy}" the single-brace
        /// pattern's group 1 would be "Grocery\Dairy", which names no department.
        /// </summary>
        private bool ParseIncentiveGroup(IncentiveGroupModel model, string entity)
        {
            Regex groupExpression = new Regex("{(.+?)}");
            Regex entryExpression = new Regex(@"{(.+?)\\(.+?)}");

            if (entryExpression.IsMatch(entity))
            {
                var match = entryExpression.Match(entity);
                var department = LoyaltyTransactionModel.GetItems<DepartmentModel>().FirstOrDefault(o => o.Name == match.Groups[1].Value);

                if (department == null)
                {
                    return false;
                }

                // The category search is limited to the matched department, so a category with the
                // same name under another department is not picked.
                var category = LoyaltyTransactionModel.GetItems<CategoryModel>().FirstOrDefault(o => o.DepartmentID == department.ID && o.Name == match.Groups[2].Value);

                if (category == null)
                {
                    return false;
                }

                // The entry is created only after every lookup has succeeded, so a false return
                // leaves no half-built row in the model.
                IncentiveGroupEntryModel entry = LoyaltyTransactionModel.GetNewItemAndInsert<IncentiveGroupEntryModel>();
                entry.DepartmentCode = department.Code;
                entry.CategoryCode = category.Code;
                entry.IncentiveGroupID = model.ID;

                model.AddChild(entry);
            }
            else if (groupExpression.IsMatch(entity))
            {
                var match = groupExpression.Match(entity);
                var department = LoyaltyTransactionModel.GetItems<DepartmentModel>().FirstOrDefault(o => o.Name == match.Groups[1].Value);

                if (department == null)
                {
                    return false;
                }

                IncentiveGroupEntryModel entry = LoyaltyTransactionModel.GetNewItemAndInsert<IncentiveGroupEntryModel>();
                entry.DepartmentCode = department.Code;
                entry.IncentiveGroupID = model.ID;

                model.AddChild(entry);
            }
            else
            {
                var items = LoyaltyTransactionModel.GetItems<ItemModel>();
                // The match on ItemLookupCode is exact and case-sensitive. The stored value is the
                // entity string itself, not a reference to the item.
                var item = items.FirstOrDefault(o => o.ItemLookupCode == entity);

                if (item == null)
                {
                    return false;
                }

                IncentiveGroupEntryModel entry = LoyaltyTransactionModel.GetNewItemAndInsert<IncentiveGroupEntryModel>();
                entry.ItemLookupCode = entity;
                entry.IncentiveGroupID = model.ID;

                model.AddChild(entry);
            }

            return true;
        }

        /// <summary>
        /// Adds one customer-group entry only if a customer with exactly this account number
        /// exists. Otherwise it returns false and the group is left unchanged.
        /// </summary>
        private bool ParseCustomer(CustomerGroupModel model, string accountNumber)
        {
            var customer = LoyaltyTransactionModel.GetItems<CustomerModel>().FirstOrDefault(o => o.AccountNumber == accountNumber);

            if (customer == null)
            {
                return false;
            }

            CustomerGroupEntryModel entry = LoyaltyTransactionModel.GetNewItemAndInsert<CustomerGroupEntryModel>();
            entry.AccountNumber = accountNumber;
            entry.CustomerGroupID = model.ID;

            model.AddChild(entry);

            return true;
        }

        /// <summary>
        /// tblMiscSettings is read as dynamic rows. A row that lacks either a Setting or a Value
        /// property is skipped rather than raising an error.
        /// </summary>
        private void ParseMiscSettings(LoyaltyHelperModel loyaltyProgram, dynamic tblMiscSettings)
        {
            foreach (var setting in tblMiscSettings)
            {
                if (XmlToExpandoHelper.HasProperty(setting, "Setting") && XmlToExpandoHelper.HasProperty(setting, "Value"))
                {
                    string key = (string)setting.Setting;
                    string value = (string)setting.Value;

                    // "False", "0", "0.00" and the empty string count as switched off, so no rule
                    // is created for them. Any other text, such as "True" or "250", is stored
                    // verbatim as the rule value.
                    if (value != "False" && value != "0" && value != "0.00" && value != "")
                    {
                        var pointCollectionRule = GetPointCollectionRuleFromMisc(key);

                        // Keys that GetPointCollectionRuleFromMisc does not recognise map to None
                        // and are ignored.
                        if (pointCollectionRule != PointCollectionRule.None)
                        {
                            // One entry is inserted per collection schedule, so with three
                            // collection IDs a single setting produces three entries with the same
                            // rule and value. If there are no collection IDs, nothing is inserted.
                            foreach (var collectionID in loyaltyProgram.CollectionIDs)
                            {
                                CollectionScheduleEntryModel collectionScheduleEntry = LoyaltyTransactionModel.GetNewItemAndInsert<CollectionScheduleEntryModel>();
                                collectionScheduleEntry.CollectionRule = pointCollectionRule;
                                collectionScheduleEntry.CollectionScheduleID = collectionID;
                                collectionScheduleEntry.Value = value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches the legacy setting name exactly and case-sensitively. Any name not listed
        /// returns None, which the caller treats as "no rule".
        /// </summary>
        private PointCollectionRule GetPointCollectionRuleFromMisc(string miscSetting)
        {
            switch (miscSetting)
            {
                case "ExcludeBackOrdersFlag":
                    return PointCollectionRule.ExcludeBackOrders;
                case "ExcludeDiscountedFlag":
                    return PointCollectionRule.ExcludeDiscounted;
                case "ExcludeLayawaysFlag":
                    return PointCollectionRule.ExcludeLayaways;
                case "ExcludeNoninventoryFlag":
                    return PointCollectionRule.ExcludeNoninventory;
                case "ExcludeNotPricedFlag":
                    return PointCollectionRule.ExcludeNotPriced;
                case "ExcludeVouchersFlag":
                    return PointCollectionRule.ExcludeVouchers;
                case "ExcludeCustomersEmployeesFlag":
                    return PointCollectionRule.ExcludeCustomersEmployees;
                case "ExcludeCustomersWithDiscountsFlag":
                    return PointCollectionRule.ExcludeCustomersWithDiscounts;
                case "ExcludeCustomersWithPriceLevelsFlag":
                    return PointCollectionRule.ExcludeCustomersWithPriceLevels;
                case "WelcomeBonusPointsValue":
                    return PointCollectionRule.WelcomeBonusPoints;
                case "MinimumPurchaseAmountValue":
                    return PointCollectionRule.MinimumPurchaseAmount;
                case "PointsRounding":
                    return PointCollectionRule.PointsRounding;
                case "ExcludeRedemptionFlag":
                    return PointCollectionRule.ExcludeRedemption;
                default:
                    return PointCollectionRule.None;
            }
        }

        #endregion
    }
}
