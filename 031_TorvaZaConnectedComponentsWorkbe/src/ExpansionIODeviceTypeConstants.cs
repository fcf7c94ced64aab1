namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    /// <summary>
    /// Defines constants used by different projects
    /// </summary>
    public static class ExpansionIODeviceTypeConstants
    {
        /// <summary>
        /// Module input or output type
        /// </summary>
        public enum eInputOutput
        {
            /// <summary>
            /// Module output type
            /// </summary>
            output = 0,

            /// <summary>
            /// Module input type
            /// </summary>
            input = 1
        };

        /// <summary>
        /// Since ExpansionIO module has slot starting from 1, but CIP address starts from 0, hence the conversion is required as needed
        /// </summary>
        public const int ExpansionIOSlotZeroIndex = 201;

        /// <summary>
        /// Complex device name for Analog expansion IO
        /// </summary>
        public const string ComplexDeviceNameAnalog = "IOEX_Analog";

        /// <summary>
        /// Complex device name for Digital expansion IO
        /// </summary>
        public const string ComplexDeviceNameDigital = "IOEX_Digit";

        /// <summary>
        /// Simple device name for analog input
        /// </summary>
        public const string SimpleDeviceAnalogInput = "analogIn_EX";

        /// <summary>
        /// Simple device name for analog output
        /// </summary>
        public const string SimpleDeviceAnalogOutput = "analogOut_EX";

        /// <summary>
        /// Simple device name for digital input
        /// </summary>
        public const string SimpleDeviceDigitalInput = "digitIn_EX";

        /// <summary>
        /// Simple device name for digital output
        /// </summary>
        public const string SimpleDeviceDigitalOutput = "digitOut_EX";
    }
}
