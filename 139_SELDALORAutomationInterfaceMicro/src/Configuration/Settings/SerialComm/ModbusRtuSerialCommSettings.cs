/*
 * Serial settings for the Modbus RTU driver, passed to the base as SerialCommDriver.MODUBUS_RTU.
 * The constructor defaults to the master role, 19200 baud, no parity, the Rs485_3_Wire medium, one
 * stop bit and unit address 1. It also sets zero inter-frame and RTS delays, and 200 for both the
 * response timer and the broadcast pause. None of the properties check ranges, and ToString prints
 * each of them after the driver.
 */
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm;
using System.Text;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    public class ModBusRtuSerialCommSettings : SerialCommSettings
    {
        /// <summary>
        /// These are static readonly fields rather than constants; both defaults are 200.
        /// </summary>
        private static readonly uint MBResponseTimerDefault = 200;
        private static readonly uint MBBroadcastPauseDefault = 200;

        public ModBusRtuSerialCommSettings()
                : base(SerialCommDriver.MODUBUS_RTU)
        {
            Role = ModbusRole.ModbusMaster;
            BaudRate = BaudRate.BR_19200;
            Parity = Parity.None;
            CommMedia = CommMedia.Rs485_3_Wire;
            StopBits = StopBits.OneStopBit;
            ResponseTimer = MBResponseTimerDefault;
            BroadcastPause = MBBroadcastPauseDefault;
            InterFrameDelay = 0x0;
            UnitAddress = 1;
            RtsPostDelay = 0;
            RtsPreDelay = 0;
        }

        #region Membership

        public uint BroadcastPause
        { get; set; }

        public uint ResponseTimer
        { get; set; }

        public uint InterFrameDelay
        { get; set; }

        /// <summary>
        /// This class declares its own StopBits property, separate from the one on
        /// AsciiSerialCommSettings.
        /// </summary>
        public StopBits StopBits
        { get; set; }

        public ModbusRole Role
        { get; set; }

        /// <summary>
        /// A byte, so the unit address can range over 0 to 255 with no further check.
        /// </summary>
        public byte UnitAddress
        { get; set; }

        public CommMedia CommMedia
        { get; set; }

        public uint RtsPreDelay
        { get; set; }

        public uint RtsPostDelay
        { get; set; }

        #endregion Membership

        #region Overrides

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.AppendLine("Comm Driver: " + Driver);
            builder.AppendLine("Rts Post Delay: " + RtsPostDelay);
            builder.AppendLine("Rts Pre  Delay: " + RtsPreDelay);
            builder.AppendLine("CommMedia: " + CommMedia);
            builder.AppendLine("Unit Address: " + UnitAddress);
            builder.AppendLine("Role: " + Role);
            builder.AppendLine("Stop Bits: " + StopBits);
            builder.AppendLine("Inter Frame Delay: " + InterFrameDelay);
            builder.AppendLine("Response Timer: " + ResponseTimer);
            builder.AppendLine("Broadcast Pause: " + BroadcastPause);
            return builder.ToString();
        }

        #endregion Overrides
    }
}
