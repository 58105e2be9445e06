using System.Collections.ObjectModel;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Model Interface for POS Customer
    /// </summary>
    [InterfaceMetadata(
            Name: "ICustomer",
            DisplayName: "ICustomer",
            ID: "adabcdf9-d80c-434e-ba60-29f6b46ad3fc",
            Singleton: true,
            DoSortProperties: false,
            CategoryName: "Model")]
    public interface ICustomer : IValidationModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether this is an AR customer.
        /// </summary>
        bool IsARCustomer { get; set; }

        /// <summary>
        /// Gets or sets the account ID.
        /// </summary>
        int AccountID { get; set; }

        /// <summary>
        /// Gets or sets the previous balance.
        /// </summary>
        decimal PreviousBalance { get; set; }

        /// <summary>
        /// Gets or sets the account number.
        /// </summary>
        string AccountNumber { get; set; }

        /// <summary>
        /// Gets or sets the default account number, kept apart from AccountNumber.
        /// </summary>
        string DefaultAccountNumber { get; set; }

        /// <summary>
        /// Gets or sets the account type ID.
        /// </summary>
        int AccountTypeID { get; set; }

        /// <summary>
        /// Gets or sets the second address line.
        /// </summary>
        string Address2 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether finance charges are assessed.
        /// </summary>
        bool AssessFinanceCharges { get; set; }

        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        string Company { get; set; }

        /// <summary>
        /// Gets or sets the country as free text.
        /// </summary>
        string Country { get; set; }

        /// <summary>
        /// Gets or sets custom date 1; null when unset.
        /// </summary>
        System.DateTime? CustomDate1 { get; set; }

        /// <summary>
        /// Gets or sets the caption for CustomDate1.
        /// </summary>
        string CustomDate1Caption { get; set; }

        /// <summary>
        /// Gets or sets custom date 2; null when unset.
        /// </summary>
        System.DateTime? CustomDate2 { get; set; }

        /// <summary>
        /// Gets or sets the caption for CustomDate2.
        /// </summary>
        string CustomDate2Caption { get; set; }

        /// <summary>
        /// Gets or sets custom date 3; null when unset.
        /// </summary>
        System.DateTime? CustomDate3 { get; set; }

        /// <summary>
        /// Gets or sets the caption for CustomDate3.
        /// </summary>
        string CustomDate3Caption { get; set; }

        /// <summary>
        /// Gets or sets custom date 4; null when unset.
        /// </summary>
        System.DateTime? CustomDate4 { get; set; }

        /// <summary>
        /// Gets or sets the caption for CustomDate4.
        /// </summary>
        string CustomDate4Caption { get; set; }

        /// <summary>
        /// Gets or sets custom date 5; null when unset.
        /// </summary>
        System.DateTime? CustomDate5 { get; set; }

        /// <summary>
        /// Gets or sets the caption for CustomDate5.
        /// </summary>
        string CustomDate5Caption { get; set; }

        /// <summary>
        /// Gets or sets custom number 1. It is a non-nullable double, so unlike the custom dates it
        /// cannot be null.
        /// </summary>
        double CustomNumber1 { get; set; }

        /// <summary>
        /// Gets or sets the caption for CustomNumber1.
        /// </summary>
        string CustomNumber1Caption { get; set; }

        /// <summary>
        /// Gets or sets custom number 2, a non-nullable double.
        /// </summary>
        double CustomNumber2 { get; set; }

        /// <summary>
        /// Gets or sets the caption for CustomNumber2.
        /// </summary>
        string CustomNumber2Caption { get; set; }

        /// <summary>
        /// Gets or sets custom number 3, a non-nullable double.
        /// </summary>
        double CustomNumber3 { get; set; }

        /// <summary>
        /// Gets or sets the caption for CustomNumber3.
        /// </summary>
        string CustomNumber3Caption { get; set; }

        /// <summary>
        /// Gets or sets custom number 4, a non-nullable double.
        /// </summary>
        double CustomNumber4 { get; set; }

        /// <summary>
        /// Gets or sets the caption for CustomNumber4.
        /// </summary>
        string CustomNumber4Caption { get; set; }

        /// <summary>
        /// Gets or sets custom number 5, a non-nullable double.
        /// </summary>
        double CustomNumber5 { get; set; }

        /// <summary>
        /// Gets or sets the caption for CustomNumber5.
        /// </summary>
        string CustomNumber5Caption { get; set; }

        /// <summary>
        /// Gets or sets custom text 1.
        /// </summary>
        string CustomText1 { get; set; }

        /// <summary>
        /// Gets or sets the caption for CustomText1.
        /// </summary>
        string CustomText1Caption { get; set; }

        /// <summary>
        /// Gets or sets custom text 2.
        /// </summary>
        string CustomText2 { get; set; }

        /// <summary>
        /// Gets or sets the caption for CustomText2.
        /// </summary>
        string CustomText2Caption { get; set; }

        /// <summary>
        /// Gets or sets custom text 3.
        /// </summary>
        string CustomText3 { get; set; }

        /// <summary>
        /// Gets or sets the caption for CustomText3.
        /// </summary>
        string CustomText3Caption { get; set; }

        /// <summary>
        /// Gets or sets custom text 4.
        /// </summary>
        string CustomText4 { get; set; }

        /// <summary>
        /// Gets or sets the caption for CustomText4.
        /// </summary>
        string CustomText4Caption { get; set; }

        /// <summary>
        /// Gets or sets custom text 5.
        /// </summary>
        string CustomText5 { get; set; }

        /// <summary>
        /// Gets or sets the caption for CustomText5.
        /// </summary>
        string CustomText5Caption { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is a global customer.
        /// </summary>
        bool GlobalCustomer { get; set; }

        /// <summary>
        /// Gets or sets the headquarters ID.
        /// </summary>
        int HQID { get; set; }

        /// <summary>
        /// Gets or sets the last starting date; null when none is recorded.
        /// </summary>
        System.DateTime? LastStartingDate { get; set; }

        /// <summary>
        /// Gets or sets the last closing date; null when none is recorded.
        /// </summary>
        System.DateTime? LastClosingDate { get; set; }

        /// <summary>
        /// Gets or sets the time of the last update; it can never be null.
        /// </summary>
        System.DateTime LastUpdated { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether purchases are limited. It is a bool here, while
        /// IConfiguration.LimitPurchase is a decimal amount.
        /// </summary>
        bool LimitPurchase { get; set; }

        /// <summary>
        /// Gets or sets the last closing balance.
        /// </summary>
        decimal LastClosingBalance { get; set; }

        /// <summary>
        /// Gets or sets the primary ship-to ID.
        /// </summary>
        int PrimaryShipToID { get; set; }

        /// <summary>
        /// Gets or sets the state as free text.
        /// </summary>
        string State { get; set; }

        /// <summary>
        /// Gets or sets the store ID.
        /// </summary>
        int StoreID { get; set; }

        /// <summary>
        /// Customer ID
        /// </summary>
        int ID { get; set; }

        /// <summary>
        /// Flag indicating lay away customer...
        /// </summary>
        bool LayawayCustomer { get; set; }

        /// <summary>
        /// First Name
        /// </summary>
        string FirstName { get; set; }

        /// <summary>
        /// Lastname
        /// </summary>
        string LastName { get; set; }

        /// <summary>
        /// Gets or sets the flag indicating if the customer is an employee..
        /// </summary>
        bool Employee { get; set; }

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>The address.</value>
        string Address { get; set; }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>The city.</value>
        string City { get; set; }

        /// <summary>
        /// Gets or sets the zip.
        /// </summary>
        /// <value>The zip.</value>
        string Zip { get; set; }

        /// <summary>
        /// Gets or sets the account balance.
        /// </summary>
        /// <value>The account balance.</value>
        decimal AccountBalance { get; set; }

        /// <summary>
        /// Gets or sets the credit limit.
        /// </summary>
        /// <value>The credit limit.</value>
        decimal CreditLimit { get; set; }

        /// <summary>
        /// Gets or sets the total sales.
        /// </summary>
        /// <value>The total sales.</value>
        decimal TotalSales { get; set; }

        /// <summary>
        /// Gets or sets the account opened.
        /// </summary>
        /// <value>The account opened.</value>
        System.DateTime AccountOpened { get; set; }

        /// <summary>
        /// Gets or sets the last visit.
        /// </summary>
        /// <value>The last visit.</value>
        System.DateTime LastVisit { get; set; }

        /// <summary>
        /// Gets or sets the total visits.
        /// </summary>
        /// <value>The total visits.</value>
        int TotalVisits { get; set; }

        /// <summary>
        /// Gets or sets the total savings.
        /// </summary>
        /// <value>The total savings.</value>
        decimal TotalSavings { get; set; }

        /// <summary>
        /// Gets or sets the current discount.
        /// </summary>
        /// <value>The current discount.</value>
        float CurrentDiscount { get; set; }

        /// <summary>
        /// Gets or sets the price level.
        /// </summary>
        /// <value>The price level.</value>
        PriceLevel PriceLevel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [tax exempt].
        /// </summary>
        /// <value><c>true</c> if [tax exempt]; otherwise, <c>false</c>.</value>
        bool TaxExempt { get; set; }

        /// <summary>
        /// Gets or sets the notes.
        /// </summary>
        /// <value>The notes.</value>
        string Notes { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        string Title { get; set; }

        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        /// <value>The email address.</value>
        string EmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the tax number.
        /// </summary>
        /// <value>The tax number.</value>
        string TaxNumber { get; set; }

        /// <summary>
        /// Gets or sets the name of the picture.
        /// </summary>
        /// <value>The name of the picture.</value>
        string PictureName { get; set; }

        /// <summary>
        /// Gets or sets the default shipping service ID.
        /// </summary>
        /// <value>The default shipping service ID.</value>
        int DefaultShippingServiceID { get; set; }

        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        /// <value>The phone number.</value>
        string PhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the fax number.
        /// </summary>
        /// <value>The fax number.</value>
        string FaxNumber { get; set; }

        /// <summary>
        /// Gets or sets the cashier ID.
        /// </summary>
        /// <value>The cashier ID.</value>
        int CashierID { get; set; }

        /// <summary>
        /// Gets or sets the sales rep ID.
        /// </summary>
        /// <value>The sales rep ID.</value>
        int SalesRepID { get; set; }

        /// <summary>
        /// Gets or sets the vouchers.
        /// </summary>
        /// <value>The vouchers.</value>
        decimal Vouchers { get; set; }

        /// <summary>
        /// Gets the full name.
        /// </summary>
        /// <value>The full name.</value>
        string FullName { get; }

        /// <summary>
        /// Gets or sets the shipping address collection.
        /// </summary>
        /// <value>The shipping address collection.</value>
        ObservableCollection<IShippingAddress> ShippingAddressCollection { get; set; }

        /// <summary>
        /// Gets or sets the primary shipping address.
        /// </summary>
        /// <value>The primary shipping address.</value>
        IShippingAddress PrimaryShippingAddress { get; set; }

        /// <summary>
        /// Gets or sets the ship to.
        /// </summary>
        /// <value>The ship to.</value>
        IShippingAddress ShipTo { get; set; }


        /// <summary>
        /// Gets or sets the purchase history entry collection.
        /// </summary>
        /// <value>The purchase history entry collection.</value>
        ObservableCollection<IPurchaseHistoryEntry> PurchaseHistoryEntryCollection { get; set; }

        /// <summary>
        /// Gets or sets the customer alias collection.
        /// </summary>
        /// <value>The customer alias collection.</value>
        ObservableCollection<ICustomerAlias> CustomerAliasCollection { get; set; }

        /// <summary>
        /// Gets or sets the customer account receivable.
        /// </summary>
        /// <value>The customer account receivable.</value>
        ICustomerAccountReceivable CustomerAccountReceivable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is overried transaction discount.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is overried transaction discount; otherwise, <c>false</c>.
        /// </value>
        bool IsOverridedTransactionDiscount { get; set; }

        /// <summary>
        /// Gets or sets the sales rep.
        /// </summary>
        /// <value>The sales rep.</value>
        ISalesRep SalesRep { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is new customer.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is new customer; otherwise, <c>false</c>.
        /// </value>
        bool IsNewCustomer { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether [set ship to manually].
        /// </summary>
        /// <value><c>true</c> if [set ship to manually]; otherwise, <c>false</c>.</value>
        bool SetShipToManually { get; set; }
    }
}
