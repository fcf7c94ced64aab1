/*
 * Stores the password definition data as XML and reads it back. SaveData writes an AccessType
 * element only when the value is non-zero. It writes a Privileges element only when items exist,
 * holding all item privileges as one hex list. LoadData starts from AccessType 0 and an empty item
 * list, so an element that SaveData left out comes back as the same empty value. Items are rebuilt
 * in list order, so their positions match the instance order they were saved in.
 */
namespace LORLEVEX.Model.DPI.Password
{
	using System;
	using LORLEVEX.Model.Core;
	using LORLEVEX.Model.Core.Iuxml;
	using LORLEVEX.Utilities;
	using System.Linq;
	using System.Xml;

	class PasswordDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
	{
		#region IDefinitionCacheAdapter Members

		public RecordInfo CreateEmptyData()
		{
			return new PasswordDefinitionData();
		}

		/// <summary>
		/// Save the given data as the owner's data.
		/// </summary>
		/// <param name="databaseData">The data to save.</param>
		/// <param name="target">The module to update.</param>
		public void SetData(RecordInfo databaseData, IDataManager target)
		{
			((IDpiPasswordClass)target).DefinitionData = (PasswordDefinitionData)databaseData;
		}

		#endregion

		#region IuxmlAdapter Members

		/// <summary>
		/// Data saved with this adapter is marked Version1, the same mark the connection adapter
		/// treats as already complete.
		/// </summary>
		public Version MaxSupportedVersion
		{
			get { return DpiModuleData.Version1; }
		}

		const string s_XmlAccessType = "AccessType";
		const string s_XmlPrivileges = "Privileges";

		public void SaveData(RecordInfo databaseData, XmlWriter writer)
		{
			var data = (PasswordDefinitionData)databaseData;

			// save global data
			if (data.AccessType != 0)
			{
				writer.WriteElementString(s_XmlAccessType, data.AccessType.ToHexString());
			}

			// save instance data
			if (data.Items.Count > 0)
			{
				writer.WriteStartElement(s_XmlPrivileges);
				// Each privilege value is cast to ushort, so three items give one hex list of
				// three 16-bit values.
				writer.WriteString(data.Items.Select(x => (ushort)x.Privileges).ToHexList());
				writer.WriteEndElement();
			}
		}

		public RecordInfo LoadData(XmlReaderEx reader)
		{
			var data = new PasswordDefinitionData();

			// reset values to allow "null" initialization
			data.AccessType = 0;

			foreach (var node in reader.ChildNodes)
			{
				// The switch matches on the reader's current element name, and any element it does
				// not know is skipped.
				switch (reader.Name)
				{
					case s_XmlAccessType:
						{
							data.AccessType = reader.ReadElementContentAsString().ParseHexByte();
						} break;
					case s_XmlPrivileges:
						{
							ReadPrivileges(reader, data);
						} break;
				}
			}
			return data;
		}

		void ReadPrivileges(XmlReaderEx reader, PasswordDefinitionData definitionData)
		{
			// A single text element is split into 16-bit values, and each value becomes one new
			// item appended after any already present.
			var parsedList = reader.ReadElementContentAsString().ParseHexListUShort();
			foreach (var item in parsedList)
			{
				var newItem = new PasswordDefinitionItemData();
				newItem.Privileges = (DpiPasswordPrivileges)item;
				definitionData.Items.Add(newItem);
			}
		}

		#endregion

	}
}
