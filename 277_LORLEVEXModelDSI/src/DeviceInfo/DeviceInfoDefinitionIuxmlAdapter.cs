/*
 * Saves and loads device-info definition data as XML elements, each under a fixed element name.
 * The two texts are written as plain strings, and the series number and both support-bit sets as
 * hex. LoadData branches on the current element name, so element order does not matter. Unknown
 * names change nothing and leave the defaults of a new DeviceInfoDefinitionData.
 */
namespace LORLEVEX.Model.DSI.DeviceInfo
{
	using System;
	using System.Xml;

	using LORLEVEX.Model.Core;
	using LORLEVEX.Model.Core.Iuxml;
	using LORLEVEX.Utilities;

	internal class DeviceInfoDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
	{
		#region Constants
		private const string XmlFamilyText = "FamilyText";
		private const string XmlConfigText = "ConfigText";
		private const string XmlSeriesNumber = "SeriesNumber";
		private const string XmlSupportBits = "SupportBits";
		private const string XmlExtendedSupportBits = "ExtSupportBits";

		#endregion

		#region IDefinitionIuxmlAdapter Members

		public RecordInfo CreateEmptyData()
		{
			return new DeviceInfoDefinitionData();
		}

		/// <summary>
		/// Reports Version2_PF520 as the highest definition version this adapter handles, the same
		/// level at which the DPI adapter stops upgrading.
		/// </summary>
		public Version MaxSupportedVersion { get { return DsiModuleData.Version2_PF520; } }

		public void SetData(RecordInfo databaseData, IDataManager target)
		{
			((IDsiDeviceInfoClass)target).DefinitionData = (DeviceInfoDefinitionData)databaseData;
		}

		public RecordInfo GetData(IDataManager target)
		{
			return ((IDsiDeviceInfoClass)target).DefinitionData;
		}

		public void SaveData(RecordInfo databaseData, XmlWriter writer)
		{
			DeviceInfoDefinitionData definitionData = (DeviceInfoDefinitionData)databaseData;
			writer.WriteElementString(XmlFamilyText, definitionData.FamilyText);
			writer.WriteElementString(XmlConfigText, definitionData.ConfigText);
			writer.WriteElementString(XmlSeriesNumber, Math2.ToHexString(definitionData.ProductSeriesNumber));

			// Both bit sets are written as 16-bit hex and read back with ParseHexUShort, so the
			// pair round-trips at the same width.
			writer.WriteElementString(XmlSupportBits, Math2.ToHexString((ushort)definitionData.SupportBits));
			writer.WriteElementString(XmlExtendedSupportBits, Math2.ToHexString((ushort)definitionData.ExtendedSupportBits));
		}

		public RecordInfo LoadData(XmlReaderEx reader)
		{
			DeviceInfoDefinitionData result = new DeviceInfoDefinitionData();

			foreach (string childXmlValueName in reader.ChildNodes)
			{
				switch (reader.Name)
				{
					case XmlFamilyText:
						result.FamilyText = reader.ReadElementContentAsString();
						break;
					case XmlConfigText:
						result.ConfigText = reader.ReadElementContentAsString();
						break;
					case XmlSeriesNumber:
						// The series number is read back as a single hex byte, matching the
						// ToHexString form used in SaveData.
						result.ProductSeriesNumber = Math2.ParseHexByte(reader.ReadElementContentAsString());
						break;

					case XmlSupportBits:
						result.SupportBits = (DsiSupportBits)Math2.ParseHexUShort(reader.ReadElementContentAsString());
						break;
					case XmlExtendedSupportBits:
						result.ExtendedSupportBits = (DsiExtendedSupportBits)Math2.ParseHexUShort(reader.ReadElementContentAsString());
						break;

					default:
						break;
				}
			}

			return result;
		}

		#endregion
	}
}
