/*
 * Wraps a DPI request in a PCCC message, unwraps it again, and turns DPI error headers in replies
 * into results. The packed form is 149, a length byte, the path segments, the service byte, then
 * 16-bit class, instance and attribute and any service data. TryConvertPcccToDpi checks and reads
 * that same layout.
 */
using System;
using System.Collections.Generic;

namespace LORLEVEX.Utilities.Message
{
	public static class PcccDpiMessageConverter
	{
		public static PcccMessage ConvertDpiToPccc(this DpiMessage message)
		{
			List<byte> list = new List<byte>();
			list.Add(149);
			list.Add(0);
			list.AddRange(message.Path);
			list.Add((byte)message.ServiceType);
			list.AddRange(BitConverter.GetBytes((short)message.ClassNumber));
			list.AddRange(BitConverter.GetBytes(message.InstanceNumber));
			list.AddRange(BitConverter.GetBytes((short)message.AttributeNumber));
			if (message.ServiceData != null)
			{
				list.AddRange(message.ServiceData);
			}
			// Set last, to the count of bytes after the first two.
			list[1] = (byte)(list.Count - 2);
			return new PcccMessage
			{
				CMD = 15,
				Data = list.ToArray(),
				Priority = message.Priority,
				Timeout = message.Timeout,
				ExpectedCommError = message.ExpectedCommError
			};
		}

		/// <summary>
		/// Fails when data is missing or under 10 bytes, the first byte is not 149, or the length
		/// byte disagrees. dpiMessage is already non-null when a later check fails, so callers must
		/// go by the return value.
		/// </summary>
		public static bool TryConvertPcccToDpi(PcccMessage pcccMessage, out DpiMessage dpiMessage)
		{
			dpiMessage = null;
			if (pcccMessage.Data.IsNull() || pcccMessage.Data.Length < 10)
			{
				return false;
			}
			if (pcccMessage.Data[0] != 149)
			{
				return false;
			}
			if ((int)pcccMessage.Data[1] != pcccMessage.Data.Length - 2)
			{
				return false;
			}
			dpiMessage = new DpiMessage();
			int index = 2;
			List<byte> list;
			if (!PcccDpiMessageConverter.TryParsePath(pcccMessage.Data, ref index, out list))
			{
				return false;
			}
			dpiMessage.Path = list.ToArray();
			// Needs service byte plus three 16-bit fields (7 bytes) after the path.
			if (pcccMessage.Data.Length < index + 7)
			{
				return false;
			}
			dpiMessage.ServiceType = (DpiService)pcccMessage.Data[index];
			index++;
			dpiMessage.ClassNumber = (byte)BitConverter.ToUInt16(pcccMessage.Data, index);
			dpiMessage.InstanceNumber = BitConverter.ToUInt16(pcccMessage.Data, index + 2);
			dpiMessage.AttributeNumber = (byte)BitConverter.ToUInt16(pcccMessage.Data, index + 4);
			index += 6;
			// With no bytes after the fields, ServiceData is left unset.
			if (pcccMessage.Data.Length > index)
			{
				dpiMessage.ServiceData = pcccMessage.Data.SubArray(index, pcccMessage.Data.Length - index);
			}
			dpiMessage.Priority = pcccMessage.Priority;
			dpiMessage.Timeout = pcccMessage.Timeout;
			dpiMessage.ExpectedCommError = pcccMessage.ExpectedCommError;
			return true;
		}

		/// <summary>
		/// Reads segments until one marked last; running out of data or a zero-length segment gives
		/// false.
		/// </summary>
		private static bool TryParsePath(byte[] data, ref int index, out List<byte> path)
		{
			path = new List<byte>();
			bool flag;
			while (PcccDpiMessageConverter.ParsePathPart(data, ref index, path, out flag))
			{
				if (flag)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The low five bits of the header byte give how many bytes follow it, and the 128 bit
		/// marks the last segment. Example: 1, 0, 161, 5 parses as segment 1, 0 then 161, 5, since
		/// 161 has length 1 and the 128 bit.
		/// </summary>
		private static bool ParsePathPart(byte[] data, ref int index, List<byte> path, out bool lastSegment)
		{
			lastSegment = false;
			bool result;
			if (data.Length <= index)
			{
				result = false;
			}
			else
			{
				int segmentLength = (int)data[index] & 31;
				if (segmentLength == 0)
				{
					result = false;
				}
				else
				{
					// The mask limits segmentLength to 0..31, so this branch is never taken.
					if (segmentLength >= 32)
					{
						result = false;
					}
					else
					{
						if (data.Length < index + 1 + segmentLength)
						{
							result = false;
						}
						else
						{
							lastSegment = (((int)data[index] & 128) != 0);
							path.AddRange(data.SubArray(index, 1 + segmentLength));
							index += 1 + segmentLength;
							result = true;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Changes only a successful response whose second data byte is nonzero: the code is the
		/// fourth byte, or 225 for shorter data, and a PCCC original is converted back to DPI for
		/// the result.
		/// </summary>
		public static void InterpretDpiHeader(this OnlineResponseMessage response)
		{
			if (!response.Result.IsSuccess())
			{
				return;
			}
			if (response.Data[1] != 0)
			{
				DpiMessage originalMessage = response.OriginalMessage as DpiMessage;
				if (response.OriginalMessage is PcccMessage)
				{
					PcccDpiMessageConverter.TryConvertPcccToDpi(response.OriginalMessage as PcccMessage, out originalMessage);
				}
				if (response.Data.Length < 4)
				{
					response.Result = new DpiResult(225, originalMessage);
				}
				else
				{
					response.Result = new DpiResult(response.Data[3], originalMessage);
				}
			}
		}
	}
}
