/*
 * Tracks one online session for a configuration node and asks the session manager to reconnect
 * that node when its settings change. When built with a node, it subscribes to property changes of
 * every connection parameter and of the node's first resource. A changed resource number or
 * parameter value writes the resource row's ResourceNb field through a project database connection
 * and may then call Reconnect. Disconnect removes those subscriptions, marks the session as not
 * connected and hands it to the manager to stop. Status reads and writes go through a stored
 * status and last update time.
 */
using System;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DataAccess;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public class Isa5OnlineSession : Acf.DeviceManagement.AcfOnlineSession, IIsa5OnlineSession
    {
        DateTime _lastStatusUpdateTime;
        /// <summary>
        /// Stays Offline until SetStatusCore stores a different value.
        /// </summary>
        Acf.Fieldbus.Monitor.AcfOnlineStatus _status = Acf.Fieldbus.Monitor.AcfOnlineStatus.Offline;
        /// <summary>
        /// Gates Reconnect and Disconnect; the constructor sets it true, and only Disconnect sets
        /// it false.
        /// </summary>
        bool _isConnected;
        readonly Isa5OnlineSessionManager _sessionManager;
        readonly IIsa5Configuration _node;
        readonly IAcfCollection<Acf.Control.Network.IAcfConnection> _connections;

        public Isa5OnlineSession(Isa5OnlineSessionManager sessionManager, IIsa5Configuration node = null)
        {
            this._sessionManager = sessionManager;
            this._isConnected = true;
            if (node != null)
            {
                //set port number and network information is modify when edit the RP settings.
                this._node = node;
                // The parameters of all connections are flattened into one sequence; the Cast
                // throws if a connection is not an Isa5Connection.
                foreach (var parameter in (from connection in ((IAcfConnectionCollectionProvider)node).Connections.Cast<Isa5Connection>()
                                           from parameter in connection.ConnectionParameters
                                           select parameter))
                {
                    parameter.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(NodePropertyChanged);
                }
                // Only the first resource is watched; if there is none, or it is not an
                // Isa5Resource, no resource handler is attached.
                var initResouce = ((IAcfResourceCollectionProvider)_node).Resources.FirstOrDefault() as Isa5Resource;
                if (initResouce != null)
                {
                    initResouce.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(res_PropertyChanged);
                }
            }
        }

        private void res_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change of Number matters here; any other property name is ignored.
            if (sender is Isa5Resource && e.PropertyName == "Number")
            {
                var isaProj = (sender as Isa5Resource).GetService(typeof(Isa5Library)) as Isa5Library;
                if (isaProj != null)
                {
                    // The row is written before Reconnect runs, so the stored ResourceNb is
                    // already updated when the manager reconnects.
                    using (ProjectDBConnection dbConnection = new ProjectDBConnection(isaProj))
                    {
                        dbConnection.UpdateFieldOnly((sender as Isa5Resource).GetRow(), "ResourceNb");
                    }
                    this.Reconnect();
                }

            }
        }

        private void NodePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Ignores all changes except Value changes on connect parameters.
            if (!(sender is Isa5ConnectionConnectParameter) || e.PropertyName != "Value")
                return;
            // The resource row is written even when the change below does not lead to a reconnect.
            var isaRes = ((IAcfResourceCollectionProvider)_node).Resources.FirstOrDefault() as Isa5Resource;
            if (isaRes != null)
            {
                var isaProj = (isaRes as Isa5Resource).GetService(typeof(Isa5Library)) as Isa5Library;
                if (isaProj != null)
                {
                    using (ProjectDBConnection dbConnection = new ProjectDBConnection(isaProj))
                    {
                        dbConnection.UpdateFieldOnly((isaRes as Isa5Resource).GetRow(), "ResourceNb");
                    }
                }
            }
            // only DPM protocol
            var conn = (sender as Isa5ConnectionConnectParameter).Parent as Isa5Connection;
            // A reconnect follows only when the parameter's parent is a connection on a DPM
            // network that is flagged as a workbench network.
            if (conn != null)
            {
                if (conn.Network != null
                    && conn.Network is Isa5DPMNetwork)
                {
                    var isaNetwork = conn.Network as Isa5DPMNetwork;
                    if (isaNetwork.IsWorkbenchNetwork)
                    {
                        this.Reconnect();
                    }
                }
            }


        }

        public virtual bool Reconnect()
        {
            // Once the session is disconnected, this returns false without contacting the manager.
            if (this._isConnected)
            {
                this._sessionManager.Reconnect(this._node);
                return true;
            }
            else
            {
                return false;
            }
        }

        public virtual bool Disconnect()
        {
            if (this._isConnected)
            {
                // The flag is cleared first, so a second Disconnect call returns false and does
                // nothing.
                this._isConnected = false;
                if (this._node != null)
                {
                    // The parameters and resource are found again from the node's current
                    // connections, mirroring the constructor's subscription query.
                    foreach (var parameter in (from connection in ((IAcfConnectionCollectionProvider)_node).Connections.Cast<Isa5Connection>()
                    from parameter in connection.ConnectionParameters
                    select parameter))
                    {
                        parameter.PropertyChanged -= NodePropertyChanged;
                    }
                    var initResouce = ((IAcfResourceCollectionProvider)_node).Resources.FirstOrDefault() as Isa5Resource;
                    if (initResouce != null)
                    {
                        initResouce.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(res_PropertyChanged);
                    }
                }
                // The manager is told to stop this session only after its handlers are detached.
                this._sessionManager.StopSession(this);
                return true;
            }
            else
            {
                return false;
            }
        }

        protected override DateTime GetLastStatusUpdateTimeCore()
        {
            return this._lastStatusUpdateTime;
        }

        protected override Acf.Fieldbus.Monitor.AcfOnlineStatus GetStatusCore()
        {
            return this._status;
        }

        protected override void SetStatusCore(Acf.Fieldbus.Monitor.AcfOnlineStatus value)
        {
            // The update time is refreshed on every call, even for an unchanged status, while
            // NotifyStatusChange runs only on an actual change.
            this._lastStatusUpdateTime = DateTime.Now;
            if (this._status != value)
            {
                this._status = value;
                this.NotifyStatusChange();
            }
        }
    }
}
