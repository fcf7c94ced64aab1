/*
 * Reads file and group names from a connected drive into the file-group language record, using the
 * files and groups already held in the owner's definition data to know what to ask for.
 * GetLoadRatio applies the same skip conditions as the definition adapter but returns 10.
 * UpgradeDefinitionData flattens the definition into one ordered request list, reads every name in
 * one batch through ReadFileGroupText, then walks the names back in the same order to fill the
 * language record. MessageReadFileGroupText picks how each name is requested from the entry's
 * descriptor.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Globalization;
using DpiFileGroups = LORLEVEX.Model.DPI.FileGroups;

namespace LORLEVEX.Model.DSI.FileGroups
{
public class FileGroupsLanguageDpiAdapter : IConnectionDefinitionAdapter
{
	public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
	{
		var fileGroups = (IDsiFileGroupsClass)owner;
		if (!fileGroups.IsSupported)
		{
			return null;
		}

		if (definitionData.Version >= DsiModuleData.Version2_PF520)
		{
			return null;
		}

		if (definitionData.Version >= DpiModuleData.VersionDdbV1 && !fileGroups.DeviceInfo.ConnectedCommSupportsHsDsi)
		{
			return null;
		}
		return 10;
	}

	public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection)
	{
		updatedDataFromConnection = false;
		var fileGroups = (IDsiFileGroupsClass)owner;
		var data = (FileGroupsLanguageData)definitionData;

		// Version is checked first, so a record at Version2_PF520 is never read again.
		if (definitionData.Version >= DsiModuleData.Version2_PF520)
		{
			//Nothing to do.
			return;
		}

		if (!fileGroups.DeviceInfo.IsSupported)
		{
			return;
		}

		// Order is each file's own entry (group 0) followed by its groups: a first file with two
		// groups gives (1,0,file descriptor), (1,1,first group), (1,2,second group).
		var input = new List<Tuple<ushort, ushort, DpiFileGroupDescriptor>>();
		for (int fileIndex = 0; fileIndex < fileGroups.DefinitionData.Files.Count; fileIndex++)
		{
			FileGroupsDefinitionFileData fileDefinitionData = fileGroups.DefinitionData.Files[fileIndex];
			input.Add(new Tuple<ushort, ushort, DpiFileGroupDescriptor>((ushort)(fileIndex + 1), 0, fileDefinitionData.Descriptor));
			for (int groupIndex = 0; groupIndex < fileDefinitionData.Groups.Count; groupIndex++)
			{
				FileGroupsDefinitionGroupData groupDefinitionData = fileDefinitionData.Groups[groupIndex];
				input.Add(new Tuple<ushort, ushort, DpiFileGroupDescriptor>((ushort)(fileIndex + 1), (ushort)(groupIndex + 1), groupDefinitionData.Descriptor));
			}
		}

		// One name comes back per input entry in the same order, and nameIndex consumes them file
		// first, then that file's groups.
		List<string> names = ReadFileGroupText(connection, fileGroups.PortNumber, fileGroups.DeviceInfo.IsUnicode, input, token);

		int nameIndex = 0;
		for (int fileIndex = 0; fileIndex < fileGroups.DefinitionData.Files.Count; fileIndex++)
		{
			FileGroupsDefinitionFileData fileDefinitionData = fileGroups.DefinitionData.Files[fileIndex];

			FileGroupsLanguageFileData fileData;
			// Existing language entries are updated in place and missing ones appended, so entries
			// beyond the definition's file or group counts are left as they were.
			if (!(data.Files.Count > fileIndex))
			{
				fileData = new FileGroupsLanguageFileData();
				data.Files.Add(fileData);
			}
			else
			{
				fileData = data.Files[fileIndex];
			}

			fileData.Name = names[nameIndex];
			nameIndex++;
			for (int groupIndex = 0; groupIndex < fileDefinitionData.Groups.Count; groupIndex++)
			{
				FileGroupsLanguageGroupData groupData;
				if (!(fileData.Groups.Count > groupIndex))
				{
					groupData = new FileGroupsLanguageGroupData();
					fileData.Groups.Add(groupData);
				}
				else
				{
					groupData = fileData.Groups[groupIndex];
				}

				groupData.Name = names[nameIndex];
				nameIndex++;
			}
		}

		// As in the definition adapter, the stamp depends on whether the connected comm supports
		// HS_DSI.
		if (fileGroups.DeviceInfo.ConnectedCommSupportsHsDsi)
		{
			data.Version = DsiModuleData.Version2_PF520;
		}
		else
		{
			//DBVersion for drive that use DPI-DDB format of DSI-FileGroup.
			data.Version = DpiModuleData.Version1;
		}
		updatedDataFromConnection = true;
	}

	public RecordInfo CreateEmptyData()
	{
		return new FileGroupsLanguageData();
	}

	public void SetData(RecordInfo databaseData, IDataManager target)
	{
		((IDsiFileGroupsClass)target).SetLanguageData((FileGroupsLanguageData)databaseData);
	}

	#region DPI Adapter

	/// <summary>
	/// Queues one text request per (file, group, descriptor) entry with a progress text naming the
	/// file and group, then decodes the replies in order: Unicode drives via InterpretStringNRead,
	/// others as fixed 16-character strings, each with trailing nulls and white space trimmed.
	/// </summary>
	public static List<string> ReadFileGroupText(IConnection connection, byte portNumber, bool isUnicode, List<Tuple<ushort, ushort, DpiFileGroupDescriptor>> fileGroupNumbers, TaskToken token)
	{
		var messagesList = new List<Tuple<OnlineMessage, string, object>>();
		foreach (Tuple<ushort, ushort, DpiFileGroupDescriptor> bounds in fileGroupNumbers)
		{
			var tuple = new Tuple<OnlineMessage, string, object>(
				MessageReadFileGroupText(portNumber, fileNumber: bounds.Item1, groupNumber: bounds.Item2, isUnicode: isUnicode, descriptor: bounds.Item3),
				string.Format(CultureInfo.CurrentCulture, Resources.SettingUpFileGroup, bounds.Item1, bounds.Item2),
				null);
			messagesList.Add(tuple);
		}

		var messagesResponseList = TranslatorExtensions.SendMultipleMessages(connection, token, messagesList);
		var outPut = new List<string>();
		foreach (var response in messagesResponseList)
		{
			string name;
			if (isUnicode)
			{
				name = DsiCommTranslator.InterpretStringNRead(response, connection).GetIfValid(token);
			}
			else
			{
				name = DsiCommTranslator.InterpretStringRead(response, connection, length: 16).GetIfValid(token);
			}

			outPut.Add(name.TrimEndNullWhite());
		}
		return outPut;
	}

	/// <summary>
	/// For entries whose descriptor has ApplicationGroup, builds a DPI Get with class 0x2A on
	/// Unicode drives or 0x11 otherwise, attribute 0xFD and instance 256 × file + group, so file 2
	/// group 3 gives instance 515; all other entries use the DPI library's message with virtualPort
	/// false.
	/// </summary>
	public static DpiMessage MessageReadFileGroupText(byte portNumber, ushort fileNumber, ushort groupNumber, bool isUnicode, DpiFileGroupDescriptor descriptor)
	{
		//Unicode and ASCII file group text use same mechanism for global text
		//Other than class # to get names.
		if (descriptor.HasFlag(DpiFileGroupDescriptor.ApplicationGroup))
		{
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber),
				ClassNumber = isUnicode ? (byte)0x2A : (byte)0x11,
				InstanceNumber = (ushort)((256 * fileNumber) + groupNumber),
				AttributeNumber = 0xFD
			};
		}
		return DpiFileGroups.FileGroupsLanguageDpiAdapter.MessageReadFileGroupText(portNumber, virtualPort: false, fileNumber: fileNumber, groupNumber: groupNumber, isUnicode: isUnicode);
	}
	#endregion DPI Adapter
}
}
