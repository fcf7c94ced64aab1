/*
 * Describes one variable request: its VA, size, simple type, memory kind, resource number, OPC
 * quality, timestamp, current value and several flags. Each constructor seeds Value with a zero of
 * the CLR type that matches the simple type. That matters because the typed Value getters unbox
 * directly and throw on any other type. The constructor that takes a resource number marks the
 * request dual-key. Equals and GetHashCode then decide which queued requests ReadRequestList
 * treats as duplicates, and the key style decides whether ReadRequestCache expects InsertVA or
 * InsertRVA.
 */
namespace ZalveLia.OPC.DA
{
    using System;
    using System.Globalization;
    using Softing.OPCToolbox;

    /// <summary>
    /// Description résumée de ReadWriteRequest.
    /// </summary>
    internal class ReadWriteRequest
    {
        #region Private Fields

            /// <summary>
            /// The VA takes part in both key styles and is the whole hash code.
            /// </summary>
            private uint varVA;
            private uint varSize;
            private Object varValue;
            private IsaVariableIXLSimpleType varType;
            private EnumIsaVarMemory varMemType;
            private ushort resourceNumber;
            private EnumQuality OpcQuality;
            private DateTime timestamp;
            /// <summary>
            /// New requests start with the cache entry enabled.
            /// </summary>
            private bool isCacheEntryEnable = true;
            private bool isLocked;
            /// <summary>
            /// Set only by the constructors and exposed read-only, so a request's key style is
            /// fixed for its lifetime.
            /// </summary>
            private bool dualKey;
            private bool lockManuallyUpdated;
            private bool valueManuallyUpdated;

        #endregion

        #region Public Properties

            public uint VA
            {
                get
                {
                    return varVA;
                }
                set
                {
                    varVA = value;
                }
            }

            public uint Size
            {
                get
                {
                    return varSize;
                }
                set
                {
                    varSize = value;
                }
            }

            public IsaVariableIXLSimpleType Type
            {
                get
                {
                    return varType;
                }
                set
                {
                    varType = value;
                }
            }

            public EnumIsaVarMemory MemType
            {
                get
                {
                    return varMemType;
                }
                set
                {
                    varMemType = value;
                }
            }

            public ushort ResourceNumber
            {
                get
                {
                    return resourceNumber;
                }
                set
                {
                    resourceNumber = value;
                }
            }

            public EnumQuality Quality
            {
                get
                {
                    return OpcQuality;
                }
                set
                {
                    OpcQuality = value;
                }
            }

            public DateTime Timestamp
            {
                get
                {
                    return timestamp;
                }
                set
                {
                    timestamp = value;
                }
            }

            public bool IsCacheEntryEnable
            {
                get
                {
                    return isCacheEntryEnable;
                }
                set
                {
                    isCacheEntryEnable = value;
                }
            }

            public bool IsLocked
            {
                get
                {
                    return isLocked;
                }
                set
                {
                    isLocked = value;
                }
            }

            /// <summary>
            /// True only for requests built with a resource number.
            /// </summary>
            public bool IsDualKeyStyle
            {
                get
                {
                    return dualKey;
                }
            }

            public bool LockManuallyUpdated
            {
                get
                {
                    return lockManuallyUpdated;
                }
                set
                {
                    lockManuallyUpdated = value;
                }
            }

            public bool ValueManuallyUpdated
            {
                get
                {
                    return valueManuallyUpdated;
                }
                set
                {
                    valueManuallyUpdated = value;
                }
            }

            /// <summary>
            /// Accepts any object. The typed getters below assume it still holds the CLR type the
            /// constructor chose for Type.
            /// </summary>
            public Object Value
            {
                get
                {
                    return varValue;
                }
                set
                {
                    varValue = value;
                }
            }

            /// <summary>
            /// Unboxing cast: throws InvalidCastException unless Value holds a bool. A boxed int 1
            /// does not convert.
            /// </summary>
            public bool ValueBool
            {
                get
                {
                    return (bool)varValue;
                }
                set
                {
                    varValue = value;
                }
            }

            /// <summary>
            /// The box must hold exactly a byte. A boxed int 5 throws instead of converting.
            /// </summary>
            public byte ValueByte
            {
                get
                {
                    return (byte)varValue;
                }
                set
                {
                    varValue = value;
                }
            }

