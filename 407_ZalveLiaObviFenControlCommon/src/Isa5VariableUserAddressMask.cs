using System;
using System.Globalization;

namespace ZalveLia.ObviFen.Control.Common
{
    /// <summary>
    /// Fields of a variable's user address (the hexadecimal word of Isa5VariableUserAddress) read and written
    /// under a mask: the communication access under 3, the LCD display under 12.
    /// </summary>
    public static class Isa5VariableUserAddressMask
    {
        /// <summary>The bits of the user address under the mask, in place (not shifted).</summary>
        public static uint GetMaskedUserAddress(this IIsa5Variable variable, uint mask)
        {
            return Read(variable) & mask;
        }

        /// <summary>
        /// Puts the value's bits under the mask in place of the old ones; the other bits stay. A user address
        /// left with no bit set is emptied, as Isa5VariableUserAddress does.
        /// </summary>
        public static void SetMaskedUserAddress(this IIsa5Variable variable, uint mask, uint value)
        {
            uint bits = (Read(variable) & ~mask) | (value & mask);
            variable.UserAddress = bits == 0 ? string.Empty : bits.ToString("X", CultureInfo.InvariantCulture);
        }

        private static uint Read(IIsa5Variable variable)
        {
            string address = variable.UserAddress;
            return string.IsNullOrEmpty(address) ? 0u : Convert.ToUInt32(address.Trim(), 16);
        }
    }
}
