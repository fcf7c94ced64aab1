/*
 * Serial settings for the DF1 driver, with range checks on the station address, ACK timeout and
 * the three retry counts. Bounds are kept as static two-element arrays of lower and upper limit
 * and are read through private static properties that return clones. The constructor sets station
 * address 1 through the checked property, then 38400 baud, no parity, no handshake and duplicate
 * detection on. It also sets an ACK timeout of 50 and 3 for each retry count, writing the timeout
 * and retries to the fields directly.
 */
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm;
using System;
using System.Text;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    public class Df1SerialCommSettings : SerialCommSettings
    {
        private ushort _stationAddress;
        private uint _ackTimeout;
        private byte _transmitRetries;
        private byte _enqRetries;
        private byte _nakRetries;

        /// <summary>
        /// Index 0 holds the lower bound and index 1 the upper bound, here 0 to 254.
        /// </summary>
        private static ushort[] _Df1StationAddrBounds = new ushort[] { 0, 254 };
        /// <summary>
        /// The ACK timeout bounds run from 0 to 32767, and the default of 50 lies inside them.
        /// </summary>
        private static readonly uint[] Df1AckTimeoutBounds = new uint[] { 0, 32767 };
        private const uint Df1AckTimeoutDefault = 50;

        /// <summary>
        /// The retry bounds run from 0 to 127 (0x7F).
        /// </summary>
        private static byte[] _DF1EnqRetriesBounds = new byte[] { 0x00, 0x7F };
        private static readonly byte[] _DF1XmitRetriesBounds = new byte[] { 0x00, 0x7F };

        private const byte Df1NakRetriesDefault = 3;
        private const byte Df1EnqRetriesDefault = 3;
        private const byte Df1XmitRetriesDefault = 3;

        public Df1SerialCommSettings()
                : base(SerialCommDriver.DF1)
        {
            // Goes through the StationAddress setter, so the default of 1 is range checked like
            // any caller value.
            StationAddress = 1;
            BaudRate = BaudRate.BR_38400;
            Parity = Parity.None;

            // This class has no ControlLine property, so the inherited field is set directly.
            _controlLine = ControlLine.NoHandshake;
            DetectDuplication = true;

            _ackTimeout = Df1AckTimeoutDefault;
            _enqRetries = Df1EnqRetriesDefault;
            _nakRetries = Df1NakRetriesDefault;
            _transmitRetries = Df1XmitRetriesDefault;
        }

        #region Membership

        public ushort StationAddress
        {
            get { return _stationAddress; }

            // The setter checks before assigning, so a rejected value leaves the previous address
            // in place.
            set
            {
                // Values from 0 to 254 pass; 255 throws an ArgumentOutOfRangeException naming
                // StationAddress.
                if (value < DF1StationAddrBounds[0] || value > DF1StationAddrBounds[1])
                {
                    throw new ArgumentOutOfRangeException("StationAddress", string.Format("Station Address must be in range [{0},{1}]", DF1StationAddrBounds[0], DF1StationAddrBounds[1]));
                }
                _stationAddress = value;
            }
        }

        /// <summary>
        /// ErrorDetection and EmbeddedResponse get no value in the constructor, so they start at
        /// their enum defaults.
        /// </summary>
        public ErrorDetection ErrorDetection
        { get; set; }

        public EmbeddedResponse EmbeddedResponse
        { get; set; }

        public bool DetectDuplication
        { get; set; }

        public uint AckTimeout
        {
            get
            {
                return _ackTimeout;
            }

            set
            {
                // Accepts 0 to 32767, so 32767 is kept and 32768 throws.
                if (value < DF1AckTimeoutBounds[0] || value > DF1AckTimeoutBounds[1])
                {
                    throw new ArgumentOutOfRangeException(string.Format("Ack timeout must be in range: [{0},{1}]", DF1AckTimeoutBounds[0], DF1AckTimeoutBounds[1]));
                }
                _ackTimeout = value;
            }
        }

        public byte TransmitRetries
        {
            get
            {
                return _transmitRetries;
            }

            set
            {
                // Accepts 0 to 127; values from 128 to 255 throw.
                if (value < DF1XmitRetriesBounds[0] || value > DF1XmitRetriesBounds[1])
                {
                    throw new ArgumentOutOfRangeException("TransmitRetries", string.Format("Transmit retries must be in the range: [{0},{1}]",
                        DF1XmitRetriesBounds[0], DF1XmitRetriesBounds[1]));
                }
                _transmitRetries = value;
            }
        }

        public byte EnqRetries
        {
            get
            {
                return _enqRetries;
            }

            set
            {
                // Uses the same 0 to 127 range as the other retry counts; for example, 127 is kept
                // and 128 throws.
                if (value < DF1EnqRetriesBounds[0] || value > DF1EnqRetriesBounds[1])
                {
                    throw new ArgumentOutOfRangeException("EnqRetries", string.Format("ENQ retries must be in the range:[{0},{1}]", DF1EnqRetriesBounds[0],
                        DF1EnqRetriesBounds[1]));
                }
                _enqRetries = value;
            }
        }

        public byte NakRetries
        {
            get
            {
                return _nakRetries;
            }

            set
            {
                if (value < DF1NakRetriesBounds[0] || value > DF1NakRetriesBounds[1])
                {
                    throw new ArgumentOutOfRangeException("NakRetries", string.Format("NAK retries must be in the range:[{0},{1}]", DF1NakRetriesBounds[0],
                        DF1NakRetriesBounds[1]));
                }
                _nakRetries = value;
            }
        }

        #endregion Membership

        #region

        /// <summary>
        /// Prints one line for each DF1 value, starting with the driver name.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.AppendLine("Comm Driver: " + Driver);
            builder.AppendLine("Station Address: " + StationAddress);
            builder.AppendLine("Detect Duplication: " + DetectDuplication);
            builder.AppendLine("Embedded Response: " + EmbeddedResponse);
            builder.AppendLine("Error Detection: " + ErrorDetection);
            builder.AppendLine("Ack Timeout: " + AckTimeout);
            builder.AppendLine("Nak Retries: " + NakRetries);
            builder.AppendLine("Enq Retries: " + EnqRetries);
            builder.AppendLine("Transmit Retries: " + TransmitRetries);
            return builder.ToString();
        }

        #endregion

        /// <summary>
        /// Each bounds getter clones its array, so callers receive a copy and cannot change the
        /// stored limits through it.
        /// </summary>
        private static ushort[] DF1StationAddrBounds
        {
            get { return (ushort[])_Df1StationAddrBounds.Clone(); }
        }

        private static uint[] DF1AckTimeoutBounds
        {
            get { return (uint[])Df1AckTimeoutBounds.Clone(); }
        }

        private static byte[] DF1NakRetriesBounds
        {
            get { return (byte[])_DF1EnqRetriesBounds.Clone(); }
        }

        private static byte[] DF1EnqRetriesBounds
        {
            get { return (byte[])_DF1EnqRetriesBounds.Clone(); }
        }

        private static byte[] DF1XmitRetriesBounds
        {
            get { return (byte[])_DF1XmitRetriesBounds.Clone(); }
        }
    }
}
