namespace TORLELIX.ModelInterface.Comms
{
    /// <summary>
    /// Scan time bases in milliseconds
    /// </summary>
    public static class ScannerTimeConsts
    {
        /// <summary>
        /// System Timer tick interval -
        /// System.Windows.Forms.Timer class: Tick interval: 1~32767 milliseconds
        /// </summary>
        public static long TIMER_INTERVAL_QUANTUM = 166;             
        /// <summary>
        /// The rates below are in milliseconds. They are not multiples of TIMER_INTERVAL_QUANTUM,
        /// so a timer with that tick can only come near them.
        /// </summary>
        public static long SCAN_RATE_FAST_INTERNAL = 300;
        public static long SCAN_RATE_FAST_DATA = 400;
        public static long SCAN_RATE_SLOW_DATA = 900;
        public static long SCAN_RATE_FAST_CLOCK = 500;
        public static long SCAN_RATE_SLOW_CLOCK = 1000;

        /// <summary>
        /// Scanner scan time based on millisecond 
        /// These scan times are considered to be idle time
        /// </summary>
        public static long SCAN_ACD_DETECT = 20000;             // 20 sec
        public static long SCAN_PORT_SETTING = 10000;           // 10 sec
        public static long SCAN_IP_UPDATE = 10000;              // 10 sec
    }
}
