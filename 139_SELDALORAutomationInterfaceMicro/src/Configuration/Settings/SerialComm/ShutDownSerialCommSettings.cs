/*
 * Settings for the shut-down driver. The class adds no members and only fixes the driver to
 * SerialCommDriver.ShutDown.
 */
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    public class ShutDownSerialCommSettings : SerialCommSettings
    {
        public ShutDownSerialCommSettings()
                : base(SerialCommDriver.ShutDown)
        {
        }
    }   // class ShutDownSerialCommSettings
}
