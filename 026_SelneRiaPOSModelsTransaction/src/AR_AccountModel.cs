/*
 * Carries a full receivables account record as settable properties: identity and names,
 * classification codes, foreign IDs, postal and contact details, credit and statement settings,
 * five slots each of custom codes, texts, numbers and dates, and balances. It does no checking or
 * computing itself, so any rule on these values belongs to the code that fills and saves it
 * through IAR_Account.
 */
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System;


namespace SelneRia.POS.Models.Transaction
{
    public class AR_AccountModel : BaseModel, IAR_Account
    {
        /// <summary>
        /// The [Key] annotation picks ID as the identifying key, even though several other integer
        /// IDs sit beside it.
        /// </summary>
        [Key]
        // Explicitly defined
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

        public byte Type { get; set; }

        public int Role { get; set; }
        public byte Status { get; set; }

        /// <summary>
        /// BillingAccount through LocationID are plain integer references, and nothing in this
        /// class checks that the rows they point to exist.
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


        public decimal CreditLimit { get; set; }
        /// <summary>
        /// CreditLimitCheck and ApplicationMethod are bytes here but ints in AR_AccountGroupModel,
        /// so a group value above 255 cannot be copied without overflow or truncation.
        /// </summary>
        public byte CreditLimitCheck { get; set; }
        public int StatementType { get; set; }
        public byte StatementDelivery { get; set; }
        public string StatementAddress { get; set; }
        public byte ApplicationMethod { get; set; }
        /// <summary>
        /// ClosingDate, LastActivity and the CustomDate slots are nullable, so an unset date stays
        /// null. DateOpened and LastUpdated are not nullable and always hold a value, which is
        /// DateTime.MinValue when never set.
        /// </summary>
        public DateTime? ClosingDate { get; set; }
        public decimal ClosingBalance { get; set; }
        public int LastStatement { get; set; }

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

        /// <summary>
        /// The custom numbers are double, unlike the decimal money fields, so values such as 0.1
        /// are not held exactly.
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

        /// <summary>
        /// Picture holds raw image bytes and can be null, so consumers must handle a missing image.
        /// </summary>
        public byte[] Picture { get; set; }
        public string Notes { get; set; }
        public string ExtData { get; set; }
        public DateTime DateOpened { get; set; }
        public DateTime? LastActivity { get; set; }

        /// <summary>
        /// Balance and CustomerBalance are both stored as given; neither is derived from the other
        /// here.
        /// </summary>
        public decimal Balance { get; set; }
        public decimal CustomerBalance { get; set; }
        public int StoreId { get; set; }
    }
}
