/*
 * Manages incentive groups in RHL_IncentiveGroup. New groups get a fresh Guid ID, and deleting one
 * cascades to its entries and to collection schedule entries tied to its ID. Children come from
 * the entry factory's loaded Models.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneRia.Loyalty.Common.Factories {

    public class IncentiveGroupFactory : LoyaltyFactoryBase<IncentiveGroupModel> {

        #region Public Methods

        public IEnumerable<IncentiveGroupEntryModel> GetChildren(Guid groupId) {
            return ModelHelper.GetFactory<IncentiveGroupEntryModel>().Models.Where(o => o.IncentiveGroupID == groupId);
        }

        #endregion Public Methods

        #region Protected Methods

        protected override string GetTableName() {
            return "RHL_IncentiveGroup";
        }

        protected override bool OnInsert(IncentiveGroupModel model) {
            if (!base.OnInsert(model)) return false;

            // The ID is set only after the base insert succeeds.
            model.ID = Guid.NewGuid();
            return true;
        }

        protected override bool OnDelete(IncentiveGroupModel model) {
            // Cleanup runs only after a successful base delete. It notifies the entry factory
            // through ParentDeleted, then deletes all related collection schedule entries in one
            // call.
            bool result = base.OnDelete(model);
            if (result) {
                var entryFactory = ModelHelper.GetFactory<IncentiveGroupEntryModel>() as IncentiveGroupEntryFactory;
                entryFactory.ParentDeleted(model);

                var schFactory = ModelHelper.GetFactory<CollectionScheduleEntryModel>() as CollectionScheduleEntryFactory;
                var colls = schFactory.GetRelatedCollection(model.ID);
                if (colls.Any()) schFactory.Delete(colls);
            }
            return result;
        }

        /// <summary>
        /// The key must be a boxed value of ID's type to match.
        /// </summary>
        protected override IncentiveGroupModel OnGetItemByKey(object key) {
            return Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        #endregion Protected Methods
    }
}
