/*
 * Wraps the store entity framework context and exposes its AR, AR account, account link and
 * customer services as properties, plus a few AR reads and writes built on them. The string
 * constructor and Init both create the context, pass DBTimeStamp to IgnoreFields and copy the four
 * service references, so every method needs that setup to have run. The object from Instance has
 * no services until Init is called on it.
 */
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Extensions;
using MELDADEX.Store.Core.EntityFramework.Models;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System;
using System.Data.SqlTypes;

namespace ARExtension
{
    public class ARInternalService
    {
        /// <summary>
        /// Created on first read of Instance with the parameterless constructor, which sets up
        /// nothing.
        /// </summary>
        private static ARInternalService instance;
        private MELDADEXStoreEntityFramework _storeEntityFramework;
        private ARInternalService()
        {
             
        }

        public ARInternalService(string connnectionString)
        {
            _storeEntityFramework = new MELDADEXStoreEntityFramework(connnectionString);
                       _storeEntityFramework.IgnoreFields("DBTimeStamp");

            ARService = _storeEntityFramework.ARService;
            ARAccountService = _storeEntityFramework.ARAccountService;
            ARAccountLinkService = _storeEntityFramework.ARAccountLinkService;
            CustomerService = _storeEntityFramework.CustomerService;
        }

        public static ARInternalService Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ARInternalService();
                }
                return instance;
            }
        }

        public MELDADEX.Store.Core.EntityFramework.Services.ARService ARService { get;set; }
        public MELDADEX.Store.Core.EntityFramework.Services.ARAccountService ARAccountService { get; set; }
        public MELDADEX.Store.Core.EntityFramework.Services.ARAccountLinkService ARAccountLinkService { get; set; }
        public MELDADEX.Store.Core.EntityFramework.Services.CustomerService CustomerService { get; set; }

        public ITransaction Transaction { get; private set; }

        /// <summary>
        /// Repeats the constructor's setup, so the object from Instance can be made usable; calling
        /// it again replaces the context and all four services.
        /// </summary>
        public void Init(string connnectionString)
        {
            _storeEntityFramework = new MELDADEXStoreEntityFramework(connnectionString);
            _storeEntityFramework.IgnoreFields("DBTimeStamp");

            ARService = _storeEntityFramework.ARService;
            ARAccountService = _storeEntityFramework.ARAccountService;
            ARAccountLinkService = _storeEntityFramework.ARAccountLinkService;
            CustomerService = _storeEntityFramework.CustomerService;
        }


        /// <summary>
        /// Maps the stored account onto the extension AccountModel, then sets BalanceDue to the
        /// balance total from the earliest date a SQL Server datetime can hold up to today, so
        /// every posting through today counts.
        /// </summary>
        public Models.AccountModel GetARAccountFullById(int accountId)
        {
            var arAccountModel = ARService.GetAccount(accountId);

            var accountModel = arAccountModel.MapTo<Models.AccountModel>();
            accountModel.BalanceDue = ARService.GetAccountBalanceTotalAmountByDate(accountModel.ID, SqlDateTime.MinValue.Value, System.DateTime.Today);

            return accountModel;
        }

        public int ARTransaction_Post(ARTransactionModel model)
        {
            return ARService.SaveTransaction(model);
        }

        public int AR_LedgerEntryModel_Post(ARLedgerEntryModel model)
        {
            // An ID of 0 marks a new ledger entry to insert; any other ID updates the existing
            // row. The service's int result is returned either way.
            if (model.ID == 0)
            {
                return ARService.SaveLedgerEntry(model);
            }
            else
            {
                return ARService.UpdateLedgerEntry(model);
            }
        }

        public int AR_LedgerEntryDetailModel_Post(ARLedgerEntryDetailModel model)
        {
            return ARService.SaveLedgerEntryDetail(model);
        }
    }
}
