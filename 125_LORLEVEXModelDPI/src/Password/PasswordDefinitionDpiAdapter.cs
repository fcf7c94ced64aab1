/*
 * Builds the password module's definition data from the device the first time it is loaded.
 * UpgradeDefinitionData sends synchronous Get requests for the class-level access type, then the
 * instance count, then each instance's privileges, and stores them in the record. It then stamps
 * the record with Version1. GetLoadRatio and UpgradeDefinitionData use the same version check, so
 * a record already at Version1 is neither weighted nor read again. The static Message* builders
 * share one layout: the password class 0x12, a path from the port number and virtual flag, and low
 * priority.
 */
namespace LORLEVEX.Model.DPI.Password
{
	using System;
	using LORLEVEX.Model.Core;
	using LORLEVEX.Utilities;
	using LORLEVEX.Utilities.Message;
	using LORLEVEX.Utilities.CIP;

	class PasswordDefinitionDpiAdapter : IConnectionDefinitionAdapter
	{
		/// <summary>
		/// Returns null when the module is unsupported or the data is already at Version1, because
		/// no connection reads will happen. Otherwise it returns a fixed 8.
		/// </summary>
		public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
		{
			if (!((IDpiPasswordClass)owner).IsSupported)
				return null;
			else if(definitionData.Version >= DpiModuleData.Version1)
				return null; // data already previously saved
			else // reading from connection
				return 8U;
		}

		/// <summary>
		/// Fills the existing record in place rather than building a new one, so the caller's
		/// RecordInfo gets the device values.
		/// </summary>
		public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection)
		{
			// Set to false up front so that every early return reports that nothing came from the
			// connection.
			updatedDataFromConnection = false;
			var passwordModule = (IDpiPasswordClass)owner;
			// The version test comes before the support test, so saved data is kept even if
			// support changed later.
			if (definitionData.Version >= DpiModuleData.Version1)
				return; // data already previously saved, don't need to regenerate
			else if (!passwordModule.IsSupported)
				return;

			var portNumber = passwordModule.PortNumber;
			var virtualPort = passwordModule.IsVirtualDevice;
			var newDefinitionData = (PasswordDefinitionData)definitionData;

			// get global data
			newDefinitionData.AccessType = ReadAccessType(connection, portNumber, virtualPort).GetIfValid(token);

			// get instance data
			var instanceCount = ReadInstanceCount(connection, portNumber, virtualPort).GetIfValid(token);
			// Instance numbers start at 1 because instance 0 addresses the class itself. A count
			// of 3 reads instances 1, 2 and 3, and a count of 0 adds no items.
			for (ushort instance = 1; instance <= instanceCount; ++instance)
			{
				var newItem = new PasswordDefinitionItemData();
				newItem.Privileges = ReadPrivileges(connection, portNumber, virtualPort, instance).GetIfValid(token);
				newDefinitionData.Items.Add(newItem);
			}
			// The version is stamped only after all reads have run, so the next call takes the
			// early return at the version check.
			newDefinitionData.Version = DpiModuleData.Version1;
			updatedDataFromConnection = true;
		}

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

		public static Response<ushort> ReadInstanceCount(IConnection connection, byte portNumber, bool virtualPort)
		{
			var message = MessageReadInstanceCount(portNumber, virtualPort);
			// The response from the synchronous send is read as a 16-bit unsigned value.
			return DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(message), connection);
		}

		public static DpiMessage MessageReadInstanceCount(byte portNumber, bool virtualPort)
		{
			DpiMessage message = new DpiMessage();

			message.ServiceType = DpiService.DpiGet;
			message.Path = DpiParsing.GetMessagePath(portNumber, virtualPort);
			// Attribute 2 of instance 0 is the class-level value that the upgrade loop uses as its
			// upper bound.
			message.ClassNumber = 0x12; // Password Class
			message.InstanceNumber = 0; // the class itself
			message.AttributeNumber = 0x02; // attribute 2

			message.Priority = MessagePriority.Low;
			return message;
		}

		public static Response<byte> ReadAccessType(IConnection connection, byte portNumber, bool virtualPort)
		{
			var message = MessageReadAccessType(portNumber, virtualPort);
			return DpiCommTranslator.InterpretByteRead(connection.SendSyncIfValid(message), connection);
		}

		public static DpiMessage MessageReadAccessType(byte portNumber, bool virtualPort)
		{
			DpiMessage message = new DpiMessage();

			message.ServiceType = DpiService.DpiGet;
			message.Path = DpiParsing.GetMessagePath(portNumber, virtualPort);
			message.ClassNumber = 0x12; // Password Class
			message.InstanceNumber = 0; // the class itself
			message.AttributeNumber = 0x03; // attribute 3

			message.Priority = MessagePriority.Low;
			return message;
		}

		/// <summary>
		/// The 16-bit read result is cast straight to DpiPasswordPrivileges, and the status of the
		/// original response is kept by passing it into the new Response.
		/// </summary>
		public Response<DpiPasswordPrivileges> ReadPrivileges(IConnection connection, byte portNumber, bool virtualPort, ushort instance)
		{
			var message = MessageReadPrivileges(portNumber, virtualPort, instance);
			var result = DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(message), connection);
			return new Response<DpiPasswordPrivileges>(result, (DpiPasswordPrivileges)result.Data);
		}

		public static DpiMessage MessageReadPrivileges(byte portNumber, bool virtualPort, ushort instance)
		{
			DpiMessage message = new DpiMessage();

			message.ServiceType = DpiService.DpiGet;
			message.Path = DpiParsing.GetMessagePath(portNumber, virtualPort);
			message.ClassNumber = 0x12; // Password Class
			message.InstanceNumber = instance;
			message.AttributeNumber = 0x03; // attribute 3

			message.Priority = MessagePriority.Low;
			return message;
		}
	}
}
