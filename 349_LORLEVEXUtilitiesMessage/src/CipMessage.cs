using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using LORLEVEX.Utilities.CIP;

namespace LORLEVEX.Utilities.Message
{
	/// <summary>
	/// An online (requires comm connection) message for a CIP Request
	/// </summary>
	[Guid("fae54bf5-f1dc-4793-ab72-f0a713b25ae8")]
	public class CipMessage : OnlineMessage
	{
		/// <summary>
		/// Service codes that callers put in ServiceNumber; values as in CipCommonServices.
		/// </summary>
		public enum Services : byte
		{
			GetAttributeAll = CipCommonServices.GetAllAttributes,
			GetAttributeSingle = CipCommonServices.GetAttributeSingle
		}

		/// <summary>
		/// Bits 2-4 of a logical segment byte hold the logical type, bits 0-1 the value width, and
		/// bits 5-7 the segment type.
		/// </summary>
		private const byte LogicalTypeMask = 0x1C;
		private const byte LogicalFormatMask = 0x03;
		private const byte SegmentTypeMask = 0xE0;

		/// <summary>
		/// The service number to send, including the high bit for Request/Response
		/// </summary>
		public byte ServiceNumber { get; set; }

		/// <summary>
		/// The IOI (Implementation Object Identifier).  Generally this consists of logical segments 
		/// to find just the class.  May be null if there is no IOI
		/// </summary>
		public byte[] IOI { get; set; }

		/// <summary>
		/// The data associated with the service to perform
		/// </summary>
		public byte[] ServiceData { get; set; }

		#region Create IOI

		/// <summary>
		/// Creates an IOI that just has Class and/or Instance fields
		/// </summary>
		/// <param name="classNumber">class number</param>
		/// <param name="instanceNumber">instance number, or null if there is no instance in this IOI</param>
		/// <param name="padded">
		/// whether the IOI is padded or not.  
		/// Padded is generally used unless the Implementation data is documented as being 8-bit to be unpadded.  (See Real-Time Control Event Message object for an example)
		/// </param>
		/// <returns>IOI with only the class and/or instance fields</returns>
		public static byte[] CreateIoi(uint classNumber, uint? instanceNumber, bool padded)
		{
			// Class always comes first, then the optional instance; each segment picks the
			// smallest width that holds its value.
			List<byte> result = new List<byte>();

			result.AddRange(CreateLogicalSegment(LogicalType.ClassID, classNumber, padded));
			if (instanceNumber.HasValue)
			{
				result.AddRange(CreateLogicalSegment(LogicalType.InstanceID, instanceNumber.Value, padded));
			}

			return result.ToArray();
		}

		/// <summary>
		/// Creates an IOI that just has Class, and optionally the Instance and Attribute fields
		/// </summary>
		/// <param name="classNumber">class number</param>
		/// <param name="instanceNumber">instance number, or null if there is no instance in this IOI</param>
		/// <param name="attributeNumber">attribute number, or null if there is no instance in this IOI</param>
		/// <param name="padded">
		/// whether the IOI is padded or not.  
		/// Padded is generally used unless the Implementation data is documented as being 8-bit to be unpadded.  (See Real-Time Control Event Message object for an example)
		/// </param>
		/// <returns>IOI with only the class, instance, and/or attribute fields</returns>
		public static byte[] CreateIoi(uint classNumber, uint? instanceNumber, uint attributeNumber, bool padded)
		{
			List<byte> result = new List<byte>();

			// Order is class, then optional instance, then attribute; TryParseIoiToCia expects
			// exactly this order when reading back.
			result.AddRange(CreateLogicalSegment(LogicalType.ClassID, classNumber, padded));
			if (instanceNumber.HasValue)
			{
				result.AddRange(CreateLogicalSegment(LogicalType.InstanceID, instanceNumber.Value, padded));
			}
			result.AddRange(CreateLogicalSegment(LogicalType.AttributeID, attributeNumber, padded));

			return result.ToArray();
		}

