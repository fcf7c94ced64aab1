/*
 * Gives each configuration block a fixed integer sequence number in one internal static class, so
 * the values are inlined wherever this assembly uses them. The numbers are not one-to-one: several
 * values are reused by two names, and an upload group reorders some serial-side items.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    internal static class Constants
    {
        //Sequence number for synching from CCW to power up...refer to Xml upto 12.30 for all the Sequences
        public const int Sequence_Identity = 0;
        public const int Sequence_PortClass = 1;
        public const int Sequence_PortInstance = 2;
        public const int Sequence_IOAutoConfig = 3;
        public const int Sequence_UPAutoConfig = 4;
        public const int Sequence_ModbusObject = 5;
        public const int Sequence_DF1Object = 6;
        public const int Sequence_SerialPortObject = 7;
        public const int Sequence_AsciiObject = 8;
        public const int Sequence_SystemStatus = 9;
        public const int Sequence_RealTimeClock = 10;
        public const int Sequence_IOConfig = 11;
        public const int Sequence_UPConfig = 12;
        public const int Sequence_ModbusMap = 13;
        /// <summary>
        /// The numbering jumps from 13 to 15 here, so 14 has no name in this class.
        /// </summary>
        public const int Sequence_PHI = 15;
        public const int Sequence_MM = 16;
        public const int Sequence_TrimPot = 17;
        public const int Sequence_TSL = 18;
        public const int Sequence_EDS = 19;
        public const int Sequence_LCD = 20;
        public const int Sequence_USB = 21;

        /// <summary>
        /// TCPIP and EthernetLink take 22 and 23, the same values as MotionEngine and MotionConfig
        /// below, so one switch cannot list both names of a pair as separate case labels.
        /// </summary>
        public const int Sequence_TCPIP = 22;
        public const int Sequence_EthernetLink = 23;

        public const int Sequence_MotionEngine = 22;// receive and read
        public const int Sequence_MotionConfig = 23;// transmit and write
        public const int Sequence_MotionStatus = 24;// receive and read

        /// <summary>
        /// Config and status for this block share 25, so both directions use one number.
        /// </summary>
        public const int Sequence_FBMotionConfig = 25;// transmit and write
        public const int Sequence_FBMotionStatus = 25;// receive and read

        public const int Sequence_ExpansionIOAutoConfig = 26;
        public const int Sequence_ExpansionIOConfig = 27;
        public const int Sequence_ExpansionIOInputData = 28;
        public const int Sequence_MotionHSCApplicationCIP = 29;

        public const int Sequence_RemoteLCDConfig = 30;
        public const int Sequence_RemoteLCDBootMessageConfig = 31;
        public const int Sequence_DataProtectionConfig  = 32;
        public const int Sequence_SocketCounterFile  = 33;
        public const int Sequence_TSLEnhanced = 34;

        /// <summary>
        /// Upload numbering swaps two entries compared with the values above: Modbus becomes 7 and
        /// serial port becomes 5, while DF1 stays 6 and ASCII stays 8.
        /// </summary>
        public const int Sequence_ModbusObject_Upload = 7;
        public const int Sequence_DF1Object_Upload = 6;
        public const int Sequence_SerialPortObject_Upload = 5;
        public const int Sequence_AsciiObject_Upload = 8;

        public const int Sequence_WallClockTime = 95;

        public const int Sequence_FileManagerObject = 96;

        public const int Sequence_MiscellaneousConfiguration = 97; // ASCII String, Datalog Recipe and Security Digest/Keys

        public const int Sequence_MiscellaneousConfiguration2 = 98; // Client/server security configuration

        /// <summary>
        /// 98 is also MiscellaneousConfiguration2, so the two names cannot be told apart by value.
        /// </summary>
        public const int Sequence_IXLConfigClass = 98;//Ixl configuration in xml and in controller
        public const int Sequence_IXLConfig = 99;//Ixl configuration in storageclass
    }
}
