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
	/// Handles the reading of the group/file text from a physical module.
	/// </summary>
	public class FileGroupsLanguageDpiAdapter : IConnectionDefinitionAdapter, IDefinitionCacheAdapter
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

			// Lower than the definition adapter's 200, since there is only one text read per file
			// or group.
			return 20;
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
			FileGroupsLanguageData data = (FileGroupsLanguageData)definitionData;
			if (definitionData.Version >= DpiModuleData.VersionDdbV1)
				// Already version 1, nothing to do.
				return;
			if (module.IsSupported == false)
				// Not supported by the device, nothing to do.
				return;

			List<Tuple<ushort, ushort>> fileGroupNumbers = new List<Tuple<ushort, ushort>>();
			// Built from the already loaded definition data, so this must run after the definition
			// adapter has filled it. Group 0 stands for the file's own name.
			for (int i = 0; i < module.DefinitionData.Files.Count; i++)
			{
				FileGroupsDefinitionFileData file = module.DefinitionData.Files[i];
				fileGroupNumbers.Add(new Tuple<ushort, ushort>((ushort)(i + 1), 0));
				for (int j = 0; j < file.Groups.Count; j++)
				{
					FileGroupsDefinitionGroupData group = file.Groups[j];
					fileGroupNumbers.Add(new Tuple<ushort, ushort>((ushort)(i + 1), (ushort)(j + 1)));
				}
			}

			List<string> names = 
				ReadFileGroupText(connection, module.PortNumber, module.IsVirtualDevice, 
				module.DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(
					DpiProductExtendedSupportOptions.InternationalStrings),
				fileGroupNumbers, token);

			int counter = 0;
			for (int i = 0; i < module.DefinitionData.Files.Count; i++)
			{
				FileGroupsDefinitionFileData file = module.DefinitionData.Files[i];
				FileGroupsLanguageFileData fileLang;
				// Reuses existing file and group entries and only appends missing ones. Extra
				// stale entries beyond the device's counts are left in place.
				if (data.Files.Count <= i)
				{
					fileLang = new FileGroupsLanguageFileData();
					data.Files.Add(fileLang);
				}
				else
				{
					fileLang = data.Files[i];
				}
				// Names come back in request order: a file's name, then each of its groups.
				// counter follows that same order.
				fileLang.Name = names[counter];
				counter++;
				for (int j = 0; j < file.Groups.Count; j++)
				{
					FileGroupsLanguageGroupData groupLang;
					if (fileLang.Groups.Count <= j)
					{
						groupLang = new FileGroupsLanguageGroupData();
						fileLang.Groups.Add(groupLang);
					}
					else
					{
						groupLang = fileLang.Groups[j];
					}
					groupLang.Name = names[counter];
					counter++;
				}
			}

			data.Version = DpiModuleData.Version1;
			updatedDataFromConnection = true;
		}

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
		/// Reads the text.
		/// </summary>
		/// <param name="connection">The connection.</param>
		/// <param name="portNumber">The port number.</param>
		/// <param name="isVirtual">if set to <c>true</c> [is virtual].</param>
		/// <param name="isUnicode">if set to <c>true</c> [is unicode].</param>
		/// <param name="fileGroupNumbers">The file group numbers.</param>
		/// <param name="token">Used to report progress and communicate the user cancelled the 
		/// operation.</param>
		public static List<string> ReadFileGroupText(IConnection connection, byte portNumber, bool isVirtual, bool isUnicode, List<Tuple<ushort, ushort>> fileGroupNumbers, TaskToken token)
		{
			List<Tuple<OnlineMessage, string, object>> messages = new List<Tuple<OnlineMessage, string, object>>();

			for (int i = 0; i < fileGroupNumbers.Count; i++)
			{
				Tuple<ushort, ushort> pair = fileGroupNumbers[i];
				Tuple<OnlineMessage, string, object> newItem = new Tuple<OnlineMessage, string, object>(
					MessageReadFileGroupText(portNumber, isVirtual, pair.Item1, pair.Item2, isUnicode),
					string.Format(CultureInfo.CurrentCulture, Model.DPI.Properties.Resources.SettingUpFileGroup, pair.Item1, pair.Item2),
					null);
				messages.Add(newItem);
			}

			List<OnlineResponseMessage> responses = connection.SendMultipleMessages(token, messages);

			List<string> temps = new List<string>();
			foreach (OnlineResponseMessage answer in responses)
			{
				string temp;
				if (isUnicode)
					temp = DpiCommTranslator.InterpretStringNRead(answer, connection).GetIfValid(token);
				else
					temp = DpiCommTranslator.InterpretStringRead(answer, connection, 16).GetIfValid(token);
				temps.Add(temp.TrimEndNullWhite());
			}
			return temps;
		}

		/// <summary>
		/// Reads the number of groups to read from the device.
		/// </summary>
		public static DpiMessage MessageReadFileGroupText(byte portNumber, bool virtualPort, ushort fileNumber, ushort groupNumber, bool isUnicode)
		{
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
				ClassNumber = isUnicode ? (byte)0x2A : (byte)0x11 ,
				InstanceNumber = (ushort)((fileNumber * 256) + groupNumber),
				AttributeNumber = 1
			};
		}
	}
}
