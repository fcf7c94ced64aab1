/*
 * Reads and writes a password instance's attribute 1 through the DPI write translator base class.
 * InitRead and InitWrite take the port number, virtual-device flag and instance from the password
 * item that owns the value. They build a low-priority Get or a normal-priority Set for class 0x12.
 * Replies go through TryParseData, which accepts a payload only if exactly two bytes remain from
 * the start index.
 */
namespace LORLEVEX.Model.DPI.Password
{
	using System;
	using LORLEVEX.Model.Core;
	using LORLEVEX.Utilities;
	using LORLEVEX.Utilities.Message;

	class PasswordValueDpiAdapter : DpiItemWriteTranslator<ushort>
	{
		public PasswordValueDpiAdapter(IDpiPasswordValue owner, IConnection connection)
			: base(owner, connection)
		{ }

		public static DpiMessage GetReadMessage(byte portNumber, bool virtualPort, ushort instance)
		{
			DpiMessage message = new DpiMessage();

			message.ServiceType = DpiService.DpiGet;
			message.Path = DpiParsing.GetMessagePath(portNumber, virtualPort);
			message.ClassNumber = 0x12; // Password Class
			message.InstanceNumber = instance;
			message.AttributeNumber = 0x01; // attribute 1

			message.Priority = MessagePriority.Low;
			return message;
		}

		public static DpiMessage GetWriteMessage(byte portNumber, bool virtualPort, ushort instance, ushort value)
		{
			DpiMessage message = new DpiMessage();

			message.ServiceType = DpiService.DpiSet;
			message.Path = DpiParsing.GetMessagePath(portNumber, virtualPort);
			message.ClassNumber = 0x12; // Password Class
			message.InstanceNumber = instance;
			message.AttributeNumber = 0x01; // attribute 1
			// BitConverter emits the value in the machine's byte order, and TryParseData reads it
			// back with the same converter.
			message.ServiceData = BitConverter.GetBytes(value);

			message.Priority = MessagePriority.Normal;
			return message;
		}

		/// <summary>
		/// The length is checked against what remains after startIndex. For a 5-byte buffer at
		/// index 3, two bytes remain and are parsed, while index 4 leaves one and index 2 leaves
		/// three.
		/// </summary>
		public static Result TryParseData(byte[] data, ref int startIndex, out ushort value)
		{
			// The out value is zeroed first, so both failure paths return 0.
			value = 0;
			if (data.Length - startIndex < 2)
			{
				// Too few bytes and too many bytes produce different DpiResult codes, and both log
				// the full buffer.
				var result = new DpiResult(0xE1);
				result.AppendLog("Standard Password didn't have 2 bytes: " + data.ToByteString());
				return result;
			}
			else if (data.Length - startIndex > 2)
			{
				var result = new DpiResult(0x09);
				result.AppendLog("Standard Password didn't have 2 bytes: " + data.ToByteString());
				return result;
			}
			value = BitConverter.ToUInt16(data, startIndex);
			return Result.GetSuccessResult();
		}

		#region Basic Interactions

		protected override OnlineMessage InitWrite(ushort value, out object translatorToken)
		{
			IDpiPasswordItem passwordItem = ((IDpiPasswordValue)Owner).Owner;
			// No per-request state is needed, because the addressing comes entirely from the
			// owning item.
			translatorToken = null;
			return GetWriteMessage(passwordItem.Manager.Port.Number, passwordItem.Manager.IsVirtualDevice, passwordItem.Instance, value);
		}

		protected override OnlineMessage InitRead(out object translatorToken)
		{
			IDpiPasswordItem passwordItem = ((IDpiPasswordValue)Owner).Owner;
			translatorToken = null;
			return GetReadMessage(passwordItem.Manager.Port.Number, passwordItem.Manager.IsVirtualDevice, passwordItem.Instance);
		}

		/// <summary>
		/// The translator token is ignored, and parsing goes to the static overload.
		/// </summary>
		protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out ushort value)
			{ return TryParseData(data, ref startIndex, out value); }

		#endregion

	}
}
