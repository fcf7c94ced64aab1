using System.Collections.Generic;
using System.Linq;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.FileGroups
{
	/// <summary>
	/// Handles the reading/writing of iuxml files for the definition data items.
	/// </summary>
	internal class FileGroupsDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
	{
		#region Fields

		/// <summary>
		/// Names used to save the IUXML information.
		/// </summary>
		private const string s_XmlFiles = "Files";
		private const string s_XmlFile = "File";
		private const string s_XmlDesc = "Desc";
		private const string s_XmlGroup = "Group";
		private const string s_XmlElement = "Element";
		#endregion Fields


		/// <summary>
		/// Gets maximum file version this adapter supports.
		/// </summary>
		/// <value>The maximum file version.</value>
		public System.Version MaxSupportedVersion => DpiModuleData.Version1;

		/// <summary>
		/// Saves the data in an IUXML format.
		/// </summary>
		/// <param name="databaseData">The data to save.</param>
		/// <param name="writer">The writer to output the XML to.</param>
		public void SaveData(RecordInfo databaseData, XmlWriter writer)
		{
			FileGroupsDefinitionData data = (FileGroupsDefinitionData)databaseData;
			// No Files element is written when there are no files. Loading that gives an empty
			// container again.
			if (data.Files.Count > 0)
			{
				writer.WriteStartElement(s_XmlFiles);
				foreach (FileGroupsDefinitionFileData file in data.Files)
				{
					writer.WriteStartElement(s_XmlFile);
					SaveFile(file, writer);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Loads the IUXML formatted data.
		/// </summary>
		/// <param name="reader">The reader to get the XML from.</param>
		/// <returns>The loaded container of data.</returns>
		public RecordInfo LoadData(XmlReaderEx reader)
		{
			FileGroupsDefinitionData data = new FileGroupsDefinitionData();
			// Each iteration positions the reader on the next child; the loop variable is unused.
			// Unknown elements are skipped.
			foreach (string _ in reader.ChildNodes)
			{
				string name = reader.Name;
				if (name == s_XmlFiles)
				{
					ReadFiles(data, reader);
				}
			}
			return data;
		}

		/// <summary>
		/// Reads the files.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="reader">The reader.</param>
		private void ReadFiles(FileGroupsDefinitionData data, XmlReaderEx reader)
		{
			foreach (string _ in reader.ChildNodes)
			{
				if (reader.Name == s_XmlFile)
				{
					FileGroupsDefinitionFileData file = new FileGroupsDefinitionFileData();
					if (reader.MoveToAttribute(s_XmlDesc))
						file.Descriptor = (DpiFileGroupDescriptor)Math2.ParseHexByte(reader.Value);
					data.Files.Add(file);
					ReadGroups(file, reader);
				}
			}
		}

		/// <summary>
		/// Reads the groups.
		/// </summary>
		/// <param name="fileDefData">The file definition data.</param>
		/// <param name="reader">The reader.</param>
		private void ReadGroups(FileGroupsDefinitionFileData fileDefData, XmlReaderEx reader)
		{
			foreach (string _ in reader.ChildNodes)
			{
				if (reader.Name == s_XmlGroup)
				{
					FileGroupsDefinitionGroupData group = new FileGroupsDefinitionGroupData();
					if (reader.MoveToAttribute(s_XmlDesc))
						group.Descriptor = (DpiFileGroupDescriptor)Math2.ParseHexByte(reader.Value);
					fileDefData.Groups.Add(group);
					ReadElements(group, reader);
				}
			}
		}

		/// <summary>
		/// Reads the elements.
		/// </summary>
		/// <param name="groupDefData">The group definition data.</param>
		/// <param name="reader">The reader.</param>
		private void ReadElements(FileGroupsDefinitionGroupData groupDefData, XmlReaderEx reader)
		{
			foreach (string _ in reader.ChildNodes)
			{
				if (reader.Name == s_XmlElement)
				{
					// All element instances of a group are held in one element as a hex list,
					// matching SaveGroup.
					groupDefData.Elements.AddRange(Math2.ParseHexListUShort(reader.ReadElementContentAsString()).Select(a => new FileGroupsDefinitionParameterData { ParameterInstance = a }));
				}
			}
		}

		/// <summary>
		/// Creates the empty data container
		/// </summary>
		/// <returns></returns>
		public RecordInfo CreateEmptyData()
		{
			return new FileGroupsDefinitionData();
		}

		/// <summary>
		/// Sets the data to the proper module type.
		/// </summary>
		/// <param name="databaseData">The database data.</param>
		/// <param name="target">The target.</param>
		public void SetData(RecordInfo databaseData, IDataManager target)
		{
			((IDpiFileGroupsClass)target).DefinitionData = (FileGroupsDefinitionData)databaseData;
		}

		/// <summary>
		/// Saves the file.
		/// </summary>
		/// <param name="fileData">The file data.</param>
		/// <param name="writer">The writer.</param>
		private void SaveFile(FileGroupsDefinitionFileData fileData, XmlWriter writer)
		{
			// A descriptor of zero is not written. On load a missing attribute leaves the default,
			// so zero round-trips only if the default is zero.
			if ((byte)fileData.Descriptor != 0)
				writer.WriteAttributeString(s_XmlDesc, Math2.ToHexString((byte)fileData.Descriptor));
			foreach (FileGroupsDefinitionGroupData group in fileData.Groups)
			{
				writer.WriteStartElement(s_XmlGroup);
				if ((byte)group.Descriptor != 0)
					writer.WriteAttributeString(s_XmlDesc, Math2.ToHexString((byte)group.Descriptor));
				SaveGroup(group, writer);
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Saves the group.
		/// </summary>
		/// <param name="groupData">The group data.</param>
		/// <param name="writer">The writer.</param>
		private void SaveGroup(FileGroupsDefinitionGroupData groupData, XmlWriter writer)
		{
			// Always writes one Element, even when empty, so the group content stays a single hex
			// list.
			List<ushort> temp = new List<ushort>();
			foreach (FileGroupsDefinitionParameterData data in groupData.Elements)
				temp.Add(data.ParameterInstance);
			writer.WriteElementString(s_XmlElement, Math2.ToHexList(temp));
		}
	}
}
