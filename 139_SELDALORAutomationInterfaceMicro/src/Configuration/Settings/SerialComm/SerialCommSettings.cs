/*
 * Abstract base for the serial driver settings. The driver is fixed at construction and only
 * privately settable, while baud rate and parity are shared.
 */
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    public abstract class SerialCommSettings : ISerialCommSettings
    {
        /// <summary>
        /// Internal, so subclasses set it directly; AsciiSerialCommSettings wraps it in its
        /// ControlLine property.
        /// </summary>
        internal ControlLine _controlLine;

        protected SerialCommSettings(SerialCommDriver driver)
        {
            Driver = driver;
        }

        #region Membership

        public SerialCommDriver Driver
        { get; private set; }

        public BaudRate BaudRate
        { get; set; }

        public Parity Parity
        { get; set; }

        #endregion Membership
    }
}
