// Stand-in for the vendor OPC toolkit's .NET client (Softing OPC Toolbox): no package registry
// serves it. Values with quality and time stamp, result codes and the enums of the client API,
// as 068's online session code and the OPC DA server program call them. Quality values are the
// OPC DA quality bits.
using System;

namespace Softing.OPCToolbox
{
    /// <summary>Quality of an item value (OPC DA quality bits).</summary>
    public enum EnumQuality
    {
        BAD = 0x00,
        BAD_CONFIG_ERROR = 0x04,
        BAD_NOT_CONNECTED = 0x08,
        BAD_DEVICE_FAILURE = 0x0C,
        BAD_COMM_FAILURE = 0x18,
        UNCERTAIN = 0x40,
        UNCERTAIN_LAST_USABLE = 0x44,
        UNCERTAIN_SUB_NORMAL = 0x58,
        GOOD = 0xC0,
        NOT_SET = 0xFF,
        QUALITY_NOT_SET = 0xFF,
        // The other names under which the server program reads the same quality bits.
        BAD_OUT_OF_SERVICE = 0x1C,
        BAD_WAITING_FOR_INITIAL_DATA = 0x20,
        BAD_CONFIGURATION_ERROR = BAD_CONFIG_ERROR,
        BAD_DATA_TYPE = BAD_CONFIG_ERROR,
        QUALITY_GOOD = GOOD,
        QUALITY_BAD = BAD,
        QUALITY_CONFIG_ERROR = BAD_CONFIG_ERROR,
        QUALITY_COMM_FAILURE = BAD_COMM_FAILURE,
        QUALITY_OUT_OF_SERVICE = BAD_OUT_OF_SERVICE,
        QUALITY_LAST_USABLE = UNCERTAIN_LAST_USABLE,
        UNCERTAIN_LAST_USABLE_VALUE = UNCERTAIN_LAST_USABLE,
        COMM_FAILURE = BAD_COMM_FAILURE,
        DEVICE_FAILURE = BAD_DEVICE_FAILURE,
        OUT_OF_SERVICE = BAD_OUT_OF_SERVICE,
        EnumQuality_COMM_FAILURE = BAD_COMM_FAILURE,
        EnumQuality_OUT_OF_SERVICE = BAD_OUT_OF_SERVICE,
        OPC_QUALITY_GOOD = GOOD,
        OPC_QUALITY_BAD = BAD,
        OPC_QUALITY_NON_SPECIFIC = BAD,
        OPC_QUALITY_COMM_FAILURE = BAD_COMM_FAILURE,
        OPC_QUALITY_DEVICE_FAILURE = BAD_DEVICE_FAILURE
    }

    /// <summary>Result codes (HRESULT values) of the server calls, as the server program names them.</summary>
    public enum EnumResultCode
    {
        S_OK = 0,
        S_FALSE = 1,
        E_FAIL = unchecked((int)0x80004005),
        E_NOTIMPL = unchecked((int)0x80004001),
        E_NOTIMPLEMENTED = E_NOTIMPL,
        E_NOT_SUPPORTED = unchecked((int)0x80070032),
        E_INVALIDARG = unchecked((int)0x80070057),
        E_ACCESSDENIED = unchecked((int)0x80070005),
        E_OPC_BADTYPE = unchecked((int)0xC0040004),
        E_BADDATA = unchecked((int)0x8007000D),
        E_NOTFOUND = unchecked((int)0x80070490),
        E_BADCONFIGURATION = unchecked((int)0x8007064A),
        E_BADCONFIG = E_BADCONFIGURATION,
        E_NOCOMM = unchecked((int)0x800704CF),
        BAD_OUT_OF_SERVICE = unchecked((int)0x80070426),
        /// <summary>The server holds no item of that id.</summary>
        E_UNKNOWNITEMID = unchecked((int)0xC0040007),
        /// <summary>The item id is not one the server can make.</summary>
        E_INVALIDITEMID = unchecked((int)0xC0040008)
    }

    /// <summary>State of a session, subscription or item.</summary>
    public enum EnumObjectState
    {
        DISCONNECTED = 0,
        CONNECTED = 1,
        ACTIVATED = 2
    }

    /// <summary>A value.</summary>
    public class ValueData
    {
        public object Data { get; set; }
    }

    /// <summary>A value with its quality and time stamp.</summary>
    public class ValueQT : ValueData
    {
        public ValueQT()
            : this(null, EnumQuality.QUALITY_NOT_SET, default(DateTime))
        {
        }

        public ValueQT(object data, EnumQuality quality)
            : this(data, quality, default(DateTime))
        {
        }

        public ValueQT(object data, EnumQuality quality, DateTime timeStamp)
        {
            Data = data;
            Quality = quality;
            TimeStamp = timeStamp;
        }

        public EnumQuality Quality { get; set; }

        public DateTime TimeStamp { get; set; }

        public override string ToString()
        {
            return Data == null ? string.Empty : Data.ToString();
        }
    }

    /// <summary>Result codes (HRESULT values) of the client calls.</summary>
    public static class ResultCode
    {
        public const int S_OK = 0;
        public const int S_FALSE = 1;
        public const int E_FAIL = unchecked((int)0x80004005);
        public const int E_INVALIDARG = unchecked((int)0x80070057);
        /// <summary>The server holds no item of that id.</summary>
        public const int OPC_E_UNKNOWNITEMID = unchecked((int)0xC0040007);

        public static bool SUCCEEDED(int result)
        {
            return result >= 0;
        }

        public static bool FAILED(int result)
        {
            return result < 0;
        }
    }
}
