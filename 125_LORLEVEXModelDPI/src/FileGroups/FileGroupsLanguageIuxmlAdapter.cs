using System;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.FileGroups
{
	/// <summary>
	/// Handles the reading/writing of iuxml files for the language data items.
	/// </summary>
	internal class FileGroupsLanguageIuxmlAdapter : IDefinitionIuxmlAdapter
	{
		#region Fields

		/// <summary>
		/// Names used to save the IUXML information.
		/// </summary>
		private const string s_XmlFiles = "Files";
		private const string s_XmlFile = "File";
		private const string s_XmlGroup = "Group";
		private const string s_XmlName = "Name";
		#endregion Fields

		/// <summary>
		/// Creates the empty data container
		/// </summary>
		/// <returns></returns>
		public RecordInfo CreateEmptyData()
		{
			return new FileGroupsLanguageData();
		}

		/// <summary>
		/// Sets the data to the proper module type.
		/// </summary>
		/// <param name="databaseData">The database data.</param>
		/// <param name="target">The target.</param>
		public void SetData(RecordInfo databaseData, IDataManager target)
		{
			((IDpiFileGroupsClass)target).SetLanguageData((FileGroupsLanguageData)databaseData);
		}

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
			FileGroupsLanguageData data = (FileGroupsLanguageData)databaseData;
			if (data.Files.Count > 0)
			{
				writer.WriteStartElement(s_XmlFiles);
				foreach (FileGroupsLanguageFileData file in data.Files)
				{
					writer.WriteStartElement(s_XmlFile);
					// The name is always written, since the loader throws when it is missing.
					writer.WriteAttributeString(s_XmlName, file.Name);
					WriteGroups(file, writer);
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
			FileGroupsLanguageData data = new FileGroupsLanguageData();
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
		private void ReadFiles(FileGroupsLanguageData data, XmlReaderEx reader)
		{
			// fileNumber and groupNumber are counted but never read. Position in the list
			// identifies the file or group.
			ushort fileNumber = 1;
			foreach (string name in reader.ChildNodes)
			{
				if (reader.Name == s_XmlFile)
				{
					FileGroupsLanguageFileData file = new FileGroupsLanguageFileData();
					data.Files.Add(file);
					// The file is added before the name check, so a throw leaves a partly filled
					// container behind.
					if (!reader.MoveToAttribute(s_XmlName))
						throw new Exception("No File name in Lang DB");
					file.Name = reader.Value;
					ReadGroups(file, reader);
					fileNumber++;
				}
			}
		}

		/// <summary>
		/// Reads the groups.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="reader">The reader.</param>
		private void ReadGroups(FileGroupsLanguageFileData data, XmlReaderEx reader)
		{
			ushort groupNumber = 1;
			foreach (string name in reader.ChildNodes)
			{
				if (reader.Name == s_XmlGroup)
				{
					FileGroupsLanguageGroupData group = new FileGroupsLanguageGroupData();
					data.Groups.Add(group);
					if (!reader.MoveToAttribute(s_XmlName))
						throw new Exception("No Group name in Lang DB");
					group.Name = reader.Value;
					groupNumber++;
				}
			}
		}

		/// <summary>
		/// Writes the groups.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="writer">The writer.</param>
		private void WriteGroups (FileGroupsLanguageFileData data, XmlWriter writer)
		{
			foreach (FileGroupsLanguageGroupData group in data.Groups)
			{
				writer.WriteStartElement(s_XmlGroup);
				writer.WriteAttributeString(s_XmlName, group.Name);
				writer.WriteEndElement();
			}
		}
	}
}
