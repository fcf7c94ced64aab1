#region Using directives

using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

#endregion

namespace LORLEVEX.Model.DPI.CipAccess
{
    /// <summary>
    /// This class will handle routing CIP access messages to PowerFlex 7XX devices.
    /// These messages can be built static and sent through <see cref="SendCipMessage(LORLEVEX.Utilities.Message.CipMessage)"/>.
    /// </summary>
    public class DpiCipAccessClass : DpiModuleData, IDpiCipAccessClass 
    {
        internal const string IDpiCipAccessGuid = "3A46FC56-9E5A-4eb2-A915-A0930252CD3D";

        /// <summary>
        /// Registers the adapter factory once per process, before any instance can look it up in
        /// Initialize.
        /// </summary>
        static DpiCipAccessClass()
        {
            var id = new DataToConnectionId(new Guid(IDpiCipAccessGuid), typeof(DpiMessage).GUID);
            Adapters.ChangingDataToSourceAdapterFactories[id] = new CipAccessLiveAdapterDpiFactory();
        }

        public DpiCipAccessClass()
            : base(new Guid(IDpiCipAccessGuid))
        {
        }

        public override bool IsSupported
        {
            get
            {
                // A device in boot mode never supports CIP access, whatever its extended support
                // bits say.
                if (DpiInterpreter.IsInBootMode(DeviceInfo.SupportBits.Data.Value))
                    return false;

                var extSupport = DeviceInfo.ExtendedSupportBits.ConstantOptions;
                // Supported when any one of the three extended options is present.
                return extSupport.HasFlag(DpiProductExtendedSupportOptions.DeviceLogix) ||
                       extSupport.HasFlag(DpiProductExtendedSupportOptions.SafetyObj) ||
                       extSupport.HasFlag(DpiProductExtendedSupportOptions.CipSafety);
            }
        }

        private IWriteCipMessageAdapter m_writeAdapter;

        protected override Version Initialize(TaskToken token)
        {
            // An unsupported device gets version zero and no write adapter.
            if (!IsSupported)
                return Math2.Version0;

            // If I can resolve the adapter factories for the data guid for this module, then get me a new static adapter for sending single messages.
            var longId = new DataToConnectionId(DataGuid, Connection.PrimaryConnectionType);
            object unbox;
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(longId, out unbox);
            var adapterFactory = unbox as ICipAccessLiveAdapterFactory;
            // If no factory is registered for this connection type, m_writeAdapter stays null and
            // sending fails.
            if (adapterFactory.IsNotNull())
            {
                m_writeAdapter = adapterFactory.GetMessageAdapter(this, token);
            }
            return ObjectVersion;
        }

        /// <summary>
        /// Sends a CIP message to a PowerFlex 7XX device and receives a response.
        /// </summary>
        /// <param name="fullMessage">CIP message to send to device. Path must be pointed to the correct instance on device.</param>
        /// <returns>CIP message response. First byte of message data should be the original message service with 0x80 flag set.</returns>
        public Response<byte[]> SendCipMessage(LORLEVEX.Utilities.Message.CipMessage fullMessage)
        {
            return m_writeAdapter.WriteFullCipMessage(fullMessage);
        }

        /// <summary>
        /// Async call to <see cref="SendCipMessage(CipMessage)"/>.
        /// </summary>
        public void SendCipMessage(LORLEVEX.Utilities.Message.CipMessage fullMessage, object userToken, Action<Response<byte[]>> callback)
        {
            // Runs the write on another thread; the callback is optional and gets the user token
            // set on the response first.
            ThreadInvoker.BeginInvoke(
                (message, token, responseCallback) =>
                {
                    var response = m_writeAdapter.WriteFullCipMessage(message);
                    if (responseCallback.IsNotNull())
                    {
                        response.UserToken = token;
                        responseCallback(response);
                    }
                }, fullMessage, userToken, callback);
        }

        /// <summary>
        /// This module exposes no changing data for any path.
        /// </summary>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;
            return false;
        }

        public override string Description
        {
            get { return Properties.Resources.CipAccess_Description; }
        }

        protected override CacheableObject CloneWithoutData()
        {
            return new DpiCipAccessClass();
        }
   }
}
