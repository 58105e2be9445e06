/*
 * Serves tender denominations from the shared data cache, filtered by tender ID, and exposes one
 * lazily created instance. Its constructor turns off timestamp-based synchronization and sets the
 * base flag that ignores cache synchronization.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.Generic;
using System.Linq;
using SelneRia.POS.Core.Shared.Utilities;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>A tender denominations factory.</summary>
    /// <seealso cref="CacheableFactoryBase{T,O}"/>
    /// <seealso cref="ITenderDenominationsFactory"/>
    internal class TenderDenominationsFactory : CacheableFactoryBase<ITenderDenominations, TenderDenominationsModel>, ITenderDenominationsFactory
    {
        static TenderDenominationsFactory instance;

        TenderDenominationsFactory() : base()
        {
            SynchronizeUsingDBTimeStamp = false;
            IsIgnoreSynchronizeCache = true;
        }

        #region ITenderDenominationsFactory Members

        public static TenderDenominationsFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TenderDenominationsFactory();
                }

                return instance;
            }
        }

        protected override string TableName
        {
            get { return "TenderDenominations"; }
        }


        public IEnumerable<ITenderDenominations> GetCollectionByTenderID(int tenderId)
        {
            // The Where is deferred, so the cache is read each time the result is enumerated; an
            // unknown tender ID gives an empty sequence, not null.
            return DataCachedManager.GetCachedModels<TenderDenominationsModel>().Where(o => o.TenderID == tenderId);
        }
 
        #endregion
    }
}
