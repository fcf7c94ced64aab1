namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    /// <summary>
    /// Constants for the device type according to device profie XML.
    /// </summary>
    public static class UPDeviceTypeConstants
    {
        /// <summary>
        /// Comlex Device Analog IN/OUT in Device Profile XML.
        /// </summary>
        public const string ComplexDeviceNameAnalog = "IOUP_Analog";

        /// <summary>
        /// Complex Device Digital IN/OUT in Device Profile XML
        /// </summary>
        public const string ComplexDeviceNameDigital = "IOUP_Digit";

        /// <summary>
        /// Simple Device Analog IN in Device Profile XML.
        /// </summary>
        public const string SimpleDeviceAnalogInput = "analogIn_UP";

        /// <summary>
        /// Simple Device Analog OUT in Device Profile XML.
        /// </summary>
        public const string SimpleDeviceAnalogOutput = "analogOut_UP";

        /// <summary>
        /// Simple Device Digital IN in Device Profile XML.
        /// </summary>
        public const string SimpleDeviceDigitalInput = "digitIn_UP";

        /// <summary>
        /// Simple Device Digital OUT in Device Profile XML.
        /// </summary>
        public const string SimpleDeviceDigitalOutput = "digitOut_UP";

        /// <summary>
        /// The defines the input or output.
        /// </summary>
        public enum eInputOutput
        {
            /// <summary>
            /// Declared first, so output has the value 0 and input 1; reordering changes both
            /// values.
            /// </summary>
            output,
            input
        };

        /// <summary>
        /// The slot zero index of the plugin module devices.
        /// The Io image table has a 101 byte ahead the value  beginning
        /// </summary>
        public const int UPSlotZeroIndex = 101;
    }
}
