/*
 * Builds the tender collections for the current batch: an opening and a closing amount entry from
 * each tender total, plus one blank payment entry per tender. It also builds an extension registry
 * from metadata attributes on the supplied extension objects, turns a flat list of customer policy
 * name/value pairs into policy models, raises the AR saved event and records exit state for the
 * license coordinator. Both tender builders read BatchCurrent, so it must be set before either
 * runs. After the partial class come plain data models for cashiers, password history, tares and
 * updating items; the tare config also formats a tare weight from its linked item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Documents;
using Newtonsoft.Json;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Services;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Models.Transaction.Extensions;
using System.Reflection;
using System.Windows.Threading;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Models.Transaction.Licensing;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction
    {
        #region Public Properties

        /// <summary>
        /// Both collections are replaced, not merged, so entries from an earlier call are dropped.
        /// Each tender total gives one OPEN entry and one CLOSE entry, and both carry the total's
        /// ID.
        /// </summary>
        void Transaction_InitOpenCloseAmountsTenders()
        {
            // Fill Tender Open and Close Collection
            Transaction_OpeningAmounts = new ObservableCollectionEx<ITenderEntry>();
            Transaction_ClosingAmounts = new ObservableCollectionEx<ITenderEntry>();

            // BatchCurrent is dereferenced here, so a null current batch throws before anything is
            // filled.
            foreach (var tenderTotal in TenderTotals_GetCollectionByBatchNumber(BatchCurrent.BatchNumber))
            {
                // Opening Amount
                var openTenderEntry = TenderEntry_Create();
                {
                    openTenderEntry.ID = tenderTotal.ID;
                    openTenderEntry.Amount = tenderTotal.Open;
                    // Refreshes the display text from the amount just assigned, so text and amount
                    // start out matching.
                    openTenderEntry.ChangeAmountText(openTenderEntry.Amount);

                    openTenderEntry.Tender = tenderTotal.Tender;
                    if (tenderTotal.Tender != null)
                        openTenderEntry.Tender.Description = tenderTotal.Tender.Description;

                    openTenderEntry.OpenCloseAmountTenderType = OpenCloseAmountTenderType.OPEN;

                    // When the total has no tender, TenderID keeps whatever value
                    // TenderEntry_Create gave it.
                    if (tenderTotal.Tender != null)
                    {
                        openTenderEntry.TenderID = openTenderEntry.Tender.ID;
                    }

                    // Add Tender Entry
                    if (Transaction_OpeningAmounts.FirstOrDefault(x => x.TenderID == openTenderEntry.TenderID) == null)
                    {
                        // Only the first entry per TenderID is kept. For example, if tender 3 has
                        // totals opened at 50 and then at 20, the opening collection holds the 50
                        // entry.
                        Transaction_OpeningAmounts.Add(openTenderEntry);
                    }
                }


                // Closing Amount
                var closeTenderEntry = TenderEntry_Create();
                {
                    closeTenderEntry.ID = tenderTotal.ID;
                    closeTenderEntry.Amount = tenderTotal.Close;
                    closeTenderEntry.ChangeAmountText(closeTenderEntry.Amount);

                    closeTenderEntry.Tender = tenderTotal.Tender;
                    if (tenderTotal.Tender != null)
                        closeTenderEntry.Tender.Description = tenderTotal.Tender.Description;

                    closeTenderEntry.OpenCloseAmountTenderType = OpenCloseAmountTenderType.CLOSE;

                    if (tenderTotal.Tender != null)
                    {
                        closeTenderEntry.TenderID = closeTenderEntry.Tender.ID;
                    }

                    // Add Tender Entry
                    if (Transaction_ClosingAmounts.FirstOrDefault(x => x.TenderID == closeTenderEntry.TenderID) == null)
                    {
                        // The same first-wins rule applies to closing amounts, checked separately
                        // from the opening collection.
                        Transaction_ClosingAmounts.Add(closeTenderEntry);
                    }
                }
            }

        }

        /// <summary>
        /// Replaces TenderEntryCollection with one zero-amount entry per tender of the current
        /// batch, in DisplayOrder. Text fields start empty rather than null, and the store comes
        /// from Configuration.
        /// </summary>
        void Transaction_InitTransactionTenderEntry()
        {
            // Fill Tender Entry
            TenderEntryCollection = new ObservableCollectionEx<ITenderEntry>();

            foreach (var tender in Tender_GetCollectionByBatchNumberWithTenderTotals(BatchCurrent.BatchNumber)
                                                                        .OrderBy(x => x.DisplayOrder))
            {
                // This changes the tender objects returned by the lookup itself, so any other
                // holder of those objects also sees them as visible.
                tender.IsVisible = true;

                // Unlike the open and close entries, these are built directly rather than through
                // TenderEntry_Create.
                var tenderEntry = new TenderEntryModel
                                    {
                                        Tender = tender,
                                        TenderID = tender.ID,
                                        Amount = 0,
                                        AccountHolder = string.Empty,
                                        StoreID = Configuration.StoreID,
                                        AmountForeign = 0,
                                        BankNumber = string.Empty,
                                        BirthDate = null,
                                        CashBackSurcharge = 0,
                                        CreditCardApprovalCode = string.Empty,
                                        CreditCardExpiration = string.Empty,
                                        CreditCardNumber = string.Empty,
                                        DebitSurcharge = 0,
                                        Description = tender.Description,
                                        DropPayoutID = 0,
                                        IsCreateNew = false,
                                        License = string.Empty,
                                        OrderHistoryID = 0,
                                        PaymentID = 0,
                                        RoundingError = 0,
                                        SerialNumber = string.Empty,
                                        State = string.Empty,
                                        TransitNumber = string.Empty,
                                        VisaNetAuthorizationID = 0
                                    };

                TenderEntryCollection.Add(tenderEntry);
            }
        }


        #region Properties
        private ObservableCollection<IRegister> _registerAll { get; set; }

        /// <summary>
        /// Setting this raises no property change notification, so bound views will not see a
        /// replaced collection.
        /// </summary>
        public ObservableCollection<IRegister> RegisterAll
        {
            get { return _registerAll; }
            set
            {
                _registerAll = value;
            }
        }

        public SqlConnection SqlConnectionInstance { get; set; }

        /// <summary>
        /// Returns a new collection on each call and leaves RegisterAll unchanged.
        /// </summary>
        public ObservableCollection<IRegister> Register_GetAll()
        {
            return new ObservableCollection<IRegister>(RegisterFactory.Instance.GetAll());
        }

        #endregion

        #endregion




        /// <summary>
        /// ExtensionRegistry is replaced by a new list in input order. An extension whose type has
        /// no ExtensionMetadata attribute is skipped and does not appear in the list.
        /// </summary>
        public void Transaction_GetExtensionRegistry(IEnumerable<ICustomExtension> customExtensions)
        {
            var registry = new List<IExtensionInfo>();
            foreach (ICustomExtension ext in customExtensions)
            {
                // Passing true also finds the attribute when it is declared on a base class of the
                // extension's type.
                var mdata = ext.GetType().GetCustomAttributes(typeof(ExtensionMetadata), true).OfType<ExtensionMetadata>().FirstOrDefault();
                if (mdata == null)
                    continue;
                registry.Add(new ExtensionInfoModel
                {
                    Type = ext.GetType(),
                    ID = mdata.GUID,
                    Name = mdata.Name,
                    Description = mdata.Description,
                    Publisher = mdata.Publisher,
                    Major = mdata.Major,
                    Minor = mdata.Minor,
                    Patch = mdata.Patch,
                    IsCustomExtension = ext != null,
                });
            }

            ExtensionRegistry = registry;
        }

        private bool _hasMELDADEXCentralExtension;
        public bool HasMELDADEXCentralExtension
        {
            get { return _hasMELDADEXCentralExtension; }
            set { _hasMELDADEXCentralExtension = value; }
        }


        #region AR  Sales

        /// <summary>
        /// This only raises AREvent_Saved with the customer and account; nothing is stored here,
        /// and with no subscribers the call does nothing.
        /// </summary>
        public void SaveARAccount(ICustomer customer, IAR_Account account)
        {
            if (AREvent_Saved != null)
            {
                AREvent_Saved(customer, account);
            }
        }
        #endregion
        public bool Order_IsKeepOverrideDeposit { get; set; }

        public bool IsCustomerIsAnEmployeeDiscountLevel { get; set; }
        public bool IsSuspendLicenseCheck { get; set; }
        public bool Transaction_OnSelectedDisabledSalesTaxes
        {
            // True only when the collection exists and holds at least one element; a null
            // collection counts as false.
            get { return SalesTaxDisabledCollection != null && SalesTaxDisabledCollection.Any(); }
        }

        /// <summary>
        /// Get selected transaction to recall from ITransactionRecallService
        /// </summary>
        public ITransactionLookupModel SelectedRecallTransaction { get; set; }

        private class KeepOverrideDepositModel
        {
            public bool IsDepositOverride { get; set; }
            public bool IsOverrideDeposit { get; set; }
            public decimal AdditionalDeposit { get; set; }
            public decimal DepositOverride { get; set; }
            public decimal DepositAmount { get; set; }
        }
        #region Methods For Access Database Context


        /// <summary>
        /// The view is taken from the shared TransactionViewSource helper for
        /// TransactionItemCollection, so callers get that helper's view of the collection.
        /// </summary>
        public ICollectionView GetCurrentTransactionItemView()
        {
            return Core.Shared.TransactionViewSource.TransactionItemCollectionView.GetDefaultView(TransactionItemCollection);
        }

        public List<Tuple<string, object>> GetListCustomerPolicy()
        {
            return  CustomerPolicyFactory.Instance.GetListCustomerPolicy();
        }

        public List<ICountry> GetListCountryFromJsonFile()
        {
            return CountryFactory.Instance.GetListCountryFromJsonFile();
        }

        /// <summary>
        /// Each name/value pair becomes a policy model, except PhoneMask, which only supplies the
        /// Phone policy's mask. Example: ("Phone", true) and ("PhoneMask", "###-####") give one
        /// Phone policy with value "True", IsMandatory true and Mask "###-####".
        /// </summary>
        public List<ICustomerPolicy> CustomerPolicy_GetCollection()
        {
            var customerPolicyCollection = new List<ICustomerPolicy>();
            var policyProperties         = GetListCustomerPolicy();

            // The mask is read before the loop, so Phone gets it wherever PhoneMask sits in the
            // list.
            var phone                    = policyProperties.FirstOrDefault(x => x.Item1 == "PhoneMask");

            foreach (var property in policyProperties)
            {
                 if(property.Item1 == "PhoneMask")
                        continue;

                 // This part is complicated, but It is important.
                 // In this part we need to give a reference to a model.
                 var customerPolicy =
                     customerPolicyCollection.FirstOrDefault(x => x.PropertyName == property.Item1);

                // A model is created only when no earlier pair had the same name; otherwise the
                // earlier model is reused.
                if (customerPolicy == null)
                {
                    customerPolicy = new CustomerPolicyModel()
                                         {
                                             PropertyName  = property.Item1,
                                             PropertyValue = property.Item2.ToString(),
                                         };
                }


                // Only boolean values set IsMandatory, and bool.Parse round-trips the "True" or
                // "False" text. Other values leave it at its default.
                if (property.Item2 is bool)
                {
                    customerPolicy.IsMandatory = bool.Parse(property.Item2.ToString());
                }

                // The Phone policy gets the PhoneMask value as its Mask, or its own value when there is none.
                if (customerPolicy.PropertyName == "Phone")
                {
                    customerPolicy.Mask = phone != null ? phone.Item2.ToString() : property.Item2.ToString();
                }

                // A reused model is added again, so a repeated name shows up twice as the same
                // object.
                customerPolicyCollection.Add(customerPolicy);
            }

            return customerPolicyCollection;
        }

        public List<ICountry> CountryCollection { get; set; }

        #endregion

        public bool Order_CreateNewOrderFromExpiredOne { get; set; }

        /// <summary>
        /// The exiting flag is set before the grace update, so it holds even if that update throws.
        /// A null coordinator skips the update. Errors are logged without a popup and not rethrown,
        /// so exit carries on.
        /// </summary>
        private void OnApplicationExit(object sender, ExitEventArgs e)
        {
            try
            {
                _isExiting = true;
                _licenseCoordinator?.UpdateGraceOnExitSafe();
            }
            catch (Exception ex)
            {
                Logger.WriteErrorWithoutPopError("Error updating grace period on exit: " + ex.Message, true);
            }
        }
    }

    #region Transaction Entries

    /// <summary>
    /// Has no members of its own; all its behavior comes from BaseExtModel.
    /// </summary>
    public class PurchaseHistoryEntryExtModel : BaseExtModel, IPurchaseHistoryEntryExt
    {
    }

    public class TransactionHoldEntryExtModel : BaseExtModel, ITransactionHoldEntryExt
    {
    }
    #endregion

    #region Transaction Item

    public class UpdatingItemModel : IUpdatingItem
    {
        /// <summary>
        /// The item's ID is copied at construction, so a null item throws here. All quantities
        /// start at zero.
        /// </summary>
        public UpdatingItemModel(IItem item)
        {
            Item = item;
            ID = item.ID;
        }

        public double Quantity { get; set; }
        public double QuantityCommitted { get; set; }
        public double BuydownQuantity { get; set; }

        public int ID { get; set; }
        public IItem Item { get; set; }
    }
    #endregion

    #region WaM_ (Weight and Measure)
    /// <summary>
    /// Plain preset tare record keyed by ID, with no logic of its own.
    /// </summary>
    public class WaMPresetTareModel : BaseModel, WaM_PresetTare
    {
        [Key]
        public int ID { get; set; }

        public int BaseType { get; set; }

        public int BaseID { get; set; }

        public bool AllowOpenTare { get; set; }

        public int Rounding { get; set; }

        public DateTime LastUpdated { get; set; }
    }

    public class WaM_TareConfigModel : BaseModel, WaM_TareConfig
    {
        [Key]
        public int ID { get; set; }

        public double? Weight { get; set; }

        public double? Percent { get; set; }

        public string Label { get; set; }

        /// <summary>
        /// A positive Weight is used as is. Otherwise Percent/100 is multiplied by the item
        /// quantity, or by 1 with no item. Example: Percent 10, quantity 3 and DecimalPoint 1 give
        /// 0.3, shown as "0.3". With no item the format is N0, so the same percent shows "0".
        /// </summary>
        public string TareWeight
        {
            get
            {
                // Returns null when neither value is set; a set but zero value gives "0" instead.
                if (!Weight.HasValue && !Percent.HasValue) return null;

                var decimalPoint = Item != null ? Item.Item.DecimalPoint : 0;
                var format       = string.Concat("{0:N", decimalPoint, "}");
                // Weight takes precedence only when it is above zero, so a zero or negative Weight
                // falls back to the percent calculation.
                var weight       = Weight.HasValue && Weight.Value > 0 ? Weight.Value : (Percent.HasValue ? Percent.Value / 100 : 0) * ((Item != null) ? Item.Quantity : 1);

                return string.Format(format, weight);
            }
        }

        public ITransactionItem Item { get; set; }

        public DateTime LastUpdated { get; set; }
    }
    #endregion

    /// <summary>
    /// Exported to MEF composition under ICashier.
    /// </summary>
    [Export(typeof(ICashier))]
    public class CashierModel : BaseValidationModel, ICashier
    {
        private string _name;


        public int HQID { get; set; }

        public DateTime LastUpdated { get; set; }

        public string Number { get; set; }

        public int StoreID { get; set; }

        [Key]
        public int ID { get; set; }

        /// <summary>
        /// Of the properties here, Name is the only one that raises a change notification; the
        /// others update silently.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set 
            { 
                _name = value;
                this.NotifyPropertyChanged("Name");
            }
        }

        public string Password { get; set; }

        public decimal MaximumDiscountAmount { get; set; }

        public ITimeCard TimeCard { get; set; }

        public decimal FloorLimit { get; set; }

        public decimal ReturnLimit { get; set; }

        public short CashDrawerNumber { get; set; }

        public short SecurityLevel { get; set; }

        public int Privileges { get; set; }

        public string EmailAddress { get; set; }

        public int FailedLogonAttempts { get; set; }

        public decimal MaxOverShortAmount { get; set; }

        public double MaxOverShortPercent { get; set; }

        public int OverShortLimitType { get; set; }

        public String Telephone { get; set; }

        public DateTime? PasswordChangedDate { get; set; }

        public bool PasswordResetFlag { get; set; }

        public bool Inactive { get; set; }

        public int POSTaskpad { get; set; }

        public int CashierId { get; set; }

        public int FailedLoginCounter { get; set; }

        public DateTime LastAttempt { get; set; }

        public bool Lockout { get; set; }

        public decimal MaximumDiscountPercent { get; set; }

        public string MaximumDiscount { get; set; }

        public bool? CanEditItemDescription { get; set; }

        public bool? NotAcceptOutOfStockItem { get; set; }

        public bool? DoNotAllowToReturnOrVoidEntriesFromTransaction { get; set; }

        public bool? DoNotAllowToAccessTheActionButton { get; set; }

        public int? LoginRoleID { get; set; }

        public int? StoreManagerRoleID { get; set; }

        public string StoreManagerRoleCode { get; set; }

        public string StoreManagerRolePrivileges { get; set; }

    }

    /// <summary>
    /// Exported to MEF composition under IPasswordHistory; holds one password entry and when it was
    /// last updated.
    /// </summary>
    [Export(typeof(IPasswordHistory))]
    public class PasswordHistoryModel : BaseModel, IPasswordHistory
    {
        public int ID { get; set; }

        public string Password { get; set; }

        public DateTime? LastUpdated { get; set; }
    }
}
