/*
 * Declares the shared value types used across the Device Logix editor COM calls: enums whose
 * numbers reach native methods such as download and compare, the CompareResult struct that compare
 * fills, and the HResultDlx result codes. Because IDlxPlugIn uses PreserveSig, callers compare
 * each returned HResult against these constants rather than catching exceptions.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using LORLEVEX.Utilities.ComMfc;

namespace LORLEVEX.Utilities.DeviceLogix
{
    /// <summary>
    /// Editor states
    /// </summary>
    public enum DeviceLogixEditorState
    {
        /// <summary>
        /// Internal Use Only
        /// </summary>
        Offline = 0,
        /// <summary>
        /// Online edit mode with Edit and Start Animation menu options
        /// </summary>
        OnlineEdit,
        /// <summary>
        /// Online read-only mode with only Stop Animation menu option
        /// </summary>
        OnlineAnimate,
    };

    ////EditorType
    public enum EditorType
    {
        /// <summary>
        /// FBEditor is 0 and LadderEditor 1 by position, so inserting a member ahead of them shifts
        /// the numbers any stored or exchanged value relies on.
        /// </summary>
        FBEditor,
        LadderEditor,
        UnspecifiedEditorType = 255,
    };

    ////CompareType
    public enum CompareType
    {
        /// <summary>
        /// Passed as the compareType argument of IDlxPlugIn.CompareMultipleDeviceStream, where only
        /// the underlying number (0 or 1) reaches the native side, so keep this order.
        /// </summary>
        CompareTwoStreams,
        CompareOnlineDeviceWithStream,
    };

    ////EditorOperation
    public enum EditorOperation
    {
        ExitAnimationMode,
        ContinueToStayinAnimationMode,
    };

    ////DownloadType
    public enum DownloadType
    {
        /// <summary>
        /// Passed to IDlxPlugIn.Download, where the native code sees only these numbers, 0 and 1.
        /// </summary>
        NetworkDownloadOutsideEditor,
        DeviceDownloadOutsideEditor,
    };

    /// <summary>
    /// Filled through the out parameter of CompareMultipleDeviceStream, so the layout must match
    /// the native struct: three consecutive 32-bit ints, 12 bytes with no padding under Pack = 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct CompareResult
    {
        public int isLogicSame;
        public int isValueSame;
        public int isScreenFormatSame;
    }

    /// <summary>
    /// Every member is const, so its value is copied into calling assemblies when they compile;
    /// changing a value here needs those callers rebuilt.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1050:DeclareTypesInNamespaces", Justification = "Need to match the client implementation")]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "All HRESULT are from a single cs file and hence SA1402 FileMayOnlyContainASingleClass is disabled at the top of the cs file.")]
    public static class HResultDlx
    {
        /// <summary>
        /// A hex literal above int.MaxValue is cast inside unchecked because a constant conversion
        /// of 0x80040003 to int would not compile otherwise; the result is negative, setting the
        /// HRESULT severity bit that marks failure.
        /// </summary>
        public const HResult E_NO_DLXCAPABILITIES = (HResult)unchecked((int)0x80040003);
        public const HResult S_DLXDATA_UNVERIFIED = (HResult)0x00040001;
        public const HResult S_ABORTDOWNLOAD_DUETODEVICESTATE = (HResult)0x00040002;
        /// <summary>
        /// Several names share a value (0x80040002 here and for E_DLXDATA_INVALID, 0x80040001,
        /// 0x80040003), so a returned code cannot tell them apart and they cannot be separate case
        /// labels in one switch.
        /// </summary>
        public const HResult E_DLXDATA_UNVERIFIED = (HResult)unchecked((int)0x80040002);
        public const HResult E_VERSION_MISMATCH = (HResult)unchecked((int)0x80040001);
        public const HResult E_DLXDATA_INVALID = (HResult)unchecked((int)0x80040002);
        public const HResult E_LOGIC_ENABLE = (HResult)unchecked((int)0x80040001);
        public const HResult E_LOGIC_ENABLE_FAIL = (HResult)unchecked((int)0x80040003);
        public const HResult E_CB_DRV_LOAD_ERR = (HResult)unchecked((int)0x8004000a);
        public const HResult E_CB_CANNOT_BUILD_PROD_ID = (HResult)unchecked((int)0x8004000b);
        public const HResult E_CB_CANNOT_BUILD_CONS_ID = (HResult)unchecked((int)0x8004000c);
        public const HResult E_CB_INVALID_INHIBIT_TIME = (HResult)unchecked((int)0x8004000d);
        public const HResult E_CB_TX_BUFF_ERR = (HResult)unchecked((int)0x8004000e);
        public const HResult E_CB_TX_MUTEX_ERR = (HResult)unchecked((int)0x8004000f);
        public const HResult E_CB_EXP_CONNECT_TIMEOUT = (HResult)unchecked((int)0x80040012);
        public const HResult E_E_CB_EXP_CONNECT_ERROR = (HResult)unchecked((int)0x80040013);
        public const HResult E_E_CB_EXP_REQ_TIMEOUT = (HResult)unchecked((int)0x80040014);
        public const HResult E_E_CB_EXP_REQ_ERROR = (HResult)unchecked((int)0x80040015);
        public const HResult E_CB_RSP_BUFF_OVFLO = (HResult)unchecked((int)0x80040016);
        public const HResult E_CB_OBJECT_INACESSIBLE = (HResult)unchecked((int)0x80040018);
        public const HResult E_CB_FRAG_ACK_TIMEOUT = (HResult)unchecked((int)0x80040019);
        public const HResult E_CB_NO_ACTIVE_MS_CNXN_WITH_SLAVE = (HResult)unchecked((int)0x8004001a);
        public const HResult E_CB_INVALID_APP_CLASS_ID = (HResult)unchecked((int)0x8004001c);
        public const HResult E_CB_IO_TX_NO_DATA_ERR = (HResult)unchecked((int)0x8004001e);
        public const HResult E_CB_NO_IO_RX_BUFF = (HResult)unchecked((int)0x80040020);
        public const HResult E_CB_IFACE_XACT_ERR = (HResult)unchecked((int)0x80040021);
        /// <summary>
        /// These and the DLX_ codes below are small positive numbers, so unlike the E_ codes their
        /// sign bit is clear.
        /// </summary>
        public const HResult HIDC_DLX_COMM_TIMEOUT = (HResult)61776;
        public const HResult HIDC_DLX_LOST_COMM = (HResult)61777;
        public const HResult HIDC_DLX_DOWNLOAD_ABORT = (HResult)61778;
        public const HResult HIDC_DLX_ENABLE_FAIL = (HResult)61779;
        public const HResult HIDC_DLX_RUN_DOWNLOAD_ABORT = (HResult)61780;
        public const HResult HIDC_DLX_UPLOAD_ABORT = (HResult)61781;
        public const HResult DLX_COMM_TIMEOUT = (HResult)1000;
        public const HResult DLX_LOST_COMM = (HResult)1001;
        public const HResult DLX_ENABLE_FAIL = (HResult)1002;
        public const HResult DLX_RUN_DOWNLOAD_ABORT = (HResult)1003;
        public const HResult DLX_DOWNLOAD_ABORT = (HResult)2000;
        public const HResult DLX_UPLOAD_ABORT = (HResult)2001;
        public const HResult E_GET_CAPABILITIES_ONLINE = (HResult)unchecked((int)0x80040004);
        public const HResult E_GET_CAPABILITIES_BLOB = (HResult)unchecked((int)0x80040005);
    }
}
