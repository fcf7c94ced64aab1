using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml.Linq;
using NORSAREX.Base;

namespace NORSAREX.Device.Interfaces
{
	public interface IDeviceMetaDataParser
	{
		/// <summary>
		/// Firmware lists and object keys are looked up by catalog id together with product code.
		/// </summary>
		List<MajorMinorRevision> GetSupportedFirmwares(string catalogId, ushort productCode);

		List<string> GetConfigObjectKeys(string catalogId, ushort productCode, MajorMinorRevision firmwareRev);

		string GetDescription(XElement deviceElemt, CultureInfo cultureInfo);

		string GetAdditionalDescription(XElement deviceElemt, CultureInfo cultureInfo);

        /// <summary>
        /// A device element may supply several images, so an array is returned.
        /// </summary>
        Image[] GetDeviceImage(XElement deviceElemt);

		string GetKeywords(XElement deviceElemt, CultureInfo cultureInfo);

		/// <summary>
		/// These versions are read from the device element passed in.
		/// </summary>
		System.Version GetMinimumCcwVersion(XElement deviceElemt);

		System.Version[] GetSupportedProjectVersion(XElement deviceElemt);

		IDeviceProfile GetDeviceProfile(string catalogId, ushort productCode);

        List<IDeviceProfile> DeviceIdentitiesList { get; }


        /// <summary>
        /// Gets the dependent keys for passed catalog, product code and revisions.
        /// </summary>
        /// <param name="catalogId">catalog id.</param>
        /// <param name="productCode">product code</param>
        /// <returns>list of dependent master config object keys(e.g. "3222_0001", "3231_0001" etc).</returns>
        List<string> GetDependencyKeys(string catalogId, ushort productCode);
	}
}
