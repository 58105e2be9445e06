/*
 * Holds the customer, account and link data for one accounts-receivable entry and works out which
 * account it is charged to. Init must run first: it sets the posting date, the document type and
 * the signed amounts, keeps the raw customer id, and picks up the current ITransaction from the
 * service provider. ResolveCustomer then branches on the runtime type of that id. An int id is
 * looked up locally and a Guid id through the central API, filling _arAccount, Customer and
 * RmsContact. CustomerResolved, LinkType and LinkID read that shared state afterwards.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.Store.Core.EntityFramework.Models;
using MELDADEX.Store.Core.EntityFramework.Extensions;
using SelneRia.POS.Resources;
using System.Windows;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;
using System.ComponentModel.DataAnnotations;
using MELDADEX.AR.AddIn;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using SelneRia.POS.Core.BaseDialogs;
using Newtonsoft.Json;
using ARAddin.ARModels.DTOs;

namespace ARAddin.ARModels
{
    public partial class AR_TransactionModel : ARTransactionModel
    {
        private SelneRia.POS.Core.Shared.Services.ServiceProvider serviceProvider = SelneRia.POS.Core.Shared.Services.ServiceProvider.Instance;

        /// <summary>
        /// A non-null value is what CustomerResolved reports as a resolved customer; both
        /// ResolveCustomer and the ARAccount setter write it.
        /// </summary>
        AccountModel _arAccount = null;
        CustomerAccountModel _customer = null;
        /// <summary>
        /// While this is null, LinkType falls back to Customer and LinkID to 0.
        /// </summary>
        ARAccountLinkModel _rmsContact = null;
        ITransaction transaction;

        /// <summary>
        /// Only Init assigns this, and only when the service provider has an ITransaction
        /// registered; ResolveCustomer reads its Customer and IsMELDADEXCentralEnabled.
        /// </summary>
        public ITransaction Transaction {
            get {
                return transaction;
            }
            private set  {
                transaction = value;
            }
        }

        public AccountModel ARAccount
        {
            set
            {
                _arAccount = value;
            }
            get
            {
                return _arAccount;
            }
        }

        public CustomerAccountModel Customer
        {
            set
            {
                _customer = value;
            }
            get
            {
                return _customer;
            }
        }

        public bool CustomerResolved
        {
            get
            {
                return _arAccount != null;
            }
        }

        public AccountLinkType LinkType
        {
            get
            {
                return this._rmsContact == null ? AccountLinkType.Customer : (AccountLinkType)this._rmsContact.LinkType;
            }
        }


        public int LinkID
        {
            get
            {
                return this._rmsContact == null ? 0 : this._rmsContact.LinkID;
            }
        }

        public ARAccountLinkModel RmsContact
        {
            set
            {
                _rmsContact = value;
            }
            get
            {
                return _rmsContact;
            }
        }

        /// <summary>
        /// Holds the id passed to Init. Its runtime type, int or Guid, picks the lookup path in
        /// ResolveCustomer, and any other type skips both paths.
        /// </summary>
        dynamic customerDynamicId = null;
        public void Init(object customerid, DateTime? postingDate, bool payment, decimal amount, decimal balance, int optOrderID)
        {
            // A missing posting date defaults to the current local time.
            if (postingDate == null)
            {
                postingDate = DateTime.Now;
            }
            customerDynamicId = customerid;
            PostingDate = postingDate.Value;
            DocumentType = payment ? MELDADEX.Store.Core.EntityFramework.Enums.AccountDocumentType.Payment : MELDADEX.Store.Core.EntityFramework.Enums.AccountDocumentType.Document;
            // Payments are stored with the sign flipped: a payment with amount 50 and balance 120
            // gives Amount -50 and Balance -120, while a document keeps both signs.
            Amount = payment ? -amount : amount;
            Balance = payment ? -balance : balance;
            // If no ITransaction is registered, Transaction keeps whatever value it already had.
            if(serviceProvider.IsRegistered(typeof(SelneRia.POS.Core.Shared.Contracts.Models.ITransaction)))
                Transaction = (ITransaction)serviceProvider.GetService(typeof(SelneRia.POS.Core.Shared.Contracts.Models.ITransaction)); 
        }

        public bool ResolveCustomer()
        {
            if (customerDynamicId is int)
            {
                // The dynamic value is assigned as the int customer id.
                CustomerID = customerDynamicId;

                // An account already set, for example through ARAccount, ends the lookup here.
                if (CustomerResolved)
                {
                    return true;
                }
                // The local lookup uses the current transaction's customer ID, not the id given to
                // Init.
                _arAccount = ResolveCustomerLocalCheck(Transaction.Customer.ID);
                if (_arAccount == null)
                { 
                    SelvaRel.Show("An account tender is invalid because customer does not have an account.", Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK);
                    _arAccount = null;
                    return false;
                }
            }
            else if (customerDynamicId is Guid && Transaction.IsMELDADEXCentralEnabled)
            {
                string queryApi = "extension/ar/getaraccount?id=" + customerDynamicId;
                // The async API call runs on the thread pool and Result blocks until it finishes,
                // so this method stays synchronous.
                var response = Task.Run(async () => await ApiConsumerHelper.QueryApi(queryApi)).Result;
                // A blank body or an empty JSON object means the central server has no account for
                // this id.
                if (!string.IsNullOrWhiteSpace(response) && response != "{}")
                {
                    // The connection-error sentinel is a non-empty string, so it is checked inside
                    // this branch before any JSON parsing.
                    if (response == ApiConsumerHelper.SERVER_CONNECT_ERROR)
                    {
                        SelvaRel.Show(ApiConsumerHelper.SERVER_CONNECT_ERROR, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Stop, false);
                        _arAccount = null;
                        return false;
                    }
                    ARAccountDTO dto = JsonConvert.DeserializeObject<ARAccountDTO>(response);

                    Customer = dto.Customer.MapTo<CustomerAccountModel>();

                    if (Customer == null)
                    {
                        _arAccount = null;
                        return false;
                    }
                    CustomerID = Customer.Id;

                    var link = dto.Link;
                    if (link != null)
                        RmsContact = link;

                    // The link's own ARAccount is mapped only to test whether one exists; the
                    // account kept is dto.AccountModel. With no link, _arAccount is left unchanged
                    // and the final return decides the result.
                    var arAccount = link != null ? link.ARAccount.MapTo<AccountModel>() : null;
                    if (arAccount != null)
                    {
                        _arAccount = dto.AccountModel;
                    }
                }
                else
                {
                    // A customer with a local account but no central one gets the not-yet-synced
                    // message; a customer with no local account gets the no-account message.
                    if(ResolveCustomerLocalCheck(Transaction.Customer.ID) != null)
                        SelvaRel.Show("Customer and AR isn't synced yet. Please try again later.", Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK); 
                    else
                        SelvaRel.Show("An account tender is invalid because customer does not have an account.", Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK);
                    _arAccount = null;
                    return false;
                }
            }

            // Reached after a successful central lookup, after an int id found locally, and for
            // ids of other types or Guids with central mode off, where no lookup ran.
            return CustomerResolved;
        }
    }
}
