/*
 * Keeps accelerator entries in RHL_AcceleratorEntry in step with their parent accelerators. An
 * inserted entry gets a fresh GUID and is added to its parent's children. A deleted entry is
 * removed from a parent that is not itself in the Deleted state.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Models;
using MELDADEX.Framework.Helpers;
using System;
using System.Linq;

namespace SelneRia.Loyalty.Common.Factories
{
    public class AcceleratorEntryFactory : LoyaltyFactoryBase<AcceleratorEntryModel>
    {
        public AcceleratorModel GetParent(Guid groupId)
        {
            return ModelHelper.GetFactory<AcceleratorModel>().GetSpecificItemByKey(groupId);
        }

        #region FactoryBase

        protected override string GetTableName()
        {
            return "RHL_AcceleratorEntry";
        }

        protected override AcceleratorEntryModel OnGetItemByKey(object key)
        {
            return Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        protected override bool OnInsert(AcceleratorEntryModel model)
        {
            if (!base.OnInsert(model))
                return false;

            // The ID is assigned only after the base insert succeeds, and it overwrites any ID the
            // caller set.
            model.ID = System.Guid.NewGuid();

            var newParent = ModelHelper.GetFactory<AcceleratorModel>().GetSpecificItemByKey(model.AcceleratorID);
            if (newParent != null)
                newParent.AddChild(model);

            return true;
        }

        protected override bool OnDelete(AcceleratorEntryModel model)
        {
            var isSuccess = base.OnDelete(model);
            // Skipping a parent that is already Deleted avoids editing the child list of a parent
            // that is being removed.
            if (isSuccess && model.Parent != null && model.Parent.ModelState != ModelState.Deleted)
                model.Parent.RemoveChild(model);

            return isSuccess;
        }

        #endregion
    }
}
