/*
 * Gives cached access to the NetDisplayChannel table through one shared factory; it adds no
 * queries of its own, only the table name it overrides.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// Cached factory for the NetDisplayChannel table (the register's net display channel).
    /// </summary>
    internal class NetDisplayChannelFactory : CacheableFactoryBase<INetDisplayChannel, NetDisplayChannelModel>
    {
        private static NetDisplayChannelFactory instance;

        private NetDisplayChannelFactory() : base() { }

        /// <summary>
        /// Created on first use and shared afterwards; the private constructor prevents other
        /// instances.
        /// </summary>
        public static NetDisplayChannelFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new NetDisplayChannelFactory();
                }
                return instance;
            }
        }

        protected override string TableName
        {
            get { return "NetDisplayChannel"; }
        }
    }
}
