using System;
using System.Linq;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Models;

namespace SelneRia.Loyalty.Common.Factories
{
    /// <summary>
    /// Factory for the RedemptionScheduleEntryModel
    /// </summary>
    public class RedemptionScheduleEntryFactory : LoyaltyFactoryBase<RedemptionScheduleEntryModel>
    {
        /// <summary>
        /// Gets a custom parent class.
        /// </summary>
        /// <param name="groupId">The group id.</param>
        /// <returns>RedemptionScheduleModel</returns>
        public RedemptionScheduleModel GetParent(Guid groupId)
        {
            // The parent is resolved by key through the schedule factory, not through the entry's
            // own Parent.
            return ModelHelper.GetFactory<RedemptionScheduleModel>().GetSpecificItemByKey(groupId);
        }

        /// <summary>
        /// Gets the name of the table blong to the object (should be internal)
        /// </summary>
        /// <returns>A <see cref="System.String" /></returns>
        protected override string GetTableName()
        {
            return "RHL_RedemptionScheduleEntry";
        }

        /// <summary>
        /// Gets specific model from item key
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>A <see cref="IModel" /></returns>
        protected override RedemptionScheduleEntryModel OnGetItemByKey(object key)
        {
            return Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        /// <summary>
        /// Called when [insert].
        /// </summary>
        /// <param name="model">The model.</param>
        protected override bool OnInsert(RedemptionScheduleEntryModel model)
        {
            if (!base.OnInsert(model)) return false;
            // Generate a new Guid
            model.ID = Guid.NewGuid();

            // Add the model to the parent
            if (!LoyaltyTransactionModel.IsInDeferValidation)
            {
                var parent =
                    ModelHelper.GetFactory<RedemptionScheduleModel>().Models.FirstOrDefault(
                        o => o.ID == model.RedemptionScheduleID);
                if (parent != null)
                {
                    parent.AddChild(model);
                }
            }

            return true;
        }

        /// <summary>
        /// Called when [delete].
        /// </summary>
        /// <param name="model">The model.</param>
        protected override bool OnDelete(RedemptionScheduleEntryModel model)
        {
            var result = base.OnDelete(model);

            // Remove the model from memory
            if (result && model.Parent != null && model.Parent.ModelState != ModelState.Deleted)
            {
                model.Parent.RemoveChild(model);
            }
            return result;
        }
    }
}
