/*
 * Builds hardware catalog codes from setup choices, maps plug-in and muting types to image
 * resource paths inside this assembly, checks typed characters for numeric text boxes, and
 * converts millimeters to inches. All members are static and keep no state. The nullable catalog
 * overload only checks that every value is present and then hands off to the non-nullable one,
 * which joins the marks returned by the private mark helpers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using System.Windows.Input;
using NORSAREX.Device.Configurations;
using NORSAREX.Device.Interfaces;
using NORSAREX.Enums;
using NORSAREX.Globalization;

namespace NORSAREX.DeviceConfigPages
{
    public static class DeviceConfigPageHelper
    {
        /// <summary>
        /// The slots take the type mark, resolution mark, laser mark and length code in that order,
        /// with a fixed 4 between the type and resolution marks.
        /// </summary>
        private const string CatalogFormat = "450L-{0}4{1}{2}{3}YD";
        private const string TypeEMark = "E";
        private const string TypeBMark = "B";
        private const string FingerMark = "F";
        private const string HandMark = "H";
        private const string LaserMark = "L";
        private const string NoneMark = "N";

        /// <summary>
        /// This is a pack URI into this assembly's Resource folder, and its slot takes one of the
        /// image names below before the .jpg extension.
        /// </summary>
        private const string PathPluginIcon = "/NORSAREX.DeviceConfigPages;component/Resource/{0}.jpg";
        private const string OnOffImg = "995-500 082 Plug-in_M12-5m_ON-OFF_E5_small";
        private const string EDMImg = "995-500 083 Plug-in_M12-8m_EDM_np_E6_small";
        private const string UniversalImg = "995-500 086 Plug-in_M12-8m_UNIV_np_E6_small";
        private const string MutingTImg = "2sensorTtype";
        private const string Muting4SensorsImg = "4sensorTtype";
        private const string MutingLImg = "2SensorLtype";
        private const string MutingTWithEnableImg = "2sensorTtypewithenable";

        /// <summary>
        /// Millimeters per inch, the divisor in both conversions.
        /// </summary>
        private const double MillimeterToInch = 25.4;

        public static string GetDeviceCatalog(HwType? type, HwResolution? resolution, HwLaser? laser, HwLength? length)
        {
            // If any choice is missing, null is returned instead of a partial code.
            if (!type.HasValue || !resolution.HasValue || !laser.HasValue || !length.HasValue)
            {
                return null;
            }

            return GetDeviceCatalog(type.Value, resolution.Value, laser.Value, length.Value);
        }

        public static string GetDeviceCatalog(HwType type, HwResolution resolution, HwLaser laser, HwLength length)
        {
            var typeMark = GetTypeMark(type);
            var resolutionMark = GetResolutionMark(resolution);
            var laserMark = GetLasernMark(laser);
            // The length's underlying value is padded to three digits and followed by 0, so 30
            // gives 0300, and EMDType, Mode14mm, RedLaser with that length give 450L-E4FL0300YD.
            var lengthMark = string.Format("{0:D3}0", (int)length);
            var catalog = string.Format(CatalogFormat, typeMark, resolutionMark, laserMark, lengthMark);
            return catalog;
        }

        /// <summary>
        /// Returns true when the typed text should be rejected: a decimal point when the box
        /// already holds one, or any text IsNumeric does not accept.
        /// </summary>
        public static bool PreviewTextInputCheck(TextBox textBox, TextCompositionEventArgs e)
        {
            //判斷輸入之值是否為小數點，且原TextBox中已存在小數點
            if (e.Text.Equals("."))
            {
                return textBox.Text.Contains(".");
            }

            return !e.Text.IsNumeric();
        }

        public static string GetDipSwitchImage(ConnectionPluginRxType pluginType)
        {
            switch (pluginType)
            {
                case ConnectionPluginRxType.OnOff:
                    return string.Format(PathPluginIcon, OnOffImg);

                case ConnectionPluginRxType.EDMNotProtective:
                    return string.Format(PathPluginIcon, EDMImg);

                case ConnectionPluginRxType.UniversalNotProtective:
                    return string.Format(PathPluginIcon, UniversalImg);
            }

            // Plug-in types without a picture get an empty path.
            return string.Empty;
        }

        public static string GetMutingTypeImage(MutingType mutingType)
        {
            switch (mutingType)
            {
                case MutingType.TypeT:
                    return string.Format(PathPluginIcon, MutingTImg);

                case MutingType.Type4sensors:
                    return string.Format(PathPluginIcon, Muting4SensorsImg);

                case MutingType.TypeL:
                    return string.Format(PathPluginIcon, MutingLImg);

                case MutingType.TypeTWithEnable:
                    return string.Format(PathPluginIcon, MutingTWithEnableImg);
            }

            return string.Empty;
        }

        /// <summary>
        /// Each mark helper tests one enum value and maps every other value to the alternative:
        /// EMDType gives E else B, Mode14mm gives F else H, RedLaser gives L else N.
        /// </summary>
        private static string GetTypeMark(HwType type)
        {
            return type == HwType.EMDType ? TypeEMark : TypeBMark;
        }

        public static string GetResolutionMark(HwResolution resolution)
        {
            return resolution == HwResolution.Mode14mm ? FingerMark : HandMark;
        }

        private static string GetLasernMark(HwLaser laser)
        {
            return laser == HwLaser.RedLaser ? LaserMark : NoneMark;
        }

        public static double MillmeterToInch(double millimeter)
        {
            return millimeter / MillimeterToInch;
        }

        public static double MillmeterToInch(string millimeter)
        {
            double result;
            if (!double.TryParse(millimeter, out result))
            {
                // Text that does not parse yields 0 instead of an exception, while "254" gives 10.
                return 0;
            }

            return result / MillimeterToInch;
        }
    }
}
