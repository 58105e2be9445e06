/*
 * Holds a cashier account for synchronization: identity, login security, limits, role codes and a
 * packed Privileges integer. Name raises a change notification on every set. The private helpers
 * treat Privileges as a binary string in which position 1 is the least significant bit. Reading a
 * position beyond the string's length gives false. Writing left-pads with zeros as needed, then
 * parses the string back to an int. Positions must be at least 1, and writes must stay within 32
 * bits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MELDADEX.Framework.Attributes;

namespace MELDADEX.Central.Models.Security
{

    public class CashierModel : SynchronizableModel, Interface.IEntityStoreGroupAssociatedStores
    {
        private string _name;
        /// <summary>
        /// A public field rather than a property, so tools that enumerate properties by reflection
        /// do not see it.
        /// </summary>
        public int UserRoleID;
        [IgnoreField]
        public int HQID { get; set; }

        [ExcludedPropertyFromUpdated]
        public DateTime LastUpdated { get; set; }

        [ToStringField]
        public string Number { get; set; }
        public int StoreID { get; set; }
        public int ID { get; set; }
        [Key]
        public int AutoID { get; set; }
        public string Name
        {
            get { return _name; }
            // Notifies even when the new name equals the old one.
            set { _name = value; NotifyPropertyChanged(nameof(Name)); }
        }
        public string Password { get; set; }
        public decimal MaximumDiscountAmount { get; set; }
        public TimeCardModel TimeCard { get; set; }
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

        // POS task pads

        public int POSTaskpad { get; set; }

        public int CashierId { get; set; }

        public int FailedLoginCounter { get; set; }

        public DateTime LastAttempt { get; set; }

        public bool Lockout { get; set; }
        public int UserPrivileges { get; set; }

        /// <summary>
        /// IsPrimaryEntity is implemented explicitly, so it is reachable only through the
        /// interface; Stores is public.
        /// </summary>
        public Func<IEnumerable<int>> Stores { get; set; }

        bool Interface.IEntityStoreGroupAssociatedStores.IsPrimaryEntity => true;

        public string POSRoleCode { get; set; }
        public string POSRoleName { get; set; }
        public string StoreManagerCode { get; set; }
        public string StoreManagerName { get; set; }

        [ExcludedPropertyFromUpdated]
        public int LoginRoleID { get; set; }
        public int POSRoleID { get; set; }
        public int StoreManagerID { get; set; }

        private string GetOptionsValueAsByte(int options)
        {
            return Convert.ToString(options, 2);
        }

        /// <summary>
        /// Takes privileges first but passes them second, because GetConfigurationOptionValue takes
        /// the position first.
        /// </summary>
        private bool GetConfigurationOption(int privileges, int bytePosition)
        {
            return GetConfigurationOptionValue(bytePosition, privileges);
        }

        private bool GetConfigurationOption(int bytePosition)
        {
            int privileges = Privileges;

            return GetConfigurationOptionValue(bytePosition, privileges);
        }

        /// <summary>
        /// Example: options 6 gives "110". Position 1 reads the last character, "0", so false.
        /// Position 2 reads "1", so true. Position 5 is beyond the length of 3, so false. Position
        /// 0 would index past the end, and Substring would throw.
        /// </summary>
        private bool GetConfigurationOptionValue(int bytePosition, int options)
        {
            string optionsValueAsByte = GetOptionsValueAsByte(options);

            // Convert.ToString(int, 2) never returns an empty string, so this branch is always
            // taken.
            if (!string.IsNullOrEmpty(optionsValueAsByte))
            {
                if (bytePosition > optionsValueAsByte.Length)
                    return false;

                return optionsValueAsByte.Substring(optionsValueAsByte.Length - bytePosition, 1) == "1";
            }
            return false;
        }

        private void SetConfigurationOption(int bytePosition, bool value)
        {
            int newValue = UpdateOptions(bytePosition, value);
            Privileges = newValue;
        }

        /// <summary>
        /// Example: Privileges 6 ("110"), set position 5 true. The position is 3-5 = -2, so the
        /// string is padded to "00110" and the position becomes 0, giving "10110" = 22. A negative
        /// value converts to 32 digits, and a position above 32 pads past what Convert.ToInt32 can
        /// parse back, which throws an overflow error.
        /// </summary>
        private int UpdateOptions(int bytePosition, bool value)
        {
            string bitString = GetOptionsValueAsByte(Privileges);
            int position = bitString.Length - bytePosition;
            if (position < 0)
            {
                bitString = bitString.PadLeft(bytePosition, '0');
                position = bitString.Length - bytePosition;
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bitString);
            sb[position] = value ? '1' : '0';
            return Convert.ToInt32(sb.ToString(), 2);
        }


    }

    /// <summary>
    /// Adds no members, so it differs from CashierModel only by type.
    /// </summary>
    public class CashierPrivilegesModel : CashierModel
    {

    }
}
