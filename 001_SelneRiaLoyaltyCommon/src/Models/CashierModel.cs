/*
 * Holds a cashier's record as plain auto-properties on ModelBase: identity and store, credentials,
 * discount, floor and return limits, drawer and security settings, over/short limits, lockout
 * state and role assignments. Unlike the change-notifying models beside it, none of these setters
 * raises a property-change notification, and the class adds no cloning or validation of its own.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System;
using System.ComponentModel.DataAnnotations;


namespace SelneRia.Loyalty.Common.Models
{
    public class CashierModel : ModelBase
    {
        /// <summary>
        /// [Key] marks ID as the entity key; HQID and CashierId are separate integers with no link
        /// to it in this class.
        /// </summary>
        [Key]
        public int ID { get; set; }
        public int HQID { get; set; }

        public DateTime LastUpdated { get; set; }

        public string Number { get; set; }

        public int StoreID { get; set; }

        public string Name { get; set; }

        public string Password { get; set; }

        public decimal MaximumDiscountAmount { get; set; }

        /// <summary>
        /// Typed as the ITimeCard interface, so any implementation can be attached; it stays null
        /// until assigned.
        /// </summary>
        public ITimeCard TimeCard { get; set; }

        public decimal FloorLimit { get; set; }

        public decimal ReturnLimit { get; set; }

        public short CashDrawerNumber { get; set; }

        public short SecurityLevel { get; set; }

        public int Privileges { get; set; }

        public string EmailAddress { get; set; }

        public int FailedLogonAttempts { get; set; }

        public decimal MaxOverShortAmount { get; set; }

        public double MaxOverShortPercent { get; set; }

        public int OverShortLimitType { get; set; }

        public string Telephone { get; set; }

        public DateTime? PasswordChangedDate { get; set; }

        public bool PasswordResetFlag { get; set; }

        public bool Inactive { get; set; }

        public int POSTaskpad { get; set; }

        public int CashierId { get; set; }

        public int FailedLoginCounter { get; set; }

        public DateTime LastAttempt { get; set; }

        public bool Lockout { get; set; }

        public decimal MaximumDiscountPercent { get; set; }

        public string MaximumDiscount { get; set; }

        /// <summary>
        /// These nullable flags can be left unset as well as true or false.
        /// </summary>
        public Nullable<bool> CanEditItemDescription { get; set; }


        public Nullable<bool> NotAcceptOutOfStockItem { get; set; }

        public Nullable<bool> DoNotAllowToReturnOrVoidEntriesFromTransaction { get; set; }

        public Nullable<bool> DoNotAllowToAccessTheActionButton { get; set; }

        public Nullable<int> LoginRoleID { get; set; }
        public Nullable<int> StoreManagerRoleID { get; set; }
        public string StoreManagerRoleCode { get; set; }
        public string StoreManagerRolePrivileges { get; set; }
    }
}
