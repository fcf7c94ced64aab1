/*
 * Models a Modbus serial link as a CIP object. Nested classes hold the link status, the supported
 * capabilities, the active line settings, the unit-id range, the timing delays, the traffic
 * counters and the hybrid-mode timings. Each class fills itself from a byte buffer, and each one
 * that is written back also converts itself to bytes through an explicit cast. FromPacket reads a
 * status reply through every section in a fixed order using one shared offset, and handles
 * single-attribute replies for attributes 100 and 101. ActionToServiceConversion turns the Set,
 * Reset, Get and GetAndClear GUIDs into lists of service commands, and the Get commands send their
 * replies back into FromPacket. Equals and CompareTo compare two copies, with CompareTo using a
 * narrower set of fields.
 */
using System.ComponentModel;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    #region Component Description
    /// <summary>
    /// Manager for the CIP Modbus Serial Link Object
    /// </summary>
    #endregion
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [TypeVersion("9.0")]
    public class ModbusSerialLinkObject : CIPObject, IComparable
    {
        #region public enums
        /// <summary>
        /// Masks with one bit per option describe what a port supports, and the value enum that
        /// follows each mask holds the setting in use. Here each control feature owns one bit. A
        /// mask of 0x3 therefore means media selection and RTS/CTS are supported, while RS485 bias
        /// and termination are not.
        /// </summary>
        public enum eControlTypes_Mask : uint
        {
            Media = 0x1,
            RS232_RTS_CTS = 0x2,
            RS485_Bias = 0x4,
            RS485_Termination = 0x8,
        };

        /// <summary>
        /// Flags lets these bits combine and print as a list. They sit in the same positions as
        /// eControlTypes_Mask, so bit 0x4 means RS485 bias both in the supported mask and in the
        /// active ControlTypes word.
        /// </summary>
        [Flags]
        public enum eControlTypes : uint
        {
            /// <summary>
            /// This is the only bit a fresh ControlTypes sets, so a new characteristics block
            /// starts with the port enabled and the other three features off.
            /// </summary>
            Port_Eanble = 0x1,
            Enable_Wait_CTS = 0x2,
            RS485_Bias_Enable = 0x4,
            RS485_Termination_Enable = 0x8,
        };

        /// <summary>
        /// One bit per baud rate in ascending order, from 0x1 for 110 up to 0x20000 for 921600. All
        /// eighteen rates therefore fit in the 32-bit data-rate field of the capabilities block.
        /// </summary>
        public enum eDataRates_Mask : uint
        {
            DataRate_110 = 0x1,
            DataRate_300 = 0x2,
            DataRate_600 = 0x4,
            DataRate_1200 = 0x8,
            DataRate_2400 = 0x10,
            DataRate_4800 = 0x20,
            DataRate_9600 = 0x40,
            DataRate_14400 = 0x80,
            DataRate_19200 = 0x100,
            DataRate_28800 = 0x200,
            DataRate_38400 = 0x400,
            DataRate_56000 = 0x800,
            DataRate_57600 = 0x1000,
            DataRate_115200 = 0x2000,
            DataRate_128000 = 0x4000,
            DataRate_256000 = 0x8000,
            DataRate_460800 = 0x10000,
            DataRate_921600 = 0x20000,
        };

        /// <summary>
        /// The values are the baud rates themselves, and that number is what the characteristics
        /// cast writes as a 32-bit field. For example, 19200 is sent as 19200, not as its mask bit
        /// 0x100.
        /// </summary>
        public enum eDataRates : uint
        {
            DataRate_110 = 110,
            DataRate_300 = 300,
            DataRate_600 = 600,
            DataRate_1200 = 1200,
            DataRate_2400 = 2400,
            DataRate_4800 = 4800,
            DataRate_9600 = 9600,
            DataRate_14400 = 14400,
            DataRate_19200 = 19200,
            DataRate_28800 = 28800,
            DataRate_38400 = 38400,
            DataRate_56000 = 56000,
            DataRate_57600 = 57600,
            DataRate_115200 = 115200,
            DataRate_128000 = 128000,
            DataRate_256000 = 256000,
            DataRate_4608200 = 460800,
            DataRate_921600 = 921600,
        };

        /// <summary>
        /// Parity support bits. They do not line up with eParity, where Odd is 3 but its mask bit
        /// here is 0x4, so a value of one enum cannot be cast to the other.
        /// </summary>
        public enum eParity_Mask : byte
        {
            Even = 0x1,
            None = 0x2,
            Odd = 0x4
        };

        /// <summary>
        /// The active parity code, stored as one byte at offset 8 of the characteristics block. The
        /// default characteristics use Even (1).
        /// </summary>
        public enum eParity : byte
        {
            Even = 1,
            None = 2,
            Odd = 3
        };

        /// <summary>
        /// These are mask bits, not bit counts: _8Bits is 0x2 here, while eDataBits._8Bits is 8.
        /// </summary>
        public enum eDataBits_Mask : byte
        {            
            _7Bits = 0x1,
            _8Bits = 0x2
        };

        /// <summary>
        /// Holds the actual character width, written directly as the byte 7 or 8 at offset 9 of the
        /// characteristics block.
        /// </summary>
        public enum eDataBits : byte
        {
            _7Bits = 7,
            _8Bits = 8
        };

        /// <summary>
        /// Supported stop-bit counts, one bit each. With both bits set the mask is 0x3, which is
        /// what CStopBitsMask starts with.
        /// </summary>
        public enum eStopBits_Mask : byte
        {
            _1Bit = 0x1,
            _2Bits = 0x2
        };

        /// <summary>
        /// The active stop-bit count, stored as 1 or 2 at offset 10 of the characteristics block.
        /// </summary>
        public enum eStopBits : byte
        {
            _1Bit = 1,
            _2Bits = 2
        };

        /// <summary>
        /// Supported electrical forms, one bit each up to 0x10. CMediaMask reads and writes these
        /// bits, and its RS485_4_Wire property maps to the RS484_4_Wire bit 0x8.
        /// </summary>
        public enum eMeida_Mask : byte
        {
            RS232_3_Wire = 0x1,
            RS232_RTS_CTS = 0x2,
            RS422_4_Wire = 0x4,
            RS484_4_Wire = 0x8,
            RS485_2_Wire = 0x10,
        };

        /// <summary>
        /// The active electrical form as a small code stored at offset 11 of the characteristics
        /// block. Codes 6 and 7 have no matching bit in eMeida_Mask. The default characteristics
        /// use RS485_3_Wire (5).
        /// </summary>
        public enum eMedia : byte
        {
            RS232_3_Wire = 1,
            RS232_RTS_CTS = 2,
            RS422_4_Wire = 3,
            RS485_4_Wire = 4,
            RS485_3_Wire = 5,
            micro800RS232_RS485_NIM = 6,
            micro800RS232_RS485_NIM_EXT = 7,
        };

        /// <summary>
        /// The framing code, written as the last byte, offset 12, of the characteristics block. It
        /// defaults to Modbus_RTU (1).
        /// </summary>
        public enum eProtocol : byte
        {
            Modbus_RTU = 1,
            Modbus_ASCII = 2,
        };

        /// <summary>
        /// Kept as a raw byte in ResetType and sent as the only payload byte of the reset request.
        /// The constructor chooses CyclingPower (0).
        /// </summary>
        public enum eResetType : byte
        {
            CyclingPower = 0,
            OutOfBox = 1,
            OutOfBoxButKeepCharacteristics = 2
        };

        /// <summary>
        /// Sent together with UnitAddress as attribute 100. Modbus_Master is also the object's
        /// starting role, because the constructor never assigns ModbusRole and 0 is the enum
        /// default. VerifyUnitAddress skips its range check for this role.
        /// </summary>
        public enum eModbusRole : byte
        {
            Modbus_Master = 0,
            Modbus_Slave = 1,
            Hybrid_Mode = 2
        };
        #endregion

        #region public classes
        /// <summary>
        /// An eight-byte status block: a 32-bit status word wrapped in CStatusValue, followed by a
        /// 32-bit mask, in that order. It matches the first eight bytes of the status reply that
        /// FromPacket parses, and nothing writes it back to the device.
        /// </summary>
        [Serializable]
        public class CLinkStatus
        {
            /// <summary>
            /// A bit view of the 32-bit status word. Bit 0 is link health, bits 1–2 the error type,
            /// bit 3 multi-drop, bits 4–6 RS232 DSR, CTS and CDC, bit 7 RS485 bias and bit 8 RS485
            /// termination. Each property tests or changes only its own bits.
            /// </summary>
            [Serializable]
            public class CStatusValue
            {            
                /// <summary>
                /// Starts with every status bit clear, so health reads false and ErrorType reads
                /// The_link_May_Self_Heal_In_Time (0).
                /// </summary>
                public CStatusValue()
                {
                }

                /// <summary>
                /// Takes the raw word as given. Bits above bit 8 are kept, and they take part in
                /// Value, Equals and GetHashCode.
                /// </summary>
                public CStatusValue(uint value)
                {
                    m_value = value;
                }

                /// <summary>
                /// ReadOnly only affects designers such as the property grid. Code can still change
                /// the bit through this setter, as SetData and Value do for the whole word.
                /// </summary>
                [ReadOnly(true)]
                public Boolean LinkHealth
                {
                    get 
                    {
                        // Example: a word of 0x105 has bit 0 set, so health reads true.
                        return (m_value & 0x00000001) == 0 ? false : true;
                    }

                    set
                    {
                        if (value)
                        {
                            m_value |= 0x00000001;
                        }
                        else
                        {
                            // The u suffix makes the complement the unsigned mask 0xFFFFFFFE, so
                            // the AND clears bit 0 and leaves the other 31 bits as they were.
                            m_value &= ~0x00000001u;
                        }
                    }
                }

                [ReadOnly(true)]
                public eErrorType ErrorType
                {
                    get
                    {
                        // Masks bits 1–2 and shifts right by one. For 0x105, 0x105 & 0x6 is 0x4,
                        // which shifts to 2, Unrecoverable. A word with both bits set gives 3,
                        // Reserved.
                        return (eErrorType)(byte)((m_value & 0x00000006) >> 1);
                    }

                    set
                    {
                        // Each case first clears bits 1–2, then writes the code shifted left by
                        // one, so the setter is the inverse of the getter.
                        // Recoverable_With_Manual_Service (1) becomes 0x2 and Unrecoverable (2)
                        // becomes 0x4, and the other bits keep their values.
                        switch (value)
                        {
                            case eErrorType.Recoverable_With_Manual_Service:
                                m_value = (m_value & ~0x000000006u) | 0x000000002;
                                break;
                            case eErrorType.The_link_May_Self_Heal_In_Time:
                                m_value = (m_value & ~0x000000006u) | 0x000000000;
                                break;
                            case eErrorType.Unrecoverable:
                                m_value = (m_value & ~0x000000006u) | 0x000000004;
                                break;
                            default:
                                // Reserved, and any value outside the enum, ends up here and sets
                                // both bits (0x6). The getter then reads it back as Reserved (3).
                                m_value = (m_value & ~0x000000006u) | 0x000000006;
                                break;
                        }
                    }
                }

                [ReadOnly(true)]
                public Boolean Multi_Drop
                {
                    get
                    {
                        // Bit 3. A word of 0x9 reads both multi-drop and health as true.
                        return (m_value & 0x00000008) == 0 ? false : true;
                    }

                    set
                    {
                        if (value)
                        {
                            m_value |= 0x00000008;
                        }
                        else
                        {
                            m_value &= ~0x000000008u;
                        }
                    }
                }

                [ReadOnly(true)]
                public Boolean RS232_DSR
                {
                    get
                    {
                        // Bit 4. The three RS232 line flags occupy the consecutive bits 4, 5 and
                        // 6.
                        return (m_value & 0x00000010) == 0 ? false : true;
                    }

                    set
                    {
                        if (value)
                        {
                            m_value |= 0x00000010;
                        }
                        else
                        {
                            m_value &= ~0x00000010u;
                        }
                    }
                }

                [ReadOnly(true)]
                public Boolean RS232_CTS
                {
                    get
                    {
                        // Bit 5. A word of 0x30 reads DSR and CTS as true and CDC as false.
                        return (m_value & 0x00000020) == 0 ? false : true;
                    }

                    set
                    {
                        if (value)
                        {
                            m_value |= 0x00000020;
                        }
                        else
                        {
                            m_value &= ~0x00000020u;
                        }
                    }
                }

                [ReadOnly(true)]
                public Boolean RS232_CDC
                {
                    get
                    {
                        // Bit 6 (0x40). Setting it on a word of 0x1 gives 0x41, and health stays
                        // set.
                        return (m_value & 0x00000040) == 0 ? false : true;
                    }

                    set
                    {
                        if (value)
                        {
                            m_value |= 0x00000040;
                        }
                        else
                        {
                            m_value &= ~0x00000040u;
                        }
                    }
                }

                [ReadOnly(true)]
                public Boolean RS485_Bias_Enabled
                {
                    get
                    {
                        // Bit 7 (0x80) of the status word. It is separate from the RS485_Bias
                        // support bit in CControlTypeMask and from the bias setting in
                        // ControlTypes.
                        return (m_value & 0x00000080) == 0 ? false : true;
                    }

                    set
                    {
                        if (value)
                        {
                            m_value |= 0x00000080;
                        }
                        else
                        {
                            m_value &= ~0x00000080u;
                        }
                    }
                }

                [ReadOnly(true)]
                public Boolean RS485_Termination_Enabled
                {
                    get
                    {
                        // Bit 8 (0x100), the highest bit given a name. A word of 0x180 reads both
                        // RS485 flags as true.
                        return (m_value & 0x00000100) == 0 ? false : true;
                    }

                    set
                    {
                        if (value)
                        {
                            m_value |= 0x00000100;
                        }
                        else
                        {
                            m_value &= ~0x00000100u;
                        }
                    }
                }

                /// <summary>
                /// The raw status word, hidden from the grid. Equals and GetHashCode use it, so two
                /// values match only when all 32 bits match.
                /// </summary>
                [Browsable(false)]
                public uint Value
                {
                    get
                    {
                        return m_value;
                    }

                    set
                    {
                        m_value = value;
                    }
                }

                /// <summary>
                /// Reads the first four bytes as a UInt32 in host byte order through BitConverter.
                /// A null or shorter buffer throws ArgumentException and leaves the previous word
                /// unchanged.
                /// </summary>
                public void SetData(byte[] data)
                {
                    if (data == null || data.Count() < 4)
                    {
                        throw new ArgumentException();
                    }
                    m_value = BitConverter.ToUInt32(data, 0);
                }

                /// <summary>
                /// This overload is similar to the one that doesn't take 'offset' as an input except that the 'offset' is incremented at the
                /// end to the location of the first byte that is the next attribute.
                /// </summary>
                /// <param name="data">Buffer of type byte[]</param>
                /// <param name="offset">Offset into buffer where to look for data</param>
                public void SetData(byte[] data, ref int offset)
                {
                    // The bounds check includes the offset, so with an offset of 4 the buffer
                    // needs at least 8 bytes. When the check fails, the offset is not advanced.
                    if (data == null || data.Count() < offset + 4)
                    {
                        throw new ArgumentException();
                    }
                    m_value = BitConverter.ToUInt32(data, offset);
                    // Moves the offset past the four bytes so the caller can pass the same offset
                    // on to the next field, as CLinkStatus.SetData does for the mask.
                    offset += 4;
                }

                /// <summary>
                /// Only another CStatusValue can match. Null or any other type gives false instead
                /// of throwing.
                /// </summary>
                public override bool Equals(Object obj)
                {
                    bool retVal = false;
                    if (obj != null)
                    {
                        CLinkStatus.CStatusValue tmp = obj as CLinkStatus.CStatusValue;
                        if (tmp != null)
                        {
                            retVal = tmp.Value == Value;
                        }
                    }
                    return retVal;
                }

                /// <summary>
                /// Hashes the same raw word that Equals compares, so equal values get equal hashes.
                /// </summary>
                public override int GetHashCode()
                {
                    return Value.GetHashCode();
                }

                private uint m_value;
            }

            /// <summary>
            /// The two-bit code stored in bits 1–2 of the status word. The numeric value here is
            /// the field value, not its shifted position in the word.
            /// </summary>
            public enum eErrorType : byte
            {
                The_link_May_Self_Heal_In_Time = 0,
                Recoverable_With_Manual_Service = 1,
                Unrecoverable = 2,
                Reserved = 3
            };
            
            /// <summary>
            /// A fresh status block with a status word of 0 and a mask of 0.
            /// </summary>
            public CLinkStatus()
            {
                StatusValue = new CStatusValue();
            }

            /// <summary>
            /// The mask is the second four bytes of the status block. Here both the word and the
            /// mask come from the caller instead of a buffer.
            /// </summary>
            public CLinkStatus(uint value, uint mask)
            {
                StatusValue = new CStatusValue(value);
                m_mask = mask;
            }

            /// <summary>
            /// The setter is public, but SetData and Equals dereference this value, so it must stay
            /// non-null. Both constructors create one.
            /// </summary>
            [TypeConverter(typeof(ExpandableObjectConverter))]
            public CStatusValue StatusValue { get; set; }

            [TypeConverter(typeof(HexTypeConverter))]
            [ReadOnly(true)]
            public uint StatusMask
            {
                get { return m_mask; }
                set { m_mask = value; }
            }

            /// <summary>
            /// Fixed at 8: four bytes of status word plus four bytes of mask.
            /// </summary>
            [Browsable(false)]
            public int dataSize { get { return 8; } }
            
            /// <summary>
            /// Parses a buffer that starts with this block: bytes 0–3 through CStatusValue, then
            /// bytes 4–7 as the mask. The eight-byte check runs first, so neither read can fail for
            /// lack of data.
            /// </summary>
            public void SetData(byte[] data)
            {
                if (data == null || data.Count() < 8)
                {
                    throw new ArgumentException();
                }
                int offset = 0;
                // Passes the local offset by reference to the nested reader. It comes back as 4,
                // so the mask read starts right after the status word.
                StatusValue.SetData(data, ref offset);
                StatusMask = BitConverter.ToUInt32(data, offset);
                offset += 4;
            }

            /// <summary>
            /// This overload is similar to the one that doesn't take 'offset' as an input except that the 'offset' is incremented at the
            /// end to the location of the first byte that is the next attribute.
            /// </summary>
            /// <param name="data">Buffer of type byte[]</param>
            /// <param name="offset">Offset into buffer where to look for data</param>
            public void SetData(byte[] data, ref int offset)
            {
                // Example: FromPacket calls this with an offset of 0 and a 103-byte reply. It
                // needs 8 bytes, reads the status word at 0 and the mask at 4, and returns an
                // offset of 8 for Capabilities.
                if (data == null || data.Count() < offset + 8)
                {
                    throw new ArgumentException();
                }
                StatusValue.SetData(data, ref offset);
                StatusMask = BitConverter.ToUInt32(data, offset);
                offset += 4;
            }

            /// <summary>
            /// Matches on the status word and the mask. The dataSize term is the constant 8 on both
            /// sides, so it never changes the result.
            /// </summary>
            public override bool Equals(Object obj)
            {
                bool retVal = false;
                if (obj != null)
                {
                    CLinkStatus tmp = obj as CLinkStatus;
                    if (tmp != null)
                    {
                        retVal = (tmp.dataSize == this.dataSize &&
                                  this.StatusValue.Equals(tmp.StatusValue) &&
                                  tmp.StatusMask == this.StatusMask);
                    }
                }
                return retVal;
            } 
            
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            private uint m_mask;
        }

        /// <summary>
        /// A twelve-byte block of support masks, read in a fixed order: control types (4 bytes),
        /// data rates (4), then parity, data bits, stop bits and media (1 byte each). Each nested
        /// class owns its raw value and exposes one grid-read-only flag per option.
        /// </summary>
        [Serializable]
        public class CCapabilities
        {
            #region CControlTypeMask
            /// <summary>
            /// A 32-bit mask of supported control features, using the eControlTypes_Mask bit
            /// positions.
            /// </summary>
            [Serializable]
            public class CControlTypeMask
            {
                public CControlTypeMask()
                {
                    // The default support is 0x1 | 0x2 = 0x3: media selection and RTS/CTS, without
                    // RS485 bias or termination.
                    m_ControlTypeMask = (uint) (eControlTypes_Mask.Media | eControlTypes_Mask.RS232_RTS_CTS);
                }
                
                public CControlTypeMask(uint maskValue)
                {
                    m_ControlTypeMask = maskValue;
                }

                [ReadOnly(true)]
                public Boolean Media
                {
                    get
                    {
                        return (m_ControlTypeMask & (uint)eControlTypes_Mask.Media) != 0;
                    }

                    set
                    {
                        // Sets or clears only the Media bit. Starting from the default 0x3,
                        // assigning false gives 0x2.
                        m_ControlTypeMask = value ? (m_ControlTypeMask | (uint)eControlTypes_Mask.Media) : (m_ControlTypeMask & ~(uint)eControlTypes_Mask.Media);
                    }
                }

                [ReadOnly(true)]
                public Boolean RS232_RTS_CTS
                {
                    get
                    {
                        return (m_ControlTypeMask & (uint)eControlTypes_Mask.RS232_RTS_CTS) != 0;
                    }

                    set
                    {
                        // Clearing this bit from 0x3 leaves 0x1, and setting it again gives 0x3
                        // back.
                        m_ControlTypeMask = value ? (m_ControlTypeMask | (uint)eControlTypes_Mask.RS232_RTS_CTS) : (m_ControlTypeMask & ~(uint)eControlTypes_Mask.RS232_RTS_CTS);
                    }
                }

                [ReadOnly(true)]
                public Boolean RS485_Bias
                {
                    get
                    {
                        return (m_ControlTypeMask & (uint)eControlTypes_Mask.RS485_Bias) != 0;
                    }

                    set
                    {
                        // Setting bias on the default 0x3 gives 0x7.
                        m_ControlTypeMask = value ? (m_ControlTypeMask | (uint)eControlTypes_Mask.RS485_Bias) : (m_ControlTypeMask & ~(uint)eControlTypes_Mask.RS485_Bias);
                    }
                }

                [ReadOnly(true)]
                public Boolean RS485_Termination
                {
                    get
                    {
                        return (m_ControlTypeMask & (uint)eControlTypes_Mask.RS485_Termination) != 0;
                    }

                    set
                    {
                        // Termination is bit 0x8. With all four features supported the mask is
                        // 0xF.
                        m_ControlTypeMask = value ? (m_ControlTypeMask | (uint)eControlTypes_Mask.RS485_Termination) : (m_ControlTypeMask & ~(uint)eControlTypes_Mask.RS485_Termination);
                    }
                }

                /// <summary>
                /// The raw mask used by the cast, SetData and Equals. Bits above 0x8 are kept
                /// exactly as read.
                /// </summary>
                [Browsable(false)]
                public uint ControlTypesMaskValue 
                { 
                    get 
                    { 
                        return m_ControlTypeMask; 
                    }
                    set 
                    { 
                        m_ControlTypeMask = value; 
                    }
                }

                [Browsable(false)]
                public int dataSize { get { return 4; } }


                /// <summary>
                /// Produces four bytes in BitConverter's host order, the same order SetData reads.
                /// A cast followed by SetData on the result therefore restores the same value.
                /// </summary>
                public static explicit operator Byte[](CControlTypeMask controlTypesMask)
                {
                    return BitConverter.GetBytes(controlTypesMask.m_ControlTypeMask);
                }

                /// <summary>
                /// Reads bytes 0–3. It needs at least four bytes and otherwise throws
                /// ArgumentException.
                /// </summary>
                public void SetData(byte[] data)
                {
                    if (data == null || data.Count() < 4)
                    {
                        throw new ArgumentException();
                    }
                    ControlTypesMaskValue = BitConverter.ToUInt32(data, 0);
                }

                /// <summary>
                /// This overload is similar to the one that doesn't take 'offset' as an input except that the 'offset' is incremented at the
                /// end to the location of the first byte that is the next attribute.
                /// </summary>
                /// <param name="data">Buffer of type byte[]</param>
                /// <param name="offset">Offset into buffer where to look for data</param>
                public void SetData(byte[] data, ref int offset)
                {
                    // Called from CCapabilities with an offset of 0, this reads bytes 0–3 and
                    // returns an offset of 4 for the data-rate mask.
                    if (data == null || data.Count() < offset + 4)
                    {
                        throw new ArgumentException();
                    }
                    ControlTypesMaskValue = BitConverter.ToUInt32(data, offset);
                    offset += 4;
                }

                public override bool Equals(Object obj)
                {
                    bool retVal = false;
                    if (obj != null)
                    {
                        CControlTypeMask tmp = obj as CControlTypeMask;
                        if (tmp != null)
                        {
                            // Every flag is computed from ControlTypesMaskValue, so equality comes
                            // down to the raw value. For example, 0x3 and 0x13 differ even though
                            // all four named flags agree.
                            retVal = (tmp.dataSize == this.dataSize &&
                                      tmp.Media == this.Media &&
                                      tmp.RS232_RTS_CTS == this.RS232_RTS_CTS &&
                                      tmp.RS485_Bias == this.RS485_Bias &&
                                      tmp.RS485_Termination == this.RS485_Termination &&
                                      tmp.ControlTypesMaskValue == this.ControlTypesMaskValue);
                        }
                    }
                    return retVal;
                }
                
                public override int GetHashCode()
                {
                    return base.GetHashCode();
                }

                private uint m_ControlTypeMask;
            }
            #endregion

            #region CDataRatesMask
            /// <summary>
            /// A 32-bit mask with one bit per eDataRates_Mask rate. Each flag property reads or
            /// changes exactly one bit.
            /// </summary>
            [Serializable]
            public class CDataRatesMask
            {
                public CDataRatesMask()
                {
                    // The default is 0x35FA: 300, 1200, 2400, 4800, 9600, 14400, 19200, 38400,
                    // 57600 and 115200. It leaves out 110, 600, 28800, 56000 and every rate from
                    // 128000 up.
                    m_dataRatesMaskValue = (uint) (eDataRates_Mask.DataRate_300 | eDataRates_Mask.DataRate_1200 | eDataRates_Mask.DataRate_2400 |
                                             eDataRates_Mask.DataRate_4800 | eDataRates_Mask.DataRate_9600 | eDataRates_Mask.DataRate_14400 |
                                             eDataRates_Mask.DataRate_19200 | eDataRates_Mask.DataRate_38400 | eDataRates_Mask.DataRate_57600 |
                                             eDataRates_Mask.DataRate_115200);
                }

                public CDataRatesMask(uint maskValue)
                {
                    m_dataRatesMaskValue = maskValue;
                }

                [ReadOnly(true)]
                public Boolean DataRate_110
                {
                    get
                    {
                        // Bit 0x1, which is clear in the default mask 0x35FA.
                        return (m_dataRatesMaskValue & (uint)eDataRates_Mask.DataRate_110) != 0;
                    }

                    set
                    {
                        m_dataRatesMaskValue = value ? (m_dataRatesMaskValue | (uint)eDataRates_Mask.DataRate_110) : (m_dataRatesMaskValue & ~(uint)eDataRates_Mask.DataRate_110);
                    }
                }

                [ReadOnly(true)]
                public Boolean DataRate_300
                {
                    get
                    {
                        // Bit 0x2, which is set in the default mask.
                        return (m_dataRatesMaskValue & (uint)eDataRates_Mask.DataRate_300) != 0;
                    }

                    set
                    {
                        m_dataRatesMaskValue = value ? (m_dataRatesMaskValue | (uint)eDataRates_Mask.DataRate_300) : (m_dataRatesMaskValue & ~(uint)eDataRates_Mask.DataRate_300);
                    }
                }

                [ReadOnly(true)]
                public Boolean DataRate_600
                {
                    get
                    {
                        // Bit 0x4. Since 0x35FA & 0x4 is 0, this reads false by default.
                        return (m_dataRatesMaskValue & (uint)eDataRates_Mask.DataRate_600) != 0;
                    }

                    set
                    {
                        m_dataRatesMaskValue = value ? (m_dataRatesMaskValue | (uint)eDataRates_Mask.DataRate_600) : (m_dataRatesMaskValue & ~(uint)eDataRates_Mask.DataRate_600);
                    }
                }

                [ReadOnly(true)]
                public Boolean DataRate_1200
                {
                    get
                    {
                        // Bit 0x8. Since 0x35FA & 0x8 is 0x8, this reads true by default.
                        return (m_dataRatesMaskValue & (uint)eDataRates_Mask.DataRate_1200) != 0;
                    }

                    set
                    {
                        m_dataRatesMaskValue = value ? (m_dataRatesMaskValue | (uint)eDataRates_Mask.DataRate_1200) : (m_dataRatesMaskValue & ~(uint)eDataRates_Mask.DataRate_1200);
                    }
                }

                [ReadOnly(true)]
                public Boolean DataRate_2400
                {
                    get
                    {
                        // Bit 0x10, which is set by default.
                        return (m_dataRatesMaskValue & (uint)eDataRates_Mask.DataRate_2400) != 0;
                    }

                    set
                    {
                        m_dataRatesMaskValue = value ? (m_dataRatesMaskValue | (uint)eDataRates_Mask.DataRate_2400) : (m_dataRatesMaskValue & ~(uint)eDataRates_Mask.DataRate_2400);
                    }
                }

                [ReadOnly(true)]
                public Boolean DataRate_4800
                {
                    get
                    {
                        return (m_dataRatesMaskValue & (uint)eDataRates_Mask.DataRate_4800) != 0;
                    }

                    set
                    {
                        // Clearing 4800 from the default 0x35FA gives 0x35DA.
                        m_dataRatesMaskValue = value ? (m_dataRatesMaskValue | (uint)eDataRates_Mask.DataRate_4800) : (m_dataRatesMaskValue & ~(uint)eDataRates_Mask.DataRate_4800);
                    }
                }

                [ReadOnly(true)]
                public Boolean DataRate_9600
                {
                    get
                    {
                        // Bit 0x40, set by default. The rate 9600 appears here as a mask bit and
                        // in eDataRates as the value 9600.
                        return (m_dataRatesMaskValue & (uint)eDataRates_Mask.DataRate_9600) != 0;
                    }

                    set
                    {
                        m_dataRatesMaskValue = value ? (m_dataRatesMaskValue | (uint)eDataRates_Mask.DataRate_9600) : (m_dataRatesMaskValue & ~(uint)eDataRates_Mask.DataRate_9600);
                    }
                }

                [ReadOnly(true)]
                public Boolean DataRate_14400
                {
                    get
                    {
                        // Bit 0x80, set by default.
                        return (m_dataRatesMaskValue & (uint)eDataRates_Mask.DataRate_14400) != 0;
                    }

                    set
                    {
                        m_dataRatesMaskValue = value ? (m_dataRatesMaskValue | (uint)eDataRates_Mask.DataRate_14400) : (m_dataRatesMaskValue & ~(uint)eDataRates_Mask.DataRate_14400);
                    }
                }

                [ReadOnly(true)]
                public Boolean DataRate_19200
                {
                    get
                    {
                        // Bit 0x100. It is set in the default support mask, and 19200 is also the
                        // rate the default characteristics select.
                        return (m_dataRatesMaskValue & (uint)eDataRates_Mask.DataRate_19200) != 0;
                    }

                    set
                    {
                        m_dataRatesMaskValue = value ? (m_dataRatesMaskValue | (uint)eDataRates_Mask.DataRate_19200) : (m_dataRatesMaskValue & ~(uint)eDataRates_Mask.DataRate_19200);
                    }
                }

                [ReadOnly(true)]
                public Boolean DataRate_28800
                {
                    get
                    {
                        // Bit 0x200, clear by default. Setting it turns 0x35FA into 0x37FA.
                        return (m_dataRatesMaskValue & (uint)eDataRates_Mask.DataRate_28800) != 0;
                    }

                    set
                    {
                        m_dataRatesMaskValue = value ? (m_dataRatesMaskValue | (uint)eDataRates_Mask.DataRate_28800) : (m_dataRatesMaskValue & ~(uint)eDataRates_Mask.DataRate_28800);
                    }
                }

                [ReadOnly(true)]
                public Boolean DataRate_38400
                {
                    get
                    {
                        return (m_dataRatesMaskValue & (uint)eDataRates_Mask.DataRate_38400) != 0;
                    }

                    set
                    {
                        m_dataRatesMaskValue = value ? (m_dataRatesMaskValue | (uint)eDataRates_Mask.DataRate_38400) : (m_dataRatesMaskValue & ~(uint)eDataRates_Mask.DataRate_38400);
                    }
                }

                [ReadOnly(true)]
                public Boolean DataRate_56000
                {
                    get
                    {
                        // Bit 0x800, clear by default.
                        return (m_dataRatesMaskValue & (uint)eDataRates_Mask.DataRate_56000) != 0;
                    }

                    set
                    {
                        m_dataRatesMaskValue = value ? (m_dataRatesMaskValue | (uint)eDataRates_Mask.DataRate_56000) : (m_dataRatesMaskValue & ~(uint)eDataRates_Mask.DataRate_56000);
                    }
                }

                [ReadOnly(true)]
                public Boolean DataRate_57600
                {
                    get
                    {
                        // Bit 0x1000, set by default.
                        return (m_dataRatesMaskValue & (uint)eDataRates_Mask.DataRate_57600) != 0;
                    }

                    set
                    {
                        m_dataRatesMaskValue = value ? (m_dataRatesMaskValue | (uint)eDataRates_Mask.DataRate_57600) : (m_dataRatesMaskValue & ~(uint)eDataRates_Mask.DataRate_57600);
                    }
                }

                [ReadOnly(true)]
                public Boolean DataRate_115200
                {
                    get
                    {
                        // Bit 0x2000, the highest bit set in the default mask.
                        return (m_dataRatesMaskValue & (uint)eDataRates_Mask.DataRate_115200) != 0;
                    }

                    set
                    {
                        m_dataRatesMaskValue = value ? (m_dataRatesMaskValue | (uint)eDataRates_Mask.DataRate_115200) : (m_dataRatesMaskValue & ~(uint)eDataRates_Mask.DataRate_115200);
                    }
                }

                [ReadOnly(true)]
                public Boolean DataRate_128000
                {
                    get
                    {
                        // Bit 0x4000, clear by default, as are the bits for 256000, 460800 and
                        // 921600 above it.
                        return (m_dataRatesMaskValue & (uint)eDataRates_Mask.DataRate_128000) != 0;
                    }

                    set
                    {
                        m_dataRatesMaskValue = value ? (m_dataRatesMaskValue | (uint)eDataRates_Mask.DataRate_128000) : (m_dataRatesMaskValue & ~(uint)eDataRates_Mask.DataRate_128000);
                    }
                }

                [ReadOnly(true)]
                public Boolean DataRate_256000
                {
                    get
                    {
                        return (m_dataRatesMaskValue & (uint)eDataRates_Mask.DataRate_256000) != 0;
                    }

                    set
                    {
                        m_dataRatesMaskValue = value ? (m_dataRatesMaskValue | (uint)eDataRates_Mask.DataRate_256000) : (m_dataRatesMaskValue & ~(uint)eDataRates_Mask.DataRate_256000);
                    }
                }

                [ReadOnly(true)]
                public Boolean DataRate_460800
                {
                    get
                    {
                        return (m_dataRatesMaskValue & (uint)eDataRates_Mask.DataRate_460800) != 0;
                    }

                    set
                    {
                        m_dataRatesMaskValue = value ? (m_dataRatesMaskValue | (uint)eDataRates_Mask.DataRate_460800) : (m_dataRatesMaskValue & ~(uint)eDataRates_Mask.DataRate_460800);
                    }
                }

                [ReadOnly(true)]
                public Boolean DataRate_921600
                {
                    get
                    {
                        // Bit 0x20000, the highest bit with a name. Bits above it are kept in the
                        // raw value but have no property.
                        return (m_dataRatesMaskValue & (uint)eDataRates_Mask.DataRate_921600) != 0;
                    }

                    set
                    {
                        m_dataRatesMaskValue = value ? (m_dataRatesMaskValue | (uint)eDataRates_Mask.DataRate_921600) : (m_dataRatesMaskValue & ~(uint)eDataRates_Mask.DataRate_921600);
                    }
                }

                /// <summary>
                /// The raw 32-bit mask, which Equals compares and the cast writes.
                /// </summary>
                [Browsable(false)]
                public uint DataRatesMaskValue
                {
                    get
                    {
                        return m_dataRatesMaskValue;
                    }

                    set
                    {
                        m_dataRatesMaskValue = value;
                    }
                }

                [Browsable(false)]
                public int dataSize { get { return 4; } }


                /// <summary>
                /// Produces four bytes in host order. With the default mask on a little-endian host
                /// this gives FA 35 00 00.
                /// </summary>
                public static explicit operator Byte[](CDataRatesMask dataRatesMask)
                {
                    return BitConverter.GetBytes(dataRatesMask.m_dataRatesMaskValue);
                }

                public void SetData(byte[] data)
                {
                    if (data == null || data.Count() < 4)
                    {
                        throw new ArgumentException();
                    }
                    m_dataRatesMaskValue = BitConverter.ToUInt32(data, 0);
                }

                /// <summary>
                /// This overload is similar to the one that doesn't take 'offset' as an input except that the 'offset' is incremented at the
                /// end to the location of the first byte that is the next attribute.
                /// </summary>
                /// <param name="data">Buffer of type byte[]</param>
                /// <param name="offset">Offset into buffer where to look for data</param>
                public void SetData(byte[] data, ref int offset)
                {
                    // Called from CCapabilities at offset 4, this reads bytes 4–7 and leaves the
                    // offset at 8 for the parity byte.
                    if (data == null || data.Count() < offset + 4)
                    {
                        throw new ArgumentException();
                    }
                    m_dataRatesMaskValue = BitConverter.ToUInt32(data, offset);
                    offset += 4;
                }

                public override bool Equals(Object obj)
                {
                    bool retVal = false;
                    if (obj != null)
                    {
                        CDataRatesMask tmp = obj as CDataRatesMask;
                        if (tmp != null)
                        {
                            // All eighteen flags and the raw value are compared. The flags follow
                            // from the raw value, so two masks are equal exactly when their 32-bit
                            // values are.
                            retVal = (tmp.DataRate_110 == this.DataRate_110 &&
                                this.DataRate_115200 == tmp.DataRate_115200 &&
                                this.DataRate_1200 == tmp.DataRate_1200 &&
                                this.DataRate_128000 == tmp.DataRate_128000 &&
                                this.DataRate_14400 == tmp.DataRate_14400 &&
                                this.DataRate_19200 == tmp.DataRate_19200 &&
                                this.DataRate_2400 == tmp.DataRate_2400 &&
                                this.DataRate_256000 == tmp.DataRate_256000 &&
                                this.DataRate_28800 == tmp.DataRate_28800 &&
                                this.DataRate_300 == tmp.DataRate_300 &&
                                this.DataRate_38400 == tmp.DataRate_38400 &&
                                this.DataRate_460800 == tmp.DataRate_460800 &&
                                tmp.DataRate_4800 == this.DataRate_4800 &&
                                this.DataRate_56000 == tmp.DataRate_56000 &&
                                this.DataRate_57600 == tmp.DataRate_57600 &&
                                this.DataRate_600 == tmp.DataRate_600 &&
                                this.DataRate_921600 == tmp.DataRate_921600 &&
                                this.DataRate_9600 == tmp.DataRate_9600 &&
                                this.DataRatesMaskValue == tmp.DataRatesMaskValue &&
                                this.dataSize == tmp.dataSize);
                        }
                    }
                    return retVal;
                }

                public override int GetHashCode()
                {
                    return base.GetHashCode();
                }

                private uint m_dataRatesMaskValue;
            }
            #endregion

            #region CParityMask
            /// <summary>
            /// A one-byte mask of supported parity modes, using the eParity_Mask bits.
            /// </summary>
            [Serializable]
            public class CParityMask
            {
                public CParityMask()
                {
                    // 0x1 | 0x2 | 0x4 = 0x7, so all three parity modes are supported.
                    m_ParityMaskValue = (byte) (eParity_Mask.Even | eParity_Mask.None | eParity_Mask.Odd);
                }

                public CParityMask(byte maskValue)
                {
                    m_ParityMaskValue = maskValue;
                }

                [ReadOnly(true)]
                public Boolean Even
                {
                    get
                    {
                        return (m_ParityMaskValue & (byte)eParity_Mask.Even) != 0;
                    }

                    set
                    {
                        // The byte casts are needed because C# bitwise operators on bytes produce
                        // int. Clearing Even from 0x7 computes 0x7 & ~0x1 and narrows the result
                        // to 0x6.
                        m_ParityMaskValue = value ? (byte)(m_ParityMaskValue | (byte)eParity_Mask.Even) : (byte)(m_ParityMaskValue & ~(byte)eParity_Mask.Even);
                    }
                }

                [ReadOnly(true)]
                public Boolean None
                {
                    get
                    {
                        return (m_ParityMaskValue & (byte)eParity_Mask.None) != 0;
                    }

                    set
                    {
                        // Clearing None from 0x7 gives 0x5.
                        m_ParityMaskValue = value ? (byte)(m_ParityMaskValue | (byte)eParity_Mask.None) : (byte)(m_ParityMaskValue & ~(byte)eParity_Mask.None);
                    }
                }

                [ReadOnly(true)]
                public Boolean Odd
                {
                    get
                    {
                        return (m_ParityMaskValue & (byte)eParity_Mask.Odd) != 0;
                    }

                    set
                    {
                        // Odd is bit 0x4 here, although eParity.Odd is 3.
                        m_ParityMaskValue = value ? (byte)(m_ParityMaskValue | (byte)eParity_Mask.Odd) : (byte)(m_ParityMaskValue & ~(byte)eParity_Mask.Odd);
                    }
                }

                [Browsable(false)]
                public byte ParityMaskValue
                {
                    get
                    {
                        return m_ParityMaskValue;
                    }
                    set
                    {
                        m_ParityMaskValue = value;
                    }
                }

                [Browsable(false)]
                public int dataSize { get { return 1; } }


                /// <summary>
                /// Wraps the raw mask in a one-element array, matching a dataSize of 1.
                /// </summary>
                public static explicit operator Byte[](CParityMask parityMask)
                {
                    return new Byte[1] { parityMask.m_ParityMaskValue };
                }

                public void SetData(byte[] data)
                {
                    if (data == null || data.Count() < 1)
                    {
                        throw new ArgumentException();
                    }

                    // Takes only data[0]. Longer buffers are accepted and the remaining bytes are
                    // ignored.
                    m_ParityMaskValue = data[0];
                }

                /// <summary>
                /// This overload is similar to the one that doesn't take 'offset' as an input except that the 'offset' is incremented at the
                /// end to the location of the first byte that is the next attribute.
                /// </summary>
                /// <param name="data">Buffer of type byte[]</param>
                /// <param name="offset">Offset into buffer where to look for data</param>
                public void SetData(byte[] data, ref int offset)
                {
                    // Called from CCapabilities at offset 8, this reads one byte and returns an
                    // offset of 9.
                    if (data == null || data.Count() < offset + 1)
                    {
                        throw new ArgumentException();
                    }

                    m_ParityMaskValue = data[offset];
                    offset += 1;
                }

                public override bool Equals(Object obj)
                {
                    bool retVal = false;
                    if (obj != null)
                    {
                        CParityMask tmp = obj as CParityMask;
                        if (tmp != null)
                        {
                            // Even, None and Odd are all read from the raw byte, so the raw
                            // comparison decides the result.
                            retVal = (tmp.dataSize == dataSize &&
                                      tmp.Even == Even &&
                                      tmp.None == None &&
                                      tmp.Odd == Odd &&
                                      tmp.ParityMaskValue == ParityMaskValue);
                        }
                    }
                    return retVal;
                }

                public override int GetHashCode()
                {
                    return base.GetHashCode();
                }

                private byte m_ParityMaskValue;
            }
            #endregion

            #region CDataBitsMask
            /// <summary>
            /// A one-byte mask of supported character widths.
            /// </summary>
            [Serializable]
            public class CDataBitsMask
            {
                public CDataBitsMask()
                {
                    // 0x2 | 0x1 = 0x3, so both widths are supported.
                    m_DataBitsMaskValue = (byte)(eDataBits_Mask._8Bits | eDataBits_Mask._7Bits);
                }

                public CDataBitsMask(byte maskValue)
                {
                    m_DataBitsMaskValue = maskValue;
                }

                [ReadOnly(true)]
                public Boolean _7Bits
                {
                    get
                    {
                        return (m_DataBitsMaskValue & (byte)eDataBits_Mask._7Bits) != 0;
                    }

                    set
                    {
                        // Clearing 7-bit support from 0x3 leaves 0x2.
                        m_DataBitsMaskValue = value ? (byte)(m_DataBitsMaskValue | (byte)eDataBits_Mask._7Bits) : (byte)(m_DataBitsMaskValue & ~(byte)eDataBits_Mask._7Bits);
                    }
                }

                [ReadOnly(true)]
                public Boolean _8Bits
                {
                    get
                    {
                        return (m_DataBitsMaskValue & (byte)eDataBits_Mask._8Bits) != 0;
                    }

                    set
                    {
                        m_DataBitsMaskValue = value ? (byte)(m_DataBitsMaskValue | (byte)eDataBits_Mask._8Bits) : (byte)(m_DataBitsMaskValue & ~(byte)eDataBits_Mask._8Bits);
                    }
                }

                [Browsable(false)]
                public byte DataBitsMaskValue
                {
                    get
                    {
                        return m_DataBitsMaskValue;
                    }
                    set
                    {
                        m_DataBitsMaskValue = value;
                    }
                }

                [Browsable(false)]
                public int dataSize { get { return 1; } }


                public static explicit operator Byte[](CDataBitsMask dataBitsMask)
                {
                    return new Byte[1] { dataBitsMask.m_DataBitsMaskValue };
                }

                public void SetData(byte[] data)
                {
                    if (data == null || data.Count() < 1)
                    {
                        throw new ArgumentException();
                    }

                    // Takes only the first byte. Any bytes after it are ignored.
                    m_DataBitsMaskValue = data[0];
                }

                /// <summary>
                /// This overload is similar to the one that doesn't take 'offset' as an input except that the 'offset' is incremented at the
                /// end to the location of the first byte that is the next attribute.
                /// </summary>
                /// <param name="data">Buffer of type byte[]</param>
                /// <param name="offset">Offset into buffer where to look for data</param>
                public void SetData(byte[] data, ref int offset)
                {
                    // Called from CCapabilities at offset 9, this reads one byte and returns an
                    // offset of 10.
                    if (data == null || data.Count() < offset + 1)
                    {
                        throw new ArgumentException();
                    }

                    m_DataBitsMaskValue = data[offset];
                    offset += 1;
                }

                public override bool Equals(Object obj)
                {
                    bool retVal = false;
                    if (obj != null)
                    {
                        CDataBitsMask tmp = obj as CDataBitsMask;
                        if (tmp != null)
                        {
                            // The raw byte comparison decides the result. The two flag checks
                            // cannot differ when the raw bytes are equal.
                            retVal = (tmp._7Bits == this._7Bits &&
                                      tmp._8Bits == this._8Bits &&
                                      tmp.DataBitsMaskValue == this.DataBitsMaskValue &&
                                      tmp.dataSize == this.dataSize);
                        }
                    }
                    return retVal;
                }

                public override int GetHashCode()
                {
                    return base.GetHashCode();
                }

                private byte m_DataBitsMaskValue;
            }
            #endregion

            #region CStopBitsMask
            /// <summary>
            /// A one-byte mask of supported stop-bit counts.
            /// </summary>
            [Serializable]
            public class CStopBitsMask
            {
                public CStopBitsMask()
                {
                    // 0x1 | 0x2 = 0x3.
                    m_StopBitsMaskValue = (byte) (eStopBits_Mask._1Bit | eStopBits_Mask._2Bits);
                }

                public CStopBitsMask(byte maskValue)
                {
                    m_StopBitsMaskValue = maskValue;
                }

                [ReadOnly(true)]
                public Boolean _1Bits
                {
                    get
                    {
                        return (m_StopBitsMaskValue & (byte)eStopBits_Mask._1Bit) != 0;
                    }

                    set
                    {
                        // Setting this on 0x2 gives 0x3, and clearing it on 0x3 gives 0x2.
                        m_StopBitsMaskValue = value ? (byte)(m_StopBitsMaskValue | (byte)eStopBits_Mask._1Bit) : (byte)(m_StopBitsMaskValue & ~(byte)eStopBits_Mask._1Bit);
                    }
                }

                [ReadOnly(true)]
                public Boolean _2Bits
                {
                    get
                    {
                        return (m_StopBitsMaskValue & (byte)eStopBits_Mask._2Bits) != 0;
                    }

                    set
                    {
                        m_StopBitsMaskValue = value ? (byte)(m_StopBitsMaskValue | (byte)eStopBits_Mask._2Bits) : (byte)(m_StopBitsMaskValue & ~(byte)eStopBits_Mask._2Bits);
                    }
                }

                /// <summary>
                /// The raw mask accessor, which Equals reads.
                /// </summary>
                [Browsable(false)]
                public byte StopBitsMaksValue
                {
                    get
                    {
                        return m_StopBitsMaskValue;
                    }
                    set
                    {
                        m_StopBitsMaskValue = value;
                    }
                }
                
                [Browsable(false)]
                public int dataSize { get { return 1; } }


                public static explicit operator Byte[](CStopBitsMask stopBitsMask)
                {
                    return new Byte[1] { stopBitsMask.m_StopBitsMaskValue };
                }

                public void SetData(byte[] data)
                {
                    if (data == null || data.Count() < 1)
                    {
                        throw new ArgumentException();
                    }

                    m_StopBitsMaskValue = data[0];
                }

                /// <summary>
                /// This overload is similar to the one that doesn't take 'offset' as an input except that the 'offset' is incremented at the
                /// end to the location of the first byte that is the next attribute.
                /// </summary>
                /// <param name="data">Buffer of type byte[]</param>
                /// <param name="offset">Offset into buffer where to look for data</param>
                public void SetData(byte[] data, ref int offset)
                {
                    // Called from CCapabilities at offset 10, this reads one byte and returns an
                    // offset of 11.
                    if (data == null || data.Count() < offset + 1)
                    {
                        throw new ArgumentException();
                    }

                    m_StopBitsMaskValue = data[offset];
                    offset += 1;
                }

                public override bool Equals(Object obj)
                {
                    bool retVal = false;
                    if (obj != null)
                    {
                        CStopBitsMask tmp = obj as CStopBitsMask;
                        if (tmp != null)
                        {
                            retVal = (tmp._1Bits == _1Bits &&
                                      tmp._2Bits == _2Bits &&
                                      tmp.dataSize == dataSize &&
                                      tmp.StopBitsMaksValue == StopBitsMaksValue);
                        }
                    }
                    return retVal;
                }

                public override int GetHashCode()
                {
                    return base.GetHashCode();
                }

                private byte m_StopBitsMaskValue;
            }
            #endregion

            #region CMediaMask
            /// <summary>
            /// A one-byte mask of supported electrical forms, using the eMeida_Mask bits.
            /// </summary>
            [Serializable]
            public class CMediaMask
            {
                public CMediaMask()
                {
                    // 0x1 | 0x2 | 0x10 = 0x13: RS232 three-wire, RS232 with RTS/CTS and RS485
                    // two-wire, without RS422 or RS485 four-wire.
                    m_MediaMaskValue = (byte) (eMeida_Mask.RS232_3_Wire | eMeida_Mask.RS232_RTS_CTS | eMeida_Mask.RS485_2_Wire);
                }

                public CMediaMask(byte maskValue)
                {
                    m_MediaMaskValue = maskValue;
                }

                [ReadOnly(true)]
                public Boolean RS232_3_Wire
                {
                    get
                    {
                        return (m_MediaMaskValue & (byte)eMeida_Mask.RS232_3_Wire) != 0;
                    }

                    set
                    {
                        m_MediaMaskValue = value ? (byte)(m_MediaMaskValue | (byte)eMeida_Mask.RS232_3_Wire) : (byte)(m_MediaMaskValue & ~(byte)eMeida_Mask.RS232_3_Wire);
                    }
                }

                [ReadOnly(true)]
                public Boolean RS232_RTS_CTS
                {
                    get
                    {
                        return (m_MediaMaskValue & (byte)eMeida_Mask.RS232_RTS_CTS) != 0;
                    }

                    set
                    {
                        m_MediaMaskValue = value ? (byte)(m_MediaMaskValue | (byte)eMeida_Mask.RS232_RTS_CTS) : (byte)(m_MediaMaskValue & ~(byte)eMeida_Mask.RS232_RTS_CTS);
                    }
                }

                [ReadOnly(true)]
                public Boolean RS422_4_Wire
                {
                    get
                    {
                        return (m_MediaMaskValue & (byte)eMeida_Mask.RS422_4_Wire) != 0;
                    }

                    set
                    {
                        m_MediaMaskValue = value ? (byte)(m_MediaMaskValue | (byte)eMeida_Mask.RS422_4_Wire) : (byte)(m_MediaMaskValue & ~(byte)eMeida_Mask.RS422_4_Wire);
                    }
                }

                [ReadOnly(true)]
                public Boolean RS485_4_Wire
                {
                    get
                    {
                        // Tests bit 0x8, named RS484_4_Wire in the mask enum.
                        return (m_MediaMaskValue & (byte)eMeida_Mask.RS484_4_Wire) != 0;
                    }

                    set
                    {
                        m_MediaMaskValue = value ? (byte)(m_MediaMaskValue | (byte)eMeida_Mask.RS484_4_Wire) : (byte)(m_MediaMaskValue & ~(byte)eMeida_Mask.RS484_4_Wire);
                    }
                }

                [ReadOnly(true)]
                public Boolean RS485_2_Wire
                {
                    get
                    {
                        // Bit 0x10, the highest media bit.
                        return (m_MediaMaskValue & (byte)eMeida_Mask.RS485_2_Wire) != 0;
                    }

                    set
                    {
                        m_MediaMaskValue = value ? (byte)(m_MediaMaskValue | (byte)eMeida_Mask.RS485_2_Wire) : (byte)(m_MediaMaskValue & ~(byte)eMeida_Mask.RS485_2_Wire);
                    }
                }

                [Browsable(false)]
                public byte MediaMaskValue
                {
                    get
                    {
                        return m_MediaMaskValue;
                    }
                    set
                    {
                        m_MediaMaskValue = value;
                    }
                }

                [Browsable(false)]
                public int dataSize { get { return 1; } }


                public static explicit operator Byte[](CMediaMask mediaMask)
                {
                    return new Byte[1] { mediaMask.m_MediaMaskValue };
                }

                public void SetData(byte[] data)
                {
                    if (data == null || data.Count() < 1)
                    {
                        throw new ArgumentException();
                    }

                    m_MediaMaskValue = data[0];
                }

                /// <summary>
                /// This overload is similar to the one that doesn't take 'offset' as an input except that the 'offset' is incremented at the
                /// end to the location of the first byte that is the next attribute.
                /// </summary>
                /// <param name="data">Buffer of type byte[]</param>
                /// <param name="offset">Offset into buffer where to look for data</param>
                public void SetData(byte[] data, ref int offset)
                {
                    // The last read of the capabilities block. At offset 11 it reads one byte and
                    // returns an offset of 12.
                    if (data == null || data.Count() < offset + 1)
                    {
                        throw new ArgumentException();
                    }

                    m_MediaMaskValue = data[offset];
                    offset += 1;
                }

                public override bool Equals(Object obj)
                {
                    bool retVal = false;
                    if (obj != null)
                    {
                        CMediaMask tmp = obj as CMediaMask;
                        if (tmp != null)
                        {
                            // As with the other masks, the raw byte decides the result, because
                            // every flag is computed from it.
                            retVal = (tmp.dataSize == dataSize &&
                                      tmp.MediaMaskValue == MediaMaskValue &&
                                      tmp.RS232_3_Wire == RS232_3_Wire &&
                                      tmp.RS232_RTS_CTS == RS232_RTS_CTS &&
                                      tmp.RS422_4_Wire == RS422_4_Wire &&
                                      tmp.RS485_2_Wire == RS485_2_Wire &&
                                      tmp.RS485_4_Wire == RS485_4_Wire);
                        }
                    }
                    return retVal;
                }

                public override int GetHashCode()
                {
                    return base.GetHashCode();
                }

                private byte m_MediaMaskValue;
            }

            #endregion

            /// <summary>
            /// Each mask starts at its default, so a new CCapabilities holds control 0x3, rates
            /// 0x35FA, parity 0x7, data bits 0x3, stop bits 0x3 and media 0x13.
            /// </summary>
            public CCapabilities()
            {
                ControlTypesSupported = new CControlTypeMask();
                DataRatesSupported = new CDataRatesMask();
                ParitySupported = new CParityMask();
                DataBitsSupported = new CDataBitsMask();
                StopBitsSupported = new CStopBitsMask();
                MediaSupported = new CMediaMask();
            }

            /// <summary>
            /// The six mask properties have public setters, but SetData, dataSize and Equals
            /// dereference them without null checks, so they must stay non-null.
            /// </summary>
            [TypeConverter(typeof(ExpandableObjectConverter))]
            public CControlTypeMask ControlTypesSupported { get; set; }
            [TypeConverter(typeof(ExpandableObjectConverter))]
            public CDataRatesMask DataRatesSupported { get; set; }
            [TypeConverter(typeof(ExpandableObjectConverter))]
            public CParityMask ParitySupported { get; set; }
            [TypeConverter(typeof(ExpandableObjectConverter))]
            public CDataBitsMask DataBitsSupported { get; set; }
            [TypeConverter(typeof(ExpandableObjectConverter))]
            public CStopBitsMask StopBitsSupported { get; set; }
            [TypeConverter(typeof(ExpandableObjectConverter))]
            public CMediaMask MediaSupported { get; set; }

            /// <summary>
            /// 4 + 4 + 1 + 1 + 1 + 1 = 12 bytes. The total is read through the nested objects.
            /// </summary>
            [Browsable(false)]
            public int dataSize { get { return ControlTypesSupported.dataSize + DataRatesSupported.dataSize + ParitySupported.dataSize + DataBitsSupported.dataSize + StopBitsSupported.dataSize + MediaSupported.dataSize; } }

            /// <summary>
            /// Checks the full 12 bytes before any nested read, so a short buffer throws before any
            /// mask changes.
            /// </summary>
            public void SetData(byte[] data)
            {
                if (data == null || data.Count() < dataSize)
                {
                    throw new ArgumentException();
                }
                int offset = 0;

                // The order matters. Each nested SetData reads at the shared offset and advances
                // it, giving control at 0–3, rates at 4–7, parity at 8, data bits at 9, stop bits
                // at 10 and media at 11.
                ControlTypesSupported.SetData(data, ref offset);
                DataRatesSupported.SetData(data, ref offset);
                ParitySupported.SetData(data, ref offset);
                DataBitsSupported.SetData(data, ref offset);
                StopBitsSupported.SetData(data, ref offset);
                MediaSupported.SetData(data, ref offset);
            }

            /// <summary>
            /// This overload is similar to the one that doesn't take 'offset' as an input except that the 'offset' is incremented at the
            /// end to the location of the first byte that is the next attribute.
            /// </summary>
            /// <param name="data">Buffer of type byte[]</param>
            /// <param name="offset">Offset into buffer where to look for data</param>
            public void SetData(byte[] data, ref int offset)
            {
                // In FromPacket this starts at offset 8, reads bytes 8–19 and leaves the offset at
                // 20 for the characteristics.
                if (data == null || data.Count() < offset + dataSize)
                {
                    throw new ArgumentException();
                }

                ControlTypesSupported.SetData(data, ref offset);
                DataRatesSupported.SetData(data, ref offset);
                ParitySupported.SetData(data, ref offset);
                DataBitsSupported.SetData(data, ref offset);
                StopBitsSupported.SetData(data, ref offset);
                MediaSupported.SetData(data, ref offset);
            }

            public override bool Equals(Object obj)
            {
                bool retVal = false;
                if (obj != null)
                {
                    CCapabilities tmp = obj as CCapabilities;
                    if (tmp != null)
                    {
                        // Compares each nested mask with its own Equals, and all six must match. A
                        // null mask on the other object gives false, because the nested Equals
                        // returns false for null.
                        retVal = (tmp.ControlTypesSupported.Equals(this.ControlTypesSupported) &&
                                  tmp.DataRatesSupported.Equals(this.DataRatesSupported) &&
                                  tmp.ParitySupported.Equals(this.ParitySupported) &&
                                  tmp.DataBitsSupported.Equals(this.DataBitsSupported) &&
                                  tmp.StopBitsSupported.Equals(this.StopBitsSupported) &&
                                  tmp.MediaSupported.Equals(this.MediaSupported) &&
                                  tmp.dataSize == this.dataSize);
                    }
                }
                return retVal;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

        }

        /// <summary>
        /// A thirteen-byte block of active link settings: a four-byte ControlTypes word, the baud
        /// rate as a 32-bit number, then one byte each for parity, data bits, stop bits, media and
        /// protocol. It is parsed from the status reply and written back as attribute 3.
        /// </summary>
        [Serializable]
        public class CCharacteristics
        {
            #region ControlTypes
            /// <summary>
            /// A 32-bit word of enabled control features using the eControlTypes bits. Unlike the
            /// capability mask, it records what is switched on, not what is possible.
            /// </summary>
            [Serializable]
            public class ControlTypes
            {
                public ControlTypes()
                {
                    // Starts with only Port_Eanble (0x1) set.
                    m_ControlTypeValue = (uint)eControlTypes.Port_Eanble;
                }

                public ControlTypes(uint value)
                {
                    m_ControlTypeValue = value;
                }

                public Boolean Port_Enable
                {
                    get
                    {
                        return (m_ControlTypeValue & (uint)eControlTypes.Port_Eanble) != 0;
                    }

                    set
                    {
                        uint temp = (uint)eControlTypes.Port_Eanble;
                        // Clearing the port enable from the default 0x1 gives 0, and setting it
                        // again gives 0x1.
                        m_ControlTypeValue = (value == true) ? (m_ControlTypeValue | temp) : (m_ControlTypeValue & ~temp);
                    }
                }

                public Boolean Enable_Wait_For_CTS
                {
                    get
                    {
                        return (m_ControlTypeValue & (uint)eControlTypes.Enable_Wait_CTS) != 0;
                    }

                    set
                    {
                        uint temp = (uint)eControlTypes.Enable_Wait_CTS;
                        // Enabling wait-for-CTS on the default 0x1 gives 0x3.
                        m_ControlTypeValue = (value == true) ? (m_ControlTypeValue | temp) : (m_ControlTypeValue & ~temp);
                    }
                }

                public Boolean RS484_Bias_Enable
                {
                    get
                    {
                        // Reads bit 0x4, eControlTypes.RS485_Bias_Enable.
                        return (m_ControlTypeValue & (uint)eControlTypes.RS485_Bias_Enable) != 0;
                    }

                    set
                    {
                        uint temp = (uint)eControlTypes.RS485_Bias_Enable;
                        m_ControlTypeValue = (value == true) ? (m_ControlTypeValue | temp) : (m_ControlTypeValue & ~temp);
                    }
                }

                public Boolean RS484_Termination_Enable
                {
                    get
                    {
                        // Reads bit 0x8. With all four features on, the word is 0xF.
                        return (m_ControlTypeValue & (uint)eControlTypes.RS485_Termination_Enable) != 0;
                    }

                    set
                    {
                        uint temp = (uint)eControlTypes.RS485_Termination_Enable;
                        m_ControlTypeValue = (value == true) ? (m_ControlTypeValue | temp) : (m_ControlTypeValue & ~temp);
                    }
                }

                [Browsable(false)]
                public uint ControlTypeValue
                {
                    get
                    {
                        return m_ControlTypeValue;
                    }
                    set
                    {
                        m_ControlTypeValue = value;
                    }
                }

                [Browsable(false)]
                public int dataSize { get { return 4; } }


                /// <summary>
                /// Four bytes in host order. These become bytes 0–3 of the characteristics packet.
                /// </summary>
                public static explicit operator Byte[](ControlTypes controlTypes)
                {
                    byte[] tempArray = BitConverter.GetBytes(controlTypes.m_ControlTypeValue);
                    return tempArray;
                }

                public void SetData(byte[] data)
                {
                    if (data == null || data.Count() < 4)
                    {
                        throw new ArgumentException();
                    }
                    m_ControlTypeValue = BitConverter.ToUInt32(data, 0);
                }

                /// <summary>
                /// This overload is similar to the one that doesn't take 'offset' as an input except that the 'offset' is incremented at the
                /// end to the location of the first byte that is the next attribute.
                /// </summary>
                /// <param name="data">Buffer of type byte[]</param>
                /// <param name="offset">Offset into buffer where to look for data</param>
                public void SetData(byte[] data, ref int offset)
                {
                    // Called from CCharacteristics with an offset of 0, this reads bytes 0–3 and
                    // returns an offset of 4 for the baud rate.
                    if (data == null || data.Count() < offset + 4)
                    {
                        throw new ArgumentException();
                    }
                    m_ControlTypeValue = BitConverter.ToUInt32(data, offset);
                    offset += 4;
                }

                public override bool Equals(Object obj)
                {
                    bool retVal = false;
                    if (obj != null)
                    {
                        ControlTypes tmp = obj as ControlTypes;
                        if (tmp != null)
                        {
                            // Compares only the raw word, which every flag property reads from.
                            retVal = (tmp.ControlTypeValue == this.ControlTypeValue);
                        }
                    }
                    return retVal;
                }

                public override int GetHashCode()
                {
                    // Hashes the same word that Equals compares.
                    return ControlTypeValue.GetHashCode();
                }

                private uint m_ControlTypeValue;
            }
            #endregion

            #region CCharacteristics
            /// <summary>
            /// Default settings: port enabled, 19200 baud, even parity, 8 data bits, 1 stop bit,
            /// RS485_3_Wire and Modbus RTU.
            /// </summary>
            public CCharacteristics()
            {
                LinkControl = new ControlTypes();
                DataRates = eDataRates.DataRate_19200;
                Parity = eParity.Even;
                DataBits = eDataBits._8Bits;
                StopBits = eStopBits._1Bit;
                Media = eMedia.RS485_3_Wire;
                ModBusSerialProtocol = eProtocol.Modbus_RTU;
            }

            public CCharacteristics(ControlTypes linkControl, eDataRates dataRate, eParity parity, eDataBits dataBits, eStopBits stopBits, 
                eMedia media, eProtocol protocol) 
            {
                // A null linkControl is replaced with a default one. This keeps LinkControl
                // non-null for dataSize, the cast and SetData, which all dereference it.
                LinkControl = linkControl;
                if (LinkControl == null)
                {
                    LinkControl = new ControlTypes();
                }
                DataRates = dataRate;
                Parity = parity;
                DataBits = dataBits;
                StopBits = stopBits;
                Media = media;
                ModBusSerialProtocol = protocol;
            }


            /// <summary>
            /// The public setter can still assign null, and the members that dereference
            /// LinkControl rely on it being non-null.
            /// </summary>
            [TypeConverter(typeof(ExpandableObjectConverter))]
            [Description("Link Control")]
            public ControlTypes LinkControl { get; set; }
            public eDataRates DataRates { get; set; }
            public eParity Parity { get; set; }
            public eDataBits DataBits { get; set; }
            public eStopBits StopBits { get; set; }
            [Description("Electrical Form")]
            public eMedia Media { get; set; }
            [Description("Modbus Serial Protocol")]
            public eProtocol ModBusSerialProtocol { get; set; }

            /// <summary>
            /// 4 + 4 + 1 + 1 + 1 + 1 + 1 = 13 bytes.
            /// </summary>
            [Browsable(false)]
            public int dataSize { get { return (LinkControl.dataSize + 4 + 1 + 1 + 1 + 1 + 1); } }

            /// <summary>
            /// Builds each field's bytes, records each running offset, then copies everything into
            /// one array. With the defaults on a little-endian host the result is 01 00 00 00, 00
            /// 4B 00 00, 01, 08, 01, 05, 01, since 19200 is 0x4B00 and RS485_3_Wire is 5.
            /// </summary>
            public static explicit operator Byte[](CCharacteristics characteristics)
            {
                int arrayLength = 0;
                int offSet = 0;
                byte[] linkControlData = (byte[])characteristics.LinkControl;
                arrayLength = arrayLength + linkControlData.Count();
                int dataRatesOffset = arrayLength;
                // The baud rate is written as its numeric value through the uint cast, not as an
                // eDataRates_Mask bit.
                byte[] dataRatesData = BitConverter.GetBytes((uint)characteristics.DataRates);
                arrayLength = arrayLength + dataRatesData.Count();
                int parityOffset = arrayLength;
                byte[] parityData = new byte[1] { (byte)characteristics.Parity };
                arrayLength = arrayLength + parityData.Count();
                int dataBitsOffset = arrayLength;
                byte[] dataBitsData = new byte[1] { (byte)characteristics.DataBits };
                arrayLength = arrayLength + dataBitsData.Count();
                int stopBitsOffset = arrayLength;
                byte[] stopBitsData = new byte[1] { (byte)characteristics.StopBits };
                arrayLength = arrayLength + stopBitsData.Count();
                int mediaOffset = arrayLength;
                byte[] mediaData = new byte[1] { (byte)characteristics.Media };
                arrayLength = arrayLength + mediaData.Count();
                int protocolOffset = arrayLength;
                byte[] protocolData = new byte[1] { (byte)characteristics.ModBusSerialProtocol };
                arrayLength = arrayLength + protocolData.Count();

                // arrayLength is 13 here, matching dataSize.
                byte[] tempArray = new byte[arrayLength];

                linkControlData.CopyTo(tempArray, offSet);
                dataRatesData.CopyTo(tempArray, dataRatesOffset);
                parityData.CopyTo(tempArray, parityOffset);
                dataBitsData.CopyTo(tempArray, dataBitsOffset);
                stopBitsData.CopyTo(tempArray, stopBitsOffset);
                mediaData.CopyTo(tempArray, mediaOffset);
                protocolData.CopyTo(tempArray, protocolOffset);

                return tempArray;
            }

            /// <summary>
            /// The reverse of the cast, with the same offsets in the same order. Bytes are cast to
            /// enums without range checks, so an unknown code is kept as an unnamed enum value
            /// instead of being rejected.
            /// </summary>
            public void SetData(byte[] data)
            {
                if (data == null || data.Count() < dataSize)
                {
                    throw new ArgumentException();
                }
                int offset = 0;

                LinkControl.SetData(data, ref offset);
                // Reads the baud rate from bytes 4–7 as a number. On a little-endian host, the
                // bytes 00 4B 00 00 give 19200.
                DataRates = (eDataRates)BitConverter.ToUInt32(data, offset);
                offset += 4;
                Parity = (eParity)data[offset];
                offset += 1;
                DataBits = (eDataBits)data[offset];
                offset += 1;
                StopBits = (eStopBits)data[offset];
                offset += 1;
                Media = (eMedia)data[offset];
                offset += 1;
                ModBusSerialProtocol = (eProtocol)data[offset];
                offset += 1;
            } // SetData

            /// <summary>
            /// This overload is similar to the one that doesn't take 'offset' as an input except that the 'offset' is incremented at the
            /// end to the location of the first byte that is the next attribute.
            /// </summary>
            /// <param name="data">Buffer of type byte[]</param>
            /// <param name="offset">Offset into buffer where to look for data</param>
            public void SetData(byte[] data, ref int offset)
            {                
                // In FromPacket this starts at offset 20, covers bytes 20–32 and leaves the offset
                // at 33 for the unit-id range.
                if (data == null || data.Count() < offset + dataSize)
                {
                    throw new ArgumentException();
                }
                LinkControl.SetData(data, ref offset);
                DataRates = (eDataRates)BitConverter.ToUInt32(data, offset);
                offset += 4;
                Parity = (eParity)data[offset];
                offset += 1;
                DataBits = (eDataBits)data[offset];
                offset += 1;
                StopBits = (eStopBits)data[offset];
                offset += 1;
                Media = (eMedia)data[offset];
                offset += 1;
                ModBusSerialProtocol = (eProtocol)data[offset];
                offset += 1;
            }

            public override bool Equals(Object obj)
            {
                bool retVal = false;
                if (obj != null)
                {
                    CCharacteristics tmp = obj as CCharacteristics;
                    if (tmp != null)
                    {
                        // All six enum settings, the control word and the constant size must
                        // match.
                        retVal = (tmp.DataBits == this.DataBits &&
                                  tmp.DataRates == this.DataRates &&
                                  tmp.dataSize == this.dataSize &&
                                  tmp.LinkControl.Equals(this.LinkControl) &&
                                  tmp.Media == this.Media &&
                                  tmp.ModBusSerialProtocol == this.ModBusSerialProtocol &&
                                  tmp.Parity == this.Parity &&
                                  tmp.StopBits == this.StopBits);
                    }
                }
                return retVal;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// A looser comparison used by CompareTo. Only size, control word, media and protocol
            /// count, so a different baud rate, parity, data bits or stop bits still matches. A
            /// null argument gives false.
            /// </summary>
            public Boolean CompareDiagnoseCharacteristicsObj(CCharacteristics onlineCharacteristics)
            {
                bool retVal = false;
                if (onlineCharacteristics != null)
                {
                    retVal = ((onlineCharacteristics.dataSize == this.dataSize) &&
                              (this.LinkControl.Equals(onlineCharacteristics.LinkControl)) &&
                              (onlineCharacteristics.Media == this.Media) &&
                              (onlineCharacteristics.ModBusSerialProtocol == this.ModBusSerialProtocol));
                }
                return retVal;
            }
            #endregion      
        }

        /// <summary>
        /// A two-byte range, minimum then maximum. It is sent as attribute 4 and read from bytes
        /// 33–34 of the status reply.
        /// </summary>
        [Serializable]
        public class CUnitIdRange
        {
            /// <summary>
            /// Defaults to 0–255, the whole byte range. Nothing here enforces min &lt;= max.
            /// </summary>
            public CUnitIdRange()
            {
                MinUnitId = 0;
                MaxUnitId = 255;
            }
            
            public CUnitIdRange(byte min, byte max)
            {
                MinUnitId = min;
                MaxUnitId = max;
            }


            public Byte MinUnitId { get; set; }
            public Byte MaxUnitId { get; set; }

            [Browsable(false)]
            public int dataSize { get { return 2; } }
            
            /// <summary>
            /// Writes the minimum first, then the maximum, the order both SetData overloads read.
            /// </summary>
            public static explicit operator Byte[](CUnitIdRange unitIdRange)
            {
                Byte[] tempArr = new Byte[] { unitIdRange.MinUnitId, unitIdRange.MaxUnitId};
                return tempArr;
            }

            public void SetData(byte[] data)
            {
                if (data == null || data.Count() < dataSize)
                {
                    throw new ArgumentException();
                }
                MinUnitId = data[0];
                MaxUnitId = data[1];
            }

            /// <summary>
            /// This overload is similar to the one that doesn't take 'offset' as an input except that the 'offset' is incremented at the
            /// end to the location of the first byte that is the next attribute.
            /// </summary>
            /// <param name="data">Buffer of type byte[]</param>
            /// <param name="offset">Offset into buffer where to look for data</param>
            public void SetData(byte[] data, ref int offset)
            {                
                // Starting from FromPacket's offset of 33, this reads bytes 33 and 34 and returns
                // 35 for the response timer.
                if (data == null || data.Count() < offset + dataSize)
                {
                    throw new ArgumentException();
                }
                MinUnitId = data[offset];
                offset += 1;
                MaxUnitId = data[offset];
                offset += 1;
            }

            public override bool Equals(Object obj)
            {
                bool retVal = false;
                if (obj != null)
                {
                    CUnitIdRange tmp = obj as CUnitIdRange;
                    if (tmp != null)
                    {
                        // Both bounds must match.
                        retVal = (tmp.dataSize == dataSize &&
                                  tmp.MaxUnitId == MaxUnitId &&
                                  tmp.MinUnitId == MinUnitId);
                    }
                }
                return retVal;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// The Modbus Delay Field Class has the following properties and METHOD.
        /// 1. InterFrameDelay 2. RTSPreDelay 3. RTSPostDelay 4. BroadcastPause and 5. Gap
        ///
        /// In addition to the above, this class also has a method 'SetData(byte[] data)' that sets the properties based on the input byte array.
        /// </summary>
        [Serializable]
        public class CDelay
        {
            /// <summary>
            /// Defaults: inter-frame delay 5000, broadcast pause 200, and 0 for the RTS delays and
            /// the gap.
            /// </summary>
            public CDelay()
            {
                InterFrameDelay = 5000;
                RTSPreDelay = 0;
                RTSPostDelay = 0;
                BroadcastPause = 200;
                Gap = 0;
            }
            /// <summary>
            /// Takes all five delays in the order they are laid out in the packet.
            /// </summary>
            public CDelay(uint interFrameDelay, uint rtsPreDelay, uint rtsPostDelay, uint broadcastPause, uint gap)
            {
                InterFrameDelay = interFrameDelay;
                RTSPreDelay = rtsPreDelay;
                RTSPostDelay = rtsPostDelay;
                BroadcastPause = broadcastPause;
                Gap = gap;
            }

            [Description("Line turn delay ( RTU only)")]
            public uint InterFrameDelay { get; set; }
            [Description("Pause Data Tx after RTS rise")]
            public uint RTSPreDelay { get; set; }
            [Description("Hold RTS after TX ends")]
            public uint RTSPostDelay { get; set; }
            [Description("Delay after Broadcast")]
            public uint BroadcastPause { get; set; }
            [Description("Inter-character timeout (RTU only)")]
            public uint Gap { get; set; }

            /// <summary>
            /// Five 32-bit fields, so 5 × 4 = 20 bytes.
            /// </summary>
            [Browsable(false)]
            public int dataSize { get { return (20); } }       

            /// <summary>
            /// Lays the five values out back to back in host order: inter-frame delay at 0, RTS
            /// pre-delay at 4, RTS post-delay at 8, broadcast pause at 12 and gap at 16. The
            /// default object gives 20 bytes starting 88 13 00 00 on a little-endian host, since
            /// 5000 is 0x1388.
            /// </summary>
            public static explicit operator Byte[](CDelay delay)
            {
                int length = 0;
                int offset = 0;
                byte[] arrIFD = BitConverter.GetBytes(delay.InterFrameDelay);
                length = length + arrIFD.Count();
                int rtsPreOffset = length;
                byte[] arrRTSPre = BitConverter.GetBytes(delay.RTSPreDelay);
                length = length + arrRTSPre.Count();
                int rtsPostOffset = length;
                byte[] arrRTSPost = BitConverter.GetBytes(delay.RTSPostDelay);
                length = length + arrRTSPost.Count();
                int broadcastOffset = length;
                byte[] arrBB = BitConverter.GetBytes(delay.BroadcastPause);
                length = length + arrBB.Count();
                int gapOffset = length;
                byte[] arrGap = BitConverter.GetBytes(delay.Gap);
                length = length + arrGap.Count();
                byte[] tempArr = new byte[length];

                arrIFD.CopyTo(tempArr, offset);
                arrRTSPre.CopyTo(tempArr, rtsPreOffset);
                arrRTSPost.CopyTo(tempArr, rtsPostOffset);
                arrBB.CopyTo(tempArr, broadcastOffset);
                arrGap.CopyTo(tempArr, gapOffset);

                return tempArr;
            }

            /// <summary>
            /// Reads the same five fields at the same offsets the cast writes. The length check
            /// comes first, so nothing changes on a short buffer.
            /// </summary>
            public void SetData(byte[] data)
            {
                if (data == null || data.Count() < dataSize)
                {
                    throw new ArgumentException();
                }
                int offSet = 0;
                InterFrameDelay = BitConverter.ToUInt32(data, offSet);
                offSet += 4;
                RTSPreDelay = BitConverter.ToUInt32(data, offSet);
                offSet += 4;
                RTSPostDelay = BitConverter.ToUInt32(data, offSet);
                offSet += 4;
                BroadcastPause = BitConverter.ToUInt32(data, offSet);
                offSet += 4;
                Gap = BitConverter.ToUInt32(data, offSet);
                offSet += 4;
            }

            /// <summary>
            /// This overload is similar to the one that doesn't take 'offset' as an input except that the 'offset' is incremented at the
            /// end to the location of the first byte that is the next attribute.
            /// </summary>
            /// <param name="data">Buffer of type byte[]</param>
            /// <param name="offset">Offset into buffer where to look for data</param>
            public void SetData(byte[] data, ref int offset)
            {                
                // Starting from FromPacket's offset of 39, this reads bytes 39–58 and returns 59
                // for the counters.
                if (data == null || data.Count() < offset + dataSize)
                {
                    throw new ArgumentException();
                }
                InterFrameDelay = BitConverter.ToUInt32(data, offset);
                offset += 4;
                RTSPreDelay = BitConverter.ToUInt32(data, offset);
                offset += 4;
                RTSPostDelay = BitConverter.ToUInt32(data, offset);
                offset += 4;
                BroadcastPause = BitConverter.ToUInt32(data, offset);
                offset += 4;
                Gap = BitConverter.ToUInt32(data, offset);
                offset += 4;
            }

            public override bool Equals(Object obj)
            {
                bool retVal = false;
                if (obj != null)
                {
                    CDelay tmp = obj as CDelay;
                    if (tmp != null)
                    {
                        // All five delays must match. dataSize is the constant 20 on both sides.
                        retVal = (tmp.BroadcastPause == this.BroadcastPause &&
                                  tmp.dataSize == this.dataSize &&
                                  tmp.Gap == this.Gap &&
                                  tmp.InterFrameDelay == this.InterFrameDelay &&
                                  tmp.RTSPostDelay == this.RTSPostDelay &&
                                  tmp.RTSPreDelay == this.RTSPreDelay);
                    }
                }
                return retVal;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

        }

        /// <summary>
        /// Eleven 32-bit traffic and error counters, read-only in the grid. They are parsed from
        /// the status reply, and SetToServiceConversion never sends them.
        /// </summary>
        [Serializable]
        public class CLinkCounters
        {
            /// <summary>
            /// Every counter starts at 0 except Broadcasts, which starts at 1000.
            /// </summary>
            public CLinkCounters()
            {
                CharactersReceived = 0;
                FramesReceived = 0;
                CharactersSent = 0;
                FramesSent = 0;
                GoodTransactions = 0;
                Broadcasts = 1000;
                GoodExceptions = 0;
                MismatchErrorrs = 0;
                BadCRC = 0;
                NoResponse = 0;
                OtherErrors = 0;
            }

            /// <summary>
            /// The arguments follow the order SetData reads the counters in.
            /// </summary>
            public CLinkCounters(uint charactersReceived, uint framesReceived, uint charactersSent, uint framesSent, uint goodTransactions, uint broadcasts, 
                                 uint goodExceptions, uint mismatchErrorrs, uint badCRC, uint noResponse, uint otherErrors)
            {
                CharactersReceived = charactersReceived;
                FramesReceived = framesReceived;
                CharactersSent = charactersSent;
                FramesSent = framesSent;
                GoodTransactions = goodTransactions;
                Broadcasts = broadcasts;
                GoodExceptions = goodExceptions;
                MismatchErrorrs = mismatchErrorrs;
                BadCRC = badCRC;
                NoResponse = noResponse;
                OtherErrors = otherErrors;
            }

            [Description("Total number of characters received on the serial link")]
            [ReadOnly(true)]
            public uint CharactersReceived { get; set; }
            [Description("Message frames received")]
            [ReadOnly(true)]
            public uint FramesReceived { get; set; }
            [Description("Total number of characters sent on the serial link")]
            [ReadOnly(true)]
            public uint CharactersSent { get; set; }
            [Description("Messages frames sent")]
            [ReadOnly(true)]
            public uint FramesSent { get; set; }
            [Description("Good CRC, good context, no exception")]
            [ReadOnly(true)]
            public uint GoodTransactions { get; set; }
            [Description("Broadcast sent")]
            [ReadOnly(true)]
            public uint Broadcasts { get; set; }
            [Description("Good CRC, Server Exception")]
            [ReadOnly(true)]
            public uint GoodExceptions { get; set; }
            [Description("Good CRC, Mismatched Resp")]
            [ReadOnly(true)]
            public uint MismatchErrorrs { get; set; }
            [Description("Bad CRC")]
            [ReadOnly(true)]
            public uint BadCRC { get; set; }
            [Description("No bytes returned")]
            [ReadOnly(true)]
            public uint NoResponse { get; set; }
            [Description("HW/vendor specific")]
            [ReadOnly(true)]
            public uint OtherErrors { get; set; }

            /// <summary>
            /// 11 × 4 = 44 bytes.
            /// </summary>
            [Browsable(false)]
            public int dataSize { get { return (44); } }

            /// <summary>
            /// Reads the counters in declaration order, four bytes each, from characters received
            /// at offset 0 to other errors at offset 40.
            /// </summary>
            public void SetData(byte[] data)
            {
                if (data == null || data.Count() < dataSize)
                {
                    throw new ArgumentException();
                }
                int offrset = 0;
                CharactersReceived = BitConverter.ToUInt32(data, offrset);
                offrset += 4;
                FramesReceived = BitConverter.ToUInt32(data, offrset);
                offrset += 4;
                CharactersSent = BitConverter.ToUInt32(data, offrset);
                offrset += 4;
                FramesSent = BitConverter.ToUInt32(data, offrset);
                offrset += 4;
                GoodTransactions= BitConverter.ToUInt32(data, offrset);
                offrset += 4;
                Broadcasts = BitConverter.ToUInt32(data, offrset);
                offrset += 4;
                GoodExceptions = BitConverter.ToUInt32(data, offrset);
                offrset += 4;
                MismatchErrorrs = BitConverter.ToUInt32(data, offrset);
                offrset += 4;
                BadCRC = BitConverter.ToUInt32(data, offrset);
                offrset += 4;
                NoResponse = BitConverter.ToUInt32(data, offrset);
                offrset += 4;
                OtherErrors = BitConverter.ToUInt32(data, offrset);
                offrset += 4;
            }

            /// <summary>
            /// This overload is similar to the one that doesn't take 'offset' as an input except that the 'offset' is incremented at the
            /// end to the location of the first byte that is the next attribute.
            /// </summary>
            /// <param name="data">Buffer of type byte[]</param>
            /// <param name="offset">Offset into buffer where to look for data</param>
            public void SetData(byte[] data, ref int offset)
            {                
                // Starting from FromPacket's offset of 59, this reads bytes 59–102, the end of the
                // 103-byte block, and returns 103.
                if (data == null || data.Count() < offset + dataSize)
                {
                    throw new ArgumentException();
                }
                CharactersReceived = BitConverter.ToUInt32(data, offset);
                offset += 4;
                FramesReceived = BitConverter.ToUInt32(data, offset);
                offset += 4;
                CharactersSent = BitConverter.ToUInt32(data, offset);
                offset += 4;
                FramesSent = BitConverter.ToUInt32(data, offset);
                offset += 4;
                GoodTransactions = BitConverter.ToUInt32(data, offset);
                offset += 4;
                Broadcasts = BitConverter.ToUInt32(data, offset);
                offset += 4;
                GoodExceptions = BitConverter.ToUInt32(data, offset);
                offset += 4;
                MismatchErrorrs = BitConverter.ToUInt32(data, offset);
                offset += 4;
                BadCRC = BitConverter.ToUInt32(data, offset);
                offset += 4;
                NoResponse = BitConverter.ToUInt32(data, offset);
                offset += 4;
                OtherErrors = BitConverter.ToUInt32(data, offset);
                offset += 4;
            }

            public override bool Equals(Object obj)
            {
                bool retVal = false;
                if (obj != null)
                {
                    CLinkCounters tmp = obj as CLinkCounters;
                    if (tmp != null)
                    {
                        // Every counter must match. CompareTo does not use this method.
                        retVal = (tmp.BadCRC == this.BadCRC &&
                                  tmp.Broadcasts == this.Broadcasts &&
                                  tmp.CharactersReceived == this.CharactersReceived &&
                                  tmp.CharactersSent == this.CharactersSent &&
                                  tmp.dataSize == this.dataSize &&
                                  tmp.FramesReceived == this.FramesReceived &&
                                  tmp.FramesSent == this.FramesSent &&
                                  tmp.GoodExceptions == this.GoodExceptions &&
                                  tmp.GoodTransactions == this.GoodTransactions &&
                                  tmp.MismatchErrorrs == this.MismatchErrorrs &&
                                  tmp.NoResponse == this.NoResponse &&
                                  tmp.OtherErrors == this.OtherErrors);
                    }
                }
                return retVal;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

        }

        /// <summary>
        /// Three 16-bit timings, six bytes in total. They are read and written as attribute 101,
        /// separately from the status block.
        /// </summary>
        [Serializable]
        public class HybridModeParams
        {
            public HybridModeParams()
            {
                // Defaults are 400, 10000 and 400, all within the UInt16 limit of 65535.
                MediaSenseDuration = 400;
                MaximumBackoffPeriod = 10000;
                NetworkTurnaroundDelay = 400;
            }
            [Description("Duration of time to monitor for network activity before initiating transmission")]
            public UInt16 MediaSenseDuration { get; set; }
            [Description("Maximum amount of duration to sense before transmitting first character")]
            public UInt16 MaximumBackoffPeriod { get; set; }
            [Description("Wait duration for network response packet")]
            public UInt16 NetworkTurnaroundDelay { get; set; }

            [Browsable(false)]
            public int dataSize { get { return 6; } }

            /// <summary>
            /// Writes the three values two bytes each at offsets 0, 2 and 4. With the defaults on a
            /// little-endian host this gives 90 01, 10 27, 90 01, since 400 is 0x190 and 10000 is
            /// 0x2710.
            /// </summary>
            public static explicit operator Byte[](HybridModeParams hybridModeParams)
            {
                byte[] tmpData = new byte[6];
                int offSet = 0;
                BitConverter.GetBytes((UInt16)hybridModeParams.MediaSenseDuration).CopyTo(tmpData, offSet);
                offSet += 2;
                BitConverter.GetBytes((UInt16)hybridModeParams.MaximumBackoffPeriod).CopyTo(tmpData, offSet);
                offSet += 2;
                BitConverter.GetBytes((UInt16)hybridModeParams.NetworkTurnaroundDelay).CopyTo(tmpData, offSet);
                offSet += 2;

                return tmpData;
            }
            
            /// <summary>
            /// FromPacket calls this overload for attribute 101. It needs six bytes and otherwise
            /// throws ArgumentException.
            /// </summary>
            public void SetData(byte[] data)
            {
                if (data == null || data.Count() < dataSize)
                {
                    throw new ArgumentException();
                }
                int offset = 0;
                MediaSenseDuration = BitConverter.ToUInt16(data, offset);
                offset += 2;
                MaximumBackoffPeriod = BitConverter.ToUInt16(data, offset);
                offset += 2;
                NetworkTurnaroundDelay = BitConverter.ToUInt16(data, offset);
                offset += 2;
            }

            /// <summary>
            /// The offset version of the same layout. It advances the offset by 6, or throws first
            /// and leaves the offset unchanged.
            /// </summary>
            public void SetData(byte[] data, ref int offset)
            {                
                if (data == null || data.Count() < offset + dataSize)
                {
                    throw new ArgumentException();
                }
                MediaSenseDuration = BitConverter.ToUInt16(data, offset);
                offset += 2;
                MaximumBackoffPeriod = BitConverter.ToUInt16(data, offset);
                offset += 2;
                NetworkTurnaroundDelay = BitConverter.ToUInt16(data, offset);
                offset += 2;
            }

            public override bool Equals(Object obj)
            {
                bool retVal = false;
                if (obj != null)
                {
                    HybridModeParams tmp = obj as HybridModeParams;
                    if (tmp != null)
                    {
                        // All three timings must match.
                        retVal = (tmp.dataSize == dataSize &&
                                  tmp.MaximumBackoffPeriod == MaximumBackoffPeriod &&
                                  tmp.MediaSenseDuration == MediaSenseDuration &&
                                  tmp.NetworkTurnaroundDelay == NetworkTurnaroundDelay);
                    }
                }
                return retVal;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Uses instance 2 and no controller data.
        /// </summary>
        public ModbusSerialLinkObject()
            : this(2, null)
        {
        }

        public ModbusSerialLinkObject(ushort instance)
            : this(instance, null)
        {
        }

        public ModbusSerialLinkObject(IMicro800Data controllerData)
            :this(2, controllerData)
        {
        }

        /// <summary>
        /// Passes 70 and the instance to the CIPObject base, then gives every section its default
        /// values. ModbusRole stays at Modbus_Master and ResetType is CyclingPower (0).
        /// </summary>
        public ModbusSerialLinkObject(ushort instance, IMicro800Data controllerData)
            : base(70, instance, controllerData)
        {            
            LinkStatus = new CLinkStatus();
            Capabilities = new CCapabilities();
            Characteristics = new CCharacteristics();
            UnitIdRange = new CUnitIdRange();
            // The response timer defaults to 200.
            ResponseTimer = 200;
            Delay = new CDelay();
            LinkCounters = new CLinkCounters();
            // The unit address defaults to 1.
            UnitAddress = 0x1;
            HybridModeParameters = new HybridModeParams();
            ResetType = (byte)eResetType.CyclingPower;
        }
        #endregion

        #region public properties

        [Category("Modbus Serial Link Object Settings")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Description("LinkStatus")]
        public CLinkStatus LinkStatus { get; set; }
        [Category("Modbus Serial Link Object Settings")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Description("Capabilities")]
        public CCapabilities Capabilities { get; set; }
        [Category("Modbus Serial Link Object Settings")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Description("Characteristics")]
        public CCharacteristics Characteristics { get; set; }
        [Category("Modbus Serial Link Object Settings")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Description("Provides a range of valid Unit Id values for the network")]
        public CUnitIdRange UnitIdRange { get; set; }
        /// <summary>
        /// Attribute 5, four bytes. It sits between the unit-id range and the delays in the status
        /// reply.
        /// </summary>
        [Category("Modbus Serial Link Object Settings")]
        [Description("Min amount of time Modbus client waits for a response from the server before a new transmission can begin. This value is independent of the CIP timeout mechanism")]
        public uint ResponseTimer { get; set; }
        [Category("Modbus Serial Link Object Settings")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public CDelay Delay { get; set; }
        [Category("Modbus Serial Link Object Settings")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public CLinkCounters LinkCounters { get; set; }
        /// <summary>
        /// Sent with ModbusRole as the two bytes of attribute 100, address first.
        /// </summary>
        [Category("Modbus Serial Link Object Settings")]
        [Description("Unit Id if configured as Modbus Server (slave)")]
        public Byte UnitAddress { get; set; }
        [Category("Modbus Serial Link Object Settings")]
        [Description("Role of Modbus Port")]
        public eModbusRole ModbusRole { get; set; }
        [Category("Modbus Serial Link Object Settings")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Description("Parameters effective only when “Hybrid Mode” is selected in attribute #100")]
        public HybridModeParams HybridModeParameters { get; set; }
        /// <summary>
        /// The raw byte sent as the reset payload. The constructor sets it from
        /// eResetType.CyclingPower.
        /// </summary>
        [Category("Todo: Not sure what category this should be in...")]
        [TypeConverter(typeof(HexTypeConverter))]
        public Byte ResetType { get; set; }

        /// <summary>
        /// The size of the status reply that FromPacket requires: 8 + 12 + 13 + 2 + 4 + 20 + 44 =
        /// 103 bytes. UnitAddress, ModbusRole, HybridModeParameters and ResetType are not part of
        /// it; they travel in attributes 100 and 101 or in the reset request.
        /// </summary>
        [Browsable(false)]
        public int dataSize
        {
            get
            {
                return (LinkStatus.dataSize + Capabilities.dataSize + Characteristics.dataSize + UnitIdRange.dataSize +
                        4 + // ResponseTimer
                        Delay.dataSize + LinkCounters.dataSize);
            }
        }
        #endregion
        #region public methods
        /// <summary>
        /// Returns the Modbus GUID constant. GetUploadDownloadInfo finds the related serial port
        /// object by its own GUID and the same CIPInstance.
        /// </summary>
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_Modbus;
        }


        /// <summary>
        /// Download is offered only when a serial port object exists for this CIP instance and its
        /// driver is MODBUS_RTU, in which case it maps to the Set action. Every other type maps to
        /// Get. Any other download case returns null.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == eUploadDownload.Download)
            {
                // The cast assumes FindObject returns a SerialPortObject for this GUID. A null
                // result falls through to the null return.
                SerialPortObject serialPortObject = (SerialPortObject)DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_SerialPort, CIPInstance());
                if (serialPortObject != null)
                {
                    if (serialPortObject.ComDriver == SerialPortObject.eComDriver.MODBUS_RTU)
                    {
                        
                            return new UploadDownloadInfo(eUploadDownload.Download, 
                                                          new List<Guid>() { SuperTDBConstants.GUID_Set },
                                                          5);
                    }
                }
            }
            else
            {
                // Any type other than Download ends up here, not only Upload.
                return new UploadDownloadInfo(eUploadDownload.Upload,
                                              new List<Guid>() { SuperTDBConstants.GUID_Get },
                                              7);
            }

            return null;
        }

        /// <summary>
        /// Parses device replies. A status reply fills the 103-byte block section by section with
        /// one shared offset, attribute 100 sets the address and role, and attribute 101 sets the
        /// hybrid timings. Other service codes and attributes are ignored without error.
        /// </summary>
        public override void FromPacket(ICIPServiceCommand cmd, Byte[] data)
        {
            if (cmd == null)
            {
                throw new ArgumentNullException();
            }
            // An empty buffer throws ArgumentNullException, the same as a null one.
            if (data == null || data.Count() <= 0)
            {
                throw new ArgumentNullException();
            }

            if (cmd.ServiceCode() == (byte)eGeneralServices.COMMUNICATIONSRV_GETSTATUS)
            {
                // Checks all 103 bytes up front, so no section is left half parsed for lack of
                // data.
                if (data.Count() < dataSize)
                {
                    throw new ArgumentException();
                }
                // A section that was set to null is recreated before data is parsed into it.
                if (LinkStatus == null)
                {
                    LinkStatus = new CLinkStatus();
                }
                // As each section reads and advances it, linkOffset runs 0 → 8 → 20 → 33 → 35 → 39
                // → 59 → 103.
                int linkOffset = 0;
                LinkStatus.SetData(data, ref linkOffset);
                if (Capabilities == null)
                {
                    Capabilities = new CCapabilities();
                }
                Capabilities.SetData(data, ref linkOffset);
                if (Characteristics == null)
                {
                    Characteristics = new CCharacteristics();
                }
                Characteristics.SetData(data, ref linkOffset);
                if (UnitIdRange == null)
                {
                    UnitIdRange = new CUnitIdRange();
                }
                UnitIdRange.SetData(data, ref linkOffset);
                // The response timer sits at bytes 35–38 and is read inline because it has no
                // wrapper class.
                ResponseTimer = BitConverter.ToUInt32(data, linkOffset);
                linkOffset += 4;
                if (Delay == null)
                {
                    Delay = new CDelay();
                }
                Delay.SetData(data, ref linkOffset);
                if (LinkCounters == null)
                {
                    LinkCounters = new CLinkCounters();
                }
                LinkCounters.SetData(data, ref linkOffset);

            }// eGeneralServices.COMMUNICATIONSRV_GETSTATUS
            else if (cmd.ServiceCode() == (byte)eGeneralServices.Get_Attribute_Single)
            {
                // For attribute 100, byte 0 is the unit address and byte 1 the role, the same two
                // bytes SetToServiceConversion sends.
                if (cmd.Attribute() == 100)
                {
                    if (data.Count() < 2)
                    {
                        throw new ArgumentException();
                    }
                    UnitAddress = data[0];
                    // Cast without a range check, so a byte of 5 gives an eModbusRole with no
                    // name.
                    ModbusRole = (eModbusRole)data[1];
                }
                else if (cmd.Attribute() == 101)
                {
                    // Only one byte is checked here, but HybridModeParams.SetData needs six and
                    // throws ArgumentException for fewer.
                    if (data.Count() < 1)
                    {
                        throw new ArgumentException();
                    }
                    if (HybridModeParameters == null)
                    {
                        HybridModeParameters = new HybridModeParams();
                    }
                    HybridModeParameters.SetData(data);
                }
            }       // eGeneralServices.Get_Attribute_Single
        }

        /// <summary>
        /// Returns null. Outgoing data is built by SetToServiceConversion instead.
        /// </summary>
        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            // No conversion available for ModbusSerialLinkObject
            return null;
        }

        /// <summary>
        /// Maps action GUIDs to command lists, and passes any other action to the base class.
        /// </summary>
        public override List<ICIPServiceCommand> ActionToServiceConversion(Guid action)
        {
            if (action == SuperTDBConstants.GUID_Set)
            {
                return SetToServiceConversion();
            }
            else if (action == SuperTDBConstants.GUID_Reset)
            {
                return ResetToServiceConversion();
            }
            else if (action == SuperTDBConstants.GUID_Get)
            {
                return GetToServiceConversion();
            }
            else if (action == SuperTDBConstants.GUID_GetAndClear)
            {
                return GetAndClearToServiceConversion();
            }
            return base.ActionToServiceConversion(action);
        }
        #endregion

        #region private methods

        /// <summary>
        /// Builds one no-reply Reset request whose only payload byte is ResetType. It uses the
        /// literal 70 passed to the base constructor instead of ClassCode.
        /// </summary>
        private List<ICIPServiceCommand> ResetToServiceConversion()
        {
            List<ICIPServiceCommand> retVal = new List<ICIPServiceCommand>();
            retVal.Add(new CIPServiceRequestNoReply("ModbusReset", (byte)eGeneralServices.Reset, 70, Instance, 0x00, new byte[1] { ResetType} ));
            return retVal;
        }

        /// <summary>
        /// Builds one no-reply request with the GETANDCLEAR link service, ClassCode, Instance, 7
        /// and no payload.
        /// </summary>
        private List<ICIPServiceCommand> GetAndClearToServiceConversion()
        {
            List<ICIPServiceCommand> retVal = new List<ICIPServiceCommand>();
            retVal.Add(new CIPServiceRequestNoReply("ModbusGetAndClear", (byte)eGeneralServices.LINK_SERVICE_GETANDCLEAR, ClassCode, Instance, 7, null));
            return retVal;
        }

        /// <summary>
        /// Reads everything in three requests: all attributes, then attribute 100, then 101. Each
        /// reply goes to FromPacket, which chooses its branch by service code and attribute.
        /// </summary>
        private List<ICIPServiceCommand> GetToServiceConversion()
        {
            List<ICIPServiceCommand> retVal = new List<ICIPServiceCommand>();
            retVal.Add(GetAttributesAll(Instance, FromPacket));
            retVal.Add(GetAttributeSingle(Instance, 100, FromPacket));
            retVal.Add(GetAttributeSingle(Instance, 101, FromPacket));
            return retVal;
        }

        /// <summary>
        /// Serializes the writable sections first, then adds one Set_Attribute_Single per attribute
        /// in the order 3, 4, 5, 6, 100, 101, carrying 13, 2, 4, 20, 2 and 6 bytes. Status,
        /// capabilities and counters are not written.
        /// </summary>
        private List<ICIPServiceCommand> SetToServiceConversion()
        {
            List<ICIPServiceCommand> retVal = new List<ICIPServiceCommand>();
            Byte[] characteristicsData = (Byte[])Characteristics;
            Byte[] unitidRangeData = (Byte[])UnitIdRange;
            Byte[] responseTimerData = BitConverter.GetBytes(ResponseTimer);
            Byte[] delayData = (Byte[])Delay;
            // Address first, role second, the order FromPacket reads attribute 100 in.
            Byte[] unitAddressData = new Byte[2] { UnitAddress, (Byte)ModbusRole };
            Byte[] hybridModeData = (Byte[])HybridModeParameters;

            retVal.Add(SetAttributeSingle(Instance, 3, characteristicsData));
            retVal.Add(SetAttributeSingle(Instance, 4, unitidRangeData));
            retVal.Add(SetAttributeSingle(Instance, 5, responseTimerData));
            retVal.Add(SetAttributeSingle(Instance, 6, delayData));
            retVal.Add(SetAttributeSingle(Instance, 100, unitAddressData));
            retVal.Add(SetAttributeSingle(Instance, 101, hybridModeData));
            return retVal;
        }
        #endregion

        #region Hashcode and Equals Implementation

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Requires base equality and then every section and scalar, including status, capabilities
        /// and counters, which CompareTo leaves out. This object's sections are dereferenced, so
        /// they must be non-null; a null section on the other object just gives false.
        /// </summary>
        public override bool Equals(Object obj)
        {
            // Returns early when == reports the two as the same object.
            if (this == obj)
            {
                return true;
            }
            bool retVal = false;
            if (base.Equals(obj))
            {
                ModbusSerialLinkObject tmp = obj as ModbusSerialLinkObject;
                if (tmp != null)
                {
                    retVal = (this.Capabilities.Equals(tmp.Capabilities) &&
                              this.Characteristics.Equals(tmp.Characteristics) &&
                              this.dataSize == tmp.dataSize &&
                              this.Delay.Equals(tmp.Delay) &&
                              this.HybridModeParameters.Equals(tmp.HybridModeParameters) &&
                              this.LinkCounters.Equals(tmp.LinkCounters) &&
                              this.LinkStatus.Equals(tmp.LinkStatus) &&
                              this.ModbusRole == tmp.ModbusRole &&
                              this.ResetType == tmp.ResetType &&
                              this.ResponseTimer == tmp.ResponseTimer &&
                              this.UnitAddress == tmp.UnitAddress &&
                              this.UnitIdRange.Equals(tmp.UnitIdRange));

                }
            }
            return retVal;
        }
        #endregion

        
        #region public methods
        /// <summary>
        /// Verifies if UnitAddress if it is within the min and max range of Unit Address.
        /// </summary>
        /// <returns></returns>
        public Boolean VerifyUnitAddress()
        {
           // A master is always accepted. Any other role needs UnitAddress within the
           // PPICDConstants minimum and maximum, both inclusive.
           return ((ModbusRole == eModbusRole.Modbus_Master) ||
                   (UnitAddress >= PPICDConstants.MBChanelConfigUnitAddressMin && UnitAddress <= PPICDConstants.MBChanelConfigUnitAddressMax));
        }

        #endregion

        #region IComparable
        /// <summary>
        /// The non-generic entry point. Anything that is not a ModbusSerialLinkObject, including
        /// null, throws ArgumentException; otherwise it calls the typed overload.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {            
            if (!(obj is ModbusSerialLinkObject))
            {                
                throw new ArgumentException("Argument not a ModbusSerialLinkObject");
            }
            ModbusSerialLinkObject onlineLinkObj = obj as ModbusSerialLinkObject;
            return CompareTo(onlineLinkObj);
        }

        /// <summary>
        /// Not an ordering: it returns 0 when the objects match on configuration fields and -1
        /// otherwise, never 1. Status, capabilities, counters and UnitAddress are ignored, and
        /// characteristics use the looser CompareDiagnoseCharacteristicsObj.
        /// </summary>
        public int CompareTo(ModbusSerialLinkObject onlineLinkObj)
        {
            if (this == onlineLinkObj)
            {
                return 0;
            }
            Boolean equalsCharacteristics = false;
            // A base mismatch returns -1 before any field is compared.
            if (!base.Equals(onlineLinkObj))
            {
                return -1;
            }
            // For a null argument, equalsCharacteristics stays false and the result is -1.
            if (onlineLinkObj != null)
            {
                equalsCharacteristics = (  this.Characteristics.CompareDiagnoseCharacteristicsObj(onlineLinkObj.Characteristics) &&
                                           this.dataSize == onlineLinkObj.dataSize &&
                                           this.Delay.Equals(onlineLinkObj.Delay) &&
                                           this.HybridModeParameters.Equals(onlineLinkObj.HybridModeParameters) &&
                                           this.ModbusRole == onlineLinkObj.ModbusRole &&
                                           this.ResetType == onlineLinkObj.ResetType &&
                                           this.ResponseTimer == onlineLinkObj.ResponseTimer &&
                                           this.UnitIdRange.Equals(onlineLinkObj.UnitIdRange));
            }
            if (equalsCharacteristics)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        #endregion
    }
}
