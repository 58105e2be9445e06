namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using SelneRia.POS.Core.Shared.BaseClasses;
    using System;
    using System.ComponentModel.DataAnnotations;
    using MetaData;
    #endregion

    /// <summary>
    /// Model Interface for Cashier
    /// </summary>
    [InterfaceMetadata(
            Name : " ICashier", 
            DisplayName : "ICashier",
            ID : "ea7ad1ae-8c09-416a-b471-f7ddcee86e62",
            Singleton: true,
            DoSortProperties: false,
            CategoryName: "Model")]
    public interface ICashier : IModel
    {
        /// <summary>
        /// Gets or sets the headquarters ID.
        /// </summary>
        int HQID { get; set; }

        /// <summary>
        /// Gets or sets the last updated.
        /// </summary>
        DateTime LastUpdated { get; set; }


        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        string Number { get; set; }

        /// <summary>
        /// Gets or sets the store ID.
        /// </summary>
        int StoreID { get; set; }

        /// <summary>
        /// Gets or sets the primary key.
        /// </summary>
        [Key]
        int ID { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the floor limit.
        /// </summary>
        decimal FloorLimit { get; set; }

        /// <summary>
        /// Gets or sets the return limit.
        /// </summary>
        decimal ReturnLimit { get; set; }

        /// <summary>
        /// Gets or sets the cash drawer number.
        /// </summary>
        short CashDrawerNumber { get; set; }

        /// <summary>
        /// Gets or sets the security level.
        /// </summary>
        short SecurityLevel { get; set; }

        /// <summary>
        /// Gets or sets the privileges.
        /// </summary>
        int Privileges { get; set; }

        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        string EmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the failed logon attempts.
        /// </summary>
        int FailedLogonAttempts { get; set; }

        /// <summary>
        /// Gets or sets the maximum over short amount.
        /// </summary>
        decimal MaxOverShortAmount { get; set; }

        /// <summary>
        /// Gets or sets the maximum over short percent.
        /// </summary>
        double MaxOverShortPercent { get; set; }

        /// <summary>
        /// Gets or sets the over short limit type.
        /// </summary>
        int OverShortLimitType { get; set; }

        /// <summary>
        /// Gets or sets the telephone.
        /// </summary>
        string Telephone { get; set; }

        /// <summary>
        /// Gets or sets the password changed date.
        /// </summary>
        Nullable<DateTime> PasswordChangedDate { get; set; }

        /// <summary>
        /// Gets or sets the password reset flag.
        /// </summary>
        bool PasswordResetFlag { get; set; }

        /// <summary>
        /// Gets or sets the inactive flag.
        /// </summary>
        bool Inactive { get; set; }

        /// <summary>
        /// Gets or sets the point of sale task pad.
        /// </summary>
        int POSTaskpad { get; set; }

        /// <summary>
        /// Gets or sets the cashier identifier.
        /// </summary>
        int CashierId { get; set; }

        /// <summary>
        /// Gets or sets the failed login counter.
        /// </summary>
        int FailedLoginCounter { get; set; }

        /// <summary>
        /// Gets or sets the last login attempt.
        /// </summary>
        DateTime LastAttempt { get; set; }

        /// <summary>
        /// Gets or sets the lockout status
        /// </summary>
        bool Lockout { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        string Password { get; set; }

        /// <summary>
        /// Gets or sets the maximum discount amount.
        /// </summary>
        decimal MaximumDiscountAmount { get; set; }

        /// <summary>
        /// Gets or sets the maximum discount percent.
        /// </summary>
        decimal MaximumDiscountPercent { get; set; }

        /// <summary>
        /// Gets or sets the maximum discount.
        /// </summary>
        string MaximumDiscount { get; set; }

        /// <summary>
        /// Gets or sets the can edit item description.
        /// </summary>
        Nullable<bool> CanEditItemDescription { get; set; }

        /// <summary>
        /// Gets or sets the not accept out of stock item.
        /// </summary>
        Nullable<bool> NotAcceptOutOfStockItem { get; set; }

        /// <summary>
        /// Gets or sets the do not allow to return or void entries from transaction.
        /// </summary>
        Nullable<bool> DoNotAllowToReturnOrVoidEntriesFromTransaction { get; set; }

        /// <summary>
        /// Gets or sets the do not allow to access the action button.
        /// </summary>
        Nullable<bool> DoNotAllowToAccessTheActionButton { get; set; }

        /// <summary>
        /// Gets or sets the time card.
        /// </summary>
        ITimeCard TimeCard { get; set; }

        /// <summary>
        /// Gets or sets the login role ID.
        /// </summary>
        Nullable<int> LoginRoleID { get; set; }

        /// <summary>
        /// Gets or sets the store manager role ID.
        /// </summary>
        Nullable<int> StoreManagerRoleID { get; set; }

        /// <summary>
        /// Gets or sets the store manager role code.
        /// </summary>
        string StoreManagerRoleCode { get; set; }

        /// <summary>
        /// Gets or sets the store manager role privileges.
        /// </summary>
        string StoreManagerRolePrivileges { get; set; }
    }
}
