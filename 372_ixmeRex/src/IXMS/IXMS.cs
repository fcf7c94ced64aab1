/*
 * Turns fixed-layout byte payloads from an IXMS board into typed values, and checks DNP3 group and
 * variation codes against tag data types. Most classes hold a RawData buffer that the caller must
 * set before calling Decode. Decode reads fields at fixed offsets with BitConverter in host byte
 * order and stores them, returning true or false. IXMSSDFileList cuts its buffer into 40-byte
 * records that IXMS_FileInfo decodes. IXMSSystemTime also builds the outgoing 24-byte time payload
 * that its own Decode reads back. DNPItemCheck and FileErrorMsgConversion are lookup helpers that
 * report through a message box or through an enum member's description text.
 */
using EnvDTE;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Viewpoints.Dictionary;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Text;
namespace ixmeRex.IXMS
{
    /// <summary>
    /// Holds one lookup array per tag data type, listing the group and variation keys that type
    /// accepts. The constructor fills the arrays once, and afterwards they are only read by
    /// dnpItemConsistencyCheck.
    /// </summary>
    public class DNPItemCheck
    {
        /// <summary>
        /// Keys have the form "G" plus a three-digit group plus "V" plus a two-digit variation, the
        /// same shape dnpItemConsistencyCheck builds by joining its two inputs. Each array's length
        /// must equal the number of SetValue calls for it: an index past the end throws
        /// IndexOutOfRangeException, and an unfilled slot stays null and never matches.
        /// </summary>
        string[] boolContainer;
        string[] byteContainer;
        string[] vt48Container;
        string[] vt16Container;
        string[] v2Container;
        string[] crobContainer;
        string[] pcbContainer;
        string[] st48Container;
        string[] fv32Container;
        string[] fv16Container;
        string[] udintContainer;
        string[] uintContainer;
        string[] fv32tContainer;
        string[] fv16tContainer;
        string[] fvsContainer;
        string[] fvdContainer;
        string[] fvstContainer;
        string[] fvdtContainer;
        string[] realContainer;
        string[] v32cContainer;
        string[] v16cContainer;
        string[] vscContainer;
        string[] vdcContainer;
        string[] ulintContainer;
        string[] abstContainer;
        string[] stvContainer;
        /// <summary>
        /// Sizes every array first and then fills it slot by slot. A key may sit under more than
        /// one type; for example "G052V01" and "G080V01" are in both udintContainer and
        /// uintContainer, so that pair passes the check for either type.
        /// </summary>
        public DNPItemCheck()
        {
            boolContainer = new string[3];
            byteContainer = new string[10];
            vt48Container = new string[4];
            vt16Container = new string[2];
            v2Container = new string[1];
            crobContainer = new string[1];
            pcbContainer = new string[1];
            st48Container = new string[1];
            fv32Container = new string[15];
            fv16Container = new string[15];
            udintContainer = new string[11];
            uintContainer = new string[11];
            fv32tContainer = new string[11];
            fv16tContainer = new string[11];
            fvsContainer = new string[7];
            fvdContainer = new string[7];
            fvstContainer = new string[4];
            fvdtContainer = new string[4];
            realContainer = new string[1];
            v32cContainer = new string[1];
            v16cContainer = new string[1];
            vscContainer = new string[1];
            vdcContainer = new string[1];
            ulintContainer = new string[5];
            abstContainer = new string[1];
            stvContainer = new string[1];
            // To add a key for a type, enlarge that array in the allocation block above and add a
            // SetValue at the next free index.
            boolContainer.SetValue("G001V01", 0);
            boolContainer.SetValue("G010V01", 1);
            boolContainer.SetValue("G012V03", 2);
            byteContainer.SetValue("G001V02", 0);
            byteContainer.SetValue("G002V01", 1);
            byteContainer.SetValue("G003V02", 2);
            byteContainer.SetValue("G004V01", 3);
            byteContainer.SetValue("G010V02", 4);
            byteContainer.SetValue("G013V01", 5);
            byteContainer.SetValue("G102V01", 6);
            byteContainer.SetValue("G111V01", 7);
            byteContainer.SetValue("G112V01", 8);
            byteContainer.SetValue("G113V01", 9);
            vt48Container.SetValue("G002V02", 0);
            vt48Container.SetValue("G004V02", 1);
            vt48Container.SetValue("G011V02", 2);
            vt48Container.SetValue("G002V02", 3);
            vt16Container.SetValue("G002V03", 0);
            vt16Container.SetValue("G004V03", 1);
            v2Container.SetValue("G003V01", 0);
            crobContainer.SetValue("G012V01", 0);
            pcbContainer.SetValue("G012V02", 0);
            st48Container.SetValue("G013V02", 0);
            fv32Container.SetValue("G020V01", 0);
            fv32Container.SetValue("G020V03", 1);
            fv32Container.SetValue("G021V01", 2);
            fv32Container.SetValue("G021V03", 3);
            fv32Container.SetValue("G022V01", 4);
            fv32Container.SetValue("G022V03", 5);
            fv32Container.SetValue("G023V01", 6);
            fv32Container.SetValue("G023V03", 7);
            fv32Container.SetValue("G030V01", 8);
            fv32Container.SetValue("G031V01", 9);
            fv32Container.SetValue("G032V01", 10);
            fv32Container.SetValue("G033V01", 11);
            fv32Container.SetValue("G040V01", 12);
            fv32Container.SetValue("G042V01", 13);
            fv32Container.SetValue("G043V01", 14);
            fv16Container.SetValue("G020V02", 0);
            fv16Container.SetValue("G020V04", 1);
            fv16Container.SetValue("G021V02", 2);
            fv16Container.SetValue("G021V04", 3);
            fv16Container.SetValue("G022V02", 4);
            fv16Container.SetValue("G022V04", 5);
            fv16Container.SetValue("G023V02", 6);
            fv16Container.SetValue("G023V04", 7);
            fv16Container.SetValue("G030V02", 8);
            fv16Container.SetValue("G031V02", 9);
            fv16Container.SetValue("G032V02", 10);
            fv16Container.SetValue("G033V02", 11);
            fv16Container.SetValue("G040V02", 12);
            fv16Container.SetValue("G042V02", 13);
            fv16Container.SetValue("G043V02", 14);
            udintContainer.SetValue("G020V05", 0);
            udintContainer.SetValue("G020V07", 1);
            udintContainer.SetValue("G021V09", 2);
            udintContainer.SetValue("G021V11", 3);
            udintContainer.SetValue("G030V03", 4);
            udintContainer.SetValue("G031V05", 5);
            udintContainer.SetValue("G034V02", 6);
            udintContainer.SetValue("G052V01", 7);
            udintContainer.SetValue("G052V02", 8);
            udintContainer.SetValue("G080V01", 9);
            udintContainer.SetValue("G101V02", 10);
            uintContainer.SetValue("G020V06", 0);
            uintContainer.SetValue("G020V08", 1);
            uintContainer.SetValue("G021V10", 2);
            uintContainer.SetValue("G021V12", 3);
            uintContainer.SetValue("G030V04", 4);
            uintContainer.SetValue("G031V06", 5);
            uintContainer.SetValue("G034V01", 6);
            uintContainer.SetValue("G052V01", 7);
            uintContainer.SetValue("G052V02", 8);
            uintContainer.SetValue("G080V01", 9);
            uintContainer.SetValue("G101V01", 10);
            fv32tContainer.SetValue("G021V05", 0);
            fv32tContainer.SetValue("G021V07", 1);
            fv32tContainer.SetValue("G022V05", 2);
            fv32tContainer.SetValue("G022V07", 3);
            fv32tContainer.SetValue("G023V05", 4);
            fv32tContainer.SetValue("G023V07", 5);
            fv32tContainer.SetValue("G031V03", 6);
            fv32tContainer.SetValue("G032V03", 7);
            fv32tContainer.SetValue("G033V03", 8);
            fv32tContainer.SetValue("G042V03", 9);
            fv32tContainer.SetValue("G043V03", 10);
            fv16tContainer.SetValue("G021V06", 0);
            fv16tContainer.SetValue("G021V08", 1);
            fv16tContainer.SetValue("G022V06", 2);
            fv16tContainer.SetValue("G022V08", 3);
            fv16tContainer.SetValue("G023V06", 4);
            fv16tContainer.SetValue("G023V08", 5);
            fv16tContainer.SetValue("G031V04", 6);
            fv16tContainer.SetValue("G032V04", 7);
            fv16tContainer.SetValue("G033V04", 8);
            fv16tContainer.SetValue("G042V04", 9);
            fv16tContainer.SetValue("G043V04", 10);
            fvsContainer.SetValue("G030V05", 0);
            fvsContainer.SetValue("G031V07", 1);
            fvsContainer.SetValue("G032V05", 2);
            fvsContainer.SetValue("G033V05", 3);
            fvsContainer.SetValue("G040V03", 4);
            fvsContainer.SetValue("G042V05", 5);
            fvsContainer.SetValue("G043V05", 6);
            fvdContainer.SetValue("G030V06", 0);
            fvdContainer.SetValue("G031V08", 1);
            fvdContainer.SetValue("G032V06", 2);
            fvdContainer.SetValue("G033V06", 3);
            fvdContainer.SetValue("G040V04", 4);
            fvdContainer.SetValue("G042V06", 5);
            fvdContainer.SetValue("G043V06", 6);
            fvstContainer.SetValue("G032V07", 0);
            fvstContainer.SetValue("G033V07", 1);
            fvstContainer.SetValue("G042V07", 2);
            fvstContainer.SetValue("G043V07", 3);
            fvdtContainer.SetValue("G032V08", 0);
            fvdtContainer.SetValue("G033V08", 1);
            fvdtContainer.SetValue("G042V08", 2);
            fvdtContainer.SetValue("G043V08", 3);
            realContainer.SetValue("G034V03", 0);
            v32cContainer.SetValue("G041V01", 0);
            v16cContainer.SetValue("G041V02", 0);
            vscContainer.SetValue("G041V03", 0);
            vdcContainer.SetValue("G041V04", 0);
            ulintContainer.SetValue("G050V01", 0);
            ulintContainer.SetValue("G050V03", 1);
            ulintContainer.SetValue("G051V01", 2);
            ulintContainer.SetValue("G051V02", 3);
            ulintContainer.SetValue("G101V03", 4);
            abstContainer.SetValue("G050V02", 0);
            stvContainer.SetValue("G050V04", 0);
        }
        /// <summary>
        /// Picks the array that matches dataType and looks up dnpGroup + dnpVariation in it,
        /// showing a warning dialog when the key is absent. Nothing is returned, so the dialog is
        /// the only result. Inputs must already carry their prefixes. For example, "G030" and "V01"
        /// give "G030V01", which is in fv32Container: a DNP3_Flag8Value32 tag passes silently,
        /// while the same pair on a UINT tag warns. A null argument joins as an empty string.
        /// </summary>
        public void dnpItemConsistencyCheck(string dnpGroup, string dnpVariation, ZalveLia.ZalveLiaTagDataType dataType)
        {
            // Becomes true only when the chosen array lacks the key, so the default branch shows
            // just its own error and never the mismatch warning as well.
            bool status = false;
            switch (dataType)
            {
                case ZalveLia.ZalveLiaTagDataType.BOOL:
                    // Contains on a string array uses default string equality, which is ordinal
                    // and case-sensitive, so "g001v01" does not match "G001V01".
                    if (!boolContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.BYTE:
                    if (!byteContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_Value8Time48:
                    if (!vt48Container.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_Value8Time16:
                    if (!vt16Container.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_CROB:
                    if (!crobContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_PCB:
                    if (!pcbContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_Status8Time48:
                    if (!st48Container.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_Flag8Value32:
                    if (!fv32Container.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_Flag8Value16:
                    if (!fv16Container.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.UDINT:
                    if (!udintContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.UINT:
                    if (!uintContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_Flag8Value32Time48:
                    if (!fv32tContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_Flag8Value16Time48:
                    if (!fv16tContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_Flag8ValueSingle:
                    if (!fvsContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_Flag8ValueDouble:
                    if (!fvdContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_Flag8ValueSingleTime48:
                    if (!fvstContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_Flag8ValueDoubleTime48:
                    if (!fvdtContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.REAL:
                    if (!realContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_Value32Control8:
                    if (!v32cContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_Value16Control8:
                    if (!v16cContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_ValueSingleControl8:
                    if (!vscContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_ValueDoubleControl8:
                    if (!vdcContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.ULINT:
                    if (!ulintContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_AbsTime48Interval32:
                    if (!abstContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                case ZalveLia.ZalveLiaTagDataType.DNP3_StartTime48Value32Units8:
                    if (!stvContainer.Contains(dnpGroup + dnpVariation))
                    {
                        status = true;
                    }
                    break;
                // Any data type value not listed above lands here; it gets an error dialog and no
                // lookup is done.
                default:
                    MessageBox.Show("Error! Data type not supported.");
                    break;
            }
            if (status)
                MessageBox.Show("Warning! DNP3 type and the data type mismatch.");
        }
    }

    /// <summary>
    /// Decodes eight one-byte power states, one per board peripheral, from RawData.
    /// </summary>
    public class IXMSDeviceStats
    {
        /// <summary>
        /// Kept for callers as the expected payload size, which is also the length Decode
        /// checks against.
        /// </summary>
        public const byte numberOfByte = 8;
        /// <summary>
        /// Must be set through RawData before Decode is called; a null buffer makes Decode throw
        /// NullReferenceException.
        /// </summary>
        byte[] rawData;
        IXMSDevicePowerStatus adc;
        IXMSDevicePowerStatus dac;
        IXMSDevicePowerStatus rtd;
        IXMSDevicePowerStatus usb;
        IXMSDevicePowerStatus serialPort;
        IXMSDevicePowerStatus wiznet;
        IXMSDevicePowerStatus zigbee;
        IXMSDevicePowerStatus pvSensor;
        /// <summary>
        /// Starts every peripheral as OFF, so the getters report OFF until a Decode succeeds.
        /// </summary>
        public IXMSDeviceStats()
        {
            adc = IXMSDevicePowerStatus.OFF;
            dac = IXMSDevicePowerStatus.OFF;
            rtd = IXMSDevicePowerStatus.OFF;
            usb = IXMSDevicePowerStatus.OFF;
            serialPort = IXMSDevicePowerStatus.OFF;
            wiznet = IXMSDevicePowerStatus.OFF;
            zigbee = IXMSDevicePowerStatus.OFF;
            pvSensor = IXMSDevicePowerStatus.OFF;
        }
        public byte[] RawData
        {
            get
            {
                return rawData;
            }
            set
            {
                rawData = value;
            }
        }
        /// <summary>
        /// These getters are read-only; only Decode changes the values behind them.
        /// </summary>
        public IXMSDevicePowerStatus Adc
        {
            get
            {
                return adc;
            }
        }
        public IXMSDevicePowerStatus Dac
        {
            get
            {
                return dac;
            }
        }
        public IXMSDevicePowerStatus Rtd
        {
            get
            {
                return rtd;
            }
        }
        public IXMSDevicePowerStatus Usb
        {
            get
            {
                return usb;
            }
        }
        public IXMSDevicePowerStatus SerialPort
        {
            get
            {
                return serialPort;
            }
        }
        public IXMSDevicePowerStatus Wiznet
        {
            get
            {
                return wiznet;
            }
        }
        public IXMSDevicePowerStatus Zigbee
        {
            get
            {
                return zigbee;
            }
        }
        public IXMSDevicePowerStatus PvSensor
        {
            get
            {
                return pvSensor;
            }
        }
        /// <summary>
        /// Maps byte i of RawData to one peripheral in fixed order: 0 adc, 1 dac, 2 rtd, 3 usb, 4
        /// serialPort, 5 wiznet, 6 zigbee, 7 pvSensor. Each byte is cast straight to
        /// IXMSDevicePowerStatus. C# does not range-check enum casts, so a byte with no named
        /// member is stored as that raw number. Bytes past the eighth are ignored.
        /// </summary>
        public bool Decode()
        {
            // Compares with the literal 8 rather than numberOfByte, so the two values have to
            // change together.
            if (rawData.Length < 8)
            {
                return false; // Invalid packet
            }
            else
            {
                int offset = 0;
                adc = (IXMSDevicePowerStatus)rawData[offset];
                offset += 1;
                dac = (IXMSDevicePowerStatus)rawData[offset];
                offset += 1;
                rtd = (IXMSDevicePowerStatus)rawData[offset];
                offset += 1;
                usb = (IXMSDevicePowerStatus)rawData[offset];
                offset += 1;
                serialPort = (IXMSDevicePowerStatus)rawData[offset];
                offset += 1;
                wiznet = (IXMSDevicePowerStatus)rawData[offset];
                offset += 1;
                zigbee = (IXMSDevicePowerStatus)rawData[offset];
                offset += 1;
                pvSensor = (IXMSDevicePowerStatus)rawData[offset];
                offset += 1;

                return true;
            }
        }
    }
    /// <summary>
    /// Decodes a 14-byte SD card report into the card type, its status and three 32-bit numbers
    /// kept as decimal strings. The setters also let callers fill these fields directly without any
    /// buffer.
    /// </summary>
    public class IXMSSDCardStats
    {
        public const byte numberOfByte = 14;
        /// <summary>
        /// Must be set before Decode or TotalBytes is called; both read its Length and throw
        /// NullReferenceException when it is null.
        /// </summary>
        byte[] rawData;
        IXMSSDCardType cardType;
        IXMSSDCardStatus cardStatus;
        /// <summary>
        /// The three numbers are held as text and start as empty strings, so they read as "" until
        /// a Decode succeeds.
        /// </summary>
        string availableSpace;
        string totalSpace;
        string totalPerc;

        public IXMSSDCardStats()
        {
            cardStatus = IXMSSDCardStatus.Unknown;
            cardType = IXMSSDCardType.Unknown;
            availableSpace = "";
            totalSpace = "";
            totalPerc = "";

        }
        public byte[] RawData
        {
            get
            {
                return rawData;
            }
            set
            {
                rawData = value;
            }
        }
        public IXMSSDCardStatus CardStatus
        {
            get
            {
                return cardStatus;
            }
            set
            {
                cardStatus = value;
            }
        }
        public IXMSSDCardType CardType
        {
            get
            {
                return cardType;
            }
            set
            {
                cardType = value;
            }
        }
        public string AvailableSpace
        {
            get
            {
                return availableSpace;
            }
            set
            {
                availableSpace = value;
            }
        }
        public string TotalSpace
        {
            get
            {
                return totalSpace;
            }
            set
            {
                totalSpace = value;
            }

        }
        public string TotalPercentage
        {
            get
            {
                return totalPerc;
            }
            set
            {
                totalPerc = value;
            }
        }
        /// <summary>
        /// Layout: byte 0 is the card type, byte 1 the status, bytes 2-5 the total, bytes 6-9 the
        /// available amount and bytes 10-13 the percentage. Each number is a UInt32 in host byte
        /// order, which is little-endian on x86 and x64. For example, bytes 2-5 of 00 10 00 00 give
        /// 4096, stored as "4096". No unit or scaling is applied, and on a short buffer the method
        /// returns false with every field left unchanged.
        /// </summary>
        public bool Decode()
        {
            // The literal 14 here equals numberOfByte and must stay in step with it.
            if (rawData.Length < 14)
            {
                return false; // Invalid packet
            }
            else
            {
                int offset = 0;
                cardType = (IXMSSDCardType)rawData[offset];
                offset += 1;
                cardStatus = (IXMSSDCardStatus)rawData[offset];
                offset += 1;
                uint ts = BitConverter.ToUInt32(rawData, offset);
                offset += 4;
                uint aval = BitConverter.ToUInt32(rawData, offset);
                offset += 4;
                uint p = BitConverter.ToUInt32(rawData, offset);
                offset += 4;
                totalSpace = ts.ToString();
                availableSpace = aval.ToString();
                totalPerc = p.ToString();
                return true;
            }
        }
        /// <summary>
        /// Reports the length of the buffer, not any decoded value.
        /// </summary>
        public int TotalBytes()
        {
            return rawData.Length;
        }
    }
    /// <summary>
    /// Turns a FILE_ERRORS value into the text of the DescriptionAttribute on its enum member.
    /// </summary>
    public static class FileErrorMsgConversion
    {
        /// <summary>
        /// Finds the enum field whose name equals pErr.ToString() through reflection and returns
        /// its Description. A value with no named member prints as a number, so GetField returns
        /// null and GetCustomAttribute throws. A member without a DescriptionAttribute gives a null
        /// attribute, and reading Description then throws NullReferenceException.
        /// </summary>
        public static string FileError_ConvertToString(FILE_ERRORS pErr)
        {
            System.Reflection.FieldInfo fi = pErr.GetType().GetField(pErr.ToString());
            System.ComponentModel.DescriptionAttribute attribute =
                (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(
                fi, typeof(System.ComponentModel.DescriptionAttribute));

            return attribute.Description;
        }
    }
    /// <summary>
    /// Describes one 40-byte file record: a 27-byte name, a 9-byte timestamp and a 4-byte size, in
    /// that order.
    /// </summary>
    public struct IXMS_FileInfo
    {
        /// <summary>
        /// Fills curFile from the record that starts at offset. When fewer than SectionBytesCount
        /// bytes remain, it returns false and leaves curFile unchanged. curFile is passed by ref
        /// because IXMS_FileInfo is a value type, and writes to a copy would be lost.
        /// </summary>
        static public bool Decode(ref IXMS_FileInfo curFile, byte[] rawData, int offset)
        {
            if (rawData.Length - offset < SectionBytesCount)
            {
                return false; // Invalid packet
            }
            else
            {
                byte[] myData = new byte[fileNamebytesCount];
                Buffer.BlockCopy(rawData, offset, myData, 0, fileNamebytesCount);
                // The name field has a fixed width. Trim(new char[1]) strips NUL characters, the
                // default char, from both ends, so a short name padded with zeros comes back
                // without its padding. Encoding.Default uses the system's default code page, so
                // non-ASCII names depend on the machine's settings.
                curFile.Name = System.Text.Encoding.Default.GetString(myData).Trim(new char[1]);

                myData = new byte[fileDatebytesCount];
                Buffer.BlockCopy(rawData, offset + fileNamebytesCount, myData, 0, fileDatebytesCount);
                // Timestamp bytes: 0-1 are milliseconds, 2 second, 3 minute, 4 hour, 5 day, 6
                // month and 7-8 year, with both 16-bit values in host byte order. For example,
                // bytes 0-1 of F4 01 give 500 ms.
                ushort ms = BitConverter.ToUInt16(myData, 0);
                ushort yr = BitConverter.ToUInt16(myData, 7);
                // DateTime throws for impossible parts such as month 0 or millisecond 1000. The
                // catch replaces that with DateTime.MinValue instead of failing the record, so
                // Decode still returns true.
                try {
                    curFile.Date = new DateTime(yr, myData[6], myData[5], myData[4], myData[3], myData[2], ms);
                }
                catch {
                    curFile.Date = new DateTime(); // in case of File is corrupted
                }
                // The size starts at byte 36 of the record (27 + 9) and fills the last four of its
                // 40 bytes.
                curFile.Size = BitConverter.ToUInt32(rawData, offset + fileNamebytesCount + fileDatebytesCount);
                return true;
            }
        }
        /// <summary>
        /// The three widths add up to SectionBytesCount: 27 + 9 + 4 = 40.
        /// </summary>
        const int fileNamebytesCount = 27;
        const int fileDatebytesCount = 9;
        const int fileSizebytesCount = 4;
        public const int SectionBytesCount = 40;
        string fileName;
        DateTime date;
        uint size;
        public string Name 
        { 
            get 
            { 
                return fileName; 
            }
            set
            {
                fileName = value;
            }
        }
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }
        public uint Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
            }
        }
        /// <summary>
        /// A struct constructor must assign every field before this can be passed by ref, so the
        /// defaults come first. When the record is too short, Decode returns false and the value
        /// keeps an empty name, DateTime.MinValue and size 0. The constructor gives no sign of that
        /// failure.
        /// </summary>
        public IXMS_FileInfo(byte[] rawData, int offset)
        {
            this.fileName = "";
            date = new DateTime();
            this.size = 0;
            Decode(ref this, rawData, offset);
        }

    }
    /// <summary>
    /// Decodes an SD card directory listing: a changed flag, a revision number and, only when
    /// changed, a counted list of 40-byte file records.
    /// </summary>
    public class IXMSSDFileList
    {
        byte[] rawData;
        bool fsStateChanged;
        /// <summary>
        /// A value of -1 means no revision has been read yet; the constructor and ForceRefresh both
        /// set it.
        /// </summary>
        int fsStateRev;
        List<IXMS_FileInfo> fileArr;
        public IXMSSDFileList()
        {
            fsStateChanged = false;
            fsStateRev = -1;
            fileArr = new List<IXMS_FileInfo>();
        }
        public byte[] RawData
        {
            get
            {
                return rawData;
            }
            set
            {
                rawData = value;
            }
        }
        public bool FileSystemChanged
        {
            get
            {
                return fsStateChanged;
            }
            set
            {
                fsStateChanged = value;
            }
        }
        public int FileSysRevision
        {
            get
            {
                return fsStateRev;
            }
        }
        /// <summary>
        /// Resets only the revision to -1; the file list and the changed flag keep their current
        /// values.
        /// </summary>
        public void ForceRefresh()
        {
            fsStateRev = -1;
        }
        /// <summary>
        /// Returns the stored list itself, not a copy. After a failed count check in Decode it is
        /// null.
        /// </summary>
        public List<IXMS_FileInfo> Files
        {
            get
            {
                return fileArr;
            }
        }
        /// <summary>
        /// Layout: byte 0 is the changed flag (any nonzero byte reads as true) and bytes 1-4 are
        /// the revision as an Int32. Only when the flag is set do bytes 5-8 hold the file count as
        /// a UInt32, followed by 40-byte records from byte 9. The flag and revision are stored
        /// before any length check, so a buffer shorter than 5 bytes throws from BitConverter, and
        /// even a rejected buffer updates both. When the flag is false, the previous Files list is
        /// kept as it is.
        /// </summary>
        public bool Decode()
        {
            int offset = 0;
            fsStateChanged = BitConverter.ToBoolean(rawData, offset);
            offset++;
            fsStateRev = BitConverter.ToInt32(rawData, offset);
            offset += 4;
            if (fsStateChanged == false)
            {
                return true;
            }
            else if((rawData.Length - 9) % IXMS_FileInfo.SectionBytesCount != 0)
            {
                return false;
            }
            else
            {
                uint fileCount = BitConverter.ToUInt32(rawData, offset);
                offset += 4;
                // A fresh list replaces the old one, so records from an earlier listing never mix
                // in. Anyone still holding the previous Files reference keeps the old list.
                fileArr = new List<IXMS_FileInfo>();
                uint count = 0;
                // Each pass decodes one record at offset. The whole-record check above ensures
                // every record has its full 40 bytes, so the loop ends exactly at the buffer's
                // end.
                while (offset < rawData.Length)
                {
                    fileArr.Add(new IXMS_FileInfo(rawData, offset));
                   
                    offset += IXMS_FileInfo.SectionBytesCount;
                    count++;
                }
                // The header count must equal the number of records actually present. On a
                // mismatch Files becomes null, so the return value has to be checked before Files
                // is used.
                if (count != fileCount)
                {
                    fileArr = null;
                    return false;
                }
                else
                    return true;
            }
        }
    }
    /// <summary>
    /// Decodes the RS-232 transmit and receive packet counters from an 8-byte payload.
    /// </summary>
    public class IXMSSerialPortStats
    {
        public const byte numberOfBytes = 8;
        byte[] rawData;
        uint txRS232PacketCount;
        uint rxRS232PacketCount;
        public IXMSSerialPortStats()
        {
            txRS232PacketCount = 0;
            rxRS232PacketCount = 0;
        }
        public byte[] RawData
        {
            get
            {
                return rawData;
            }
            set
            {
                rawData = value;
            }
        }
        public uint TxRS232PacketCount
        {
            get
            {
                return txRS232PacketCount;
            }
            set
            {
                txRS232PacketCount = value;
            }
        }
        public uint RxRS232PacketCount
        {
            get
            {
                return rxRS232PacketCount;
            }
            set
            {
                rxRS232PacketCount = value;
            }
        }
        /// <summary>
        /// The receive count comes first (bytes 0-3) and the transmit count second (bytes 4-7), the
        /// reverse of the field declaration order. Each is a UInt32 in host byte order. Extra bytes
        /// are ignored, and a null RawData throws.
        /// </summary>
        public bool Decode()
        {
            if (rawData.Length < 8)
            {
                return false; // Invalid packet
            }
            else
            {
                int offset = 0;
                rxRS232PacketCount = BitConverter.ToUInt32(rawData, offset);
                offset += 4;
                txRS232PacketCount = BitConverter.ToUInt32(rawData, offset);
                offset += 4;

                return true;
            }
        }
    }
    /// <summary>
    /// Decodes four packet counters, covering transmit and receive for both TCP and RTU, from a
    /// 16-byte payload.
    /// </summary>
    public class IXMSMasterStats
    {
        public const byte numberOfBytes = 16;
        byte[] rawData;
        uint txRTUPacketCount;
        uint rxRTUPacketCount;
        uint txTCPPacketCount;
        uint rxTCPPacketCount;
        public IXMSMasterStats()
        {
            txRTUPacketCount = 0;
            rxRTUPacketCount = 0;
            txTCPPacketCount = 0;
            rxTCPPacketCount = 0;
        }
        public byte[] RawData
        {
            get
            {
                return rawData;
            }
            set
            {
                rawData = value;
            }
        }
        public uint TxRTUPacketCount
        {
            get
            {
                return txRTUPacketCount;
            }
            set
            {
                txRTUPacketCount = value;
            }
        }
        public uint RxRTUPacketCount
        {
            get
            {
                return rxRTUPacketCount;
            }
            set
            {
                rxRTUPacketCount = value;
            }
        }
        public uint TxTCPPacketCount
        {
            get
            {
                return txTCPPacketCount;
            }
            set
            {
                txTCPPacketCount = value;
            }
        }
        public uint RxTCPPacketCount
        {
            get
            {
                return rxTCPPacketCount;
            }
            set
            {
                rxTCPPacketCount = value;
            }
        }
        /// <summary>
        /// Buffer order: bytes 0-3 TCP receive, 4-7 TCP transmit, 8-11 RTU receive, 12-15 RTU
        /// transmit, each a UInt32 in host byte order. Nothing in the data labels the counters, so
        /// changing this order would silently mislabel them.
        /// </summary>
        public bool Decode()
        {
            if (rawData.Length < 16)
            {
                return false; // Invalid packet
            }
            else
            {
                int offset = 0;
                rxTCPPacketCount = BitConverter.ToUInt32(rawData, offset);
                offset += 4;
                txTCPPacketCount = BitConverter.ToUInt32(rawData, offset);
                offset += 4;
                rxRTUPacketCount = BitConverter.ToUInt32(rawData, offset);
                offset += 4;
                txRTUPacketCount = BitConverter.ToUInt32(rawData, offset);
                offset += 4;
                
                return true;
            }
        }
    }
    /// <summary>
    /// Converts the board clock to and from six consecutive 4-byte integers: day, month, year,
    /// hour, minute and second.
    /// </summary>
    public class IXMSSystemTime
    {
        /// <summary>
        /// Both Encode and Decode read this value. It is a static field rather than a const, and
        /// Encode needs at least 24 bytes to hold its six values, or Buffer.BlockCopy throws.
        /// </summary>
        public static byte numberOfBytes = 24;
        byte[] rawData;
        DateTime boardDateTime;
        public byte[] RawData
        {
            get
            {
                return rawData;
            }
            set
            {
                rawData = value;
            }
        }
        public DateTime BoardDateTime
        {
            get
            {
                return boardDateTime;
            }
            set
            {
                boardDateTime = value;
            }
        }
        public IXMSSystemTime()
        {
            // Starts at DateTime.MinValue until Decode or the setter replaces it.
            boardDateTime = new DateTime();
        }
        /// <summary>
        /// Writes the six parts of aTime as Int32 values in host byte order at offsets 0, 4, 8, 12,
        /// 16 and 20, each offset being k * val.Length with val.Length equal to 4. Milliseconds and
        /// the DateTime Kind are dropped, so a round trip through Decode keeps whole seconds only.
        /// Any bytes beyond 24 stay zero.
        /// </summary>
        public byte[] Encode(DateTime aTime)
        {
            const int offset = 0;
            int numOfBytes = numberOfBytes;
            byte[] res = new byte[numOfBytes];
            byte[] val = BitConverter.GetBytes((int)aTime.Day);
            Buffer.BlockCopy(val, 0, res, offset, val.Length);
            val = BitConverter.GetBytes((int)aTime.Month);
            Buffer.BlockCopy(val, 0, res, val.Length, val.Length);
            val = BitConverter.GetBytes((int)aTime.Year);
            Buffer.BlockCopy(val, 0, res, 2 * val.Length, val.Length);
            val = BitConverter.GetBytes((int)aTime.Hour);
            Buffer.BlockCopy(val, 0, res, 3 * val.Length, val.Length);
            val = BitConverter.GetBytes((int)aTime.Minute);
            Buffer.BlockCopy(val, 0, res, 4 * val.Length, val.Length);
            val = BitConverter.GetBytes((int)aTime.Second);
            Buffer.BlockCopy(val, 0, res, 5 * val.Length, val.Length);
            return res;
        }
        /// <summary>
        /// Reads the same six Int32 fields in the order Encode writes them and builds a DateTime
        /// from them. The length is checked but the values are not. A month of 0, or day 31 in a
        /// 30-day month, makes the DateTime constructor throw ArgumentOutOfRangeException, which is
        /// not caught here, and boardDateTime keeps its earlier value.
        /// </summary>
        public bool Decode()
        {
            if (rawData.Length < numberOfBytes)
            {
                return false; // Invalid packet
            }
            else
            {
                int offset = 0;
                int d = BitConverter.ToInt32(rawData, offset);
                offset += 4;
                int m = BitConverter.ToInt32(rawData, offset);
                offset += 4;
                int y = BitConverter.ToInt32(rawData, offset);
                offset += 4;
                int h = BitConverter.ToInt32(rawData, offset);
                offset += 4;
                int min = BitConverter.ToInt32(rawData, offset);
                offset += 4;
                int sec = BitConverter.ToInt32(rawData, offset);
                offset += 4;
                boardDateTime = new DateTime(y, m, d, h, min, sec);
                return true;
            }
        }
    }
    

}
