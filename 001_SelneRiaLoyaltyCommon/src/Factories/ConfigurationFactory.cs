/*
 * Exposes the Configuration table through the loyalty factory base. An item is found among the
 * loaded models by comparing its ID with the key using Equals.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Models;
using System;
using System.Linq;

namespace SelneRia.Loyalty.Common.Factories
{
    public class ConfigurationFactory : LoyaltyFactoryBase<ConfigurationModel>
    {
        #region FactoryBase

        protected override string GetTableName()
        {
            return "Configuration";
        }

        protected override ConfigurationModel OnGetItemByKey(object key)
        {
            return Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        #endregion
    }
}
