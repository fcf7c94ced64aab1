using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Defines abstraction for all ObviFen connection class implementations.
    /// </summary>
    [TypeDescriptionProvider(typeof(ComponentModel.TypeDescriptionProviderProxy))]
    public class Isa5Connection : AcfConnection, IIsa5Connection, IIsa5DatabaseWrapper
    {
        #region - private data -

        /// <summary>
        /// Holds the connection database row.
        /// </summary>
        private ProjectStructure.ConnectionsRow _row;

        #endregion

        #region - internal methods -

        /// <summary>
        /// Sets the specified row to the internal field.
        /// </summary>
        /// <param name="row">The row to be set.</param>
        internal void SetRow(ProjectStructure.ConnectionsRow row)
        {
            lock (base.SyncRoot)
            {
                _row = row;
            }
        }

        /// <summary>
        /// Gets the connection database row.
        /// </summary>
        /// <returns></returns>
        internal ProjectStructure.ConnectionsRow GetRow()
        {
            return _row;
        }

        #endregion

        #region - dispose implementation -

        /// <summary>
        /// Disposes the managed and unmanaged resources.
        /// </summary>
        /// <param name="disposing">Indicates whether disposes the managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Parameter instances are released only on explicit dispose; the references are
                // cleared in both cases.
                Isa5Element.DisposePart(_connectionConnectParameters);
            }

            _connectionConnectParameters = null;
            _row = null;

            base.Dispose(disposing);
        }

        #endregion

        #region - features management -

        /// <summary>
        /// Checks validity of the specified feature.
        /// </summary>
        /// <param name="featureId">The unique identifier that indicates the feature.</param>
        /// <param name="args">The feature arguments such as element.</param>
        /// <returns>
        /// if true, the specified feature is valid, otherwise false.
        /// </returns>
        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            // Feature checks with no arguments are made against this connection itself.
            return Isa5Element.ProcessDemandFeature(
                featureId,
                AcfFeatureArgs.IsNullOrEmpty(args) ? new AcfElementFeatureArg(this) : args);
        }

        #endregion

        #region - collection management -

        /// <summary>
        /// Gets all element collections.
        /// </summary>
        /// <returns>
        /// All element collections.
        /// </returns>
        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            return base.GetCollectionsCore().Concat(GetInnerCollections());
        }

        /// <summary>
        /// Enumerates all inner collections owned by the object.
        /// </summary>
        /// <returns>
        /// The collection of inner collections owned by the current element.
        /// </returns>
        private IEnumerable<IAcfCollection> GetInnerCollections()
        {
            yield return ConnectionParameters;
        }

        #endregion

        #region - status management -

        /// <summary>
        /// Tracks the current status of the element to display the valid icon beside of the element.
        /// </summary>
        /// <returns>
        /// An instance of <see cref="AcfElementStatus"/> that holds the current status of the element.
        /// </returns>
        protected override AcfElementStatus GetStatusCore()
        {
            // if parent object has denied access, we preserve the parent's denied access.
            this.FollowParentDenyAccesses(ref _status);

            // Deny accesses from the parent are merged first, then the row adds its own state.
            return _row.UpdateStatus(ref _status);
        }

        /// <summary>
        /// Overridden from base class.
        /// </summary>
        /// <param name="newParent">New parent object.</param>
        protected override void SetParentCore(IAcfElement newParent)
        {
            // Assigning the same parent again does nothing, so the row is neither re-added nor
            // deleted.
            if (newParent == this.Parent)
            {
                return;
            }

            if (newParent == null)
            {
                DetachFromDataSet();
            }
            else
            {
                AttachToLibrary((Isa5Library)newParent);
            }

            // The deleted status is set only when an existing parent is being removed, not when
            // the element is first given a parent.
            if (this.Parent != null && newParent == null)
            {
                Isa5RowWrapper.UpdateDeletedStatus(ref _status);
            }

            base.SetParentCore(newParent);
        }

        /// <summary>
        /// Attaches this object to the database and library that that specified.
        /// </summary>
        /// <param name="library">The target library.</param>
        private void AttachToLibrary(Isa5Library library)
        {
            ProjectStructure database = ((IIsa5DatabaseWrapper)library).GetDatabase();
            ProjectStructure.ConnectionsRow row = GetRow();

            // Only a detached row is added; a row already in a table (added, unchanged or
            // modified) is left as it is, and the method returns early.
            if (row.RowState != DataRowState.Detached)
            {
                return;
            }

            // Adding the row before creating parameter instances is required, because the
            // instances copy _row.RefConnection and look up the database through the network.
            database.Connections.AddConnectionsRow(row);

            // The parameter instances are built only when the row was detached and has just been
            // added, so re-attaching an attached row creates no duplicate instance rows.
            CreateConnectionParameterInstances((Isa5DPMNetwork)this.Network);
        }

        /// <summary>
        /// Detaches this element from the underlying database.
        /// </summary>
        private void DetachFromDataSet()
        {
            // A row already marked deleted is skipped, since touching its fields or calling Delete
            // again on it would throw.
            if (GetRow().RowState == DataRowState.Deleted)
            {
                return;
            }

            // Both foreign keys are cleared before Delete so the deleted row no longer points at
            // its network or configuration.
            GetRow().SetRefDPMNetworkNull();
            GetRow().SetRefConfigurationNull();

            GetRow().Delete();
        }

        #endregion
      
        #region - parameter instance management -

        /// <summary>
        /// Connection connect parameter collection
        /// </summary>
        protected IAcfCollection<IIsa5ConnectionConnectParameter> _connectionConnectParameters;

        /// <summary>
        /// Creates all connection connect parameters.
        /// </summary>
        /// <param name="network">The target network.</param>
        protected virtual void CreateConnectionParameterInstances(Isa5DPMNetwork network)
        {
            ProjectStructure database = ((IIsa5DatabaseWrapper)network).GetDatabase();            

            // The collection is replaced, so any instances held before are dropped from this
            // object but not from the database.
            _connectionConnectParameters = new Isa5ConnectionConnectParameterCollection();

            // Only parameter definitions of this connection's network are used, e.g. a network
            // with RefNet 7 yields one instance row per live ConnectPara row with RefNet 7.
            IEnumerable<IIsa5ConnectionParameter> parameters =
                from row in database.ConnectPara
                where (row.RowState != DataRowState.Deleted) && (row.RefNet == network.GetRow().RefNet)
                select (IIsa5ConnectionParameter)row.GetWrapper();

            foreach (Isa5ConnectionParameter parameter in parameters)
            {
                ProjectStructure.Instance_of_ConnectParaRow connectPara = 
                    database.Instance_of_ConnectPara.NewInstance_of_ConnectParaRow();

                connectPara.RefConnection = _row.RefConnection;
                connectPara.RefConnectPara = parameter.GetRow().RefConnectPara;
                connectPara.Value = parameter.DefaultValue.ToString();

                // On the first instance row already present the whole method returns, so later
                // parameters of the network are not created in that call.
                if (database.Instance_of_ConnectPara.Contains(connectPara))
                {
                    return;
                }

                database.Instance_of_ConnectPara.AddInstance_of_ConnectParaRow(connectPara);

                Isa5ConnectionConnectParameter wrapper = connectPara.GetWrapper();
                wrapper.Parent = this;

                _connectionConnectParameters.Add(wrapper);
            }
        }

        /// <summary>
        /// Gets the collection containing all node connect parameter instances.
        /// </summary>
        public IAcfCollection<IIsa5ConnectionConnectParameter> ConnectionParameters
        {
            get
            {
                // The collection is built lazily on first access under the element's lock.
                lock (base.SyncRoot)
                {
                    if (_connectionConnectParameters == null)
                    {
                        InitializeConnectionParameters();
                    }

                    return _connectionConnectParameters;
                }
            }
        }

        /// <summary>
        /// Updates parameter list if needed.
        /// </summary>
        protected virtual void UpdateParametersIfNeeded()
        {
            Isa5DPMNetwork dpmNetwork = this.Network as Isa5DPMNetwork;
            // Without a DPM network whose info is Isa5NetworkInfo there is nothing to compare
            // against, so the list is kept unchanged.
            if (dpmNetwork == null || !(dpmNetwork.Info is Isa5NetworkInfo))
            {
                return;
            }

            var refParameters = new HashSet<int>();

            foreach (var parameter in ConnectionParameters.OfType<Isa5ConnectionConnectParameter>())
            {
                refParameters.Add(parameter.GetRow().RefConnectPara);
            }

            var parents = new HashSet<int>();
            Isa5NetworkInfo networkInfo = (Isa5NetworkInfo)dpmNetwork.Info;
            foreach (var parentParameter in networkInfo.ConnectionParameters.OfType<Isa5ConnectionParameter>())
            {
                parents.Add(parentParameter.GetRow().RefConnectPara);
            }

            // SequenceEqual compares in enumeration order, so the same IDs in a different order
            // also count as a mismatch and trigger the sync below.
            if (!refParameters.SequenceEqual(parents))
            {

                // New definitions on the network get an instance row filled with the definition's
                // default value.
                foreach (var parentParameter in networkInfo.ConnectionParameters.OfType<Isa5ConnectionParameter>())
                {
                    var itemOrDefault = ConnectionParameters.OfType<Isa5ConnectionConnectParameter>().FirstOrDefault(p => p.ConnectionParameter == parentParameter);

                    if (itemOrDefault == null)
                    {
                        ProjectStructure database = ((IIsa5DatabaseWrapper)networkInfo).GetDatabase();

                        ProjectStructure.Instance_of_ConnectParaRow connectPara =
                            database.Instance_of_ConnectPara.NewInstance_of_ConnectParaRow();

                        connectPara.RefConnection = _row.RefConnection;
                        connectPara.RefConnectPara = parentParameter.GetRow().RefConnectPara;
                        connectPara.Value = parentParameter.DefaultValue.ToString();

                        database.Instance_of_ConnectPara.AddInstance_of_ConnectParaRow(connectPara);

                        Isa5ConnectionConnectParameter wrapper = connectPara.GetWrapper();
                        wrapper.Parent = this;

                        ConnectionParameters.Add(wrapper);
                        
                    }
                }

                // ToList takes a snapshot so items can be removed from the collection while it is
                // being walked.
                foreach (var connectParameter in ConnectionParameters.OfType<Isa5ConnectionConnectParameter>().ToList())
                {
                    // Instances whose definition has left the network are removed from the
                    // collection.
                    if (!networkInfo.ConnectionParameters.Any(p => p == connectParameter.ConnectionParameter))
                    {
                        ConnectionParameters.Remove(connectParameter);
                    }
                }
            }
        }

        /// <summary>
        /// Initializes node connect parameter collection.
        /// </summary>
        /// <returns>Initialized node connect parameter collection.</returns>
        protected virtual IAcfCollection<IIsa5ConnectionConnectParameter> InitializeConnectionParameters()
        {
            // The field is set before the update runs, because UpdateParametersIfNeeded reads
            // ConnectionParameters and would otherwise re-enter initialization.
            _connectionConnectParameters = CreateInitialConnectionParameters();

            UpdateParametersIfNeeded();

            PostInitializeChild(_connectionConnectParameters);

            return _connectionConnectParameters;
        }

        /// <summary>
        /// Creates node connect parameter collection.
        /// </summary>
        /// <returns>Initial node connect parameter collection.</returns>
        protected virtual IAcfCollection<IIsa5ConnectionConnectParameter> CreateInitialConnectionParameters()
        {
            IEnumerable<IIsa5ConnectionConnectParameter> parameters = GetInitialConnectionParameters();
            return new Isa5ConnectionConnectParameterCollection(parameters);
        }

        /// <summary>
        /// Gets specified node initial connect parameter collection from database.
        /// </summary>
        /// <returns>Node connect parameter collection if successfully get the specified node initial connect parameter collection from database, return null otherwise.</returns>
        protected IEnumerable<IIsa5ConnectionConnectParameter> GetInitialConnectionParameters()
        {
            ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();

            // The query is deferred, so rows are read when the collection enumerates it; a deleted
            // or detached connection row yields no parameters.
            IEnumerable<IIsa5ConnectionConnectParameter> parameters =
                from row in database.Instance_of_ConnectPara
                where
                GetRow().RowState != DataRowState.Deleted && GetRow().RowState != DataRowState.Detached &&
                row.RowState != DataRowState.Deleted && row.RefConnection == _row.RefConnection
                select (IIsa5ConnectionConnectParameter)row.GetWrapper();

            return parameters;
        }

        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (base.SyncRoot)
            {
                // The database is the DataSet that owns the connection row, so the row must
                // already belong to a table.
                return (ProjectStructure)_row.Table.DataSet;
            }
        }

        #endregion

        #region - connection information management -

        /// <summary>
        /// Gets network connection information.
        /// </summary>
        /// <returns>
        /// Connection information.
        /// </returns>
        protected override IAcfConnectionInfo GetConnectionInfoCore()
        {
            ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();

            // Both the configuration and the network rows must be set here; a null one throws when
            // its parent row is read.
            ProjectStructure.ConfigurationsRow configurationRow = GetRow().ConfigurationsRow;
            ProjectStructure.TargetRow targetRow = configurationRow.TargetRow;

            ProjectStructure.DPM_NetworkRow dpmNetworkRow = GetRow().DPM_NetworkRow;
            ProjectStructure.NetworkRow networkRow = dpmNetworkRow.NetworkRow;

            IEnumerable<Isa5ConnectionInfo> items =
                from networkList in database.NetworkList
                where networkList.RowState != DataRowState.Deleted &&
                      (networkList.TargetRow == targetRow && networkList.NetworkRow == networkRow)
                select networkList.GetWrapper();

            // Returns null when no network list row links this connection's target and network.
            return items.FirstOrDefault();
        }

        #endregion

        #region - device node management -

        /// <summary>
        /// Gets the device node.
        /// </summary>
        /// <returns>
        /// The device node instance.
        /// </returns>
        protected override IAcfDeviceNode GetDeviceNodeCore()
        {
            ProjectStructure.ConfigurationsRow configurationRow = GetRow().ConfigurationsRow;

            // in order to add a connection, we need to have a parent object.
            if (configurationRow != null)
            {
                return configurationRow.GetWrapper();
            }

            return null;
        }

        /// <summary>
        /// Sets the silently.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        internal virtual void SetConfigurationSilence(Isa5Configuration configuration)
        {
            // Assigns the configuration directly on the row without going through the feature
            // checks of the public setter.
            GetRow().ConfigurationsRow = configuration.GetRow();
        }

        #endregion

        #region - network management -

        /// <summary>
        /// Gets the device network.
        /// </summary>
        /// <returns>
        /// The device network instance.
        /// </returns>
        protected override ZalveLia.Acf.Control.Network.IAcfNetwork GetNetworkCore()
        {
            ProjectStructure.DPM_NetworkRow dpmNetworkRow = GetRow().DPM_NetworkRow;

            // in order to add a connection, we need to have a parent object.
            if (dpmNetworkRow != null)
            {
                return dpmNetworkRow.GetWrapper();
            }

            return null;
        }

        /// <summary>
        /// Sets the network.
        /// </summary>
        /// <param name="network">The network instance.</param>
        protected override void SetNetworkCore(ZalveLia.Acf.Control.Network.IAcfNetwork network)
        {
            GetRow().DPM_NetworkRow = ((Isa5DPMNetwork)network).GetRow();
        }

        #endregion

        #region - private data -

        /// <summary>
        /// Holds the status of the object.
        /// </summary>
        private AcfElementStatus _status = Isa5Element.DefaultStatus;

        #endregion
    }
}
