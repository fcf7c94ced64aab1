/*
 * Wraps a set of COM drive-communication objects so managed code can subscribe to parameter, link,
 * status and control updates for drives reached through numbered ports, each mapped one-to-one to
 * a schema instance number. The constructor builds a port-to-schema map in both directions and
 * creates the COM objects plus a hidden control whose window handle is later handed to the COM
 * side. ConnectToCallBack_StartDA registers the static OnAsyncUpdate function pointer. Incoming
 * updates are unpacked from native arrays and raised as events on the control's thread via
 * BeginInvoke. Subscription requests are encoded as integer arrays packed into strings, two UTF-16
 * characters per integer.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using ZenmeTro;
using Interop.RADrvClientDataCallBackLib;
using Interop.RADrvDBMgr;
using Interop.RADrvParmPropertiesLib;
using System.Windows.Forms;

namespace COMWrapperDT
{
    /// <summary>
    /// Immutable event data for a link change: which parameter changed and its new link value, set
    /// once in the constructor.
    /// </summary>
    public class LinkEventArgs : EventArgs
    {
        private int m_link;
        private ParameterID m_parameter;

        public int LinkValue
        {
            get { return m_link; }
        }

        public ParameterID Parameter
        {
            get { return m_parameter; }
        }

        public LinkEventArgs(ParameterID parameter, int link)
        {
            m_parameter = parameter;
            m_link = link;
        }
    }

    /// <summary>
    /// Owns the COM callback, generic-stream, control-bar and database-manager objects and releases
    /// them in Dispose; the public delegate fields are the events raised from OnAsyncUpdate.
    /// </summary>
    public class ClientDataCallBack : IDisposable
    {
        /// <summary>
        /// Message identifiers delivered as nMsgID to OnAsyncUpdate; only UD_PARAM,
        /// UD_DIAGNOSTIC_ITEM, UD_VIRTUAL_PARAM, UD_LINK and UD_LOST_CONTROL are acted on, every
        /// other value falls into the default case and is ignored.
        /// </summary>
        public enum UpdateTypes
        {
            UD_PARAM = 1,
            UD_LINK = 2,
            UD_COMMENT = 3,
            UD_ALIAS = 4,
            UD_UPLOAD = 5,
            UD_REFRESH_ALL = 6,
            UD_REFRESH_MIN_MAX = 7,
            UD_OBJECT_DELETED = 8,
            UD_USER_TEXT = 9,
            UD_DIAGNOSTIC_ITEM = 10,
            UD_REFRESH_ALL_DI = 11,
            UD_REFRESH_MIN_MAX_DI = 12,
            UD_NODE_REFRESHED = 13,
            UD_FLASHING_DEVICE = 14,
            UD_END_FLASHING_DEVICE = 15,
            UD_PARAM_DOWNLOAD_FLAG = 17,
            UD_LOST_CONTROL = 18,
            UD_PROCESS_DISPLAY = 19,
            UD_LANGUAGE_CHANGED = 20,
            UD_VIRTUAL_PARAM = 21,
            UD_VIRTUAL_COMMENT = 22,
            UD_VIRTUAL_ALIAS = 23,
            UD_REFRESH_ALL_VIRTUAL = 24,
            UD_REFRESH_MIN_MAX_VIRTUAL = 25,
            UD_VIRTUAL_USER_TEXT = 26
        }

        /// <summary>
        /// Values of nEventType; OnAsyncUpdate compares nEventType against the literal 1, which
        /// equals _DATA_CHANGE_UNSOLICITED here.
        /// </summary>
        public enum DataChangeTypes
        {
            _DATA_CHANGE_UNSOLICITED = 1,
            _DATA_CHANGE_SOLICITED = 2
        }

        /// <summary>
        /// One record of the native array passed to OnAsyncUpdate, read with
        /// Marshal.PtrToStructure; the two strings are BSTR pointers, so each record is three
        /// 4-byte integers plus two pointers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SAsyncParameterInfo
        {
            [MarshalAs(UnmanagedType.U4)]
            public int nParamNumber;                // VT_UI4
            [MarshalAs(UnmanagedType.I4)]
            public int nParamRawValue;				// VT_I4
            [MarshalAs(UnmanagedType.U4)]
            public int nParamLink;					// VT_UI4
            [MarshalAs(UnmanagedType.BStr)]
            public string ParamEngValue;            // VT_BSTR
            [MarshalAs(UnmanagedType.BStr)]
            public string ParamRawValueAsText;      // VT_BSTR
        }

        public ZenmeTro.Parameters_ValIDEventHandler ParameterUpdate;
        public ZenmeTro.StatusFeedbackEventHandler StatusUpdate_Partial;
        public EventHandler LostControlUpdate;
        public EventHandler<LinkEventArgs> LinkUpdate;

        /// <summary>
        /// Port number to schema instance number, supplied by the caller; m_PortsForSchemas is its
        /// inverse, used to turn the schema number in a callback back into a port.
        /// </summary>
        protected Dictionary<int, int> m_SchemasForPorts;
        protected Dictionary<int, int> m_PortsForSchemas;
        /// <summary>
        /// Hidden control whose handle identifies this instance to the native side and whose thread
        /// receives every event raised through BeginInvoke.
        /// </summary>
        protected CallBackControl m_CallBack_Locator;

        private IRADriveClientDataCallBack m_CDCallback;
        private IRADriveControlWithGenericStreamAccess m_ControlWGSA;
        private IRADriveControlBarInfo m_ControlBar;
        private RADriveDBMgrCPCClass m_DB_CPC;
        /// <summary>
        /// Schema instance of the host port; the unsolicited request and all control-bar calls
        /// target this schema.
        /// </summary>
        protected int m_nHostSchema;
        /// <summary>
        /// Acquisition rate in milliseconds written into every per-parameter request built by
        /// GetParameter.
        /// </summary>
        public int UpdateRate = 1000;
        public ZenmeTro.UpdatePriority UpdatePriority;
        private System.Collections.ArrayList m_PortDeviceInfoList;
        private System.Collections.ArrayList m_DeviceParamList;
        /// <summary>
        /// The two flags share one unsolicited advise request on the host schema: it is added when
        /// the first of them turns on and removed only when the last of them turns off.
        /// </summary>
        private bool m_bStartedParamsUnsolicited = false;
        private bool m_bStartedControlUnsolicited = false;

        /// <summary>
        /// Lets the static callback find its instance: Control.FromHandle on the handle passed back
        /// in nMyParam returns this control, and its property returns the owner.
        /// </summary>
        protected class CallBackControl : Control
        {
            private ClientDataCallBack m_ClientDataCallBack;

            public ClientDataCallBack ClientDataCallBack
            {
                get { return m_ClientDataCallBack; }
            }

            public CallBackControl(ClientDataCallBack clientDataCallBack)
            {
                m_ClientDataCallBack = clientDataCallBack;
            }
        }

        /// <summary>
        /// Signature the native side calls through the function pointer from
        /// Marshal.GetFunctionPointerForDelegate; it must match OnAsyncUpdate argument for
        /// argument.
        /// </summary>
        protected delegate void CallBack(
            [In]
			    int nEventType,
            [In]
			    int nSchemaInstanceNumber,
            [In]
			    int nMsgID,
            [In]
			    int lUpdateRate,	// Parameter Acquisition Rate. 100ms / 500ms / 1000ms
            [In]
			    int nMyParam,		// Accepts control handle
            [In]
			    int nParameters,
            [In]
			    IntPtr pstructParamInfo	// SAsyncParameterInfo *pstructParamInfo
        );
        /// <summary>
        /// Held in a static field so the delegate stays reachable for the garbage collector for as
        /// long as native code may call its function pointer.
        /// </summary>
        protected static CallBack m_CallBack = new CallBack(OnAsyncUpdate);
     
        /// <summary>
        /// Throws KeyNotFoundException if nHostPort has no schema entry, and ArgumentException if
        /// two ports map to the same schema, because the inverse map uses Add.
        /// </summary>
        public ClientDataCallBack(Dictionary<int, int> schemasForPorts, 
                                    int nHostPort, 
                                    ArrayList portDeviceInfoList, 
                                    ArrayList deviceParamList)
        {
            m_SchemasForPorts = new Dictionary<int, int>();
            m_CallBack_Locator = new CallBackControl(this);
            // Creating the control here ties it, and every BeginInvoke it later performs, to the
            // thread that constructs this object.
            m_CallBack_Locator.CreateControl();
            m_SchemasForPorts = schemasForPorts;
            m_PortsForSchemas = new Dictionary<int, int>();
            m_PortDeviceInfoList = portDeviceInfoList;
            m_DeviceParamList = deviceParamList;
            foreach (int nPort in schemasForPorts.Keys)
            {
                m_PortsForSchemas.Add(m_SchemasForPorts[nPort], nPort);
            }
            
            // If any COM object cannot be created, the ones already made are released through
            // Dispose before the failure is rethrown as NotSupportedException.
            try 
            {
                m_DB_CPC = new RADriveDBMgrCPCClass();
                m_CDCallback = new RADriveClientDataCallBackClass();
                m_ControlWGSA = new RADriveControlWithGenericStreamAccessClass();
                m_ControlBar = new RADriveControlBarInfoClass();
            } 
            catch(System.Exception ex) 
            {
                Console.WriteLine("Unexpected COM exception: " + ex.Message);
                this.Dispose();
                throw new NotSupportedException(My.Resources.COMWrapperDTResource.unex_COM_exception + ex.Message);
            }
            m_nHostSchema = m_SchemasForPorts[nHostPort];
            Object xOpenedNames = null;
            ushort nResult;
            ushort exIimit;
            // A failure to initialize the control bar is not fatal: the bar is released and left
            // null, and StartControl, StopControl and SetLogicCommandAndReference then return -1
            // without doing anything.
            try
            {
                m_ControlBar.InitializeSupressMissingFileDlg
                              (m_nHostSchema,
                               out nResult,
                               out exIimit,
                               out xOpenedNames);
            } 
            catch
            {
                Marshal.ReleaseComObject(m_ControlBar);
                m_ControlBar = null;
            }
            return;
        }

        /// <summary>
        /// Releases each COM reference that is still held and nulls the field, so a second call
        /// does nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_DB_CPC != null)
            {
                Marshal.ReleaseComObject(m_DB_CPC);
                m_DB_CPC = null;
            }

            if (m_CDCallback != null)
            {
                Marshal.ReleaseComObject(m_CDCallback);
                m_CDCallback = null;
            }

            if (m_ControlWGSA != null)
            {
                Marshal.ReleaseComObject(m_ControlWGSA);
                m_ControlWGSA = null;
            }

            if (m_ControlBar != null)
            {
                Marshal.ReleaseComObject(m_ControlBar);
                m_ControlBar = null;
            }

        }

        /// <summary>
        /// Runs on whatever thread the native side uses; it copies the native records into managed
        /// structs, then raises events only through BeginInvoke so handlers run on the control's
        /// thread.
        /// </summary>
        protected static void OnAsyncUpdate(
            [In]
				int nEventType,
            [In]
				int nSchemaInstanceNumber,
            [In]
				int nMsgID,
            [In]
				int lUpdateRate,	// Parameter Acquisition Rate. 100ms / 500ms / 1000ms
            [In]
				int nMyParam,		// Accepts control handle
            [In]
				int nParameters,
            [In]
				IntPtr pstructParamInfo // SAsyncParameterInfo* pstructParamInfo
        )
        {
            Debug.Write(nSchemaInstanceNumber.ToString() + " OnAsyncUpdate("
                + nMyParam.ToString() + " , "
                + ((UpdateTypes)nMsgID).ToString() + ")" + System.Environment.NewLine);

            // nMyParam carries the handle given to Advise in ConnectToCallBack_StartDA; casting it
            // back through Control.FromHandle recovers the owning instance from this static
            // method.
            CallBackControl callBackControl = Control.FromHandle(new IntPtr(nMyParam)) as CallBackControl;
            ClientDataCallBack clientDataCallBack = callBackControl.ClientDataCallBack;

            // Retrieve array of parameters.
            SAsyncParameterInfo[] parameterInfo = new SAsyncParameterInfo[nParameters];
            // Walks the native array with a 32-bit address, so pointer arithmetic assumes a 32-bit
            // process.
            int nPtrValue = pstructParamInfo.ToInt32();
            for(int n = 0; n < nParameters; n++)
            {
                parameterInfo[n] = (SAsyncParameterInfo)Marshal.PtrToStructure(new IntPtr(nPtrValue), typeof(SAsyncParameterInfo));

                // 20 bytes per record: three 4-byte integers plus two 4-byte BSTR pointers. With
                // nParameters 3 and a base of 1000, records are read at 1000, 1020 and 1040.
                nPtrValue += 20; // sizeof(SAsyncParameterInfo);
            }
            switch( (UpdateTypes)nMsgID )
            {
                case UpdateTypes.UD_PARAM:
                case UpdateTypes.UD_DIAGNOSTIC_ITEM:
                case UpdateTypes.UD_VIRTUAL_PARAM:
                    if( nParameters > 0 )
                    {
                        // A parameter number of -1 marks a device-status record rather than a
                        // parameter value; these arrive after StartStatusFeedbackUpdates.
                        if( parameterInfo[0].nParamNumber == -1 )
                        {   // Port Status change event.
                            // Update requested by ClientDataCallBack throgh StartStatusFeedbackUpdates
                            int nEventValue = (parameterInfo[0].nParamRawValue & 0x1FFFF);
                            int nParamLink = parameterInfo[0].nParamLink;
                            string strResourceId = null;
                            string strFeedback = parameterInfo[0].ParamRawValueAsText;

                            // The port lookup here uses the dictionary indexer, so a schema with
                            // no known port throws KeyNotFoundException inside the callback.
                            StatusFeedbackEventArgs e = new StatusFeedbackEventArgs(
                                        clientDataCallBack.m_PortsForSchemas[nSchemaInstanceNumber],
                                         nEventValue, strResourceId, nParamLink, strFeedback);
                            
                            if (clientDataCallBack.StatusUpdate_Partial != null)
                            {
                                callBackControl.BeginInvoke(clientDataCallBack.StatusUpdate_Partial, new object[] { clientDataCallBack, e });
                            }
                        }
                        else
                        {
                            // With UpdateOnChange priority, callbacks whose event type is 1
                            // produce no ParameterUpdate at all, including the whole batch.
                            if (nEventType == 1 && clientDataCallBack.UpdatePriority == ZenmeTro.UpdatePriority.UpdateOnChange)
                            {
                                break; //skip pre update event
                            }
                            List<ZenmeTro.ParameterValue_ID> parameterValues = new List<ZenmeTro.ParameterValue_ID>();
                            for (int n = 0; n < nParameters; n++)
                            {
                                // Records for a schema with no known port are dropped, but the
                                // event is still raised, possibly with an empty list.
                                if (clientDataCallBack.m_PortsForSchemas.ContainsKey(nSchemaInstanceNumber))
                                {
                                    ZenmeTro.ParameterType type;
                                    string text;
                                    int nParam = parameterInfo[n].nParamNumber;
                                    int port = clientDataCallBack.m_PortsForSchemas[nSchemaInstanceNumber];
                                    // The parameter type comes from the message kind and from the
                                    // port's device info: diagnostics become real or virtual
                                    // diagnostics, plain parameters become real only when the port
                                    // has a real device.
                                    switch ((UpdateTypes)nMsgID)
                                    {
                                        case UpdateTypes.UD_DIAGNOSTIC_ITEM:
                                            if (!clientDataCallBack.GetPortInfo(clientDataCallBack.m_PortsForSchemas[nSchemaInstanceNumber]).UseVirtualDiagnostic)
                                            {
                                                type = ZenmeTro.ParameterType.RealDiagnostic;
                                            }
                                            else
                                            {
                                                type = ZenmeTro.ParameterType.VirtualDiagnostic;
                                            }
                                            break;
                                        case UpdateTypes.UD_VIRTUAL_PARAM:
                                            type = ZenmeTro.ParameterType.VirtualParameter;
                                            break;
                                        case UpdateTypes.UD_PARAM:
                                        default:
                                            if (clientDataCallBack.GetPortInfo(clientDataCallBack.m_PortsForSchemas[nSchemaInstanceNumber]).HasReal)
                                            {
                                                type = ZenmeTro.ParameterType.RealParameter;
                                            }
                                            else
                                            {
                                                type = ZenmeTro.ParameterType.VirtualParameter;
                                            }
                                            break;
                                    }
                                    ZenmeTro.ParameterID param = new ZenmeTro.ParameterID(
                                        port,
                                        parameterInfo[n].nParamNumber,
                                        type);

                                    int ret;
                                    try
                                    {
                                        // Prefers converting the raw value through the port's
                                        // DeviceParameter; a nonzero return or any exception falls
                                        // back to the engineering text the native side supplied.
                                        ret = clientDataCallBack.GetPort(port).ConvertParameterInternalValueToEngineer(nParam, type, parameterInfo[n].nParamRawValue, out text);
                                        if (ret != 0)
                                        {
                                            // Value out of range, use template default
                                            text = parameterInfo[n].ParamEngValue;
                                        }
                                    }
                                    catch
                                    {
                                        text = parameterInfo[n].ParamEngValue;
                                    }
                                    // The fourth argument is a link placeholder on the same port
                                    // with parameter number -1; the actual link from the record is
                                    // not used here.
                                    ZenmeTro.ParameterValue_ID parameterValue = new ZenmeTro.ParameterValue_ID(
                                        param,
                                        text,
                                        parameterInfo[n].nParamRawValue,
                                        new ZenmeTro.ParameterID(port, -1, ZenmeTro.ParameterType.RealParameter));
                                    parameterValues.Add(parameterValue);
                                }
                            }

                            ZenmeTro.Parameters_ValIDEventArgs e = new ZenmeTro.Parameters_ValIDEventArgs(parameterValues);
                            if (clientDataCallBack.ParameterUpdate != null)
                            {
                                callBackControl.BeginInvoke(clientDataCallBack.ParameterUpdate, new object[] { clientDataCallBack, e });
                            }
                        }
                    }
                    break;
                // Each link record raises its own LinkUpdate, always typed as a real parameter;
                // three records give three separate events.
                case UpdateTypes.UD_LINK:
                    for (int n = 0; n < nParameters; n++)
                    {
                        if (clientDataCallBack.m_PortsForSchemas.ContainsKey(nSchemaInstanceNumber))
                        {
                            int nParam = parameterInfo[n].nParamNumber;
                            int port = clientDataCallBack.m_PortsForSchemas[nSchemaInstanceNumber];

                            ParameterID param = new ParameterID(port, nParam, ParameterType.RealParameter);
                            LinkEventArgs e = new LinkEventArgs(param, parameterInfo[n].nParamLink);

                            if (clientDataCallBack.LinkUpdate != null)
                            {
                                callBackControl.BeginInvoke(clientDataCallBack.LinkUpdate, new object[] { clientDataCallBack, e });
                            }
                        }
                    }
                    break;
                // Raised with empty event data; nothing from the records is used.
                case UpdateTypes.UD_LOST_CONTROL:
                    if (clientDataCallBack.LostControlUpdate != null)
                    {
                        EventArgs e = new EventArgs();
                        callBackControl.BeginInvoke(clientDataCallBack.LostControlUpdate, new object[] { clientDataCallBack, e });
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Routes each parameter to one advise call, checking diagnostic first, then real, then
        /// virtual. A real request is skipped only when the port has SkipVirtual set and no real
        /// device; a virtual request is skipped whenever SkipVirtual is set. Always returns 0.
        /// </summary>
        public int AddUpdate(List<ZenmeTro.ParameterID> Parameters)
        {
            Debug.WriteLine("ClientDataCallBack::AddUpdate");

            bool bHasReal, bHasVirtual;
            PortDeviceInfo pdi;
            foreach (ParameterID param in Parameters)
            {
                // GetPortInfo returns null for an unknown port, and the property reads that follow
                // then throw NullReferenceException.
                pdi = GetPortInfo(param.Port);
                bHasReal = pdi.HasReal;
                bHasVirtual = pdi.HasVirtual;

                if (GetPortInfo(param.Port).UseDiagnostic(param.Type))
                {
                    m_CDCallback.AddAdviseDiagnosticItemReq(GetParameter(param));
                }
                else if (GetPortInfo(param.Port).UseReal(param.Type))
                {
                    if (!pdi.SkipVirtual || pdi.HasReal)
                    {
                        m_CDCallback.AddAdviseReq(GetParameter(param));
                    }
                }
                else if (GetPortInfo(param.Port).UseVirtual(param.Type))
                {
                    if (!pdi.SkipVirtual)
                    {
                        m_CDCallback.AddAdviseVirtualParameterReq(GetParameter(param));
                    }
                }
            }
            return 0;

        }
        /// <summary>
        /// Calling this after StartControl adds no second request, since the shared request already
        /// exists; calling it twice is harmless.
        /// </summary>
        public int StartUnsolicitedParamUpdate()
        {
            Trace.WriteLine("ClientDatCallBack::StartUnsolicitedParamUpdate()");

            if (!m_bStartedControlUnsolicited && !m_bStartedParamsUnsolicited)
            {
                m_CDCallback.AddAdviseReq(GetUnsolicitedRequest(m_nHostSchema));
            }

            m_bStartedParamsUnsolicited = true;

            return 0;
        }

        /// <summary>
        /// Removes the shared request only if control updates are not also using it. Example: start
        /// params, start control, stop control leaves the request; a later stop of params then
        /// removes it.
        /// </summary>
        public int StopUnsolicitedParamUpdate()
        {
            Trace.WriteLine("ClientDatCallBack::StopUnsolicitedParamUpdate()");

            if (!m_bStartedControlUnsolicited && m_bStartedParamsUnsolicited)
            {
                m_CDCallback.RemoveAdviseReq(GetUnsolicitedRequest(m_nHostSchema));
            }
            m_bStartedParamsUnsolicited = false;
            return 0;
        }


        /// <summary>
        /// Mirror of AddUpdate using the same routing rules, so a parameter is removed from the
        /// same stream it was added to.
        /// </summary>
        public int RemoveUpdate(List<ZenmeTro.ParameterID> Parameters)
        {
            Debug.WriteLine("ClientDatCallBack::RemoveUpdate()");

            bool bHasReal, bHasVirtual;
            PortDeviceInfo pdi;
            foreach (ParameterID param in Parameters)
            {
                pdi = GetPortInfo(param.Port);
                bHasReal = pdi.HasReal;
                bHasVirtual = pdi.HasVirtual;

                if (GetPortInfo(param.Port).UseDiagnostic(param.Type))
                {
                    m_CDCallback.RemoveAdviseDiagnosticItemReq(GetParameter(param));
                }
                else if (GetPortInfo(param.Port).UseReal(param.Type))
                {
                    if (!pdi.SkipVirtual || pdi.HasReal)
                    {
                        m_CDCallback.RemoveAdviseReq(GetParameter(param));
                    }
                }
                else if (GetPortInfo(param.Port).UseVirtual(param.Type))
                {
                    if (!pdi.SkipVirtual)
                    {
                        m_CDCallback.RemoveAdviseVirtualParameterReq(GetParameter(param));
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Status records then arrive in OnAsyncUpdate as parameter updates whose first record has
        /// number -1 and are raised as StatusUpdate_Partial; the port must be in the schema map or
        /// the indexer throws.
        /// </summary>
        public int StartStatusFeedbackUpdates(int nPortValue)
        {
            Trace.WriteLine("ClientDatCallBack::StartStatusFeedbackUpdates(nPortValue = " + nPortValue.ToString() + ")");
            m_CDCallback.StartDeviceStatusUpdate(m_SchemasForPorts[nPortValue]);

            return 0;
        }

        public int StopStatusFeedbackUpdates(int nPortValue)
        {
            Trace.WriteLine("ClientDatCallBack::StopStatusFeedbackUpdates(nPortValue = " + nPortValue.ToString() + ")");
            m_CDCallback.StopDeviceStatusUpdate(m_SchemasForPorts[nPortValue]);
            return 0;
        }

        /// <summary>
        /// The ref argument is only traced on input and is overwritten with the timeout reported by
        /// ActivateControlBarTimeOut. The last command and reference values read afterwards are
        /// only traced, not returned.
        /// </summary>
        public int StartControl(ref int DriveControlTimeout)
        {
            Trace.WriteLine("ClientDataCallback::StartControl(DriveControlTimeout = " + DriveControlTimeout.ToString() + ")");
            if (m_ControlBar == null)
            {
                return -1;
            }
            // Shares the unsolicited request with StartUnsolicitedParamUpdate; the host's
            // unsolicited updates, including UD_LOST_CONTROL, depend on it.
            if (!m_bStartedControlUnsolicited && !m_bStartedParamsUnsolicited)
            {
                m_CDCallback.AddAdviseReq(GetUnsolicitedRequest(m_nHostSchema));
            }

            m_bStartedControlUnsolicited = true;
            
            int nTimeOut, nFailureHandle;
            int exInfo;
            m_ControlBar.ActivateControlBarTimeOut(out nTimeOut, out nFailureHandle, out exInfo);
            Trace.WriteLine("ClientDataCallback::StartControl called ActivateControlBarTimeOut, timeout= " +
                            nTimeOut + ", failedWrite = " + nFailureHandle + ", ExtraInfo = " + exInfo);
            DriveControlTimeout = nTimeOut;

            int nLastCmd, nReference;
            m_ControlBar.GetLastCmdAndReferenceValue(m_nHostSchema, out nLastCmd, out nReference, out exInfo);
            Trace.WriteLine("ClientDataCallback::StartControl called GetLastCmdAndReferenceValue, CmdValue= " +
                            nLastCmd + ", RefValue = " + nReference + ", ExtraInfo = " + exInfo);
            return 0;
        }

        /// <summary>
        /// Disables the control bar by setting its timeout to zero, then drops the shared
        /// unsolicited request unless parameter updates still need it.
        /// </summary>
        public int StopControl()
        {
            Trace.WriteLine("ClientDatCallBack::StopControl()");
            if (m_ControlBar == null)
            {
                return -1;
            }
            int nResult, nFailureHandle;
            m_ControlBar.DisableControlBarBySetTimeOutToZero(out nResult, out nFailureHandle);

            if (m_bStartedControlUnsolicited && !m_bStartedParamsUnsolicited)
            {
                m_CDCallback.RemoveAdviseReq(GetUnsolicitedRequest(m_nHostSchema));
            }
            m_bStartedControlUnsolicited = false;

            return 0;
        }

        /// <summary>
        /// Sends the command and reference to the host schema; the failure handle filled in by the
        /// COM call is ignored and 0 is returned once the control bar exists.
        /// </summary>
        public int SetLogicCommandAndReference(int nLogicCommandValue, int nReferenceValue)
        {
            if (m_ControlBar == null)
            {
                return -1;
            }
            int nFailureHandle = 0;
            Trace.WriteLine("ClientDataCallback::SetLogicCommandAndReference m_nHostSchema=" + m_nHostSchema + ", nLogicCommandValue= " +
                            nLogicCommandValue + ", nReferenceValue= " + nReferenceValue);
            m_ControlBar.SetProductControlCommand(m_nHostSchema, nLogicCommandValue, nReferenceValue, ref nFailureHandle);

            return 0;
        }

        /// <summary>
        /// Must follow construction and precede any update request being delivered; the control
        /// handle and callback address are passed as 32-bit integers, and OnAsyncUpdate relies on
        /// receiving that handle back as nMyParam.
        /// </summary>
        public void ConnectToCallBack_StartDA()
        {
            m_CDCallback.Advise(m_DB_CPC,
                            m_CallBack_Locator.Handle.ToInt32(),
                            Marshal.GetFunctionPointerForDelegate(m_CallBack).ToInt32(),
                            null);
            m_CDCallback.StartDataAcquisition();
        }

        /// <summary>
        /// Stops acquisition before unregistering, the reverse of ConnectToCallBack_StartDA.
        /// </summary>
        public void DisconnectCallBack_StopDA()
        {
            m_CDCallback.StopDataAcquisition();
            m_CDCallback.Unadvise();
        }

        #region Private Methods
        /// <summary>
        /// Builds a one-parameter request of six integers: format tag, schema instance, rate,
        /// priority, count 1, parameter number. For schema 3, rate 1000, priority 0 and parameter
        /// 42 this packs into 12 characters.
        /// </summary>
        protected string GetParameter(ParameterID parameterID)
        {
            int[] info = new int[1+1+1+1+1+1];
            info[0] = 1; // ONE_PARAM_UPDATE_INFO
            info[1] = m_SchemasForPorts[parameterID.Port]; // Instance number
            info[2] = UpdateRate;
            info[3] = (int)UpdatePriority;
            info[4] = 1; // 1 parameter
            for (int n = 0; n < 1; n++)
            {
                info[5 + n] = parameterID.Number; //parameter number
            }
            return Int32ArrayToString(info);
        }
        /// <summary>
        /// Five integers with a fixed rate of 100 and a parameter count of zero, giving a
        /// 10-character request string; the same string is built for add and remove, so both calls
        /// name the same request.
        /// </summary>
        protected string GetUnsolicitedRequest(int nSchemaNumber)
        {
            int[] info = new int[1+1+1+1+1];
            info[0] = 1; // ONE_PARAM_UPDATE_INFO
            info[1] = nSchemaNumber; // Instance number
            info[2] = 100;
            info[3] = 0; // No prio
            info[4] = 0; // no parameters
            return Int32ArrayToString(info);
        }
        /// <summary>
        /// Each integer becomes two UTF-16 characters, low half first. 1000 gives 0x03E8 then
        /// 0x0000; -1 gives 0xFFFF twice, because the 0xFFFF0000 mask widens the operation to long
        /// before the shift.
        /// </summary>
        protected string Int32ArrayToString(int[] info)
        {
            StringBuilder sb = new StringBuilder(info.Length * 2);
            foreach (int value in info)
            {
                sb.Append(Convert.ToChar(value & 0xFFFF));
                sb.Append(Convert.ToChar((value & 0xFFFF0000) >> 16));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Linear search returning the first entry with a matching port number, or null when none
        /// matches.
        /// </summary>
        private PortDeviceInfo GetPortInfo(int nPortNumber)
        {
            //look up port device info matching number 
            for (int nItem = 0; nItem < m_PortDeviceInfoList.Count; nItem++)
            {
                PortDeviceInfo pdi = (PortDeviceInfo)(m_PortDeviceInfoList[nItem]);
                if (pdi.PortNumber == nPortNumber)
                    return pdi;
            }
            return null;

        }

        /// <summary>
        /// Same search over the device parameter list, returning the object used for
        /// raw-to-engineering conversion, or null when the port is absent.
        /// </summary>
        private DeviceParameter GetPort(int nPortNumber)
        {
            //look up device parameter item port number
            for (int nItem = 0; nItem < m_DeviceParamList.Count; nItem++)
            {
                DeviceParameter dp = (DeviceParameter)(m_DeviceParamList[nItem]);
                if (dp.PortNumber == nPortNumber)
                    return dp;
            }
            return null;

        }
        #endregion // Private Methods
    }
}
