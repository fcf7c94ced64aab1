/*
 * Serial settings for the ASCII driver, built on SerialCommSettings, which fixes the driver in its
 * constructor. The constructor sets defaults of 19200 baud, no parity, 8 data bits, one stop bit
 * and no handshake. It also sets both the append and termination characters to CR LF. The two
 * character pairs live in private two-byte arrays that only the Set methods change and the Get
 * methods copy out; ToString prints them in hex.
 */
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm;
using System;
using System.Text;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    public class AsciiSerialCommSettings : SerialCommSettings
    {
        /// <summary>
        /// Always exactly two bytes: created in the constructor and only overwritten element by
        /// element.
        /// </summary>
        private readonly byte[] _appendChars;
        private readonly byte[] _terminationChars;

        public AsciiSerialCommSettings()
                : base(SerialCommDriver.ASCII)
        {
            BaudRate = BaudRate.BR_19200;
            Parity = Parity.None;

            _appendChars = new byte[2] { 0x0D, 0x0A }; // CR+LF
            _terminationChars = new byte[2] { 0x0D, 0x0A }; // CR+LF

            DeletionMode = DeletionMode.IGNORE;
            EnableXonXoff = false;
            IsEchoMode = false;
            DataBits = DataBits._8Bit;
            StopBits = StopBits.OneStopBit;
            ControlLine = ControlLine.NoHandshake;
            RtsOffDelay = 0x0;
            RtsSendDelay = 0x0;
        }

        #region Membership

        /// <summary>
        /// Reads and writes the base class's _controlLine field, which Df1SerialCommSettings sets
        /// directly in its constructor.
        /// </summary>
        public ControlLine ControlLine
        {
            get
            {
                return _controlLine;
            }

            set
            {
                _controlLine = value;
            }
        }

        public DeletionMode DeletionMode
        { get; set; }

        public bool EnableXonXoff
        { get; set; }

        public bool IsEchoMode
        { get; set; }

        public DataBits DataBits
        { get; set; }

        public StopBits StopBits
        { get; set; }

        public uint RtsSendDelay
        { get; set; }

        public uint RtsOffDelay
        { get; set; }

        /// <summary>
        /// Returns a new two-byte array, so changing the result does not alter the stored
        /// characters.
        /// </summary>
        public byte[] GetAppendChars()
        {
            return new byte[]
             {
                  _appendChars[0],
                  _appendChars[1]
             };
        }

        public byte[] GetTerminationChars()
        {
            return new byte[]
            {
                _terminationChars[0],
                _terminationChars[1]
            };
        }

        /// <summary>
        /// Accepts exactly two bytes. A first byte of 0xFF is allowed only with a second 0xFF, a
        /// pair that means no append chars. So {0xFF, 0xFF} and {0x0D, 0xFF} pass, while {0xFF,
        /// 0x0A} throws. The bytes are copied into the existing array, so the caller's array is not
        /// kept.
        /// </summary>
        public void SetAppendChars(byte[] bytes)
        {
            if (bytes.Length != 2)
            {
                throw new ArgumentException("Append chars number must be 2");
            }
            if (bytes[0] == 0xFF && bytes[1] != 0xFF)
            {
                throw new ArgumentException("The first char of Append Chars cannot be 0xFF unless it is followed by another 0xFF to signify no Append Chars.");
            }
            _appendChars[0] = bytes[0];
            _appendChars[1] = bytes[1];
        }

        /// <summary>
        /// Follows the same rules as SetAppendChars: a length of two, and 0xFF first only when it
        /// is followed by 0xFF.
        /// </summary>
        public void SetTerminationChars(byte[] bytes)
        {
            if (bytes.Length != 2)
            {
                throw new ArgumentException("Termination chars number must be 2");
            }
            if (bytes[0] == 0xFF && bytes[1] != 0xFF)
            {
                throw new ArgumentException("The first char of Termination Chars cannot be 0xFF unless it is followed by another 0xFF to signify no Termination Chars.");
            }
            _terminationChars[0] = bytes[0];
            _terminationChars[1] = bytes[1];
        }

        #endregion Membership

        #region Overrides

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.AppendLine("Comm Driver: " + Driver);
            builder.AppendLine("DataBits: " + DataBits);
            builder.AppendLine("DeletionMode: " + DeletionMode);
            builder.AppendLine("Enable XonXoff: " + EnableXonXoff);
            builder.AppendLine("Is Echo Mode: " + IsEchoMode);
            builder.AppendLine("Rts Off Delay: " + RtsOffDelay);
            builder.AppendLine("Rts Send Delay: " + RtsSendDelay);
            builder.AppendLine("Stop Bits: " + StopBits);
            // {0:X} prints each byte in hex without padding, so the CR LF defaults show as D, A.
            builder.AppendLine(String.Format("Append Chars: {0:X}, {1:X}", _appendChars[0], _appendChars[1]));
            builder.AppendLine(String.Format("Termination Chars: {0:X}, {1:X}", _terminationChars[0],
                _terminationChars[1]));
            return builder.ToString();
        }

        #endregion Overrides
    }
}
