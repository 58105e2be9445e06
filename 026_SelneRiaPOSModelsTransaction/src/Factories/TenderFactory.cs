/*
 * Serves tenders from the shared data cache rather than querying per call. Each tender it returns
 * is expanded with its denomination list from TenderDenominationsFactory and, when CurrencyID is
 * nonzero, its currency from CurrencyFactory. Lookups cover the first tender by display order, the
 * first cash tender, all active tenders, and the tenders that have totals in a given batch. Only
 * the batch lookup runs SQL: it reads tender IDs from TenderTotals and matches them against the
 * cache. The constructor sets the same two synchronization flags as the denominations factory.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Utilities;

namespace SelneRia.POS.Models.Transaction.Factories
{
    using System;

    /// <summary>A tender factory.</summary>
    /// <seealso cref="CacheableFactoryBase{T,O}"/>
    /// <seealso cref="ITenderFactory"/>
    internal class TenderFactory : CacheableFactoryBase<ITender, TenderModel>, ITenderFactory
    {
        static TenderFactory instance;

        const string SQL_GET_TENDER_BY_BATCHNUMBER_VIA_TENDERTOTALS = "SELECT TenderID FROM TenderTotals WHERE BatchNumber = @BatchNumber";

        TenderFactory() : base()
        {
            SynchronizeUsingDBTimeStamp = false;
            IsIgnoreSynchronizeCache = true;
        }

        #region ITenderFactory Members

        public static TenderFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TenderFactory();
                }

                return instance;
            }
        }

        protected override string TableName
        {
            get { return "Tender"; }
        }

        public ITender GetFirstCashTender()
        {
            // Picks the cash tender with the lowest DisplayOrder; Inactive is not filtered here,
            // unlike GetCollectionWithFalseInactive.
            var tender = AllCachedModels.Where(o => o.AdditionalDetailType == AdditionalDetailType.CashTender).OrderBy(cm => cm.DisplayOrder).FirstOrDefault();
            if (tender != null)
            {
                GetTenderDenominationsCollection(tender);
                return tender;
            }
            return null;
        }

        public ITender GetFirstTender()
        {
            var tender = DataCachedManager.GetCachedModels<TenderModel>().OrderBy(cm => cm.DisplayOrder).FirstOrDefault();
            if (tender != null)
            {
                GetTenderDenominationsCollection(tender);
                return tender;
            }
            return null;
        }

        public IEnumerable<ITender> GetCollectionByBatchNumberWithTenderTotals(int batchNumber)
        {
            return GetTenderCollectionByBatchNumberAndTenderTotals(batchNumber);
        }

        public IEnumerable<ITender> GetCollectionWithFalseInactive()
        {
            return GetAllTenderModelWithFalseInactive();
        }

        #endregion

        protected override ITender OnGetByID(object id)
        {
            // Overrides the base lookup to read from the cache and expand the tender; an ID that
            // is not in the cache gives null.
            var tender = DataCachedManager.GetCachedModel<TenderModel>(id);
            if (tender != null)
            {
                GetTenderDenominationsCollection(tender);
                return tender;
            }
            return null;
        }

        private void GetTenderDenominationsCollection(ITender tender)
        {
            // Replaces any existing collection with a new ObservableCollection, which enumerates
            // the deferred denomination filter once at this point.
            tender.TenderDenominationsCollection = new System.Collections.ObjectModel.ObservableCollection<ITenderDenominations>(TenderDenominationsFactory.Instance.GetCollectionByTenderID(tender.ID));

            if (tender.CurrencyID != 0)
            {
                tender.Currency = CurrencyFactory.Instance.GetByID(tender.CurrencyID);
            }
        }

        private bool InsertOrUpdate(ITender Tender)
        {
            // An ID of 0 marks a new row: the ID returned by InsertData is stored back on the
            // tender and -1 counts as failure; any other ID is updated in place.
            if (Tender.ID == 0)
            {
                Tender.ID = DataMapping.InsertData<TenderModel>(RHSettingsBase.ConnectionString,
                                                                Tender as TenderModel, TableName);
                return Tender.ID != -1;
            }

            return DataMapping.UpdateData<TenderModel>(RHSettingsBase.ConnectionString, Tender as TenderModel, TableName);
        }

        private IEnumerable<ITender> GetAllTenderModelWithFalseInactive()
        {
            return DataCachedManager.GetCachedModels<TenderModel>().Where(o => !o.Inactive).OrderBy(cm => cm.DisplayOrder);
        }

        private IEnumerable<ITender> GetTenderCollectionByBatchNumberAndTenderTotals(int batchNumber)
        {
            using (var command = new SqlCommand(SQL_GET_TENDER_BY_BATCHNUMBER_VIA_TENDERTOTALS))
            {
                command.Parameters.AddWithValue("@BatchNumber", batchNumber);

                try
                {
                    var resultIds = OnGetValueCollection<int>(command);

                    // Contains collapses repeats, so a tender with three TenderTotals rows in the
                    // batch appears once; IDs with no cached tender are dropped.
                    var resultModels = AllCachedModels.Where(m => resultIds.Contains(m.ID));

                    foreach (var result in resultModels)
                        GetTenderDenominationsCollection(result);

                    // resultModels is a deferred query, so the returned sequence filters the cache
                    // again when the caller enumerates it.
                    return resultModels;
                }
                catch (Exception ex)
                {
                    // Errors while reading IDs or expanding tenders are logged, and the method
                    // then returns null rather than an empty sequence.
                    Logger.WriteException(ex);
                }
                return null;
            }
        }

    }
}
