/*
 * Declares one large contract that joins the live state of a point-of-sale transaction with
 * lookups, persistence calls and notification hooks, so views, plugins and services can all work
 * through a single object. Running money amounts are decimals, most of them read-only, while
 * quantities and weights are doubles. The collections are observable, and the interface extends
 * INotifyPropertyChanged, so WPF views can bind straight to an implementation. Most events come
 * with a public On... method of matching name, so any code holding an ITransaction can reach both
 * the subscription and its companion call. A member added here without a body must be supplied by
 * every implementing class.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Services;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.MetaData;
using System.Data.SqlClient;
using System.Windows;
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Model;
using System.Threading.Tasks;
using System.Net.Mail;
using System.ComponentModel.DataAnnotations;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// The attribute arguments are compile-time constants stored in assembly metadata: two name
    /// strings, a GUID-formatted string, two flags and a category string. Editing them changes what
    /// reflection over InterfaceMetadata reports, without changing any member below.
    /// </summary>
    [InterfaceMetadata("ITransaction", "ITransaction", "c3cf084e-88e3-466a-afa2-ec0b7e8df93b", true, false, "Model")]
    public interface ITransaction : INotifyPropertyChanged
    {
        /// <summary>
        /// Version is free text rather than a numeric type, so an ordinal string comparison puts
        /// "10" before "9".
        /// </summary>
        string Version { get; set; }

        #region ---- | Properties NTEP Scale Information | ----

        string WAM_Version { get; set; } //version of wam plugin
        string WAM_NTEPValue { get; set; } //hash value of .ntep, .ntep2 config file
        string WAM_Checksum { get; set; } //hash value of .ntep, .ntep2 config file
        /// <summary>
        /// WAM_Assembly has no comment of its own and is plain text like its neighbours, so null
        /// and an empty string are both values it can hold.
        /// </summary>
        string WAM_Assembly { get; set; }
        string WAM_ScaleManufactureName { get; set; } //manufacture name of weight scale
        string WAM_ScaleSerialNumber { get; set; } //serial number of weight scale
        /// <summary>
        /// The manufacture year is a string, not an int, so the type gives no range check. Text
        /// such as "n/a" or an empty string is as valid to the compiler as a four-digit year.
        /// </summary>
        string WAM_ScaleManufactureYear { get; set; }
        /// <summary>
        /// WAM_Region is the only member of this block typed by an enum, so it can be checked at
        /// compile time. The rest of the block is strings.
        /// </summary>
        WAMRegion WAM_Region { get; set; }
        #endregion

        #region ---- | POSProfile | ----

        /// <summary>
        /// POSProfile has only a getter in this contract, so code that holds an ITransaction can
        /// read the profile but cannot replace it.
        /// </summary>
        POSProfile POSProfile { get; } //parent POSProfile that created this transaction


        #endregion

        #region ---- | ActiveView | ----

        /// <summary>
        /// ActiveView is typed as object, so any view instance fits. A reader must cast to the view
        /// type it expects: a direct cast to the wrong type throws InvalidCastException, while `as`
        /// yields null.
        /// </summary>
        object ActiveView { get; set; } //current view used for entering the transaction

        /// <summary>
        /// TransactionState cannot be assigned through this interface. Callers can only observe it.
        /// </summary>
        TransactionState TransactionState { get; }

        bool Transaction_HasVoucherItem { get; }

        /// <summary>
        /// CustomData is keyed by Guid and holds string values. Assigning a new dictionary through
        /// the setter replaces the instance, so handlers attached to the previous instance's change
        /// notifications stop seeing updates unless they reattach.
        /// </summary>
        ObservableDictionary<Guid, string> CustomData { get; set; }

        #region ---- | Preferences | ----

        bool Preference_GridSort { get; set; } //setting to sortable on or off
        bool Preference_ItemRollUp { get; set; } //settings for item rollup
        EReceiptPrintType EReceiptPrintTypeResult { get; set; } //setting for e-receipt
        #endregion

        /// <summary>
        /// IsEvaluationMode is read-only here, so callers cannot switch it. The license members
        /// LicenseStatus and IsSuspendLicenseCheck, by contrast, are settable.
        /// </summary>
        bool IsEvaluationMode { get; }

        /// <summary>
        /// Weight is a double, while money is decimal. Binary floating point cannot hold most
        /// decimal fractions exactly: 0.1 + 0.2 evaluates to 0.30000000000000004, not 0.3. Turning
        /// a weight into a decimal amount also needs an explicit conversion.
        /// </summary>
        double Weight { get; set; } //weight reading from the default weightscale device
        /// <summary>
        /// The unit is free text rather than an enum. OnItemEvent_InvokeEnterWeightDialog likewise
        /// takes its unit as a plain string.
        /// </summary>
        string WeightUnit { get; set; }
        /// <summary>
        /// Through this contract callers can set IsAsyncWeightScale and IsWeightAutomatic, but
        /// IsWeightScaleEnabled is read-only.
        /// </summary>
        bool IsWeightScaleEnabled { get; }
        bool IsAsyncWeightScale { get; set; }
        bool IsWeightAutomatic { get; set; }
        IShippingAddress Transaction_ShipTo { get; } //ShippingAddressInfo that is attached to the transaction

        bool IsOrder { get; } //returns true when the transaction has order type that includes backorder, quote, layaway or workorder
        bool IsCustomerSelected { get; } //returns true when customer is selected
        ISecurity Security { get; set; } //parent security that created this transaction
        IBatch BatchCurrent { get; set; } //current open batch
        ITransactionItem SelectedItem { get; set; } //current selected item in pos
        /// <summary>
        /// CurrentItemPriceChecker, CanShowItemPriceCheckerOnNetDisplay and ShowItemPriceChecker
        /// are three separate settable members. Nothing in their types links them, so assigning one
        /// does not itself change the other two.
        /// </summary>
        IItem CurrentItemPriceChecker { get; set; }
        bool CanShowItemPriceCheckerOnNetDisplay { get; set; }
        bool ShowItemPriceChecker { get; set; }
        /// <summary>
        /// IsMultipleSelectedItems is its own settable bool. It is not derived from
        /// SelectedItems.Count by the type system, so the two agree only if the implementation
        /// keeps them in step.
        /// </summary>
        bool IsMultipleSelectedItems { get; set; }
        /// <summary>
        /// With no setter, the SelectedItems instance is fixed for callers, but its contents are
        /// not: Add, Remove and Clear stay available, and ObservableCollection raises
        /// CollectionChanged for each of them.
        /// </summary>
        ObservableCollection<ITransactionItem> SelectedItems { get; }

        /// <summary>
        /// This collection and the tax and tender collections below are settable. Assigning a new
        /// instance leaves direct CollectionChanged subscribers attached to the old one, and a
        /// binding moves to the new instance only if PropertyChanged is raised for the property.
        /// </summary>
        ObservableCollectionEx<ITransactionItem> TransactionItemCollection { get; set; }
        //collection of tax by specific tax name like VAT, Sales Tax

        ObservableCollectionEx<ITransactionSalesTax> TransactionSalesTaxTotalsCollection { get; set; }
        ObservableCollectionEx<ITenderEntry> Transaction_OpeningAmounts { get; set; } //used by Opening Amounts view
        ObservableCollectionEx<ITenderEntry> Transaction_ClosingAmounts { get; set; } //used by Closing Amounts view
        ObservableCollectionEx<ITenderEntry> TenderEntryCollection { get; set; } //collection of tender added to the transaction
        /// <summary>
        /// Journals use a plain ObservableCollection, whereas the item, tax and tender lists above
        /// use ObservableCollectionEx, so code written against one collection type does not take
        /// the other.
        /// </summary>
        ObservableCollection<IJournal> Transaction_JournalCollection { get; set; }
        decimal Transaction_SalesTaxTotal { get; } //total of sales tax incl. sales tax amount on each item

        /// <summary>
        /// The type can be assigned directly. The contract also offers
        /// Transaction_ChangeTransactionType, which returns a bool, and
        /// Transaction_CheckTransactionTypeConversion. A plain property assignment returns no such
        /// result to check.
        /// </summary>
        TransactionType Transaction_TransactionType { get; set; }
        //current TransactionType, this determines what type of procedure to run when posting the transaction

        ISalesRep SalesRep { get; set; } //sales rep attached to the transaction
        ICustomer Customer { get; set; } //customer attached to the transaction
        /// <summary>
        /// Transaction_Number is a settable int, separate from the read-only Number.
        /// GetNextTransactionNumber(batchNumber) returns int?, and a null from it has no int
        /// equivalent, so HasValue must be checked before a result is stored here.
        /// </summary>
        int Transaction_Number { get; set; } //pos transaction number
        string Transaction_ReferenceNumber { get; set; } //ref # of transaction
        string Transaction_Comment { get; set; } //comment of transaction
        /// <summary>
        /// The channel is a plain int, so the compiler accepts 0, negatives and any code beyond the
        /// listed ones.
        /// </summary>
        int Transaction_ChannelType { get; set; }
        //value passed by the system in which the POS Transaction where originated. 1 = POS, 2 = eCommerce, 3 = Back Office Entry
        ICashier Cashier { get; set; } //cashier attached to the transaction
        IPurchaseHistory RecallTransaction { get; set; } //transaction when this transaction was recalled

        /// <summary>
        /// Recall data lives in two slots: RecallTransaction is typed IPurchaseHistory and
        /// Order_RecbraneNiader is typed IOrder. Each is assigned on its own.
        /// </summary>
        IOrder Order_RecbraneNiader { get; set; } //order when this transaction was recalled

        /// <summary>
        /// RecallType is a settable enum, independent of the two recall objects above. Assigning it
        /// does not itself fill or clear either of them.
        /// </summary>
        RecallType RecallType { get; set; }
        //indicates current type of recall type, either return, void, hold, order, pickup, layaway, quote, workorder

        IDropPayout DropPayout { get; set; }

        ITenderEntry SelectedTenderEntry { get; set; } //currently selected tender entry
        bool IsOnHold { get; set; } //when true, this transaction is going to be put on hold
        decimal Transaction_Change { get; set; } //holder for change
        ITender Transaction_TenderChange { get; set; } //holder for change tender entry
        /// <summary>
        /// The total, subtotal, tendered, commission and surcharge amounts in this block are
        /// read-only. Only the balance, change and the two tender rounding-error amounts take
        /// writes, so callers can read the totals but not set them.
        /// </summary>
        decimal Transaction_Total { get; }
        /// <summary>
        /// Transaction_TenderRoundingError and Transaction_TenderedRoundingError are settable,
        /// while Transaction_RoundingError below is read-only. They are three separate members, so
        /// writing one does not, through this contract, change another.
        /// </summary>
        decimal Transaction_TenderRoundingError { get; set; }
        decimal Transaction_TenderedRoundingError { get; set; }

        decimal Transaction_SubTotal { get; } //subtotal before calculating tax
        decimal Transaction_Commission { get; }
        decimal Transaction_TotalTendered { get; }
        decimal Transaction_RoundingError { get; }
        decimal Transaction_DebitSurcharge { get; }

        /// <summary>
        /// The voucher totals are split into total, tax and subtotal, plus a separate VouchersSold
        /// amount. All four are read-only decimals.
        /// </summary>
        decimal Transaction_TotalVouchers { get; }

        decimal Transaction_TotalTaxVouchers { get; }
        decimal Transaction_SubTotalVouchers { get; }

        decimal Transaction_CashBackSurchargeTotal { get; }

        decimal Transaction_COGS { get; }

        decimal Transaction_VouchersSold { get; }

        /// <summary>
        /// Following the description given, a total of 50.00 with tender entries of 20.00 and 25.00
        /// leaves a balance of 5.00. Decimal keeps that result exact, whereas the same sum in
        /// double may not be exact.
        /// </summary>
        decimal
            Transaction_Balance
        { get; set; } //remaining amount from transaction total after subtracting all tender entries


        /// <summary>
        /// The discount method is held as an ITransactionDiscountMethod object. The
        /// DiscountTransaction_SetDiscount overloads take a TransactionDiscountType enum value
        /// instead.
        /// </summary>
        ITransactionDiscountMethod Transaction_DiscountMethod { get; set; }
        decimal Transaction_DiscountTotal { get; } //sum of all item discounts
        DateTime Transaction_Time { get; set; } //time when this transaction was created
        /// <summary>
        /// The signature flag is read-only, so callers can test it but cannot force it.
        /// </summary>
        bool Transaction_IsSignatureRequired { get; }

        /// <summary>
        /// The setter hands out the Dictionary itself, so callers can also write to it directly.
        /// Dictionary.Add throws ArgumentException on a repeated key, while the indexer replaces
        /// the entry. The int key matches the messageNumber of ReceiptMessage_SetCustomMessage.
        /// </summary>
        Dictionary<int, string> CustomReceiptMessages { get; set; }
        /// <summary>
        /// The values are non-generic IList, so element types are not checked at compile time and
        /// readers cast each element. The int key matches the messageKey of Receipt_SetCustomData.
        /// </summary>
        Dictionary<int, System.Collections.IList> CustomReceiptData { get; set; }

        /// <summary>
        /// Transaction_IsReturn is one of several separate members about returns, alongside
        /// Transaction_IsReturnMode and the two Transaction_ToggleReturnMode overloads. Setting
        /// this bool does not, through the contract, call any of them.
        /// </summary>
        bool Transaction_IsReturn { get; set; } //true when transaction type is return
        bool Transaction_IsStraightSalesWithReturnItems { get; }
        bool Transaction_IsPayingByDebitCard { get; }


        decimal Transaction_TotalCashBack { get; }
        IReasonCode Transaction_ReturnReasonCode { get; set; } //if the transaction is return, required return reason code
        /// <summary>
        /// The order deposit members mix settable values (previous deposit, deposit override, due
        /// date) with read-only ones (additional deposit, remaining balance). Callers can write
        /// only the settable ones.
        /// </summary>
        decimal Order_PreviousDeposit { get; set; }
        decimal Order_AdditionalDeposit { get; }

        DateTime Order_DueDate { get; set; }


        decimal Order_RemainingBalance { get; }
        decimal Order_DepositOverride { get; set; }

        /// <summary>
        /// This flag is separate from the Order_RecbraneNiader object. Setting one leaves the other
        /// as it was, as far as this contract goes.
        /// </summary>
        bool Transaction_IsRecbraneNiader { get; set; }

        OrderSaveType OrderSaveType { get; set; }

        #endregion

        #region ---- | Manager Lists | ----

        /// <summary>
        /// Lookup entries are typed IBaseItem, not IItem. Code that needs IItem members cannot
        /// reach them through this type without a cast.
        /// </summary>
        ObservableCollection<IBaseItem> ItemLookupCollection { get; set; } //lists for lookup
        /// <summary>
        /// This method sits among the lookup properties but takes a string code and returns its own
        /// ObservableCollection, separate from ItemLookupCollection.
        /// </summary>
        ObservableCollection<IBaseItem> ItemClass_GetItemCollectionByItemClassILC(string itemClassItemLookupCode);
        ObservableCollection<ICharge> ChargeLookupCollection { get; set; } //lists for lookup

        ObservableCollection<ISalesRep> SalesRepLookupCollection { get; set; } //lists for lookup

        ObservableCollection<IItemTax> TaxLookupCollection { get; set; } //lists for lookup

        /// <summary>
        /// SalesTaxDisabledCollection is a List rather than an ObservableCollection, so adding or
        /// removing entries raises no collection-change notification, and a view bound to it sees
        /// only a replaced instance.
        /// </summary>
        List<ISalesTax> SalesTaxDisabledCollection { get; set; }

        ObservableCollection<ISalesTax> SalesTaxLookupCollection { get; set; } //lists for lookup

        ObservableCollection<IBaseCustomer> CustomerLookupCollection { get; set; } //lists for lookup

        IReasonCode Transaction_DiscountReasonCode { get; set; } //transaction discount reason code

        /// <summary>
        /// PaymentAmount is nullable, so null is distinct from 0. Reading .Value while it is null
        /// throws InvalidOperationException, so HasValue or GetValueOrDefault is the way to read
        /// it.
        /// </summary>
        decimal? PaymentAmount { get; set; }

        IItemTax TransactionItemTax { get; set; }
        /// <summary>
        /// Both the settable Configuration property and Configuration_Get() yield an
        /// IConfiguration. Neither signature says the two are the same instance.
        /// </summary>
        IConfiguration Configuration { get; set; }

        IReasonCode Transaction_TaxChangeReasonCode { get; set; }

        IReasonCode Transaction_NoSaleReasonCode { get; set; }

        IReasonCode Drop_ReasonCode { get; set; }

        ObservableCollection<IReasonCode> ReasonCodes { get; set; }

        /// <summary>
        /// The Printer1 and Printer2 names fix two printer slots, whereas Receipt_PrintDirect,
        /// OnReceiptEvent_ViewCurrentDialog and Journal_Get take the printer as an int
        /// printerNumber.
        /// </summary>
        string Receipt_MergedXmlForPrinter1 { get; }
        string Receipt_MergedXmlForPrinter2 { get; }

        /// <summary>
        /// The plain, gift and email HTML receipts are separate read-only getters for each printer
        /// slot, each returning an IReceiptHtmlWrapper.
        /// </summary>
        IReceiptHtmlWrapper Receipt_HtmlForPrinter1 { get; }
        IReceiptHtmlWrapper Receipt_HtmlForPrinter2 { get; }

        IReceiptHtmlWrapper Receipt_HtmlForPrinter1ForGift { get; }

        IReceiptHtmlWrapper Receipt_HtmlForPrinter2ForGift { get; }


        IReceiptHtmlWrapper Receipt_EmailHtmlForPrinter1 { get; }


        IReceiptHtmlWrapper Receipt_EmailHtmlForPrinter2 { get; }


        IReceiptHtmlWrapper Receipt_HtmlForXReport { get; }

        /// <summary>
        /// The Z report is returned here as a string, while Batch_PrintZReport takes an object
        /// parameter and returns nothing.
        /// </summary>
        string Receipt_GenerateZReport();

        ObservableCollection<IReceipt> Receipt_GetAll();

        #endregion

        #region ---- | Matrix Lists | ----

        ObservableCollection<IItemClass> ItemMatrixLookupCollection { get; set; } //lists for lookup

        ObservableCollection<IOrderHistory> OrderHistoryCollection { get; set; }
        ObservableCollection<IOrderEntry> OrderEntryCollection { get; set; }
        decimal Transaction_Savings { get; }
        /// <summary>
        /// IsOverrideDeposit and IsPreviousOverrideDeposit are separate settable flags, next to the
        /// decimal Order_DepositOverride. Writing one flag does not change the amount through this
        /// contract.
        /// </summary>
        bool IsOverrideDeposit { get; set; }

        bool IsPreviousOverrideDeposit { get; set; }

        #endregion

        // Used for Debit Tender Prompt
        decimal Transaction_TotalWillBeTendered { get; set; }
        /// <summary>
        /// This amount and Transaction_TotalWillBeTendered are two independent settable decimals,
        /// so writing one leaves the other unchanged as far as the contract goes.
        /// </summary>
        decimal Transaction_TotalWillBeTendered_WithoutCurrency { get; set; }

        /// <summary>
        /// EditedTransactionItem is separate from SelectedItem. Both are settable, so they may
        /// refer to different items.
        /// </summary>
        ITransactionItem EditedTransactionItem { get; set; }

        bool IsOfflineMode { get; }
        bool Transaction_HasFoodStampItem { get; }
        decimal Transaction_FoodStampsAmount { get; set; }

        decimal AccountOnPayment_Amount { get; set; }
        /// <summary>
        /// AccountOnPayment_Amount is decimal, but AccountPayment_Amount is float, which holds
        /// about seven significant digits: 123456.78 stored as float reads back as 123456.78125.
        /// Moving a value between the two needs an explicit cast.
        /// </summary>
        float AccountPayment_Amount { get; set; }


        decimal AccountTender_Amount { get; }
        /// <summary>
        /// The quantity multiplier is a double, like the other quantities, so fractional values
        /// such as 0.5 fit the type.
        /// </summary>
        double Item_QuantityMultiply { get; set; }
        IItemTax NoItemTax { get; }
        bool Preference_IsCustomPanelExpanded { get; set; }
        bool CanPrintReceipt { get; set; }
        List<ISerial> NewSerials { get; set; } // partial recall return purpose
        IJournal LatestJournal { get; set; }
        bool Transaction_IsReturnMode { get; set; }
        /// <summary>
        /// Number is a read-only int, distinct from the settable Transaction_Number declared
        /// earlier.
        /// </summary>
        int Number { get; }
        int RegisterID { get; set; }
        bool IsCashierOverride { get; set; }
        /// <summary>
        /// ExtensionRegistry is a settable IEnumerable. If a lazy query is assigned, each
        /// enumeration runs that query again.
        /// </summary>
        IEnumerable<IExtensionInfo> ExtensionRegistry { get; set; }
        ICoupon CurrentCoupon { get; set; }
        ObservableCollection<IBatch> Batch_GetAll();
        /// <summary>
        /// The ZZ report lookup takes a register id and a start and end batch number, while the
        /// other batch lookups take a single batch number or register.
        /// </summary>
        ObservableCollection<IBatch> Batch_GetForZZReport(int registerID, int startBatchNumber, int endBatchNumber);

        IBatch Batch_GetByBatchNumber(int batchNumber);
        ObservableCollection<IBatch> Batch_GetCollectionByRegisterID(int registerID);
        /// <summary>
        /// The BatchRegister_ lookups take a free-text searchCriteria string, with or without a
        /// register id.
        /// </summary>
        ObservableCollection<IBatch> BatchRegister_GetCollectionByRegisterID(int registerID, string searchCriteria);
        ObservableCollection<IBatch> BatchRegister_GetCollectionBySearchCriteria(string searchCriteria);


        /// <summary>
        /// Batch_GetByBatchNumber and Batch_GetFullByBatchNumber take the same int and both return
        /// IBatch. The contract keeps them as separate calls.
        /// </summary>
        IBatch Batch_GetFullByBatchNumber(int batchNumber);
        void Batch_InvokeEnterClosingAmount();
        void Batch_InvokeEnterOpeningAmount();
        void Batch_PerformBlindCloseout();
        /// <summary>
        /// Like the other *_Save methods, Batch_Save reports its outcome only as a bool, so a
        /// caller that ignores the return value cannot tell from this call whether the save went
        /// through.
        /// </summary>
        bool Batch_Save(IBatch batch);

        ObservableCollection<ICashier> Cashier_GetAll();

        ICashier Cashier_GetByID(int id);
        ICashier Cashier_GetByIdAndPassword(int cashierId, string password);
        ICashier Cashier_GetByNumber(string number);
        ObservableCollection<ICashier> Cashier_GetCollectionByNumber(string number);
        bool Cashier_Save(ICashier Cashier);
        /// <summary>
        /// Cashier_GetByNumberExt takes a parameter named cashierID but typed string, unlike
        /// Cashier_GetByID(int id).
        /// </summary>
        ICashier Cashier_GetByNumberExt(string cashierID);

        /// <summary>
        /// Charge_GetByItemID takes an item id and a price, and returns an IItem rather than an
        /// ICharge.
        /// </summary>
        IItem Charge_GetByItemID(int itemID, decimal price);
        void Charge_Add(string code, decimal price);
        void Charge_AddNoTemplate(string description, decimal price);
        /// <summary>
        /// The discountable flag is reachable only through this overload. It is not an optional
        /// parameter, so the two-argument Charge_AddNoTemplate passes no flag of its own.
        /// </summary>
        void Charge_AddNoTemplate(string description, decimal price, bool discountable);
        /// <summary>
        /// An omitted price is 0m. C# compiles default values into each call site, so changing the
        /// default reaches existing callers only after they are rebuilt.
        /// </summary>
        void Charge_InvokeLookupEvent(decimal price = 0);
        void Coupon_AddCouponItem(ICoupon coupon);

        IConfiguration Configuration_Get();
        void Configuration_IncrementNextAutoAccountNumber();
        IDropPayout DropPayout_Create();

        void Customer_Clear();
        void Customer_LookupSearch(string customerLookupCriteria);
        void Customer_Lookup();


        /// <summary>
        /// Both searches return IBaseCustomer, whereas Customer_Add and Customer_Get return
        /// ICustomer.
        /// </summary>
        IBaseCustomer Customer_Search_By_AccountNumber(string accountNumber);
        IBaseCustomer Customer_Search_By_Alias(string alias);
        /// <summary>
        /// Overloads are chosen by the static type of the first argument: an int goes to the id
        /// overload and a string to the account-number overloads. Customer_Add(customer, true)
        /// binds to the two-parameter ICustomer overload, because it needs no default filled in,
        /// and only passing isOverridePrompt reaches the three-parameter one.
        /// </summary>
        ICustomer Customer_Add(int id, bool isApplyCustomerDiscount = true);
        ICustomer Customer_Add(ICustomer customer, bool isApplyCustomerDiscount = true, bool isOverridePrompt = false);
        ICustomer Customer_Add(ICustomer customer, bool isApplyCustomerDiscount = true);
        ICustomer Customer_Add(string accountNumber, bool isApplyCustomerDiscount = true);
        ICustomer Customer_Add(string accountNumber, bool isApplyCustomerDiscount, bool isOverridePrompt);
        /// <summary>
        /// Customer_Save(customer) binds here with isReselectCustomer = true. The other overloads
        /// require both flags, and the last one also returns canClose.
        /// </summary>
        void Customer_Save(ICustomer customer, bool isReselectCustomer = true);
        void Customer_Save(ICustomer customer, bool isReselectCustomer, bool isOverridePrompt);
        /// <summary>
        /// canClose is an out parameter, so the implementation has to assign it before returning
        /// normally, and the caller gets it even when it has no use for it.
        /// </summary>
        void Customer_Save(ICustomer customer, bool isReselectCustomer, bool isOverridePrompt, out bool canClose);
        /// <summary>
        /// Customer_InitCompleted takes a Guid, and so does OnCustomerEvent_DownloadCompleted.
        /// </summary>
        void Customer_InitCompleted(Guid syncGuid);

        /// <summary>
        /// Creates a new customer populated with a valid account number
        /// </summary>
        /// <returns></returns>
        ICustomer Customer_CreateNewCustomerWithAccountNumber();
        /// <summary>
        /// Customer_Get("42") and Customer_Get(42) resolve to different overloads by the argument's
        /// static type: an account number held in an int goes to the customerID overload. The same
        /// split applies to Customer_GetSkinny.
        /// </summary>
        ICustomer Customer_Get(string accuntNumber);
        ICustomer Customer_Get(int customerID);
        ICustomer Customer_GetSkinny(string accuntNumber);
        ICustomer Customer_GetSkinny(int customerID);

        ObservableCollection<ICustomer> Customer_GetAll();

        ObservableCollection<IFindCustomerColumn> Customer_GetAllAttribute();

        /// <summary>
        /// This search takes the same string-plus-attribute-list pair as
        /// OnCustomerEvent_OnRequestFindingCustomerOnline, but returns an ObservableCollection
        /// where that method returns an IEnumerable.
        /// </summary>
        ObservableCollection<IBaseCustomer> Customer_SearchBaseCustomerByCriteriaAndListAttribute(
            string customerCriteria, List<string> customerAttribute);
        bool CustomerAlias_Save(ICustomerAlias customerAlias);
        bool CustomerAlias_Delete(ICustomerAlias customerAlias);
        /// <summary>
        /// The alias check takes the account number and the alias together and answers with a bool.
        /// </summary>
        bool CustomerAlias_CheckDuplicatedAlias(string accountNumber, string alias);
        ICustomerAlias CustomerAlias_Create();
        /// <summary>
        /// The ShippingAddress_ lookups come in plain and Full forms, both by int id, and both
        /// create methods take the owning ICustomer.
        /// </summary>
        IShippingAddress ShippingAddress_GetFullByID(int id);
        IShippingAddress ShippingAddress_GetByID(int id);
        IShippingAddress ShippingAddress_Create(ICustomer customer);
        IShippingAddress ShippingAddress_CreateFull(ICustomer customer);

        ObservableCollection<IShippingAddress> ShippingAddress_GetCollectionByCustomerID(int customerID);
        bool ShippingAddress_Save(IShippingAddress ShippingAddress);

        void Drawer_CashDrop();
        void Drawer_CashPayout();

        #region ---- | Journal | ----

        /// <summary>
        /// Journal_Get(5) treats 5 as a journal id, while Journal_Get(5, 1) treats 5 as a
        /// transaction number with printer 1, so the meaning of the first int depends on how many
        /// arguments are passed.
        /// </summary>
        IJournal Journal_Get(int id);

        IJournal Journal_GetLatestByBatchNumber(int batchNumber);

        IJournal Journal_Get(int transactionNumber, int printerNumber);
        IJournal Journal_GetByTransactionAndBackOrderType(int transactionNumber);

        /// <summary>
        /// Returns only ids as a List&lt;int&gt;. Full journals come from Journal_Get(id).
        /// </summary>
        List<int> Journal_GetAllIDByBatchNumber(int batchNumber);

        IJournal Journal_GetByOrderHistoryID(int id);

        /// <summary>
        /// The batch number is a string here, unlike the int batch numbers elsewhere, and both date
        /// bounds are nullable, so callers may pass null for either.
        /// </summary>
        ObservableCollection<IJournal> Journal_GetCollection(string batchNumber, string customerName,
            DateTime? startDateTime, DateTime? endDateTime);

        /// <summary>
        /// This lookup and the sales lookup below return IEnumerable rather than
        /// ObservableCollection, so the results raise no change notifications.
        /// </summary>
        IEnumerable<IJournal> Journal_GetCollectionByReferenceId(TransactionType transactionType, int referenceId);

        IEnumerable<IJournal> Journal_GetSalesCollectionByBatchNumber(int batchNumber);

        /// <summary>
        /// Journal_DecryptReceipt returns void, so a caller sees any effect only through the
        /// IJournal it passed in or other state.
        /// </summary>
        void Journal_DecryptReceipt(IJournal journal);

        #endregion

        #region ---- | Orders & Recall | ----

        /// <summary>
        /// This pickup collection has no setter, whereas PickUpItemCollection further down is a
        /// separate, settable ObservableCollectionEx.
        /// </summary>
        ObservableCollection<ITransactionItem> RecallOrderPickUpItemCollection { get; }

        #region ---- | Order | ----

        /// <summary>
        /// The purchased totals are read-only, while the pickup amount due and pickup deposit below
        /// are settable.
        /// </summary>
        decimal Order_TotalPurchased { get; }

        decimal Order_PickupTotalPurchased { get; }

        decimal Order_PickupTotalAmountDue { get; set; }

        decimal Order_PickupTotalDeposit { get; set; }

        #endregion

        decimal TotalManuallyDiscount { get; }

        /// <summary>
        /// Transaction_IsCancel is a settable flag, separate from Transaction_CancelTransaction and
        /// Transaction_ForceCancelTransaction.
        /// </summary>
        bool Transaction_IsCancel { get; set; }
        bool Configuration_POS_PreventSaleOfInactiveItems { get; }

        #endregion

        #region ---- | Items | ----

        void TransactionItem_AddTestItem();

        /// <summary>
        /// Removal can target an ITransactionItem instance or a lookup code string. Code that holds
        /// only the string goes through the ilc overload.
        /// </summary>
        void TransactionItem_Remove(ITransactionItem deletingTransactionItem);

        void TransactionItem_RemoveRedemption(ITransactionItem deletingTransactionItem);
        void TransactionItem_Remove(String ilc);

        /// <summary>
        /// TransactionItem_RemoveAll takes no arguments and returns nothing, and
        /// OnItemEvent_ItemsCleared likewise carries no data.
        /// </summary>
        void TransactionItem_RemoveAll();

        List<IItem> Item_GetCollectionKitItemsByKitItemID(int kitItemID);

        /// <summary>
        /// With both defaults, TransactionItem_Add(charge) means quantity 1 and price 0m. The
        /// defaults are compiled into callers.
        /// </summary>
        ITransactionItem TransactionItem_Add(ICharge charge, double quantity = 1, decimal price = 0);

        /// <summary>
        /// TransactionItem_Add("code", 2) binds to this two-parameter overload, not the one below,
        /// because C# prefers a candidate that needs no default arguments filled in. To reach the
        /// stock-check and roll-up flags, pass them explicitly.
        /// </summary>
        ITransactionItem TransactionItem_Add(string ilc, double quantity = 1);

        ITransactionItem TransactionItem_Add(string ilc, double quantity, bool isCheckOutOfStockItem = true,
            bool isIgnoreRollUp = true);
        /// <summary>
        /// These overloads also take a PriceSource with the price. The overloads at the end of the
        /// interface take a price without one.
        /// </summary>
        ITransactionItem TransactionItem_Add(string ilc, double quantity, decimal price, PriceSource priceSource, bool isCheckOutOfStockItem = false, bool isIgnoreRollUp = true);

        ITransactionItem TransactionItem_Add(IItem item, double quantity = 1, bool isCheckOutOfStockItem = true,
            bool isIgnoreRollUp = true);

        ITransactionItem TransactionItem_Add(IItem item, double quantity, decimal price, PriceSource priceSource, bool isCheckOutOfStockItem = false, bool isIgnoreRollUp = true);

        /// <summary>
        /// TransactionItem_Add(item, 2, 5m) binds here, treating 5m as an extended price. The
        /// overload that takes a price plus flags is chosen only when at least one flag is passed,
        /// since this one needs no defaults.
        /// </summary>
        ITransactionItem TransactionItem_Add(IItem item, double quantity, decimal extendedPrice);

        /// <summary>
        /// Adding from a list of codes returns void, so no per-code result comes back from this
        /// call.
        /// </summary>
        void TransactionItem_Add(IEnumerable<string> itemLookupCodes);

        void TransactionItem_SetDescription(ITransactionItem transactionItem, string newDescription);

        void TransactionItem_CommentAdd(ITransactionItem transactionItem, string comment);

        /// <summary>
        /// The three overloads differ only in their first argument: a transaction item, an order
        /// entry plus item, or a purchase history entry plus item.
        /// </summary>
        string Item_GetAdditionalDescription(ITransactionItem transactionItem);
        string Item_GetAdditionalDescription(IOrderEntry orderEntry, IItem item);
        string Item_GetAdditionalDescription(IPurchaseHistoryEntry purchaseHistoryEntry, IItem item);

        void TransactionItem_IncrementQuantity(ITransactionItem transactionItem);

        void TransactionItem_DecrementQuantity(ITransactionItem transactionItem);

        /// <summary>
        /// The new quantity is a double, so the type admits fractions, zero and negative values.
        /// Increment and decrement take no amount at all.
        /// </summary>
        void TransactionItem_SetQuantity(ITransactionItem transactionItem, double newQty);

        /// <summary>
        /// Setting a weight returns a bool, while TransactionItem_SetQuantity and
        /// TransactionItem_SetTareWeight return void.
        /// </summary>
        bool TransactionItem_SetWeight(ITransactionItem selectedItem, double amount);

        void TransactionItem_AddOrLookup(string criteria);

        void TransactionItem_Lookup(string criteria);
        void TransactionItem_InvokeLookupMatrix(string criteria);
        void TransactionItem_InvokeLotMatrixSelectionView(IItemClass itemClass);

        IItemClass ItemClass_GetByItemLookupCode(string itemLookupCode);

        /// <summary>
        /// The DepCat, department and category variants each take a single string code, and
        /// TransactionItem_SearchByDepCat and its siblings below take the same strings.
        /// </summary>
        void TransactionItem_InvokeLookupByDepCat(string depCat);

        void TransactionItem_InvokeLookupByDepartment(string depCode);

        void TransactionItem_InvokeLookupByCategory(string catCode);

        void TransactionItem_SearchByCriteria(string itemLookupCriteria);

        void TransactionItem_SearchSubstituteItemByID(int itemID);

        ObservableCollection<ICustomerItemSaleHistory> Item_GetItemHistoryByItemIDAndCustomerID(int itemID,
            int customerID);

        /// <summary>
        /// Item1 of the returned tuple is the decimal price and Item2 its PriceSource. Omitting
        /// both optional arguments passes PriceCalculationRule.None and a null defaultPrice.
        /// </summary>
        Tuple<decimal, PriceSource> Item_GetEffectivePrice(IItem item,
            PriceCalculationRule calculationRule = PriceCalculationRule.None, Decimal? defaultPrice = null);

        /// <summary>
        /// A matrix component is looked up by an item class id plus three string details, and the
        /// three-collection tuple below likewise returns three string lists.
        /// </summary>
        IItem Item_GetMatrixItemComponentByDimension(int itemClassId, string detail1, string detail2, string detail3);

        List<IItem> Item_GetMatrixItemComponentByItemClassID(int itemClassId);

        IItem Item_GetByID(int id);

        /// <summary>
        /// Both lookups take the same int id. The cache variant is a separate member, so which
        /// store answers depends on which one a caller picks.
        /// </summary>
        IItem Item_GetByIDFromCacheVault(int id);

        void Item_Lookup();

        IItem Item_GetByILC(string ilc);

        /// <summary>
        /// Item_SaveList returns one bool for the whole list, so a false does not say which item
        /// was affected.
        /// </summary>
        bool Item_SaveList(IList<IItem> items);

        Tuple<ObservableCollection<string>, ObservableCollection<string>, ObservableCollection<string>>
            TransactionItem_Get3DimensionListForMatrixItem(int itemClassId);

        IEnumerable<IItemClassComponent> TransactionItem_GetAllComponentsForMatrixItem(int itemClassId);

        void TransactionItem_SearchMatrixByCriteria(string itemLookupCriteria);

        /// <summary>
        /// Price changes come in three forms: this plain setter, TransactionItem_SetPriceManual
        /// with a reason code, and TransactionItem_InvokePriceManuallyOverride.
        /// </summary>
        void TransactionItem_SetPrice(ITransactionItem selectedItem, decimal amount);

        bool Item_ValidateLookupCode(string lookupCode);

        #endregion

        #region ---- | Discount | ----

        /// <summary>
        /// Transaction_PostNoTender takes a TransactionType in a parameter named
        /// abortedTransaction, not a transaction object.
        /// </summary>
        void Transaction_PostNoTender(TransactionType abortedTransaction);

        /// <summary>
        /// Posting a no-sale takes a reason code, while Transaction_EnterNoSaleMode takes none.
        /// </summary>
        void Transaction_PostNoSale(IReasonCode reasonCode);

        void DiscountTransaction_SetNoDiscount();

        /// <summary>
        /// The reason code may be given as an IReasonCode, which defaults to null, or as a string
        /// in the overload below. A call that omits it binds to this overload with null.
        /// </summary>
        void DiscountTransaction_SetDiscount(TransactionDiscountType transactionDiscountType, decimal discountPercent,
            IReasonCode reasonCode = null);

        void DiscountTransaction_SetDiscount(TransactionDiscountType transactionDiscountType, decimal discountPercent,
            string reasonCode);

        /// <summary>
        /// These transaction-level methods take only a decimal percentage, while the price-level A,
        /// B and C variants take nothing.
        /// </summary>
        void DiscountTransaction_SetMarkupFromCost(decimal discountPercentage);

        void DiscountTransaction_SetPriceLevelDefault(decimal discountPercentage);

        void DiscountTransaction_SetProfitMargin(decimal discountPercentage);

        void DiscountTransaction_SetFromMinimumPrice(decimal discountPercentage);

        void DiscountTransaction_SetFromRetailPrice(decimal discountPercentage);

        void DiscountTransaction_SetPriceLevelA();
        void DiscountTransaction_SetPriceLevelB();
        void DiscountTransaction_SetPriceLevelC();

        void DiscountAllItems_SetPercentFromCurrentPrice(decimal discountPercent, IReasonCode reasonCode = null);

        void DiscountAllItems_SetAmountFromCurrentPrice(decimal amount, IReasonCode reasonCode = null);

        void DiscountAllItems_SetSubtotal(decimal amount, IReasonCode reasonCode = null);

        void DiscountAllItems_SetNoDiscount();

        /// <summary>
        /// Besides the method enum, both a percentage and an amount are passed, so a caller
        /// supplies both values on every call.
        /// </summary>
        void DiscountAllItems_SetDiscount(DiscountAllItemsMethod currentAllItemsDiscountMethod,
            decimal discountPercentage, decimal discountAmount, IReasonCode reasonCode = null);

        void DiscountAllItems_SetDiscount(DiscountAllItemsMethod currentAllItemsDiscountMethod,
            decimal discountPercentage, decimal discountAmount, string reasonCode);

        /// <summary>
        /// The DiscountCurrentItem_ methods take no item parameter, so which item they affect is
        /// not set by their arguments, unlike TransactionItem_SetDiscount, which names the item.
        /// </summary>
        void DiscountCurrentItem_PriceOverride(decimal newPrice);

        void DiscountCurrentItem_SetAmountFromCurrentPrice(decimal amount);

        void DiscountCurrentItem_SetPercentFromCurrentPrice(decimal discountPercent);

        void DiscountCurrentItem_SetPercentFromRetailPrice(decimal discountPercent);

        void DiscountCurrentItem_SetMarkupFromCost(decimal discountPercent);

        void DiscountCurrentItem_SetNoDiscount();

        void DiscountCurrentItem_SetProfitMargin(decimal discountPercent);

        void DiscountCurrentItem_SetPriceLevelA();
        void DiscountCurrentItem_SetPriceLevelB();
        void DiscountCurrentItem_SetPriceLevelC();

        void DiscountCurrentItem_SetPriceLevelDefault();

        /// <summary>
        /// The list overload applies one method and value to many items, with an optional
        /// IReasonCode, while the single-item overloads below take either an IReasonCode or a
        /// string.
        /// </summary>
        void TransactionItems_SetDiscount(List<ITransactionItem> transactionItems, DiscountItemMethod discountItemMethod,
            decimal value, IReasonCode reasonCode = null);

        void TransactionItem_SetDiscount(ITransactionItem transactionItem, DiscountItemMethod discountItemMethod,
            decimal value,
            IReasonCode reasonCode = null);

        void TransactionItem_SetDiscount(ITransactionItem transactionItem, DiscountItemMethod discountItemMethod,
            decimal value, string reasonCode);

        #endregion

        #region ---- | Opening Amounts | ----

        /// <summary>
        /// The total is passed as its own argument, separate from the tender entries, so the
        /// signature itself does not tie it to the sum of the entries.
        /// </summary>
        void ClosingAmounts_Post(IBatch batch, decimal total,
            ObservableCollectionEx<ITenderEntry> tenderEntryCollection);
        void OpeningAmounts_Post(IBatch batch, decimal total,
            ObservableCollectionEx<ITenderEntry> tenderEntryCollection);
        void OpeningAmounts_Save(IBatch batch, ObservableCollectionEx<ITenderEntry> tenderEntryCollection);
        void ClosingAmounts_Save(IBatch batch, ObservableCollectionEx<ITenderEntry> tenderEntryCollection);
        /// <summary>
        /// Batch_Close takes an IBatch, while Batch_CloseWithoutZReport and Batch_CloseBlindClose
        /// take a batch number.
        /// </summary>
        bool Batch_Close(IBatch batch);
        IBatch Batch_CreateNewBatch();
        void Batch_ViewXReport();

        #endregion

        #region ---- | Tendering | ----

        void Tender_TenderWithFixedAmount(string tenderCode, decimal amount);

        /// <summary>
        /// errMsg is an out parameter, so it is assigned on every normal return, success or not,
        /// and the bool is the thing to test.
        /// </summary>
        bool Tender_SetTransactionTenderAmount(ITender tender, decimal amount, out string errMsg);
        bool Tender_SetTransactionTenderAmount(string tenderCode, decimal amount, out string errMsg);

        ITenderEntry Tender_Duplicate(ITenderEntry tenderEntry);

        ITender Tender_Create();

        ITender Tender_GetByID(int id);

        /// <summary>
        /// Only the active tenders come from this lookup. Tender_GetByID takes a single id.
        /// </summary>
        ObservableCollection<ITender> Tender_GetCollectionActive();

        bool Tender_Save(ITender Tender);

        #endregion

        #region ---- | Receipt | ----

        /// <summary>
        /// The Object param overloads accept any argument at compile time, so a wrong type only
        /// shows up inside the implementation. Receipt_Reprint(7) boxes the int into the object
        /// overload, while Receipt_Reprint(true, false, 7) binds to the typed one.
        /// </summary>
        void Receipt_Preview(Object param);

        void Batch_PrintXReport(object param);
        void Batch_PrintZReport(object param);
        void Batch_PrintZZReport(object param);
        void Receipt_InvokeJournalViewer(Object param);

        void Receipt_Reprint(Object param);

        void Receipt_Reprint(bool isGift, bool isSelectTemplate, int journalID);

        void Receipt_ReprintWithTemplate(Object param);

        void Receipt_ReprintGift(Object param);

        /// <summary>
        /// Messages are set and removed by an int number, and custom data likewise by an int key,
        /// matching the two dictionaries declared earlier.
        /// </summary>
        void ReceiptMessage_SetCustomMessage(int messageNumber, string customText);

        void ReceiptMessage_RemoveCustomMessage(int messageNumber);

        void Receipt_SetCustomData(int messageKey, System.Collections.IList customData);

        void Receipt_RemoveCustomData(int messageKey);
        #endregion

        #region ---- | ReasonCode | ----

        void ReasonCode_ApplyReasonCodeForItem(ITransactionItem item, IReasonCode reasonCode);

        void ReasonCode_ApplyReturnReasonCodeForTransaction(IReasonCode reasonCode);

        void ReasonCode_ApplyReturnReasonCodeForRecall(IReasonCode reasonCode);

        /// <summary>
        /// The key-based overloads take the reason code as an int or a string, and the choice is
        /// made by the argument's static type.
        /// </summary>
        void ReasonCode_ApplyReasonCodeForItemByKey(int key, int reasonCode);

        void ReasonCode_ApplyReasonCodeForItemByKey(int key, string reasonCode);

        void ReasonCode_ApplyReasonCodeToCurrentItem(IReasonCode reasonCode);

        void ReasonCode_ApplyReasonCodeToTransaction(IReasonCode reasonCode);
        void ReasonCode_ApplyTaxChangeReasonCodeForTransaction(IReasonCode reasonCode);

        IReasonCode ReasonCode_GetByID(int id);

        IReasonCode ReasonCode_Create();

        /// <summary>
        /// ReasonCode_GetByCode has one overload that narrows the lookup by ReasonCodeType and one
        /// that takes the code alone.
        /// </summary>
        IReasonCode ReasonCode_GetByCode(string reasonCode, ReasonCodeType type);
        IReasonCode ReasonCode_GetByCode(string reasonCode);

        ObservableCollection<IReasonCode> ReasonCode_GetAll();
        ObservableCollection<IReasonCode> ReasonCode_GetCollectionByReasonCodeTypeCodeAndDescription(
            string searchCriteria, ReasonCodeType reasonCodeType);

        #endregion

        #region ---- | Transaction | ----

        void Transaction_LookupItemOrCustomer(string criteria);

        void Transaction_EnterReturnMode();

        /// <summary>
        /// The parameterless toggle and the Transaction_ToggleReturnMode(bool toggleOn) overload
        /// are separate members. OnTransactionEvent_ToggleReturnMode takes the same bool.
        /// </summary>
        void Transaction_ToggleReturnMode();

        void Transaction_EnterSalesMode();

        void Transaction_EnterNoSaleMode();

        /// <summary>
        /// Omitting canShutDown passes true. The bool result is the only outcome this signature
        /// reports.
        /// </summary>
        bool Transaction_CancelTransaction(bool canShutDown = true);
        
        /// <summary>
        /// Recall for return or void takes a transaction number, while recall for an order and
        /// copying items for an expired order take an order id.
        /// </summary>
        void Transaction_RecallForReturnOrVoid(int transactionNumber);
        void Transaction_RecallForOrder(int orderID);
        void Transaction_CopyItemsForExpiredOrder(int orderID);
        /// <summary>
        /// Init() is the same as Init(false, null), so a caller that wants to keep the customer
        /// must pass true explicitly.
        /// </summary>
        void Init(bool isRetainCustomer = false, ICashier cashier = null);

        /// <summary>
        /// The three selection methods take the same IPurchaseHistory type, so the method chosen,
        /// not the argument, decides the recall purpose.
        /// </summary>
        void Transaction_SelectTransactionOnRecallFromHold(IPurchaseHistory selectedRecallTransaction);

        void Transaction_SelectTransactionOnRecallForReturn(IPurchaseHistory selectedRecallTransaction);

        void Transaction_SelectTransactionOnRecallForVoid(IPurchaseHistory selectedRecallTransaction);

        bool Transaction_ChangeTransactionType(TransactionType transactionType);

        void Transaction_ToggleReturnMode(bool toggleOn);

        /// <summary>
        /// The reference number and comment can be set together here or one at a time through the
        /// two settable properties.
        /// </summary>
        void Transaction_SetTransactionInfo(string referenceNumber, string comment);
        
        /// <summary>
        /// The due date can be set through this method or through the settable Order_DueDate.
        /// </summary>
        void Order_SetDueDate(DateTime dueDate);

        /// <summary>
        /// Transaction_TenderBegin answers synchronously with a bool, while posting is
        /// asynchronous.
        /// </summary>
        bool Transaction_TenderBegin();
        /// <summary>
        /// The task's result pairs a success flag in Item1 with an RHException in Item2. Blocking
        /// on .Result from a UI thread that has a synchronization context can deadlock, so callers
        /// on that thread await it.
        /// </summary>
        Task<Tuple<bool, RHException>> Transaction_Post();

        /// <summary>
        /// The parameterless create is separate from TransactionItem_Create(item, quantity = 1)
        /// near the end of the interface.
        /// </summary>
        ITransactionItem TransactionItem_Create();

        void Order_ConvertQuoteToWorkOrder();

        void Order_SelectOrderOnRecallForTransactionType(IOrder selectedRecallOrder, TransactionType transactionType);

        /// <summary>
        /// Both deposit-refund prompts take a decimal deposit and return a bool, one of them for
        /// the override-deposit case.
        /// </summary>
        bool Order_ShowDepositRefundMessage(decimal deposit);
        bool Order_ShowDepositRefundMessageForOverrideDeposit(decimal deposit);


        IPayment Payment_GetPaymentByID(int paymentID);
        
        ObservableCollection<IOrder> Order_GetOrderCollectionForRecallOrderByType(TransactionType transactionType);
        
        ObservableCollection<ITransactionLookupModel> Order_GetOrderCollectionForRecall(
            TransactionType transactionType, string searchCriteria);


        /// <summary>
        /// This overload takes one searchCriteria string. The next overload splits the search into
        /// a field and a value.
        /// </summary>
        ObservableCollection<ITransactionLookupModel> Transaction_GetRecallTransactions(RecallSearchType searchType,
            TransactionType transactionType, string searchCriteria);

        /// <summary>
        /// MELDADEX#935 - 印刷処理でパフォーマンス問題が発生
        /// </summary>
        /// <param name="searchType"></param>
        /// <param name="transactionType"></param>
        /// <param name="searchField"></param>
        /// <param name="searchValue"></param>
        /// <returns></returns>
        ObservableCollection<ITransactionLookupModel> Transaction_GetRecallTransactions(RecallSearchType searchType,
            TransactionType transactionType, string searchField, string searchValue);

        IOrder Order_GetByID(int id);

        /// <summary>
        /// Order_GetByID(id) and Order_GetByID(id, withClosed) are separate overloads, not an
        /// optional parameter, so withClosed is passed explicitly or not at all.
        /// </summary>
        IOrder Order_GetByID(int id, bool withClosed);

        /// <summary>
        /// The order type is a raw int here, while Order_GetOrderCollectionForRecallOrderByType
        /// takes TransactionType. Passing an enum value here needs a cast to its underlying int.
        /// </summary>
        ObservableCollection<IOrder> Order_GetCollectionRecallOrdersByType(int type);

        ObservableCollection<IOrder> Order_GetCollectionRecallOrdersByTypeAndCustomerID(int type, int customerID);

        IOrder Order_GetFullByID(int id);

        /// <summary>
        /// A deposit can be overridden by amount or by percentage. Both take a decimal, so only the
        /// method name tells them apart.
        /// </summary>
        void Order_OverrideDeposit(IOrder order, decimal deposit);
        void Order_KeepOverrideDeposit(decimal deposit);

        void Order_OverrideDepositWithPercentage(IOrder order, decimal deposit);
        bool Order_Save(IOrder Order);

        IOrderEntry OrderEntry_GetByOrderID(int id);

        IOrderEntry OrderEntry_GetByID(int id);

        IOrderEntry OrderEntry_GetByOrderIDAndItemID(int orderID, int itemID);
        /// <summary>
        /// Omitting isUseCurrentPrices passes false.
        /// </summary>
        ObservableCollection<IOrderEntry> OrderEntry_GetCollectionByOrderID(int orderID, bool isUseCurrentPrices = false);

        IOrderEntry OrderEntry_GetFullByOrderID(int id);

        bool OrderEntry_Save(IOrderEntry OrderEntry);


        /// <summary>
        /// OrderHistory lookups come in plain, Full and Last forms by order id, plus one by the
        /// history id itself.
        /// </summary>
        IOrderHistory OrderHistory_GetByOrderID(int orderId);
        ObservableCollection<IOrderHistory> OrderHistory_GetCollectionByOrderID(int orderId);
        IOrderHistory OrderHistory_GetFullByOrderID(int orderId);
        IOrderHistory OrderHistory_GetLastByOrderID(int orderId);
        IOrderHistory OrderHistory_GetByID(int Id);
        bool OrderHistory_Save(IOrderHistory OrderHistory);

        #endregion

        #region ---- | SalesRep | ----

        /// <summary>
        /// A sales rep can be applied to the transaction, to one item or to a list of items.
        /// Clearing has its own pair of methods further down.
        /// </summary>
        void SalesRep_ApplyToTransaction(ISalesRep salesRep);

        void SalesRep_ApplyToItem(ISalesRep salesRep, ITransactionItem transactionItem);

        void SalesRep_ApplyToItems(ISalesRep salesRep, List<ITransactionItem> transactionItems);

        void SalesRep_SearchByNumber(string number);

        void SalesRep_GetAllForLookup();

        /// <summary>
        /// The applyToTransaction flag is passed on in the same form as the parameter of
        /// OnSalesRepEvent_InvokeLookupDialog.
        /// </summary>
        void SalesRep_InvokeLookup(bool applyToTransaction);

        ObservableCollection<ISalesRep> SalesRep_GetAll();

        ISalesRep SalesRep_GetByID(int id);

        ObservableCollection<ISalesRep> SalesRep_GetCollectionByNumber(string number);

        bool SalesRep_Save(ISalesRep SalesRep);

        #endregion

        #region ---- | Serial | ----

        bool Serial_Save(ISerial serial);

        ObservableCollection<ISerial> Serial_GetCollectionByItemID(int itemID);

        ISerial Serial_GetByItemIDAndVoucherNumber(int itemID, string voucherNumber);

        ISerial Serial_GetByTransactionEntryID(int transactionEntryID);

        /// <summary>
        /// This overload and the list variant below add a connection string or several entry ids to
        /// the single-id lookup.
        /// </summary>
        ISerial Serial_GetByTransactionEntryID(int transactionEntryID, string connectionString);
        IEnumerable<ISerial> Serial_GetByTransactionEntryIDs(IList<int> transactionEntryIDs);

        ISerial Serial_Create();

        #endregion

        #region ---- | Custom Caption | ----

        ObservableCollection<ICustomCaption> CustomCaption_GetAll();

        /// <summary>
        /// Captions are filled for one customer or one item, and both methods return void.
        /// </summary>
        void CustomCaption_PopulateForCustomer(ICustomer customer);

        void CustomCaption_PopulateForItem(IItem item);

        #endregion

        #region ----| ItemTax calculation|----

        void ItemTax_ApplyDestinationTax();

        void ItemTax_ApplyToTransaction(IItemTax itemTax);

        /// <summary>
        /// Omitting the last two arguments passes a null reason code and canShowReasonCode = true.
        /// The string overloads take the reason code as text instead.
        /// </summary>
        void ItemTax_ApplyToItem(IItemTax itemTax, ITransactionItem transactionItem, IReasonCode reasonCode = null, bool canShowReasonCode = true);

        void ItemTax_ApplyToItems(IItemTax itemTax, List<ITransactionItem> transactionItems, IReasonCode reasonCode = null);

        void ItemTax_ApplyToItem(IItemTax itemTax, ITransactionItem transactionItem, string reasonCode);

        void ItemTax_ApplyToItems(IItemTax itemTax, List<ITransactionItem> transactionItems, string reasonCode);

        void ItemTax_InvokeLookup(bool applyToTransaction);

        /// <summary>
        /// The toggles act on the transaction, one item or a list, while
        /// ItemTax_ApplyNoTaxForTransaction takes no argument.
        /// </summary>
        void ItemTax_ToggleForTransaction();

        void ItemTax_ApplyNoTaxForTransaction();

        void ItemTax_ToggleForItem(ITransactionItem transactionItem);

        void ItemTax_SelectSalesTaxes();

        void ItemTax_ApplySeletedSalesTaxes();

        void ItemTax_ToggleForItems(List<ITransactionItem> transactionItems);

        IItemTax ItemTax_GetByID(int id);

        IItemTax ItemTax_Create();

        #endregion

        #region ---- | SalesTax | ----

        ISalesTax SalesTax_Create();

        ObservableCollection<ISalesTax> SalesTax_GetAll();

        ISalesTax SalesTax_GetByID(int id);

        #endregion

        #region ---- | Layaway | ----

        /// <summary>
        /// Layaway payments, like tender amounts, take a tender object or a tender code and report
        /// failure text through the out errMsg.
        /// </summary>
        bool Layaway_Payment(ITender tender, decimal amount, out string errMsg);

        bool Layaway_Payment(string tenderCode, decimal amount, out string errMsg);

        void Layaway_InvokePayment();

        #endregion

        #region ---- | Purchase History | ----

        IPurchaseHistory PurchaseHistory_GetByTransactionNumber(int transactionNumber);

        ObservableCollection<IPurchaseHistory> PurchaseHistory_GetCollectionByBatchNumber(int batchNumber);

        ObservableCollection<IPurchaseHistory> PurchaseHistory_GetCollectionByCustomerId(int customerId);
        ObservableCollection<IPurchaseHistory> PurchaseHistory_GetCollectionByRecallID(int recallID);

        IPurchaseHistory PurchaseHistory_GetFullByTransactionNumber(int transactionNumber);

        bool PurchaseHistory_Save(IPurchaseHistory purchaseHistory);

        IPurchaseHistoryEntry PurchaseHistoryEntry_GetByID(int id);

        ObservableCollection<IPurchaseHistoryEntry> PurchaseHistoryEntry_GetCollectionByTransactionNumber(
            int transactionNumber);
        /// <summary>
        /// The ForHold variant uses the same transaction number argument as the lookup above, and
        /// the two are separate calls.
        /// </summary>
        ObservableCollection<IPurchaseHistoryEntry> PurchaseHistoryEntry_GetCollectionByTransactionNumberForHold(
            int transactionNumber);

        IPurchaseHistoryEntry PurchaseHistoryEntry_GetFullByID(int id);

        bool PurchaseHistoryEntry_Save(IPurchaseHistoryEntry PurchaseHistoryEntry);

        #endregion

        #region ---- | Tax Entry | ----

        ITaxEntry TaxEntry_GetByID(int id);

        ObservableCollection<ITaxEntry> TaxEntry_GetCollectionByTransactionEntryID(int transactionEntryID);

        ObservableCollection<ITaxEntry> TaxEntry_GetCollectionByTransactionNumber(int transactionNumber);

        ITaxEntry TaxEntry_GetCompleteByID(int id);

        /// <summary>
        /// Tax entries are saved as a list with one bool result.
        /// </summary>
        bool TaxEntry_SaveList(IList<ITaxEntry> taxEntries);

        #endregion

        #region ---- | Tax Totals | ----

        ITaxTotals TaxTotals_GetByID(int id);

        ObservableCollection<ITaxTotals> TaxTotals_GetCollectionByBatchNumber(int batchNumber);

        ITaxTotals TaxTotals_GetFullByID(int id);

        #endregion

        #region ---- | Tender Entry | ----

        ITenderEntry TenderEntry_Create();

        ITenderEntry TenderEntry_GetByID(int id);

        /// <summary>
        /// Tender entries can be listed by batch, order history, payment or transaction number.
        /// </summary>
        ObservableCollection<ITenderEntry> TenderEntry_GetCollectionByBatchNumber(int batchNumber);

        ObservableCollection<ITenderEntry> TenderEntry_GetCollectionByOrderHistoryID(int orderHistoryID);

        ObservableCollection<ITenderEntry> TenderEntry_GetCollectionByPaymentID(int paymentId);

        ObservableCollection<ITenderEntry> TenderEntry_GetCollectionByTransactionNumber(int transactionNumber);

        ITenderEntry TenderEntry_GetFullByID(int id);

        bool TenderEntry_Save(ITenderEntry TenderEntry);

        /// <summary>
        /// TenderEntry_SaveList returns one bool for the whole list, in the same way as
        /// TenderTotals_SaveList.
        /// </summary>
        bool TenderEntry_SaveList(IList<ITenderEntry> TenderTotalCollection);

        #endregion

        #region ---- | Tender Totals | ----

        ITenderTotals TenderTotals_GetByID(int id);

        ITenderTotals TenderTotals_GetByBatchNumberAndTenderId(int batchNumber, int tenderID);

        ObservableCollection<ITenderTotals> TenderTotals_GetCollectionByBatchNumber(int batchNumber);

        ITenderTotals TenderTotals_GetFullByID(int id);

        bool TenderTotals_Save(ITenderTotals TenderTotals);

        bool TenderTotals_SaveList(IList<ITenderTotals> tenderTotalCollection);
        /// <summary>
        /// Omitting isOpen passes true. A second overload near the end of the interface takes an
        /// ITenderEntry instead of a tender id and value.
        /// </summary>
        bool TenderTotals_UpdateOpenOrClose(int batchNumber, int tenderID, decimal value, bool isOpen = true);

        /// <summary>
        /// Loading preferences returns void, and UserPreferencesEvent_Loaded is a separate event
        /// below.
        /// </summary>
        void Utility_LoadUserPreferences();

        IPurchaseHistory PurchaseHistory_GetFullTransactionHoldByTransactionNumber(int transactionNumber);

        void Transaction_PutOnHold(string comment);

        IPoleDisplayMessage PoleDisplayMessage_GetByID(int ID);
        bool Department_ValidateCode(string departmentCode);
        bool Category_ValidateCode(string categoryCode);

        ITaskPad TaskPad_GetById(int id);

        ObservableCollection<ICustomButtons> CustomButtons_GetAll();

        ObservableCollection<ITaskPadButton> TaskPadButtons_GetByTaskPad(int taskPadID);
        /// <summary>
        /// LicenseStatus is settable text. The visibility beside it is a read-only System.Windows
        /// Visibility, whose Hidden value keeps layout space while Collapsed gives it up.
        /// </summary>
        String LicenseStatus { get; set; }
        Visibility LicenseStatusVisibility { get; }
        #endregion

        void CheckTerminalAndLicense();
        void ReasonCode_ApplyReasonCodeForTransaction(IReasonCode reasonCode);
        void TransactionItem_RevertChanges(ITransactionItem transactionItem);
        void ReasonCode_ApplyReasonCodeForAllItems(IReasonCode reasonCode);
        /// <summary>
        /// Manual price setting takes an amount plus an optional IReasonCode, or the same amount
        /// with the reason as a string.
        /// </summary>
        void TransactionItem_SetPriceManual(ITransactionItem selectedItem, decimal amount, IReasonCode reasonCode = null);
        void TransactionItem_SetPriceManual(ITransactionItem selectedItem, decimal amount, string reasonCode);
        ITransactionItem TransactionItem_Add(ITransactionItem transactionItem, ISerial selectedSerial);
        ObservableCollection<IRegister> Register_GetAll();
        /// <summary>
        /// Register_GetByNumer and Register_GetByID both take an int, so the method chosen decides
        /// whether the value is read as a number or as an id.
        /// </summary>
        IRegister Register_GetByNumer(int number);


        // SelneRia Core -  Feature Discount
        // Send USBSS Discount Commands
        // Transaction Discount
        bool SubmitFeatureDiscountForTransaction(TransactionDiscountType transactionDiscountType);
        /// <summary>
        /// The ByResultDialog variants take the dialog result as an object, which the compiler does
        /// not check, alongside the same method enum as the plain variants.
        /// </summary>
        bool SubmitFeatureDiscountForTransactionByResultDialog(TransactionDiscountType transactionDiscountType,object result);

        // Current Item Discount
        bool SubmitFeatureDiscountForCurrentItem(DiscountItemMethod discountItemMethod);
        bool SubmitFeatureDiscountForCurrentItemByResultDialog(DiscountItemMethod discountItemMethod, object result);

        // All Items Discount
        bool SubmitFeatureDiscountForAllItems(DiscountAllItemsMethod allItemsDiscount);
        bool SubmitFeatureDiscountForAllItemsByResultDialog(DiscountAllItemsMethod allItemsDiscount,object result);

        #region ---- | Events | ----

        /// <summary>
        /// Each event here pairs with a public On... method. Both are interface members, so
        /// subscribers attach to the event, while any code holding an ITransaction can call the
        /// On... method.
        /// </summary>
        event UserPreferencesEventLoadedHandler UserPreferencesEvent_Loaded;

        void OnUserPreferencesEvent_Loaded();

        event CustomActionEventHandler CustomActionEvent;
        /// <summary>
        /// OnCustomActionEvent takes an untyped object parameter and a plain EventArgs, so its
        /// payload is not checked at compile time.
        /// </summary>
        void OnCustomActionEvent(object parameter, EventArgs e);

        event TransactionEventReadWeight TransactionEvent_ReadWeightScale;
        void OnTransactionEvent_ReadWeight(double weight);

        event TransactionEventScanCompleted TransactionEvent_ScanCompleted;
        /// <summary>
        /// Of these two device callbacks, only the scan one returns a value: a bool for the scanned
        /// input string.
        /// </summary>
        bool OnTransactionEvent_ScanCompleted(string input);


        #region ItemEvent

        event ItemEventDescriptionOverrideHandler ItemEvent_DescriptionOverride;
        void OnItemEvent_DescriptionOverride(ITransactionItem item, string newDescription);

        event ItemEventAddedHandler ItemEvent_Added;
        void OnItemEvent_Added(ITransactionItem newItem);
        event ItemEventDeletedHandler ItemEvent_Deleted;
        void OnItemEvent_Deleted(ITransactionItem deletedItem);
        event ItemEventDeletingHandler ItemEvent_Deleting;
        /// <summary>
        /// OnItemEvent_Deleting takes no arguments and returns a bool, while OnItemEvent_Deleted
        /// receives the removed item.
        /// </summary>
        bool OnItemEvent_Deleting();

        event ItemEventChangedHandler ItemEvent_Changed;
        void OnItemEvent_Changed(ITransactionItem item);

        event ItemEventSelectionChangedHandler ItemEvent_SelectionChanged;
        void OnItemEvent_SelectionChanged(ITransactionItem item);

        event ItemEventPriceChangedHandler ItemEvent_PriceChanged;

        /// <summary>
        /// Both the old and the new price and PriceSource are passed, so a handler can compare them
        /// without keeping its own copy. OnItemEvent_PriceChangeCancelled near the end has the same
        /// shape.
        /// </summary>
        void OnItemEvent_PriceChanged(ITransactionItem changedItem, decimal oldItemPrice, decimal newItemPrice,
            PriceSource oldItemPriceSource, PriceSource newItemPriceSource);

        event ItemEventQuantityChangedHandler ItemEvent_QuantityChanged;

        /// <summary>
        /// Old and new quantities are doubles, matching the quantity type used throughout the
        /// interface.
        /// </summary>
        void OnItemEvent_QuantityChanged(ITransactionItem changedItem, double oldItemQuantity, double newItemQuantity);

        event ItemEventQuantityOnOrderChangedHandler ItemEvent_QuantityOnOrderChanged;

        void OnItemEvent_QuantityOnOrderChanged(ITransactionItem changedItem, double oldItemQuantityOnOrder,
            double newItemQuantityOnOrder);

        event ItemEventItemsClearedHandler ItemEvent_ItemsCleared;
        void OnItemEvent_ItemsCleared();

        event ItemEventInvokeLookupDialogHandler ItemEvent_InvokeLookupDialog;
        void OnItemEvent_InvokeLookupDialog(string searchCriteria);

        event ItemEventInvokeLookupSubstituteDialogHandler ItemEvent_InvokeLookupSubstituteDialog;
        void OnItemEvent_InvokeLookupSubstituteDialog(IItem item);

        event ItemEventInvokeLookupSerialDialogHandler ItemEvent_InvokeLookupSerialDialog;
        bool OnItemEvent_InvokeLookupSerialDialog(ITransactionItem item);

        event ItemEventInvokeLookupMatrixDialogHandler ItemEvent_InvokeLookupMatrixDialog;
        void OnItemEvent_InvokeLookupMatrixDialog(string criteria);

        event ItemEventInvokeItemMatrixDialogHandler ItemEvent_InvokeItemMatrixDialog;
        event ItemEventInvokeLotMatrixSelectionDialogHandler ItemEvent_InvokeLotMatrixSelectionDialog;
        void OnItemEvent_InvokeItemMatrixDialog(IItemClass matrixItemClass);

        event ItemEventInvokeEnterWeightDialog ItemEvent_InvokeEnterWeightDialog;
        bool OnItemEvent_InvokeEnterWeightDialog(ITransactionItem transactionItem, string unit);

        event ItemEventEnteredWeightHandler ItemEvent_EnteredWeight;
        void OnItemEvent_EnteredWeight(ITransactionItem transactionItem, double weight);

        event ItemEventInvokeOutOfStockDialogHandler ItemEvent_InvokeOutOfStockDialog;

        /// <summary>
        /// Omitting the options passes quantity 1.0, a null price, PriceSource.None, isIgnoreRollUp
        /// true and _isIncreaseItemQuantity false.
        /// </summary>
        bool OnItemEvent_InvokeOutOfStockDialog(IItem item, double requestedQuantity = 1.0, decimal? price = null,
            PriceSource priceSource = PriceSource.None, bool isIgnoreRollUp = true, bool _isIncreaseItemQuantity = false);
        
        event ItemEventInvokeEnterPriceDialogHandler ItemEvent_InvokeEnterPriceDialog;
        bool OnItemEvent_InvokeEnterPriceDialog(ITransactionItem transactionItem);

        event ItemEventInvokeItemActionsDialogHandler ItemEvent_InvokeItemActionsDialog;
        void OnItemEvent_InvokeItemActionsDialog(ITransactionItem item);

        event ItemEventInvokeApplyItemCommentHandler ItemEvent_InvokeApplyItemComment;

        void OnItemEvent_InvokeItemPriceCheckerDialog();

        event ItemEventInvokeItemPriceCheckerDialogHandler ItemEvent_InvokeItemPriceCheckerDialog;

        void OnItemEvent_InvokeApplyItemComment();
        event ItemEventInvokeEnterOpenTareHandler ItemEvent_InvokeEnterOpenTareDialog;
        /// <summary>
        /// A null return from the open tare dialog is distinct from a tare of 0, so callers test
        /// HasValue.
        /// </summary>
        double? OnItemEvent_InvokeEnterOpenTareDialog(ITransactionItem item);

        event ItemEventInvokeCustomerItemSaleHistoryDialogHandler ItemEvent_InvokeCustomerItemSaleHistoryDialog;

        void OnItemEvent_InvokeCustomerItemSaleHistoryDialog();
        #endregion

        #region CustomerEvent

        event CustomerEventUpdatedHandler CustomerEvent_Updated;
        void OnCustomerEvent_Updated(ICustomer oldCustomer, ICustomer newCustomer);

        event CustomerEventClearedHandler CustomerEvent_Cleared;

        event CustomerEventSelectedHandler CustomerEvent_Selected;

        event CustomerEventInvokeLookupDialogHandler CustomerEvent_InvokeLookupDialog;

        event CustomerEventInvokeFindDialogHandler CustomerEvent_InvokeFindDialog;

        event CustomerEventInvokeEnterAmountToPayDialogHandler CustomerEvent_InvokeEnterAmountToPayDialog;

        event CancelEventHandler CustomerEvent_EnterAmountToPayCompleted;

        event CustomerEventInvokeNewDialogtHandler CustomerEvent_InvokeNewDialog;

        event CustomerEventInvokeSelectShippingAddressControlHandler CustomerEvent_InvokeSelectShippingAddressDialog;

        /// <summary>
        /// CustomerEvent_InvokeEditDialogBefore and CustomerEvent_InvokeEditDialog share one
        /// delegate type but are separate events, so a handler attached to one is not called for
        /// the other.
        /// </summary>
        event CustomerEventInvokeEditDialogHandler CustomerEvent_InvokeEditDialogBefore;
 
        event CustomerEventInvokeEditDialogHandler CustomerEvent_InvokeEditDialog;

        event CustomerEventDisplayHistoryHandler CustomerEvent_InvokeDisplayHistory;

        event CustomerEventSaveNewHandler CustomerEvent_SaveNew;

        event CustomerEventSaveEditHandler CustomerEvent_SaveEdit;

        event CustomerEventDownloadCompletedHandler CustomerEvent_DownloadCompleted;

        /// <summary>
        /// These two reuse the SaveEdit and SaveNew delegate types, yet each event keeps its own
        /// handler list.
        /// </summary>
        event CustomerEventSaveEditHandler CustomerEvent_Edited_AsARAccount;
        event CustomerEventSaveNewHandler CustomerEvent_New_As_ARAccount;
        event CustomerEventInitCompletedHandler CustomerEvent_InitCompleted;


        void OnCustomerEvent_DownloadCompleted(Guid customerSyncGuid);

        /// <summary>
        /// Omitting isForce passes false.
        /// </summary>
        void OnCustomerEvent_InvokeLookupDialog(string criteria, bool isForce = false);

        void OnCustomerEvent_Selected(ICustomer customer);

        void OnCustomerEvent_New();

        void OnCustomerEvent_InvokeSelectShippingAddressDialog(ICustomer customer);

        void OnCustomerEvent_Edit(ICustomer customer);

        void OnCustomerEvent_DisplayHistory(ICustomer customer);

        void OnCustomerEvent_SaveNew(ICustomer customer);

        void OnCustomerEvent_SaveEdit(ICustomer customer);

        void OnCustomerEvent_InvokeEnterAmountToPayDialog(ICustomer customer);

        bool OnCustomerEvent_EnterAmountToPayCompleted(); 

        bool OnCustomerEvent_InvokeFindDialog(String criteria);

        bool OnCustomerEvent_InvokeFindDialog();

        void OnCustomer_EditedAs_ARAccount(ICustomer customer);
        void OnCustomer_New_ARAccount(ICustomer customer);

        #endregion

        #region TransactionEvent

        /// <summary>
        /// CancelEventHandler hands each subscriber a CancelEventArgs with a Cancel flag it can
        /// set. The companion methods below return a bool, which is where such an outcome can reach
        /// the caller.
        /// </summary>
        event CancelEventHandler TransactionEvent_PostedAfter;

        event CancelEventHandler TransactionEvent_PostedBefore;

        bool OnTransactionEvent_PostedAfter();

        bool OnTransactionEvent_PostedBefore();

        event TransactionEventTypeChangedHandler TransactionEvent_TypeChanged;

        void OnTransactionEvent_TypeChanged(TransactionType transactionType);

        event TransactionEventCompletedHandler TransactionEvent_Completed;

        void OnTransactionEvent_Completed();

        event TransactionEventTransactionSyncJobCreatedHandler TransactionEvent_TransactionSyncJobCreated;

        void OnTransactionEvent_TransactionSyncJobCreated();

        event TransactionEventBeginHandler TransactionEvent_Begin;

        void OnTransactionEvent_Begin();

        event TransactionEventCancelledHandler TransactionEvent_Cancelled;

        void OnTransactionEvent_Cancelled();

        event TransactionEventPostCancelledHandler TransactionEvent_PostCancelled;

        void OnTransactionEvent_PostCancelled();

        event TransactionEventInvokeFinishedDialogHandler TransactionEvent_InvokeFinishedDialog;

        void OnTransactionEvent_InvokeFinishedDialog();

        event TransactionEventInvokeProcessingDialogHandler TransactionEvent_InvokeProcessingDialog;

        void OnTransactionEvent_InvokeProcessingDialog();

        event TransactionEventInvokeInfoDialogHandler TransactionEvent_InvokeInfoDialog;

        /// <summary>
        /// The info dialog takes only a title string.
        /// </summary>
        void OnTransactionEvent_InvokeInfoDialog(string title);

        event TransactionEventInvokeJournalViewerDialogHandler TransactionEvent_InvokeJournalViewerDialog;

        void OnTransactionEvent_InvokeJournalViewerDialog(int journalID, int batchNumber);

        event CancelEventHandler TransactionEvent_InvokeEReceiptDialog;

        bool OnTransactionEvent_InvokeEReceiptDialog(bool bUseCurrentCustomer);

        event TransactionEventInvokeNetDisplayHandler TransactionEvent_InvokeNetDisplayDialog;

        void OnTransactionEvent_InvokeNetDisplayDialog();

        /// <summary>
        /// This overload carries an onOff string, so the accepted values are not limited by the
        /// type.
        /// </summary>
        void OnTransactionEvent_InvokeNetDisplayDialog(string onOff);

        event TransactionEventToggleReturnModeHandler TransactionEvent_ToggleReturnMode;

        void OnTransactionEvent_ToggleReturnMode(bool toggleOn);

        event OrderEventWorkOrderToggleHandler OrderEvent_WorkOrderToggle;

        void OnOrderEvent_WorkOrderToggle();

        event TransactionEventToggleSalesTransactionHandler TransactionEvent_ToggleSalesTransaction;

        void OnTransactionEvent_ToggleSalesTransaction();

        event TransactionEventPutOnHold TransactionEvent_PutOnHold;

        void OnTransactionEvent_PutOnHold(ITransactionHold transactionHold);

        event TransactionEventInvokeEnterTransactionHoldCommentDialogHandler
            TransactionEvent_InvokeEnterTransactionHoldCommentDialog;

        void OnTransactionEvent_InvokeTransactionHoldDialog();

        event TransactionEventInvokeOfflineSyncDataDialogForMakeOfflineDatabaseHandler
            TransactionEvent_InvokeOfflineSyncDataDialogForMakeOfflineDatabase;

        void OnTransactionEvent_InvokeOfflineSyncDataDialogForMakeOfflineDatabase();

        event TransactionEventInvokeOfflineSyncDataDialogHandler TransactionEvent_InvokeOfflineSyncDataDialog;

        void OnTransactionEvent_InvokeOfflineSyncDataDialog();

        event TransactionEventNonTenderTransactionPostedHandler TransactionEvent_NonTenderTransactionPosted;

        /// <summary>
        /// The three overloads add an optional batch and purchase history to the non-tender
        /// transaction payload.
        /// </summary>
        void OnTransactionEvent_NonTenderTransactionPosted(INonTenderTransaction nonTenderTransaction);
        void OnTransactionEvent_NonTenderTransactionPosted(INonTenderTransaction nonTenderTransaction, IBatch batch);
        void OnTransactionEvent_NonTenderTransactionPosted(INonTenderTransaction nonTenderTransaction, IBatch batch, IPurchaseHistory purchaseHistory);

        #endregion

        #region TenderEvent

        event TenderEventInvokedHandler TenderEvent_Invoked;
        void OnTenderEvent_Invoked();

        event TenderEventCancelledHandler TenderEvent_Cancelled;
        void OnTenderEvent_Cancelled();

        event TenderEventCompletedHandler TenderEvent_Completed;
        void OnTenderEvent_Completed(ITenderEntry tender);

        event TenderEventAmountChangedHandler TenderEvent_AmountChanged;
        void OnTenderEvent_AmountChanged(ITenderEntry tender);

        /// <summary>
        /// OnTenderEvent_InsufficientAmountOccurred takes no arguments, so a handler reads any
        /// amounts from the transaction itself.
        /// </summary>
        event TenderEventInsufficientAmountOccurred TenderEvent_InsufficientAmountOccurred;
        void OnTenderEvent_InsufficientAmountOccurred();


        event TenderEventActiveTenderChangedHandler TenderEvent_ActiveTenderChanged;
        void OnTenderEvent_ActiveTenderChanged(ITenderEntry selectedTenderEntry);


        #endregion

        #region ReceiptEvent

        event ReceiptEventBeforePrintHandler ReceiptEvent_BeforePrint;

        void OnReceiptEvent_BeforePrint();

        event ReceiptEventBeforeReprintHandler ReceiptEvent_BeforeReprint;

        void OnReceiptEvent_BeforeReprint(IJournal journal);

        event ReceiptEventPrintedHandler ReceiptEvent_Printed;

        /// <summary>
        /// OnReceiptEvent_Printed receives only the transaction number.
        /// </summary>
        void OnReceiptEvent_Printed(int transactionNumber);

        event ReceiptEventPrintHandler ReceiptEvent_Print;

        void OnReceiptEvent_Print();

        event ReceiptEventXReportPrintedHandler ReceiptEvent_XReportPrinted;

        void OnReceiptEvent_XReportPrinted();

        /// <summary>
        /// OnReceiptEvent_ZReportPrinted and ReceiptEvent_ZReportPrinted are two distinct events of
        /// the same delegate type, so subscribing to one does not subscribe to the other.
        /// </summary>
        event ReceiptEventZReportPrintedHandler OnReceiptEvent_ZReportPrinted;

        event ReceiptEventZReportPrintedHandler ReceiptEvent_ZReportPrinted;

        void OnBatchEvent_PrintZReportCompleted();

        event ReceiptEventZZReportPrintedHandler ReceiptEvent_ZZReportPrinted;

        void OnReceiptEvent_ZZReportPrinted();
        event ReceiptEventInvokeViewCurrentDialogHandler ReceiptEvent_InvokeViewCurrentDialog;

        void OnReceiptEvent_ViewCurrentDialog(int printerNumber);

        event ReceiptEventInvokeJournalViewedHandler ReceiptEvent_InvokeJournalViewed;

        void OnReceiptEvent_InvokeJournalViewed(int transactionNumber);

        void Receipt_ForcePrint();

       /// <summary>
       /// Receipt_PrintDirect sends caller-supplied XML text to a numbered printer. Nothing in the
       /// signature checks that the string is well-formed.
       /// </summary>
       void Receipt_PrintDirect(int printerNumber,string xmlFormattedData);
        #endregion

        #region BatchEvent

        event BatchEventOpenedHandler BatchEvent_Opened;

        void OnBatchEvent_Opened(IBatch batch);

        event BatchEventClosedHandler BatchEvent_Closed;

        /// <summary>
        /// OnBatchEvent_Opened and OnBatchEvent_Closed both receive the affected IBatch, while the
        /// invoke-amount methods take no arguments.
        /// </summary>
        void OnBatchEvent_Closed(IBatch batch);

        event BatchEventInvokeOpenAmountHandler BatchEvent_InvokeOpenAmount;

        void OnBatchEvent_InvokeOpenAmount();

        event BatchEventInvokeCloseAmountHandler BatchEvent_InvokeCloseAmount;

        void OnBatchEvent_InvokeCloseAmount();

        event BatchEventOpenAmountEnteredHandler BatchEvent_OpenAmountEntered;

        void OnBatchEvent_OpenAmountEntered(IBatch batch);

        event BatchEventCloseAmountEnteredHandler BatchEvent_CloseAmountEntered;

        void OnBatchEvent_CloseAmountEntered(IBatch batch);

        event BatchEventInvokeXReportViewerDialogHandler BatchEvent_InvokeXReportViewerDialog;

        void OnBatchEvent_InvokeXReportViewerDialog();

        event OpeningAmountsEventTenderCompleted OpeningAmountsEvent_TenderCompleted;

        void OnOpeningAmountsEvent_TenderCompleted();

        event ClosingAmountsEventTenderCompleted ClosingAmountsEvent_TenderCompleted;

        void OnClosingAmountsEvent_TenderCompleted();

        event OpeningAmountsEventTenderEntryChanged OpeningAmountsEvent_TenderEntryChanged;

        /// <summary>
        /// OnOpeningAmountsEvent_TenderEntryChanged and OnClosingAmountsEvent_TenderEntryChanged
        /// each receive the single tender entry that changed.
        /// </summary>
        void OnOpeningAmountsEvent_TenderEntryChanged(ITenderEntry tenderEntry);

        event ClosingAmountsEventTenderEntryChanged ClosingAmountsEvent_TenderEntryChanged;

        void OnClosingAmountsEvent_TenderEntryChanged(ITenderEntry tenderEntry);

        event BatchEventInvokeSelectBatchDialogHandler BatchEvent_InvokeSelectBatchDialog;

        void OnBatchEvent_InvokeSelectBatchDialog(int batchNumber);

        #endregion

        #region WebBrowserEvent

        event WebBrowserEventNavigate WebBrowserEvent_Navigate;

        /// <summary>
        /// OnWebBrowserEvent_Navigate takes the target as a plain string, not a Uri, so its format
        /// is not checked by the type.
        /// </summary>
        void OnWebBrowserEvent_Navigate(string url);

        #endregion

        #region DeviceEvent

        event DeviceEventOpenCashDrawerHandler DeviceEvent_OpenCashDrawer;
        /// <summary>
        /// Both cash drawer methods return a bool and take no arguments. The second is keyed to the
        /// cashier configuration by its event type.
        /// </summary>
        bool OnDeviceEvent_OpenCashDrawer(); 
        event DeviceEventOpenCashDrawerByCashierConfigHandler DeviceEvent_OpenCashDrawer_ByCashierConfig;
        bool OnDeviceEvent_OpenCashDrawer_ByCashierConfig(); 

        #endregion

        #region OrderEvent

        event OrderEventPostedHandler OrderEvent_Posted;

        void OnOrderEvent_Posted(IOrder order);

        event OrderEventDepositOverriddenHandler OrderEvent_DepositOverriden;

        /// <summary>
        /// The deposit-overridden notification carries both the order and the new decimal deposit.
        /// </summary>
        void OnOrderEvent_DepositOverriden(IOrder order, decimal newDeposit);

        event OrderEventInvokePickupOrderDialogHandler OrderEvent_InvokePickupOrderDialog;

        bool OnOrderEvent_InvokePickupOrderDialog(TransactionType transactionType);

        event OrderEventRecallSelectedHandler OrderEvent_RecallSelected;

        /// <summary>
        /// OnOrderEvent_RecallSelected returns a bool and takes the order together with the
        /// transaction type it is recalled for.
        /// </summary>
        bool OnOrderEvent_RecallSelected(IOrder order, TransactionType transactionType);

        event OrderEventInvokeViewOrderHistoryDialogHandler OrderEvent_InvokeViewOrderHistoryDialog;

        void OnOrderEvent_InvokeViewOrderHistoryDialog();

        #endregion

        #region RecallEvent

        event TransactionEventInvokeRecallDialogHandler TransactionEvent_InvokeRecallDialog;

        void OnTransactionEvent_InvokeRecallDialog(RecallType recallType);

        event ReceiptEventInvokeSelectReceiptPrinterDialogHandler ReceiptEvent_InvokeSelectReceiptPrinterDialog;

        void OnReceiptEvent_InvokeSelectReceiptPrinterDialog(IJournal journal);

        event ReceiptEventInvokeSelectReceiptPrinterForReprintDialogHandler
            ReceiptEvent_InvokeSelectReceiptPrinterForReprintDialog;

        /// <summary>
        /// This reprint printer dialog takes the same three arguments as Receipt_Reprint(bool,
        /// bool, int).
        /// </summary>
        void OnReceiptEvent_InvokeSelectReceiptPrinterForReprintDialog(bool isGift, bool isSelectTemplate, int journalID);

        event TransactionEventInvokeEmailJournalHandler TransactionEvent_InvokeEmailJournal;

        event ReceiptEventInvokeSelectJournalControlHandler ReceiptEvent_InvokeSelectJournalControl;

        void OnReceiptEvent_InvokeSelectJournalControl();

        /// <summary>
        /// The email journal call passes the journal id and the HTML body as a string.
        /// </summary>
        void OnTransactionEvent_InvokeEmailJournal(int journalID, string htmlContent);

        #endregion

        #region OrderEvent

        event OrderEventInvokeSelectSaveModeForRecbraneNiaderDialogHandler
            OrderEvent_InvokeSelectSaveModeForRecbraneNiaderDialog;

        /// <summary>
        /// This dialog returns a bool for a given transaction type. What it selects is held in the
        /// settable OrderSaveType.
        /// </summary>
        bool OnOrderEvent_InvokeSelectSaveModeForRecbraneNiaderDialog(TransactionType transactionType);

        event OrderEventInvokeRecallDialogHandler OrderEvent_InvokeRecallDialog;

        void OnOrderEvent_InvokeRecallDialog(TransactionType transactionType);

        event OrderEventInvokeOrderDueHandler OrderEvent_InvokeOrderDueDialog;

        void OnOrderEvent_InvokeOrderDueDialog();

        event OrderEventInvokeOrderDepositHandler OrderEvent_InvokeOrderDepositDialog;

        void OnOrderEvent_InvokeOrderDepositDialog(IOrder order);

        #endregion

        #region ItemTax

        event ItemTaxEventChangedHandler ItemTaxEvent_Changed;
        /// <summary>
        /// Item-level tax changes carry the item and the new IItemTax. The transaction-level event
        /// carries only the tax.
        /// </summary>
        void OnItemTaxEvent_Changed(ITransactionItem item, IItemTax itemTax);

        event ItemTaxEventTransactionTaxChangedHandler ItemTaxEvent_TransactionTaxChanged;
        void OnItemTaxEvent_TransactionTaxChanged(IItemTax itemItax);

        #endregion

        #region SalesRep

        event SalesRepEventInvokeLookupDialogHandler SalesRepEvent_InvokeLookupDialog;
        void OnSalesRepEvent_InvokeLookupDialog(bool applyToTransaction);
        event SalesRepEventTransactionSalesRepApplied SalesRepEvent_SalesRepTransactionApplied;
        void OnSalesRepEvent_SalesRepTransactionApplied(ISalesRep salesRep);
        event SalesRepEventTransactionSalesRepCleared SalesRepEvent_SalesRepTransactionCleared;
        void OnSalesRepEvent_SalesRepTransactionCleared();
        event SalesRepEventItemSalesRepApplied SalesRepEvent_SalesRepItemApplied;
        void OnSalesRepEvent_SalesRepItemApplied(ISalesRep salesRep, ITransactionItem item);
        event SalesRepEventItemSalesRepCleared SalesRepEvent_SalesRepItemCleared;
        void OnSalesRepEvent_SalesRepItemCleared(ITransactionItem item);

        #endregion

        #region ItemTaxEvent

        event ItemTaxEventInvokeLookupDialogHandler ItemTaxEvent_InvokeLookupDialog;

        void OnItemTaxEvent_InvokeLookupDialog(bool applyToTransaction);

        event ItemTaxEventInvokeSelectSalesTaxesDialogHandler ItemTaxEvent_InvokeSelectSalesTaxesDialog;

        void OnItemTaxEvent_InvokeSelectSalesTaxesDialog();

        #endregion

        #region TenderEvent

        event TenderEventInvokeDialogHandler TenderEvent_InvokeDialog;

        void OnTenderEvent_InvokeDialog();

        event TenderEventBeginHandler TenderEvent_Begin;

        void OnTenderEvent_Begin();

        /// <summary>
        /// TenderEvent_After and TenderEvent_Before use CancelEventHandler and pair with methods
        /// that return a bool.
        /// </summary>
        event CancelEventHandler TenderEvent_After;

        bool OnTenderEvent_After();

        event CancelEventHandler TenderEvent_Before;

        bool OnTenderEvent_Before();

        event TenderEventZeroTotalOccurred TenderEvent_ZeroTotalOccurred;

        void OnTenderEvent_ZeroTotalOccurred();

        #endregion

        #region LayawayEvent

        event LayawayInvokePaymentDialogHandler Layaway_InvokePaymentDialog;

        void OnLayaway_InvokePaymentDialog();

        #endregion

        #region DiscountEvent

        event DiscountEventBeforeHandler DiscountEvent_Before;

        event DiscountEventCheckManuallyDiscountHandler DiscountEvent_CheckManuallyDiscount;

        bool OnDiscountEvent_Before(ITransactionItem transactionItem, DiscountMethodEnum discountMethod);

        /// <summary>
        /// quantity defaults to null, and a null is distinct from a quantity of 0.
        /// </summary>
        bool OnDiscountEvent_CheckManuallyDiscount(ITransactionItem transactionItem, decimal discountingPrice,
            double? quantity = null);

        event DiscountEventInvokeDiscountTransactionDialogHandler DiscountEvent_InvokeDiscountTransactionDialog;

        void OnDiscountEvent_InvokeDiscountTransactionDialog();

        event DiscountEventInvokeDiscountItemDialogHandler DiscountEvent_InvokeDiscountItemDialog;

        /// <summary>
        /// The item discount dialog method is named OnTransactionEvent_InvokeDiscountItemDialog,
        /// yet it pairs with DiscountEvent_InvokeDiscountItemDialog by its parameters.
        /// </summary>
        void OnTransactionEvent_InvokeDiscountItemDialog(DiscountItemMethod currentItemDiscount, ITransactionItem item);

        event DiscountEventInvokeDiscountAllItemsDialogHandler DiscountEvent_InvokeDiscountAllItemsDialog;

        void OnDiscountEvent_InvokeDiscountAllItemsDialog(DiscountAllItemsMethod allItemsDiscount);

        event DiscountEventTransactionDiscountClearedHandler DiscountEvent_TransactionDiscountCleared;

        void OnDiscountEvent_TransactionDiscountCleared();

        event DiscountEventTransactionDiscountAppliedHandler DiscountEvent_TransactionDiscountApplied;

        void OnDiscountEvent_TransactionDiscountApplied();

        event DiscountEventAppliedTransactionDiscount DiscountEvent_AppliedTransactionDiscount;

        void OnDiscountEvent_AppliedTransactionDiscount(TransactionDiscountType transactionDiscountType);

        event DiscountEventAppliedItemDiscountHandler DiscountEvent_AppliedItemDiscount;

        void OnDiscountEvent_AppliedItemDiscount(ITransactionItem item, DiscountItemMethod discountItemMethod);

        event DiscountEventItemDiscountAppliedHandler DiscountEvent_ItemDiscountApplied;

        void OnDiscountEvent_ItemDiscountApplied(ITransactionItem item);

        event DiscountEventAllItemsDiscountAppliedHandler DiscountEvent_AllItemsDiscountApplied;

        void OnDiscountEvent_AllItemsDiscountApplied();

        event DiscountEventAppliedAllItemsDiscount DiscountEvent_AppliedAllItemsDiscount;

        void OnDiscountEvent_AppliedAllItemsDiscount(DiscountAllItemsMethod discountAllItemsMethod);

        event DiscountEventInvokeSummaryDiscountOrPriceLevelDialogHandler
            DiscountEvent_InvokeSummaryDiscountOrPriceLevelDialog;
        void OnDiscountEvent_InvokeSummaryDiscountOrPriceLevelDialog();

        #endregion

        #region ReasonCodeEvent

        event ReasonCodeEventInvokeReasonCodeDialogHandler ReasonCodeEvent_InvokeReasonCodeDialog;
        /// <summary>
        /// Reason code types are passed as a list, so one dialog can cover several types. The
        /// optional Action&lt;object&gt; callback lets a caller continue with the untyped result.
        /// </summary>
        void OnReasonCodeEvent_InvokeReasonCodeDialog(List<ReasonCodeType> type, bool isRequired,
            ITransactionItem item = null, Action<object> callbackAction = null);

        event ReasonCodeEventInvokeDiscountReasonCodeDialogHandler ReasonCodeEvent_InvokeDiscountReasonCodeDialog;
        /// <summary>
        /// The discount and tax-change dialogs share this parameter shape: an all-items flag and a
        /// multiple-item flag, both false by default, an optional item and an optional callback.
        /// </summary>
        void OnReasonCodeEvent_InvokeDiscountReasonCodeDialog(List<ReasonCodeType> type, bool isRequired,
            bool IsApplyingAllItemsReasonCode = false,
            ITransactionItem item = null, bool IsApplyingMultipleItem = false, Action<object> callbackAction = null);

        event ReasonCodeEventInvokePriceOverrideReasonCodeDialogHandler ReasonCodeEvent_InvokePriceOverrideReasonCodeDialog;
        /// <summary>
        /// The price override dialog also carries the decimal newPrice.
        /// </summary>
        void OnReasonCodeEvent_InvokePriceOverrideReasonCodeDialog(List<ReasonCodeType> type, bool isRequired,
            decimal newPrice, Action<object> callbackAction = null);

        event ReasonCodeEventInvokeTaxChangeReasonCodeDialogHandler ReasonCodeEvent_InvokeTaxChangeReasonCodeDialog;
        void OnReasonCodeEvent_InvokeTaxChangeReasonCodeDialog(List<ReasonCodeType> type, bool isRequired,
            bool IsApplyingAllItemsReasonCode = false,
            ITransactionItem item = null, bool IsApplyingMultipleItem = false, Action<object> callbackAction = null);

        event ReasonCodeEventItemReasonCodeAppliedHandler ReasonCodeEvent_ItemReasonCodeApplied;
        void OnReasonCodeEvent_ItemReasonCodeApplied(ITransactionItem item, IReasonCode reasonCode);

        event ReasonCodeEventTransactionReasonCodeAppliedHandler ReasonCodeEvent_TransactionReasonCodeApplied;
        void OnReasonCodeEvent_TransactionReasonCodeApplied(IReasonCode reasonCode);

        #endregion

        #region ChargeEvent

        event ChargeEventInvokeLookupDialogHandler ChargeEvent_InvokeLookupDialog;

        /// <summary>
        /// Omitting price passes 0m, as in Charge_InvokeLookupEvent.
        /// </summary>
        void OnChargeEvent_InvokeLookupDialog(decimal price = 0);

        event ChargeEventAddedHandler ChargeEvent_Added;

        void OnChargeEvent_Added(ICharge charge);

        #endregion

        #region DrawerEvent

        event DrawerEventInvokeDropDialogHandler DrawerEvent_InvokeDropDialog;

        void OnDrawerEvent_InvokeDropDialog();

        event DrawerEventInvokePayoutDialogHandler DrawerEvent_InvokePayoutDialog;

        void OnDrawerEvent_InvokePayoutDialog();

        #endregion

        #region CashDrawerEvent

        event CashDrawerEventClosedHandler CashDrawerEvent_Closed;

        /// <summary>
        /// The cash drawer closed notification identifies the drawer by an int number.
        /// </summary>
        void OnCashDrawerEventClosed(int cashdrawerNumber);

        #endregion

        #region WAM scale

        event InvokeWAMInformationDialogHandler WAMEvent_InvokeWAMInformationDialog;

        void OnWAMEvent_InvokeWAMInformationDialog();

        #endregion

        #region WeightUnit

        event InvokeSelectTareDialogHandler ItemEvent_InvokeSelectTareDialog;

        /// <summary>
        /// The tare selection dialog receives the transaction item it applies to.
        /// </summary>
        void OnItemEvent_InvokeSelectTareDialog(ITransactionItem transactionItem);

        #endregion

        #region Cashier

        event CashierEventUpdatedPasswordHandler CashierEvent_UpdatedPassword;

        void OnCashierEvent_UpdatedPassword(ICashier cashier);

        #endregion

        #region SecurityEvent

        event SecurityEventInvokeLoginDialogHandler SecurityEvent_InvokeLoginDialog;

        event SecurityEventInvokeLicenseDialogHandler SecurityEvent_InvokeLicenseDialog;

        event SecurityEventInvokeCashierOverrideLoginDialogHandler SecurityEvent_InvokeCashierOverrideLoginDialog;

        event SecurityEventLoginSuccessEventHandler SecurityEvent_LoginSuccess;

        event SecurityEventLoginFailedEventHandler SecurityEvent_LoginFailed;

        event SecurityEventInvalidLoginEventHandler SecurityEvent_InvalidLogin;

        event SecurityEventLogoutSuccessHandler SecurityEvent_LogoutSuccess;

        event SecurityEventShutDownHandler SecurityEvent_ShutDown;

        event SecurityEventLockedAccountHandler SecurityEvent_LockedAccount;

        event SecurityEventCashierOverrideLoginSuccessHandler SecurityEvent_CashierOverride_LoginSuccess;

        void OnSecurityEvent_CashierOverride_LoginSuccess(ICashier cashier);

        event SecurityEventCashierOverrideLogoutSuccessHandler SecurityEvent_CashierOverride_LogoutSuccess;

        /// <summary>
        /// The override logout method takes the ICashier whose override session ends.
        /// </summary>
        void OnSecurityEvent_CashierOverride_LogoutSuccess(ICashier cashiert);

        event TransactionEventAppLaunchedHandler TransactionEvent_AppLaunched;

        void OnTransactionEvent_AppLaunched();

        event TransactionEventInvokeStartApplicationHandler TransactionEvent_InvokeStartApplication;

        void OnTransactionEvent_InvokeStartApplication();

        event TransactionEventInvokeShutdownApplicationHandler TransactionEvent_InvokeShutdownApplication;

        void OnTransactionEvent_InvokeShutdownApplication();

        /// <summary>
        /// Omitting canClose passes true, and omitting showSwitchMessage passes true.
        /// </summary>
        void OnSecurityEvent_InvokeLoginDialog(bool canClose = true);

        void OnSecurityEvent_InvokeLicenseDialog(bool showSwitchMessage = true);

        void OnSecurityEvent_InvokeCashierOverrideLoginDialog();

        void OnSecurityEvent_ShutDown();

        void OnSecurityEvent_LoginSuccess(ICashier cashier);

        void OnSecurityEvent_LoginFailed(ICashier cashier);

        void OnSecurityEvent_LockedAccount(ICashier cashier);

        void OnSecurityEvent_LogoutSuccess(ICashier cashier);

        void OnSecurityEvent_InvalidLogin(string userName);
        #endregion SecurityEvent

        #region Voucher

        event VoucherEventInvokeVerificationDialogHandler VoucherEvent_InvokeVerificationDialogHandler;

        /// <summary>
        /// The voucher verification method returns a bool for the voucher tender entry it checks.
        /// </summary>
        bool OnVoucherEvent_InvokeVerificationDialogHandler(ITenderEntry voucherTenderEntry);

        event VoucherEventInvokeBalanceCheckDialogHandler VoucherEvent_InvokeBalanceCheckDialogHandler;

        void OnVoucherEvent_InvokeBalanceCheckDialogHandler();

        event VoucherEventInvokeBalanceInfoDialogHandler VoucherEvent_InvokeBalanceInfoDialogHandler;

        void OnVoucherEvent_InvokeBalanceInfoDialogHandler(IVoucher voucher);

        event VoucherEventInvokeSelectItemDialogHandler VoucherEvent_InvokeSelectItemDialogHandler;

        /// <summary>
        /// The select-item dialog hands back one IBaseItem, chosen from the collection it receives.
        /// </summary>
        IBaseItem OnVoucherEvent_InvokeSelectItemDialogHandler(ObservableCollection<IBaseItem> voucherItems);

        #endregion

        void TransactionItem_InvokePriceManuallyOverride(ITransactionItem transactionItem, decimal newPrice);

        void TransactionItem_ApplyQuantityDiscountForBuyX(ITransactionItem transactionItem, double discountedQuantity);
        /// <summary>
        /// TransactionItem_ApplyQuantityDiscountForBuyX(item, 2) binds to the two-parameter
        /// overload above, since it needs no default. Only a call that passes
        /// canAddItemIntoTransaction reaches this one.
        /// </summary>
        void TransactionItem_ApplyQuantityDiscountForBuyX(ITransactionItem transactionItem, double discountedQuantity,
            bool canAddItemIntoTransaction = true);

        void Transaction_ApplyQuantityDiscountForSchema(ITransactionItem transactionItem);

        ISerial Serial_GetBySerials(int itemID, string serial1, string serial2, string serial3);
        /// <summary>
        /// The serial lookups take three serial strings, with or without an item id.
        /// </summary>
        ISerial Serial_GetBySerials(string serial1, string serial2, string serial3);

        #endregion

        ITender Tender_GetDefaultTender();
        void SalesRep_ClearFromTransaction();
        void SalesRep_ClearFromItem(ITransactionItem selectedItem);
        void TransactionItem_SearchByDepCat(string depCat);
        void TransactionItem_SearchByDepCode(string depCode);
        void TransactionItem_SearchByCatCode(string catCode);
        void TransactionItem_SearchByCriteriaAndDepCat(string itemLookupCriteria, string depCat);
        void TransactionItem_SearchByMultipleTerm(string term);
        event ItemEventInvokeDepCatLookupDialogHandler ItemEvent_InvokeDepCatLookupDialog;
        event ItemEventInvokeDepCodeLookupDialogHandler ItemEvent_InvokeDepCodeLookupDialog;
        event ItemEventInvokeCatCodeLookupDialogHandler ItemEvent_InvokeCatCodeLookupDialog;
        void OnItemEvent_InvokeDepCatLookupDialog(string depCat);
        void OnItemEvent_InvokeDepCodeLookupDialog(string depCat);
        void OnItemEvent_InvokeCatCodeLookupDialog(string depCat);
        bool Customer_CheckAccountNumberIsUnique(string accountNumber);
        event CustomerEventGetAutoAccountNumberOnCentralHandler CustomerEvent_GetAutoAccountNumberOnCentral;
        /// <summary>
        /// The auto account number comes back as an int, while Customer_GetDefaultAccountNumber
        /// returns a string.
        /// </summary>
        int OnCustomerEvent_GetAutoAccountNumberOnCentral();
        bool ShippingAddress_Delete(IShippingAddress ShippingAddress);
        bool Transaction_CheckIfLastSessionIsOfflineMode();
        void TransactionItem_Duplicate(ITransactionItem transactionItem);
        void TransactionItem_Duplicate(string itemLookupCode);
        event ItemEventDuplicatedHandler ItemEvent_Duplicated;
        event ItemEventActionDuplicateHandler ItemEvent_ActionDuplicate;
        void OnItemEvent_Duplicated(ITransactionItem duplicatedItem);
        bool OnItemEvent_ActionDuplicate(ITransactionItem duplicatingItem);
        event CancelEventHandler ItemEvent_ActionMultiple;
        bool OnItemEvent_ActionMultiple();
        event EventHandler ItemEvent_CancelledMultiply;
        void OnItemEvent_CancelledMultiply();
        /// <summary>
        /// TransactionItem_Split returns a bool, while TransactionItem_SplitQuantity returns the
        /// resulting items. Both take the quantities as a list of doubles.
        /// </summary>
        bool TransactionItem_Split(ITransactionItem transactionItem, List<double> quantities);
        List<ITransactionItem> TransactionItem_SplitQuantity(ITransactionItem transactionItem, List<double> quantities);
        int Batch_GetCurrentOpenBatchNumber();
        /// <summary>
        /// Omitting connectionString passes null.
        /// </summary>
        ObservableCollection<IPurchaseHistory> PurchaseHistory_GetFullCollectionByBatchNumber(int batchNumber, string connectionString = null);
        /// <summary>
        /// errorMessage is an out parameter, assigned on every normal return, and the bool is the
        /// result to test.
        /// </summary>
        bool Offline_PostTransaction(int batchNumber, IPurchaseHistory purchaseHistoryOffline,
            string offlineTransactionNumber, out string errorMessage);
        bool Batch_CloseWithoutZReport(int batchNumber);
        void Transaction_WarningMessageBoxShow(string message);
        void Customer_SetShipTo(IShippingAddress selectedShippingAddress);
        void Customer_RemoveShipTo();
        void Customer_PaymentOnAccount(ICustomer customer);
        ObservableCollection<IItemTax> ItemTax_GetAll();
        void TransactionItems_Remove(List<ITransactionItem> transactionItems);
        void TransactionItems_RemoveRedemptions(List<ITransactionItem> transactionItems);

        ObservableCollection<IPurchaseHistoryEntry> PurchaseHistoryEntry_GetCollectionByCustomerID(int customerId);
        void ReasonCode_ApplyCustomerDiscountReasonCodeForTransaction(IReasonCode reasonCode);
        ObservableCollection<IStat> Stats_GetStatsByFilter(StatsGroupBy groupBy, StatsPeriod period, DateTime dateTime);

        IItem Item_CreateFromCharge(ICharge charge, double quantity = 1, decimal price = 0);
        List<IItemValueLog> Item_GetLatestItemValueLogs();
        ObservableCollection<IReasonCode> ReasonCode_GetCollection(ReasonCodeType reasonCodeType);
        /// <summary>
        /// A null due date is distinct from any DateTime, so callers test HasValue.
        /// </summary>
        DateTime? Customer_GetLastAccountsRecevableDueDate(string accountNumber);
        bool Customer_IsCreatedARAccount(string accountNumber);
        bool ARAccount_Save(ICustomer customer);
        /// <summary>
        /// ARAccount_Save returns a bool, while SaveARAccount takes both the customer and an
        /// IAR_Account and returns void.
        /// </summary>
        void SaveARAccount(ICustomer customer, IAR_Account account);

        #region Check whether item is in out of stock
        /// <summary>
        /// Check whether item is out of stock from the combination of backorder, quote and quote item, To check current stock when BackOrder Recall
        /// </summary>
        /// <param name="transactionItem"></param>
        /// <returns></returns>
        bool Item_ShowOutOfStockMessageForRecallBackOrderWhenAddOrPickupItem(ITransactionItem transactionItem);


        /// <summary>
        /// Check whether item is out of stock from the combination of backorder, quote and quote item, To check current stock when BackOrder Recall
        /// </summary>
        /// <returns></returns>
        bool Item_ShowOutOfStockMessageForRecallBackOrderWhenPickupEntire();

        /// <summary>
        /// Check whether item is out of stock, To check current stock when Quote or Verification Recall
        /// </summary>
        /// <returns></returns>
        bool Item_ValidateOutOfStockForRecallQuoteWhenPickupEntire();

        /// <summary>
        /// Check whether item is out of stock, To check current stock when Order or Verification Recall
        /// </summary>
        /// <returns></returns>
        bool Item_ValidateOutOfStockForRecallOrderWhenPickupEntire();

        /// <summary>
        /// Check whether item is out of stock, To check current stock when Order or Verification Recall
        /// </summary>
        /// <param name="transactionItems"></param>
        /// <returns></returns>
        bool Item_ValidateOutOfStockForRecallOrderWhenPickupPartial(IEnumerable<ITransactionItem> transactionItems);
        #endregion

        #region Voucher
        ObservableCollection<IVoucher> Voucher_GetCollectionByNumber(string number);
        ObservableCollection<IVoucher> Voucher_GetAllCollectionByNumber(string number);
        ObservableCollection<IVoucher> Voucher_GetCollectionByTransactionNumber(int transactionNumber);
        IVoucher Voucher_GetByItemIDAndNumber(int itemID, string number);
        ObservableCollection<IVoucherEntry> VoucherEntry_GetCollectionByVoucher(int voucherID);
        ObservableCollection<IVoucherEntry> VoucherEntry_GetCollectionByTransactionNumber(int transactionNumber);
        /// <summary>
        /// The voucher number check answers with a string rather than a bool.
        /// </summary>
        string Voucher_CheckVoucherNumber(string voucherNumber);

        #endregion

        #region Z Report 
        /// <summary>
        /// Batch number and register id are strings here, unlike the int ids used by the batch and
        /// register lookups.
        /// </summary>
        ObservableCollection<IDepartmentSales> Report_GetDepartmentCollectionByBatchNumberAndRegisterID(string batchNumber, string registerId);
        ObservableCollection<IReportHour> Report_GetReportHourCollectionByBatchNumberAndRegisterID(string batchNumber, string registerId); 
        #endregion

        ObservableCollection<IBaseItem> Item_GetCollectionByTenderID(int tenderId);
        ObservableCollection<IBaseItem> Item_GetAllVoucherItems();

        #region Voucher
        IVoucher Voucher_CreateNew();

        #endregion

        /// <summary>
        /// Each cancel method takes a nullable order number, so null is a distinct argument from
        /// any number.
        /// </summary>
        void WorkOrder_Cancel(int? orderNumber);
        void Layaway_Cancel(int? orderNumber);
        void Quote_Cancel(int? orderNumber);
        void BackOrder_Cancel(int? orderNumber);
        /// <summary>
        /// These order-cancel events share their names with their delegate types. C# allows a
        /// member to have the same name as its type.
        /// </summary>
        event OrderEvent_CancelCancelled OrderEvent_CancelCancelled;
        void OnOrderEvent_CancelCancelled(IOrder order);
        event OrderEvent_CancelAfter OrderEvent_CancelAfter;
        bool OnOrderEvent_CancelAfter(IOrder order);
        event OrderEvent_CancelBefore OrderEvent_CancelBefore;
        bool OnOrderEvent_CancelBefore(IOrder order);
        void Order_Cancel();


        /// <summary>
        /// Tare data is looked up by an int base id, returning a collection of tare configs and a
        /// single preset tare.
        /// </summary>
        ObservableCollection<WaM_TareConfig> TareConfig_GetTareConfigCollection(int baseID);
        WaM_PresetTare Tare_GetPresetTareByBaseID(int baseID);
        bool Transaction_CheckTransactionTypeConversion(TransactionType toTransactionType);

        #region TransactionEvent

        event TransactionEventPostFailed TransactionEvent_PostFailed;
        void OnTransactionEvent_PostFailed();

        event TransactionEventPostingCompleted TransactionEvent_PostCompleted;
        /// <summary>
        /// The post-completed method receives the transaction number and its TransactionType.
        /// </summary>
        void OnTransaction_PostCompleted(int transactionNumber, TransactionType transactionType);
        #endregion

        #region ItemQuantityDiscount

        /// <summary>
        /// Unlike the void buy-X overloads, this variant returns a double. isAddOneByOne defaults
        /// to false.
        /// </summary>
        double TransactionItem_ApplyQuantityDiscountForBuyXWithSameItem(ITransactionItem transactionItem,
            double discountedQuantity, bool isAddOneByOne = false);

        #endregion

        #region AppData
        IAppData AppData_GetByID(int id);
        IAppData AppData_GetMatrixLayout();

        #endregion


        #region TimeClockEvent

        event TimeClockEventInvokeDialogHandler TimeClockEvent_InvokeDialog;
        void OnTimeClockEvent_InvokeDialog();

        event TimeClockEventPunchOutHandler TimeClockEvent_PunchOut;
        /// <summary>
        /// Punch out and its update take an ITimeCard, while punch in and its update take an
        /// ITimeClock.
        /// </summary>
        void OnTimeClockEvent_PunchOut(ITimeCard timeCard);

        event TimeClockEventUpdatePunchOutHandler TimeClockEvent_Update_PunchOut;
        void OnTimeClockEvent_Update_PunchOut(ITimeCard timeCard);

        event TimeClockEventPunchInHandler TimeClockEvent_PunchIn; 
        void OnTimeClockEvent_PunchIn(ITimeClock timeClock);

        event TimeClockEventUpdatePunchInHandler TimeClockEvent_Update_PunchIn;
        void OnTimeClockEvent_Update_PunchIn(ITimeClock timeClock);

        ITimeClock TimeClock_GetNew();

        ITimeCard TimeCard_GetNew();

        ITimeClock TimeClock_GetByID(int id);
        bool TimeClock_Save(ITimeClock timeClock);

        ObservableCollection<ITimeClock> TimeClock_GetCollectionByCashierID(int cashierID);
        bool TimeCard_Save(ITimeCard timeCard);
        #endregion

        /// <summary>
        /// These overloads take a price without a PriceSource. A call with only item, quantity and
        /// price still binds to the extended-price overload above, since that one needs no
        /// defaults.
        /// </summary>
        ITransactionItem TransactionItem_Add(IItem item, double quantity, decimal price, bool isCheckOutOfStockItem = false, bool isIgnoreRollUp = true);
        ITransactionItem TransactionItem_Add(string ilc, double quantity, decimal price, bool isCheckOutOfStockItem = false, bool isIgnoreRollUp = true);

        event CancelEventHandler ItemEvent_AddedBefore; 
        /// <summary>
        /// OnItemEvent_AddedBefore receives the item about to be added and returns a bool, next to
        /// a CancelEventHandler event.
        /// </summary>
        bool OnItemEvent_AddedBefore(ITransactionItem transactionItem);

        bool TransactionItem_InvokeOutOfStockDialog(IItem item, double requestedQuantity = 1.0,
            bool isIncreaseItemQuantity = false);

        /// <summary>
        /// TransactionItem_InvokeOutOfStockDialog(item, 2, true) binds to the three-parameter
        /// overload above, since it needs no default. This one is reached by passing
        /// currentTransactionItem.
        /// </summary>
        bool TransactionItem_InvokeOutOfStockDialog(IItem item, double requestedQuantity = 1.0,
            bool isIncreaseItemQuantity = false, ITransactionItem currentTransactionItem = null);

        event CancelEventHandler ItemEvent_NotFound;

        /// <summary>
        /// OnItemEvent_NotFound receives the unmatched input string, and OnItemEvent_EmptyItemCode
        /// takes nothing.
        /// </summary>
        bool OnItemEvent_NotFound(string input);

        event CancelEventHandler ItemEvent_EmptyItemCode;

        bool OnItemEvent_EmptyItemCode();

        #region Ship To Event
        event ShipToEventAddedHandler ShipToEvent_Added;
        void OnShipToEvent_Added(IShippingAddress shippingAddress);
        event ShipToEventRemovedHandler ShipToEvent_Removed;
        void OnShipToEvent_Removed(IShippingAddress shippingAddress);
        event ShipToEventEditedHandler ShipToEvent_Edited;
        /// <summary>
        /// The edit notification passes both the original and the edited address, so a handler can
        /// compare them.
        /// </summary>
        void OnShipToEvent_Edited(IShippingAddress originalShippingAddress,
            IShippingAddress editedShippingAddress);
        #endregion

        /// <summary>
        /// The sales tax calculation returns a List of ITransactionSalesTax, and
        /// ItemTax_CreateNewTransactionSalesTax makes a single entry of that type.
        /// </summary>
        List<ITransactionSalesTax> Transaction_CalculateSalesTaxForRTD();
        ITransactionSalesTax ItemTax_CreateNewTransactionSalesTax();

        #region Order Expired Event
        event OrderEventInvokeExpiredOrderDialogHandler OrderEvent_InvokeExpiredOrderDialog;
        /// <summary>
        /// The expired-order dialog returns a bool for an order and the type it would be recalled
        /// as.
        /// </summary>
        bool OnOrderEvent_InvokeExpiredOrderDialog(IOrder order, TransactionType transactionType);
        #endregion

        #region AR Event

        event AREventSavedHandler AREvent_Saved;
        event AREventInvokeWriteLogHandler AREvent_InvokeWriteLogHandler;
        /// <summary>
        /// OnAREvent_Saved receives the customer and the AR account, while the log method receives
        /// only the account.
        /// </summary>
        void OnAREvent_Saved(ICustomer customer, IAR_Account accountAR);
        void OnAREvent_InvokeWriteLogHandler(IAR_Account accountAR);
        #endregion
        void Tender_ExactTenderAmount(string tenderCode);
        
        void TransactionItem_SetTareWeight(ITransactionItem selectedItem, double amount);

        List<IDailySales> DailySales_GetTodaySales( );
        List<IDailySales> DailySales_GetByIdList(List<int> idList );

        void ForceGC();
        /// <summary>
        /// This overload takes an ITenderEntry where the earlier one takes a tender id and a
        /// decimal value. Omitting isOpen passes true in both.
        /// </summary>
        bool TenderTotals_UpdateOpenOrClose(int batchNumber, ITenderEntry tenderEntry, bool isOpen = true);

        /// <summary>
        /// Despite its name, this method returns void, so whatever it produces is not handed back
        /// through a return value.
        /// </summary>
        void Transaction_GetExtensionRegistry(IEnumerable<ICustomExtension> customExtensions);

        #region Journal event
        event ReceiptEventPrintedBeforeHandler ReceiptEvent_PrintedBefore;
        /// <summary>
        /// Each journal notification carries the transaction number, printer number and receipt
        /// template id as ints.
        /// </summary>
        void OnReceiptEvent_PrintedBefore(int transactionNumber,int printerNumber,int receiptTemplateID);

        event ReceiptEventJournalSavedBeforeHandler ReceiptEvent_JournalSavedBefore;
        void OnReceiptEvent_JournalSavedBefore(int transactionNumber, int printerNumber, int receiptTemplateID);

        event ReceiptEventJournalSavedHandler ReceiptEvent_JournalSaved;
        void OnReceiptEvent_JournalSaved(int transactionNumber, int printerNumber, int receiptTemplateID);
        #endregion

        ISerial Serial_GetByID(int serialId);

        bool Batch_CloseBlindClose(int batchNumber);
        IEnumerable<IItem> TransactionItem_GetAllVoucherItem();

        #region MELDADEXCentralExtension
        bool HasMELDADEXCentralExtension { get; set; }
        IEnumerable<IDepartment> Department_GetAll();
        IEnumerable<ICategory> Category_GetAll();
        ObservableCollection<IBaseItem> Item_GetAll();
        ObservableCollection<IBaseCustomer> Customer_Search(string criteria);
        bool Order_IsKeepOverrideDeposit { get; set; }
        void Order_CancelKeepOverrideDeposit();

        /// <summary>
        /// Omitting quantity passes 1. The parameterless TransactionItem_Create is a separate
        /// overload.
        /// </summary>
        ITransactionItem TransactionItem_Create(IItem item, double quantity = 1 ); 
        bool IsCustomerIsAnEmployeeDiscountLevel { get; set; }
        
        int PriceDecimalRound { get; }
        bool IsSuspendLicenseCheck { get; set; }

        ObservableCollection<IRegister> RegisterAll { get; set; }

        /// <summary>
        /// SqlConnection implements IDisposable, and the property hands the same object to every
        /// reader.
        /// </summary>
        SqlConnection SqlConnectionInstance { get; set; }
        void TransactionItem_AddRandomFoTest();
        void Transaction_SetChange(decimal change);
        bool Transaction_ProcessedCashBack { get; set; }


        #region FoodstampEvent

        event FoodstampEventInvokeCalculatingTaxExemptHandler FoodstampEvent_InvokeCalculatingTaxExemptHandler;

        void OnFoodstampEvent_InvokeCalculatingTaxExempt(ITenderEntry tenderEntry);

        #endregion

        IRegister Register_GetByID(int id);
        ISupplier Supplier_GetByID(int id);
        ICategory Category_GetByID(int id);
        IDepartment Department_GetByID(int id);

        List<IDailySales> DailySalesList { get; set; }
        bool
            Transaction_OnSelectedDisabledSalesTaxes
        { get;}
        /// <summary>
        /// The central-server flag and server URL are independent settable members, so the URL can
        /// be set while the flag is false.
        /// </summary>
        bool IsMELDADEXCentralEnabled { get; set; }
        string MELDADEXCentralServerUrl { get; set; }
        void OnCustomerEvent_AddCentralCustomerToLocal(IBaseCustomer customer);
        /// <summary>
        /// Online searches return IEnumerable. If that sequence is lazy, each enumeration repeats
        /// the search, and materializing it once with ToList avoids the repeat.
        /// </summary>
        IEnumerable<IBaseCustomer> OnCustomerEvent_OnRequestFindingCustomerOnline(
            string customerCriteria, List<string> customerAttribute);

        IEnumerable<IBaseCustomer> OnCustomerEvent_OnRequestSearchingCustomerOnline(string searchCritria);
        void OnCustomerEvent_InvokeGlobalPurchaseHistoryView(ICustomer customer);
        event CustomerEventRequestFindingCustomerOnlineHandler CustomerEvent_OnRequestFindingCustomerOnline;
        event CustomerEventRequestSearchingCustomerOnlineHandler CustomerEvent_OnRequestSearchingCustomerOnline;
        event CustomerEventAddCentralCustomerToLocalHandler CustomerEvent_AddCentralCustomerToLocal;
        event CustomerEventInvokeGlobalPurchaseHistoryViewHandler CustomerEvent_InvokeGlobalPurchaseHistoryView;

        event CustomerEventCheckAccountNumberIsUniqueHandler CustomerEvent_CheckAccountNumberIsUnique;
        /// <summary>
        /// Available, on-hold and reserved quantities are three separate double lookups for an
        /// item.
        /// </summary>
        double Item_GetAvailableItemQuantity(IItem item);
        double Item_GetOnHoldItemQuantity(IItem item);
        double Item_GetReservedItemQuantity(IItem item);

        string Customer_GetDefaultAccountNumber();
        void VoucherFormatNumber_Save(IVoucherFormatNumber voucherFormatNumber);

        #endregion

        ITransactionLookupModel SelectedRecallTransaction { get; set; }

        bool Order_IsConvertingToWorkOrder { get; set; }
        void TransactionItem_UpdateSchemaDiscount(IItem itemModel);
        /// <summary>
        /// Item count and total quantity are read-only doubles, since quantities may be fractional.
        /// </summary>
        double Transaction_ItemCount { get; }
        double Transaction_TotalQuantity { get; }

        /// <summary>
        /// Validates if the transaction post is even possible.
        /// </summary>
        /// <returns></returns>
        bool Post_IsPostPossible(out string errorMessage);


        /// <summary>
        /// This validates the tender's checking options when there is a customer/salesrep selected in the transaction & tender is not suitable to pick for the transaction.
        /// </summary>
        /// <returns></returns>
        bool Tender_CheckingOptions();

        #region CustomerSave

        /// <summary>
        /// Prompt for Customer before edit
        /// </summary>
        event CustomerEventSaveBeforeHandler CustomerEvent_SaveBefore;

        /// <summary>
        /// OnCustomerEvent_SaveBefore and OnCustomerEvent_SaveBeforeNoClose each take the customer
        /// and return a bool.
        /// </summary>
        bool OnCustomerEvent_SaveBefore(ICustomer customer);

        event CustomerEventSaveBeforeNoCloseHandler CustomerEvent_SaveBeforeNoClose;

        bool OnCustomerEvent_SaveBeforeNoClose(ICustomer customer);

        event CustomerEventSaveCancelledHandler CustomerEvent_SaveCancelled;
        void
            OnCustomerEvent_SaveCancelled(ICustomer
            customer);

        #endregion

        #region InventoryTransfer

        /// <summary>
        /// Transfer and offline inventory are held in plain Lists, so in-place changes raise no
        /// notifications.
        /// </summary>
        List<IInventoryTransferLog> InventoryTransferLogList { get; set; }
        List<IInventoryOffline> InventoryOfflineList { get; set; }

        #endregion

        string CustomLayoutFolder { get; set; }
        string CustomPanelsFolder { get; set; }

        /// <summary>
        /// LoadCustomLayout takes a relative path as a string and returns a bool. The two folder
        /// properties above are settable strings.
        /// </summary>
        bool LoadCustomLayout(string relativePath);

        void ItemCache_ForceUpdate();
        void CustomerCache_ForceUpdate();

        /// <summary>
        /// PickUpItemCollection is settable and separate from the read-only
        /// RecallOrderPickUpItemCollection.
        /// </summary>
        ObservableCollectionEx<ITransactionItem> PickUpItemCollection { get; set; }
        event ItemEventPriceChangeCancelledHandler ItemEvent_PriceChangeCancelled;
        void OnItemEvent_PriceChangeCancelled(ITransactionItem changedItem, decimal oldItemPrice, decimal newItemPrice,
            PriceSource oldItemPriceSource, PriceSource newItemPriceSource);

        #region ---- | BatchEvent | ----

        event BatchEventBlindCloseoutHandler BatchEvent_BlindCloseout;

        void OnBatchEvent_BlindCloseout(IBatch batch);

        #endregion

        /// <summary>
        /// The quantity is a double and the extended price a decimal, so mixing them in arithmetic
        /// needs an explicit conversion.
        /// </summary>
        decimal TransactionItem_CalculatePriceByQuantityAndExtendedPrice(double quantity, decimal extendedPrice);
        decimal ItemTax_GetTotalTaxRateByItemTaxId(int itemTaxID);

        #region ---- | E-receipt Email event | ----

        event ReceiptEmailEventSendRequestedExtendHandler ReceiptEmailEvent_SendRequestedExtend;

        /// <summary>
        /// The extended send request adds a journal id to the transaction and printer numbers of
        /// the plain one.
        /// </summary>
        void OnReceiptEmailEvent_SendRequestedExtend(int transactionNumber, int journalId, int printerNumber);

        event ReceiptEmailEventSendRequestedHandler ReceiptEmailEvent_SendRequested;

        void OnReceiptEmailEvent_SendRequested(int transactionNumber, int printerNumber);

        event ReceiptEmailEventSendFailedHandler ReceiptEmailEvent_SendFailed;

        /// <summary>
        /// A send failure carries the text, the address and an error string, while a success
        /// carries only the text and the address.
        /// </summary>
        void OnReceiptEmailEvent_SendFailed(string text, string email, string error);

        event ReceiptEmailEventSendSuccessHandler ReceiptEmailEvent_SendSuccess;

        void OnReceiptEmailEvent_SendSuccess(string text, string email);

        /// <summary>
        /// The email send returns a bool. The address, HTML body and subject are all plain strings.
        /// </summary>
        bool ReceipEmail_Send(string emailAddress, string htmlContent, string emailSubject);

        #endregion



        int License_CustomerNumber { get; set; }

        void License_PopulateCustomerNumber();

        bool ValidateOrderByLastUpdated(IOrder order);

        #region ---- | E-receipt Email event in Transaction | ----
        /// <summary>
        /// MailMessage implements IDisposable, and this settable property shares the same instance
        /// with every reader.
        /// </summary>
        MailMessage ReceiptToEmail { get; set; }
        event GetMailMessageCallbackHandler GetMailMessage_Callback;
        event ReceiptEmailEventBeforeSendHandler ReceiptEmailEvent_BeforeSend;


        void OnReceiptEmailEvent_BeforeSend(MailMessage mailMessage);

        #endregion


        #region InvokeAfterTransactionRecalledHandler
        event TransactionEventTransactionRecalledHandler TransactionEvent_TransactionRecalled;
        
        /// <summary>
        /// Transaction recall notifications carry a transaction number, while order recall
        /// notifications carry an order id, each with its RecallType.
        /// </summary>
        void OnTransactionEvent_TransactionRecalled(int transactionNumber, RecallType recallType);

        event TransactionEventOrderRecalledHandler TransactionEvent_OrderRecalled;

        void OnTransactionEvent_OrderRecalled(int orderId, RecallType recallType);

        void Transaction_ForceCancelTransaction();
        decimal Order_TotalDeltaDepositRedeem { get; set; }

        /// <summary>
        /// Transaction_LostConnectionHandler and OnTransactionEvent_InvokeLostConnectionHandler
        /// both return a bool and take no arguments.
        /// </summary>
        bool Transaction_LostConnectionHandler();
        event TransactionEventInvokeLostConnectionHandler TransactionEvent_InvokeLostConnectionHandler;
        bool OnTransactionEvent_InvokeLostConnectionHandler();

        #endregion

        /// <summary>
        /// This add variant takes the same defaults as TransactionItem_Add(IItem, ...): quantity 1,
        /// with both flags true.
        /// </summary>
        ITransactionItem TransactionItem_Add_ByAcceptedOnBackOrder(IItem item, double quantity = 1, bool isCheckOutOfStockItem = true,
            bool isIgnoreRollUp = true);

        #region SequentialTenderEvent

        event SequentialTenderEventInvokeDialogHandler SequentialTenderEvent_InvokeDialog;
        void OnSequentialTenderEvent_InvokeDialog(ITenderEntry tenderEntry);
        event SequentialTenderEventPayCancelledHandler SequentialTenderEvent_PayCancelled;
        void OnSequentialTenderEvent_PayCancelled(ITenderEntry tender); 
        event SequentialTenderEventBeforePayHandler SequentialTenderEvent_BeforePay;
        /// <summary>
        /// The before-pay and before-void callbacks return a bool, while the after-pay and
        /// after-void ones return void. All four carry the tender entry and a decimal amount.
        /// </summary>
        bool OnSequentialTenderEvent_BeforePay(ITenderEntry tender, decimal amountToPay); 
        event SequentialTenderEventForceCancelHandler SequentialTenderEvent_ForceCancel;
        bool OnSequentialTenderEvent_ForceCancel(); 
        event SequentialTenderEventAfterPayHandler SequentialTenderEvent_AfterPay;
        void OnSequentialTenderEvent_AfterPay(ITenderEntry tender, decimal amountToPay);

        event SequentialTenderEventVoidCancelledHandler SequentialTenderEvent_VoidCancelled;

        void OnSequentialTenderdEvent_VoidCancelled(ITenderEntry tender);
      

        event SequentialTenderEventBeforeVoidHandler SequentialTenderEvent_BeforeVoid;
        bool OnSequentialTenderEvent_BeforeVoid(ITenderEntry tender, decimal amountToVoid); 
        event SequentialTenderEventAfterVoidHandler SequentialTenderEvent_AfterVoid;
        void OnSequentialTenderEvent_AfterVoid(ITenderEntry tender, decimal amountToVoid);

        #endregion

        /// <summary>
        /// GetListCustomerPolicy returns untyped name and value pairs, while
        /// CustomerPolicy_GetCollection returns typed ICustomerPolicy entries.
        /// </summary>
        List<Tuple<string, object>> GetListCustomerPolicy();
        List<ICustomerPolicy> CustomerPolicy_GetCollection();
        List<ICountry> GetListCountryFromJsonFile();
        List<ICountry> CountryCollection { get; set; }
        bool IsForceAppRunningWithoutPOSForDotNetDriverInstalled { get; set; }

        /// <summary>
        /// A null from GetNextTransactionNumber or GetNextPaymentNumber is distinct from any
        /// number, so HasValue must be checked before the value is used.
        /// </summary>
        int? GetNextTransactionNumber(int batchNumber);

        int? GetNextPaymentNumber(int batchNumber);

        IItem TransactionItem_GetByUsingFreeSearch(string criteria);

        #region LicenseEvent

        event LicenseEventInvokeDialogHandler LicenseEvent_InvokeDialog;
        void OnLicenseEvent_InvokeDialog();

        #endregion

        /// <summary>
        /// ICollectionView is the System.ComponentModel view type that carries sorting, filtering
        /// and a current position over a collection.
        /// </summary>
        ICollectionView GetCurrentTransactionItemView();


        #region Select an item in Item List
        void SelectedItemHandler(ITransactionItem transactionItem);
        #endregion

        #region ARService

        IARService ARService { get; }

        /// <summary>
        /// IsCreatedARAccount takes an ICustomer, while Customer_IsCreatedARAccount takes an
        /// account number string.
        /// </summary>
        bool IsCreatedARAccount(ICustomer customer);

        #endregion

        #region AR
        /// <summary>
        /// The AR sync list holds plain objects, so readers cast each entry.
        /// </summary>
        List<Object> AR_SyncObjectList { get; set; }
        int AR_TransactionID { get; set; }
        #endregion

        void Transaction_PromptSelectCustomerOrSalesRep();
        IBatch Batch_GetCurrentOpenBatch(string connectionString);
        /// <summary>
        /// The pickup tax recalculation returns a decimal and takes a single flag for the partial
        /// pickup case.
        /// </summary>
        decimal ReCalculateTransactionSalesTaxTotalsCollectionForPickupOrder(bool isPickupOnPickupPartial);
        bool Order_CreateNewOrderFromExpiredOne { get; set; }
    }
}
