/*
 * Lets the user pick an exported redemption schedule XML file, parses it into a dynamic object and
 * turns each usable schedule mapping into a redemption schedule with its entries. Discount entries
 * come from point and dollar pairs, and further rules come from misc settings. Each schedule is
 * linked to the loyalty program through a loyalty entry and the program's RedemptionID. All
 * records are created through LoyaltyTransactionModel.GetNewItemAndInsert.
 */
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.PosModels;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.CustomExtension.Framework.Helpers;
using SelneRia.Loyalty.BusinessLogic.Models;
using SelneRia.Loyalty.Common.Models.Enums;

namespace SelneRia.Loyalty.Manager.ViewModels.Configuration
{
    public partial class HeroPointMigration
    {
        /// <summary>
        /// Returns false only when the dialog is cancelled, and true otherwise, even if the file
        /// yields no schedule.
        /// </summary>
        private bool ImportRedemption(LoyaltyHelperModel loyaltyProgram)
        {
            var openFileDialog = new OpenFileDialog
            {
                Title = "Open Hero Point Redemption Schedule Exported File",
                Filter = "XML file (*.xml) |*.xml",
                FileName = "HeroPointsRedemptionSchedule.xml"
            };

            // ShowDialog returns a nullable bool, so both null and false count as a cancel.
            if (openFileDialog.ShowDialog() != true)
            {
                return false;
            }

            dynamic root = XmlToExpandoHelper.Parse(openFileDialog.FileName);

            // Counts only mappings that produced entries, so schedule names run 1, 2, 3 with no
            // gaps for skipped mappings.
            var legacy = 0;

            foreach (var mapping in root.PointDiscountRedemptionSchedule)
            {
                var list = new List<RedemptionScheduleEntryModel>();

                foreach (var redemption in mapping.tblPointRedemptionSchedule)
                {
                    // Rows missing either field are skipped rather than creating half-filled
                    // entries.
                    if (!XmlToExpandoHelper.HasProperty(redemption, "NumberOfPoints") ||
                        !XmlToExpandoHelper.HasProperty(redemption, "DollarDiscount"))
                    {
                        continue;
                    }

                    // Entries are inserted before their schedule exists, and they get the schedule
                    // ID later in the loop below.
                    var entry = LoyaltyTransactionModel.GetNewItemAndInsert<RedemptionScheduleEntryModel>();
                    entry.RedemptionRule = RedemptionRule.Discount;
                    // Each value is right-aligned in ten characters, so a discount of 5 for 100
                    // points gives "         5/       100".
                    entry.Value = string.Format("{0,10}/{1,10}", redemption.DollarDiscount, redemption.NumberOfPoints);

                    list.Add(entry);
                }
                // A mapping with no valid rows creates no schedule, so its misc settings and
                // loyalty entry are skipped too.
                if (list.Count > 0)
                {
                    legacy++;

                    var schedule = LoyaltyTransactionModel.GetNewItemAndInsert<RedemptionScheduleModel>();
                    schedule.Name = string.Format("Legacy Redemption Schedules {0}", legacy);
                    schedule.Description = MigratedDescription;

                    schedule.RedemptionType = RedemptionType.Points;

                    foreach (var entry in list)
                    {
                        entry.RedemptionScheduleID = schedule.ID;
                    }

                    if (XmlToExpandoHelper.HasProperty(mapping, "tblMiscSettings"))
                    {
                        foreach (var misc in mapping.tblMiscSettings)
                        {
                            string key = misc.Setting;
                            string value = misc.Value;

                            // Settings whose value means off, zero or empty add no entry.
                            if (value == "False" || value == "0" || value == "0.00" || value == string.Empty)
                            {
                                continue;
                            }

                            var loyaltyRule = GetRedemptionRuleFromMisc(key);

                            // A key that maps to RedemptionRule.System adds no entry.
                            if (loyaltyRule != RedemptionRule.System)
                            {
                                var entry = LoyaltyTransactionModel.GetNewItemAndInsert<RedemptionScheduleEntryModel>();

                                entry.RedemptionRule = loyaltyRule;
                                entry.RedemptionScheduleID = schedule.ID;

                                if (loyaltyRule == RedemptionRule.ReasonCode ||
                                    loyaltyRule == RedemptionRule.ReasonCodeQuantity)
                                {
                                    // The setting value is used as a reason code key, and if no
                                    // reason code matches, the entry stores an empty string.
                                    entry.Value = 
                                        LoyaltyTransactionModel.GetItemByKey<ReasonCodeModel>(value)?.Code ?? string.Empty;
                                }
                                else
                                {
                                    entry.Value = value;
                                }
                            }
                        }
                    }

                    var loyaltyEntryModel = LoyaltyTransactionModel.GetNewItemAndInsert<LoyaltyEntryModel>();
                    loyaltyEntryModel.LoyaltyID = loyaltyProgram.LoyaltyID;
                    loyaltyEntryModel.LoyaltyRule = LoyaltyRule.Redemption;
                    // The rule's value is the schedule ID as text.
                    loyaltyEntryModel.Value = schedule.ID.ToString();

                    // This is overwritten for each schedule, so with several mappings the program
                    // keeps the last schedule created.
                    loyaltyProgram.RedemptionID = schedule.ID;
                }
            }

            return true;
        }
    }
}
