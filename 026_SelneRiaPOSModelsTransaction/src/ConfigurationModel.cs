/*
 * Holds the store's configuration as one row keyed by ID: store identity and address, tax system
 * and basis, expiration and due days for quotes, back orders, layaways and work orders, receipt
 * counts, account, password and lockout settings, and numbering fields, plus references to the
 * register, the options object and the default item tax. Every member is a plain auto-property
 * with no default and no check, so any rule among these values, such as a password length against
 * the counts of required character kinds, holds only if the code that sets them keeps it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Models.Transaction
{
    public class ConfigurationModel : BaseModel, IConfiguration
    {
        public int AccountDefaultID { get; set; }
        public short AccountMonthlyClosingDay { get; set; }
        public int CostUpdateMethod { get; set; }
        /// <summary>
        /// Nullable dates stay empty until set, unlike LastUpdated, which starts at
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? HQCreationDate { get; set; }
        public DateTime? LastBackupMessage { get; set; }
        public DateTime LastUpdated { get; set; }
        /// <summary>
        /// LayawayDeposit, WorkOrderDeposit and BackorderDeposit are double while LayawayFee is
        /// decimal, so arithmetic that mixes them needs an explicit conversion.
        /// </summary>
        public double LayawayDeposit { get; set; }
        public double LimitItem { get; set; }
        public decimal LimitPurchase { get; set; }
        public int LimitTimeFrame { get; set; }
        public int LimitType { get; set; }
        public string SerialNumber { get; set; }
        public string StoreCountry { get; set; }
        public int StoreID { get; set; }
        public string StoreState { get; set; }
        public int SyncID { get; set; }
        public TaxSystem TaxSystem { get; set; }
        public string VATRegistrationNumber { get; set; }
        [Key]
        public int ID { get; set; }
        public string StoreName { get; set; }
        public string StoreAddress1 { get; set; }
        public string StoreAddress2 { get; set; }
        public string StoreCity { get; set; }
        public string StoreZip { get; set; }
        public string StorePhone { get; set; }
        public string StoreFax { get; set; }
        /// <summary>
        /// These day counts are short, so each is limited to 32767.
        /// </summary>
        public short QuoteExpirationDays { get; set; }
        public short BackOrderExpirationDays { get; set; }
        public short LayawayExpirationDays { get; set; }
        public short WorkOrderDueDays { get; set; }
        public decimal LayawayFee { get; set; }
        public int ReceiptCount { get; set; }
        public int ReceiptCount2 { get; set; }
        public int EDCTimeout { get; set; }
        public double WorkOrderDeposit { get; set; }
        public PriceCalculationRule PriceCalculationRule { get; set; }
        /// <summary>
        /// Options, Options2, Options3 and Options4 are raw integers; this class does not split
        /// them into named flags.
        /// </summary>
        public int Options { get; set; }
        public string StoreEmail { get; set; }
        public TaxBasisEnum TaxBasis { get; set; }
        public TaxField TaxField { get; set; }
        public int ItemTaxID { get; set; }
        public int DefaultTenderID { get; set; }
        public int Options2 { get; set; }
        public int VoucherExpirationDays { get; set; }
        public bool EnableGlobalCustomers { get; set; }
        public bool DefaultGlobalCustomer { get; set; }
        public string SoftwareValidation1 { get; set; }
        public string SoftwareValidation2 { get; set; }
        public string SoftwareValidation3 { get; set; }
        public string SoftwareValidation4 { get; set; }
        public string SoftwareValidation5 { get; set; }
        public string VATDetailID { get; set; }
        public int Options3 { get; set; }
        public int Options4 { get; set; }
        public int NextAutoAccountNumber { get; set; }
        public int AccountingInterface { get; set; }
        public string BillPostingAccount { get; set; }
        public string AccountingFilename { get; set; }
        public string AccountingCompany { get; set; }
        /// <summary>
        /// The password and lockout settings below are stored only; nothing here validates a
        /// password or counts failed attempts.
        /// </summary>
        public bool PasswordExpireCheck { get; set; }
        public int PasswordWillExpire { get; set; }
        public int ReminderPeriod { get; set; }
        public int KeepPasswordHistory { get; set; }
        public bool AccountLockedCheck { get; set; }
        public int LockOutAttempts { get; set; }
        public int LockOutPeriod { get; set; }
        public bool ComplexityRequired { get; set; }
        public int PasswordLength { get; set; }
        public int NoOfUpperCase { get; set; }
        public int NoOfNumeric { get; set; }
        public int NoOfSpecialChar { get; set; }
        public int DefaultDistributionMethod { get; set; }
        public bool UseLandedCost { get; set; }
        public double BackorderDeposit { get; set; }
        public string NumberFormat { get; set; }
        public string NextNumber { get; set; }
        public bool useAutonumberConfig { get; set; }
        /// <summary>
        /// These three references start null and the class never creates them, so code that may
        /// read them before they are assigned must check for null.
        /// </summary>
        public IOptions ConfigurationOptions { get; set; }
        public IRegister Register { get; set; }
        public IItemTax DefaultItemTax { get; set; }
        public bool DoNotAllowNegativeTendering { get; set; }
        public string CodeRandomWeightEAN13 { get; set; }
    }
}
