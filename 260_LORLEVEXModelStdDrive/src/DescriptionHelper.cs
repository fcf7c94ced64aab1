using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive.Properties;

namespace LORLEVEX.Model.StdDrive
{
    /// <summary>
    /// Contains helper methods for the UDC.Model.StdDrive
    /// </summary>
    public static class DescriptionHelper
    {
        /// <summary>
        /// Gets the header for errors writing values.
        /// </summary>
        /// <returns>A header for errors writing values.</returns>
        public static string ErrorWritingHeader(this IChangingData source)
        {
            // When the manager is not an IStdDriveModuleData the cast yields null, and the header
            // falls back to a text without a port number.
            IStdDriveModuleData moduleData = source.Manager as IStdDriveModuleData;
            if (moduleData.IsNull())
            {
                return string.Format(CultureInfo.CurrentCulture, Resources.Header_ErrorWriting_XYZ, source.Description);
            }

            // The PtX resource takes the port number as argument 0 and the description as argument
            // 1, so both format strings must keep that argument order.
            return string.Format(CultureInfo.CurrentCulture, Resources.Header_ErrorWritingPtX_XYZ, moduleData.PortNumber,
                                 source.Description);
        }

        /// <summary>
        /// Gets the message for errors writing values.
        /// </summary>
        /// <returns>A message for errors writing values.</returns>
        public static string ErrorWritingMessage(this IChangingData source, string valueText)
        {
            // Same fallback as the header: without module data the message omits the port and
            // takes the value text and description only.
            IStdDriveModuleData moduleData = source.Manager as IStdDriveModuleData;
            if (moduleData.IsNull())
            {
                return string.Format(CultureInfo.CurrentCulture, Resources.Message_ErrorWriting_XYZ, valueText, source.Description);
            }

            // Here the value text is argument 0, the port 1 and the description 2; the PtX
            // resource must match this order.
            return string.Format(CultureInfo.CurrentCulture, Resources.Message_ErrorWritingPtX_XYZ, valueText, moduleData.PortNumber,
                                 source.Description);
        }

        /// <summary>
        /// Gets the header for errors reading values.
        /// </summary>
        /// <returns>A header for errors reading values.</returns>
        public static string ErrorReadingHeader(this IChangingData source)
        {
            // Falls back to the portless reading header when the manager carries no module data.
            IStdDriveModuleData moduleData = source.Manager as IStdDriveModuleData;
            if (moduleData.IsNull())
            {
                return string.Format(CultureInfo.CurrentCulture, Resources.Header_ErrorReading_XYZ, source.Description);
            }

            return string.Format(CultureInfo.CurrentCulture, Resources.Header_ErrorReadingPtX_XYZ, moduleData.PortNumber,
                                 source.Description);
        }

        /// <summary>
        /// Gets the header for invalid values.
        /// </summary>
        /// <returns>A header for invalid values.</returns>
        public static string InvalidValueHeader(this IChangingData source)
        {
            // Falls back to the portless invalid-value header when the manager carries no module
            // data.
            IStdDriveModuleData moduleData = source.Manager as IStdDriveModuleData;
            if (moduleData.IsNull())
            {
                return string.Format(CultureInfo.CurrentCulture, Resources.Header_InvalidVal_XYZ, source.Description);
            }

            return string.Format(CultureInfo.CurrentCulture, Resources.Header_InvalidValPtX_XYZ, moduleData.PortNumber,
                                 source.Description);
        }
    }
}
