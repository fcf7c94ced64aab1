/*
 * Translates requests between CIP and DPI message forms for a device reached through one port. DPI
 * class numbers map to CIP classes through fixed tables, with separate entries for virtual
 * classes. A DPI class with no entry is wrapped whole inside the service data of a request to the
 * router class (DPI class 23, instance 1, attribute 1). The CIP-to-DPI side reverses both forms,
 * and only Get and Set services convert in either direction, while the batch methods loop over the
 * single-message converters.
 */
using System;
using System.Collections.Generic;

namespace LORLEVEX.Utilities.Message
{
	public static class CipDpiMessageConverter
	{
		/// <summary>
		/// Returns the CIP class for a DPI class, or 0 when there is no direct entry; DPI class 3
		/// gives 147 when real and 159 when virtual. ConvertDpiToCip_ConnectedToPort treats 0 as
		/// the signal to route the message instead.
		/// </summary>
		public static byte DpiToCipClass(byte classNumber, bool isVirtual)
		{
			if (isVirtual)
			{
				switch (classNumber)
				{
				case 3:
					return 159;
				case 30:
					return 160;
				default:
					return 0;
				}
			}
			switch (classNumber)
			{
			case 1:
				return 146;
			case 3:
				return 147;
			case 17:
				return 148;
			case 5:
				return 149;
			case 6:
				return 150;
			case 19:
				return 151;
			case 20:
				return 152;
			case 33:
				return 153;
			case 24:
				return 155;
			case 25:
				return 156;
			case 23:
				return 157;
			case 30:
				return 158;
			default:
				return 0;
			}
		}

		/// <summary>
		/// Maps a second class numbering onto the same CIP range 146 to 160; unlisted values give
		/// 0.
		/// </summary>
		private static byte ScanportToCipClass(byte classNumber)
		{
			switch (classNumber)
			{
			case 1:
				return 146;
			case 3:
				return 147;
			case 4:
				return 148;
			case 5:
				return 149;
			case 6:
				return 150;
			case 7:
				return 151;
			case 8:
				return 152;
			case 9:
				return 153;
			case 10:
				return 154;
			case 11:
				return 155;
			case 12:
				return 156;
			case 13:
				return 157;
			case 14:
				return 158;
			case 15:
				return 159;
			case 16:
				return 160;
			default:
				return 0;
			}
		}

		/// <summary>
		/// Inverse of ScanportToCipClass for 146 to 160; other values give 0.
		/// </summary>
		private static byte CipToScanportClass(byte classNumber)
		{
			switch (classNumber)
			{
			case 146:
				return 1;
			case 147:
				return 3;
			case 148:
				return 4;
			case 149:
				return 5;
			case 150:
				return 6;
			case 151:
				return 7;
			case 152:
				return 8;
			case 153:
				return 9;
			case 154:
				return 10;
			case 155:
				return 11;
			case 156:
				return 12;
			case 157:
				return 13;
			case 158:
				return 14;
			case 159:
				return 15;
			case 160:
				return 16;
			default:
				return 0;
			}
		}

		/// <summary>
		/// Inverse of DpiToCipClass: isVirtual is set only for 159 and 160, which map back to DPI
		/// classes 3 and 30, and unknown classes give 0. Example: 157 gives 23, the router class.
		/// </summary>
		public static byte CipToDpiClass(byte classNumber, out bool isVirtual)
		{
			isVirtual = false;
			switch (classNumber)
			{
			case 146:
				return 1;
			case 147:
				return 3;
			case 159:
				isVirtual = true;
				return 3;
			case 148:
				return 17;
			case 149:
				return 5;
			case 150:
				return 6;
			case 151:
				return 19;
			case 152:
				return 20;
			case 153:
				return 33;
			case 155:
				return 24;
			case 156:
				return 25;
			case 157:
				return 23;
			case 158:
				return 30;
			case 160:
				isVirtual = true;
				return 30;
			default:
				return 0;
			}
		}

		/// <summary>
		/// Messages that fail conversion are collected in unableToParse without stopping the batch;
		/// exceptions from the single-message converter still propagate.
		/// </summary>
		public static List<DpiMessage> ConvertCipToDpi_ConnectedToPort(IEnumerable<CipMessage> messages, byte portNumber, out List<CipMessage> unableToParse)
		{
			List<DpiMessage> list = new List<DpiMessage>();
			unableToParse = new List<CipMessage>();
			foreach (CipMessage current in messages)
			{
				DpiMessage item;
				if (CipDpiMessageConverter.ConvertCipToDpi_ConnectedToPort(current, portNumber, out item))
				{
					list.Add(item);
				}
				else
				{
					unableToParse.Add(current);
				}
			}
			return list;
		}

