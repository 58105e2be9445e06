/*
 * Manages collection schedule entries in RHL_CollectionScheduleEntry. An insert gets a new GUID
 * and, unless loyalty transaction validation is deferred, is attached to its parent schedule. A
 * delete detaches the entry from a parent that is not being deleted. GetRelatedCollection finds
 * entries whose Value refers to a given GUID, which AcceleratorFactory uses to cascade accelerator
 * deletion, and GetAcceleratorType resolves the accelerator named by a string ID.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneRia.Loyalty.Common.Factories
{
    public class CollectionScheduleEntryFactory : LoyaltyFactoryBase<CollectionScheduleEntryModel>
    {
        public CollectionScheduleModel GetParent(Guid groupId)
        {
            return ModelHelper.GetFactory<CollectionScheduleModel>().GetSpecificItemByKey(groupId);
        }

        public IEnumerable<CollectionScheduleEntryModel> GetRelatedCollection(Guid belongGroupGuid)
        {
            var stringGuid = belongGroupGuid.ToString();
            // Guid.ToString gives lowercase hyphenated text, so the case-insensitive match also
            // finds values stored in uppercase. The search reads InternalModels rather than
            // Models.
            return InternalModels.Where(c => c.Value.Equals(stringGuid, System.StringComparison.CurrentCultureIgnoreCase));
        }


        public AcceleratorType? GetAcceleratorType(string acceleratorID)
        {
            var factory = ModelHelper.GetFactory<AcceleratorModel>();

            // Returns null both when the text is not a GUID and when no accelerator has that ID.
            // For example, "abc" yields null without any accelerator lookup.
            Guid? accelId = DataParser.ToGuid(acceleratorID);

            if (!accelId.HasValue)
                return null;

            var accelModel = factory.GetSpecificItemByKey(accelId.Value);

            return accelModel == null ? (AcceleratorType?)null : accelModel.AcceleratorType;
        }


        #region FactoryBase

        protected override string GetTableName()
        {
            return "RHL_CollectionScheduleEntry";
        }

        protected override CollectionScheduleEntryModel OnGetItemByKey(object key)
        {
            return Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        protected override bool OnInsert(CollectionScheduleEntryModel model)
        {
            if (!base.OnInsert(model))
                return false;

            model.ID = System.Guid.NewGuid();
            // While LoyaltyTransactionModel.IsInDeferValidation is set, the entry is inserted with
            // its new ID but is not added to its parent's children.
            if (!LoyaltyTransactionModel.IsInDeferValidation)
            {
                var newParent = ModelHelper.GetFactory<CollectionScheduleModel>().Models.FirstOrDefault(o => o.ID == model.CollectionScheduleID);
                if (newParent != null)
                    newParent.AddChild(model);
            }

            return true;
        }

        protected override bool OnDelete(CollectionScheduleEntryModel model)
        {
            var isSuccess = base.OnDelete(model);
            if (isSuccess && model.Parent != null && model.Parent.ModelState != ModelState.Deleted)
                model.Parent.RemoveChild(model);

            return isSuccess;
        }

        #endregion
    }
}
