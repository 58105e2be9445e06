/*
 * Builds collection schedules, schedule entries and loyalty entries for a loyalty program from
 * legacy point definitions, with every new model obtained from
 * LoyaltyTransactionModel.GetNewItemAndInsert. Fixed points produce one schedule whose single rule
 * carries the point value. Variable points are first grouped by their PointsPerDollar text into
 * incentive groups, which ParseIncentiveGroup fills from each schedule's Entity. Each group that
 * ends up with children then gets its own schedule. Every schedule created here is tied to the
 * program the same way: a loyalty entry holding the schedule ID, plus that ID in CollectionIDs.
 */
using System;
using System.Collections.Generic;
using SelneRia.Loyalty.BusinessLogic.Models;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.CustomExtension.Framework.Helpers;
using LoyaltyTransactionModel = SelneRia.Loyalty.Common.Transactions.LoyaltyTransactionModel;

namespace SelneRia.Loyalty.Manager.ViewModels.Configuration
{
    public partial class HeroPointMigration
    {
        /// <summary>
        /// The point string is stored unchanged as the rule Value with CollectionRule None, and the
        /// rule points back to its schedule by ID.
        /// </summary>
        private void ParseFixedPoints(LoyaltyHelperModel loyaltyProgram, string point)
        {
            var pointsSchedule = LoyaltyTransactionModel.GetNewItemAndInsert<CollectionScheduleModel>();
            pointsSchedule.CollectionType = PointCollectionType.Action;
            var pointsRule = LoyaltyTransactionModel.GetNewItemAndInsert<CollectionScheduleEntryModel>();
            pointsRule.CollectionRule = PointCollectionRule.None;
            pointsRule.Value = point;
            pointsRule.CollectionScheduleID = pointsSchedule.ID;

            // The loyalty entry refers to the schedule only through its ID as a string; the
            // program receives the entry as a child and records the ID.
            var loyaltyEntryModel = LoyaltyTransactionModel.GetNewItemAndInsert<LoyaltyEntryModel>();
            loyaltyEntryModel.LoyaltyRule = LoyaltyRule.Collection;
            loyaltyEntryModel.Value = pointsSchedule.ID.ToString();
            loyaltyEntryModel.LoyaltyID = loyaltyProgram.LoyaltyID;
            loyaltyProgram.Loyalty.AddChild(loyaltyEntryModel);
            loyaltyProgram.CollectionIDs.Add(pointsSchedule.ID);
        }

        private void ParseVariablePoints(LoyaltyHelperModel loyaltyProgram, IList<dynamic> pointsSchedules)
        {
            // Keyed by the raw PointsPerDollar text, so schedules with the same rate share one
            // group. For example, two schedules with "2" and one without a rate give the keys "2"
            // and "".
            var incentiveGroups = new Dictionary<string, IncentiveGroupModel>();
            foreach (var schedule in pointsSchedules)
            {
                // Schedules without an Entity are skipped and never create a group.
                if (XmlToExpandoHelper.HasProperty(schedule, "Entity"))
                {
                    var pointsPerDollar = string.Empty;
                    if (XmlToExpandoHelper.HasProperty(schedule, "PointsPerDollar"))
                    {
                        pointsPerDollar = schedule.PointsPerDollar;
                    }

                    // Keys compare as plain strings, so "2" and "2.0" become separate groups.
                    if (!incentiveGroups.ContainsKey(pointsPerDollar))
                    {
                        incentiveGroups.Add(pointsPerDollar, LoyaltyTransactionModel.GetNewItemAndInsert<IncentiveGroupModel>());
                    }

                    var incentiveGroup = incentiveGroups[pointsPerDollar];
                    ParseIncentiveGroup(incentiveGroup, schedule.Entity);
                }
            }

            foreach (var item in incentiveGroups)
            {
                // A group that gained no children from ParseIncentiveGroup gets no schedule.
                if (item.Value.Children.Count > 0)
                {
                    var collectionSchedule = LoyaltyTransactionModel.GetNewItemAndInsert<CollectionScheduleModel>();
                    // Whitespace-only keys such as " " are treated like a missing rate and get the
                    // generic names.
                    if (string.IsNullOrWhiteSpace(item.Key))
                    {
                        collectionSchedule.Name = "Legacy Collection Schedule.";
                        item.Value.Name = "Legacy Incentive group.";
                    }
                    else
                    {
                        collectionSchedule.Name = "Legacy Collection Schedule for " + item.Key + " point(s) per Dollar.";
                        item.Value.Name = "Legacy Incentive group for Collection " + item.Key + " point(s) per Dollar";
                    }
                    collectionSchedule.CollectionType = PointCollectionType.Action;
                    var incentiveGroupEntry = LoyaltyTransactionModel.GetNewItemAndInsert<CollectionScheduleEntryModel>();
                    incentiveGroupEntry.CollectionRule = PointCollectionRule.ActionIncentiveGroup;
                    incentiveGroupEntry.Value = item.Value.ID.ToString();
                    incentiveGroupEntry.CollectionScheduleID = collectionSchedule.ID;
                    // The rate rule is added only when a rate is present, so a rateless schedule
                    // holds just the incentive group entry.
                    if (!string.IsNullOrWhiteSpace(item.Key))
                    {
                        var pointsPerDollarRule = LoyaltyTransactionModel.GetNewItemAndInsert<CollectionScheduleEntryModel>();
                        pointsPerDollarRule.CollectionRule = PointCollectionRule.None;
                        pointsPerDollarRule.Value = item.Key;
                        pointsPerDollarRule.CollectionScheduleID = collectionSchedule.ID;
                    }

                    // Links the schedule to the program exactly as ParseFixedPoints does.
                    var loyaltyEntryModel = LoyaltyTransactionModel.GetNewItemAndInsert<LoyaltyEntryModel>();
                    loyaltyEntryModel.LoyaltyRule = LoyaltyRule.Collection;
                    loyaltyEntryModel.Value = collectionSchedule.ID.ToString();
                    loyaltyEntryModel.LoyaltyID = loyaltyProgram.LoyaltyID;
                    loyaltyProgram.Loyalty.AddChild(loyaltyEntryModel);
                    loyaltyProgram.CollectionIDs.Add(collectionSchedule.ID);
                }
                else
                {
                    // Removes the unused group created when its key was first seen.
                    LoyaltyTransactionModel.DeleteModel(item.Value);
                }
            }
        }
    }
}
