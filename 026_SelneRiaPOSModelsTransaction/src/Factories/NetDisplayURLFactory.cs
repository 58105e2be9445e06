/*
 * Gives cached access to NetDisplayURL rows and filters them by channel from the cache, without
 * running a query.
 */
using System.Collections.Generic;
using System.Linq;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Utilities;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// Cached factory for the NetDisplayURL table (the addresses a net display channel shows).
    /// </summary>
    internal class NetDisplayURLFactory : CacheableFactoryBase<INetDisplayURL, NetDisplayURLModel>, INetDisplayURLFactory
    {
        private static NetDisplayURLFactory instance;

        private NetDisplayURLFactory() : base() { }

        public static NetDisplayURLFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new NetDisplayURLFactory();
                }
                return instance;
            }
        }

        protected override string TableName
        {
            get { return "NetDisplayURL"; }
        }

        /// <summary>
        /// Where is deferred, so the filter runs each time the result is enumerated and reflects
        /// the cache at that moment; an unknown channel ID gives an empty sequence.
        /// </summary>
        public IEnumerable<INetDisplayURL> GetCollectionByChannelID(int channelID)
        {
            return DataCachedManager.GetCachedModels<NetDisplayURLModel>().Where(o => o.ChannelID == channelID);
        }
    }
}
