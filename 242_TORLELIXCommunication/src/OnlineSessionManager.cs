/*
 * Keeps one online session and one pipe server per device id, and resolves the active pair through
 * the device data manager's active device id. CreateOnlineSession first refreshes the enterprise
 * flag. It then builds a name from the device id and the current tick count, and registers a new
 * server if the device has none. It returns the device's existing session, or creates a session
 * and wires the new server's ConnectionClosed event to it. CleanUp disposes whatever sessions and
 * servers implement IDisposable and empties both maps.
 */
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.PipeBase;
using TORLELIX.PipeServer;
using TORLELIX.Utility;
using TORLELIX.ServicesProvider;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace TORLELIX.Communication
{
    public class OnlineSessionManager : IOnlineSessionManager
    {
        private static GSRLogger logger_;
        /// <summary>
        /// Sessions keyed by device id, created on first use through the OnlineSessions property.
        /// </summary>
        private Dictionary<string, IOnlineSession> onlineSessions_;
        /// <summary>
        /// Pipe servers keyed by the same device id as the sessions.
        /// </summary>
        private Dictionary<string, IPipeServer> servers_;
        /// <summary>
        /// Starts true but is overwritten in the constructor and again on each CreateOnlineSession
        /// call.
        /// </summary>
        private bool isRsLinxEnterprise_ = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    // Called inside this class's property getter, so the declaring type resolves
                    // to this class.
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }
        #region Constructor
        public OnlineSessionManager()
        {
            UpdateRsLinxType();
        }

        #endregion

        #region private member variable
        private Dictionary<string, IOnlineSession> OnlineSessions
        {
            get
            {
                if (onlineSessions_ == null)
                {
                    onlineSessions_ = new Dictionary<string, IOnlineSession>();
                }
                return onlineSessions_;
            }
        }

        private Dictionary<string, IPipeServer> Servers
        {
            get
            {
                if (servers_ == null)
                {
                    servers_ = new Dictionary<string, IPipeServer>();
                }
                return servers_;
            }
        }
        #endregion

        #region properties
        protected IDeviceDataManager DataMgr
        {
            get
            {
                // Looked up on every access, and the as cast yields null if the registered service
                // is not an IDeviceDataManager.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            }
        }
        #endregion
        #region IOnlineSessionManager Implementation

        public IOnlineSession ActiveSession
        {
            get
            {
                // Returns null when no data manager is registered or the active device has no
                // session yet.
                if (DataMgr != null && OnlineSessions.ContainsKey(DataMgr.ActiveDeviceId))
                {
                    return OnlineSessions[DataMgr.ActiveDeviceId];
                }
                return null; // None
            }
        }

        public IPipeServer ActiveServer
        {
            get
            {
                if (DataMgr != null && Servers.ContainsKey(DataMgr.ActiveDeviceId))
                {
                    return Servers[DataMgr.ActiveDeviceId];
                }
                return null; // None
            }
        }

        /// <summary>
        /// Create an online session for a given device
        /// </summary>
        /// <param name="metaData"></param>
        /// <returns></returns>
        public IOnlineSession CreateOnlineSession(IDeviceMetaData metaData)
        {
            UpdateRsLinxType();
            string name;
            if (metaData != null)
            {
                // The same name is given to the new server and the new session, and the ticks keep
                // it distinct between calls, e.g. device id "Dev" and 12345 ticks give "Dev12345".
                name = string.Format("{0}{1}", metaData.DeviceId, DateTime.Now.Ticks);
            }
            else
            {
                throw new GsrException(
                GetType().ToString(),
                "MetaData is null");
            }

            IPipeServer pipeServer = null;
            // A server is created only for a device without one; otherwise pipeServer stays null
            // and no event wiring happens below.
            if (!Servers.ContainsKey(metaData.DeviceId))
            {
                pipeServer = new Server(name);
                Servers.Add(metaData.DeviceId, pipeServer);
            }

            // A device that already has a session gets that same instance back, and no second
            // session is created.
            if (OnlineSessions.ContainsKey(metaData.DeviceId))
            {
                return OnlineSessions[metaData.DeviceId];
            }

            IOnlineSession session = new OnlineSession(metaData, name);
            OnlineSessions.Add(metaData.DeviceId, session);

            if (pipeServer != null)
            {
                // Removing the handler before adding it keeps the session from being subscribed
                // twice.
                pipeServer.ConnectionClosed -= session.OnConnectonClosed;
                pipeServer.ConnectionClosed += session.OnConnectonClosed;
            }

            return session;
        }

        public void CleanUp()
        {
            foreach (IOnlineSession session in OnlineSessions.Values)
            {
                IDisposable disposable = session as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }

            // The maps are cleared only after the loops, because changing a Dictionary while
            // enumerating it throws.
            OnlineSessions.Clear();

            foreach (IPipeServer srv in Servers.Values)
            {
                IDisposable disposable = srv as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }

            Servers.Clear();
        }

        /// <summary>
        /// Returns the value read at the last refresh, in the constructor or the latest
        /// CreateOnlineSession.
        /// </summary>
        public bool IsRsLinxEnterprise()
        {
            return isRsLinxEnterprise_;
        }
        #endregion
        private void UpdateRsLinxType()
        {
            isRsLinxEnterprise_ = CCWRegUtilities.IsRsLinxEnterprise();
            Logger.DebugFormat("RSLinx is updated to enterprise: {0}", isRsLinxEnterprise_);
        }
    }
}
