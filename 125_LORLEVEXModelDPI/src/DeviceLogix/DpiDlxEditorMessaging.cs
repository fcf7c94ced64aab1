using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.ComMfc;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Logging;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core.UseComm;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
#if !ESCORT

    internal class DpiDlxEditorMessaging : IExmCipComms
    {
        #region Private members

        /// <summary>
        /// The owning c# drive device.
        /// </summary>
        private IDpiDeviceLogixClient m_owner;

        #endregion Private members

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating if the user canceled the last send message operation.
        /// </summary>
        internal bool UserCanceled { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="owner">The owning drive device.</param>
        internal DpiDlxEditorMessaging(IDpiDeviceLogixClient owner)
        {
            m_owner = owner;
            UserCanceled = false;
        }

        #endregion Constructors

        #region Interface: IExmCipComms<Stub implementations>

        /// <summary>
        /// Stub method.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="errorCode">A code to represent the error that occurred. Will 
        /// be used in all errors that are displayed to the user as part of an automated message.</param>
        /// <param name="severity">The error severity, ErrorSeverity enum value.</param>
        /// <param name="helpFile">The full path to a help file if HelpFileSpecified=TRUE.</param>
        /// <param name="topic">The help topic in the help file=HasHelpFile is TRUE.</param>
        /// <param name="url">The URL on the internet location of a help file if HelpFileSpecified=FALSE.</param>
        /// <returns>S_OK (no impact to the device)</returns>
        public HResult ReportError(string message, string errorCode, uint severity, string helpFile, string topic, string url)
        {
            return HResult.Ok;
        }

        /// <summary>
        /// Transmits a DeviceLogix message request and waits for a response.
        /// </summary>
        /// <param name="msgId">ID that identifies the message.</param>
        /// <param name="svcCode">CIP service code.</param>
        /// <param name="classNumber">CIP class.</param>
        /// <param name="instanceNumber">Instance number. Ignored if the attribute included is not true.</param>
        /// <param name="attributeIncluded">Flag indicating whether the attribute should be included.</param>
        /// <param name="attributeNumber">Attribute number se attribute included is TRUE.</param>
        /// <param name="reqDataLen">Length of request data.</param>
        /// <param name="reqData">Pointer to the request data. This data should NOT include the standard bytes. 
        /// Pass the data beginning with Message Request or Data Length.</param>
        /// <param name="maxNumRespDataBytes">
        ///     The maximum number of data bytes to return in the response. 
        ///     This data will not include the standard bytes. 
        ///     The set will begin with Message Reply Data or Data Length. 
        ///     Set to zero to ignore.
        /// </param>
        /// <returns>An HRESULT where S_OK indicates success.</returns>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Required by interface")]
        public HResult TransmitMessage(
            IntPtr msgId,
            byte svcCode,
            uint classNumber,
            uint instanceNumber,
            int attributeIncluded,
            uint attributeNumber,
            ushort reqDataLen,
            IntPtr reqData,
            ushort maxNumRespDataBytes)
        {
            // A user-initiated cancel will be signaled by the progress dialog.  Record this and reset.
            if (UserCanceled)
            {
                UserCanceled = false;
                return HResult.Aborted; // backend treats this error as a cancel.
            }

            UInt32 msgIdUint = (uint)Marshal.ReadInt32(msgId);
            byte[] data = new byte[reqDataLen];
            Marshal.Copy(reqData, data, 0, reqDataLen);

            if (Logger.Instance.IsDebugEnabled)
            {
                const string FORMAT =
                    "Editor called TransmitMessage.  MsgId: {0:X4}\r\nClass: {1:X4}\r\nInstance: {2:X4}\r\nAttribute: {3:X4}\r\nData: {4}\r\n";
                Logger.Instance.Debug(string.Format(CultureInfo.InvariantCulture, FORMAT, msgIdUint,
                    classNumber, instanceNumber, attributeNumber, data.ToByteString()));
            }

            // This data should NOT include the standard bytes. 
            // Pass the data beginning with Message Request or Data Length
            CipMessage cipMsg = CreateCipMessageStruct(svcCode, classNumber, instanceNumber,
                attributeIncluded == 0, attributeNumber, data);

            // Logging
            if (Logger.Instance.IsDebugEnabled)
            {
                const string FORMAT2 = 
                    "Calling SendDlxMessage.  MsgId: {0}\r\nCIP Message: {1}\r\n";
                Logger.Instance.Debug(string.Format(
                    CultureInfo.InvariantCulture, FORMAT2, 
                    msgIdUint, cipMsg.ToArray().ToByteString()));
            }

            // Initiate any custom client messaging
            if (m_owner.CanSendNativeCipMessages)
            {
                m_owner.SendDlxMessage(cipMsg, msgIdUint, TransmitCallbackHandlerCipNative);
            }
            else
            {
                m_owner.SendDlxMessage(cipMsg, msgIdUint, TransmitCallbackHandlerCipAccess);
            }

            return HResult.Ok;
        }

        private void TransmitCallbackHandlerCipAccess(Response<byte[]> resp)
        {
            var respData = resp.Data;

            UInt32 msgIdUint = (UInt32)resp.UserToken;
            MessageResponseData messageResponse;
            if (!resp.Result.IsSuccess())
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error(resp.Result);
                }
                //Create an error response manually.
                messageResponse = new MessageResponseData(
                    msgIdUint,
                    11,
                    (byte)0,  //Num response bytes
                    new byte[0],
                    (ushort)1,
                    (ushort)1,
                    resp.Result.Message);
                m_owner.DlxPlugin.SetMessageResponse(messageResponse);
                return;
            }
            //Check for reply data
            if (respData.Length == 0)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("TransmitCallbackHandler - Response returned no data");
                }
            }
            // Log the received bytes
            if (Logger.Instance.IsDebugEnabled)
            {
                const string FORMAT = 
                    "TransmitCallbackHandler - MsgId: {0}\r\nFull Response Data: {1}\r\n";

                Logger.Instance.Debug(string.Format(
                    CultureInfo.InvariantCulture, FORMAT,
                    msgIdUint, respData.ToByteString()));
            }

            // Fill out the response data structure for the Editor 
            messageResponse = GenerateMessageResponseCipAccess(msgIdUint, respData);

            // Log any CIP errors
            if(messageResponse.Status != 0 && Logger.Instance.IsDebugEnabled)
            {
                Logger.Instance.Debug(string.Format(
                    CultureInfo.CurrentCulture,
                    "TransmitCallbackHandler - Cip Error Returned\r\n " +
                    " Status: {0}\r\n CIP General Error: {1:X}\r\n " +
                    " CIP Addition Error: {2:X}", 
                    messageResponse.ErrString,
                    messageResponse.CipGenErrCode,
                    messageResponse.CipAddErrCode));
            }

            // Pass the data to the editor
            m_owner.DlxPlugin.SetMessageResponse(messageResponse);
        }

        private void TransmitCallbackHandlerCipNative(Response<byte[]> resp)
        {
            var respData = resp.Data;

            UInt32 msgIdUint = (UInt32)resp.UserToken;

            // Log the received bytes
            if (Logger.Instance.IsDebugEnabled)
            {
                const string FORMAT = 
                    "TransmitCallbackHandlerCipNative - MsgId: {0}\r\nFull Response Data: {1}\r\n";

                Logger.Instance.Debug(string.Format(
                    CultureInfo.InvariantCulture, FORMAT,
                    msgIdUint, respData.ToByteString()));
            }

            // Check for transaction errors
            if (!resp.Result.IsSuccess())
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error(resp.Result);
                }
                //Create an error response manually.
                MessageResponseData messageResponse;

                var cipRes = resp.Result as CipResult;

                // Careful with this.  It is always retrieve the additional error code.
                // However the message will not always have this.  This works for SetUserTag,
                // but will fail differently for other messages probably.
                if (cipRes != null)
                {
                    ushort additionalStatus = 0xFFFF;
                    if (cipRes.AdditionalStatus != null && cipRes.AdditionalStatus.Length != 0)
                    {
                        if (cipRes.AdditionalStatus.Length == 1)
                        {
                            additionalStatus = cipRes.AdditionalStatus[0];
                        }
                        else
                        {
                            additionalStatus = BitConverter.ToUInt16(cipRes.AdditionalStatus, 0);
                        }
                    }

                    if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.DebugFormat(
                            CultureInfo.InvariantCulture,
                            "CipResult - General Status = 0x{0}, Additional Status = 0x{1}", new object[] {
                            Math2.ToHexString(cipRes.GeneralStatus),
                            Math2.ToHexString(additionalStatus) });
                    }

                    // Create MessageResponse message
                    messageResponse = new MessageResponseData(
                        msgIdUint,
                        12,
                        (byte)0,  //Num response bytes
                        new byte[0],
                        (ushort)cipRes.GeneralStatus,
                        additionalStatus,
                        resp.Result.Message);
                }
                else
                {
                    if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.Debug("NOT using CipResult data");
                    }

                    // Create MessageResponse message
                    messageResponse = new MessageResponseData(
                        msgIdUint,
                        11,
                        (byte)0,  //Num response bytes
                        new byte[0],
                        (ushort)1,
                        (ushort)1,
                        resp.Result.Message);
                }
                m_owner.DlxPlugin.SetMessageResponse(messageResponse);
                return;
            }

            // Fill out the response data structure for the Editor 
            MessageResponseData messageResponse2 = GenerateMessageResponseCipNative(msgIdUint, respData);

            // Log any CIP errors
            if (Logger.Instance.IsDebugEnabled)
            {
                const string FORMAT = 
                    "TransmitCallbackHandler - MsgId: {0}\r\nResponse to Editor: {1}\r\n";

                Logger.Instance.Debug(string.Format(
                    CultureInfo.InvariantCulture, FORMAT,
                    msgIdUint, messageResponse2.ResponseData.ToByteString()));
            }

            // Pass the data to the editor
            m_owner.DlxPlugin.SetMessageResponse(messageResponse2);
        }

        public static MessageResponseData GenerateMessageResponseCipNative(uint messageId, byte[] responseData)
        {
            if (Logger.Instance.IsDebugEnabled)
            {
                Logger.Instance.Debug("Generating response for Editor using native CIP messaging");
            }

            // Fill out the response data structure for the Editor 
            // When using native comms, we return to the client the raw response bytes.  
            // The editor will handle interpreting it.
            return new MessageResponseData(
                messageId,
                0,
                (byte)responseData.Length,
                responseData,
                (ushort)0xFFFF,
                (ushort)0xFFFF,
                string.Empty);
        }

        public static MessageResponseData GenerateMessageResponseCipAccess(uint messageId, byte[] responseData)
        {
            if (Logger.Instance.IsDebugEnabled)
            {
                Logger.Instance.Debug("Generating response for Editor using CIP Access object messaging");
            }

            // Fill out the response data structure for the Editor 
            int len = responseData.Length;
            if (len == 0)
            {
                // No reply data attached
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("GenerateMessageResponseCipAccess - Message response contains no data.");
                }
                // No error, but alert that the complete response was not transmitted...
                return new MessageResponseData(
                    messageId,
                    (uint)(0),
                    (byte)0,  //Num response bytes
                    new byte[0],
                    (ushort)0xFFFF,
                    (ushort)0xFFFF,
                    string.Empty);
            }

            uint Status = responseData[0];
            ushort cipGenErrCode = 0xFFFF;
            ushort cipAddErrCode = 0xFFFF;
            string errStr = string.Empty;
            byte stdBytesUsed = 1;
            switch (Status)
            {
                case 0x01: // Success
                    Status = 0; // Similar but fallout assumes this is where the error bit lies
                    break;
                case 0x80: // Error Response from DPI Device
                    if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.Debug("GenerateMessageResponseCipAccess - Error 0x80 Happened Here.");
                    }
                    Status = 12; // would also like to use 14, but DeviceServices doesn't handle it.
                    errStr = "Error 0x80";
                    break;

                case 0x81: // Error Response from DPI Device
                    {
                        if (Logger.Instance.IsDebugEnabled)
                        {
                            Logger.Instance.Debug("GenerateMessageResponseCipAccess - Error 0x81 Happened Here.");
                        }
                        if (len < 3)
                        {
                            if (Logger.Instance.IsErrorEnabled)
                            {
                                Logger.Instance.Error("GenerateMessageResponseCipAccess - Unexpected data size for 0x81 error case");
                            }

                            // No error, but alert that the complete response was not transmitted...
                            return new MessageResponseData(
                                messageId,
                                0,
                                (byte)0,  //Num response bytes
                                new byte[0],
                                (ushort)0xFFFF,
                                (ushort)0xFFFF,
                                string.Empty);
                        }
                        Status = 12; // would also like to use 14, but DeviceServices doesn't handle it.
                        cipGenErrCode = responseData[1];
                        cipAddErrCode = responseData[2];
                        errStr = "Error 0x81";
                        stdBytesUsed += 2;
                        break;
                    }
                default:
                    Status = 0;
                    break;
            }

            byte[] respData;
            if (stdBytesUsed >= len)
            {
                respData = new byte[0];
                len = 0;
            }
            else
            {
                len -= stdBytesUsed;
                respData = new byte[len];
                Array.Copy(responseData, stdBytesUsed, respData, 0, len);
            }

            // Fill out the response data structure for the Editor...
            return new MessageResponseData(
                messageId,
                (uint)(Status),
                (byte)len,  // # response bytes
                respData,
                cipGenErrCode,
                cipAddErrCode,
                errStr);
        }

        #endregion Interface: IExmCipComms<Stub implementations>

        #region Private helper functions

        /// <summary>
        /// Create CIP message structure
        /// </summary>
        /// <param name="svcCode"></param>
        /// <param name="classNumber"></param>
        /// <param name="instanceNumber"></param>
        /// <param name="ignoreAttribute"></param>
        /// <param name="attributeNumber"></param>
        /// <param name="msgBytes"></param>
        private CipMessage CreateCipMessageStruct(
            byte svcCode,
            uint classNumber,
            uint instanceNumber,
            bool ignoreAttribute,
            uint attributeNumber,
            byte[] msgBytes)
        {
            var cipMsg = new CipMessage();

            cipMsg.ServiceNumber = svcCode;
            if (ignoreAttribute)
            {
                cipMsg.IOI = CipMessage.CreateIoi(classNumber, instanceNumber, true);
            }
            else
            {
                cipMsg.IOI = CipMessage.CreateIoi(classNumber, instanceNumber, attributeNumber, true);
            }
            cipMsg.ServiceData = msgBytes;

            return cipMsg;
        }

        #endregion Private helper functions

        #region Unused methods

        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Required by interface")]
        public HResult TransmitMessageNoAbort(
            IntPtr msgId,
            byte svcCode,
            uint classNumber,
            uint instanceNumber,
            int attributeIndluded,
            uint attributeNumber,
            ushort reqDataLen,
            IntPtr reqData,
            ushort maxNumRespDataBytes)
        {
            UInt32 msgIdUint = (uint)Marshal.ReadInt32(msgId);

            byte[] data = new byte[reqDataLen];
            Marshal.Copy(reqData, data, 0, reqDataLen);

            if (Logger.Instance.IsDebugEnabled)
            {
                const string FORMAT =
                    "Editor called TransmitMessageNoAbort.  MsgId: {0:X4}\r\n" +
                    "Class: {1:X4}\r\nInstance: {2:X4}\r\nAttribute: {3:X4}\r\nData: {4}\r\n";

                Logger.Instance.Debug(string.Format(CultureInfo.InvariantCulture, FORMAT, msgIdUint,
                    classNumber, instanceNumber, attributeNumber, data.ToByteString()));
            }

            // Sort out data
            CipMessage cipMsg = CreateCipMessageStruct(svcCode, classNumber, instanceNumber,
                (attributeIndluded == 0), attributeNumber, data);

            if (Logger.Instance.IsDebugEnabled)
            {
                const string FORMAT2 = 
                    "Calling SendDlxMessage.  MsgId: {0}\r\nCIP Message: {1}\r\n";

                Logger.Instance.Debug(string.Format(
                    CultureInfo.InvariantCulture, FORMAT2,
                    msgIdUint, cipMsg.ToArray().ToByteString()));
            }

            if (m_owner.CanSendNativeCipMessages)
            {
                m_owner.SendDlxMessage(cipMsg, msgIdUint, TransmitCallbackHandlerCipNative);
            }
            else
            {
                m_owner.SendDlxMessage(cipMsg, msgIdUint, TransmitCallbackHandlerCipAccess);
            }

            return HResult.Ok;
        }

        #endregion Unused methods
    }

    [Guid("67F0C8CB-39D4-4601-A1FC-57E48BD16731")]
    [ClassInterface(ClassInterfaceType.None)]
    internal class DpiDlxProgress : IDlxProgressDlg
    {
        #region Private members

        // Set based on values passed from client.
        private uint m_rangeMin = 0;
        private uint m_rangeMax = 0;
        private uint m_currentPos = 0;
        private string m_message = string.Empty;
        private string m_title = "DeviceLogix";

        private IDpiDeviceLogixClient m_owner;


        ///<summary>
        /// Private event for Editor operation started.
        /// </summary>
        private WeakEvent<EventArgs> m_editorOperationStartedEvent =
            new WeakEvent<EventArgs>();

        /// <summary>
        /// Private event for Editor operation finished.
        /// </summary>
        private WeakEvent<EventArgs> m_editorOperationFinishedEvent =
            new WeakEvent<EventArgs>();

        #endregion Private members

        #region Properties

        /// <summary>
        /// Gets data passed by the owner to interact with the dialog.
        /// </summary>
        public TaskToken TaskData { get; set; }

        /// <summary>
        /// Gets the updated data set.
        /// </summary>
        public UpdatedDataSet Updater { get; set; }

        #endregion Properties

        #region Events

        /// <summary>
        /// Event for Editor operation started.
        /// </summary>
        public event EventHandler<EventArgs> EditorOperationStartedEvent
        {
            [DebuggerStepThrough]
            add
            {
                m_editorOperationStartedEvent.Add(value);
            }
            [DebuggerStepThrough]
            remove
            {
                m_editorOperationStartedEvent.Remove(value);
            }
        }

        /// <summary>
        /// Event for Editor operation finished.
        /// </summary>
        public event EventHandler<EventArgs> EditorOperationFinishedEvent
        {
            [DebuggerStepThrough]
            add
            {
                m_editorOperationFinishedEvent.Add(value);
            }

            [DebuggerStepThrough]
            remove
            {
                m_editorOperationFinishedEvent.Remove(value);
            }
        }

        #endregion Events

        #region Constructors

        /// <summary>
        /// Instantiates the progress dialog and assigns both a drive device object and a
        /// unique identifier.
        /// </summary>
        /// <param name="owner">An reference to the drive instance that this
        /// progress dialog belongs to.</param>
        public DpiDlxProgress(IDpiDeviceLogixClient owner)
        {
            TaskData = null;

            m_rangeMin = 0;
            m_rangeMax = 0;
            m_currentPos = 0;
            m_message = string.Empty;
            m_title = "DeviceLogix";

            m_owner = owner;
        }

        #endregion Constructors

        /// <summary>
        /// Gets the position. 
        /// <remarks>
        /// This returns the stored position set by SetPos. It does
        /// not access the position of the progress bar control.
        /// </remarks> 
        /// </summary>
        public HResult GetPosition(out uint position)
        {
            position = m_currentPos;
            return HResult.Ok;
        }

        /// <summary>
        /// Gets the full range set as the minimum and maximum values. 
        /// </summary>
        public HResult GetRange(out uint min, out uint max)
        {
            min = m_rangeMin;
            max = m_rangeMax;
            return HResult.Ok;
        }

        /// <summary>
        /// Hides the progress dialog.
        /// <remarks>
        /// If the dialog is modal, calling Hide will inform DeviceLogix 
        /// that the process has finished while the progress is showing, 
        /// eg if the process is cancelled by the user. If Hide is not called, 
        /// DeviceLogix will not continue with other work.
        /// </remarks> 
        /// </summary>
        public HResult Hide()
        {
            TaskData = null;
            if (m_owner.IsMyEditorLaunched)
            {
                m_editorOperationFinishedEvent.Invoke(this, EventArgs.Empty);
            }
            return HResult.Ok;
        }

        /// <summary>
        /// Sets the text in the progress bar's title bar. 
        /// </summary>
        public HResult SetCaption(string title)
        {
            m_title = title;
            return HResult.Ok;
        }

        /// <summary>
        /// Sets the text to display on the progress dialog.
        /// </summary>
        public HResult SetMessage(string message)
        {
            // The new message is sent to the running task.
            // The Task provides the task delegate with the Progress<T> object it creates.
            m_message = message;
            if (TaskData != null)
            {
                TaskData.Progress.Report(message);
            }
            return HResult.Ok;
        }

        /// <summary>
        /// Sets the current progress bar position.
        /// </summary>
        public HResult SetPosition(uint position)
        {
            m_currentPos = position;
            if (TaskData != null)
            {
                //ReportProgress() accepts a percentage value [0.0 - 1.0]
                TaskData.Progress.Report(1.0 * (position / (double)(m_rangeMax - m_rangeMin)), m_message);
            }
            return HResult.Ok;
        }

        /// <summary>
        /// Sets the range (both minimum and maximum) of the progress control.
        /// </summary>
        public HResult SetRange(uint min, uint max)
        {
            m_rangeMin = min;
            m_rangeMax = max;
            return HResult.Ok;
        }

        /// <summary>
        /// Initializes the task dialog, if necessary, and sets it up to tell the user 
        /// that a potentially lengthy operation is in progress.
        /// </summary>
        public HResult Show(IntPtr parentHwnd)
        {
            if (TaskData == null)
            {
                ShowNewProgressDialog(parentHwnd);
            }
            return HResult.Ok;
        }

        /// <summary>
        /// Shows the progress dialog if not already visible.
        /// </summary>
        /// <param name="parentHwnd">Handle to window which owns the Progress Dialog.</param>
        private void ShowNewProgressDialog(IntPtr parentHwnd)
        {
            if (m_owner.IsMyEditorLaunched)
            {
                m_editorOperationStartedEvent.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Advances the progress dialog by one increment (user canceled).
        /// </summary>
        public HResult Step()
        {
            TaskToken token = this.TaskData;
            if (token.IsNull())
            {
                return HResult.Ok;
            }
            m_currentPos++;
            if (token.IsCancellationRequested)
            {
                ((DpiDlxEditorMessaging)m_owner.CommAccess).UserCanceled = true;
            }
            token.Progress.Report(1.0 * (m_currentPos / (double)(m_rangeMax - m_rangeMin)), m_message);
            return HResult.Ok;
        }
    }
#endif
}
