/*
 * Validates text as a dotted IPv4 address for a WPF binding and returns the first failure found,
 * with its message taken from the library's resource strings. The checks run in this order: empty,
 * octet count, numeric, range.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace JALROTIX.PVcFileTransferLibrary
{
    /// <summary>
    /// IPv4 address validation rule.
    /// </summary>
    public class IPv4ValidationRule : ValidationRule
    {

        /// <summary>
        /// Validates the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="cultureInfo">The culture information.</param>
        /// <returns></returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string iPAddress = value as string;           
            if (string.IsNullOrEmpty(iPAddress))
            {
                return new ValidationResult(false, PVcFileTransferLibrary.IPAddressEmpty);
            }

            // Split keeps empty entries, so "1..2.3" has four parts and fails the numeric check
            // rather than the count check.
            string[] octets = iPAddress.Split('.');
            if (octets.Length != 4)
            {
                return new ValidationResult(false, PVcFileTransferLibrary.IPAddressShouldBeFourOctets);
            }

            foreach (string octet in octets)
            {
                int i;
                // NumberStyles.Integer allows surrounding whitespace and a sign, so " 10" and "+5"
                // pass, while "-1" fails at the range check.
                if (!int.TryParse(octet, NumberStyles.Integer, cultureInfo.NumberFormat, out i))
                {
                    return new ValidationResult(false, PVcFileTransferLibrary.IPAddressShouldBeNumber);
                }

                if (i < 0 || i > 255)
                {
                    return new ValidationResult(false, PVcFileTransferLibrary.EachOctetShouldRange);
                }
            }
         
            return new ValidationResult(true, null); 
        }
    }
}