		/// <summary>
		/// Returns false when the IOI lacks class, instance or attribute, or when these exceed the
		/// DPI widths (class and attribute 255, instance 65535). A service other than 14 or 16
		/// throws from GetDpiService instead of returning false.
		/// </summary>
		public static bool ConvertCipToDpi_ConnectedToPort(CipMessage message, byte portNumber, out DpiMessage dpiMessage)
		{
			uint? instanceNumber;
			uint? attributeNumber;
			uint cipClassNumber;
			int startIndex = 0;
			dpiMessage = null;
			if (!message.TryParseIoiToCia(true, ref startIndex, out cipClassNumber, out instanceNumber, out attributeNumber))
			{
				return false;
			}
			if (!instanceNumber.HasValue || !attributeNumber.HasValue)
			{
				return false;
			}
			if (cipClassNumber > 255u)
			{
				return false;
			}
			uint? candidate = instanceNumber;
			if (candidate.GetValueOrDefault() > 65535u && candidate.HasValue)
			{
				return false;
			}
			candidate = attributeNumber;
			if (candidate.GetValueOrDefault() > 255u && candidate.HasValue)
			{
				return false;
			}
			bool isVirtual;
			byte classNumber = CipDpiMessageConverter.CipToDpiClass((byte)cipClassNumber, out isVirtual);
			DpiService serviceType = CipDpiMessageConverter.GetDpiService(message.ServiceNumber);
			// This class, instance and attribute form the routed request built by
			// DpiToCipClassViaRouter, so the embedded DPI request is unpacked rather than mapped
			// field by field.
			if (classNumber == 23)
			{
				candidate = instanceNumber;
				uint expected = 1u;
				if (candidate.GetValueOrDefault() == expected && candidate.HasValue)
				{
					candidate = attributeNumber;
					expected = 1u;
					if (candidate.GetValueOrDefault() == expected && candidate.HasValue)
					{
						dpiMessage = CipDpiMessageConverter.CipToDpiViaRouter(message, portNumber);
						return true;
					}
				}
			}
			// Directly mapped requests get a path built from the port and virtual flag; service
			// data passes through unchanged.
			dpiMessage = new DpiMessage
			{
				Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
				ClassNumber = classNumber,
				InstanceNumber = (ushort)instanceNumber.Value,
				AttributeNumber = (byte)attributeNumber.Value,
				Priority = message.Priority,
				Timeout = message.Timeout,
				ServiceType = serviceType,
				ServiceData = message.ServiceData
			};
			return true;
		}

		/// <summary>
		/// Reads the layout written by DpiToCipClassViaRouter: path, one service byte, 16-bit
		/// class, instance and attribute, then the rest as service data. Class and attribute keep
		/// only their low byte, and service data too short for these fields throws.
		/// </summary>
		private static DpiMessage CipToDpiViaRouter(CipMessage message, byte portNumber)
		{
			int offset = 0;
			byte[] path = CipDpiMessageConverter.ReadDpiPath(message.ServiceData, ref offset);
			DpiService serviceType = (DpiService)message.ServiceData[offset];
			offset++;
			byte classNumber = (byte)BitConverter.ToUInt16(message.ServiceData, offset);
			offset += 2;
			ushort instanceNumber = BitConverter.ToUInt16(message.ServiceData, offset);
			offset += 2;
			byte attributeNumber = (byte)BitConverter.ToUInt16(message.ServiceData, offset);
			offset += 2;
			byte[] remainingData = new byte[message.ServiceData.Length - offset];
			Array.Copy(message.ServiceData, offset, remainingData, 0, remainingData.Length);
			return new DpiMessage
			{
				ClassNumber = classNumber,
				InstanceNumber = instanceNumber,
				AttributeNumber = attributeNumber,
				ServiceType = serviceType,
				Timeout = message.Timeout,
				Priority = message.Priority,
				Path = path,
				ServiceData = remainingData
			};
		}

		/// <summary>
		/// Reads two-byte entries until one whose first byte has the 128 bit set, leaving
		/// startIndex just past it. Example: 1, 0, 161, 5 gives two entries and all four bytes.
		/// Throws ArgumentException when fewer than two bytes remain before the last entry.
		/// </summary>
		private static byte[] ReadDpiPath(IList<byte> readFrom, ref int startIndex)
		{
			List<byte> list = new List<byte>();
			bool flag = true;
			while (flag)
			{
				if (startIndex >= readFrom.Count - 1)
				{
					throw new ArgumentException("readFrom got to end before path finished");
				}
				flag = (((int)readFrom[startIndex] & 128) == 0);
				list.Add(readFrom[startIndex]);
				list.Add(readFrom[startIndex + 1]);
				startIndex += 2;
			}
			return list.ToArray();
		}

