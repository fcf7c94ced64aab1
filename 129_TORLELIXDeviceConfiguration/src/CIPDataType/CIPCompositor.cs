namespace TORLELIX.DeviceConfiguration.CIPDataType
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Logger;
    using ModelInterface.Common;
    using Utility;

    /// <summary>
    /// This class implements an bitmapper defined in the CIP specification. 
    /// </summary>
    public class CIPCompositor : CIPComposeDataType 
    {
        /// <summary>
        /// The logger for this class.
        /// </summary>
        private static GSRLogger logger_;

        /// <summary>
        /// This backs DefaultValue. Setting it also redistributes the value across the sections.
        /// </summary>
        private string defaultValue_;
       
        /// <summary>
        /// Gets the logger.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        /// <summary>
        /// Initializes a new instance of the CIPCompositor class.
        /// </summary>
        /// <param name="parent">The parent of the attribute.</param>
        public CIPCompositor(object parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Sets value of the attribute containing.
        /// </summary>
        /// <param name="name">The name of the attribute containing.<param>
        /// <param name="value">The value to be set.<param>
        public override void SetValue(string name, string value)
        {
            // When no item has that name, nothing is set.
            if (!ItemsList.Any(d => d.Value.Name == name))
            {
                return;
            }

            var item = ItemsList.FirstOrDefault(d => d.Value.Name == name);
            SetValue(item.Key, value);
        }

        /// <summary>
        /// Sets value of the attribute containing.
        /// </summary>
        /// <param name="index">The index of the attribute containing, which is indicated by position.<param>
        /// <param name="value">The value to be set.<param>
        public override void SetValue(uint index, string value)
        {
            if (ItemsList.ContainsKey(index))
            {
                ItemsList[index].Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the default value for CIP compositor.
        /// </summary>
        public override string DefaultValue
        {
            get
            {
                return defaultValue_;
            }

            set
            {
                defaultValue_ = value;
                // SetDefaultBuffer splits the default into the sections first. Then each section's
                // split value becomes its own default.
                SetDefaultBuffer();
                if (ItemsList != null)
                {
                    foreach (var item in ItemsList.Values)
                    {
                        var subItem = item as Section;
                        if (subItem == null)
                        {
                            // Every item must be a Section. Any other item type aborts here, after
                            // the buffer has already been applied.
                            throw new NullReferenceException("The compositor items type must Compositor.Section.");
                        }

                        subItem.DefaultValue = subItem.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the specified bites of the source.
        /// </summary>
        /// <param name="source">The source need to fetch.</param>
        /// <param name="start">The start bit of the source.</param>
        /// <param name="end">The end bit of the source.</param>
        /// <returns>Returns the source bites form start bite to end.</returns>
        private string FetchBits(string source, uint start, uint end)
        {
            if (string.IsNullOrEmpty(source))
            {
                throw new ArgumentNullException("The source arg cannot be null or empty");
            }

            if (start > end)
            {
                throw new ArgumentException(string.Format("Invalid start({0}) and end({1}) for FetchBits.", start, end));
            }

            long value;
            ConvertUtil.StringToNumber(source, out value);

            // The value is turned into a binary string. Bit 0 is the last character.
            string binaryValue = Convert.ToString(value, 2);
            // The string is padded with zeros so that bit "end" exists. For example, "101" with
            // end 4 becomes "00101".
            if (binaryValue.Length <= end)
            {
                char[] charArry = new char[end - binaryValue.Length + 1];
                for (int i = 0; i < charArry.Length; i++)
                {
                    charArry[i] = '0';
                }

                binaryValue = new string(charArry) + binaryValue;
            }

            // This takes bits end down to start as a string, most significant bit first. For
            // example, 0b110100 with start 2 and end 4 gives "101".
            binaryValue = binaryValue.Substring(binaryValue.Length - (int)end - 1, (int)(end - start) + 1);

            return binaryValue;
        }

        /// <summary>
        /// Gets or sets the buffer size of the attribute.
        /// </summary>
        public override int BuffSize
        {
            get
            {
                // Without a set size, the size is the marshalled size of ValueType and is then
                // cached. For example, UInt16 gives 2.
                if (buffSize_ == InvalidBufferSize && ValueType != null)
                {
                    buffSize_ = Marshal.SizeOf(ValueType);
                }

                return buffSize_;
            }

            set
            {
                buffSize_ = value;
            }
        }

        /// <summary>
        /// Sets byte array to buffer for this CIP attribute.
        /// </summary>
        /// <param name="buf">The buffer of CIP attribute.</param>
        public override void SetBuffer(byte[] buf)
        {
            try
            {
                // The whole buffer is read as one integer of ValueType, and then each section
                // takes its bit range from that number.
                object realValue = ConvertUtil.ToType(buf, ValueType);
                string bufinValue = realValue.ToString();

                foreach (var item in ItemsList.Keys)
                {
                    var compose = ItemsList[item] as Section;
                    if (compose == null)
                    {
                        throw new NullReferenceException("The compositor items type must Compositor.Section.");
                    }

                    string binaryValue = FetchBits(bufinValue, compose.Start, compose.End);
                    compose.Value = Convert.ToInt64(binaryValue, 2).ToString();
                }
            }
            catch
            {
                Logger.DebugFormat("Convert bytes to {0} value failed.", ValueType.ToString());
                throw new Exception(string.Format("Convert bytes to {0} value failed.", ValueType.ToString()));
            }
        }

        private void SetDefaultBuffer()
        {
            object defaultValue = ConvertUtil.ToType(DefaultValue, ValueType);
            byte[] defaultBuff = ConvertUtil.ToBytes(defaultValue, BuffSize);
            SetBuffer(defaultBuff);
        }

        /// <summary>
        /// Gets bytes array from CIP attribute.
        /// </summary>
        /// <returns>Returns the bytes array.</returns>
        public override byte[] GetBuffer()
        {
            byte[] buf = null;
            try
            {
                long tmp = 0;
                foreach (var item in ItemsList.Keys)
                {
                    var compose = ItemsList[item] as Section;
                    if (compose != null)
                    {
                        long value;
                        ConvertUtil.StringToNumber(compose.Value, out value);
                        // Each section value is shifted to its Start bit and ORed in. Values are
                        // not masked to their width, so a value too wide spills into higher
                        // sections.
                        tmp = tmp | (value << (ushort)compose.Start);
                    }
                }

                // ChangeType throws OverflowException when the combined bits do not fit ValueType.
                // That is then reported as a conversion failure.
                object type = Convert.ChangeType(tmp, ValueType);
                buf = ConvertUtil.ToBytes(type, BuffSize);

                return buf;
            }
            catch
            {
                Logger.DebugFormat("Convert {0} value to bytes failed.", ValueType.ToString());
                throw new Exception(string.Format("Convert {0} value to bytes failed.", ValueType.ToString()));
            }
        }

        /// <summary>
        /// Gets the real value of this data type. 
        /// </summary>
        public override object RealValue
        {
            get 
            {
                object realValue = null;
                try
                {
                    // Conversion failures are swallowed, so an unparsable Value or a missing
                    // ValueType yields null.
                    realValue = ConvertUtil.ToType(Value, ValueType);
                }
                catch
                {
                }

                return realValue; 
            }
        }

        /// <summary>
        /// Sets the default value for CIP attribut.
        /// </summary>
        public override void SetDefaultValue()
        {
            // This resets the sections from DefaultValue but does not update each section's
            // DefaultValue.
            SetDefaultBuffer();
        }

        /// <summary>
        /// This class implements an item of the compositor type.
        /// </summary>
        public class Section : CIPDataType
        {
            /// <summary>
            /// Initializes a new instance of the CIPCompositor.Section class.
            /// </summary>
            /// <param name="parent">The parent of the attribute.</param>
            public Section(ICIPElement parent)
                : base(parent)
            {
            }

            /// <summary>
            /// Gets or sets the start bit of the attribute.
            /// </summary>
            public uint Start { get; set; }

            /// <summary>
            /// Gets or sets the end bit of the attribute.
            /// </summary>
            public uint End { get; set; }
        }
    }
}
