/*
 * Turns catalog XML for device info into a DeviceInfoCatalogData, and attaches that object to an
 * IDsiDeviceInfoClass target or reads it back. Parsing walks only the direct child elements, so
 * most flags are set by the mere presence of an element, whatever its content.
 */
namespace LORLEVEX.Model.DSI.DeviceInfo
{
	using System.Collections.Generic;
	using System.Xml;

	using LORLEVEX.Model.Core;
	using LORLEVEX.Utilities;

	internal class DeviceInfoCatalogAdapter : ICatalogAdapter
	{
		#region ICatalogAdapter Members

		public void SetCatalogData(object auxData, object target)
		{
			((IDsiDeviceInfoClass)target).CatalogData = (DeviceInfoCatalogData)auxData;
		}

		public object GetCatalogData(XmlNode sourceData)
		{
			DeviceInfoCatalogData result = new DeviceInfoCatalogData();
			foreach (XmlNode child in sourceData.ChildNodes)
			{
				// Unknown element names are ignored, and a repeated flag element has no further
				// effect.
				if (child.Name == "UnicastSupported")
				{
					result.IsUnicastSupported = true;
				}
				else if (child.Name == "ExtraFamilyText")
				{
					result.ExtraFamilyText = new LocalizedString(child).BestUIString;
				}
				else if (child.Name == "RefPresetGood")
				{
					result.IsRefPresetGood = true;
				}
				else if (child.Name == "IsTemporary")
				{
					result.IsTemporaryDevice = true;
				}
				else if (child.Name == "AddPeriphDesc")
				{
					// Several AddPeriphDesc elements accumulate, each appending its strings,
					// whereas a later ExtraFamilyText replaces an earlier one.
					result.AddPeriphDesc.Strings.AddRange(new LocalizedString(child).Strings);
				}
				else if ((child.Name == "DownloadOptions") && (child.FirstChild.Value == "ExcludeResetToDefault"))
				{
					result.ExcludeResetToDefaults = true;
				}
			}

			return result;
		}

		public object GetCatalogData(object target)
		{
			return ((IDsiDeviceInfoClass)target).CatalogData;
		}

		#endregion
	}
}
