/*
 * Wraps a DeviceLogix client-info object and its client site, progress dialog and CIP comms
 * objects in proxies that hold each target only through a WeakReference, so the proxies themselves
 * never keep those targets alive. Every member first calls TryGetTarget: when the target is still
 * alive the call and all its arguments go straight through and its result comes back unchanged.
 * When the target has been collected, the call does nothing, sets every out parameter to a
 * default, and returns a fixed fallback. COM-style methods return HResult.InvalidHandle, and
 * properties return false or null. The three nested proxies are built once, in the outer
 * constructor, from the objects the wrapped client info exposes at that moment.
 */
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.ComMfc;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
namespace LORLEVEX.Utilities.DeviceLogix
{
    /// <summary>
    /// Class to proxy outgoing messages from the out
    /// comm clients.
    /// </summary>
    /// <remarks>
    /// This provides a way to tract handles to objects
    /// the outer UDC application doesn't want to hang around
    /// This is to prevent the dlx artifact from not being unloaded.
    /// </remarks>
    class ClientInfoProxy : IDeviceLogixClientInfo
    {
        #region Fields
        /// <summary>
        /// Weak handle to the wrapped client info. Its members re-read it on every call, so they
        /// follow the live object until it is collected and then fall back to false, null or no-op.
        /// </summary>
        WeakReference<IDeviceLogixClientInfo> m_clientInfo;
        ClientSiteProxy m_clientSite;
        ProgressDialogProxy m_progress;
        CommAccessProxy m_commAccess;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a client info proxy
        /// </summary>
        /// <param name="clientInfo">The client info being proxied</param>
        public ClientInfoProxy(IDeviceLogixClientInfo clientInfo)
        {
            Contract.Requires(clientInfo != null);
            // Each sub-object is read once here and wrapped in its own weak proxy. If the real
            // client info later exposes different objects, these proxies keep pointing at the ones
            // captured now.
            m_clientInfo = new WeakReference<IDeviceLogixClientInfo>(clientInfo);
            m_clientSite = new ClientSiteProxy(clientInfo.ClientSite);
            m_progress = new ProgressDialogProxy(clientInfo.ProgressDialog);
            m_commAccess = new CommAccessProxy(clientInfo.CommAccess);
        }
        #endregion

        #region IClientInfo Implementations
        /// <summary>
        /// Returns the proxy made at construction, not the live client info's current site, so it
        /// works even after the wrapped client info has been collected.
        /// </summary>
        public IDlxIdfClientSite ClientSite => m_clientSite;

        public IDlxProgressDlg ProgressDialog => m_progress;

        public IExmCipComms CommAccess => m_commAccess;

        /// <summary>
        /// Reports false once the wrapped client info is gone, so a collected client never permits
        /// writes.
        /// </summary>
        public bool AllowWrites
        {
            get
            {
                IDeviceLogixClientInfo clientInfo;
                if (!m_clientInfo.TryGetTarget(out clientInfo))
                    return false;

                return clientInfo.AllowWrites;
            }
        }

        /// <summary>
        /// Silently ignored when the target has been collected; callers get no signal that the
        /// state was not stored.
        /// </summary>
        public void SetEditorLaunchedState(bool isEditorLaunched)
        {
            IDeviceLogixClientInfo clientInfo;
            if (!m_clientInfo.TryGetTarget(out clientInfo))
                return;
            clientInfo.SetEditorLaunchedState(isEditorLaunched);
        }

        public bool IsMyEditorLaunched
        {
            get
            {
                IDeviceLogixClientInfo clientInfo;
                if (!m_clientInfo.TryGetTarget(out clientInfo))
                    return false;
                return clientInfo.IsMyEditorLaunched;
            }
        }

        /// <summary>
        /// Null is returned both when the target is gone and whenever the live object itself
        /// returns null, so callers cannot tell the two apart from the value.
        /// </summary>
        public ReadOnlyList<byte> UserProgram
        {
            get
            {
                IDeviceLogixClientInfo clientInfo;
                if (!m_clientInfo.TryGetTarget(out clientInfo))
                    return null;
                return clientInfo.UserProgram;
            }
        }
        #endregion

        #region ClientSiteProxy
        /// <summary>
        /// Implements the base client-site interface plus the plug-in-site, capabilities and
        /// numbered plug-in-site interfaces, whatever the real site supports. Base members forward
        /// directly. The numbered plug-in-site members first cast the live site and answer
        /// NotImplemented when it lacks that interface.
        /// </summary>
        class ClientSiteProxy : IDlxIdfClientSite, IDlxPlugInSite, IDlxCapabilities, IDlxPlugInSite4, IDlxPlugInSite3, IDlxPlugInSite2
        {
            WeakReference<IDlxIdfClientSite> m_clientSite;

