using System;
using System.Collections.Generic;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.PortVerification
{
	public class PortVerificationDefinitionDpiAdapter : IConnectionDefinitionAdapter
	{
		#region IConnectionDefintionAdapter Members

		/// <summary>Gets the load ratio for a port verif class</summary>
		/// <param name="owner">Owner Port Verifier</param>
		/// <param name="definitionData">Defintion Data</param>
		/// <returns>Null if not supported/do nothing otherwise 1.</returns>
		public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
		{
			// Definitions already at Version1 hold the slot count, so they need no load from the
			// drive.
			if (definitionData.Version >= DpiModuleData.Version1)
				return null;
			if (!((IDpiModuleData)owner).IsSupported)
				return null;
			// A load ratio of 1 means one upgrade step runs for each supported module that is
			// below Version1.
			return 1;
		}

		public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData,
											IConnection connection, out bool updatedDataFromConnection)
		{
			updatedDataFromConnection = false;
			var info = new InitInfo()
						{
							Token = token,
							Owner = (IDpiPortVerificationClass)owner,
							Data = (PortVerificationDefinitionData)definitionData,
							Connection = connection,
						};
			info.Port = info.Owner.PortNumber;
			info.IsVirtual = info.Owner.IsVirtualDevice;
			//if this version is newer the load is done, upgrades from anything else go though this process...

			if (info.Data.Version >= DpiModuleData.Version1) return;
			// The upgrade stages run in list order, and progress is reported as index over count
			// before each stage starts.
			var translatorsHelper = new List<System.Action<InitInfo>>();
			translatorsHelper.Add(InitMaxInstance);
			
			var total = translatorsHelper.Count;
			for (var i = 0; i < translatorsHelper.Count; i++)
			{
				token.Progress.Report((double)i / total, String.Format(CultureInfo.CurrentCulture, Resources.SettingUpConfig, info.Port));
				translatorsHelper[i](info);
			}

			updatedDataFromConnection = info.UpdatedDataFromConnection;
			// The version is raised only after every stage has finished; a stage that throws
			// leaves it unchanged, so the upgrade runs again next time.
			definitionData.Version = DpiModuleData.Version1;
		}

		public RecordInfo CreateEmptyData()
		{
			return new PortVerificationDefinitionData();
		}

		public void SetData(RecordInfo databaseData, IDataManager target)
		{
			((IDpiPortVerificationClass)target).DefinitionData = (PortVerificationDefinitionData)databaseData;
		}

		#endregion
		#region InitStages

		internal class InitInfo
		{
			public TaskToken Token { get; set; }
			public IDpiPortVerificationClass Owner { get; set; }
			public PortVerificationDefinitionData Data { get; set; }
			public IConnection Connection { get; set; }

			public byte Port { get; set; }
			public bool IsVirtual { get; set; }

			public bool UpdatedDataFromConnection { get; set; }
		}
		
		/// <summary>MaxInstanceNumber</summary>
		private void InitMaxInstance(InitInfo info)
		{
			if (info.Data.Version < DpiModuleData.Version1)
			{
				var maxInstResponse = ReadMaxInstNumber(info.Connection, info.Port, info.IsVirtual);
				// A failed read ends the task here, so MaxInstanceNumber keeps its previous value
				// rather than taking the response data.
				info.Token.ThrowIfEnding(maxInstResponse.Result);
				info.Data.MaxInstanceNumber = maxInstResponse.Data;
				info.UpdatedDataFromConnection = true;
			}
		}

		#endregion
		#region DpiMessages

		/// <summary>Gets a response of the maximum amount of port instances from the connection</summary>
		/// <param name="connection">Connection to read from</param>
		/// <param name="portNumber">Explicit serial port</param>
		/// <param name="virtualPort">If the port is virtual</param>
		/// <returns>The instance number</returns>
		public static Response<ushort> ReadMaxInstNumber(IConnection connection, byte portNumber, bool virtualPort)
		{
			var message = MessageReadMaxInstNumber(portNumber, virtualPort);
			// Reads the slot count as a 16-bit value; SendSyncIfValid sends the message on the
			// given connection.
			return DpiCommTranslator.InterpretUInt16Read(TranslatorExtensions.SendSyncIfValid(connection, message), connection);
		}

		/// <summary>Gets the message used by read max inst number</summary>
		/// <param name="portNumber">Explicit serial port</param>
		private static DpiMessage MessageReadMaxInstNumber(byte portNumber, bool virtualPort)
		{
			return new DpiMessage
				   {
					   ServiceType = DpiService.DpiGet,
					   Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
					   ClassNumber = 48,
					   InstanceNumber = 0,
					   AttributeNumber = 2,
			   };
		}

		#endregion
	}
}
