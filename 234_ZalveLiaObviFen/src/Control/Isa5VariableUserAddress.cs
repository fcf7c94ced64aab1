using System;
using System.Globalization;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// Bits of a variable's user address, a hexadecimal word: bit 0 makes the variable a CIP tag
    /// (bit 1 its read-only access), bit 2 shows it on the LCD (bit 3 read-only there), as 153's
    /// SymbolTableBitsField numbers them.
    /// </summary>
    public static class Isa5VariableUserAddress
    {
        public const int CIPTag = 0;

        public const int LCD = 2;

        /// <summary>
        /// An empty user address has no bit set.
        /// </summary>
        public static bool GetUserAddressFlag(this IIsa5Variable variable, int bit)
        {
            return (Read(variable) & (1u << bit)) != 0;
        }

        /// <summary>
        /// A user address left with no bit set is emptied, so the variable has no address.
        /// </summary>
        public static void SetUserAddressFlag(this IIsa5Variable variable, int bit, bool value)
        {
            uint bits = Read(variable);
            bits = value ? bits | (1u << bit) : bits & ~(1u << bit);
            variable.UserAddress = bits == 0 ? string.Empty : bits.ToString("X", CultureInfo.InvariantCulture);
        }

        private static uint Read(IIsa5Variable variable)
        {
            string address = variable.UserAddress;
            return string.IsNullOrEmpty(address) ? 0u : Convert.ToUInt32(address, 16);
        }
    }
}
