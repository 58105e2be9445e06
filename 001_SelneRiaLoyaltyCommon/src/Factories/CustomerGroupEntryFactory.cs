/*
 * Keeps customer group entries in RHL_CustomerGroupEntry in step with their groups. An inserted
 * entry receives a new GUID and is added to the children of the group, among the group factory's
 * loaded models, whose ID equals its CustomerGroupID. A deleted entry is removed from its parent
 * unless the parent is already Deleted.
 */
using SelneRia.Loyalty.Common.Models;
using SelneRia.CustomExtension.Framework.Data;
using System.Linq;
using System;
 
namespace SelneRia.Loyalty.Common.Factories
{
    public class CustomerGroupEntryFactory : LoyaltyFactoryBase<CustomerGroupEntryModel>
    {
        public CustomerGroupModel GetParent(Guid groupId)
        {
            return ModelHelper.GetFactory<CustomerGroupModel>().GetSpecificItemByKey(groupId);
        }

        #region FactoryBase

        protected override string GetTableName()
        {
            return "RHL_CustomerGroupEntry";
        }

        protected override CustomerGroupEntryModel OnGetItemByKey(object key)
        {
            return Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        protected override bool OnInsert(CustomerGroupEntryModel model)
        {
            if(!base.OnInsert(model))
                return false;

            model.ID = System.Guid.NewGuid();

            // The parent is found by scanning Models rather than through GetSpecificItemByKey. If
            // no group matches, the entry is left unattached.
            var newParent = ModelHelper.GetFactory<CustomerGroupModel>().Models.FirstOrDefault(o => o.ID == model.CustomerGroupID);
            if (newParent != null)
                newParent.AddChild(model);

            return true;
        }

        protected override bool OnDelete(CustomerGroupEntryModel model)
        {
            var isSuccess = base.OnDelete(model);
            if (isSuccess && model.Parent != null && model.Parent.ModelState != ModelState.Deleted)
                model.Parent.RemoveChild(model);

            return isSuccess;
        }

        #endregion
    }
}
