/*
 * Loads Kit table rows as KitModel objects through CacheableFactoryBase, exposed as one lazily
 * created instance. All querying and caching behaviour comes from the base class; this class only
 * supplies the table name.
 */
using System.ComponentModel.Composition;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Data.SqlClient;

namespace SelneRia.POS.Models.Transaction.Factories
{
    class KitFactory : CacheableFactoryBase<IKit, KitModel>
    {
        private static KitFactory instance;

        private KitFactory() : base() { }

        /// <summary>
        /// Unlike the other factories, the instance is exposed as the concrete KitFactory type
        /// rather than through an interface.
        /// </summary>
        public static KitFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new KitFactory();
                }
                return instance;
            }
        }

        protected override string TableName
        {
            get
            {
                return "Kit";
            }
        }
    }
}