		/// <summary>
		/// Creates an IOI that builds the path for a backplane message
		/// </summary>
		/// <param name="padded">
		/// whether the IOI is padded or not.  
		/// Padded is generally used unless the Implementation data is documented as being 8-bit to be unpadded.  (See Real-Time Control Event Message object for an example)
		/// </param>
		/// <returns>the IOI</returns>
		public static byte[] CreateIoi(uint? linkAddress, AsaKey? key, bool compatibleKeying, uint classNumber, uint? instanceNumber, bool padded)
		{
			List<byte> result = new List<byte>();

			// The port segment is always port 1 and comes before the optional key and the logical
			// segments.
			result.AddRange(CreatePortSegment(1, linkAddress));
			if (key.HasValue)
			{
				result.AddRange(CreateElectronicKeySegment(key.Value, compatibleKeying));
			}
			result.AddRange(CreateLogicalSegment(LogicalType.ClassID, classNumber, padded));
			if (instanceNumber.HasValue)
			{
				result.AddRange(CreateLogicalSegment(LogicalType.InstanceID, instanceNumber.Value, padded));
			}

			return result.ToArray();
		}

		/// <summary>
		/// Builds a port segment padded to an even length. Example: port 1 with link address 5
		/// gives 0x01 0x05; with no link address it gives 0x11 0x00 0x00 0x00.
		/// </summary>
		private static List<byte> CreatePortSegment(ushort portIdentifier, uint? linkAddress)
		{
			List<byte> result = new List<byte>();

			// The first byte collects flags and the port number through the OR operations below,
			// so it must be added first.
			result.Add((byte)0);

			if (!linkAddress.HasValue)
			{
				// With no link address, the extended-link flag is set and a link size of zero
				// follows.
				result[0] |= 0x10;
				result.Add((byte)0);
			}
			else if (linkAddress.Value > 255)
			{
				// Addresses above 255 need the extended-link flag plus a size byte of 2, 3 or 4
				// that matches the bytes written below.
				result[0] |= 0x10;
				if (linkAddress.Value > 16777215)
				{
					result.Add((byte)4);
				}
				else if (linkAddress.Value > 65535)
				{
					result.Add((byte)3);
				}
				else
				{
					result.Add((byte)2);
				}
			}

			// Zero is rejected, but only after the size byte has been added; the exception leaves
			// the partial list unused.
			if (portIdentifier == 0)
			{
				throw new ArgumentOutOfRangeException("portIdentifier", "Must not be zero");
			}
			else if (portIdentifier < 15)
			{
				// Ports 1-14 fit in the low nibble; 15 in the nibble marks an extended port whose
				// two bytes follow.
				result[0] |= (byte)portIdentifier;
			}
			else
			{
				result[0] |= 0x0f;
				result.AddRange(portIdentifier.GetBytes());
			}

			if (linkAddress.HasValue)
			{
				// Only the low-order bytes that the value needs are copied; BitConverter order
				// follows the host, which is little-endian on .NET Framework.
				byte[] address = BitConverter.GetBytes(linkAddress.Value);

				result.Add(address[0]);

				if (linkAddress.Value > 255)
				{
					result.Add(address[1]);
				}

				if (linkAddress.Value > 65535)
				{
					result.Add(address[2]);
				}

				if (linkAddress.Value > 16777215)
				{
					result.Add(address[3]);
				}
			}

			// Segments must end on a 16-bit boundary, because ToArray counts the IOI length in
			// 16-bit words.
			if (!Math2.IsEven(result.Count))
			{
				result.Add((byte)0);
			}

			return result;
		}

		private static List<byte> CreateElectronicKeySegment(AsaKey key, bool compatibleKeying)
		{
			List<byte> result = new List<byte>();

			// The key segment header is followed by 0x04 and then ten bytes: vendor, product type,
			// product code, major and minor revision.
			result.Add((byte)0x34);
			result.Add((byte)0x04);
			result.AddRange(key.Vendor.GetBytes());
			result.AddRange(key.ProductType.GetBytes());
			result.AddRange(key.ProductCode.GetBytes());
			if (compatibleKeying)
			{
				// The high bit of the major revision requests compatible keying instead of an
				// exact match.
				result.Add((byte)(key.MajorRevision | 0x80));
			}
			else
			{
				result.Add(key.MajorRevision);
			}

			result.Add(key.MinorRevision);

			return result;
		}

		private static List<byte> CreateLogicalSegment(LogicalType logicalType, uint value, bool padded)
		{
			return CreateLogicalSegment(logicalType, GetFormat(value), value, padded);
		}

