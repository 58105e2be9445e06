/*
 * Manages customer groups in RHL_CustomerGroup. New groups get a fresh Guid ID, and deleting one
 * cascades to its entries and to collection schedule entries tied to its ID. Children come from
 * the entry factory's loaded Models.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneRia.Loyalty.Common.Factories {

    public class CustomerGroupFactory : LoyaltyFactoryBase<CustomerGroupModel> {

        #region Public Methods

        public IEnumerable<CustomerGroupEntryModel> GetChildren(Guid groupId) {
            return ModelHelper.GetFactory<CustomerGroupEntryModel>().Models.Where(o => o.CustomerGroupID == groupId);
        }

        #endregion Public Methods

        #region Protected Methods

        protected override string GetTableName() {
            return "RHL_CustomerGroup";
        }

        /// <summary>
        /// The key must be a boxed value of ID's type to match.
        /// </summary>
        protected override CustomerGroupModel OnGetItemByKey(object key) {
            return Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        /// <summary>
        /// The ID is set only after the base insert succeeds.
        /// </summary>
        protected override bool OnInsert(CustomerGroupModel model) {
            if (!base.OnInsert(model)) return false;

            model.ID = Guid.NewGuid();
            return true;
        }

        protected override bool OnDelete(CustomerGroupModel model) {
            // Cleanup runs only after a successful base delete. It notifies the entry factory
            // through ParentDeleted, then deletes all related collection schedule entries in one
            // call, and does nothing when there are none.
            bool result = base.OnDelete(model);
            if (result) {
                var entryFactory = ModelHelper.GetFactory<CustomerGroupEntryModel>() as CustomerGroupEntryFactory;
                entryFactory.ParentDeleted(model);

                var schFactory = ModelHelper.GetFactory<CollectionScheduleEntryModel>() as CollectionScheduleEntryFactory;
                var colls = schFactory.GetRelatedCollection(model.ID);
                if (colls.Any()) schFactory.Delete(colls);
            }
            return result;
        }

        #endregion Protected Methods
    }
}