		/// <summary>
		/// Passing false throws NotSupportedException before any message is read.
		/// </summary>
		public static List<CipMessage> ConvertDpiToCip(IEnumerable<DpiMessage> messages, bool usingConnectedMessagesToPort)
		{
			if (!usingConnectedMessagesToPort)
			{
				throw new NotSupportedException("only connected messages to a specific port is implemented.");
			}
			List<CipMessage> list = new List<CipMessage>();
			foreach (DpiMessage current in messages)
			{
				list.Add(CipDpiMessageConverter.ConvertDpiToCip_ConnectedToPort(current));
			}
			return list;
		}

		/// <summary>
		/// The path must have even length and match a shape GetIsVirtual accepts, or this throws.
		/// Example: path 129, 2 with DPI class 5 gives CIP class 149, while class 7 has no entry
		/// and is routed.
		/// </summary>
		public static CipMessage ConvertDpiToCip_ConnectedToPort(DpiMessage message)
		{
			if (message.Path.Length % 2 != 0)
			{
				throw new ArgumentException("message has odd length path");
			}
			byte port;
			bool isVirtual = CipDpiMessageConverter.GetIsVirtual(message, out port);
			byte b = CipDpiMessageConverter.DpiToCipClass(message.ClassNumber, isVirtual);
			if (b == 0)
			{
				return CipDpiMessageConverter.DpiToCipClassViaRouter(message);
			}
			byte[] iOI = CipMessage.CreateIoi((uint)b, new uint?((uint)message.InstanceNumber), (uint)message.AttributeNumber, true);
			return new CipMessage
			{
				IOI = iOI,
				Priority = message.Priority,
				Timeout = message.Timeout,
				ServiceData = message.ServiceData,
				ServiceNumber = CipDpiMessageConverter.GetCipServiceNumber(message)
			};
		}

		/// <summary>
		/// Packs the whole DPI request as service data (path, service byte, 16-bit class, instance,
		/// 16-bit attribute, service data) and sends it with CIP service 16 to the router class.
		/// BitConverter writes in the machine's byte order.
		/// </summary>
		private static CipMessage DpiToCipClassViaRouter(DpiMessage message)
		{
			List<byte> list = new List<byte>();
			list.AddRange(message.Path);
			list.Add((byte)message.ServiceType);
			list.AddRange(BitConverter.GetBytes((ushort)message.ClassNumber));
			list.AddRange(BitConverter.GetBytes(message.InstanceNumber));
			list.AddRange(BitConverter.GetBytes((ushort)message.AttributeNumber));
			if (message.ServiceData.IsNotNull())
			{
				list.AddRange(message.ServiceData);
			}
			// Taking the class from DpiToCipClass(23, false) keeps it equal to the value
			// CipToDpiClass maps back to 23.
			byte[] iOI = CipMessage.CreateIoi((uint)CipDpiMessageConverter.DpiToCipClass(23, false), new uint?(1u), 1u, true);
			return new CipMessage
			{
				IOI = iOI,
				Priority = message.Priority,
				Timeout = message.Timeout,
				ServiceData = list.ToArray(),
				ServiceNumber = 16
			};
		}

		/// <summary>
		/// CIP service 14 maps to DPI Get and 16 to Set; anything else throws
		/// NotSupportedException.
		/// </summary>
		private static DpiService GetDpiService(byte cipService)
		{
			if (cipService == 14)
			{
				return DpiService.DpiGet;
			}
			if (cipService != 16)
			{
				throw new NotSupportedException("Only DPI Equivalent services are supported for converting from CIP.");
			}
			return DpiService.DpiSet;
		}

		private static byte GetCipServiceNumber(DpiMessage message)
		{
			DpiService serviceType = message.ServiceType;
			if (serviceType != DpiService.DpiGet)
			{
				if (serviceType != DpiService.DpiSet)
				{
					throw new NotSupportedException("Only DPI Get and Set are supported for converting to CIP.");
				}
				return 16;
			}
			else
			{
				return 14;
			}
		}

		/// <summary>
		/// Accepts two path shapes: 129 then the port for a real class, or 1, 0, 161 then the port
		/// for a virtual class. Any other path throws NotSupportedException.
		/// </summary>
		private static bool GetIsVirtual(DpiMessage message, out byte port)
		{
			if (message.Path.Length == 2 && message.Path[0] == 129)
			{
				port = message.Path[1];
				return false;
			}
			if (message.Path.Length == 4 && message.Path[0] == 1 && message.Path[1] == 0 && message.Path[2] == 161)
			{
				port = message.Path[3];
				return true;
			}
			throw new NotSupportedException("Network path & more complex routing is not implemented");
		}
	}
}
