using System;

namespace MELDADEX.Central.Models.Security
{
    /// <summary>
    /// A cashier's or POS role's privileges as one int, read and set flag by flag: the positions
    /// of POSUserRoles, with the two time clock flags at positions 6 and 7.
    /// </summary>
    public class CashierPrivileges : POSUserRoles
    {
        public CashierPrivileges() : base("0")
        {
        }

        public int Privileges
        {
            get { return Convert.ToInt32(_privileges); }
            set { _privileges = value.ToString(); }
        }

        public bool Allowed_ToEditTimeClockEntries
        {
            get { return GetFlag(6); }
            set { SetFlag(6, value); }
        }

        public bool Allowed_ToViewOthersTimeClockEntries
        {
            get { return GetFlag(7); }
            set { SetFlag(7, value); }
        }

        private bool GetFlag(int position)
        {
            return (Privileges & (1 << (position - 1))) != 0;
        }

        private void SetFlag(int position, bool value)
        {
            Privileges = value ? Privileges | (1 << (position - 1)) : Privileges & ~(1 << (position - 1));
        }
    }
}
