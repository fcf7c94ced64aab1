/*
 * A scan task that asks the online session whether its connected status is still valid. If it is
 * not, the task logs the fact, disconnects from the device and then raises the session's
 * connection-lost notification.
 */
using System;

using NORSAREX.Device.Interfaces.Comm;
using NORSAREX.Logger;

namespace NORSAREX.Comms.ScanTasks
{
    class CheckConnectionTask : IScannableTask
    {
        private IOnlineSession OnlineSession { get; set; }

        public CheckConnectionTask(IOnlineSession onlineSession)
        {
            if (onlineSession == null)
            {
                throw new ArgumentNullException("onlineSession");
            }

            OnlineSession = onlineSession;
        }

        #region IScannableTask Members

        public void Execute()
        {
            bool isValid= OnlineSession.ValidateConnectedStatus();

            if (!isValid)
            {
                LcLogger.Debug(ToString(), "The connection status is not valid and will disconnect from the device now.");
                // Disconnect runs before the connection-lost notification, so anything reacting to
                // that notification runs after the session has disconnected.
                OnlineSession.DisconnectFromDevice(false);
                OnlineSession.OnConnectionLost();
            }
        }

        public string FriendlyName
        {
            get
            {
                // Only the type name is used, so every instance reports the same friendly name.
                return GetType().Name;
            }
        }

        #endregion
    }
}
