using NORSAREX.Logger;
using System.Text.RegularExpressions;

namespace NORSAREX.Base
{
    /// <summary>
    /// Checks names used for devices in the project tree.
    /// </summary>
    public static class DeviceNameValidator
    {
        public const int MaxDeviceNameLength = 32;

        /// <summary>
        /// Valid means non-blank, at most 32 characters, and only ASCII letters, digits and
        /// underscores.
        /// </summary>
        public static bool IsDeviceNameValid(string deviceName)
        {
            if (string.IsNullOrWhiteSpace(deviceName))
            {
                return false;
            }

            //The Length of Device Name must not be longer than 32.
            if (deviceName.Length > MaxDeviceNameLength)
            {
                return false;
            }

            //Device Name must only consist of letters(a-z,A-Z),digits(0-9),and underlines(_)
            return Regex.IsMatch(deviceName, "^[a-zA-Z0-9_]*$");
        }
    }
}
