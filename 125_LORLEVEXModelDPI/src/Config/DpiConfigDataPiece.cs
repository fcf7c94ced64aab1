using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Config
{
    /// <summary>
    /// Represents a single 'Message' data piece sent to or read from a DPI device as part of device configuration.
    ///
    /// This would typically read/write one attribute, but can also be multiple if the message hits a DPI attribute
    /// marked as 'Vector'.
    /// </summary>
    public class DpiConfigDataPiece
    {
        /// <summary>
        /// Gets a 'default' instance of this class.
        /// </summary>
        public static DpiConfigDataPiece GetDefault() => new DpiConfigDataPiece(new DpiConfigId(), new byte[0]);

        /// <summary>
        /// Gets the ID of the location being configured
        /// </summary>
        public DpiConfigId Location { get; private set; }

        /// <summary>
        /// Gets the data contained in this piece.
        /// </summary>
        public ReadOnlyCollection<byte> Data { get; private set; }

        /// <summary>
        /// Gets a new <see cref="DpiMessage"/> that would contain this data piece.
        /// </summary>
        /// <param name="portModule">The module on whom the request would be targeted.</param>
        public DpiMessage GetAsMessage(IDpiModule portModule) => GetAsMessage(portModule.PortNumber, portModule.IsVirtualDevice);

        /// <summary>
        /// Gets a new <see cref="DpiMessage"/> that would contain this data piece, for a DPI module
        /// sitting on the port and virtuality provided.
        /// </summary>
        /// <param name="portNumber">The module on whom the request would be targeted.</param>
        /// <param name="isVirtual">Is the target device virtual?</param>
        public DpiMessage GetAsMessage(byte portNumber, bool isVirtual) => new DpiMessage
        {
            Priority = MessagePriority.High,
            ClassNumber = Location.ClassNumber,
            InstanceNumber = Location.InstanceNumber,
            AttributeNumber = Location.AttributeNumber,
            Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
            ServiceData = Data.ToArray(),
            ServiceType = DpiService.DpiSet
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiConfigDataPiece"/> class from its constituent parts
        /// </summary>
        /// <param name="location">The location this piece represents to be written.</param>
        /// <param name="data">The data sent to the location</param>
        /// <exception cref="ArgumentException">Thrown when the data has more than 255 bytes.</exception>
        public DpiConfigDataPiece(DpiConfigId location, ICollection<byte> data)
        {
            // The location is stored before the size check, but an oversized input still throws,
            // so no instance ever holds more than 255 bytes.
            Location = location;
            // The limit exists because GetDataForBlock writes the count as a single byte; 256
            // bytes would wrap to a length of 0.
            if (data.Count > 255)
            {
                throw new ArgumentException("Data cannot be more than 255 bytes");
            }
            // The input is copied, so later changes to the caller's collection do not reach this
            // piece.
            Data = new ReadOnlyCollection<byte>(new List<byte>(data));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiConfigDataPiece"/> class from a <see cref="DpiMessage"/>
        /// whose attributes would represent a valid data piece.
        /// </summary>
        /// <param name="message">The message to take the data from.</param>
        public DpiConfigDataPiece(DpiMessage message)
        {
            // Unlike the other constructor, this path has no 255-byte check, so a longer message
            // payload is kept as is.
            Location = (DpiConfigId)message;
            // A null payload becomes an empty collection, so Data is never null and
            // GetDataForBlock writes a length of 0.
            if (!message.ServiceData.IsNull())
            {
                Data = new ReadOnlyCollection<byte>(new List<byte>(message.ServiceData));
            }
            else
            {
                Data = new ReadOnlyCollection<byte>(new List<byte>());
            }
        }

        /// <summary>
        /// Gets the byte block that would be assembled into configuration data for this data piece,
        /// in the case that it came immediately after the data piece specified by the supplied <see cref="DpiConfigId"/>
        /// </summary>
        /// <param name="previousId">The previous location/ID that came immediately before this one.</param>
        public List<byte> GetDataForBlock(DpiConfigId previousId)
        {
            // The location bytes may be empty when this piece directly follows the previous
            // instance, so the block entry can shrink to just length plus data.
            List<byte> bytes = Location.GetConfigBlockBytes(previousId);
            // One length byte follows the location, e.g. 3 data bytes give 0x03 then those 3
            // bytes.
            bytes.Add((byte)Data.Count);
            bytes.AddRange(Data);
            return bytes;
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents this instance, for use in logging
        /// and debugging.
        /// </summary>
        public override string ToString()
        {
            StringBuilder b = new StringBuilder();
            b.Append(Location.ToString());
            b.Append(" = ");
            // Data is rendered through ToByteString with an argument of 10.
            b.Append(Data.ToByteString(10));
            return b.ToString();
        }
    }
}
