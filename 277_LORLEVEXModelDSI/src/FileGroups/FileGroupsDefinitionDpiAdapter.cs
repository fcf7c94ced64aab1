/*
 * Rebuilds the file-group definition record (files, their groups and each group's parameter
 * instances) by reading it from a connected drive when the stored record is older than
 * Version2_PF520. GetLoadRatio decides whether this read is needed at all, and
 * UpgradeDefinitionData then runs a chain of reads, each shaped by the one before: first the file
 * count, then each file's descriptor and group count, then each group's descriptor and element
 * count, then every element's parameter instance. ReadFilesInfo and ReadElementData send each
 * batch with SendMultipleMessages and decode the responses by walking them in the same order the
 * requests were queued.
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
using System.Linq;
using DpiFileGroups = LORLEVEX.Model.DPI.FileGroups;

namespace LORLEVEX.Model.DSI.FileGroups
{
public class FileGroupsDefinitionDpiAdapter : IConnectionDefinitionAdapter
{
	/// <summary>
	/// Returns null when nothing needs reading: file groups unsupported, the record already at
	/// Version2_PF520 or later, or at VersionDdbV1 or later while the connected comm lacks HS_DSI;
	/// otherwise 100, against 10 from the language adapter.
	/// </summary>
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

		return 100;
	}

	public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection)
	{
		updatedDataFromConnection = false;

		var fileGroups = (IDsiFileGroupsClass)owner;
		// Unlike GetLoadRatio, the version is checked before IsSupported, and the VersionDdbV1
		// case is not rejected here, so callers are expected to consult GetLoadRatio first.
		if (definitionData.Version >= DsiModuleData.Version2_PF520)
		{
			//Nothing to do.
			return;
		}

		if (!fileGroups.IsSupported)
		{
			return;
		}

		byte portNumber = fileGroups.PortNumber;
		var data = (FileGroupsDefinitionData)definitionData;
		// Files are cleared so the record is rebuilt wholly from the drive; on the
		// AttributeNotSupported path below the record is left with no files and Version1.
		data.Files.Clear();
		token.Progress.Report(0, Resources.SettingUpFileGroupFirst);

		var numberOfFilesResults = ReadNumberOfFiles(connection, portNumber);

		if (numberOfFilesResults.Result is DpiResult && ((DpiResult)numberOfFilesResults.Result).ErrorCode == DpiError.AttributeNotSupported)
		{
			//Invalid class attribute error is expected for 2 reasons. 
			//PF4000 and PF5300 drives respond efor version1 so that variable
			//frequency is not used in program transfer since they partially support version1.
			//Older drives don't accept HS_DSI at all so we expect invalid class attribute error also.
			token.Progress.Report(1);
			data.Version = DpiModuleData.Version1;
			updatedDataFromConnection = true;
			return;
		}

		// Any other failure of the count read goes to ThrowIfEnding with the token before the
		// count is used.
		numberOfFilesResults.Result.ThrowIfEnding(token);
		byte fileCount = numberOfFilesResults.Data;
		// Three sub-tokens, weighted 1, 5 and 20, are used in order for the file, group and
		// element reads.
		List<TaskToken> tokens = token.Split(new uint[] { 1, 5, 20 });

		// Each tuple is (file number, group number); group 0 addresses the file itself, and files
		// are numbered from 1, so a count of 2 gives (1,0) and (2,0).
		var fileInstances = new List<Tuple<ushort, ushort>>();
		for (ushort i = 1; i <= fileCount; i++)
		{
			fileInstances.Add(new Tuple<ushort, ushort>(i, 0));
		}

		var filesInfoResults = ReadFilesInfo(connection, portNumber, fileInstances, tokens[0]);

		// The list is reused for the group round: a file whose sub-part count is 3 adds (f,1),
		// (f,2), (f,3), and an empty group is added alongside each so the next loop can fill them
		// by position.
		fileInstances.Clear();
		foreach (var fileInfo in filesInfoResults)
		{
			var fileData = new FileGroupsDefinitionFileData
			{
				Descriptor = fileInfo.Item2
			};
			data.Files.Add(fileData);
			for (ushort i = 1; i <= fileInfo.Item3; i++)
			{
				fileInstances.Add(new Tuple<ushort, ushort>(fileInfo.Item1, i));
				fileData.Groups.Add(new FileGroupsDefinitionGroupData());
			}
		}

		// Group results come back flat in file-then-group order, so one running index lines them
		// up with data.Files and each Groups list; Item3 is kept as that group's element count.
		var filesInfoPart2Results = ReadFilesInfo(connection, portNumber, fileInstances, tokens[1]);
		var elementsForGroups = new List<List<byte>>();
		int index = 0;
		foreach (FileGroupsDefinitionFileData fileData in data.Files)
		{
			var groupElements = new List<byte>();
			elementsForGroups.Add(groupElements);
			foreach (FileGroupsDefinitionGroupData groupData in fileData.Groups)
			{
				groupElements.Add(filesInfoPart2Results[index].Item3);
				groupData.Descriptor = filesInfoPart2Results[index].Item2;
				index++;
			}
		}

		var elementDataResults = ReadElementData(connection, portNumber, elementsForGroups, tokens[2]);
		for (int fileIndex = 0; fileIndex < data.Files.Count; fileIndex++)
		{
			List<List<ushort>> fileElementDataResults = elementDataResults[fileIndex];
			FileGroupsDefinitionFileData fileData = data.Files[fileIndex];
			for (int groupIndex = 0; groupIndex < fileData.Groups.Count; groupIndex++)
			{
				FileGroupsDefinitionGroupData groupData = fileData.Groups[groupIndex];
				List<ushort> groupElementDataResults = fileElementDataResults[groupIndex];
				groupData.Elements.AddRange(groupElementDataResults.Select(a => new FileGroupsDefinitionParameterData { ParameterInstance = a }));
			}
		}

		// The version stamp decides later loads: Version2_PF520 makes both GetLoadRatio and this
		// method skip the record.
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
		return new FileGroupsDefinitionData();
	}

	public void SetData(RecordInfo databaseData, IDataManager target)
	{
		((IDsiFileGroupsClass)target).DefinitionData = (FileGroupsDefinitionData)databaseData;
	}

	#region DPI Adapter

	/// <summary>
	/// Builds the count request from the DPI library with virtualPort false, sends it synchronously
	/// and reads a single byte from the reply.
	/// </summary>
	public static Response<byte> ReadNumberOfFiles(IConnection connection, byte portNumber)
	{
		var message = DpiFileGroups.FileGroupsDefinitionDpiAdapter.MessageReadNumberOfFiles(portNumber, virtualPort: false);
		var response = connection.SendSyncIfValid(message);
		return DsiCommTranslator.InterpretByteRead(response, connection);
	}

	/// <summary>
	/// Queues two requests per (file, group) pair, sub-part count then descriptor, so replies are
	/// consumed in pairs at index and index + 1; the returned Item1 is the 1-based position in
	/// fileGroupNumbers, not the file number passed in.
	/// </summary>
	public static List<Tuple<ushort, DpiFileGroupDescriptor, byte>> ReadFilesInfo(IConnection connection, byte portNumber, List<Tuple<ushort, ushort>> fileGroupNumbers, TaskToken token)
	{
		var messagesList = new List<Tuple<OnlineMessage, string, object>>();
		for (int index = 0; index < fileGroupNumbers.Count; index++)
		{
			messagesList.Add(new Tuple<OnlineMessage, string, object>(DpiFileGroups.FileGroupsDefinitionDpiAdapter.MessageReadNumberOfSubParts(portNumber, virtualPort: false, fileNumber: fileGroupNumbers[index].Item1, groupNumber: fileGroupNumbers[index].Item2), Resources.SettingUpFileGroupFirst, null));
			messagesList.Add(new Tuple<OnlineMessage, string, object>(DpiFileGroups.FileGroupsDefinitionDpiAdapter.MessageReadFileGroupDescriptor(portNumber, virtualPort: false, fileNumber: fileGroupNumbers[index].Item1, groupNumber: fileGroupNumbers[index].Item2), Resources.SettingUpFileGroupFirst, null));
		}

		var messagesResponseList = TranslatorExtensions.SendMultipleMessages(connection, token, messagesList);
		var results = new List<Tuple<ushort, DpiFileGroupDescriptor, byte>>();
		ushort instance = 1;
		for (var index = 0; index < messagesResponseList.Count; index += 2)
		{
			var numberOfElements = DsiCommTranslator.InterpretByteRead(messagesResponseList[index], connection).GetIfValid(token);
			// The descriptor byte is cast straight to DpiFileGroupDescriptor.
			var descriptor = (DpiFileGroupDescriptor)DsiCommTranslator.InterpretByteRead(messagesResponseList[index + 1], connection).GetIfValid(token);
			results.Add(new Tuple<ushort, DpiFileGroupDescriptor, byte>(instance, descriptor, numberOfElements));
			instance++;
		}
		return results;
	}

	/// <summary>
	/// elementsForGroups[f][g] is the element count of group g + 1 in file f + 1; one request is
	/// queued per element numbered from 1, so [[2,1]] queues (file 1, group 1, element 1), (1,1,2)
	/// and (1,2,1).
	/// </summary>
	public List<List<List<ushort>>> ReadElementData(IConnection connection, byte portNumber, List<List<byte>> elementsForGroups, TaskToken token)
	{
		var messagesList = new List<Tuple<OnlineMessage, string, object>>();

		for (int groupIndex = 0; groupIndex < elementsForGroups.Count; groupIndex++)
		{
			for (int elementIndex = 0; elementIndex < elementsForGroups[groupIndex].Count; elementIndex++)
			{
				for (ushort partNumber = 1; partNumber <= elementsForGroups[groupIndex][elementIndex]; partNumber++)
				{
					var tuple = new Tuple<OnlineMessage, string, object>(DpiFileGroups.FileGroupsDefinitionDpiAdapter.MessageReadElementData(portNumber, virtualPort: false, fileNumber: (ushort)(groupIndex + 1), groupNumber: (ushort)(elementIndex + 1), elementNumber: (byte)partNumber), string.Format(CultureInfo.CurrentCulture, Resources.SettingUpFileGroup, groupIndex + 1, elementIndex + 1), null);
					messagesList.Add(tuple);
				}
			}
		}

		var messagesResponseList = TranslatorExtensions.SendMultipleMessages(connection, token, messagesList);
		var outPut = new List<List<List<ushort>>>();
		int index = 0;
		// Replies are walked with the same three nested loops that built the requests, so the
		// running index matches each reply to its element.
		for (int groupIndex = 0; groupIndex < elementsForGroups.Count; groupIndex++)
		{
			var groupValues = new List<List<ushort>>();
			outPut.Add(groupValues);
			for (int isrIndex = 0; isrIndex < elementsForGroups[groupIndex].Count; isrIndex++)
			{
				var elementValues = new List<ushort>();
				groupValues.Add(elementValues);
				for (ushort partNumber = 1; partNumber <= elementsForGroups[groupIndex][isrIndex]; partNumber++)
				{
					int offset = 0;
					// InterpretBaseDpi checks the DPI reply and moves offset past its header; the
					// payload that follows must be exactly 4 bytes, of which only the first 2 are
					// taken as the parameter instance.
					DsiCommTranslator.InterpretBaseDpi(messagesResponseList[index], ref offset, connection).ThrowIfEnding(token);
					DpiParsing.VerifyMinMaxSize(messagesResponseList[index].Data, offset, 4, 4).AppendOriginalMessageToLog(messagesResponseList[index].OriginalMessage).ThrowIfEnding(token);
					elementValues.Add(BitConverter.ToUInt16(messagesResponseList[index].Data, offset));
					index++;
				}
			}
		}
		return outPut;
	}
	#endregion DPI Adapter
}
}
