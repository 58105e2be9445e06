/*
 * Manages incentive group entries in RHL_IncentiveGroupEntry. Inserts and deletes keep the loaded
 * parent group's child list in step, and the parent is found through the group factory.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Models;
using System;
using System.Linq;

namespace SelneRia.Loyalty.Common.Factories {

    public class IncentiveGroupEntryFactory : LoyaltyFactoryBase<IncentiveGroupEntryModel> {

        #region Public Methods

        /// <summary>
        /// The groupId is passed to the group factory's GetSpecificItemByKey.
        /// </summary>
        public IncentiveGroupModel GetParent(Guid groupId) {
            return ModelHelper.GetFactory<IncentiveGroupModel>().GetSpecificItemByKey(groupId);
        }

        #endregion Public Methods

        #region Protected Methods

        protected override string GetTableName() {
            return "RHL_IncentiveGroupEntry";
        }

        protected override bool OnInsert(IncentiveGroupEntryModel model) {
            if (!base.OnInsert(model)) return false;

            model.ID = Guid.NewGuid();
            // While LoyaltyTransactionModel.IsInDeferValidation is set, the entry is not attached.
            // It is also not attached when its group is not among the group factory's loaded
            // Models.
            if (!LoyaltyTransactionModel.IsInDeferValidation) {
                var row = ModelHelper.GetFactory<IncentiveGroupModel>().Models.FirstOrDefault(o => o.ID == model.IncentiveGroupID);
                if (row != null)
                    row.AddChild(model);
            }
            return true;
        }

        protected override bool OnDelete(IncentiveGroupEntryModel model) {
            bool result = base.OnDelete(model);
            // Detaches only after a successful delete, and never from a null parent or one already
            // in the Deleted state.
            if (result && model.Parent != null && model.Parent.ModelState != ModelState.Deleted)
                model.Parent.RemoveChild(model);
            return result;
        }

        protected override IncentiveGroupEntryModel OnGetItemByKey(object key) {
            return Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        #endregion Protected Methods
    }
}
