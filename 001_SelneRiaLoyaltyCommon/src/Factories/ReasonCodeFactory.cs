using System;
using System.Linq;
using SelneRia.Loyalty.Common.PosModels;

namespace SelneRia.Loyalty.Common.Factories
{
    /// <summary>
    /// Factory for the ReasonCodeModel
    /// </summary>
    public class ReasonCodeFactory : LoyaltyFactoryBase<ReasonCodeModel>
    {
        /// <summary>
        /// Gets the name of the table blong to the object (should be internal)
        /// </summary>
        /// <returns>A <see cref="System.String" /></returns>
        protected override string GetTableName()
        {
            // Unlike the other loyalty tables, this table name has no RHL_ prefix.
            return "ReasonCode";
        }

        /// <summary>
        /// Gets specific model from item key
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>A <see cref="IModel" /></returns>
        protected override ReasonCodeModel OnGetItemByKey(object key)
        {
            // Searches only loaded models and returns null when the key is not found.
            return Models.FirstOrDefault(o => o.ID.Equals(key));
        }
    }
}
