/*
 * Per-client front end to DeviceLogixSingleton. Construction registers the client info with the
 * singleton and keeps the returned id, and almost every operation forwards to the singleton with
 * that id. It also links editor-open state in both directions. A global change is copied into this
 * client's info, and this client's editor closing is reported back to the singleton.
 * GetCipMessagesConfigData adds local parsing of padded configuration bytes into CIP messages.
 * Dispose queues removal of the event links and the singleton registration.
 */
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace LORLEVEX.Utilities.DeviceLogix
{
    public sealed class DeviceLogixPlugin : IDeviceLogixAccess, IDisposable
    {
        /// <summary>
        /// Id returned by the singleton at registration; every forwarded call identifies this
        /// client with it.
        /// </summary>
        Guid m_clientId;

        public IDeviceLogixClientInfo ClientAccess { get; }

        public DeviceLogixPlugin(IDeviceLogixClientInfo clientInfo)
        {
            Contract.Requires(clientInfo != null);
            ClientAccess = clientInfo;
            //Register this client with the singleton
            m_clientId = DeviceLogixSingleton.Instance.RegisterDlxClient(clientInfo);

            //Register with the events
            DeviceLogixSingleton.Instance.GlobalEditorOpenChanged += Instance_GlobalEditorOpenChanged;
            // Subscribes after registration so the singleton already knows this client when either
            // event can arrive. The initial state is then seeded from the singleton, since a
            // global change made before this point would otherwise be missed.
            ClientAccess.ClientSite.EditorOpenChanged += ClientSite_EditorOpenChanged;

            //Set the state for this instance
            ClientAccess.SetEditorLaunchedState(DeviceLogixSingleton.Instance.IsAnEditorLaunched);
        }

        /// <summary>
        /// Only a close is reported to the singleton; an open on this client's site is not
        /// forwarded from here.
        /// </summary>
        void ClientSite_EditorOpenChanged(object sender, DlxOpenEventArgs e)
        {
            if (!e.IsEditorOpen)
                DeviceLogixSingleton.Instance.SetNotifyEditorClosed();
        }

        /// <summary>
        /// Copies the global editor-open flag into this client's info, so every registered plugin
        /// mirrors whether any editor is open.
        /// </summary>
        void Instance_GlobalEditorOpenChanged(object sender, DlxOpenEventArgs e)
        {
            ClientAccess.SetEditorLaunchedState(e.IsEditorOpen);
        }

        /// <summary>
        /// Get the capabilities
        /// </summary>
        /// <returns></returns>
        public Response<byte[]> UploadDeviceLogixCapabilities()
        {
            return DeviceLogixSingleton.Instance.UploadDeviceLogixCapabilities(m_clientId);
        }

        /// <summary>
        /// Generates an hlp blob
        /// </summary>
        /// <param name="performUpload">True if the device's HLP data should be obtained</param>
        /// <returns></returns>
        public Response<byte[]> GetDeviceLogixHlpData(bool performUpload)
        {
            return DeviceLogixSingleton.Instance.GetDeviceLogixHlpData(m_clientId, performUpload);
        }
        
        public Response<byte[]> GetPaddedConfigDataFromHlpBlob(byte[] hlpBlobToConvert)
        {
            return DeviceLogixSingleton.Instance.GetPaddedConfigData(m_clientId, hlpBlobToConvert);
        }
        
        /// <summary>
        /// Parses the padded config data of an HLP blob into CIP messages
        /// </summary>
        /// <param name="hlpBlobToConvert"></param>
        /// <returns></returns>
        public Response<List<CipMessage>> GetCipMessagesConfigData(byte[] hlpBlobToConvert)
        {
            // Failures from the conversion are carried over into the list-typed response
            // unchanged.
            var response = GetPaddedConfigDataFromHlpBlob(hlpBlobToConvert);
            if (!response.Result.IsSuccess())
                return new Response<List<CipMessage>>(response);
            byte[] paddedData = response.Data;
            // No data at all is reported as its own error, distinct from malformed data.
            if (paddedData.Length == 0)
                return new Response<List<CipMessage>>(new Result("GetCipMessagesConfigData got 0 bytes for padded config data", Properties.Resources.InvalidDeviceLogixProgramData, Properties.Resources.NoDataWasReturnedFromTheEditor));

            // Each record is one service byte, one path-size byte counting 16-bit words, the path
            // bytes, a 2-byte service-data length, and then the service data. For example, 10 02 a
            // b c d 03 00 x y z gives service 0x10, a 4-byte IOI and 3 bytes of service data, and
            // the cursor advances 1+1+4+2+3 = 11.
            int cursor = 0;
            bool isValid = true;
            List<CipMessage> retVal = new List<Message.CipMessage>();
            while (cursor < paddedData.Length)
            {
                CipMessage message = new Message.CipMessage();
                // At least the service and path-size bytes must remain, or the trailing bytes form
                // a truncated record.
                if (paddedData.Length - cursor < 2)
                {
                    isValid = false;
                    break;
                }
                message.ServiceNumber = paddedData[cursor++];
                int msgPathSize = paddedData[cursor++] * 2;
                // The bounds check includes the 2 length bytes that follow the path, so the
                // ToUInt16 read below stays in range.
                if (paddedData.Length < cursor + msgPathSize + 2)
                {
                    isValid = false;
                    break;
                }
                message.IOI = new byte[msgPathSize];
                Array.Copy(paddedData, cursor, message.IOI, 0, msgPathSize);
                cursor += msgPathSize;
                // BitConverter uses the machine's byte order, which on little-endian hosts reads
                // 03 00 as 3.
                ushort serviceDataSize = BitConverter.ToUInt16(paddedData, cursor);
                cursor += 2;
                // Any truncated record makes the whole parse fail. Messages already parsed are
                // discarded rather than returned as a partial list.
                if (paddedData.Length < cursor + serviceDataSize)
                {
                    isValid = false;
                    break;
                }
                message.ServiceData = new byte[serviceDataSize];
                Array.Copy(paddedData, cursor, message.ServiceData, 0, serviceDataSize);
                cursor += serviceDataSize;
                retVal.Add(message);
            }
            if (isValid)
                return new Response<List<CipMessage>>(retVal, DateTime.UtcNow);
            //If we're here, we had an invalid packet
            return new Response<List<CipMessage>>(new Result("GetCipMessagesConfigData has invalid data - from parsing", Properties.Resources.InvalidDeviceLogixProgramData, Properties.Resources.InvalidDataFormatReturned));
        }

        /// <summary>
        /// Launches the DeviceLogix Editor
        /// </summary>
        /// <param name="editorState">The editor mode</param>
        /// <param name="callback">The call back to signal completion</param>
        public void LaunchDeviceLogixEditor(DeviceLogixEditorState editorState, Action<Response> callback)
        {
            // The outcome arrives through callback rather than a return value.
            DeviceLogixSingleton.Instance.LaunchDeviceLogixEditor(m_clientId, editorState, callback);
        }
        
        /// <summary>
        /// Provides the requested data to the plugin
        /// </summary>
        /// <param name="responseData"></param>
        public void SetMessageResponse(MessageResponseData responseData)
        {
            DeviceLogixSingleton.Instance.SetMessageResponse(responseData, m_clientId);
        }

        /// <summary>
        /// Determines if the HLP blob is the same as the default configuration
        /// </summary>
        /// <param name="hlpToCompare"></param>
        /// <returns></returns>
        public Response<bool> CompareToDefault(byte[] hlpToCompare)
        {
            return DeviceLogixSingleton.Instance.CompareToDefault(m_clientId, hlpToCompare);
        }

        /// <summary>
        /// Compares two dlx blobs and indicates the result
        /// </summary>
        /// <param name="sourceHlpData"></param>
        /// <param name="targetHlpData"></param>
        /// <returns></returns>
        public Response<CompareResult> CompareToTarget(byte[] sourceHlpData,
            byte[] targetHlpData)
        {
            return DeviceLogixSingleton.Instance.CompareToTarget(m_clientId, sourceHlpData, targetHlpData);
        }

        /// <summary>
        /// Provides the data to the plugin
        /// </summary>
        /// <param name="hlpData"></param>
        /// <returns></returns>
        public Result DownloadDeviceLogixHlpData(byte[] hlpData)
        {
            return DeviceLogixSingleton.Instance.DownloadDeviceLogixHlpData(m_clientId, hlpData);
        }

        /// <summary>
        /// Closes the DeviceLogix Editor
        /// </summary>
        public Result CloseDeviceLogixEditor()
        {
            return DeviceLogixSingleton.Instance.CloseDeviceLogixEditor(m_clientId);
        }

        public Response<bool> VerifyEditorConfiguration()
        {
            return DeviceLogixSingleton.Instance.VerifyEditorConfiguration(m_clientId);
        }

        public Result LoadUserProgram(bool online)
        {
            return DeviceLogixSingleton.Instance.LoadUserProgram(m_clientId, online);
        }

        public Response<ConfigProperties> GetConfigProperties(bool isOnline)
        {
            return DeviceLogixSingleton.Instance.GetConfigProperties(m_clientId, isOnline);
        }

        public Result SetConfigProperties(ConfigProperties properties, bool isOnline)
        {
            return DeviceLogixSingleton.Instance.SetConfigProperties(m_clientId, properties, isOnline);
        }

        public Response<LogicEnabledStatus> GetLogicEnable()
        {
            return DeviceLogixSingleton.Instance.GetLogicEnable(m_clientId);
        }

        public Response<LogicEnabledStatus> SetLogicEnable(LogicEnabledStatus value)
        {
            return DeviceLogixSingleton.Instance.SetLogicEnable(m_clientId, value);
        }
        public Result ClearEditorType()
        {
            return DeviceLogixSingleton.Instance.ClearEditorType(m_clientId);
        }

        ~DeviceLogixPlugin()
        {
            Dispose();
        }

        public void Dispose()
        {
            // Unregistration is queued through ThreadInvoker.BeginInvoke rather than run inline,
            // and finalization is then suppressed so the finalizer does not queue it a second
            // time.
            if (m_clientId != null)
                LORLEVEX.Utilities.ThreadInvoker.BeginInvoke(new Action(UnregisterDlxClient));
            GC.SuppressFinalize(this);
        }

        void UnregisterDlxClient()
        {
            
            // The editor is closed while the id is still registered, because
            // CloseDeviceLogixEditor goes through the singleton with m_clientId; the event unhooks
            // and unregistration follow.
            if(ClientAccess.IsMyEditorLaunched)
                CloseDeviceLogixEditor();
            DeviceLogixSingleton.Instance.GlobalEditorOpenChanged -= Instance_GlobalEditorOpenChanged;
            ClientAccess.ClientSite.EditorOpenChanged -= ClientSite_EditorOpenChanged;
            DeviceLogixSingleton.Instance.UnregisterDlxClient(m_clientId);
        }   
    }
}