            public sbyte ValueSbyte
            {
                get
                {
                    return (sbyte)varValue;
                }
                set
                {
                    varValue = value;
                }
            }

            /// <summary>
            /// Matches the zero the constructors store for IsaInt.
            /// </summary>
            public short ValueInt16
            {
                get
                {
                    return (short)varValue;
                }
                set
                {
                    varValue = value;
                }
            }

            public ushort ValueUInt16
            {
                get
                {
                    return (ushort)varValue;
                }
                set
                {
                    varValue = value;
                }
            }

            /// <summary>
            /// Matches the zero the constructors store for IsaDint.
            /// </summary>
            public Int32 ValueInt32
            {
                get
                {
                    return (Int32)varValue;
                }
                set
                {
                    varValue = value;
                }
            }

            /// <summary>
            /// IsaUdint, IsaTime and IsaDate are all seeded with a UInt32 zero, so this is the
            /// getter that fits them.
            /// </summary>
            public UInt32 ValueUInt32
            {
                get
                {
                    return (UInt32)varValue;
                }
                set
                {
                    varValue = value;
                }
            }

            public Int64 ValueInt64
            {
                get
                {
                    return (Int64)varValue;
                }
                set
                {
                    varValue = value;
                }
            }

            public UInt64 ValueUInt64
            {
                get
                {
                    return (UInt64)varValue;
                }
                set
                {
                    varValue = value;
                }
            }

            /// <summary>
            /// Reference cast: a null Value returns null, and any non-string Value throws.
            /// </summary>
            public string ValueString
            {
                get
                {
                    return (string)varValue;
                }
                set
                {
                    varValue = value;
                }
            }

            /// <summary>
            /// A double in Value throws here even when the number would fit in a float.
            /// </summary>
            public float ValueFloat
            {
                get
                {
                    return (float)varValue;
                }
                set
                {
                    varValue = value;
                }
            }

            public double ValueDouble
            {
                get
                {
                    return (double)varValue;
                }
                set
                {
                    varValue = value;
                }
            }

        #endregion

        #region Constructors

            /// <summary>
            /// Single-key request; resourceNumber stays 0 and Equals compares the VA only.
            /// </summary>
            public ReadWriteRequest(IsaVariableIXLSimpleType theType)
            {
                varVA = 0;
                varType = theType;
                varMemType = EnumIsaVarMemory.UNKNOWN;
                OpcQuality = EnumQuality.BAD_WAITING_FOR_INITIAL_DATA;
                dualKey = false;

                // The zero's CLR type follows the simple type, e.g. IsaUint gives a ushort 0, read
                // through ValueUInt16.
                switch (varType)
                {
                    case IsaVariableIXLSimpleType.IsaBool:
                        varValue = false;
                        break;
                    case IsaVariableIXLSimpleType.IsaDint:
                        varValue = (Int32)0;
                        break;
                    case IsaVariableIXLSimpleType.IsaInt:
                        varValue = (short)0;
                        break;
                    case IsaVariableIXLSimpleType.IsaLint:
                        varValue = (Int64)0;
                        break;
                    case IsaVariableIXLSimpleType.IsaLreal:
                        varValue = (double)0;
                        break;
                    case IsaVariableIXLSimpleType.IsaReal:
                        varValue = (float)0;
                        break;
                    case IsaVariableIXLSimpleType.IsaSint:
                        varValue = (sbyte)0;
                        break;
                    case IsaVariableIXLSimpleType.IsaString:
                        varValue = "";
                        break;
                    case IsaVariableIXLSimpleType.IsaUint:
                        varValue = (ushort)0;
                        break;
                    case IsaVariableIXLSimpleType.IsaUlint:
                        varValue = (UInt64)0;
                        break;
                    case IsaVariableIXLSimpleType.IsaUsint:
                        varValue = (byte)0;
                        break;
                    case IsaVariableIXLSimpleType.IsaUdint:
                    // These three types share a UInt32 representation.
                    case IsaVariableIXLSimpleType.IsaTime:
                    case IsaVariableIXLSimpleType.IsaDate:
                        varValue = (UInt32)0;
                        break;
                    // Any type not listed gets a byte 0, which only ValueByte can read.
                    default:
                        varValue = (byte)0;
                        break;
                }
            }

