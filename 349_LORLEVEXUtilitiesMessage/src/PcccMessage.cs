namespace LORLEVEX.Utilities.Message
{
    #region ========================== Using directives ==========================

    using LORLEVEX.Utilities.CIP;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// PCCC Message class
    /// </summary>
    [Guid("0427e9c9-ce3e-4f41-917d-ba48ea0358c7")]
    public class PcccMessage : OnlineMessage
    {
        #region Private members

        private List<byte> m_dataBuffer = new List<byte>();

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the CMD field 
        /// </summary>
        /// <value>The CMD.</value>
        public byte CMD { get; set; }

        /// <summary>
        /// Gets or sets the data field of the message 
        /// </summary>
        /// <value>The data.</value>
        public byte[] Data
        {
            // A fresh copy is returned on every get, so changing the array does not change the
            // message; callers must set Data again.
            get { return m_dataBuffer.ToArray(); }
            set
            {
                m_dataBuffer.Clear();
                // A null value throws from AddRange after the buffer has already been cleared,
                // which leaves the message empty.
                m_dataBuffer.AddRange(value);
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Makes the typed read N file message.
        /// </summary>
        /// <param name="asciiAddress">The ascii address.</param>
        /// <param name="numberOfElements">The number of elements.</param>
        public void MakeTypedReadNFileMessage(string asciiAddress, byte numberOfElements)
        {
            if (asciiAddress == null)
            {
                throw new ArgumentNullException("asciiAddress");
            }

            // Each Make method starts from an empty buffer, so one instance can be reused for a
            // different command.
            m_dataBuffer.Clear();

            // Data bytes
            this.CMD = 0x0F;
            m_dataBuffer.Add(0x68);
            m_dataBuffer.Add(0x00);
            m_dataBuffer.Add(0x00);
            // The element count is a byte, which limits a single read to 255 elements.
            m_dataBuffer.Add(numberOfElements);
            m_dataBuffer.Add(0);
            m_dataBuffer.Add(0x00);
            m_dataBuffer.Add(0x24);

            // ASCII-encoded address
            foreach (char c in asciiAddress)
            {
                // Each char is cut to its low byte, so the address should hold only single-byte
                // characters; anything higher is silently truncated.
                m_dataBuffer.Add((byte)c);
            }

            // Terminate address with null byte
            m_dataBuffer.Add(0x00);

            // Number of elements
            m_dataBuffer.Add(numberOfElements);
            // The count is followed by a zero byte.
            m_dataBuffer.Add(0x00);
        }

        /// <summary>
        /// Makes the typed write N file message.
        /// </summary>
        /// <param name="asciiAddress">The ascii address.</param>
        /// <param name="data">The data.</param>
        public void MakeTypedWriteNFileMessage(string asciiAddress, short[] data)
        {
            if (asciiAddress == null)
            {
                throw new ArgumentNullException("asciiAddress");
            }

            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            m_dataBuffer.Clear();

            // Data bytes
            this.CMD = 0x0F;
            m_dataBuffer.Add(0x67);
            m_dataBuffer.Add(0x00);
            m_dataBuffer.Add(0x00);
            // The length is cast to a byte and wraps past 255, so more than 255 values makes this
            // field disagree with the data that follows.
            m_dataBuffer.Add((byte)data.Length);
            m_dataBuffer.Add(0);
            m_dataBuffer.Add(0x00);
            m_dataBuffer.Add(0x24);

            // ASCII-encoded address
            foreach (char c in asciiAddress)
            {
                m_dataBuffer.Add((byte)c);
            }

            // Terminate address with null byte
            m_dataBuffer.Add(0x00);

            m_dataBuffer.Add(0x99);
            m_dataBuffer.Add(0x09);

            // This counts the 0x42 type byte plus two bytes per value, so 3 values give 7. It also
            // wraps once it passes 255, which happens at 128 or more values.
            m_dataBuffer.Add((byte)((data.Length * 2) + 1)); // data length in bytes + 1 for data type

            m_dataBuffer.Add(0x42);

            // write the 16-bit values
            foreach (short value in data)
            {
                // BitConverter follows the host's byte order, which is little-endian on the usual
                // .NET Framework platforms, so each short is written low byte first.
                m_dataBuffer.AddRange(System.BitConverter.GetBytes(value));
            }
        }

        /// <summary>
        /// Makes the identify host message.
        /// </summary>
        public void MakeIdentifyHostMessage()
        {
            m_dataBuffer.Clear();

            // Data bytes
            this.CMD = 0x06;
            m_dataBuffer.Add(0x03);
        }

        /// <summary>
        /// Write the log message.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected internal override void WriteLoggingMessage(TextWriter writer)
        {
            base.WriteLoggingMessage(writer);
            writer.WriteLine();
            writer.Write(string.Format(CultureInfo.InvariantCulture,
                                       "Cmd: {0:X2}; Send: ", this.CMD));
            // Data always returns an array and never null, so in practice only the empty check
            // matters. Each Data access here builds a new copy.
            if (this.Data == null || this.Data.Length == 0)
            {
                writer.Write("No Data");
            }
            else
            {
                writer.Write(this.Data.ToByteString());
            }
        }

        /// <summary>
        /// To string implementation.
        /// </summary>
        /// <returns>The pccc as a readable string.</returns>
        public override string ToString()
        {
            // CMD is shown in decimal here, while the logging message shows it in hex. The 6
            // passed to ToByteString is forwarded to that helper unchanged.
            return string.Format(CultureInfo.InvariantCulture,
                                 "PCCC {0}::{1}", this.CMD, this.Data.ToByteString(6));
        }
        #endregion
    }
}
