/*
 * Turns a customer record into the flat set of [ParameterValue] properties that a receipt reads.
 * The constructors only store the source customer and an optional ship-to address. Nothing is read
 * from them until the OnGetParameterValue override runs. That override runs Map on the customer,
 * copies and renames fields, picks a ship-to address, composes the home address and sets the
 * due-date type. With no customer the scalar properties keep their defaults, but both addresses
 * and both receivable members are still created, so the Build calls and the base hook at the end
 * find no null objects.
 */
namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;
    using SelneRia.POS.Device.NewReceiptPrinter.Helpers;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Core.Shared.Contracts.Models;
    using SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Enums;

    public class Customer : ParameterBase
    {
        /// <summary>
        /// Source of every value copied in OnGetParameterValue. When it is null, as after the
        /// parameterless constructor, the method takes the else branch and only creates empty
        /// objects.
        /// </summary>
        private ICustomer _customer;
        /// <summary>
        /// Ship-to override. It is consulted only inside the branch where _customer is non-null, so
        /// without a customer it has no effect even when set.
        /// </summary>
        private IShippingAddress _shipToAddress;

        /// <summary>
        /// Leaves both fields null, so OnGetParameterValue yields default scalars, empty addresses
        /// and an empty receivable list.
        /// </summary>
        public Customer()
        {
        }

        /// <summary>
        /// The ship-to override stays null here, so the address is chosen from the customer's own
        /// shipping collection.
        /// </summary>
        public Customer(ICustomer customer)
        {
            _customer = customer;
        }

        /// <summary>
        /// Ships to the given address (the order's or the sale's); null keeps the customer's own.
        /// </summary>
        public Customer(ICustomer customer, IShippingAddress shipToAddress) : this(customer)
        {
            _shipToAddress = shipToAddress;
        }

        [ParameterValue]
        public int ID { get; set; }

        [ParameterValue]
        public decimal AccountBalance { get; set; }

        [ParameterValue]
        public String AccountNumber { get; set; }

        [ParameterValue]
        public DateTime AccountOpened { get; set; }

        [ParameterValue]
        public bool AssessFinanceCharges { get; set; }

        [ParameterValue]
        public bool ChargeAccount { get; set; }

        [ParameterValue]
        public String Company { get; set; }

        [ParameterValue]
        public decimal CreditLimit { get; set; }

        [ParameterValue]
        public float CurrentDiscount { get; set; }

        [ParameterValue]
        public String CustomCaptionDate1 { get; set; }

        [ParameterValue]
        public String CustomCaptionDate2 { get; set; }

        [ParameterValue]
        public String CustomCaptionDate3 { get; set; }

        [ParameterValue]
        public String CustomCaptionDate4 { get; set; }

        [ParameterValue]
        public String CustomCaptionDate5 { get; set; }

        [ParameterValue]
        public String CustomCaptionNumber1 { get; set; }

        [ParameterValue]
        public String CustomCaptionNumber2 { get; set; }

        [ParameterValue]
        public String CustomCaptionNumber3 { get; set; }

        [ParameterValue]
        public String CustomCaptionNumber4 { get; set; }

        [ParameterValue]
        public String CustomCaptionNumber5 { get; set; }

        [ParameterValue]
        public String CustomCaptionText1 { get; set; }

        [ParameterValue]
        public String CustomCaptionText2 { get; set; }

        [ParameterValue]
        public String CustomCaptionText3 { get; set; }

        [ParameterValue]
        public String CustomCaptionText4 { get; set; }

        [ParameterValue]
        public String CustomCaptionText5 { get; set; }

        [ParameterValue]
        public DateTime? CustomDate1 { get; set; }

        [ParameterValue]
        public DateTime? CustomDate2 { get; set; }

        [ParameterValue]
        public DateTime? CustomDate3 { get; set; }

        [ParameterValue]
        public DateTime? CustomDate4 { get; set; }

        [ParameterValue]
        public DateTime? CustomDate5 { get; set; }

        [ParameterValue]
        public double CustomNumber1 { get; set; }

        [ParameterValue]
        public double CustomNumber2 { get; set; }

        [ParameterValue]
        public double CustomNumber3 { get; set; }

        [ParameterValue]
        public double CustomNumber4 { get; set; }

        [ParameterValue]
        public double CustomNumber5 { get; set; }

        [ParameterValue]
        public String CustomText1 { get; set; }

        [ParameterValue]
        public String CustomText2 { get; set; }

        [ParameterValue]
        public String CustomText3 { get; set; }

        [ParameterValue]
        public String CustomText4 { get; set; }

        [ParameterValue]
        public String CustomText5 { get; set; }

        [ParameterValue]
        public int DaysoverDue { get; set; }

        [ParameterValue]
        public String EmailAddress { get; set; }

        [ParameterValue]
        public bool Employee { get; set; }

        [ParameterValue]
        public String FirstName { get; set; }

        [ParameterValue]
        public bool GlobalCustomer { get; set; }

        [ParameterValue]
        public Address HomeAddress { get; set; }

        [ParameterValue]
        public DateTime? LastClosingDate { get; set; }

        [ParameterValue]
        public String LastName { get; set; }

        [ParameterValue]
        public DateTime Lastvisit { get; set; }

        [ParameterValue]
        public String Name { get; set; }

        [ParameterValue]
        public String Notes { get; set; }

        [ParameterValue]
        public String PreviousAccountBalance { get; set; }

        [ParameterValue]
        public int PriceLevel { get; set; }

        [ParameterValue]
        public bool PurchaseLimitEnabled { get; set; }

        [ParameterValue]
        public DateTime PurchaseLimitStartDate { get; set; }

        [ParameterValue]
        public int PurchaseLimitTotalPoints { get; set; }

        [ParameterValue]
        public decimal PurchaseLimitTotalPurchases { get; set; }

        [ParameterValue]
        public int PurchaseLimitTotalUnits { get; set; }

        [ParameterValue]
        public Address ShipToAddress { get; set; }

        [ParameterValue]
        public bool TaxExempt { get; set; }

        [ParameterValue]
        public String TaxNumber { get; set; }

        [ParameterValue]
        public decimal TotalSales { get; set; }

        [ParameterValue]
        public String TotalSavings { get; set; }

        [ParameterValue]
        public String TotalVisits { get; set; }

        /// <summary>
        /// Not read from the customer: OnGetParameterValue assigns one fixed member whenever a
        /// customer is present, and the enum's default otherwise.
        /// </summary>
        [ParameterValue(EnumPrefix = "accountdue")]
        public AccountDateDueType AccountDateDueType { get; set; }

        [ParameterValue]
        public decimal PreviousBalance { get; set; }

        /// <summary>
        /// Holds only the customer's payment and credit totals. Per-item receivables belong in the
        /// AccountReceivable list below, whose name differs from this one by a single letter.
        /// </summary>
        [ParameterValue]
        public CustomerAccountReceivable AccountReceivables { get; set; }

        [ParameterValue]
        public List<CustomerAccountReceivable> AccountReceivable { get; set; }

        protected override void OnGetParameterValue()
        {
            if (_customer != null)
            {
                // Map runs before the explicit assignments, so any property it writes that is also
                // assigned below ends up with the assigned value. Properties such as ChargeAccount
                // or DaysoverDue are never assigned here and keep whatever Map gives them, or
                // their defaults.
                this.Map(_customer);

                ID = _customer.ID;
                AccountBalance = _customer.AccountBalance;
                AccountNumber = _customer.AccountNumber;
                AccountOpened = _customer.AccountOpened;
                AssessFinanceCharges = _customer.AssessFinanceCharges;
                Company = _customer.Company;
                CreditLimit = _customer.CreditLimit;
                CurrentDiscount = _customer.CurrentDiscount;
                // Source and target names differ in word order: CustomDate1Caption on the customer
                // becomes CustomCaptionDate1 here, and the same holds for the Number and Text
                // captions.
                CustomCaptionDate1 = _customer.CustomDate1Caption;
                CustomCaptionDate2 = _customer.CustomDate2Caption;
                CustomCaptionDate3 = _customer.CustomDate3Caption;
                CustomCaptionDate4 = _customer.CustomDate4Caption;
                CustomCaptionDate5 = _customer.CustomDate5Caption;
                CustomCaptionNumber1 = _customer.CustomNumber1Caption;
                CustomCaptionNumber2 = _customer.CustomNumber2Caption;
                CustomCaptionNumber3 = _customer.CustomNumber3Caption;
                CustomCaptionNumber4 = _customer.CustomNumber4Caption;
                CustomCaptionNumber5 = _customer.CustomNumber5Caption;
                CustomCaptionText1 = _customer.CustomText1Caption;
                CustomCaptionText2 = _customer.CustomText2Caption;
                CustomCaptionText3 = _customer.CustomText3Caption;
                CustomCaptionText4 = _customer.CustomText4Caption;
                CustomCaptionText5 = _customer.CustomText5Caption;
                CustomDate1 = _customer.CustomDate1;
                CustomDate2 = _customer.CustomDate2;
                CustomDate3 = _customer.CustomDate3;
                CustomDate4 = _customer.CustomDate4;
                CustomDate5 = _customer.CustomDate5;
                CustomNumber1 = _customer.CustomNumber1;
                CustomNumber2 = _customer.CustomNumber2;
                CustomNumber3 = _customer.CustomNumber3;
                CustomNumber4 = _customer.CustomNumber4;
                CustomNumber5 = _customer.CustomNumber5;
                CustomText1 = _customer.CustomText1;
                CustomText2 = _customer.CustomText2;
                CustomText3 = _customer.CustomText3;
                CustomText4 = _customer.CustomText4;
                CustomText5 = _customer.CustomText5;
                EmailAddress = _customer.EmailAddress;
                Employee = _customer.Employee;
                FirstName = _customer.FirstName;
                GlobalCustomer = _customer.GlobalCustomer;
                LastClosingDate = _customer.LastClosingDate;
                LastName = _customer.LastName;
                Lastvisit = _customer.LastVisit;
                // Name takes the customer's FullName, not a join of FirstName and LastName.
                Name = _customer.FullName;
                Notes = _customer.Notes;
                // Stored as text via ToString() with no format argument, while PreviousBalance
                // further down keeps the same source value as a decimal.
                PreviousAccountBalance = _customer.PreviousBalance.ToString();
                // Cast to int, so the receipt gets the underlying number of PriceLevel rather than
                // its name.
                PriceLevel = (int)_customer.PriceLevel;
                PurchaseLimitEnabled = _customer.LimitPurchase;

                // An empty collection falls to the else branch and yields a blank Address instead
                // of passing null to the Address constructor.
                if (_customer.ShippingAddressCollection.Any())
                {
                    // Prefers the first address flagged IsPrimary, otherwise the first in the
                    // list. For example, [A, B(primary)] gives B, and [A, C] with neither flagged
                    // gives A.
                    var defaultShippingAddress = _customer.ShippingAddressCollection.FirstOrDefault(a => a.IsPrimary) ??
                                                 _customer.ShippingAddressCollection.FirstOrDefault();
                    ShipToAddress = new Address(defaultShippingAddress);
                }
                else
                {
                    // Ensures ShipToAddress is never null before the Build call at the end.
                    ShipToAddress = new Address();
                }
                // Applied after the collection choice, so an explicit ship-to address replaces
                // even a primary shipping address.
                if (_shipToAddress != null)
                {
                    ShipToAddress = new Address(_shipToAddress);
                }

                TaxExempt = _customer.TaxExempt;
                TaxNumber = _customer.TaxNumber;
                TotalSales = _customer.TotalSales;
                TotalSavings = _customer.TotalSavings.ToString();
                TotalVisits = _customer.TotalVisits.ToString();
                // Same source value as PreviousAccountBalance above, kept numeric here.
                PreviousBalance = _customer.PreviousBalance;

                // Assembled from the customer's flat address fields rather than an address object.
                // CityStateZip is interpolated: City "Springfield", State "IL", Zip "62701" gives
                // "Springfield, IL 62701". Null parts become empty text, so the comma and spaces
                // are always present. Zipcity receives the zip alone.
                HomeAddress = new Address
                {
                    StreetAddress = _customer.Address,
                    StreetAddress2 = _customer.Address2,
                    CityStateZip = $"{_customer.City}, {_customer.State} {_customer.Zip}",
                    Company = _customer.Company,
                    Country = _customer.Country,
                    Name = _customer.FullName,
                    City = _customer.City,
                    FaxNumber = _customer.FaxNumber,
                    PhoneNumber = _customer.PhoneNumber,
                    Zip = _customer.Zip,
                    Zipcity = _customer.Zip
                };

                // Always this member when a customer exists, regardless of any customer data.
                AccountDateDueType = AccountDateDueType.AccountReceivableDatePlusGracePeriod;

                // Built with the parameterless constructor, so its own OnGetParameterValue has no
                // IAccountReceivable to map. Only these two totals are filled in.
                AccountReceivables = new CustomerAccountReceivable
                {
                    TotalPayments = _customer.CustomerAccountReceivable.TotalPayments,
                    AppliedCredits = _customer.CustomerAccountReceivable.AppliedCredit
                };

                // Starts empty, and nothing in this method adds entries to it.
                AccountReceivable = new List<CustomerAccountReceivable>();
            }
            else
            {
                // Without a customer these four objects are still created, so the Build calls
                // below and any later reader of these members do not meet null.
                HomeAddress = new Address();
                ShipToAddress = new Address();
                AccountReceivable = new List<CustomerAccountReceivable>();
                AccountReceivables = new CustomerAccountReceivable();
            }

            // Runs in both branches, after every address field is set. Both branches guarantee
            // non-null addresses here.
            HomeAddress.Build();
            ShipToAddress.Build();
            // Called last, once all properties of this class hold their final values.
            base.OnGetParameterValue();
        }
    }
}
