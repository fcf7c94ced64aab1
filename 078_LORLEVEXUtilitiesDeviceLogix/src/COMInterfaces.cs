/*
 * Declares the COM contracts shared by managed code and a native host: common enums, a versioned
 * chain of host-site interfaces, a progress dialog, standard site and persistence interfaces, and
 * a pair of CIP messaging interfaces. Each site version inherits the previous one and redeclares
 * every inherited method with new, in the same order, before adding its own. COM interop builds an
 * interface's vtable only from its own declarations, so the order of declarations is binding. Most
 * methods use PreserveSig, so the host's HRESULT comes back as an HResult value for the caller to
 * check rather than as an exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LORLEVEX.Utilities.ComMfc;

namespace LORLEVEX.Utilities.DeviceLogix
{
    #region Enums
    /// <summary>
    /// Values run 0, 1, 2. READWRITE and READ_ONLY are aliases equal to 0 and 1, so they compare
    /// equal to POLICY_READWRITE and POLICY_READONLY, while POLICY_ONLINEEDIT (2) has no alias.
    /// </summary>
    public enum READWRITE_POLICY
    {
        POLICY_READWRITE,
        POLICY_READONLY,
        POLICY_ONLINEEDIT,
        READWRITE = POLICY_READWRITE,
        READ_ONLY = POLICY_READONLY,
    };

    /// <summary>
    /// Values are fixed explicitly because LogicEnabledChanged passes this enum across the COM
    /// boundary as a raw integer. Each member's display text is looked up in the resources under
    /// the key given in its attribute.
    /// </summary>
    public enum LogicEnabledStatus
    {
        [LocalizedDisplayName(typeof(Properties.Resources), "LogicStatus_Unknown")]
        Unknown_Status = 0,

        [LocalizedDisplayName(typeof(Properties.Resources), "LogicStatus_Enabled")]
        LogicEnabled_Status = 1,

        [LocalizedDisplayName(typeof(Properties.Resources), "LogicStatus_Disabled")]
        LogicDisabled_Status = 2,
    }

    public enum ReasonForExitingAnimationMode
    {
        /// <summary>
        /// Passed to EditorExitAnimationMode; CannotReadFromDevice takes the implicit value 1.
        /// </summary>
        CCVChanged = 0,
        CannotReadFromDevice,
    }

    /// <summary>
    /// Explicit values 0 to 2 keep the numbers stable wherever the values are stored or exchanged
    /// as integers.
    /// </summary>
    public enum UnverifiedDataHandling
    {
        UNVERIFIED_DATA_SAVE = 0,
        UNVERIFIED_DATA_NO_SAVE = 1,
        UNVERIFIED_DATA_NO_UNLOAD = 2
    }
    #endregion

    #region Structures
    /// <summary>
    /// Sequential layout keeps the fields in declared order when marshaled: a uint, two ushorts,
    /// then the byte array. The fields are private and no constructor is declared, so managed code
    /// can only obtain a default instance or one filled by marshaling.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct IID
    {
        uint x;
        ushort s1;
        ushort s2;
        byte []c;
    }

    #endregion
    
    #region COM Interfaces

    /// <summary>
    /// Every IDlxPlugInSite member is redeclared with new in the same order. Reordering, inserting
    /// or removing a declaration shifts the vtable slots the host calls through.
    /// </summary>
    [Guid("52333DB6-FE55-4444-A076-74F290D5BE8C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDlxPlugInSite2 : IDlxPlugInSite
    {
        [PreserveSig]
        new HResult GetProgressDlg(out IDlxProgressDlg progressDlg);

        [PreserveSig]
        new HResult GetLocale(out int lcid);

        [PreserveSig]
        new HResult UploadDevice();

        [PreserveSig]
        new HResult DownloadDevice();

        [PreserveSig]
        new HResult ApplyPropPageChanges();

        /// <summary>
        /// configParamData is a raw pointer, so the marshaler neither allocates nor frees the
        /// buffer behind it; only the byte count comes back in length.
        /// </summary>
        [PreserveSig]
        new HResult GetConfigParamData(out UInt32 length, IntPtr configParamData);

        [PreserveSig]
        new HResult EditorLaunched(int status);


        [PreserveSig]
        new HResult DownloadChanges();

        [PreserveSig]
        new HResult ReadIOAssemblyInfo(out Int16 cnbSize, out Int16 pnbSize);

        [PreserveSig]
        new HResult ApplyOnlineEdit();

        [PreserveSig]
        new HResult UpdateData(int validate);

        
        /// <summary>
        /// The host returns a BSTR, which the marshaler converts to a managed string and frees.
        /// </summary>
        [PreserveSig]
        new HResult GetDeviceContext( [MarshalAs(UnmanagedType.BStr)] out string name);

        [PreserveSig]
        new HResult PromptForReadOnly(IntPtr parentHandle);
        
        
        [PreserveSig]
        new HResult GetDeviceKey(out LORLEVEX.Utilities.CIP.AsaKey deviceKey);
        
        
        [PreserveSig]
        new HResult LogicEnabledChanged(LogicEnabledStatus enableStatus);
    }

    /// <summary>
    /// The host supplies this dialog through GetProgressDlg. Range and position values are
    /// unsigned, so none of them can be negative.
    /// </summary>
    [Guid("BA7C042D-DA1B-4046-9100-F95A2E63685A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDlxProgressDlg
    {
        [PreserveSig]
        HResult SetRange(System.UInt32 min, System.UInt32 max);

        [PreserveSig]
        HResult Show(IntPtr hwndParent);

        [PreserveSig]
        HResult Hide();

        [PreserveSig]
        HResult Step();


        /// <summary>
        /// Strings are passed as null-terminated UTF-16 pointers that are valid only for the
        /// duration of the call.
        /// </summary>
        [PreserveSig]
        HResult SetMessage([MarshalAs(UnmanagedType.LPWStr)] string message);

        [PreserveSig]
        HResult SetCaption([MarshalAs(UnmanagedType.LPWStr)] string title);

        [PreserveSig]
        HResult SetPosition(uint position);

        [PreserveSig]
        HResult GetRange(out uint min, out uint max);

        [PreserveSig]
        HResult GetPosition(out uint position);
    }

    /// <summary>
    /// Without PreserveSig, a failing HRESULT from either method is thrown as an exception instead
    /// of being returned. GetSite returns a raw interface pointer for the requested riid; under COM
    /// rules that pointer carries a reference the caller must Release.
    /// </summary>
    [Guid("FC4801A3-2BA9-11CF-A229-00AA003D7352")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComConversionLoss]
    public interface IObjectWithSite
    {
        void SetSite([MarshalAs(UnmanagedType.IUnknown)]Object pUnkSite);
        void GetSite(ref Guid riid, out IntPtr ppvSite);  
    }

    [Guid("0000010C-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IPersist
    {
        [PreserveSig]
        int GetClassID(out Guid pClassID);
    }

    [Guid("00000109-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IPersistStream : IPersist
    {
        [PreserveSig]
        new int GetClassID(out Guid pClassID);

        /// <summary>
        /// By the COM contract, 0 (S_OK) means there are unsaved changes and 1 (S_FALSE) means
        /// there are none, so callers must test for the value rather than treat it as a boolean.
        /// </summary>
        [PreserveSig]
        int IsDirty();

        /// <summary>
        /// Load and Save lack PreserveSig, so any failure surfaces as an exception. A nonzero
        /// fClearDirty asks Save to clear the dirty state once it has written.
        /// </summary>
        void Load(LORLEVEX.Utilities.ComMfc.IMfcStream pstm);

        void Save(LORLEVEX.Utilities.ComMfc.IMfcStream pstm, int fClearDirty);

        void GetSizeMax(UInt64[] pcbSize);
    }

    [Guid("3226839B-6256-4037-A32F-484BA7A849F1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IExmCipComms
    {
        /// <summary>
        /// reqData points to reqDataLen bytes of request payload, and maxNumRespDataBytes bounds
        /// the response size. attributeIndluded is an int flag passed alongside uAttribute.
        /// TransmitMessageNoAbort takes the same parameter list.
        /// </summary>
        [PreserveSig]
        HResult TransmitMessage(IntPtr msgId, byte svcCode, uint uClass, uint uInstance, int attributeIndluded, uint uAttribute, ushort reqDataLen, IntPtr reqData, ushort maxNumRespDataBytes);

        [PreserveSig]
        HResult TransmitMessageNoAbort(IntPtr msgId, byte svcCode, uint uClass, uint uInstance, int attributeIndluded, uint uAttribute, ushort reqDataLen, IntPtr reqData, ushort maxNumRespDataBytes);

        [PreserveSig]
        HResult ReportError([MarshalAs(UnmanagedType.BStr)] string message, [MarshalAs(UnmanagedType.BStr)] string errorCode, uint severity, [MarshalAs(UnmanagedType.BStr)] string helpFile, [MarshalAs(UnmanagedType.BStr)] string topic, [MarshalAs(UnmanagedType.BStr)] string url);
    }

    [Guid("41B07941-4854-4FFE-A901-9BC66A0DEFCD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IExmCipEvents
    {
        /// <summary>
        /// SizeParamIndex = 2 makes the marshaler size respDataBuffer from respDataLen, so a
        /// respDataLen of 6 yields a 6-byte array. cipGenErrorCode and cipAddErrorCode carry the
        /// CIP general and additional status codes.
        /// </summary>
        [PreserveSig]
        HResult TransmitResponse(uint msgId, uint status, ushort respDataLen, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1, SizeParamIndex = 2)]byte[] respDataBuffer, ushort cipGenErrorCode, ushort cipAddErrorCode, [MarshalAs(UnmanagedType.BStr)] string errorString);
    }

    #endregion

    #region Extended Interfaces
    #region Interfaces
    /// <summary>
    /// One method is added after the redeclared IDlxPlugInSite2 members, so it occupies the slot
    /// directly after LogicEnabledChanged.
    /// </summary>
    [Guid("6D439B47-261C-489a-840B-B97BD4A33A7B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDlxPlugInSite3 : IDlxPlugInSite2
    {
        [PreserveSig]
        new HResult GetProgressDlg(out IDlxProgressDlg progressDlg);

        [PreserveSig]
        new HResult GetLocale(out int lcid);

        [PreserveSig]
        new HResult UploadDevice();

        [PreserveSig]
        new HResult DownloadDevice();

        [PreserveSig]
        new HResult ApplyPropPageChanges();

        [PreserveSig]
        new HResult GetConfigParamData(out UInt32 length, IntPtr configParamData);

        [PreserveSig]
        new HResult EditorLaunched(int status);


        [PreserveSig]
        new HResult DownloadChanges();

        [PreserveSig]
        new HResult ReadIOAssemblyInfo(out Int16 cnbSize, out Int16 pnbSize);

        [PreserveSig]
        new HResult ApplyOnlineEdit();

        [PreserveSig]
        new HResult UpdateData(int validate);


        [PreserveSig]
        new HResult GetDeviceContext([MarshalAs(UnmanagedType.BStr)] out string name);

        [PreserveSig]
        new HResult PromptForReadOnly(IntPtr parentHandle);


        [PreserveSig]
        new HResult GetDeviceKey(out LORLEVEX.Utilities.CIP.AsaKey deviceKey);


        [PreserveSig]
        new HResult LogicEnabledChanged(LogicEnabledStatus enableStatus);


        /// <summary>
        /// Takes the reason animation mode ended and returns an EditorOperation value from the
        /// host.
        /// </summary>
        [PreserveSig]
        HResult EditorExitAnimationMode(ReasonForExitingAnimationMode reason, out EditorOperation editorOperation);
    }

    /// <summary>
    /// This interface is IUnknown-only, so calls bind by vtable position, not by DispId. The four
    /// new members come after the sixteen redeclared ones.
    /// </summary>
    [Guid("6230F1D0-561A-4913-9D2A-9ED711FC4ECE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDlxPlugInSite4 : IDlxPlugInSite3
    {
        [DispId(1), PreserveSig]
        new HResult GetProgressDlg(out IDlxProgressDlg progressDlg);

        [DispId(2), PreserveSig]
        new HResult GetLocale(out int lcid);

        [DispId(3), PreserveSig]
        new HResult UploadDevice();

        [DispId(4), PreserveSig]
        new HResult DownloadDevice();

        [DispId(5), PreserveSig]
        new HResult ApplyPropPageChanges();

        [DispId(6), PreserveSig]
        new HResult GetConfigParamData(out UInt32 length, IntPtr configParamData);

        [DispId(7), PreserveSig]
        new HResult EditorLaunched(int status);


        [DispId(8), PreserveSig]
        new HResult DownloadChanges();

        [DispId(9), PreserveSig]
        new HResult ReadIOAssemblyInfo(out Int16 cnbSize, out Int16 pnbSize);

        [DispId(10), PreserveSig]
        new HResult ApplyOnlineEdit();

        [DispId(11), PreserveSig]
        new HResult UpdateData(int validate);


        [DispId(12), PreserveSig]
        new HResult GetDeviceContext([MarshalAs(UnmanagedType.BStr)] out string name);

        [DispId(13), PreserveSig]
        new HResult PromptForReadOnly(IntPtr parentHandle);


        [DispId(14), PreserveSig]
        new HResult GetDeviceKey(out LORLEVEX.Utilities.CIP.AsaKey deviceKey);


        [DispId(1), PreserveSig]
        new HResult LogicEnabledChanged(LogicEnabledStatus enableStatus);


        [DispId(1), PreserveSig]
        new HResult EditorExitAnimationMode(ReasonForExitingAnimationMode reason, out EditorOperation editorOperation);

        /// <summary>
        /// SizeParamIndex = 0 sizes the returned array from length, so a length of 512 yields a
        /// 512-byte array copied from the host's buffer.
        /// </summary>
        [DispId(1), PreserveSig]
        HResult GetSWJSONFile(out int length, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out byte[] jsonFile);

        [DispId(2), PreserveSig]
        HResult LaunchTagEditor(IntPtr editorhandle);


        /// <summary>
        /// dataType is marshaled as a single unsigned byte, so CipDataType values must fit in the
        /// range 0 to 255.
        /// </summary>
        [DispId(3), PreserveSig]
        HResult GetTagInfo(uint tagIndexInJSONFile, [MarshalAs(UnmanagedType.BStr)] out string tagName, [MarshalAs(UnmanagedType.U1)] out CIP.CipDataType dataType, out byte readWriteFlag);

        /// <summary>
        /// The marshaler passes fileSize bytes of jsonFile to the host, so fileSize must not exceed
        /// the array's length.
        /// </summary>
        [DispId(4), PreserveSig]
        HResult PassFWJSONFile(int fileSize, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)]byte[] jsonFile);
    }
    #endregion
    #endregion
}
