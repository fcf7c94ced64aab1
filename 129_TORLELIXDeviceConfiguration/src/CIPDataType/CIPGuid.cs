namespace TORLELIX.DeviceConfiguration.CIPDataType
{
    using System;
    using System.Reflection;
    using Logger = Logger.GSRLogger;

    using System.Diagnostics;
    using TORLELIX.Vsx.Globalization;

    [Serializable]
    /// <summary>
    /// encapsulation of CIP GUID class, GUID is define as 16bytes  
    /// </summary>
    public class CIPGuid : CIPDataType
    {
        /// <summary>
        /// The length of a Guild buffer, in bytes, according the CIP Specification.
        /// </summary>
        private const int GuidBufferLength = 16;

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
        /// Constructor function for CIPGUID
        /// </summary>
        public CIPGuid(object parent)
            : base(parent)
        {
            Guid guid = Guid.Empty;
            // The default is the all-zero GUID in its standard text form.
            DefaultValue = guid.ToString();
            Value = DefaultValue;
        }

        /// <summary>
        /// gets a real string value of this CIP Data type
        /// </summary>
        public override object RealValue
        {
            get
            {
                // if is default value
                if (string.IsNullOrWhiteSpace(Value))
                {
                    return Guid.Empty;
                }

                Guid guid;
                // Text that does not parse gives a null RealValue; GetBuffer throws on that null.
                bool res = Guid.TryParse(Value, out guid);

                if (res)
                {
                    return guid;
                }
                else
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// Convert the buf data into GUID value
        /// </summary>
        /// <param name="buf">byte array that will be converted as GUID</param>
        public override void SetBuffer(byte[] buf)
        {
            // Only the first 16 bytes are used; anything after them is ignored.
            if ((buf == null) || (buf.Length < GuidBufferLength))
            {
                Logger.Error("The buffer is less than 16 bytes.");
                throw new System.ArgumentOutOfRangeException("The buffer is less than 16 bytes.");
            }

            byte[] buffer = new byte[GuidBufferLength];
            Buffer.BlockCopy(buf, 0, buffer, 0, GuidBufferLength);

            // The Guid byte-array constructor and ToByteArray use the same byte order, so reading
            // a buffer and writing it back gives the same bytes.
            Guid guid = new Guid(buffer);
            Value = guid.ToString();
        }

        /// <summary>
        /// retreive CIPGUID value as a byte array
        /// </summary>
        /// <returns>bytearray</returns>
        public override byte[] GetBuffer()
        {
            object val = RealValue;
            if (val == null)
            {
                string str = string.Format("The RealValue is null. \"{0}\" is not a valid Guid.", Value);
                Logger.Debug(str);
                throw new Exception(str);
            }

            return ((Guid)val).ToByteArray();
        }
    }
}
