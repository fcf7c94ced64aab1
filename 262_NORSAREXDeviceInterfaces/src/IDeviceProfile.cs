using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml.Linq;
using NORSAREX.Base;

namespace NORSAREX.Device.Interfaces
{
    /// <summary>
    /// Represents the device profile in the EDS file.
    /// </summary>
	public interface IDeviceProfile
	{
        /// <summary>
        /// Gets the catalog ID of device profile
        /// </summary>
        string CatalogID { get; }

        /// <summary>
        /// Gets the vendor ID of device profile.
        /// </summary>
        ushort VenderID { get; }

        /// <summary>
        /// Gets the device type.
        /// </summary>
        ushort DeviceType { get; }

        /// <summary>
        /// Gets the product code of device profile.
        /// </summary>
        ushort ProductCode { get; }

        /// <summary>
		/// Gets the device profile name
		/// </summary>
        string ProfileName { get; }

        /// <summary>
        /// Gets XElement of DeviceProfile.
        /// </summary>
        XElement DeviceProfileXElement { get; }

        /// <summary>
        /// Gets locales device profile description.
        /// </summary>
        /// <param name="cultureInfo">UI language</param>
        /// <returns>description</returns>
        string GetDescription(CultureInfo cultureInfo);

        /// <summary>
        /// Gets locales device profile additional description.
        /// </summary>
        /// <param name="cultureInfo">UI language</param>
        /// <returns>additional description</returns>
        string GetAdditionalDescription(CultureInfo cultureInfo);

        /// <summary>
        /// Gets device image of device profile.
        /// </summary>
        Image[] DeviceImage { get; }

        /// <summary>
        /// Gets locales device profile keywords.
        /// </summary>
        string GetKeywords(CultureInfo cultureInfo);

        /// <summary>
        /// Gets minimum ccw version of device profile.
        /// </summary>
        Version MinimumCcwVersion { get; }

        /// <summary>
        /// Gets supported project version of device profile.
        /// </summary>
        Version[] SupportedProjectVersion { get; }

        /// <summary>
        /// Gets the dependent keys for passed catalog, product code and revisions.
        /// </summary>
        /// <param name="revisions">list of revisions.</param>
        /// <returns>list of dependent master config object keys(e.g. "3222_0001", "3231_0001" etc).</returns>
        List<string> GetDependencyKeys(List<MajorMinorRevision> revisions);
	}
}
