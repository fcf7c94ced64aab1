using System;
using System.Globalization;
using System.Text;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Interfaces.CIPFullName;
using NORSAREX.Enums;

namespace NORSAREX.Device.Configurations
{
    /// <summary>Values that the configuration objects hold in device form.</summary>
    public static class Helper
    {
        /// <summary>
        /// The catalog number in the system information file: 16 ASCII bytes, unused ones 0 (read
        /// as spaces, so the text keeps the 16 characters the catalog number helpers expect).
        /// Empty when no catalog number is set.
        /// </summary>
        public static string GetCatalogNumber(ICIPFile systemInfoFile)
        {
            var text = new StringBuilder();
            for (int i = 0; i < LcUtilities.CatalogNumBufLen; i++)
            {
                string value = systemInfoFile.GetValue(string.Format(CultureInfo.InvariantCulture, SystemInfoFullNames.CatalogNumber, i));
                byte b;
                byte.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out b);
                text.Append(b == 0 ? ' ' : (char)b);
            }
            string catalog = text.ToString();
            return string.IsNullOrWhiteSpace(catalog) ? string.Empty : catalog;
        }

        public static void SetCatalogNumber(ICIPFile systemInfoFile, string catalogNumber)
        {
            byte[] ascii = Encoding.ASCII.GetBytes((catalogNumber ?? string.Empty).TrimEnd());
            for (int i = 0; i < LcUtilities.CatalogNumBufLen; i++)
            {
                byte b = i < ascii.Length ? ascii[i] : (byte)0;
                systemInfoFile.SetValue(string.Format(CultureInfo.InvariantCulture, SystemInfoFullNames.CatalogNumber, i),
                    b.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>The run state that the light curtain object reports (its SystemStatus attribute).</summary>
        public static SystemStatus GenerateSystemStatus(IConfigObject lightCurtainObject)
        {
            return EnumUtil<SystemStatus>.GetEnumFromString(lightCurtainObject.GetValue(LcObjectFullNames.SystemStatus), SystemStatus.None).Value;
        }
    }
}
