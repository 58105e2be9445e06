/*
 * Holds one accounts receivable account as a flat set of column values, plus two values that are
 * not stored: the computed Balance and the list of account links. The class has no logic of its
 * own. The NotMapped attributes stop Entity Framework from looking for Balance and AccountLinks
 * among the table's columns. AccountLinks starts as an empty list, so readers need no null check
 * unless something assigns null to it. Nullable DateTime properties are the dates a row may leave
 * empty; LastUpdated and DateOpened stay at DateTime.MinValue if never assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A row of dbo.AR_Account, an accounts receivable account; properties map to the columns of the
    /// same name. Balance is the sum of the account's ledger amounts, filled when the account is read.
    /// </summary>
    public class ARAccountModel : SynchronizableModel
    {
        /// <summary>
        /// Key marks ID as the primary key for Entity Framework, and it is the only key attribute
        /// declared.
        /// </summary>
        [Key]
        public int ID { get; set; }
        public DateTime LastUpdated { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string ExtCode { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Suffix { get; set; }
        public string Company { get; set; }
        public string JobTitle { get; set; }
        /// <summary>
        /// Type and Status are raw bytes, not enums, so any value from 0 to 255 is accepted without
        /// a check.
        /// </summary>
        public byte Type { get; set; }
        public byte Status { get; set; }
        /// <summary>
        /// BillingAccount through LocationID are bare integer IDs. The class declares no navigation
        /// properties, so nothing here loads the rows these numbers name.
        /// </summary>
        public int BillingAccount { get; set; }
        public int GroupID { get; set; }
        public int PayTermsID { get; set; }
        public int FinChargeID { get; set; }
        public int CurrencyID { get; set; }
        public int ManagerID { get; set; }
        public int CountryID { get; set; }
        public int RegionID { get; set; }
        public int LocationID { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string PhoneNumber { get; set; }
        public string MobileNumber { get; set; }
        public string FaxNumber { get; set; }
        public string EMail { get; set; }
        public string HomePage { get; set; }
        public string IMAddress { get; set; }
        /// <summary>
        /// CreditLimit, ClosingBalance and Balance are decimal, so money sums are exact, while the
        /// CustomNumber fields are double and can round.
        /// </summary>
        public decimal CreditLimit { get; set; }
        public byte CreditLimitCheck { get; set; }
        public int StatementType { get; set; }
        public byte StatementDelivery { get; set; }
        public string StatementAddress { get; set; }
        public byte ApplicationMethod { get; set; }
        public DateTime? ClosingDate { get; set; }
        public decimal ClosingBalance { get; set; }
        public int LastStatement { get; set; }
        /// <summary>
        /// Each of the five custom slots comes in four kinds: an int code, a string, a double and a
        /// nullable date.
        /// </summary>
        public int CustomCode1 { get; set; }
        public int CustomCode2 { get; set; }
        public int CustomCode3 { get; set; }
        public int CustomCode4 { get; set; }
        public int CustomCode5 { get; set; }
        public string CustomText1 { get; set; }
        public string CustomText2 { get; set; }
        public string CustomText3 { get; set; }
        public string CustomText4 { get; set; }
        public string CustomText5 { get; set; }
        public double CustomNumber1 { get; set; }
        public double CustomNumber2 { get; set; }
        public double CustomNumber3 { get; set; }
        public double CustomNumber4 { get; set; }
        public double CustomNumber5 { get; set; }
        public DateTime? CustomDate1 { get; set; }
        public DateTime? CustomDate2 { get; set; }
        public DateTime? CustomDate3 { get; set; }
        public DateTime? CustomDate4 { get; set; }
        public DateTime? CustomDate5 { get; set; }
        /// <summary>
        /// Picture is null when nothing was assigned.
        /// </summary>
        public byte[] Picture { get; set; }
        public string Notes { get; set; }
        public string ExtData { get; set; }
        public DateTime DateOpened { get; set; }
        public DateTime? LastActivity { get; set; }
        public int StoreID { get; set; }

        /// <summary>
        /// A decimal defaults to 0, so an account whose Balance was never filled reads the same as
        /// one whose ledger sums to zero.
        /// </summary>
        [NotMapped]
        public decimal Balance { get; set; }

        /// <summary>
        /// The account's links (GetAccount by number fills those to the customer).
        /// </summary>
        [NotMapped]
        public List<ARAccountLinkModel> AccountLinks { get; set; } = new List<ARAccountLinkModel>();
    }
}
