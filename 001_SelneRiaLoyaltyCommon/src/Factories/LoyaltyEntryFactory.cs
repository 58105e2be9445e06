/*
 * Manages loyalty entry records in RHL_LoyaltyEntry and keeps them linked to their parent
 * LoyaltyModel, which is found by LoyaltyID through the LoyaltyModel factory. On insert an entry
 * gets a new Guid and is added to its parent. On delete it is removed from the parent.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Models;
using System;
using System.Linq;

namespace SelneRia.Loyalty.Common.Factories
{
    public class LoyaltyEntryFactory : LoyaltyFactoryBase<LoyaltyEntryModel>
    {
        public LoyaltyModel GetParent(Guid groupId)
        {
            return ModelHelper.GetFactory<LoyaltyModel>().GetSpecificItemByKey(groupId);
        }

        protected override String GetTableName()
        {
            return "RHL_LoyaltyEntry";
        }

        protected override LoyaltyEntryModel OnGetItemByKey(Object key)
        {
            return this.Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        protected override bool OnInsert(LoyaltyEntryModel model)
        {
            if (!base.OnInsert(model))
            {
                return false;
            }

            model.ID = Guid.NewGuid();
            // While LoyaltyTransactionModel is in deferred validation, inserted entries are not
            // added to a parent here, and neither are entries whose parent is not found.
            if (!LoyaltyTransactionModel.IsInDeferValidation)
            {
                var parent = ModelHelper.GetFactory<LoyaltyModel>().GetSpecificItemByKey(model.LoyaltyID);
                if (parent != null)
                {
                    parent.AddChild(model);
                }
            }

            return true;
        }

        protected override bool OnDelete(LoyaltyEntryModel model)
        {
            bool result = base.OnDelete(model);
            // Runs only after a successful base delete, and skips a parent that is itself being
            // deleted.
            if (result && model.Parent != null && model.Parent.ModelState != ModelState.Delete)
            {
                model.Parent.RemoveChild(model);
            }

            return result;
        }
    }
}
