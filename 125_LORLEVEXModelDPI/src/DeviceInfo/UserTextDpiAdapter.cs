/*
 * Reads and writes a DPI device's user text, using either a Unicode attribute or a fixed 16-byte
 * West European form according to the owner's IsUnicode setting. Static helpers build the get
 * message and convert bytes in both directions, and the overrides use them. InitRead and InitWrite
 * pass the chosen format as the translator token, so TryParseData decodes the reply in the same
 * form.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
	public class UserTextDpiAdapter : DpiItemWriteTranslator<string>
	{
		public UserTextDpiAdapter(IDpiUserTextValue owner, IConnection connection)
			: base(owner, connection)
		{
		}

		public static DpiMessage GetReadMessage(IDpiUserTextValue src, out bool isUnicode)
		{
			byte portNumber = src.Manager.Port.Number;
			bool isVirtual = src.Manager.IsVirtualDevice;
			isUnicode = src.IsUnicode;
			return GetReadMessage(portNumber, isVirtual, isUnicode);
		}

		public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual, bool isUnicode)
		{
			return new DpiMessage
			{
				ServiceType = DpiService.DpiGet,
				Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
				ClassNumber = 1,
				InstanceNumber = 0,
				AttributeNumber = (byte)(isUnicode ? 31 : 5),
				Priority = MessagePriority.Normal
			};
		}

		public static Result TryParseData(byte[] data, bool isUnicode, ref int startIndex, out string value)
		{
			value = null;
			Result result;
			if (isUnicode)
			{
				result = DpiParsing.TryGetStringN(data, ref startIndex, out value);
			}
			else
			{
				// The single-byte form is a fixed 16-byte field; fewer bytes fail the size check
				// and leave startIndex where it was.
				result = DpiParsing.VerifyMinSize(data, startIndex, 16);
				if (result.IsSuccess())
				{
					value = OtherEncoding.WestEurope.GetString(data, startIndex, 16);
					startIndex += 16;
				}
			}
			if (result.IsSuccess())
			{
				// Trailing nulls and whitespace, including the padding added by GetBytes, are
				// removed from the parsed text.
				value = value.TrimEndNullWhite();
			}
			return result;
		}

		public static byte[] GetBytes(string value, bool isUnicode)
		{
			// Shorter text is padded with spaces to 16 characters; longer text is not cut here.
			value = value.PadRight(16, ' ');
			if (isUnicode)
			{
				return DpiParsing.GetBytesForStringN(value);
			}
			return OtherEncoding.WestEurope.GetBytes(value);
		}

		public static byte[] GetBytes(string value, bool isUnicode, byte[] requiredUnicodeFormat)
		{
			value = value.PadRight(16, ' ');
			if (isUnicode)
			{
				if (requiredUnicodeFormat.IsNotNull())
				{
					// With a required Unicode format, a failed conversion throws instead of
					// returning a result.
					DpiParsing.GetBytesForStringN(value, requiredUnicodeFormat, out byte[] bytes).ThrowIfNotSuccess();
					return bytes;
				}
				return DpiParsing.GetBytesForStringN(value);
			}
			return OtherEncoding.WestEurope.GetBytes(value);
		}

		protected override OnlineMessage InitRead(out object translatorToken)
		{
			DpiMessage readMessage = GetReadMessage((IDpiUserTextValue)(object)base.Owner, out bool isUnicode);
			translatorToken = isUnicode;
			return readMessage;
		}

		protected override OnlineMessage InitWrite(string value, out object translatorToken)
		{
			// The write reuses the read message's path and attribute, switching to a set request
			// at high priority with the encoded text as its payload.
			DpiMessage readMessage = GetReadMessage((IDpiUserTextValue)(object)base.Owner, out bool isUnicode);
			readMessage.ServiceType = DpiService.DpiSet;
			readMessage.Priority = MessagePriority.High;
			readMessage.ServiceData = GetBytes(value, isUnicode);
			translatorToken = isUnicode;
			return readMessage;
		}

		protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out string value)
		{
			bool isUnicode = (bool)translatorToken;
			return TryParseData(data, isUnicode, ref startIndex, out value);
		}
	}
}
