/*
 * Shared option lists for serial port settings, plus fixed values for a CompactLogix controller.
 * The lists are public, static and mutable, so a change made through one is seen by every user in
 * the process.
 */
using System.Collections.Generic;

namespace JALROTIX.PVcSettingsPackage.Communication.CommXmlParser
{
    public class PVcSettingConsts
    {
        public static List<string> Ports = new List<string>() { "RS232", "RS422/485 (Full Duplex)", "RS422/485 (Half Duplex)" };
        /// <summary>
        /// The rates are held as strings in ascending order, so callers must parse them to get
        /// numbers.
        /// </summary>
        public static List<string> BaudRates = new List<string>() { "300", "600", "1200", "2400", "4800", "9600", "14400", "19200", "28800", "38400", "56000", "57600", "115200", "128000", "256000" };
        public static List<string> DataBits = new List<string>() { "5", "6", "7", "8" };
        public static List<string> Parities = new List<string>() { "None", "Odd", "Even" };
        public static List<string> StopBits = new List<string>() { "1", "2" };
        public static List<string> FlowControls = new List<string>() { "None", "DTR", "RTS", "DTS, DTR", "RTS Always" };

        /// <summary>
        /// CompactLogix runtime 控制器定义。
        /// </summary>
        public const string COMPACTLOGIXCONTROL = "CompactLogix 5300";

        public const int L1CNTRLSCRNCOUNT = 50;

        public const int L1CNTRLTAGCOUNT = 400;

        public const int L1CNTRLALARMCOUNT = 400;
    }
}
