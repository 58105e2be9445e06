/*
 * Converts the exception lists of one dynamic point-collection record into loyalty models.
 * Excluded incentive entities go into a new incentive group and excluded account numbers into a
 * new customer group. When at least one group ends up with children, a complex collection schedule
 * is created and linked to the loyalty program through a schedule-rule entry. The schedule also
 * gets one "except" entry for each group that has children, pointing to that group's ID. Every
 * model comes from LoyaltyTransactionModel.GetNewItemAndInsert, so the groups are inserted before
 * the code knows whether they will get any children.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.CustomExtension.Framework.Helpers;
using SelneRia.Loyalty.BusinessLogic.Models;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.Loyalty.Resources;
using System.Collections.Generic;

namespace SelneRia.Loyalty.Manager.ViewModels.Configuration
{
    public partial class HeroPointMigration
    {
        private void ParseExceptList(LoyaltyHelperModel loyaltyProgram, dynamic pointCollection)
        {
            #region Check If it has Exception

            // If the property is missing or its value is not an IList<dynamic>, the list stays
            // null, and the checks below treat that the same as an empty list.
            IList<dynamic> exceptionGroup = null;
            if (XmlToExpandoHelper.HasProperty(pointCollection, "tblExceptionList"))
            {
                exceptionGroup = pointCollection.tblExceptionList as IList<dynamic>;
            }

            IList<dynamic> customerException = null;
            if (XmlToExpandoHelper.HasProperty(pointCollection, "tblCustomerException"))
            {
                customerException = pointCollection.tblCustomerException as IList<dynamic>;
            }

            // Both lists must be null or empty to return here; a single non-empty list is enough
            // to go on.
            if (exceptionGroup == null || exceptionGroup.Count == 0)
            {
                if (customerException == null || customerException.Count == 0)
                {
                    return;
                }
            }
            #endregion

            #region Parse

            IncentiveGroupModel exceptionIncentiveGroup = null;
            if (exceptionGroup != null && exceptionGroup.Count > 0)
            {
                exceptionIncentiveGroup = LoyaltyTransactionModel.GetNewItemAndInsert<IncentiveGroupModel>();
                exceptionIncentiveGroup.Name = "Exception Incentive Groups.";

                foreach (var item in exceptionGroup)
                {
                    // Items without an Entity property are skipped, so a non-empty list can still
                    // leave the group without children.
                    if (XmlToExpandoHelper.HasProperty(item, "Entity"))
                    {
                        ParseIncentiveGroup(exceptionIncentiveGroup, item.Entity);
                    }
                }
            }

            CustomerGroupModel exceptionCustomerGroup = null;
            if (customerException != null && customerException.Count > 0)
            {
                exceptionCustomerGroup = LoyaltyTransactionModel.GetNewItemAndInsert<CustomerGroupModel>();
                exceptionCustomerGroup.Name = "Exception Customer Groups.";

                foreach (var item in customerException)
                {
                    if (XmlToExpandoHelper.HasProperty(item, "AccountNumber"))
                    {
                        ParseCustomer(exceptionCustomerGroup, item.AccountNumber);
                    }
                }
            }

            // This check looks at the children the groups actually received, not at the raw list
            // sizes. If no item had Entity or AccountNumber, nothing more is created, but the
            // empty groups are already inserted.
            if (exceptionIncentiveGroup == null || exceptionIncentiveGroup.Children.Count == 0)
            {
                if (exceptionCustomerGroup == null || exceptionCustomerGroup.Children.Count == 0)
                {
                    return;
                }
            }

            #endregion

            #region Add Exception Model

            var collectionSchedule = LoyaltyTransactionModel.GetNewItemAndInsert<CollectionScheduleModel>();
            collectionSchedule.Name = "Exception Collection Schedule.";
            collectionSchedule.CollectionType = PointCollectionType.Complex;

            var loyalty = LoyaltyTransactionModel.GetNewItemAndInsert<LoyaltyEntryModel>();
            loyalty.LoyaltyRule = LoyaltyRule.Schedule;
            // The schedule is referenced by its ID converted to a string, not by object.
            loyalty.Value = collectionSchedule.ID.ToString();
            loyalty.LoyaltyID = loyaltyProgram.LoyaltyID;
            loyaltyProgram.Loyalty.AddChild(loyalty);

            // For example, if the incentive group has children and the customer group has none,
            // the schedule gets only this one entry.
            if (exceptionIncentiveGroup != null && exceptionIncentiveGroup.Children.Count > 0)
            {
                var exceptIncentiveGroup = LoyaltyTransactionModel.GetNewItemAndInsert<CollectionScheduleEntryModel>();
                exceptIncentiveGroup.CollectionRule = PointCollectionRule.ExceptIncentiveGroup;
                exceptIncentiveGroup.Value = exceptionIncentiveGroup.ID.ToString();
                // The entry is tied to the schedule only through CollectionScheduleID; nothing
                // adds it as a child.
                exceptIncentiveGroup.CollectionScheduleID = collectionSchedule.ID;
            }

            if (exceptionCustomerGroup != null && exceptionCustomerGroup.Children.Count > 0)
            {
                var exceptCustomerGroup = LoyaltyTransactionModel.GetNewItemAndInsert<CollectionScheduleEntryModel>();
                exceptCustomerGroup.CollectionRule = PointCollectionRule.ExceptCustomerGroup;
                exceptCustomerGroup.Value = exceptionCustomerGroup.ID.ToString();
                exceptCustomerGroup.CollectionScheduleID = collectionSchedule.ID;
            }

            #endregion
        }
    }
}
