namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using BaseClasses;
    using System;
    using SelneRia.POS.Core.Shared.Enumerations;
    using MetaData;
    #endregion

    /// <summary>
    ///     Model Interface for Configuration
    /// </summary>
    [InterfaceMetadata(
            Name: " IConfiguration",
            DisplayName: "IConfiguration",
            ID: "ea7ad1ae-8c09-416a-b471-f7ddcee86e62",
            Singleton: true,
            DoSortProperties: false,
            CategoryName: "Model")]
    public interface IConfiguration : IModel, SelneRia.POS.Core.Shared.Services.IService
    {
        /// <summary>
        /// Gets or sets the default account ID.
        /// </summary>
        int AccountDefaultID { get; set; }

        /// <summary>
        /// Gets or sets the monthly closing day for accounts, held as a short.
        /// </summary>
        short AccountMonthlyClosingDay { get; set; }

        /// <summary>
        /// Gets or sets the cost update method as a raw integer code rather than an enumeration.
        /// </summary>
        int CostUpdateMethod { get; set; }

        /// <summary>
        /// Gets or sets the headquarters creation date; null when none is recorded.
        /// </summary>
        Nullable<DateTime> HQCreationDate { get; set; }

        /// <summary>
        /// Gets or sets the time of the last backup message; null when none is recorded.
        /// </summary>
        Nullable<DateTime> LastBackupMessage { get; set; }

        /// <summary>
        /// Gets or sets the time of the last update; unlike the two dates above, it can never be
        /// null.
        /// </summary>
        DateTime LastUpdated { get; set; }

        /// <summary>
        /// Gets or sets the layaway deposit. It is a double while LayawayFee is a decimal, so
        /// combining the two needs an explicit conversion.
        /// </summary>
        double LayawayDeposit { get; set; }

        /// <summary>
        /// Gets or sets the item limit. It is a double, so it can hold fractional values.
        /// </summary>
        double LimitItem { get; set; }

        /// <summary>
        /// Gets or sets the purchase limit as a decimal amount. On ICustomer, LimitPurchase is a
        /// bool instead.
        /// </summary>
        decimal LimitPurchase { get; set; }

        /// <summary>
        /// Gets or sets the limit time frame as a raw integer code.
        /// </summary>
        int LimitTimeFrame { get; set; }

        /// <summary>
        /// Gets or sets the limit type as a raw integer code.
        /// </summary>
        int LimitType { get; set; }

        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the store country as free text.
        /// </summary>
        string StoreCountry { get; set; }

        /// <summary>
        /// Gets or sets the store ID.
        /// </summary>
        int StoreID { get; set; }

        /// <summary>
        /// Gets or sets the store state as free text.
        /// </summary>
        string StoreState { get; set; }

        /// <summary>
        /// Gets or sets the sync ID.
        /// </summary>
        int SyncID { get; set; }

        /// <summary>
        /// Gets or sets the tax system, typed by the TaxSystem enumeration.
        /// </summary>
        TaxSystem TaxSystem { get; set; }

        /// <summary>
        /// Gets or sets the VAT registration number.
        /// </summary>
        string VATRegistrationNumber { get; set; }

        /// <summary>
        ///     Gets or sets the ID.
        /// </summary>
        int ID { get; set; }

        /// <summary>
        ///     Gets or sets the name of the store.
        /// </summary>
        /// <value>The name of the store.</value>
        string StoreName { get; set; }

        /// <summary>
        ///     Gets or sets the store address1.
        /// </summary>
        /// <value>The store address1.</value>
        string StoreAddress1 { get; set; }

        /// <summary>
        ///     Gets or sets the store address2.
        /// </summary>
        /// <value>The store address2.</value>
        string StoreAddress2 { get; set; }

        /// <summary>
        ///     Gets or sets the store city.
        /// </summary>
        /// <value>The store city.</value>
        string StoreCity { get; set; }

        /// <summary>
        ///     Gets or sets the store zip.
        /// </summary>
        /// <value>The store zip.</value>
        string StoreZip { get; set; }

        /// <summary>
        ///     Gets or sets the store phone.
        /// </summary>
        /// <value>The store phone.</value>
        string StorePhone { get; set; }

        /// <summary>
        ///     Gets or sets the store fax.
        /// </summary>
        /// <value>The store fax.</value>
        string StoreFax { get; set; }

        /// <summary>
        ///     Gets or sets the quote expiration days.
        /// </summary>
        /// <value>The quote expiration days.</value>
        short QuoteExpirationDays { get; set; }

        /// <summary>
        ///     Gets or sets the back order expiration days.
        /// </summary>
        /// <value>The back order expiration days.</value>
        short BackOrderExpirationDays { get; set; }

        /// <summary>
        ///     Gets or sets the layaway expiration days.
        /// </summary>
        /// <value>The layaway expiration days.</value>
        short LayawayExpirationDays { get; set; }

        /// <summary>
        ///     Gets or sets the work order due days.
        /// </summary>
        /// <value>The work order due days.</value>
        short WorkOrderDueDays { get; set; }

        /// <summary>
        ///     Gets or sets the layaway fee.
        /// </summary>
        /// <value>The layaway fee.</value>
        decimal LayawayFee { get; set; }

        /// <summary>
        ///     Gets or sets the receipt count.
        /// </summary>
        /// <value>The receipt count.</value>
        int ReceiptCount { get; set; }

        /// <summary>
        ///     Gets or sets the receipt count2.
        /// </summary>
        /// <value>The receipt count2.</value>
        int ReceiptCount2 { get; set; }

        /// <summary>
        ///     Gets or sets the EDC timeout.
        /// </summary>
        /// <value>The EDC timeout.</value>
        int EDCTimeout { get; set; }

        /// <summary>
        ///     Gets or sets the work order deposit.
        /// </summary>
        /// <value>The work order deposit.</value>
        double WorkOrderDeposit { get; set; }

        /// <summary>
        ///     Gets or sets the price calculation rule.
        /// </summary>
        /// <value>The price calculation rule.</value>
        PriceCalculationRule PriceCalculationRule { get; set; }

        /// <summary>
        ///     Gets or sets the options.
        /// </summary>
        /// <value>The option.</value>
        int Options { get; set; }

        /// <summary>
        ///     Gets or sets the email address.
        /// </summary>
        /// <value>The email address.</value>
        string StoreEmail { get; set; }

        /// <summary>
        ///     Gets or sets the tax basis.
        /// </summary>
        TaxBasisEnum TaxBasis { get; set; }

        /// <summary>
        ///     Gets or sets the tax field.
        /// </summary>
        TaxField TaxField { get; set; }

        /// <summary>
        ///     Gets or sets the item tax ID.
        /// </summary>
        /// <value>The item tax ID.</value>
        int ItemTaxID { get; set; }

        /// <summary>
        ///     Gets or sets the default tender ID.
        /// </summary>
        /// <value>The default tender ID.</value>
        int DefaultTenderID { get; set; }

        /// <summary>
        ///     Gets or sets the option2.
        /// </summary>
        /// <value>The option2.</value>
        int Options2 { get; set; }

        /// <summary>
        ///     Gets or sets the voucher expiration days.
        /// </summary>
        /// <value>The voucher expiration days.</value>
        int VoucherExpirationDays { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [enable global customers].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [enable global customers]; otherwise, <c>false</c>.
        /// </value>
        bool EnableGlobalCustomers { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [default global customer].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [default global customer]; otherwise, <c>false</c>.
        /// </value>
        bool DefaultGlobalCustomer { get; set; }

        /// <summary>
        ///     Gets or sets the software validation1.
        /// </summary>
        /// <value>The software validation1.</value>
        string SoftwareValidation1 { get; set; }

        /// <summary>
        ///     Gets or sets the software validation2.
        /// </summary>
        /// <value>The software validation2.</value>
        string SoftwareValidation2 { get; set; }

        /// <summary>
        ///     Gets or sets the software validation3.
        /// </summary>
        /// <value>The software validation3.</value>
        string SoftwareValidation3 { get; set; }

        /// <summary>
        ///     Gets or sets the software validation4.
        /// </summary>
        /// <value>The software validation4.</value>
        string SoftwareValidation4 { get; set; }

        /// <summary>
        ///     Gets or sets the software validation5.
        /// </summary>
        /// <value>The software validation5.</value>
        string SoftwareValidation5 { get; set; }

        /// <summary>
        ///     Gets or sets the VAT detail ID.
        /// </summary>
        /// <value>The VAT detail ID.</value>
        string VATDetailID { get; set; }

        /// <summary>
        ///     Gets or sets the options3.
        /// </summary>
        /// <value>The options3.</value>
        int Options3 { get; set; }

        /// <summary>
        ///     Gets or sets the options4.
        /// </summary>
        /// <value>The options4.</value>
        int Options4 { get; set; }

        /// <summary>
        ///     Gets or sets the next auto account number.
        /// </summary>
        /// <value>The next auto account number.</value>
        int NextAutoAccountNumber { get; set; }

        /// <summary>
        ///     Gets or sets the accounting interface.
        /// </summary>
        /// <value>The accounting interface.</value>
        int AccountingInterface { get; set; }

        /// <summary>
        ///     Gets or sets the bill posting account.
        /// </summary>
        /// <value>The bill posting account.</value>
        string BillPostingAccount { get; set; }

        /// <summary>
        ///     Gets or sets the name of the accounting file.
        /// </summary>
        /// <value>The name of the accounting file.</value>
        string AccountingFilename { get; set; }

        /// <summary>
        ///     Gets or sets the accounting company.
        /// </summary>
        /// <value>The accounting company.</value>
        string AccountingCompany { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [password expire check].
        /// </summary>
        /// <value><c>true</c> if [password expire check]; otherwise, <c>false</c>.</value>
        bool PasswordExpireCheck { get; set; }

        /// <summary>
        ///     Gets or sets the password will expire.
        /// </summary>
        /// <value>The password will expire.</value>
        int PasswordWillExpire { get; set; }

        /// <summary>
        ///     Gets or sets the reminder period.
        /// </summary>
        /// <value>The reminder period.</value>
        int ReminderPeriod { get; set; }

        /// <summary>
        ///     Gets or sets the keep password history.
        /// </summary>
        /// <value>The keep password history.</value>
        int KeepPasswordHistory { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [account locked check].
        /// </summary>
        /// <value><c>true</c> if [account locked check]; otherwise, <c>false</c>.</value>
        bool AccountLockedCheck { get; set; }

        /// <summary>
        ///     Gets or sets the lock out attempts.
        /// </summary>
        /// <value>The lock out attempts.</value>
        int LockOutAttempts { get; set; }

        /// <summary>
        ///     Gets or sets the lock out period.
        /// </summary>
        /// <value>The lock out period.</value>
        int LockOutPeriod { get; set; }

        /// <summary>
        ///     Gets or sets the complexity required.
        /// </summary>
        /// <value>The complexity required.</value>
        bool ComplexityRequired { get; set; }

        /// <summary>
        ///     Gets or sets the length of the password.
        /// </summary>
        /// <value>The length of the password.</value>
        int PasswordLength { get; set; }

        /// <summary>
        ///     Gets or sets the no of upper case.
        /// </summary>
        /// <value>The no of upper case.</value>
        int NoOfUpperCase { get; set; }

        /// <summary>
        ///     Gets or sets the no of numeric.
        /// </summary>
        /// <value>The no of numeric.</value>
        int NoOfNumeric { get; set; }

        /// <summary>
        ///     Gets or sets the no of special char.
        /// </summary>
        /// <value>The no of special char.</value>
        int NoOfSpecialChar { get; set; }

        /// <summary>
        ///     Gets or sets the default distribution method.
        /// </summary>
        /// <value>The default distribution method.</value>
        int DefaultDistributionMethod { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [use landed cost].
        /// </summary>
        /// <value><c>true</c> if [use landed cost]; otherwise, <c>false</c>.</value>
        bool UseLandedCost { get; set; }

        /// <summary>
        ///     Gets or sets the backorder deposit.
        /// </summary>
        /// <value>The backorder deposit.</value>
        double BackorderDeposit { get; set; }

        /// <summary>
        ///     Gets or sets the number format.
        /// </summary>
        /// <value>The number format.</value>
        string NumberFormat { get; set; }

        /// <summary>
        ///     Gets or sets the next number.
        /// </summary>
        /// <value>The next number.</value>
        string NextNumber { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [use autonumber config].
        /// </summary>
        /// <value><c>true</c> if [use autonumber config]; otherwise, <c>false</c>.</value>
        bool useAutonumberConfig { get; set; }

        /// <summary>
        /// Gets or sets the configuration options.
        /// </summary>
        /// <value>
        /// The configuration options.
        /// </value>
        IOptions ConfigurationOptions { get; set; }

        /// <summary>
        ///     Gets or sets the register.
        /// </summary>
        /// <value>The register.</value>
        IRegister Register { get; set; }

        /// <summary>
        ///     Gets or sets the default item tax.
        /// </summary>
        /// <value>The default item tax.</value>
        IItemTax DefaultItemTax { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether negative tendering is disallowed.
        /// </summary>
        bool DoNotAllowNegativeTendering { get; set; }

        /// <summary>
        /// Gets or sets the code used for random weight EAN-13 barcodes.
        /// </summary>
        string CodeRandomWeightEAN13 { get; set; }
    }
}