            /// <summary>
            /// Dual-key request; the resource number becomes part of its identity for Equals and
            /// for InsertRVA.
            /// </summary>
            public ReadWriteRequest(IsaVariableIXLSimpleType theType, ushort theResourceNumber)
            {
                varVA = 0;
                varType = theType;
                varMemType = EnumIsaVarMemory.UNKNOWN;
                OpcQuality = EnumQuality.BAD_WAITING_FOR_INITIAL_DATA;
                resourceNumber = theResourceNumber;
                // Marks the request dual-key; the switch below seeds Value exactly as the
                // single-key constructor does.
                dualKey = true;

                switch (varType)
                {
                    case IsaVariableIXLSimpleType.IsaBool:
                        varValue = false;
                        break;
                    case IsaVariableIXLSimpleType.IsaDint:
                        varValue = (int)0;
                        break;
                    case IsaVariableIXLSimpleType.IsaInt:
                        varValue = (short)0;
                        break;
                    case IsaVariableIXLSimpleType.IsaLint:
                        varValue = (Int64)0;
                        break;
                    case IsaVariableIXLSimpleType.IsaLreal:
                        varValue = (double)0;
                        break;
                    case IsaVariableIXLSimpleType.IsaReal:
                        varValue = (float)0;
                        break;
                    case IsaVariableIXLSimpleType.IsaSint:
                        varValue = (sbyte)0;
                        break;
                    case IsaVariableIXLSimpleType.IsaString:
                        varValue = "";
                        break;
                    case IsaVariableIXLSimpleType.IsaUint:
                        varValue = (ushort)0;
                        break;
                    case IsaVariableIXLSimpleType.IsaUlint:
                        varValue = (UInt64)0;
                        break;
                    case IsaVariableIXLSimpleType.IsaUsint:
                        varValue = (byte)0;
                        break;
                    case IsaVariableIXLSimpleType.IsaDate:
                    case IsaVariableIXLSimpleType.IsaTime:
                    case IsaVariableIXLSimpleType.IsaUdint:
                        varValue = (uint)0;
                        break;
                    default:
                        varValue = (byte)0;
                        break;
                }
            }

        #endregion

        #region Public Methods

            /// <summary>
            /// Checks from cheap to costly: null, type, hash, key style, reference identity, then
            /// the key fields.
            /// </summary>
            public override bool Equals(Object o)
            {
                if(o == null)
                   return false;

                if(!(o is ReadWriteRequest))
                  return false;

                // The hash is the VA, so requests with different VAs stop here.
                if (GetHashCode() != ((ReadWriteRequest)o).GetHashCode())
                   return false;
                                                                          
                // A single-key and a dual-key request are never equal, even for the same VA.
                if (this.dualKey != ((ReadWriteRequest)o).IsDualKeyStyle)
                   return false;

                if (o == this)
                   return true;

                ReadWriteRequest resObj = (ReadWriteRequest)o;

                // Single-key requests compare only the VA; their resource numbers are ignored.
                if (!this.dualKey)
                   return (this.varVA == resObj.VA);
                                                          
                // Dual-key requests compare "resource,VA" strings, e.g. "3,4096" against "5,4096"
                // gives false. This amounts to comparing both numbers.
                string  objKey = resObj.ResourceNumber.ToString(CultureInfo.InvariantCulture) + "," +
                                 resObj.VA.ToString(CultureInfo.InvariantCulture); ;

                string thisKey = this.resourceNumber.ToString(CultureInfo.InvariantCulture) + "," +
                                 this.varVA.ToString(CultureInfo.InvariantCulture); ;
 
                return (thisKey == objKey);              
            }

            /// <summary>
            /// In the default unchecked context a VA above Int32.MaxValue wraps to a negative hash,
            /// e.g. 0x80000000 becomes Int32.MinValue. Equal requests always share a VA, so they
            /// share a hash.
            /// </summary>
            public override Int32 GetHashCode()
            {
                return (Int32)this.varVA;
            }

        #endregion
    }
}
