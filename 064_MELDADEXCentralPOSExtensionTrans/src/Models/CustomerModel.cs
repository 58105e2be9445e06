using System;
using SelneRia.POS.Core.Shared.Enumerations;

namespace MELDADEX.Central.POS.Extension.Transaction.Models
{
	/// <summary>
	/// Represent the customer model
	/// </summary>
	public class CustomerModel
	{
		
		/// <summary>
		/// Gets or sets a value indicating whether this instance is a AR customer.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is AR customer; otherwise, <c>false</c>.
		/// </value>
		public bool IsARCustomer { get; set; }

		/// <summary>
		/// Gets or sets the previous balance.
		/// </summary>
		/// <value>
		/// The previous balance.
		/// </value>
		public decimal PreviousBalance { get; set; }

		/// <summary>
		/// Gets or sets the account number.
		/// </summary>
		/// <value>
		/// The account number.
		/// </value>
		public string AccountNumber { get; set; }

		/// <summary>
		/// Gets or sets the type of the account.
		/// </summary>
		/// <value>
		/// The type of the account.
		/// </value>
		public int AccountTypeID { get; set; }

		/// <summary>
		/// Gets or sets the address2.
		/// </summary>
		/// <value>
		/// The address2.
		/// </value>
		public string Address2 { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [assess finance charges].
		/// </summary>
		/// <value>
		///   <c>true</c> if [assess finance charges]; otherwise, <c>false</c>.
		/// </value>
		public bool AssessFinanceCharges { get; set; }

		/// <summary>
		/// Gets or sets the company.
		/// </summary>
		/// <value>
		/// The company.
		/// </value>
		public string Company { get; set; }

		/// <summary>
		/// Gets or sets the country.
		/// </summary>
		/// <value>
		/// The country.
		/// </value>
		public string Country { get; set; }

		/// <summary>
		/// Gets or sets the custom date1.
		/// </summary>
		/// <value>
		/// The custom date1.
		/// </value>
		public Nullable<DateTime> CustomDate1 { get; set; }

		/// <summary>
		/// Gets or sets the custom date1 caption.
		/// </summary>
		/// <value>
		/// The custom date1 caption.
		/// </value>
		public string CustomDate1Caption { get; set; }

		/// <summary>
		/// Gets or sets the custom date2.
		/// </summary>
		/// <value>
		/// The custom date2.
		/// </value>
		public Nullable<DateTime> CustomDate2 { get; set; }

		/// <summary>
		/// Gets or sets the custom date2 caption.
		/// </summary>
		/// <value>
		/// The custom date2 caption.
		/// </value>
		public string CustomDate2Caption { get; set; }

		/// <summary>
		/// Gets or sets the custom date3.
		/// </summary>
		/// <value>
		/// The custom date3.
		/// </value>
		public Nullable<DateTime> CustomDate3 { get; set; }

		/// <summary>
		/// Gets or sets the custom date3 caption.
		/// </summary>
		/// <value>
		/// The custom date3 caption.
		/// </value>
		public string CustomDate3Caption { get; set; }

		/// <summary>
		/// Gets or sets the custom date4.
		/// </summary>
		/// <value>
		/// The custom date4.
		/// </value>
		public Nullable<DateTime> CustomDate4 { get; set; }

		/// <summary>
		/// Gets or sets the custom date4 caption.
		/// </summary>
		/// <value>
		/// The custom date4 caption.
		/// </value>
		public string CustomDate4Caption { get; set; }

		/// <summary>
		/// Gets or sets the custom date5.
		/// </summary>
		/// <value>
		/// The custom date5.
		/// </value>
		public Nullable<DateTime> CustomDate5 { get; set; }

		/// <summary>
		/// Gets or sets the custom date5 caption.
		/// </summary>
		/// <value>
		/// The custom date5 caption.
		/// </value>
		public string CustomDate5Caption { get; set; }

		/// <summary>
		/// Gets or sets the custom number1.
		/// </summary>
		/// <value>
		/// The custom number1.
		/// </value>
		public double CustomNumber1 { get; set; }

		/// <summary>
		/// Gets or sets the custom number1 caption.
		/// </summary>
		/// <value>
		/// The custom number1 caption.
		/// </value>
		public string CustomNumber1Caption { get; set; }

		/// <summary>
		/// Gets or sets the custom number2.
		/// </summary>
		/// <value>
		/// The custom number2.
		/// </value>
		public double CustomNumber2 { get; set; }

		/// <summary>
		/// Gets or sets the custom number2 caption.
		/// </summary>
		/// <value>
		/// The custom number2 caption.
		/// </value>
		public string CustomNumber2Caption { get; set; }

		/// <summary>
		/// Gets or sets the custom number3.
		/// </summary>
		/// <value>
		/// The custom number3.
		/// </value>
		public double CustomNumber3 { get; set; }

		/// <summary>
		/// Gets or sets the custom number3 caption.
		/// </summary>
		/// <value>
		/// The custom number3 caption.
		/// </value>
		public string CustomNumber3Caption { get; set; }

		/// <summary>
		/// Gets or sets the custom number4.
		/// </summary>
		/// <value>
		/// The custom number4.
		/// </value>
		public double CustomNumber4 { get; set; }

		/// <summary>
		/// Gets or sets the custom number4 caption.
		/// </summary>
		/// <value>
		/// The custom number4 caption.
		/// </value>
		public string CustomNumber4Caption { get; set; }

		/// <summary>
		/// Gets or sets the custom number5.
		/// </summary>
		/// <value>
		/// The custom numer5.
		/// </value>
		public double CustomNumber5 { get; set; }

		/// <summary>
		/// Gets or sets the custom number5 caption.
		/// </summary>
		/// <value>
		/// The custom number5 caption.
		/// </value>
		public string CustomNumber5Caption { get; set; }

		/// <summary>
		/// Gets or sets the custom text1.
		/// </summary>
		/// <value>
		/// The custom text1.
		/// </value>
		public string CustomText1 { get; set; }

		/// <summary>
		/// Gets or sets the custom text1 caption.
		/// </summary>
		/// <value>
		/// The custom text1 caption.
		/// </value>
		public string CustomText1Caption { get; set; }

		/// <summary>
		/// Gets or sets the custom text2.
		/// </summary>
		/// <value>
		/// The custom text2.
		/// </value>
		public string CustomText2 { get; set; }

		/// <summary>
		/// Gets or sets the custom text2 caption.
		/// </summary>
		/// <value>
		/// The custom text2 caption.
		/// </value>
		public string CustomText2Caption { get; set; }

		/// <summary>
		/// Gets or sets the custom text3.
		/// </summary>
		/// <value>
		/// The custom text3.
		/// </value>
		public string CustomText3 { get; set; }

		/// <summary>
		/// Gets or sets the custom text3 caption.
		/// </summary>
		/// <value>
		/// The custom text3 caption.
		/// </value>
		public string CustomText3Caption { get; set; }

		/// <summary>
		/// Gets or sets the custom text4.
		/// </summary>
		/// <value>
		/// The custom text4.
		/// </value>
		public string CustomText4 { get; set; }

		/// <summary>
		/// Gets or sets the custom text4 caption.
		/// </summary>
		/// <value>
		/// The custom text4 caption.
		/// </value>
		public string CustomText4Caption { get; set; }

		/// <summary>
		/// Gets or sets the custom text5.
		/// </summary>
		/// <value>
		/// The custom text5.
		/// </value>
		public string CustomText5 { get; set; }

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
		///   <c>true</c> if [global customer]; otherwise, <c>false</c>.
		/// </value>
		public bool GlobalCustomer { get; set; }

		/// <summary>
		/// Gets or sets the hq identifier.
		/// </summary>
		/// <value>
		/// The HQ-ID.
		/// </value>
		public int HQID { get; set; }

		/// <summary>
		/// Gets or sets the last starting date.
		/// </summary>
		/// <value>
		/// The last starting date.
		/// </value>
		public Nullable<DateTime> LastStartingDate { get; set; }

		/// <summary>
		/// Gets or sets the last closing date.
		/// </summary>
		/// <value>
		/// The last closing date.
		/// </value>
		public Nullable<DateTime> LastClosingDate { get; set; }

		/// <summary>
		/// Gets or sets the last updated.
		/// </summary>
		/// <value>
		/// The last updated.
		/// </value>
		public DateTime LastUpdated { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [limit purchase].
		/// </summary>
		/// <value>
		///   <c>true</c> if [limit purchase]; otherwise, <c>false</c>.
		/// </value>
		public bool LimitPurchase { get; set; }

		/// <summary>
		/// Gets or sets the last closing balance.
		/// </summary>
		/// <value>
		/// The last closing balance.
		/// </value>
		public decimal LastClosingBalance { get; set; }

		/// <summary>
		/// Gets or sets the primary ship to identifier.
		/// </summary>
		/// <value>
		/// The primary ship to identifier.
		/// </value>
		public int PrimaryShipToID { get; set; }

		/// <summary>
		/// Gets or sets the state.
		/// </summary>
		/// <value>
		/// The state.
		/// </value>
		public string State { get; set; }

		/// <summary>
		/// Gets or sets the store identifier.
		/// </summary>
		/// <value>
		/// The store identifier.
		/// </value>
		public int StoreID { get; set; }

		/// <summary>
		/// Gets or sets the unique identifier.
		/// </summary>
		/// <value>
		/// The unique identifier.
		/// </value>
		public int ID { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is layaway customer.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is layaway customer; otherwise, <c>false</c>.
		/// </value>
		public bool LayawayCustomer { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is employee.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is employee; otherwise, <c>false</c>.
		/// </value>
		public bool Employee { get; set; }

		/// <summary>
		/// Gets or sets the first name.
		/// </summary>
		/// <value>
		/// The first name.
		/// </value>
		public string FirstName { get; set; }

		/// <summary>
		/// Gets or sets the last name.
		/// </summary>
		/// <value>
		/// The last name.
		/// </value>
		public string LastName { get; set; }

		/// <summary>
		/// Gets or sets the address.
		/// </summary>
		/// <value>
		/// The address.
		/// </value>
		public string Address { get; set; }

		/// <summary>
		/// Gets or sets the city.
		/// </summary>
		/// <value>
		/// The city.
		/// </value>
		public string City { get; set; }

		/// <summary>
		/// Gets or sets the zip.
		/// </summary>
		/// <value>
		/// The zip.
		/// </value>
		public string Zip { get; set; }

		/// <summary>
		/// Gets or sets the account balance.
		/// </summary>
		/// <value>
		/// The account balance.
		/// </value>
		public decimal AccountBalance { get; set; }

		/// <summary>
		/// Gets or sets the credit limit.
		/// </summary>
		/// <value>
		/// The credit limit.
		/// </value>
		public decimal CreditLimit { get; set; }

		/// <summary>
		/// Gets or sets the total sales.
		/// </summary>
		/// <value>
		/// The total sales.
		/// </value>
		public decimal TotalSales { get; set; }

		/// <summary>
		/// Gets or sets the account opened.
		/// </summary>
		/// <value>
		/// The account opened.
		/// </value>
		public DateTime AccountOpened { get; set; }

		/// <summary>
		/// Gets or sets the last visit.
		/// </summary>
		/// <value>
		/// The last visit.
		/// </value>
		public DateTime LastVisit { get; set; }

		/// <summary>
		/// Gets or sets the total visits.
		/// </summary>
		/// <value>
		/// The total visits.
		/// </value>
		public int TotalVisits { get; set; }

		/// <summary>
		/// Gets or sets the total savings.
		/// </summary>
		/// <value>
		/// The total savings.
		/// </value>
		public decimal TotalSavings { get; set; }

		/// <summary>
		/// Gets or sets the current discount.
		/// </summary>
		/// <value>
		/// The current discount.
		/// </value>
		public float CurrentDiscount { get; set; }

		/// <summary>
		/// Gets or sets the price level.
		/// </summary>
		/// <value>
		/// The price level.
		/// </value>
		public PriceLevel PriceLevel { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [tax exempt].
		/// </summary>
		/// <value>
		///   <c>true</c> if [tax exempt]; otherwise, <c>false</c>.
		/// </value>
		public bool TaxExempt { get; set; }

		/// <summary>
		/// Gets or sets the notes.
		/// </summary>
		/// <value>
		/// The notes.
		/// </value>
		public string Notes { get; set; }

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>
		/// The title.
		/// </value>
		public string Title { get; set; }

		/// <summary>
		/// Gets or sets the email address.
		/// </summary>
		/// <value>
		/// The email address.
		/// </value>
		public string EmailAddress { get; set; }

		/// <summary>
		/// Gets or sets the tax number.
		/// </summary>
		/// <value>
		/// The tax number.
		/// </value>
		public string TaxNumber { get; set; }

		/// <summary>
		/// Gets or sets the name of the picture.
		/// </summary>
		/// <value>
		/// The name of the picture.
		/// </value>
		public string PictureName { get; set; }

		/// <summary>
		/// Gets or sets the default shipping service identifier.
		/// </summary>
		/// <value>
		/// The default shipping service identifier.
		/// </value>
		public int DefaultShippingServiceID { get; set; }

		/// <summary>
		/// Gets or sets the phone number.
		/// </summary>
		/// <value>
		/// The phone number.
		/// </value>
		public string PhoneNumber { get; set; }

		/// <summary>
		/// Gets or sets the fax number.
		/// </summary>
		/// <value>
		/// The fax number.
		/// </value>
		public string FaxNumber { get; set; }

		/// <summary>
		/// Gets or sets the cashier identifier.
		/// </summary>
		/// <value>
		/// The cashier identifier.
		/// </value>
		public int CashierID { get; set; }

		/// <summary>
		/// Gets or sets the sales rep identifier.
		/// </summary>
		/// <value>
		/// The sales rep identifier.
		/// </value>
		public int SalesRepID { get; set; }

		/// <summary>
		/// Gets or sets the vouchers total.
		/// </summary>
		/// <value>
		/// The vouchers.
		/// </value>
		public decimal Vouchers { get; set; }

		/// <summary>
		/// Gets the full name.
		/// </summary>
		/// <value>
		/// The full name.
		/// </value>
		public string FullName => FirstName + " " + LastName;

		/// <summary>
		/// Initializes a new instance of the <see cref="CustomerModel"/> class.
		/// </summary>
		public CustomerModel()
		{
			// Both names start empty, so FullName of a fresh instance is a single space (" ") and
			// never null.
			FirstName = string.Empty;
			LastName = string.Empty;

			// String members set here start as empty strings rather than null. The custom caption
			// properties (dates, numbers and texts) and the five custom dates are not assigned, so
			// they stay null.
			AccountNumber = string.Empty;
			// Explicit zeros for numeric and bool members match the CLR defaults, so removing them
			// changes no behaviour.
			AccountTypeID = 0;
			Address2 = string.Empty;
			AssessFinanceCharges = false;
			Company = string.Empty;
			Country = string.Empty;
			EmailAddress = string.Empty;
			PhoneNumber = string.Empty;
			// Custom numbers are plain doubles. Unlike the nullable custom dates, they cannot mark
			// "not set", so 0 and unset look the same.
			CustomNumber1 = 0;
			CustomNumber2 = 0;
			CustomNumber3 = 0;
			CustomNumber4 = 0;
			CustomNumber5 = 0;
			CustomText1 = string.Empty;
			CustomText2 = string.Empty;
			CustomText3 = string.Empty;
			CustomText4 = string.Empty;
			CustomText5 = string.Empty;
			// GlobalCustomer is the only flag that starts true. Every new instance counts as
			// global until a caller clears it.
			GlobalCustomer = true;
			HQID = 0;
			// LastUpdated, AccountOpened and LastVisit each read DateTime.Now separately, in local
			// time rather than UTC, so the three can differ by a few ticks.
			LastUpdated = DateTime.Now;
			LimitPurchase = false;
			// LastClosingBalance starts at 0. LastStartingDate and LastClosingDate are not
			// assigned here and stay null.
			LastClosingBalance = 0;
			PrimaryShipToID = 0;
			State = string.Empty;
			// StoreID and HQID start at 0 and stay 0 until a caller assigns real identifiers.
			StoreID = 0;

			// IsARCustomer and PreviousBalance are not assigned anywhere in this constructor, so
			// they keep false and 0.
			LayawayCustomer = false;
			Employee = false;
			Address = string.Empty;
			City = string.Empty;
			Zip = string.Empty;
			// AccountBalance, CreditLimit and TotalSales start at zero. A CreditLimit of 0 stays
			// in place until it is set from loaded data.
			AccountBalance = 0;
			CreditLimit = 0;
			TotalSales = 0;
			// AccountOpened and LastVisit take the construction time. An instance filled from
			// stored data shows that time until the real values are copied in.
			AccountOpened = DateTime.Now;
			LastVisit = DateTime.Now;
			TotalVisits = 0;
			TotalSavings = 0;
			CurrentDiscount = 0;
			// default(PriceLevel) is the enum value 0, whether or not PriceLevel defines a member
			// with that value.
			PriceLevel = default(PriceLevel);
			TaxExempt = false;
			Notes = string.Empty;
			Title = string.Empty;
			TaxNumber = string.Empty;
			PictureName = string.Empty;
			DefaultShippingServiceID = 0;
			FaxNumber = string.Empty;
			CashierID = 0;
			SalesRepID = 0;
			// Vouchers is a decimal total, not a collection, and starts at 0.
			Vouchers = 0;

		}
	}
}
