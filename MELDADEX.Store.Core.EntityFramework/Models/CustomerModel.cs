/*
 * Holds one customer row as plain values, with no logic. Its fields are those an accounts
 * receivable account is built from, though some names differ, such as Address and EmailAddress
 * here against Address1 and EMail on the account. There is no Key attribute; by Entity Framework
 * convention, a property named Id serves as the key.
 */
using System;

namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A row of dbo.Customer, with the columns an accounts receivable account is made from.
    /// </summary>
    public class CustomerModel : SynchronizableModel
    {
        public int Id { get; set; }
        public int StoreId { get; set; }
        public string AccountNumber { get; set; }
        /// <summary>
        /// CreditLimit is decimal, like the account's CreditLimit, so copying it across needs no
        /// conversion.
        /// </summary>
        public decimal CreditLimit { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string PhoneNumber { get; set; }
        public string FaxNumber { get; set; }
        public string EmailAddress { get; set; }
        public string Notes { get; set; }
        public string CustomText1 { get; set; }
        public string CustomText2 { get; set; }
        public string CustomText3 { get; set; }
        public string CustomText4 { get; set; }
        public string CustomText5 { get; set; }
        /// <summary>
        /// The custom slots match the account's text, number and date slots one for one, but the
        /// customer has no int CustomCode fields.
        /// </summary>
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
    }
}
