using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Framework.Attributes;

namespace MELDADEX.Central.Models.Customer
{
    /// <summary>
    /// Model class for customer
    /// </summary>
    public class CustomerModel : SynchronizableModel
    {
        /// <summary>
        /// First Name of the customer.
        /// </summary>
        private string _firstName;

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>
        /// The first name.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                // A null assignment is ignored and the current name is kept without notifying.
                // Because the constructor sets an empty string, FirstName is never null.
                // Comparison is ordinal, so a change in letter case alone still notifies.
                if (_firstName != value && value != null)
                {
                    _firstName = value;
                    // The property name is passed as a literal and a rename will not update it, so
                    // keep the two in step.
                    NotifyPropertyChanged("FirstName");
                }
            }
        }

        /// <summary>
        /// Last Name of the customer.
        /// </summary>
        private string _lastName;

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>
        /// The last name.
        /// </value>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                // Same rule as FirstName: null is ignored, so LastName holds either an empty
                // string or the last non-null value assigned.
                if (_lastName != value && value != null)
                {
                    _lastName = value;
                    NotifyPropertyChanged("LastName");
                }
            }
        }

        /// <summary>
        /// Account Number of the customer
        /// </summary>
        private string _accountNumber;

        /// <summary>
        /// Gets or sets the account number.
        /// </summary>
        /// <value>
        /// The account number.
        /// </value>
        [ToStringField(DisplayName = "Account Number")]
        public string AccountNumber
        {
            get { return _accountNumber; }
            set
            {
                // Unlike the name setters, this one accepts null and stores it.
                if (_accountNumber != value)
                {
                    _accountNumber = value;
                    NotifyPropertyChanged("AccountNumber");
                }
            }
        }

        /// <summary>
        /// Gets or sets the account type ID.
        /// </summary>
        /// <value>
        /// The account type ID.
        /// </value>
        public int AccountTypeID { get; set; }

        /// <summary>
        /// Address 2 of Customer
        /// </summary>
        private string _address2;
        /// <summary>
        /// Gets or sets the address2.
        /// </summary>
        /// <value>
        /// The address2.
        /// </value>
        public string Address2
        {
            get { return _address2; }
            set
            {
                // This setter has no equality check, so every assignment notifies, even with the
                // same value. EmailAddress and PhoneNumber behave the same way.
                _address2 = value;
                NotifyPropertyChanged("Address2");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [assess finance charges].
        /// </summary>
        /// <value>
        /// <c>true</c> if [assess finance charges]; otherwise, <c>false</c>.
        /// </value>
        public bool AssessFinanceCharges { get; set; }

        /// <summary>
        /// Company of the customer
        /// </summary>
        private string _company;
        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>
        /// The company.
        /// </value>
        public string Company
        {
            get { return _company; }
            set
            {
                // Notifies only when the value differs by ordinal comparison. Null is accepted.
                if (_company != value)
                {
                    _company = value;
                    NotifyPropertyChanged("Company");
                }
            }
        }

        /// <summary>
        /// Country name of the customer
        /// </summary>
        private string _country;

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        /// <value>
        /// The country.
        /// </value>
        public string Country
        {
            get { return _country; }
            set
            {
                if (_country != value)
                {
                    _country = value;
                    NotifyPropertyChanged("Country");
                }
            }
        }

        /// <summary>
        /// CustomDateField of the Customer
        /// </summary>
        private DateTime? _customDate1;

        /// <summary>
        /// Gets or sets the custom date1.
        /// </summary>
        /// <value>
        /// The custom date1.
        /// </value>
        public DateTime? CustomDate1
        {
            // Each of the five CustomDate, CustomNumber and CustomText slots has a Caption
            // property. The captions are plain properties and never notify.
            get { return _customDate1; }
            set
            {
                // Assigning null over null raises nothing. DateTime equality compares ticks only,
                // so changing only the DateTimeKind does not notify.
                if (_customDate1 != value)
                {
                    _customDate1 = value;
                    NotifyPropertyChanged("CustomDate1");
                }
            }
        }

        /// <summary>
        /// Gets or sets the custom date1 caption.
        /// </summary>
        /// <value>
        /// The custom date1 caption.
        /// </value>
        public string CustomDate1Caption { get; set; }

        /// <summary>
        /// CustomDate of the Customer
        /// </summary>
        private DateTime? _customDate2;

        /// <summary>
        /// Gets or sets the custom date2.
        /// </summary>
        /// <value>
        /// The custom date2.
        /// </value>
        public DateTime? CustomDate2
        {
            get { return _customDate2; }
            set
            {
                if (_customDate2 != value)
                {
                    _customDate2 = value;
                    NotifyPropertyChanged("CustomDate2");
                }
            }
        }

        /// <summary>
        /// Gets or sets the custom date2 caption.
        /// </summary>
        /// <value>
        /// The custom date2 caption.
        /// </value>
        public string CustomDate2Caption { get; set; }

        /// <summary>
        /// CustomDate of the Customer
        /// </summary>
        private DateTime? _customDate3;

        /// <summary>
        /// Gets or sets the custom date3.
        /// </summary>
        /// <value>
        /// The custom date3.
        /// </value>
        public DateTime? CustomDate3
        {
            get { return _customDate3; }
            set
            {
                if (_customDate3 != value)
                {
                    _customDate3 = value;
                    NotifyPropertyChanged("CustomDate3");
                }
            }
        }

        /// <summary>
        /// Gets or sets the custom date3 caption.
        /// </summary>
        /// <value>
        /// The custom date3 caption.
        /// </value>
        public string CustomDate3Caption { get; set; }

        /// <summary>
        /// CustomDate of the Customer
        /// </summary>
        private DateTime? _customDate4;

        /// <summary>
        /// Gets or sets the custom date4.
        /// </summary>
        /// <value>
        /// The custom date4.
        /// </value>
        public DateTime? CustomDate4
        {
            get { return _customDate4; }
            set
            {
                if (_customDate4 != value)
                {
                    _customDate4 = value;
                    NotifyPropertyChanged("CustomDate4");
                }
            }
        }

        /// <summary>
        /// Gets or sets the custom date4 caption.
        /// </summary>
        /// <value>
        /// The custom date4 caption.
        /// </value>
        public string CustomDate4Caption { get; set; }

        /// <summary>
        /// CustomDate of the Customer
        /// </summary>
        private DateTime? _customDate5;

        /// <summary>
        /// Gets or sets the custom date5.
        /// </summary>
        /// <value>
        /// The custom date5.
        /// </value>
        public DateTime? CustomDate5
        {
            get { return _customDate5; }
            set
            {
                if (_customDate5 != value)
                {
                    _customDate5 = value;
                    NotifyPropertyChanged("CustomDate5");
                }
            }
        }

        /// <summary>
        /// Gets or sets the custom date5 caption.
        /// </summary>
        /// <value>
        /// The custom date5 caption.
        /// </value>
        public string CustomDate5Caption { get; set; }

        /// <summary>
        /// CustomNumberField of the Customer
        /// </summary>
        private double _customNumber1;

        /// <summary>
        /// Gets or sets the custom number1.
        /// </summary>
        /// <value>
        /// The custom number1.
        /// </value>
        public double CustomNumber1
        {
            get { return _customNumber1; }
            set
            {
                // Double comparison means assigning NaN notifies every time, because NaN never
                // equals itself. Switching between 0.0 and -0.0 does not notify, because they
                // compare equal.
                if (_customNumber1 != value)
                {
                    _customNumber1 = value;
                    NotifyPropertyChanged("CustomNumber1");
                }
            }
        }

        /// <summary>
        /// Gets or sets the custom number1 caption.
        /// </summary>
        /// <value>
        /// The custom number1 caption.
        /// </value>
        public string CustomNumber1Caption { get; set; }

        /// <summary>
        /// CustomNumberField of the Customer
        /// </summary>
        private double _customNumber2;

        /// <summary>
        /// Gets or sets the custom number2.
        /// </summary>
        /// <value>
        /// The custom number2.
        /// </value>
        public double CustomNumber2
        {
            get { return _customNumber2; }
            set
            {
                if (_customNumber2 != value)
                {
                    _customNumber2 = value;
                    NotifyPropertyChanged("CustomNumber2");
                }
            }
        }

        /// <summary>
        /// Gets or sets the custom number2 caption.
        /// </summary>
        /// <value>
        /// The custom number2 caption.
        /// </value>
        public string CustomNumber2Caption { get; set; }

        /// <summary>
        /// CustomNumberField of the Customer
        /// </summary>
        private double _customNumber3;

        /// <summary>
        /// Gets or sets the custom number3.
        /// </summary>
        /// <value>
        /// The custom number3.
        /// </value>
        public double CustomNumber3
        {
            get { return _customNumber3; }
            set
            {
                if (_customNumber3 != value)
                {
                    _customNumber3 = value;
                    NotifyPropertyChanged("CustomNumber3");
                }
            }
        }

        /// <summary>
        /// Gets or sets the custom number3 caption.
        /// </summary>
        /// <value>
        /// The custom number3 caption.
        /// </value>
        public string CustomNumber3Caption { get; set; }

        /// <summary>
        /// CustomNumberField of the Customer
        /// </summary>
        private double _customNumber4;

        /// <summary>
        /// Gets or sets the custom number4.
        /// </summary>
        /// <value>
        /// The custom number4.
        /// </value>
        public double CustomNumber4
        {
            get { return _customNumber4; }
            set
            {
                if (_customNumber4 != value)
                {
                    _customNumber4 = value;
                    NotifyPropertyChanged("CustomNumber4");
                }
            }
        }

        /// <summary>
        /// Gets or sets the custom number4 caption.
        /// </summary>
        /// <value>
        /// The custom number4 caption.
        /// </value>
        public string CustomNumber4Caption { get; set; }

        /// <summary>
        /// CustomNumberField of the Customer
        /// </summary>
        private double _customNumber5;

        /// <summary>
        /// Gets or sets the custom number5.
        /// </summary>
        /// <value>
        /// The custom number5.
        /// </value>
        public double CustomNumber5
        {
            get { return _customNumber5; }
            set
            {
                if (_customNumber5 != value)
                {
                    _customNumber5 = value;
                    NotifyPropertyChanged("CustomNumber5");
                }
            }
        }

        /// <summary>
        /// Gets or sets the custom number5 caption.
        /// </summary>
        /// <value>
        /// The custom number5 caption.
        /// </value>
        public string CustomNumber5Caption { get; set; }

        /// <summary>
        /// CustomTextField of the Customer
        /// </summary>
        private string _customText1;

        /// <summary>
        /// Gets or sets the custom text1.
        /// </summary>
        /// <value>
        /// The custom text1.
        /// </value>
        public string CustomText1
        {
            get { return _customText1; }
            set
            {
                // The CustomText setters accept null, unlike FirstName and LastName, and compare
                // ordinally.
                if (_customText1 != value)
                {
                    _customText1 = value;
                    NotifyPropertyChanged("CustomText1");
                }
            }
        }

        /// <summary>
        /// Gets or sets the custom text1 caption.
        /// </summary>
        /// <value>
        /// The custom text1 caption.
        /// </value>
        public string CustomText1Caption { get; set; }

        /// <summary>
        /// CustomTextField of the Customer
        /// </summary>
        private string _customText2;

        /// <summary>
        /// Gets or sets the custom text2.
        /// </summary>
        /// <value>
        /// The custom text2.
        /// </value>
        public string CustomText2
        {
            get { return _customText2; }
            set
            {
                if (_customText2 != value)
                {
                    _customText2 = value;
                    NotifyPropertyChanged("CustomText2");
                }
            }
        }

        /// <summary>
        /// Gets or sets the custom text2 caption.
        /// </summary>
        /// <value>
        /// The custom text2 caption.
        /// </value>
        public string CustomText2Caption { get; set; }

        /// <summary>
        /// CustomTextField of the Customer
        /// </summary>
        private string _customText3;

        /// <summary>
        /// Gets or sets the custom text3.
        /// </summary>
        /// <value>
        /// The custom text3.
        /// </value>
        public string CustomText3
        {
            get { return _customText3; }
            set
            {
                if (_customText3 != value)
                {
                    _customText3 = value;
                    NotifyPropertyChanged("CustomText3");
                }
            }
        }

        /// <summary>
        /// Gets or sets the custom text3 caption.
        /// </summary>
        /// <value>
        /// The custom text3 caption.
        /// </value>
        public string CustomText3Caption { get; set; }

        /// <summary>
        /// CustomTextField of the Customer
        /// </summary>
        private string _customText4;

        /// <summary>
        /// Gets or sets the custom text4.
        /// </summary>
        /// <value>
        /// The custom text4.
        /// </value>
        public string CustomText4
        {
            get { return _customText4; }
            set
            {
                if (_customText4 != value)
                {
                    _customText4 = value;
                    NotifyPropertyChanged("CustomText4");
                }
            }
        }

        /// <summary>
        /// Gets or sets the custom text4 caption.
        /// </summary>
        /// <value>
        /// The custom text4 caption.
        /// </value>
        public string CustomText4Caption { get; set; }

        /// <summary>
        /// CustomTextField of the Customer
        /// </summary>
        private string _customText5;

        /// <summary>
        /// Gets or sets the custom text5.
        /// </summary>
        /// <value>
        /// The custom text5.
        /// </value>
        public string CustomText5
        {
            get { return _customText5; }
            set
            {
                if (_customText5 != value)
                {
                    _customText5 = value;
                    NotifyPropertyChanged("CustomText5");
                }
            }
        }

        /// <summary>
        /// Gets or sets the custom text5 caption.
        /// </summary>
        /// <value>
        /// The custom text5 caption.
        /// </value>
        public string CustomText5Caption { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [global customer].
        /// </summary>
        /// <value>
        /// <c>true</c> if [global customer]; otherwise, <c>false</c>.
        /// </value>
        public bool GlobalCustomer { get; set; }

        /// <summary>
        /// Gets or sets the HQ ID.
        /// </summary>
        /// <value>
        /// The HQ ID.
        /// </value>
        public int HQID { get; set; }

        /// <summary>
        /// Gets or sets the last starting date.
        /// </summary>
        /// <value>
        /// The last starting date.
        /// </value>
        public DateTime? LastStartingDate { get; set; }

        /// <summary>
        /// Gets or sets the last closing date.
        /// </summary>
        /// <value>
        /// The last closing date.
        /// </value>
        public DateTime? LastClosingDate { get; set; }

        /// <summary>
        /// Gets or sets the last updated.
        /// </summary>
        /// <value>
        /// The last updated.
        /// </value>
        [ExcludedPropertyFromUpdated]
        public DateTime LastUpdated { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [limit purchase].
        /// </summary>
        /// <value>
        /// <c>true</c> if [limit purchase]; otherwise, <c>false</c>.
        /// </value>
        private bool _limitPurchase;
        public bool LimitPurchase
        {
            get { return _limitPurchase; }
            set
            {
                // The constructor's false equals the field default, so that first assignment
                // raises nothing.
                if (_limitPurchase != value)
                {
                    _limitPurchase = value;
                    NotifyPropertyChanged("LimitPurchase");
                }
            }
        }

        /// <summary>
        /// Gets or sets the last closing balance.
        /// </summary>
        /// <value>
        /// The last closing balance.
        /// </value>
        public decimal LastClosingBalance { get; set; }

        /// <summary>
        /// Gets or sets the primary ship to ID.
        /// </summary>
        /// <value>
        /// The primary ship to ID.
        /// </value>
        public int PrimaryShipToID { get; set; }

        /// <summary>
        /// State name of the customer
        /// </summary>
        private string _state;
        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public string State
        {
            get { return _state; }
            set
            {
                if (_state != value)
                {
                    _state = value;
                    NotifyPropertyChanged("State");
                }
            }
        }

        /// <summary>
        /// Gets or sets the store ID.
        /// </summary>
        /// <value>
        /// The store ID.
        /// </value>
        public int StoreID { get; set; }

        /// <summary>
        /// Gets or sets the auto ID.
        /// </summary>
        /// <value>
        /// The auto ID.
        /// </value>
        [Key]
        public int AutoID { get; set; }

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>
        /// The ID.
        /// </value>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [layaway customer].
        /// </summary>
        /// <value>
        /// <c>true</c> if [layaway customer]; otherwise, <c>false</c>.
        /// </value>
        public bool LayawayCustomer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="CustomerModel"/> is employee.
        /// </summary>
        /// <value>
        ///   <c>true</c> if employee; otherwise, <c>false</c>.
        /// </value>
        private bool _employee;
        public bool Employee
        {
            get { return _employee; }
            set
            {
                // The constructor's false equals the field default, so that first assignment
                // raises nothing.
                if (_employee != value)
                {
                    _employee = value;
                    NotifyPropertyChanged("Employee");
                }
            }
        }

        /// <summary>
        /// Address of the customer
        /// </summary>
        private string _address;

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        public string Address
        {
            get { return _address; }
            set
            {
                if (_address != value)
                {
                    _address = value;
                    NotifyPropertyChanged("Address");
                }
            }
        }

        /// <summary>
        /// City name of the customer
        /// </summary>
        private string _city;

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>
        /// The city.
        /// </value>
        public string City
        {
            get { return _city; }
            set
            {
                if (_city != value)
                {
                    _city = value;
                    NotifyPropertyChanged("City");
                }
            }
        }

        /// <summary>
        /// Zipcode of customer
        /// </summary>
        private string _zip;
        /// <summary>
        /// Gets or sets the zip.
        /// </summary>
        /// <value>
        /// The zip.
        /// </value>
        public string Zip
        {
            get { return _zip; }
            set
            {
                if (_zip != value)
                {
                    _zip = value;
                    NotifyPropertyChanged("Zip");
                }
            }
        }

        /// <summary>
        /// BalanceOnAccount of the Customer
        /// </summary>
        public Decimal AccountBalance { get; set; }

        /// <summary>
        /// CreditLimit of the Customer
        /// </summary>
        public Decimal CreditLimit { get; set; }

        /// <summary>
        /// TotalSales of the Customer
        /// </summary>
        public Decimal TotalSales { get; set; }

        /// <summary>
        /// AccountOpenedDate of the Customer
        /// </summary>
        public DateTime AccountOpened { get; set; }

        /// <summary>
        /// LastTime Customer Visited
        /// </summary>
        public DateTime LastVisit { get; set; }

        /// <summary>
        /// TotalVisit of Customer
        /// </summary>
        public int TotalVisits { get; set; }

        /// <summary>
        /// TotalSavings for the Customer
        /// </summary>
        public Decimal TotalSavings { get; set; }

        /// <summary>
        /// CurrentDiscount for Customer
        /// </summary>
        private float _currentDiscount;

        /// <summary>
        /// Gets or sets the current discount.
        /// </summary>
        /// <value>
        /// The current discount.
        /// </value>
        public float CurrentDiscount
        {
            get { return _currentDiscount; }
            set
            {
                // Float comparison means assigning NaN notifies on every assignment.
                if (_currentDiscount != value)
                {
                    _currentDiscount = value;
                    NotifyPropertyChanged("CurrentDiscount");
                }
            }
        }

        /// <summary>
        /// PriceLevel of the Customer
        /// </summary>
        private PriceLevel _priceLevel;

        /// <summary>
        /// Gets or sets the price level.
        /// </summary>
        /// <value>
        /// The price level.
        /// </value>
        public PriceLevel PriceLevel
        {
            get { return _priceLevel; }
            set
            {
                // Enum comparison uses the underlying value. A numeric value with no defined name
                // is stored without any check.
                if (_priceLevel != value)
                {
                    _priceLevel = value;
                    NotifyPropertyChanged("PriceLevel");
                }
            }
        }

        /// <summary>
        /// Tax exempt flag of the Customer
        /// </summary>
        private bool _taxExempt;
        public bool TaxExempt
        {
            get { return _taxExempt; }
            set
            {
                if (_taxExempt != value)
                {
                    _taxExempt = value;
                    NotifyPropertyChanged("TaxExempt");
                }
            }
        }

        /// <summary>
        /// Notes for Customer
        /// </summary>
        private string _notes;

        /// <summary>
        /// Gets or sets the notes.
        /// </summary>
        /// <value>
        /// The notes.
        /// </value>
        public string Notes
        {
            get { return _notes; }
            set
            {
                if (_notes != value)
                {
                    _notes = value;
                    NotifyPropertyChanged("Notes");
                }
            }
        }

        /// <summary>
        /// Title of Customer
        /// </summary>
        private string _title;
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    NotifyPropertyChanged("Title");
                }
            }
        }

        /// <summary>
        /// Email of Customer
        /// </summary>
        private string _emailAddress;
        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        /// <value>
        /// The email address.
        /// </value>
        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                // This setter has no equality check, so every assignment notifies.
                _emailAddress = value;
                NotifyPropertyChanged("EmailAddress");
            }
        }

        /// <summary>
        /// Tax Number of the Customer
        /// </summary>
        private string _taxNumber;

        /// <summary>
        /// Gets or sets the tax number.
        /// </summary>
        /// <value>
        /// The tax number.
        /// </value>
        public string TaxNumber
        {
            get { return _taxNumber; }
            set
            {
                if (_taxNumber != value)
                {
                    _taxNumber = value;
                    NotifyPropertyChanged("TaxNumber");
                }
            }
        }

        /// <summary>
        /// Path of the Customer's Image
        /// </summary>
        public string PictureName { get; set; }

        /// <summary>
        /// ID ShippingService
        /// </summary>
        public int DefaultShippingServiceID { get; set; }

        /// <summary>
        /// Phone number of the Customer.
        /// </summary>
        private string _phoneNumber;

        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        /// <value>
        /// The phone number.
        /// </value>
        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set
            {
                // This setter has no equality check, so every assignment notifies.
                _phoneNumber = value;
                NotifyPropertyChanged("PhoneNumber");
            }
        }

        /// <summary>
        /// FaxNumber of the Customer
        /// </summary>
        private string _faxNumber;

        /// <summary>
        /// Gets or sets the fax number.
        /// </summary>
        /// <value>
        /// The fax number.
        /// </value>
        public string FaxNumber
        {
            get { return _faxNumber; }
            set
            {
                if (_faxNumber != value)
                {
                    _faxNumber = value;
                    NotifyPropertyChanged("FaxNumber");
                }
            }
        }

        /// <summary>
        /// ID Cashier of Customer
        /// </summary>
        public Int32 CashierID { get; set; }

        /// <summary>
        /// ID SalesRep of Customer
        /// </summary>
        public Int32 SalesRepID { get; set; }

        /// <summary>
        /// Vouchers of the Customer
        /// </summary>
        public Decimal Vouchers { get; set; }

        /// <summary>
        /// FullName of the Customer
        /// </summary>
        public String FullName
        {
            // No notification is raised for FullName when FirstName or LastName changes. With
            // "Ann" and an empty last name the result is "Ann " with a trailing space. With both
            // names empty it is a single space, never an empty string.
            get { return FirstName + " " + LastName; }
        }

        /// <summary>
        /// List of all Shipping Address belongs to customer
        /// </summary>
        private ObservableCollection<ShippingAddressModel> _shippingAddressCollection;
        [IgnoreField]
        public ObservableCollection<ShippingAddressModel> ShippingAddressCollection
        {
            get { return _shippingAddressCollection; }
            set
            {
                // Comparison is by reference, so assigning a new collection notifies even if it
                // holds the same items. Adding or removing items does not touch this property and
                // is reported only by the collection's own CollectionChanged event. Null is
                // accepted.
                if (_shippingAddressCollection != value)
                {
                    _shippingAddressCollection = value;
                    NotifyPropertyChanged("ShippingAddressCollection");
                }
            }
        }

        /// <summary>
        /// Backing field for CustomerAliasCollection
        /// </summary>
        private ObservableCollection<CustomerAliasModel> _customerAliasCollection;
        /// <summary>
        /// List of all aliases
        /// </summary>
        [IgnoreField]
        public ObservableCollection<CustomerAliasModel> CustomerAliasCollection
        {
            get { return _customerAliasCollection; }
            set
            {
                // Comparison is by reference, as for the shipping addresses. SearchAlias always
                // reads whichever collection is assigned at the time of the call.
                if (_customerAliasCollection != value)
                {
                    _customerAliasCollection = value;
                    NotifyPropertyChanged("CustomerAliasCollection");
                }
            }
        }

        /// <summary>
        /// Customer's Primary ShippingAddress
        /// </summary>
        public ShippingAddressModel PrimaryShippingAddress { get; set; }

        /// <summary>
        /// Backing field for ShipTo
        /// </summary>
        private ShippingAddressModel _shipTo;

        /// <summary>
        /// Gets or sets the ship to.
        /// </summary>
        /// <value>
        /// The ship to.
        /// </value>
        public ShippingAddressModel ShipTo
        {
            get { return _shipTo; }
            set
            {
                // Comparison is by reference. The constructor leaves this null, unlike
                // PrimaryShippingAddress, which starts as a new empty model.
                if (_shipTo != value)
                {
                    _shipTo = value;
                    NotifyPropertyChanged("ShipTo");
                }
            }
        }

        /// <summary>
        /// List of all purchase history entries
        /// </summary>
        private ObservableCollection<PurchaseHistoryEntryModel> _purchaseHistoryEntryCollection;
        public ObservableCollection<PurchaseHistoryEntryModel> PurchaseHistoryEntryCollection
        {
            get { return _purchaseHistoryEntryCollection; }
            // This setter raises no notification. The constructor does not create this collection,
            // so it stays null until a caller assigns one.
            set { _purchaseHistoryEntryCollection = value; }
        }

        /// <summary>
        /// Backing field for IsARCustomer property
        /// </summary>
        private bool _isARCustomer = true;
        /// <summary>
        /// Gets or sets a value indicating is AR customer or not
        /// </summary>
        public bool IsARCustomer
        {
            get { return _isARCustomer; }
            set
            {
                // Starts as true from the field initializer, which runs before the constructor and
                // raises no notification. The constructor does not change it.
                if (_isARCustomer != value)
                {
                    _isARCustomer = value;
                    NotifyPropertyChanged("IsARCustomer");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is overrided transaction discount].
        /// </summary>
        /// <value>
        /// <c>true</c> if [is overrided transaction discount]; otherwise, <c>false</c>.
        /// </value>
        public bool IsOverridedTransactionDiscount { get; set; }

        /// <summary>
        /// Backing field for previous balance
        /// </summary>
        private decimal _previousBalance;

        /// <summary>
        /// Gets or sets the previous balance.
        /// </summary>
        /// <value>
        /// The previous balance.
        /// </value>
        public decimal PreviousBalance
        {
            get { return _previousBalance; }
            set
            {
                // Decimal equality ignores scale. Assigning 1.00M over 1.0M raises nothing and
                // keeps 1.0M stored.
                if (_previousBalance != value)
                {
                    _previousBalance = value;
                    NotifyPropertyChanged("PreviousBalance");
                }
            }
        }

        /// <summary>
        /// Default contructor
        /// </summary>
        public CustomerModel()
        {
            // Values go through the setters, so each setter's rules apply here. String fields move
            // from null to an empty string and notify. Setters with an equality check stay silent
            // when the value equals the field default, such as false or 0.0.
            FirstName = String.Empty;
            LastName = String.Empty;
            AccountNumber = String.Empty;
            AccountTypeID = 0;
            Address2 = String.Empty;
            AssessFinanceCharges = false;
            Company = String.Empty;
            Country = String.Empty;
            EmailAddress = String.Empty;
            PhoneNumber = String.Empty;
            CustomNumber1 = 0.0;
            CustomNumber2 = 0.0;
            CustomNumber3 = 0.0;
            CustomNumber4 = 0.0;
            CustomNumber5 = 0.0;
            CustomText1 = String.Empty;
            CustomText2 = String.Empty;
            CustomText3 = String.Empty;
            CustomText4 = String.Empty;
            CustomText5 = String.Empty;
            // GlobalCustomer starts as true while the other flags start as false.
            GlobalCustomer = true;
            HQID = 0;
            // DateTime.Now is local time and is read separately for LastUpdated, AccountOpened and
            // LastVisit, so the three values can differ by a few ticks.
            LastUpdated = DateTime.Now;
            LimitPurchase = false;
            LastClosingBalance = 0.00M;
            PrimaryShipToID = 0;
            State = String.Empty;
            // AutoID, not ID, carries the Key attribute. The constructor sets neither, so both
            // start at 0.
            StoreID = 0;
            LayawayCustomer = false;
            Employee = false;
            Address = String.Empty;
            City = String.Empty;
            Zip = String.Empty;
            AccountBalance = 0.00M;
            CreditLimit = 0.00M;
            TotalSales = 0.00M;
            AccountOpened = DateTime.Now;
            LastVisit = DateTime.Now;
            TotalVisits = 0;
            TotalSavings = 0.00M;
            CurrentDiscount = 0.00F;
            PriceLevel = PriceLevel.Standard;
            TaxExempt = false;
            Notes = String.Empty;
            Title = String.Empty;
            TaxNumber = String.Empty;
            PictureName = String.Empty;
            DefaultShippingServiceID = 0;
            FaxNumber = String.Empty;
            CashierID = 0;
            SalesRepID = 0;
            Vouchers = 0.00M;
            // Both collections start empty rather than null. ShipTo,
            // PurchaseHistoryEntryCollection and the five custom dates stay null.
            ShippingAddressCollection = new ObservableCollection<ShippingAddressModel>();
            CustomerAliasCollection = new ObservableCollection<CustomerAliasModel>();
            PrimaryShippingAddress = new ShippingAddressModel();
        }

        #region Methods
        /// <summary>
        /// Returns the first alias whose AccountAlias equals the argument by ordinal,
        /// case-sensitive comparison. The result is null when the collection is null or empty, or
        /// when no alias matches. With duplicate aliases, only the earliest in collection order is
        /// returned. A null argument matches an alias whose AccountAlias is null.
        /// </summary>
        public CustomerAliasModel SearchAlias(string customerAlias)
        {
            return CustomerAliasCollection != null && CustomerAliasCollection.Any() 
                ? CustomerAliasCollection.FirstOrDefault(x => x.AccountAlias == customerAlias) 
                : null;
        }
        #endregion
    }


}
