/*
 * Converts the accelerator tables of a legacy point-collection object into loyalty model items. It
 * handles four tables in turn: spend level, recurring, promotional and customer. For each table,
 * rows missing a required property are skipped, and every remaining row becomes an
 * AcceleratorEntryModel whose Value joins the row's fields with slashes. If a table yields at
 * least one entry, one AcceleratorModel is created for it and every entry gets its ID. One
 * CollectionScheduleEntryModel per collection ID of the loyalty program then points at that
 * accelerator. Customer rows must also match an existing customer, and each matched row gets its
 * own one-member customer group.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;

using SelneRia.Loyalty.Common;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.PosModels;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.BusinessLogic.Models;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Manager.ViewModels;
using SelneRia.CustomExtension.Framework.Helpers;

namespace SelneRia.Loyalty.Manager.ViewModels.Configuration
{
    public partial class HeroPointMigration
    {
        private void ParseAccelerator(LoyaltyHelperModel loyaltyProgram, dynamic pointCollection)
        {
            // Each table is optional; an absent one adds nothing, and the later tables are still
            // processed.
            if (XmlToExpandoHelper.HasProperty(pointCollection, "tblSpendLevelAccelerators"))
            {
                // Entries are collected here because their AcceleratorID can only be set once the
                // parent accelerator exists, which happens after the loop.
                List<AcceleratorEntryModel> spendLevelAccelerators = new List<AcceleratorEntryModel>();

                List<dynamic> spendLevelAcceleratorsList = pointCollection.tblSpendLevelAccelerators;

                foreach (dynamic acceleratorSpendLevel in spendLevelAcceleratorsList)
                {
                    // Rows lacking Level or Multiplier are dropped silently, so a table whose rows
                    // all lack them creates no accelerator at all.
                    if (!XmlToExpandoHelper.HasProperty(acceleratorSpendLevel, "Level") || !XmlToExpandoHelper.HasProperty(acceleratorSpendLevel, "Multiplier"))
                    {
                        continue;
                    }

                    // The entry is obtained before its fields are set; its AcceleratorID stays
                    // unset until the loop after this one.
                    var newAcceleratorSpendLevel = LoyaltyTransactionModel.GetNewItemAndInsert<AcceleratorEntryModel>();

                    newAcceleratorSpendLevel.AcceleratorRule = AcceleratorRule.SpendLevel;                    
                
                    // Value is positional: a row with Level 100 and Multiplier 2 gives "100/2".
                    newAcceleratorSpendLevel.Value = String.Format("{0}/{1}", acceleratorSpendLevel.Level, acceleratorSpendLevel.Multiplier);

                    spendLevelAccelerators.Add(newAcceleratorSpendLevel);
                }

                // Guarding on the count keeps an empty or fully skipped table from producing an
                // accelerator with no entries.
                if (spendLevelAccelerators.Count > 0)
                {

                    var acceleratorSpendLevel = LoyaltyTransactionModel.GetNewItemAndInsert<AcceleratorModel>();

                    acceleratorSpendLevel.AcceleratorType = AcceleratorType.SpendLevel;
                    acceleratorSpendLevel.Name = "Legacy Spend Level Accelerators";
                    acceleratorSpendLevel.Description = MigratedDescription;

                    foreach (var accelerator in spendLevelAccelerators)
                    {
                        // Links every entry created above to this single accelerator, so all
                        // legacy spend-level rows share one accelerator.
                        accelerator.AcceleratorID = acceleratorSpendLevel.ID;
                    }

                    // One schedule entry is added per collection ID; with no collection IDs the
                    // accelerator is created but no schedule refers to it.
                    foreach (var collectionID in loyaltyProgram.CollectionIDs)
                    {
                        var newCollection = LoyaltyTransactionModel.GetNewItemAndInsert<CollectionScheduleEntryModel>();

                        newCollection.CollectionScheduleID = collectionID;  
                        newCollection.CollectionRule = PointCollectionRule.Accelerator;
                        // The schedule entry stores the accelerator's ID as text rather than as a
                        // typed reference.
                        newCollection.Value = acceleratorSpendLevel.ID.ToString();
                    }

                }
            }

            if (XmlToExpandoHelper.HasProperty(pointCollection, "tblRecurringAccelerator"))
            {
                List<AcceleratorEntryModel> recurringAccelerators = new List<AcceleratorEntryModel>();

                List<dynamic> recurringAcceleratorList = pointCollection.tblRecurringAccelerator;

                foreach (dynamic acceleratorRecurring in recurringAcceleratorList)
                {
                    // All four of DayOfWeek, FromTime, ThroughTime and Multiplier are required;
                    // missing any one skips the row.
                    if (!XmlToExpandoHelper.HasProperty(acceleratorRecurring, "DayOfWeek") || !XmlToExpandoHelper.HasProperty(acceleratorRecurring, "FromTime")
                        || !XmlToExpandoHelper.HasProperty(acceleratorRecurring, "ThroughTime") || !XmlToExpandoHelper.HasProperty(acceleratorRecurring, "Multiplier"))
                    {
                        continue;
                    }

                    var newRecurringAccelerator = LoyaltyTransactionModel.GetNewItemAndInsert<AcceleratorEntryModel>();

                    newRecurringAccelerator.AcceleratorRule = AcceleratorRule.Recurring;

                    // The field order day/from/through/multiplier is the format of the Value
                    // string, so code that reads it must split in the same order.
                    newRecurringAccelerator.Value = string.Format("{0}/{1}/{2}/{3}", acceleratorRecurring.DayOfWeek, acceleratorRecurring.FromTime, acceleratorRecurring.ThroughTime, 
                        acceleratorRecurring.Multiplier);

                    recurringAccelerators.Add(newRecurringAccelerator);
                }

                if (recurringAccelerators.Count > 0)
                {
                    // Same pattern as the spend-level block: one accelerator per table, created
                    // only when at least one row survived.
                    var acceleratorRecurring = LoyaltyTransactionModel.GetNewItemAndInsert<AcceleratorModel>();

                    acceleratorRecurring.AcceleratorType = AcceleratorType.Recurring;
                    acceleratorRecurring.Name = "Legacy Recurring Accelerators";
                    acceleratorRecurring.Description = MigratedDescription;

                    foreach (var accelerator in recurringAccelerators)
                    {
                        accelerator.AcceleratorID = acceleratorRecurring.ID;
                    }

                    foreach (var collectionID in loyaltyProgram.CollectionIDs)
                    {
                        var newCollection = LoyaltyTransactionModel.GetNewItemAndInsert<CollectionScheduleEntryModel>();

                        newCollection.CollectionScheduleID = collectionID;
                        newCollection.CollectionRule = PointCollectionRule.Accelerator;
                        newCollection.Value = acceleratorRecurring.ID.ToString();
                    }

                }
            }

            if (XmlToExpandoHelper.HasProperty(pointCollection, "tblPromoAccelerators"))
            {
                List<AcceleratorEntryModel> promoAccelerators = new List<AcceleratorEntryModel>();

                List<dynamic> promoAcceleratorList = pointCollection.tblPromoAccelerators;

                foreach (dynamic acceleratorPromo in promoAcceleratorList)
                {
                    // Promotional rows need all five fields: both dates, both times and the
                    // multiplier.
                    if (!XmlToExpandoHelper.HasProperty(acceleratorPromo, "FromDate") || !XmlToExpandoHelper.HasProperty(acceleratorPromo, "ThroughDate")
                        || !XmlToExpandoHelper.HasProperty(acceleratorPromo, "FromTime") || !XmlToExpandoHelper.HasProperty(acceleratorPromo, "ThroughTime")
                        || !XmlToExpandoHelper.HasProperty(acceleratorPromo, "Multiplier"))
                    {
                        continue;
                    }

                    var newPromoAccelerator = LoyaltyTransactionModel.GetNewItemAndInsert<AcceleratorEntryModel>();

                    newPromoAccelerator.AcceleratorRule = AcceleratorRule.Promotional;

                    // Value holds five slash-separated parts in the order from date, through date,
                    // from time, through time, multiplier.
                    newPromoAccelerator.Value = string.Format("{0}/{1}/{2}/{3}/{4}", acceleratorPromo.FromDate, acceleratorPromo.ThroughDate, acceleratorPromo.FromTime, acceleratorPromo.ThroughTime, 
                        acceleratorPromo.Multiplier);

                    promoAccelerators.Add(newPromoAccelerator);
                }

                if (promoAccelerators.Count > 0)
                {

                    // Same pattern as the spend-level block: one accelerator per table, created
                    // only when at least one row survived.
                    var acceleratorPromo = LoyaltyTransactionModel.GetNewItemAndInsert<AcceleratorModel>();

                    acceleratorPromo.AcceleratorType = AcceleratorType.Promotional;
                    acceleratorPromo.Name = "Legacy Promo Accelerators";
                    acceleratorPromo.Description = MigratedDescription;

                    foreach (var accelerator in promoAccelerators)
                    {
                        accelerator.AcceleratorID = acceleratorPromo.ID;
                    }

                    foreach (var collectionID in loyaltyProgram.CollectionIDs)
                    {
                        var newCollection = LoyaltyTransactionModel.GetNewItemAndInsert<CollectionScheduleEntryModel>();

                        newCollection.CollectionScheduleID = collectionID;
                        newCollection.CollectionRule = PointCollectionRule.Accelerator;
                        newCollection.Value = acceleratorPromo.ID.ToString();
                    }

                }
            }

            if (XmlToExpandoHelper.HasProperty(pointCollection, "tblCustomerAccelerators"))
            {            
                List<AcceleratorEntryModel> customerAccelerators = new List<AcceleratorEntryModel>();

                List<dynamic> customerAcceleratorList = pointCollection.tblCustomerAccelerators;

                // Numbers the groups made for matched customers only, so their names run 1, 2, 3
                // with no gaps.
                int customerGroupCount = 0;

                foreach (dynamic accelerator in customerAcceleratorList)
                {
                    if ((!XmlToExpandoHelper.HasProperty(accelerator, "AccountNumber")) || !XmlToExpandoHelper.HasProperty(accelerator, "Multiplier"))
                    {
                        continue;
                    }


                    // Matching ignores case and takes the first hit, so duplicate account numbers
                    // that differ only in case resolve to whichever customer comes first.
                    CustomerModel customer = LoyaltyTransactionModel.GetItems<CustomerModel>().FirstOrDefault(o => string.Compare(o.AccountNumber, accelerator.AccountNumber, true) == 0);

                    // Rows whose account matches no customer are skipped before the counter moves.
                    // For example, rows A (matched), B (unmatched) and C (matched) yield groups 1
                    // and 2.
                    if (customer == null)
                    {
                        continue;
                    }
                    
                    customerGroupCount++;

                    // Each matched row gets its own group holding just that customer, because the
                    // accelerator rule addresses a group ID rather than an account.
                    var newGroup = LoyaltyTransactionModel.GetNewItemAndInsert<CustomerGroupModel>();

                    newGroup.Name = string.Format("Legacy Customer Accelerators - Customer group {0}", customerGroupCount);

                    var newCustomerGroupEntry = LoyaltyTransactionModel.GetNewItemAndInsert<CustomerGroupEntryModel>();

                    // The account number is copied from the stored customer, not from the row, so
                    // the group entry keeps the stored casing.
                    newCustomerGroupEntry.AccountNumber = customer.AccountNumber;
                    newCustomerGroupEntry.CustomerGroupID = newGroup.ID;

                    var newAccelerator = LoyaltyTransactionModel.GetNewItemAndInsert<AcceleratorEntryModel>();

                    newAccelerator.AcceleratorRule = AcceleratorRule.Customer;
                    
                    // Value is the group ID and the multiplier; group ID 42 with Multiplier 3
                    // gives "42/3".
                    newAccelerator.Value = String.Format("{0}/{1}", newGroup.ID, accelerator.Multiplier);

                    customerAccelerators.Add(newAccelerator);
                }

                // Groups and group entries created in the loop remain even though the accelerator
                // is created only here. The count is always positive whenever any group was made.
                if (customerAccelerators.Count > 0)
                {
                    // One accelerator is created for all customer entries, and each entry carries
                    // its own group.
                    var acceleratorCustomer = LoyaltyTransactionModel.GetNewItemAndInsert<AcceleratorModel>();

                    acceleratorCustomer.AcceleratorType = AcceleratorType.Customer;
                    acceleratorCustomer.Name = "Legacy Customer Accelerators";
                    acceleratorCustomer.Description = MigratedDescription;

                    foreach (var accelerator in customerAccelerators)
                    {
                        accelerator.AcceleratorID = acceleratorCustomer.ID;
                    }

                    // Adds the customer accelerator to every collection schedule, the same way as
                    // the other three tables.
                    foreach (var collectionID in loyaltyProgram.CollectionIDs)
                    {
                        var newCollection = LoyaltyTransactionModel.GetNewItemAndInsert<CollectionScheduleEntryModel>();

                        newCollection.CollectionScheduleID = collectionID;
                        newCollection.CollectionRule = PointCollectionRule.Accelerator;
                        newCollection.Value = acceleratorCustomer.ID.ToString();
                    }

                }
            }
        }
    }
}
