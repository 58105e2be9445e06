/*
 * Reads and changes single privilege flags packed into a cashier's integer Privileges. The integer
 * value of a UserPrivilegesEnum option is used as the bit index, counted from the least
 * significant bit on a little-endian machine.
 */
namespace SelneRia.POS.Core.Shared.Helpers
{
    #region Namespaces

    using System.Collections;
    using System;
    using Contracts.Models;
    using Enumerations;
    #endregion

    public class CashierHelper
    {
        #region Public Methods
        public static bool IsOptionSet(ICashier cashier, UserPrivilegesEnum option)
        {
            // Example: Privileges 5 (binary 101) with an option of value 2 gives true, and with
            // value 1 gives false. An index of 32 or more is outside the 32-bit BitArray and
            // throws.
            return IsBitSet(cashier.Privileges, (int) option);
        }

        public static void SetOption(ICashier cashier, UserPrivilegesEnum option, bool value)
        {
            // Privileges is a property and cannot be passed by ref, so it is copied to a local,
            // changed and written back whole. Every other bit keeps its value.
            int privileges = cashier.Privileges;
            SetBit(ref privileges, ((int)option), value);
            cashier.Privileges = privileges;
        }

        #endregion

        #region Private Methods

        private static bool IsBitSet(int value, int index)
        {
            var bits = new BitArray(BitConverter.GetBytes(value));
            return bits.Get(index);
        }

        private static void SetBit(ref int value, int index, bool flag)
        {
            var bits = new BitArray(BitConverter.GetBytes(value));
            bits.Set(index, flag);
            byte[] array = new byte[32];
            bits.CopyTo(array, 0);
            int ret = BitConverter.ToInt32(array, 0);
            value = ret;

        }
        #endregion
    }
}
