/*
 * Holds a customer with account, contact, address, balance and sales figures, five each of custom
 * date, number and text fields with their captions, and links to shipping addresses, purchase
 * history, aliases, the receivable account and the sales rep. The constructor stamps the dates and
 * a fresh SyncGuid, FullName is the only computed member, and everything else is a plain property,
 * so flags such as IsNewCustomer and HasChanged change only when other code sets them.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Models.Transaction
{
    public class CustomerModel : BaseValidationModel, ICustomer
    {
        /// <summary>
        /// A new customer's account opens, and is last visited, now; it gets its SyncGuid (the Customer
        /// table's, read by the factory, by which central links the customer's AR account).
        /// </summary>
        public CustomerModel()
        {
            // The chained assignment reads the clock once, so AccountOpened, LastVisit and
            // LastUpdated start exactly equal; three separate reads of DateTime.Now could differ.
            AccountOpened = LastVisit = LastUpdated = DateTime.Now;
            // Every construction draws a new Guid, so an instance filled from a stored row keeps
            // this fresh value unless the stored one is assigned afterwards.
            SyncGuid = Guid.NewGuid();
        }

        public Guid SyncGuid { get; set; }

        public bool IsARCustomer { get; set; }
        public int AccountID { get; set; }
        public decimal PreviousBalance { get; set; }
        public string AccountNumber { get; set; }
        public string DefaultAccountNumber { get; set; }
        public int AccountTypeID { get; set; }
        public string Address2 { get; set; }
        public bool AssessFinanceCharges { get; set; }
        public string Company { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// Each custom date is nullable while each custom number is a double that defaults to 0, so
        /// an unset number cannot be told from a stored zero.
        /// </summary>
        public DateTime? CustomDate1 { get; set; }
        public string CustomDate1Caption { get; set; }
        public DateTime? CustomDate2 { get; set; }
        public string CustomDate2Caption { get; set; }
        public DateTime? CustomDate3 { get; set; }
        public string CustomDate3Caption { get; set; }
        public DateTime? CustomDate4 { get; set; }
        public string CustomDate4Caption { get; set; }
        public DateTime? CustomDate5 { get; set; }
        public string CustomDate5Caption { get; set; }
        public double CustomNumber1 { get; set; }
        public string CustomNumber1Caption { get; set; }
        public double CustomNumber2 { get; set; }
        public string CustomNumber2Caption { get; set; }
        public double CustomNumber3 { get; set; }
        public string CustomNumber3Caption { get; set; }
        public double CustomNumber4 { get; set; }
        public string CustomNumber4Caption { get; set; }
        public double CustomNumber5 { get; set; }
        public string CustomNumber5Caption { get; set; }
        public string CustomText1 { get; set; }
        public string CustomText1Caption { get; set; }
        public string CustomText2 { get; set; }
        public string CustomText2Caption { get; set; }
        public string CustomText3 { get; set; }
        public string CustomText3Caption { get; set; }
        public string CustomText4 { get; set; }
        public string CustomText4Caption { get; set; }
        public string CustomText5 { get; set; }
        public string CustomText5Caption { get; set; }
        public bool GlobalCustomer { get; set; }
        public int HQID { get; set; }
        public DateTime? LastStartingDate { get; set; }
        public DateTime? LastClosingDate { get; set; }
        public DateTime LastUpdated { get; set; }
        public bool LimitPurchase { get; set; }
        public decimal LastClosingBalance { get; set; }
        public int PrimaryShipToID { get; set; }
        public string State { get; set; }
        public int StoreID { get; set; }
        [Key]
        public int ID { get; set; }
        public bool LayawayCustomer { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public bool Employee { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public decimal AccountBalance { get; set; }
        public decimal CreditLimit { get; set; }
        public decimal TotalSales { get; set; }
        public DateTime AccountOpened { get; set; }
        public DateTime LastVisit { get; set; }
        public int TotalVisits { get; set; }
        public decimal TotalSavings { get; set; }
        /// <summary>
        /// A float, unlike the decimal money fields, so combining it with them needs a conversion.
        /// </summary>
        public float CurrentDiscount { get; set; }
        public PriceLevel PriceLevel { get; set; }
        public bool TaxExempt { get; set; }
        public string Notes { get; set; }
        public string Title { get; set; }
        public string EmailAddress { get; set; }
        public string TaxNumber { get; set; }
        public string PictureName { get; set; }
        public int DefaultShippingServiceID { get; set; }
        public string PhoneNumber { get; set; }
        public string FaxNumber { get; set; }
        public int CashierID { get; set; }
        public int SalesRepID { get; set; }
        public decimal Vouchers { get; set; }
        /// <summary>
        /// Joins the first and last name with one space and drops any part that is null, empty or
        /// whitespace: Ann and Lee give "Ann Lee", Ann and null give "Ann", and two blanks give an
        /// empty string. Parts are not trimmed, so " Ann" keeps its leading space.
        /// </summary>
        public string FullName { get { return string.Join(" ", new[] { FirstName, LastName }.Where(o => !string.IsNullOrWhiteSpace(o))); } }
        /// <summary>
        /// None of the collections or linked objects below is created by the constructor, so they
        /// are null until assigned.
        /// </summary>
        public ObservableCollection<IShippingAddress> ShippingAddressCollection { get; set; }
        public IShippingAddress PrimaryShippingAddress { get; set; }
        public IShippingAddress ShipTo { get; set; }
        public ObservableCollection<IPurchaseHistoryEntry> PurchaseHistoryEntryCollection { get; set; }
        public ObservableCollection<ICustomerAlias> CustomerAliasCollection { get; set; }
        public ICustomerAccountReceivable CustomerAccountReceivable { get; set; }
        public bool IsOverridedTransactionDiscount { get; set; }
        public ISalesRep SalesRep { get; set; }
        public bool IsNewCustomer { get; set; }
        public bool SetShipToManually { get; set; }
        /// <summary>
        /// Only ever set from outside; no setter in this class changes it, so edits to other fields
        /// leave it as it was.
        /// </summary>
        public bool HasChanged { get; set; }
    }
}
