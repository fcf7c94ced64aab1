using System;
using System.Reflection;
using System.Collections.Generic;

namespace TORLELIX.DeviceConfiguration.CIPDataType
{
    using TORLELIX.Utility;
    using Logger = TORLELIX.Logger.GSRLogger;
    using System.Diagnostics;
    using TORLELIX.Vsx.Globalization;

    /// <summary>
    /// class of CIP STRINGI data type
    /// <remarks>International: This CIP Data Type is an array of Short_string with the first
    /// 		entry being the "Default" message, and subsequent entries being
    /// 		sorted alphabetically by the two-letter abbreviated ISO 639 language name.</remarks>
    /// </summary>
    public class CIPStringI : CIPDataType
    {
        private static Logger logger_;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static Logger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        /// <summary>
        /// Constructor function for STRING
        /// </summary>
        public CIPStringI(object parent)
            : base(parent)
        {
            // Entry 0 always exists; GetValue, SetValue and Validate all read and write it.
            InternationalStrings.Add(new InternationalString(String.Empty, 0, 0));
        }

        public CIPStringI(object parent, string value) : base(parent)
        {
            InternationalStrings.Add(new InternationalString(value, 0, 0));
        }

        /// <summary>
        /// Gets the number of Short_Strings in this CIP Data type
        /// </summary>
        private int Number
        {
            get
            {
                return InternationalStrings.Count;
            }
        }

        private List<InternationalString> internationalStrings_;

        /// <summary>
        /// Gets the groups of strings in internaltional language
        /// well accepted CIP class.
        /// </summary>
        private List<InternationalString> InternationalStrings
        {
            get
            {
                if (internationalStrings_ == null)
                {
                    internationalStrings_ = new List<InternationalString>();
                }

                return internationalStrings_;
            }
        }

        private uint minLength_;

        /// <summary>
        /// get or set the minimize length defintion of this CIP Data Type
        /// </summary>
        public uint MinLength
        {
            get
            {
                return minLength_;
            }

            set
            {
                // A new limit is pushed down to every contained string so they all stay
                // consistent.
                if (minLength_ != value)
                {
                    minLength_ = value;
                    foreach (InternationalString iStr in InternationalStrings)
                    {
                        iStr.Min = value;
                    }
                }
            }
        }

        private uint maxLength_;

        /// <summary>
        /// get or set the maximium length defintion of this CIP Data Type
        /// </summary>
        public uint MaxLength
        {
            get
            {
                return maxLength_;
            }

            set
            {
                if (maxLength_ != value)
                {
                    maxLength_ = value;
                    foreach (InternationalString iStr in InternationalStrings)
                    {
                        iStr.Max = value;
                    }
                }
            }
        }

        /// <summary>
        /// gets the real value of this CIP Data type
        /// </summary>
        public override object RealValue
        {
            get
            {
                return Value;
            }
        }

        /// <summary>
        /// get the CIP serialization buffer
        /// </summary>
        public override byte[] GetBuffer()
        {
            try
            {
                List<byte> streamBytes = new List<byte>();
                // The count is written as a single byte, so more than 255 entries would wrap
                // around.
                streamBytes.Add((byte)this.Number);

                foreach (InternationalString s in InternationalStrings)
                {
                    streamBytes.AddRange(s.GetBuffer());
                }

                return streamBytes.ToArray();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Set buffer value, this function is used when communication
        /// </summary>
        /// <param name="buf">the bytes buffer</param>
        public override void SetBuffer(byte[] buf)
        {
            try
            {
                // InternationalString is ShortString
                // Remove all elements first.
                InternationalStrings.Clear();
                // The first byte of this buf is the number of Simple_INternationalString encoding this Value
                int stringCount = buf[0];
                int indexStart = 1;
                for (int i = 0; i < stringCount; ++i)
                {
                    // Each entry gets a copy of everything left in the buffer; it reads only its
                    // own part, and BufferSize then moves the offset forward.
                    byte[] buffer = new byte[buf.Length - indexStart];
                    Buffer.BlockCopy(buf, indexStart, buffer, 0, buf.Length - indexStart);
                    InternationalString s = new InternationalString(
                      String.Empty,
                      MinLength,
                      MaxLength);

                    s.SetBuffer(buffer);

                    indexStart += s.BufferSize;

                    s.Max = MaxLength;
                    s.Min = MinLength;
                    InternationalStrings.Add(s);
                }

                // Each pass adds exactly one entry, so this only detects a mismatch if an entry
                // was not added.
                if (stringCount != InternationalStrings.Count)
                {
                    string str = string.Format(
                        "Invalid buffer, number mismatch (expect {0}, actual {1}).",
                        stringCount,
                        InternationalStrings.Count);

                    Logger.Debug(str);
                    throw new Exception(str);
                }
            }
            catch(Exception ex)
            {
                Logger.DebugFormat("Data type({0}): convert buffer to string exception:{1}.", FullName, ex.Message);
                // The original error is only logged; the new exception carries no message.
                throw new System.Exception();
            }
            finally
            {
                // Entry 0 always exists; GetValue, SetValue and Validate all read and write it.
                if (InternationalStrings.Count == 0)
                {
                    InternationalStrings.Add(new InternationalString(String.Empty, MinLength, MaxLength));
                }
            }
        }

        /// <summary>
        /// Get or set the buffer size of this data type
        /// </summary>
        public override int BuffSize
        {
            get
            {
                // The 1 is the leading count byte; each contained string then adds its own encoded
                // size.
                int result = 1;
                foreach (InternationalString s in InternationalStrings)
                {
                    result += s.BufferSize;
                }

                buffSize_ = result;

                return buffSize_;
            }
            set
            {
                throw new NotImplementedException("Setter of CIPStringI is not implemented!.");
            }
        }

        System.Type valueType_;

        /// <summary>
        /// Get or set the value type of this data type
        /// </summary>
        public override Type ValueType
        {
            get
            {
                if (valueType_ == null)
                {
                    valueType_ = typeof(string);
                }

                return valueType_;
            }
            set
            {
                valueType_ = value;
            }
        }

        /// <summary>
        /// Gets a string value of this CIP Data Type
        /// </summary>
        public override string GetValue()
        {
            return this.InternationalStrings[0].Value;
        }

        /// <summary>
        /// Sets a string value for this CIP Data Type
        /// </summary>
        /// <param name="value">the string value of the CIP Data Type</param>
        public override bool SetValue(string value)
        {
            if (InternationalStrings[0].Value.EqualsOrdinal(value) == false)
            {
                InternationalStrings[0].Value = value;
                OnValueChanged(this, new EventArgs());
            }
            return true;
        }

        /// <summary>
        /// Validate the value of this data type.
        /// </summary>
        /// <returns>If value is validated successfully, return null, otherwise return error message.</returns>
        public override string Validate()
        {
            string strErr = base.Validate();
            string strName = GetDisplayName(this);

            if (!string.IsNullOrEmpty(strErr))
            {
                return strErr;
            }

            // Only the default entry, index 0, is validated; the other language entries are not
            // checked.
            return InternationalStrings[0].Validate();
        }
    }
}
