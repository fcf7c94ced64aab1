/*
 * Holds the settings of one WMP node and packs them into a fixed 11-byte block in RawData, or
 * unpacks them from it. The layout is: byte 0 general mode, byte 1 operating mode, bytes 2–3 slave
 * ID, 4–5 primary gateway ID, 6–7 channel, 8–9 transmit interval, byte 10 auto-send flag. The
 * ushorts use the host byte order through BitConverter. The static helpers map enum members to and
 * from the text in their DescriptionAttribute by reflection.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Reflection;
using System.ComponentModel;

namespace ixmeRex.WMP
{
    public class WMPConfig
    {
        /// <summary>
        /// Two one-byte enums, plus four ushorts of two bytes each, plus one flag byte gives 11.
        /// Encode allocates this size and Decode requires it, so any change to the layout must keep
        /// this count in step.
        /// </summary>
        public const byte numberOfBytes = 11;

        private byte[] rawData;
        private WMPMode wMPGeneralMode;
        private WMPOperatingMode operatingMode;
        private ushort wMPSlaveID;
        private ushort primaryGWId;
        private ushort channelID;
        private ushort transmitInterval;
        private bool autoSend;

        [XmlIgnore]
        public byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        [XmlAttribute("WMPSlaveID")]
        public ushort WMPSlaveID
        {
            get { return wMPSlaveID; }
            set { wMPSlaveID = value; }
        }

        [XmlAttribute("ChannelID")]
        public ushort ChannelID
        {
            get { return channelID; }
            set { channelID = value; }
        }

        [XmlAttribute("PrimaryGWId")]
        public ushort PrimaryGWId
        {
            get { return primaryGWId; }
            set { primaryGWId = value; }
        }

        [XmlAttribute("WMPGeneralMode")]
        public WMPMode WMPGeneralMode
        {
            get { return wMPGeneralMode; }
            set { wMPGeneralMode = value; }
        }

        [XmlAttribute("OperatingMode")]
        public WMPOperatingMode OperatingMode
        {
            get { return operatingMode; }
            set { operatingMode = value; }
        }

        /// <summary>
        /// The XML attribute name differs from the property name, so XmlSerializer reads and writes
        /// this value as SleepInterval.
        /// </summary>
        [XmlAttribute("SleepInterval")]
        public ushort TransmitInterval
        {
            get { return transmitInterval; }
            set { transmitInterval = value; }
        }

        [XmlAttribute("AutoSend")]
        public bool AutoSend
        {
            get { return autoSend; }
            set { autoSend = value; }
        }

        /// <summary>
        /// Defaults give mode off, battery operation, all IDs and the interval at 0, and auto-send
        /// off. RawData stays null until Encode runs or a caller sets it.
        /// </summary>
        public WMPConfig()
        {
            wMPSlaveID = 0;
            channelID = 0;
            primaryGWId = 0;
            wMPGeneralMode = WMPMode.WMP_MODE_OFF;
            operatingMode = WMPOperatingMode.Battery;
            transmitInterval = 0;
            autoSend = false;
        }

        public void Encode()
        {
            int cpt = 0;

            byte[] data = new byte[numberOfBytes];

            // Each enum is stored in a single byte, so only numeric values from 0 to 255 survive
            // the round trip.
            data[cpt] = (byte)wMPGeneralMode;
            cpt += sizeof(byte);

            data[cpt] = (byte)operatingMode;
            cpt += sizeof(byte);

            System.Buffer.BlockCopy(BitConverter.GetBytes(wMPSlaveID), 0, data, cpt, sizeof(UInt16));
            cpt += sizeof(UInt16);

            System.Buffer.BlockCopy(BitConverter.GetBytes(primaryGWId), 0, data, cpt, sizeof(UInt16));
            cpt += sizeof(UInt16);

            System.Buffer.BlockCopy(BitConverter.GetBytes(channelID), 0, data, cpt, sizeof(UInt16));
            cpt += sizeof(UInt16);

            System.Buffer.BlockCopy(BitConverter.GetBytes(transmitInterval), 0, data, cpt, sizeof(UInt16));
            cpt += sizeof(UInt16);

            // Auto-send is written as exactly 1 or 0.
            data[cpt] = (byte)(autoSend ? 1 : 0);
            cpt += sizeof(byte);

            rawData = data;
        }

        /// <summary>
        /// Return false if decoding error.
        /// </summary>
        /// <returns></returns>
        public bool Decode()
        {
            // The size check applies only to the length. A block shorter than 11 bytes returns
            // false with every field unchanged.
            if (rawData.Length < numberOfBytes) return false;

            int cpt = 0;

            // The cast does not check that the byte names a defined member, so an unknown byte
            // gives an enum value with no name.
            wMPGeneralMode = (WMPMode)rawData[cpt];
            cpt += sizeof(byte);

            operatingMode = (WMPOperatingMode)rawData[cpt];
            cpt += sizeof(byte);

            wMPSlaveID = BitConverter.ToUInt16(rawData, cpt);
            cpt += sizeof(UInt16);

            primaryGWId = BitConverter.ToUInt16(rawData, cpt);
            cpt += sizeof(UInt16);

            channelID = BitConverter.ToUInt16(rawData, cpt);
            cpt += sizeof(UInt16);

            transmitInterval = BitConverter.ToUInt16(rawData, cpt);
            cpt += sizeof(UInt16);

            // Only the byte value 1 reads as true. Any other value, such as 2, gives false.
            autoSend = (rawData[cpt] == 1);
            cpt += sizeof(byte);

            return true;
        }

        /// <summary>
        /// Needs a DescriptionAttribute on the enum member.
        /// </summary>
        public static string ConvertOperatingModeToText(WMPOperatingMode operMode)
        {
            // The field is found by the member's ToString name. A value that is not a named member
            // therefore finds no field and cannot yield a description.
            FieldInfo fi = operMode.GetType().GetField(operMode.ToString());
            DescriptionAttribute da = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

            return da.Description;
        }

        public static WMPOperatingMode ConvertTextToOperatingMode(string operModeText)
        {
            // Members are tried in enum order, and every member reached must carry a
            // DescriptionAttribute. The match is exact and case-sensitive against the trimmed
            // input, so " Battery " matches a description of "Battery" but "battery" does not.
            foreach (WMPOperatingMode o in Enum.GetValues(typeof(WMPOperatingMode)))
            {
                FieldInfo fi = o.GetType().GetField(o.ToString());
                DescriptionAttribute da = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

                if (da.Description == operModeText.Trim()) return o;

            }
            // Text that matches no description falls back to Undefined.
            return WMPOperatingMode.Undefined;
        }

        public static string ConvertWmpModeToText(WMPMode wmpMode)
        {
            FieldInfo fi = wmpMode.GetType().GetField(wmpMode.ToString());
            DescriptionAttribute da = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

            return da.Description;
        }


        /// <summary>
        /// Works like ConvertTextToOperatingMode but for WMPMode. Text that matches nothing returns
        /// WMP_MODE_OFF, so unknown text cannot be told apart from an explicit off.
        /// </summary>
        public static WMPMode ConvertTextToWmpMode(string wmpModeText)
        {
            foreach (WMPMode m in Enum.GetValues(typeof(WMPMode)))
            {
                FieldInfo fi = m.GetType().GetField(m.ToString());
                DescriptionAttribute da = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

                if (da.Description == wmpModeText.Trim()) return m;

            }
            return WMPMode.WMP_MODE_OFF;
        }
    }
}