            public ClientSiteProxy(IDlxIdfClientSite clientSite)
            {
                Contract.Requires(clientSite != null);
                m_clientSite = new WeakReference<IDlxIdfClientSite>(clientSite);
                // The real site stores this lambda, so the site keeps the proxy reachable while
                // the proxy holds the site only weakly. The event is re-raised with the original
                // sender and arguments.
                clientSite.EditorOpenChanged +=
                    (sender, e) => EditorOpenChanged?.Invoke(sender, e);
            }

            /// <summary>
            /// Subscribers attach here rather than to the real site; raised only by the forwarding
            /// lambda set up in the constructor.
            /// </summary>
            public event EventHandler<DlxOpenEventArgs> EditorOpenChanged;

            public HResult ApplyOnlineEdit()
            {
                IDlxIdfClientSite clientSite;
                if(!m_clientSite.TryGetTarget(out clientSite))
                    return HResult.InvalidHandle;
                return clientSite.ApplyOnlineEdit();
            }

            public HResult ApplyPropPageChanges()
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                    return HResult.InvalidHandle;
                return clientSite.ApplyPropPageChanges();
            }

            public HResult DownloadChanges()
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                    return HResult.InvalidHandle;
                return clientSite.DownloadChanges();
            }

            public HResult DownloadDevice()
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                    return HResult.InvalidHandle;
                return clientSite.DownloadDevice();
            }

            public HResult EditorLaunched(int status)
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                    return HResult.InvalidHandle;
                return clientSite.EditorLaunched(status);
            }

            /// <summary>
            /// Out parameters must be assigned on every path, so the collected case sets length to
            /// 0 before returning; configParamData is a caller-owned buffer passed through
            /// untouched.
            /// </summary>
            public HResult GetConfigParamData(out uint length, IntPtr configParamData)
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                {
                    length = 0;
                    return HResult.InvalidHandle;
                }
                return clientSite.GetConfigParamData(out length, configParamData);
            }

            public HResult GetDeviceContext(out string name)
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                {
                    name = null;
                    return HResult.InvalidHandle;
                }
                return clientSite.GetDeviceContext(out name);
            }

            /// <summary>
            /// A default-constructed AsaKey is handed back when the site is gone; its contents
            /// carry no meaning and the InvalidHandle result is what callers should check.
            /// </summary>
            public HResult GetDeviceKey(out AsaKey deviceKey)
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                {
                    deviceKey = new AsaKey();
                    return HResult.InvalidHandle;
                }
                return clientSite.GetDeviceKey(out deviceKey);
            }

            public HResult GetLocale(out int lcid)
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                {
                    lcid = 0;
                    return HResult.InvalidHandle;
                }
                return clientSite.GetLocale(out lcid);
            }

            public HResult GetProgressDlg(out IDlxProgressDlg progressDlg)
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                {
                    progressDlg = null;
                    return HResult.InvalidHandle;
                }
                return clientSite.GetProgressDlg(out progressDlg);
            }

            public HResult PromptForReadOnly(IntPtr hWndParent)
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                    return HResult.InvalidHandle;
                return clientSite.PromptForReadOnly(hWndParent);
            }

            public HResult UpdateData(int validate)
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                    return HResult.InvalidHandle;
                return clientSite.UpdateData(validate);
            }

            public HResult UploadDevice()
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                    return HResult.InvalidHandle;

                return clientSite.UploadDevice();
            }

            public HResult ReadIOAssemblyInfo(out short cnbSize, out short pnbSize)
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                {
                    cnbSize = 0;
                    pnbSize = 0;
                    return HResult.InvalidHandle;
                }
                return clientSite.ReadIOAssemblyInfo(out cnbSize, out pnbSize);
            }

            public HResult GetDeviceLogixCapabilities(string section, string keyword, out IEnumString enumFields)
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                {
                    enumFields = null;
                    return HResult.InvalidHandle;
                }
                return clientSite.GetDeviceLogixCapabilities(section, keyword, out enumFields);
            }

            public HResult GetDeviceLogixCapabilitiesBlob(out uint length, out byte[] dlxCapablilities)
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                {
                    length = 0;
                    dlxCapablilities = null;
                    return HResult.InvalidHandle;
                }
                return clientSite.GetDeviceLogixCapabilitiesBlob(out length, out dlxCapablilities);
            }

            /// <summary>
            /// Two fallbacks apply in order. A collected site gives InvalidHandle. A live site that
            /// does not implement IDlxPlugInSite2 makes the as-cast yield null, and that case gives
            /// NotImplemented.
            /// </summary>
            public HResult LogicEnabledChanged(LogicEnabledStatus enableStatus)
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                    return HResult.InvalidHandle;
                IDlxPlugInSite2 plugInSite = clientSite as IDlxPlugInSite2;
                if (plugInSite.IsNull())
                    return HResult.NotImplemented;
                return plugInSite.LogicEnabledChanged(enableStatus);
            }

            /// <summary>
            /// Both failure paths report ExitAnimationMode as the editor operation, so callers
            /// always receive a defined value alongside the error code.
            /// </summary>
            public HResult EditorExitAnimationMode(ReasonForExitingAnimationMode reason, out EditorOperation editorOperation)
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                {
                    editorOperation = EditorOperation.ExitAnimationMode;
                    return HResult.InvalidHandle;
                }
                IDlxPlugInSite3 plugInSite = clientSite as IDlxPlugInSite3;
                if(plugInSite.IsNull())
                {
                    editorOperation = EditorOperation.ExitAnimationMode;
                    return HResult.NotImplemented;
                }
                return plugInSite.EditorExitAnimationMode(reason, out editorOperation);
            }

            /// <summary>
            /// SizeParamIndex = 0 tells the interop marshaler that the array length comes from the
            /// first parameter. Failure paths return an empty array with length 0 rather than null,
            /// keeping the two consistent.
            /// </summary>
            public HResult GetSWJSONFile(out int length, [MarshalAs(UnmanagedType.LPArray,SizeParamIndex = 0)] out byte[] jsonFile)
            {
                IDlxIdfClientSite clientSite;   
                if (!m_clientSite.TryGetTarget(out clientSite))
                {
                    length = 0;
                    jsonFile = new byte[0];
                    return HResult.InvalidHandle;
                }
                IDlxPlugInSite4 plugInSite = clientSite as IDlxPlugInSite4;
                if (plugInSite.IsNull())
                {
                    length = 0;
                    jsonFile = new byte[0];
                    return HResult.NotImplemented;
                }
                return plugInSite.GetSWJSONFile(out length, out jsonFile);
            }

            public HResult LaunchTagEditor(IntPtr editorhandle)
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                    return HResult.InvalidHandle;
                IDlxPlugInSite4 plugInSite = clientSite as IDlxPlugInSite4;
                if (plugInSite.IsNull())
                    return HResult.NotImplemented;
                return plugInSite.LaunchTagEditor(editorhandle);
            }

            public HResult GetTagInfo(uint tagIndexInJSONFile, out string tagName, out CipDataType dataType, out byte readWriteFlag)
            {
                // All three outputs are preset before any check, so every early return leaves them
                // assigned: null name, default data type and flag 0.
                tagName = null;
                dataType = default(CipDataType);
                readWriteFlag = 0;
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                    return HResult.InvalidHandle;
                IDlxPlugInSite4 plugInSite = clientSite as IDlxPlugInSite4;
                if (plugInSite.IsNull())
                    return HResult.NotImplemented;
                return plugInSite.GetTagInfo(tagIndexInJSONFile, out tagName, out dataType, out readWriteFlag);
            }

            /// <summary>
            /// jsonFile is forwarded as-is with fileSize; nothing here checks that the array length
            /// matches fileSize.
            /// </summary>
            public HResult PassFWJSONFile(int fileSize, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] byte[] jsonFile)
            {
                IDlxIdfClientSite clientSite;
                if (!m_clientSite.TryGetTarget(out clientSite))
                    return HResult.InvalidHandle;
                IDlxPlugInSite4 plugInSite = clientSite as IDlxPlugInSite4;
                if (plugInSite.IsNull())
                    return HResult.NotImplemented;
                return plugInSite.PassFWJSONFile(fileSize, jsonFile);
            }
        }
        #endregion

        #region ProgressDialogProxy
        /// <summary>
        /// Forwards progress-dialog calls to a weakly held dialog; every method returns
        /// InvalidHandle once the dialog has been collected.
        /// </summary>
        class ProgressDialogProxy : IDlxProgressDlg
        {
            WeakReference<IDlxProgressDlg> m_progressDlg;

            public ProgressDialogProxy(IDlxProgressDlg progressDlg)
            {
                Contract.Requires(progressDlg != null);
                m_progressDlg = new WeakReference<IDlxProgressDlg>(progressDlg);
            }

            /// <summary>
            /// Position is reported as 0 when the dialog is gone, just as GetRange reports a 0..0
            /// range below.
            /// </summary>
            public HResult GetPosition(out uint position)
            {
                IDlxProgressDlg progress;
                if (!m_progressDlg.TryGetTarget(out progress))
                {
                    position = 0;
                    return HResult.InvalidHandle;
                }
                return progress.GetPosition(out position);
            }

            public HResult GetRange(out uint min, out uint max)
            {
                IDlxProgressDlg progress;
                if (!m_progressDlg.TryGetTarget(out progress))
                {
                    min = 0;
                    max = 0;
                    return HResult.InvalidHandle;
                }
                return progress.GetRange(out min, out max);
            }

            public HResult Hide()
            {
                IDlxProgressDlg progress;
                if (!m_progressDlg.TryGetTarget(out progress))
                   return HResult.InvalidHandle;
                return progress.Hide();
            }

            public HResult SetCaption(string title)
            {
                IDlxProgressDlg progress;
                if (!m_progressDlg.TryGetTarget(out progress))
                    return HResult.InvalidHandle;
                return progress.SetCaption(title);
            }

            public HResult SetMessage(string message)
            {
                IDlxProgressDlg progress;
                if (!m_progressDlg.TryGetTarget(out progress))
                    return HResult.InvalidHandle;
                return progress.SetMessage(message);
            }

            public HResult SetPosition(uint position)
            {
                IDlxProgressDlg progress;
                if (!m_progressDlg.TryGetTarget(out progress))
                    return HResult.InvalidHandle;
                return progress.SetPosition(position);
            }

            public HResult SetRange(uint min, uint max)
            {
                IDlxProgressDlg progress;
                if (!m_progressDlg.TryGetTarget(out progress))
                    return HResult.InvalidHandle;
                return progress.SetRange(min, max);
            }

            public HResult Show(IntPtr hwndParent)
            {
                IDlxProgressDlg progress;
                if (!m_progressDlg.TryGetTarget(out progress))
                    return HResult.InvalidHandle;
                return progress.Show(hwndParent);
            }

            public HResult Step()
            {
                IDlxProgressDlg progress;
                if (!m_progressDlg.TryGetTarget(out progress))
                    return HResult.InvalidHandle;
                return progress.Step();
            }
        }
        #endregion

        #region CommAccessProxy
        /// <summary>
        /// Forwards CIP error reports and message transmissions to a weakly held comms object.
        /// </summary>
        class CommAccessProxy : IExmCipComms
        {
            WeakReference<IExmCipComms> m_cipComms;

            public CommAccessProxy(IExmCipComms cipComms)
            {
                Contract.Requires(cipComms != null);
                m_cipComms = new WeakReference<IExmCipComms>(cipComms);
            }

            public HResult ReportError(string message, string errorCode, uint severity, string helpFile, string topic, string url)
            {
                IExmCipComms cipComms;
                if (!m_cipComms.TryGetTarget(out cipComms))
                    return HResult.InvalidHandle;
                return cipComms.ReportError(message, errorCode, severity, helpFile, topic, url);
            }

            /// <summary>
            /// Message id and request data pointers are passed through unchanged. The proxy neither
            /// reads nor owns the memory they point to.
            /// </summary>
            public HResult TransmitMessage(IntPtr msgId, byte svcCode, uint uClass, uint uInstance, int attributeIndluded, uint uAttribute, ushort reqDataLen, IntPtr reqData, ushort maxNumRespDataBytes)
            {
                IExmCipComms cipComms;
                if (!m_cipComms.TryGetTarget(out cipComms))
                    return HResult.InvalidHandle;
                return cipComms.TransmitMessage(msgId, svcCode, uClass, uInstance, attributeIndluded, uAttribute, reqDataLen, reqData, maxNumRespDataBytes);
            }

            public HResult TransmitMessageNoAbort(IntPtr msgId, byte svcCode, uint uClass, uint uInstance, int attributeIndluded, uint uAttribute, ushort reqDataLen, IntPtr reqData, ushort maxNumRespDataBytes)
            {
                IExmCipComms cipComms;
                if (!m_cipComms.TryGetTarget(out cipComms))
                    return HResult.InvalidHandle;
                return cipComms.TransmitMessageNoAbort(msgId, svcCode, uClass, uInstance, attributeIndluded, uAttribute, reqDataLen, reqData, maxNumRespDataBytes);
            }
        }
        #endregion
    }
}
