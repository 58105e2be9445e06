/*
 * Carries one accounts receivable account as a flat set of properties for synchronization, with no
 * logic of its own. It holds contact and address text, account settings that reuse the group
 * model's field names, five custom slots each for dates, numbers and text, and balances with their
 * dates. Every value is set by whoever loads or edits the account.
 */
using System;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An accounts receivable account.
    /// </summary>
    public class AR_AccountModel : SynchronizableModel
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public int ApplicationMethod { get; set; }
        /// <summary>
        /// BillingAccount is an int, and its text form sits separately in BillingAccountCode;
        /// nothing here keeps the two in step.
        /// </summary>
        public int BillingAccount { get; set; }
        public string City { get; set; }
        public string Company { get; set; }
        public string Country { get; set; }
        public decimal CreditLimit { get; set; }
        public byte CreditLimitCheck { get; set; }
        /// <summary>
        /// The custom dates are nullable, so an unset slot reads as null. The CustomNumber slots
        /// below are plain doubles that read 0 when unset, so 0 and empty cannot be told apart.
        /// </summary>
        public DateTime? CustomDate1 { get; set; }
        public DateTime? CustomDate2 { get; set; }
        public DateTime? CustomDate3 { get; set; }
        public DateTime? CustomDate4 { get; set; }
        public DateTime? CustomDate5 { get; set; }
        public double CustomNumber1 { get; set; }
        public double CustomNumber2 { get; set; }
        public double CustomNumber3 { get; set; }
        public double CustomNumber4 { get; set; }
        public double CustomNumber5 { get; set; }
        public string CustomText1 { get; set; }
        public string CustomText2 { get; set; }
        public string CustomText3 { get; set; }
        public string CustomText4 { get; set; }
        public string CustomText5 { get; set; }
        public string EMail { get; set; }
        public string FaxNumber { get; set; }
        public int FinChargeID { get; set; }
        public string FirstName { get; set; }
        /// <summary>
        /// GroupID and the Group text below are separate values, so changing one does not update
        /// the other.
        /// </summary>
        public int GroupID { get; set; }
        public int ID { get; set; }
        public string LastName { get; set; }
        public int ManagerID { get; set; }
        public string Name { get; set; }
        public string Notes { get; set; }
        public string Number { get; set; }
        public int PayTermsID { get; set; }
        public string PhoneNumber { get; set; }
        public string State { get; set; }
        public string StatementAddress { get; set; }
        public byte StatementDelivery { get; set; }
        public int StatementType { get; set; }
        public string Title { get; set; }
        public AppData.AccountType Type { get; set; }
        public string Zip { get; set; }
        public decimal Balance { get; set; }
        public string BillingAccountCode { get; set; }
        public decimal ClosingBalance { get; set; }
        public DateTime? ClosingDate { get; set; }
        /// <summary>
        /// DateOpened and LastUpdated are not nullable, so an account never given them holds
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime DateOpened { get; set; }
        public bool FinanceCharge { get; set; }
        public string Group { get; set; }
        public string HomePage { get; set; }
        public string JobTitle { get; set; }
        public DateTime? LastActivity { get; set; }
        public DateTime LastUpdated { get; set; }
        public string MobileNumber { get; set; }
        public string PaymentTerm { get; set; }
        public string Role { get; set; }
        public int Status { get; set; }
    }
}