		/// <summary>
		/// Chooses the smallest width that holds the value: 255 is 8-bit, 256 is 16-bit, and 65536
		/// is 32-bit.
		/// </summary>
		private static LogicalFormat GetFormat(uint value)
		{
			if (value <= 255)
			{
				return LogicalFormat._08Bit;
			}
			else if (value <= 65535)
			{
				return LogicalFormat._16Bit;
			}
			else
			{
				return LogicalFormat._32Bit;
			}
		}

		private static List<byte> CreateLogicalSegment(LogicalType logicalType, LogicalFormat logicalFormat, uint value, bool padded)
		{
			List<byte> result = new List<byte>();

			byte data = (byte)((byte)SegmentType.LogicalSegment | (byte)logicalType | (byte)logicalFormat);
			result.Add(data);

			if (logicalFormat == LogicalFormat._08Bit)
			{
				result.Add((byte)value);
			}
			else if (logicalFormat == LogicalFormat._16Bit)
			{
				// In the padded form a zero byte follows the header, so 16- and 32-bit values
				// start on an even offset.
				if (padded)
				{
					result.Add((byte)0);
				}

				// The value is written low byte first. Example: 0x0123 becomes 0x23 0x01.
				result.Add((byte)(value % 256));
				result.Add((byte)(value / 256));
			}
			else
			{
				if (padded)
				{
					result.Add((byte)0);
				}

				result.AddRange(BitConverter.GetBytes(value));
			}

			return result;
		}

		#endregion

		/// <summary>
		/// Writes out a debug message to a text writer
		/// </summary>
		/// <param name="writer">who to write to</param>
		protected internal override void WriteLoggingMessage(TextWriter writer)
		{
			base.WriteLoggingMessage(writer);

			writer.WriteLine();
			writer.WriteLine(String.Format(CultureInfo.InvariantCulture, "Service: {0}", this.ServiceNumber));
			if (this.IOI == null)
			{
				writer.Write("no IOI");
			}
			else
			{
				writer.Write(String.Format(CultureInfo.InvariantCulture, "IOI: {0}", this.IOI.ToByteString()));
			}
			writer.WriteLine();
			if (this.ServiceData == null)
			{
				writer.Write("no Service Data");
			}
			else
			{
				writer.Write(String.Format(CultureInfo.InvariantCulture, "Data: {0}", this.ServiceData.ToByteString()));
			}
		}

		/// <summary>
		/// Gets a string for this message, suitable for debugging purposes.
		/// </summary>
		/// <returns>This message as a string</returns>
		public override string ToString()
		{
			// Unlike WriteLoggingMessage, this line has no null check on IOI.
			return String.Format(CultureInfo.InvariantCulture, "CIP Msg: {0} - {1}", this.ServiceNumber, this.IOI.ToByteString(10));
		}

		/// <summary>
		/// Gets this message as an array of bytes
		/// </summary>
		/// <returns>an array of bytes that represent this message</returns>
		public byte[] ToArray()
		{
			List<byte> result = new List<byte>();

			result.Add(this.ServiceNumber);

			// The path size byte counts 16-bit words, so the IOI must have an even length.
			// Example: a 6-byte IOI writes 3.
			if (this.IOI.IsNull())
			{
				result.Add(0);
			}
			else
			{
				result.Add((byte)(this.IOI.Length / 2));
				result.AddRange(this.IOI);
			}

			if (!this.ServiceData.IsNull())
			{
				result.AddRange(this.ServiceData);
			}

			return result.ToArray();
		}

