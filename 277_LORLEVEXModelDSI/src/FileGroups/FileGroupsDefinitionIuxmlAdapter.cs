/*
 * Saves and loads the file-group definition record as XML: a Files element holding File elements,
 * each with a hex Descriptor attribute and Group children, and each Group with its own hex
 * Descriptor and one Element child whose text is a hex list of parameter instances. LoadData walks
 * reader.ChildNodes and dispatches on reader.Name, and ReadFiles, ReadGroups and ReadElements
 * descend the same nesting, so the writer and reader must keep to the element names held in the
 * constants. Unknown child elements are skipped at every level.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Xml;

namespace LORLEVEX.Model.DSI.FileGroups
{
internal class FileGroupsDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
{
	private const string s_XmlFiles = "Files";
	private const string s_XmlFile = "File";
	private const string s_XmlGroup = "Group";
	private const string s_XmlElement = "Element";
	private const string s_XmlDescriptor = "Descriptor";

	#region IDefinitionIuxmlAdapter

	public Version MaxSupportedVersion
	{
		get { return DsiModuleData.Version2_PF520; }
	}

	public void SaveData(RecordInfo databaseData, XmlWriter writer)
	{
		var data = (FileGroupsDefinitionData)databaseData;
		// With no files nothing is written, and loading such output gives an empty record.
		if (data.Files.Count > 0)
		{
			writer.WriteStartElement(s_XmlFiles);
			foreach (FileGroupsDefinitionFileData file in data.Files)
			{
				writer.WriteStartElement(s_XmlFile);
				// Descriptors are stored as a single hex byte, so only the low byte of the enum
				// value is kept.
				writer.WriteAttributeString(s_XmlDescriptor, Math2.ToHexString((byte)file.Descriptor));
				WriteGroups(writer, file);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
	}

	private void WriteGroups(XmlWriter writer, FileGroupsDefinitionFileData fileDefinitionData)
	{
		foreach (FileGroupsDefinitionGroupData group in fileDefinitionData.Groups)
		{
			writer.WriteStartElement(s_XmlGroup);
			writer.WriteAttributeString(s_XmlDescriptor, Math2.ToHexString((byte)group.Descriptor));
			WriteGroupRefs(writer, group);
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// One Element child is written per group even when it has no parameters, holding an empty hex
	/// list.
	/// </summary>
	private void WriteGroupRefs(XmlWriter writer, FileGroupsDefinitionGroupData groupDefinitionData)
	{
		var data = new List<ushort>();
		foreach (FileGroupsDefinitionParameterData reference in groupDefinitionData.Elements)
		{
			data.Add(reference.ParameterInstance);
		}
		writer.WriteElementString(s_XmlElement, Math2.ToHexList(data));
	}

	public RecordInfo LoadData(XmlReaderEx reader)
	{
		var outPut = new FileGroupsDefinitionData();
		// The loop variable is not used; reader.Name gives the name of the current child on each
		// pass.
		foreach (string element in reader.ChildNodes)
		{
			switch (reader.Name)
			{
				case s_XmlFiles:
					ReadFiles(reader, outPut);
					break;

				default:
					break;
			}
		}

		return outPut;
	}

	private void ReadFiles(XmlReaderEx reader, FileGroupsDefinitionData defData)
	{
		FileGroupsDefinitionFileData fileDefData;
		foreach (string element in reader.ChildNodes)
		{
			if (reader.Name == s_XmlFile)
			{
				// A File without a Descriptor attribute loads with descriptor 0; groups below
				// follow the same rule.
				byte fileDescriptor = 0;
				string fileDescriptorString = reader.GetAttribute(s_XmlDescriptor);
				if (fileDescriptorString.IsNotNull())
				{
					fileDescriptor = Math2.ParseHexByte(fileDescriptorString);
				}

				fileDefData = new FileGroupsDefinitionFileData { Descriptor = (DpiFileGroupDescriptor)fileDescriptor };
				defData.Files.Add(fileDefData);
				ReadGroups(reader, fileDefData);
			}
		}
	}

	private void ReadGroups(XmlReaderEx reader, FileGroupsDefinitionFileData fileDefData)
	{
		FileGroupsDefinitionGroupData groupData;
		foreach (string element in reader.ChildNodes)
		{
			if (reader.Name == s_XmlGroup)
			{
				byte groupDescriptor = 0;
				string groupDescriptorString = reader.GetAttribute(s_XmlDescriptor);
				if (groupDescriptorString.IsNotNull())
				{
					groupDescriptor = Math2.ParseHexByte(groupDescriptorString);
				}

				groupData = new FileGroupsDefinitionGroupData { Descriptor = (DpiFileGroupDescriptor)groupDescriptor };
				fileDefData.Groups.Add(groupData);
				ReadElements(reader, groupData);
			}
		}
	}

	private void ReadElements(XmlReaderEx reader, FileGroupsDefinitionGroupData groupDefData)
	{
		foreach (string element in reader.ChildNodes)
		{
			if (reader.Name == s_XmlElement)
			{
				// Each Element child's text is parsed as a hex list of ushort values, and several
				// Element children under one Group are appended in order.
				List<ushort> elemntInstanceNumbers = Math2.ParseHexListUShort(reader.ReadElementContentAsString());
				foreach (ushort elementInstanceNumber in elemntInstanceNumbers)
				{
					groupDefData.Elements.Add(new FileGroupsDefinitionParameterData { ParameterInstance = elementInstanceNumber });
				}
			}
		}
	}

	public RecordInfo CreateEmptyData()
	{
		return new FileGroupsDefinitionData();
	}

	public void SetData(RecordInfo databaseData, IDataManager target)
	{
		((IDsiFileGroupsClass)target).DefinitionData = (FileGroupsDefinitionData)databaseData;
	}

	#endregion IDefinitionIuxmlAdapter
}
}
