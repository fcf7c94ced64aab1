/*
 * Saves and loads the port verification definition in IUXML as a single MaxInstNumber element
 * holding a hex string. It creates, gets and sets that definition on the class, and versions up to
 * Version1 are supported.
 */
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.PortVerification
{
	/// <summary>
	/// IUXML adapter for port verification definitions.
	/// </summary>
	internal class PortVerificationDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
	{
		#region XmlMemberIds

		private const string s_XmlMaxInstNumber = "MaxInstNumber";

		#endregion
		#region IBaseIuxmlAdapter Members

		public RecordInfo CreateEmptyData()
		{
			return new PortVerificationDefinitionData();
		}

		public void SetData(RecordInfo databaseData, IDataManager target)
		{
			((IDpiPortVerificationClass)target).DefinitionData = (PortVerificationDefinitionData)databaseData;
		}

		public RecordInfo GetData(IDataManager target)
		{
			return ((IDpiPortVerificationClass)target).DefinitionData;
		}

		public System.Version MaxSupportedVersion
		{
			get { return DpiModuleData.Version1; }
		}

		#endregion
		#region IDefinitionIuxmlAdapter Members

		public void SaveData(RecordInfo databaseData, XmlWriter writer)
		{
			var data = (PortVerificationDefinitionData)databaseData;
			// The count is written in hex, and LoadData reads it back with the matching hex
			// parser.
			writer.WriteElementString(s_XmlMaxInstNumber, Math2.ToHexString(data.MaxInstanceNumber));
		}

		public RecordInfo LoadData(XmlReaderEx reader)
		{
			var data = new PortVerificationDefinitionData();

			// Child elements with other names are skipped, and if MaxInstNumber is missing the
			// loaded count stays zero.
			foreach (var childNodeName in reader.ChildNodes)
			{
				string xmlMemberName = reader.Name;
				if (xmlMemberName == s_XmlMaxInstNumber)
				{
					data.MaxInstanceNumber = Math2.ParseHexUShort(reader.ReadElementContentAsString());
				}
			}
			return data;
		}

		#endregion
	}
}
