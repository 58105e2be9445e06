/*
 * Manages collection schedules in RHL_CollectionSchedule. An insert receives a new GUID, and a
 * successful delete is passed to the entry factory's ParentDeleted. GetChildren finds a schedule's
 * entries by schedule ID, and GetRelatedCollection finds the schedules that have an entry whose
 * Value holds a given GUID.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneRia.Loyalty.Common.Factories
{
    public class CollectionScheduleFactory : LoyaltyFactoryBase<CollectionScheduleModel>
    {
        public IEnumerable<CollectionScheduleEntryModel> GetChildren(Guid groupId)
        {
            return ModelHelper.GetFactory<CollectionScheduleEntryModel>().Models.Where(o => o.CollectionScheduleID == groupId);
        }

        public IEnumerable<CollectionScheduleModel> GetRelatedCollection(Guid belongGroupGuid)
        {
            var stringGuid = belongGroupGuid.ToString();
            // Returns each schedule that has at least one child whose Value equals the GUID text,
            // ignoring case. A schedule with several matching children appears once.
            return InternalModels.Where(o => o.Children.Any(c => c.Value.Equals(stringGuid, System.StringComparison.CurrentCultureIgnoreCase)));
        }

        #region FactoryBase

        protected override string GetTableName()
        {
            return "RHL_CollectionSchedule";
        }

        protected override CollectionScheduleModel OnGetItemByKey(object key)
        {
            return Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        protected override bool OnInsert(CollectionScheduleModel model)
        {
            if (!base.OnInsert(model))
                return false;

            // Any ID the caller set is replaced once the base insert succeeds.
            model.ID = System.Guid.NewGuid();

            return true;
        }

        protected override bool OnDelete(CollectionScheduleModel model)
        {
            var isSuccess = base.OnDelete(model);
            if (isSuccess)
                (ModelHelper.GetFactory<CollectionScheduleEntryModel>() as CollectionScheduleEntryFactory).ParentDeleted(model);

            return isSuccess;
        }

        #endregion
    }
}
