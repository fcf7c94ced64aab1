namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// LED manage interface constant values
    /// </summary>
    public static class LEDValueConstants
    {
        /// <summary>
        /// LED input count
        /// </summary>
        public static readonly uint LEDInputCount = 10;

        /// <summary>
        /// LED output count
        /// </summary>
        public static readonly uint LEDOutputCount = 6;

        /// <summary>
        /// Terminal LED data bits size
        /// </summary>
        public static readonly int LEDTerminalItemCount = 22;

        /// <summary>
        /// SMF led data bits size
        /// </summary>
        public static readonly int LEDSMFItemCount = 24;

        /// <summary>
        /// SOF led data bits size
        /// </summary>
        public static readonly int LEDSOFItemCount = 16;

        /// <summary>
        /// Terminal led values array
        /// Combine with the point values of terminal R1, R2, IB1, IB2
        /// </summary>
        /// <remarks>
        /// NOTE: together with Terminal Categroy 0, 1, 2, 3 define in TORLELIX.ModelInterface.Common.Reference
        /// </remarks>
        public static readonly string[] LEDTerminalValuesArray = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "15", "16", "17", "18", "19", "20", "21", "22", "23", "24" };

        /// <summary>
        /// LED types
        /// </summary>
        public enum eLEDType : byte
        {
            /// <summary>
            /// LED not used
            /// </summary>
            NotUsed = 0,

            /// <summary>
            /// LED to show terminal io status
            /// </summary>
            Terminal = 1,

            /// <summary>
            /// LED to show smf io status
            /// </summary>
            SMF = 2,

            /// <summary>
            /// LED to show sof io status
            /// </summary>
            SOF = 3,
        }
    }
}
