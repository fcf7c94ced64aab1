/*
 * Gathers online sessions and turns each session's IsOnlineChanged event into a
 * DeviceOnlineChanged event that carries the device id and the new state. Registering subscribes
 * to a session, and unregistering or Cleanup detaches it, so handlers stay attached only for
 * sessions in the list. GetOnlineDeviceId polls the same list.
 */
using System;
using System.Collections.Generic;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.Comm;
using NORSAREX.Logger;

namespace NORSAREX.Device.DataManager
{
    /// <summary>
    /// It monitors every registered online sessions and raises events when the status has changed.
    /// </summary>
    public class OnlineStatusMonitor : IOnlineStatusMonitor, ICleanable
    {
        #region IOnlineStatusMonitor

        /// <summary>
        /// It raises the event when the status of device has changed.
        /// </summary>
        public event EventHandler<DeviceOnlineChangedEventArgs> DeviceOnlineChanged;

        /// <summary>
        /// Sessions in registration order; each appears at most once, because RegisterOnlineSession
        /// skips any already contained.
        /// </summary>
        private List<IOnlineSession> OnlineSessionList { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public OnlineStatusMonitor()
        {
            OnlineSessionList = new List<IOnlineSession>();
        }

        public void RegisterOnlineSession(IOnlineSession onlineSession)
        {
            if (onlineSession == null) throw new System.ArgumentNullException("onlineSession");

            if (OnlineSessionList.Contains(onlineSession))
            {
                LcLogger.InfoFormat(ToString(), "Online session #{0} has already been registered.", onlineSession.DeviceId);
                return;
            }

            OnlineSessionList.Add(onlineSession);

            onlineSession.IsOnlineChanged += OnlineSession_IsOnlineChanged;
        }

        public void UnregisterOnlineSession(IOnlineSession onlineSession)
        {
            if (onlineSession == null) throw new ArgumentNullException("onlineSession");

            if (OnlineSessionList.Contains(onlineSession))
            {
                // Detaching before removal keeps a dropped session from raising events through
                // this monitor.
                onlineSession.IsOnlineChanged -= OnlineSession_IsOnlineChanged;

                OnlineSessionList.Remove(onlineSession);
            }
            else
            {
                LcLogger.InfoFormat(ToString(), "Online session #{0} has not been registered.", onlineSession.DeviceId);
            }
        }

        public bool GetOnlineDeviceId(out int deviceId)
        {
            // Returns the first online session in registration order; with none online the result
            // is false and deviceId stays 0.
            deviceId = 0;

            foreach (var session in OnlineSessionList)
            {
                if (!session.IsOnline) continue;
                deviceId = session.DeviceId;
                return true;
            }
            return false;
        }

        #endregion IOnlineStatusMonitor

        #region Event Handlers

        private void OnlineSession_IsOnlineChanged(object sender, IBoolEventArgs e)
        {
            var session = sender as IOnlineSession;
            // Events from senders that are not sessions, or with no arguments, are dropped without
            // notice.
            if (session == null || e == null) return;

            int deviceId = session.DeviceId;
            bool isOnline = e.Data;

            if (DeviceOnlineChanged != null)
            {
                DeviceOnlineChanged.Invoke(this, new DeviceOnlineChangedEventArgs(deviceId, isOnline));
            }
        }

        #endregion Event Handlers

        #region ICleanable

        /// <summary>
        /// Clean up the online sessions.
        /// </summary>
        public void Cleanup()
        {
            // Detaches every handler before clearing the list; sessions can still be registered
            // afterwards.
            foreach (var session in OnlineSessionList)
            {
                session.IsOnlineChanged -= OnlineSession_IsOnlineChanged;
            }

            OnlineSessionList.Clear();
        }

        #endregion ICleanable
    }
}
