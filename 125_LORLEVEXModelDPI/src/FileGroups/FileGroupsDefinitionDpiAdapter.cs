using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.FileGroups
{
	/// <summary>
	/// Handles the reading of the group element mapping definitions from a physical module.
	/// </summary>
	public class FileGroupsDefinitionDpiAdapter : IConnectionDefinitionAdapter, IDefinitionCacheAdapter
	{
		/// <summary>
		/// Gets an estimate of the load for reading and parsing the DDB.
		/// </summary>
		/// <param name="owner">The file container doing the loading.</param>
		/// <param name="definitionData">The data that will be filled</param>
		public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
		{
			if (((IDpiFileGroupsClass)owner).IsSupported == false) 
				return null;
			if (definitionData.Version >= DpiModuleData.VersionDdbV1)
				// This will try binary deserialize from database
				return null;

			return 200;
		}

		/// <summary>
		/// Reads the data for this DDB type.
		/// </summary>
		/// <param name="token">Used to report progress and communicate the user cancelled the 
		/// operation.</param>
		/// <param name="owner">The file container doing the loading.</param>
		/// <param name="definitionData">The data that will be filled</param>
		/// <param name="connection">The connection to read/write messages on. The connection
		/// must be open.</param>
		/// <param name="updatedDataFromConnection">true if definitionData was filled in and a
		/// save of the data is recommended; otherwise, false.</param>
		public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection)
		{
			updatedDataFromConnection = false;
			IDpiFileGroupsClass module = (IDpiFileGroupsClass)owner;
			if (definitionData.Version >= DpiModuleData.VersionDdbV1)
				// Already version 1, nothing to do.
				return;
			if (module.IsSupported == false)
				// Not supported by the device, nothing to do.
				return;
			byte portNumber = module.PortNumber;
			bool isVirtualDevice = module.IsVirtualDevice;
			FileGroupsDefinitionData data = (FileGroupsDefinitionData)definitionData;
			// Report PROGRESS to user
			token.Progress.Report(0, Model.DPI.Properties.Resources.SettingUpFileGroupFirst);

			// Fails through the token if the read is not valid, so nothing below runs without a
			// file count. A count of zero leaves every later batch empty.
			byte numberOfFiles = ReadNumberOfFiles(connection, portNumber, isVirtualDevice).GetIfValid(token);
			uint[] percentComplete = new uint[] { 1, 5, 20 };
			// Splits the progress range into three sub-tokens with weights 1, 5 and 20, one for
			// each batch of reads below. The element reads are expected to take most of the time.
			List<TaskToken> tokens = token.Split(percentComplete);

			List<Tuple<ushort, ushort>> numbers = new List<Tuple<ushort, ushort>>();
			// File numbers start at 1. Group 0 addresses the file itself rather than one of its
			// groups.
			for (ushort i = 1; i <= numberOfFiles; i++)
				numbers.Add(new Tuple<ushort, ushort>(i, 0));

			// Item3 of each result here is the group count of that file, which drives how many
			// group entries are created next.
			List<Tuple<ushort, DpiFileGroupDescriptor, byte>> tupleFiles =
				ReadFilesInfo(connection, portNumber, isVirtualDevice, numbers, tokens[0]);

			numbers.Clear();
			// Groups are added to each file in the same order as the (file, group) pairs are
			// queued. The later loop that matches results by position depends on this.
			foreach (Tuple<ushort, DpiFileGroupDescriptor, byte> tupleFile in tupleFiles)
			{
				FileGroupsDefinitionFileData file = new FileGroupsDefinitionFileData { Descriptor = tupleFile.Item2 };
				data.Files.Add(file);
				for (ushort j = 1; j <= tupleFile.Item3; j++)
				{
					// Item1 of a file result is its position in the request list. It only equals
					// the file number because the list above is 1..numberOfFiles in order.
					numbers.Add(new Tuple<ushort, ushort>(tupleFile.Item1, j));
					file.Groups.Add(new FileGroupsDefinitionGroupData());
				}
			}

			// For group reads, Item3 is the number of parameter elements in that group.
			List<Tuple<ushort, DpiFileGroupDescriptor, byte>> tupleGroups =
				ReadFilesInfo(connection, portNumber, isVirtualDevice, numbers, tokens[1]);

			List<List<byte>> numberOfElements = new List<List<byte>>();
			int tupleCounter = 0;
			// Walks files and groups in the same order the requests were built, so tupleCounter
			// lines up with tupleGroups. Reordering either loop would attach descriptors to the
			// wrong groups.
			foreach (FileGroupsDefinitionFileData dataFile in data.Files)
			{
				List<byte> parameterCounts = new List<byte>();
				numberOfElements.Add(parameterCounts);

				foreach (FileGroupsDefinitionGroupData dataGroup in dataFile.Groups)
				{
					parameterCounts.Add(tupleGroups[tupleCounter].Item3);
					dataGroup.Descriptor = tupleGroups[tupleCounter].Item2;
					tupleCounter++;
				}
			}

			// Result shape is [file][group][element]. It is indexed with the same positions as
			// data.Files and Groups below.
			List<List<List<ushort>>> elements =
				ReadElementData(connection, portNumber, isVirtualDevice, numberOfElements, tokens[2]);

			for (int i = 0; i < data.Files.Count; i++)
			{
				List<List<ushort>> byFile = elements[i];
				FileGroupsDefinitionFileData dataFile = data.Files[i];
				for (int j = 0; j < dataFile.Groups.Count; j++)
				{
					FileGroupsDefinitionGroupData dataGroup = dataFile.Groups[j];
					List<ushort> parameterInstances = byFile[j];
					dataGroup.Elements.AddRange(parameterInstances.Select(a => new FileGroupsDefinitionParameterData { ParameterInstance = a }));
				}
			}

			// Marks the data as read, so later calls return early on the version check.
			data.Version = DpiModuleData.Version1;
			updatedDataFromConnection = true;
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
		/// Reads the number of groups to read from the device.
		/// </summary>
		public static Response<byte> ReadNumberOfFiles(IConnection connection, byte portNumber, bool virtualPort)
		{
			// Create and send a message.
			DpiMessage message = MessageReadNumberOfFiles(portNumber, virtualPort);
			// A failed or invalid send is turned into a response the caller checks with
			// GetIfValid.
			return DpiCommTranslator.InterpretByteRead(connection.SendSyncIfValid(message), connection);
		}

		/// <summary>
		/// Reads the number of groups to read from the device.
		/// </summary>
		public static DpiMessage MessageReadNumberOfFiles(byte portNumber, bool virtualPort)
		{
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = 0x11,
				InstanceNumber = 0,
				AttributeNumber = 2
			};
		}

		/// <summary>
		/// Reads certain information about a DPI files.
		/// </summary>
		/// <param name="connection">The connection to read the messages from.</param>
		/// <param name="portNumber">The port number.</param>
		/// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
		/// <param name="fileGroupNumbers">The file group numbers.</param>
		/// <param name="token">Used to report progress and communicate the user cancelled the 
		/// operation.</param>
		/// <returns>Item1 is the file number.  Item2 is the file# message response. Item3 is the number of groups for each file.</returns>
		public static List<Tuple<ushort, DpiFileGroupDescriptor, byte>> ReadFilesInfo(
			IConnection connection, byte portNumber, bool virtualPort, List<Tuple<ushort, ushort>> fileGroupNumbers, TaskToken token)
		{
			// Each entry is the message, the progress text and a null third item.
			List<Tuple<OnlineMessage, string, object>> messages = new List<Tuple<OnlineMessage, string, object>>();

			for (int i = 0; i < fileGroupNumbers.Count; i++)
			{
				// There are two numbers we want from DPI.  Get the message for that first.
				messages.Add(new Tuple<OnlineMessage, string, object>(
					MessageReadNumberOfSubParts(portNumber, virtualPort, fileGroupNumbers[i].Item1, fileGroupNumbers[i].Item2),
					Model.DPI.Properties.Resources.SettingUpFileGroupFirst, null));
				// The order of these two messages are important
				messages.Add(new Tuple<OnlineMessage, string, object>(
					MessageReadFileGroupDescriptor(portNumber, virtualPort, fileGroupNumbers[i].Item1, fileGroupNumbers[i].Item2),
					Model.DPI.Properties.Resources.SettingUpFileGroupFirst, null));
			}

			// Responses come back in request order. The pairing below relies on this.
			List<OnlineResponseMessage> responses = connection.SendMultipleMessages(token, messages);

			List<Tuple<ushort, DpiFileGroupDescriptor, byte>> tuples = new List<Tuple<ushort, DpiFileGroupDescriptor, byte>>();
			// j counts results in request order and is not read back from the device. For group
			// requests it is the position in the list, not the group number.
			ushort j = 1;
			// Because of how we sent, responses[i+0] is a ParameterNumberOfElement and responses[i+1] is a Descriptor
			for (int i = 0; i < responses.Count; i += 2)
			{
				byte numberOfElements = DpiCommTranslator.InterpretByteRead(responses[i + 0], connection).GetIfValid(token);
				// The descriptor arrives as a single byte and is cast directly to the enum.
				DpiFileGroupDescriptor descriptor = (DpiFileGroupDescriptor)DpiCommTranslator.InterpretByteRead(responses[i + 1], connection).GetIfValid(token);
				tuples.Add(new Tuple<ushort, DpiFileGroupDescriptor, byte>(j, descriptor, numberOfElements));
				j++;
			}
			return tuples;
		}

		/// <summary>
		/// Reads the number of groups to read from the device.
		/// </summary>
		public static DpiMessage MessageReadNumberOfSubParts(byte portNumber, bool virtualPort, ushort fileNumber, ushort groupNumber)
		{
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = 0x11,
				InstanceNumber = (ushort)((fileNumber * 256) + groupNumber),
				AttributeNumber = 3
			};
		}

		/// <summary>
		/// Reads the number of groups to read from the device.
		/// </summary>
		public static DpiMessage MessageReadFileGroupDescriptor(byte portNumber, bool virtualPort, ushort fileNumber, ushort groupNumber)
		{
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = 0x11,
				InstanceNumber = (ushort)((fileNumber * 256) + groupNumber),
				AttributeNumber = 4
			};
		}

		/// <summary>
		/// Reads the element data.
		/// </summary>
		/// <param name="connection">The connection.</param>
		/// <param name="portNumber">The port number.</param>
		/// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
		/// <param name="elementsForGroups">The number elements for groups.</param>
		/// <param name="token">Used to report progress and communicate the user cancelled the 
		/// operation.</param>
		public List<List<List<ushort>>> ReadElementData(IConnection connection, byte portNumber, bool virtualPort, List<List<byte>> elementsForGroups, TaskToken token)
		{
			List<Tuple<OnlineMessage, string, object>> messages = new List<Tuple<OnlineMessage, string, object>>();

			for (int i = 0; i < elementsForGroups.Count; i++)
			{
				for (int j = 0; j < elementsForGroups[i].Count; j++)
				{
					// Element numbers start at 1. The count comes from the group read, so a group
					// with zero elements queues no messages.
					for (ushort elementNumber = 1; elementNumber <= elementsForGroups[i][j]; elementNumber++)
					{
						Tuple<OnlineMessage, string, object> newItem = new Tuple<OnlineMessage, string, object>(
										MessageReadElementData(
											portNumber, virtualPort, (ushort)(i + 1), (ushort)(j + 1), (byte)elementNumber),
											string.Format(CultureInfo.CurrentCulture, Model.DPI.Properties.Resources.SettingUpFileGroup, i + 1, j + 1),
											null);
						messages.Add(newItem);
					}
				}
			}
			List<OnlineResponseMessage> responses = connection.SendMultipleMessages(token, messages);

			List<List<List<ushort>>> answers = new List<List<List<ushort>>>();
			int responseCounter = 0;
			// Repeats the nesting of the request loops so responseCounter walks the responses in
			// the order they were sent.
			for (int i = 0; i < elementsForGroups.Count; i++)
			{
				List<List<ushort>> byFile = new List<List<ushort>>();
				answers.Add(byFile);
				for (int j = 0; j < elementsForGroups[i].Count; j++)
				{
					List<ushort> byGroup = new List<ushort>();
					byFile.Add(byGroup);
					for (ushort elementNumber = 1; elementNumber <= elementsForGroups[i][j]; elementNumber++)
					{
						int behindCipCountPosition = 0;
						DpiCommTranslator.InterpretBaseDpi(responses[responseCounter], ref behindCipCountPosition, connection).ThrowIfEnding(token);
						// The value must be exactly 4 bytes after the header. Only the low two
						// bytes are read, as a little-endian ushort via BitConverter on this
						// platform.
						DpiParsing.VerifyMinMaxSize(responses[responseCounter].Data, behindCipCountPosition, 4, 4)
							.AppendOriginalMessageToLog(responses[responseCounter].OriginalMessage)
							.ThrowIfEnding(token);
						byGroup.Add(BitConverter.ToUInt16(responses[responseCounter].Data, behindCipCountPosition));
						responseCounter++;
					}
				}
			}
			return answers;
		}

		/// <summary>
		/// Reads the number of groups to read from the device.
		/// </summary>
		/// <param name="elementNumber">The parameter number.  First parameter number is 1.</param>
		/// <returns>
		/// DpiMessage
		/// </returns>
		public static DpiMessage MessageReadElementData(byte portNumber, bool virtualPort, ushort fileNumber, ushort groupNumber, byte elementNumber)
		{
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = 0x11,
				InstanceNumber = (ushort)((fileNumber * 256) + groupNumber),
				AttributeNumber = (byte)((byte)5 + elementNumber)
			};
		}
	}
}