		/// <summary>
		/// Attempts to parse the IOI to find a Class, Instance, and Attribute path
		/// </summary>
		/// <param name="padded">Whether the IOI is padded</param>
		/// <param name="classNumber">the class number found in the IOI</param>
		/// <param name="instanceNumber">the instance number found in the IOI</param>
		/// <param name="attributeNumber">the attribute number found in the IOI</param>
		/// <param name="startIndex">
		/// The first byte to start parsing at (starting from the IOI start); 
		/// <para>After the IOI is successfully parsed this is updated to the first index after the parsed IOI</para>
		/// </param>
		/// <returns>Whether the IOI was able to be parsed</returns>
		public bool TryParseIoiToCia(bool padded, ref int startIndex, out uint classNumber, out uint? instanceNumber, out uint? attributeNumber)
		{
			// The out values are set first so every early return leaves them defined.
			classNumber = 0;
			instanceNumber = null;
			attributeNumber = null;

			int originalStartIndex = startIndex;

			LogicalType type;
			uint number;

			#region Class

			if (!this.TryParseLogicalSegment(padded, ref startIndex, out type, out classNumber) || type != LogicalType.ClassID)
			{
				// should never happen; all CIP connection points are identified by the class number
				return false;
			}

			#endregion

			#region Instance

			// If no instance segment is present, false is returned and startIndex is not restored,
			// so it already points past the class.
			if (!this.TryParseLogicalSegment(padded, ref startIndex, out type, out number))
			{
				// there's another kind of segment, for the instance, which is optional.
				return false;
			}

			switch (type)
			{
				case LogicalType.InstanceID:
					{
						instanceNumber = number;
						break;
					}

				case LogicalType.AttributeID:
					{
						// parsed too far; take back up
						startIndex = originalStartIndex;
						return false;
					}

				default:
					{
						// unknown logical type
						startIndex = originalStartIndex;
						return false;
					}
			}

			#endregion

			#region Attribute

			// A missing attribute is still a success; startIndex then points after the instance.
			if (!this.TryParseLogicalSegment(padded, ref startIndex, out type, out number))
			{
				// there's another kind of segment, for the attribute, which is optional.
				return true;
			}

			if (type == LogicalType.AttributeID)
			{
				attributeNumber = number;
				return true;
			}
			else
			{
				// unknown logical type
				startIndex = originalStartIndex;
				return false;
			}

			#endregion
		}

		private static bool TryGetLogicalSegmentType(byte data, out LogicalFormat format, out LogicalType type)
		{
			byte segmentType = (byte)(data & SegmentTypeMask);
			format = (LogicalFormat)(data & LogicalFormatMask);
			type = (LogicalType)(data & LogicalTypeMask);

			return segmentType == (byte)SegmentType.LogicalSegment;
		}

		private bool TryParseLogicalSegment(bool padded, ref int startIndex, out LogicalType type, out uint number)
		{
			number = 0;

			// Running out of IOI bytes gives false with a placeholder type; callers must check the
			// return value before using type.
			if (this.IOI.Length <= startIndex)
			{
				type = LogicalType.ClassID;
				return false;
			}

			LogicalFormat format;

			if (!TryGetLogicalSegmentType(this.IOI[startIndex], out format, out type))
			{
				return false;
			}

			// Padding applies only to 16- and 32-bit formats; an 8-bit segment is always two
			// bytes.
			int pad = padded ? 1 : 0;

			switch (format)
			{
				case LogicalFormat._08Bit:
					{
						if (this.IOI.Length < startIndex + 2)
						{
							return false;
						}

						number = this.IOI[startIndex + 1];
						startIndex += 2;

						return true;
					}

				case LogicalFormat._16Bit:
					{
						if (this.IOI.Length < startIndex + 3 + pad)
						{
							return false;
						}

						number = BitConverter.ToUInt16(this.IOI, startIndex + 1 + pad);
						startIndex += 3 + pad;

						return true;
					}

				case LogicalFormat._32Bit:
					{
						if (this.IOI.Length < startIndex + 5 + pad)
						{
							return false;
						}

						number = BitConverter.ToUInt32(this.IOI, startIndex + 1 + pad);
						startIndex += 5 + pad;

						return true;
					}

				default:
					{
						return false;
					}
			}
		}

		#region Format Enums

		private enum LogicalFormat
		{
			_08Bit = 0,
			_16Bit = 1,
			_32Bit = 2
		}

		/// <summary>
		/// The values are already shifted into bits 2-4, so they OR straight into the segment byte.
		/// </summary>
		private enum LogicalType : byte
		{
			ClassID = 0x00,
			InstanceID = 0x04,
			MemberID = 0x08,
			ConnectionPoint = 0x0C,
			AttributeID = 0x10,
			Special = 0x14,
			ServiceID = 0x18
		}

		private enum SegmentType : byte
		{
			PortSegment = 0x00,
			LogicalSegment = 0x20,
			NetworkSegment = 0x40,
			SymbolicSegment = 0x60,
			DataSegment = 0x80,
			DataType_Constructed = 0xA0,
			DataType_Elementary = 0xC0
		}

		#endregion
	}
}
