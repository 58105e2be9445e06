using System;
using System.Collections.Generic;
using System.Linq;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Models;

namespace SelneRia.Loyalty.Common.Factories
{
    /// <summary>
    /// Factory for the RedemptionScheduleModel
    /// </summary>
    public class RedemptionScheduleFactory : LoyaltyFactoryBase<RedemptionScheduleModel>
    {
        /// <summary>
        /// Gets children from redemption schedule id
        /// </summary>
        /// <param name="groupId">The group id.</param>
        /// <returns>A <see cref="IModel" /></returns>
        public IEnumerable<RedemptionScheduleEntryModel> GetChildren(Guid groupId)
        {
            // Filters only loaded entry models. The query is deferred, so it reflects the models
            // at the time it is enumerated.
            return ModelHelper.GetFactory<RedemptionScheduleEntryModel>().Models.Where(o => o.RedemptionScheduleID == groupId);
        }

        /// <summary>
        /// Gets the name of the table blong to the object (should be internal)
        /// </summary>
        /// <returns>A <see cref="System.String" /></returns>
        protected override string GetTableName()
        {
            return "RHL_RedemptionSchedule";
        }

        /// <summary>
        /// Gets specific model from item key
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>A <see cref="IModel" /></returns>
        protected override RedemptionScheduleModel OnGetItemByKey(object key)
        {
            return Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        /// <summary>
        /// Called when [insert].
        /// </summary>
        /// <param name="model">The model.</param>
        protected override bool OnInsert(RedemptionScheduleModel model)
        {
            if (!base.OnInsert(model)) return false;
            // A new ID is set only when the base insert succeeds; when it returns false, the model
            // is left unchanged.
            model.ID = Guid.NewGuid();
            return true;
        }
    }
}
