/*
 * Manages accelerators in RHL_Accelerator and cascades their deletion. After a successful base
 * delete, it passes the accelerator to the entry factory's ParentDeleted. It then deletes the
 * collection schedule entries whose Value holds the accelerator's ID. GetChildren reads entries by
 * AcceleratorID from the entry factory's loaded models.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneRia.Loyalty.Common.Factories
{
    public class AcceleratorFactory : LoyaltyFactoryBase<AcceleratorModel>
    {
        public IEnumerable<AcceleratorEntryModel> GetChildren(Guid groupId)
        {
            // The Where is deferred, so the result reflects the entry factory's Models at the time
            // it is enumerated.
            return ModelHelper.GetFactory<AcceleratorEntryModel>().Models.Where(o => o.AcceleratorID == groupId);
        }

        #region FactoryBase

        protected override string GetTableName()
        {
            return "RHL_Accelerator";
        }

        protected override AcceleratorModel OnGetItemByKey(object key)
        {
            return Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        protected override bool OnInsert(AcceleratorModel model)
        {
            if (!base.OnInsert(model))
                return false;

            model.ID = System.Guid.NewGuid();

            return true;
        }

        protected override bool OnDelete(AcceleratorModel model)
        {
            var isSuccess = base.OnDelete(model);
            if (isSuccess)
            {
                (ModelHelper.GetFactory<AcceleratorEntryModel>() as AcceleratorEntryFactory).ParentDeleted(model);

                var collectionFactory = ModelHelper.GetFactory<CollectionScheduleEntryModel>() as CollectionScheduleEntryFactory;
                // Matches entries whose Value equals the ID as text, ignoring case. Delete is
                // called only when at least one match exists.
                var linkRelationIDs = collectionFactory.GetRelatedCollection(model.ID);
                if (linkRelationIDs.Any())
                    collectionFactory.Delete(linkRelationIDs);
            }

            return isSuccess;

        }

        #endregion
    }
}
