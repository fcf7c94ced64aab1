using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Build;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    /// <summary>
    /// <para>Class inheriting from <see cref="AcfLibrary"/>.</para>
    /// </summary>
    public partial class Isa5Library :
        AcfLibrary,
        IIsa5Library,
        IIsa5ReservedWordFinder,
        IIsa5DatabaseWrapper,
        IIsa5SuspendablePasswordProvider,
        IIsa5Cleanable,
        IAcfDocument,
        IAcfCamProject,
        IAcfLibraryCollectionProvider
    {
        #region Properties
        #region Events

        #region DocumentSaving

        /// <summary>
        /// Occurs when the document is about to be serialized.
        /// </summary>
        public event EventHandler<AcfDocumentSavingEventArgs> DocumentSaving
        {
            add
            {
                EventHandler<AcfDocumentSavingEventArgs> _previousEventHandlers;
                EventHandler<AcfDocumentSavingEventArgs> _newEventHandlers = _onSaving;
                do
                {
                    _previousEventHandlers = _newEventHandlers;
                    _newEventHandlers = (EventHandler<AcfDocumentSavingEventArgs>)Delegate.Combine(_previousEventHandlers, value);
                    // Lock-free subscribe: the combined list is published only if the backing
                    // field still holds the list it was built from. CompareExchange returns the
                    // field's current value, so a mismatch means another thread changed it in
                    // between, and the loop retries from that newer value instead of dropping the
                    // other thread's handler.
                    _newEventHandlers = System.Threading.Interlocked.CompareExchange(ref _onSaving, _newEventHandlers, _previousEventHandlers);
                }
                while (_newEventHandlers != _previousEventHandlers);
            }
            remove
            {
                EventHandler<AcfDocumentSavingEventArgs> _previousEventHandlers;
                EventHandler<AcfDocumentSavingEventArgs> _newEventHandlers = _onSaving;
                do
                {
                    _previousEventHandlers = _newEventHandlers;
                    // Same compare-and-swap loop as the add accessor. Removing a handler that was
                    // never added returns the list unchanged, so the swap succeeds at once and
                    // nothing is thrown.
                    _newEventHandlers = (EventHandler<AcfDocumentSavingEventArgs>)Delegate.Remove(_previousEventHandlers, value);
                    _newEventHandlers = System.Threading.Interlocked.CompareExchange(ref _onSaving, _newEventHandlers, _previousEventHandlers);
                }
                while (_newEventHandlers != _previousEventHandlers);
            }
        }

        #endregion DocumentSaving

        #region DocumentSaved

        /// <summary>
        /// Occurs when the document has been serialized in a byte stream.
        /// </summary>
        public event EventHandler<AcfDocumentSavedEventArgs> DocumentSaved
        {
            add
            {
                EventHandler<AcfDocumentSavedEventArgs> _previousEventHandlers;
                EventHandler<AcfDocumentSavedEventArgs> _newEventHandlers = _onSaved;
                do
                {
                    _previousEventHandlers = _newEventHandlers;
                    // Compare-and-swap loop so concurrent subscriptions are never lost; see
                    // DocumentSaving for the retry rule.
                    _newEventHandlers = (EventHandler<AcfDocumentSavedEventArgs>)Delegate.Combine(_previousEventHandlers, value);
                    _newEventHandlers = System.Threading.Interlocked.CompareExchange(ref _onSaved, _newEventHandlers, _previousEventHandlers);
                }
                while (_newEventHandlers != _previousEventHandlers);
            }
            remove
            {
                EventHandler<AcfDocumentSavedEventArgs> _previousEventHandlers;
                EventHandler<AcfDocumentSavedEventArgs> _newEventHandlers = _onSaved;
                do
                {
                    _previousEventHandlers = _newEventHandlers;
                    // Compare-and-swap loop so concurrent removals are never lost; an unknown
                    // handler leaves the list unchanged.
                    _newEventHandlers = (EventHandler<AcfDocumentSavedEventArgs>)Delegate.Remove(_previousEventHandlers, value);
                    _newEventHandlers = System.Threading.Interlocked.CompareExchange(ref _onSaved, _newEventHandlers, _previousEventHandlers);
                }
                while (_newEventHandlers != _previousEventHandlers);
            }
        }

        #endregion DocumentSaved

        #region DocumentClosed

        /// <summary>
        /// Occurs when the document has been closed.
        /// </summary>
        public event EventHandler<EventArgs> DocumentClosed
        {
            add
            {
                EventHandler<EventArgs> _previousEventHandlers;
                EventHandler<EventArgs> _newEventHandlers = _onLibraryClosed;
                do
                {
                    _previousEventHandlers = _newEventHandlers;
                    // Compare-and-swap loop so concurrent subscriptions are never lost; see
                    // DocumentSaving for the retry rule.
                    _newEventHandlers = (EventHandler<EventArgs>)Delegate.Combine(_previousEventHandlers, value);
                    _newEventHandlers = System.Threading.Interlocked.CompareExchange(ref _onLibraryClosed, _newEventHandlers, _previousEventHandlers);
                }
                while (_newEventHandlers != _previousEventHandlers);
            }
            remove
            {
                EventHandler<EventArgs> _previousEventHandlers;
                EventHandler<EventArgs> _newEventHandlers = _onLibraryClosed;
                do
                {
                    _previousEventHandlers = _newEventHandlers;
                    // Compare-and-swap loop so concurrent removals are never lost; an unknown
                    // handler leaves the list unchanged.
                    _newEventHandlers = (EventHandler<EventArgs>)Delegate.Remove(_previousEventHandlers, value);
                    _newEventHandlers = System.Threading.Interlocked.CompareExchange(ref _onLibraryClosed, _newEventHandlers, _previousEventHandlers);
                }
                while (_newEventHandlers != _previousEventHandlers);
            }

        }

        #endregion DocumentClosed

        #endregion Events

        /// <summary>
        /// Gets the state of the <see cref="AcfLibrary"/>.
        /// </summary>
        /// <value>
        /// <c>true</c> if the <see cref="AcfLibrary"/> is closed; <c>false</c> otherwise.
        /// </value>
        public bool IsClosed
        {
            get { return _isClosed; }
            private set
            {
                // Raises PropertyChanged only on an actual change, so setting the same value twice
                // notifies once.
                if (_isClosed != value)
                {
                    _isClosed = value;
                    this.NotifyPropertyChanged("IsClosed");
                }
            }
        }

        /// <summary>
        /// Closes <see cref="Isa5Library"/>.
        /// </summary>
        public void Close()
        {
            if (IsClosed)
            {
                return;
            }

            // Dispose runs at most once through Close, because a closed library returns above.
            Dispose(true);
        }

        /// <summary>
        /// Determines whether a specified string is a reserved word, according to the library used by the specified <see cref="IIsa5ReservedWordFinder"/> instance.
        /// </summary>
        /// <param name="name">
        /// The string to be compared with the list of reserved words.
        /// </param>
        /// <returns>
        /// <c>true</c> if it is a reserved word; <c>false</c> otherwise.
        /// </returns>
        public bool IsReservedWord(string name)
        {
            // With no project loaded, no word is reserved.
            if (_project == null)
            {
                return false;
            }

            // A name counts as reserved if it matches, ignoring case, any reserved word, then any
            // non-class POU name, then any non-deleted interrupt name. The later, more expensive
            // checks run only while no match has been found.
            bool bIsReservedWord = _project.Reserved_words
                .Where(reservedWord => reservedWord.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                .Any();

            if (!bIsReservedWord)
            {
                // Class POUs are skipped, so a class name alone does not make a word reserved.
                bIsReservedWord = Pous
                    .Where(pou => (pou.Category != AcfPouCategory.Standard)
                                && (pou.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
                    .Any();
            }

            if (!bIsReservedWord)
            {
                // Deleted DataRows throw when their columns are read, so RowState is tested before
                // Name is read.
                bIsReservedWord = _project.Interrupt
                    .Where(interruptRow => interruptRow.RowState != DataRowState.Deleted)
                    .Where(interrupt => interrupt.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    .Any();
            }

            return bIsReservedWord;
        }

        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            // Reads the database under the same lock that guards the lazily built collections.
            lock (SyncRoot)
            {
                return _project;
            }
        }

        /// <summary>
        /// Gets the version of the library.
        /// </summary>
        /// <value>
        /// An <see cref="int"/> representing the version number.
        /// </value>
        public int Version
        {
            get
            {
                // A null VersionNb column reports version 0.
                if (GetProjectRow() == null || GetProjectRow().IsVersionNbNull())
                    return 0;
                else
                    return GetProjectRow().VersionNb;

            }
        }

        public int LibraryType
        {
            get
            {
                ProjectStructure.ProjectRow row = GetProjectRow();

                // Reports 0 both when there is no project row and when its Status column is null.
                if (row == null || row.IsStatusNull())
                {
                    return 0;
                }

                return row.Status;
            }
        }

        /// <summary>
        /// Gets the database version of the Isa5 Database of the Isa5Library.
        /// </summary>
        public string DBVersion
        {
            get
            {
                // A null DBVersion column reports an empty string rather than null.
                if (GetProjectRow() == null || GetProjectRow().IsDBVersionNull())
                    return string.Empty;
                else
                    return GetProjectRow().DBVersion;
            }
        }

        #region Asynchronous members
        /// <summary>
        /// Gets the collection of the defined words.
        /// </summary>
        /// <value>
        /// A <see cref="IAcfCollection{IAcfDefinedWord}"/> instance representing the defined words.
        /// </value>
        /// <remarks>
        /// This property is thread-safe.
        /// </remarks>
        public IAcfCollection<IAcfDefinedWord> DefinedWords
        {
            get
            {
                lock (SyncRoot)
                {
                    // Taking SyncRoot here means concurrent first reads build the collection only
                    // once.
                    return this.GetDefinedWords();
                }
            }
        }

        /// <summary>
        /// Creates a new <see cref="IAcfDefinedWord" />.
        /// </summary>
        /// <returns>
        /// The new <see cref="IAcfDefinedWord" />.
        /// </returns>
        public IAcfDefinedWord CreateDefinedWord()
        {
            return (IAcfDefinedWord)this.CreatePart(typeof(IAcfDefinedWord));
        }

        /// <summary>
        /// Gets the extensions of the supported document types.
        /// </summary>
        /// <value>the file extensions and their corresponding document types.</value>
        public IDictionary<string, Type> LinkedDocumentExtensions
        {
            get
            {
                lock (SyncRoot)
                {
                    return this.GetLinkedDocumentExtensions();
                }
            }
        }

        /// <summary>
        /// Getter on <see cref="onlineSessionManager"/>.
        /// </summary>
        /// <value>An <see cref="Isa5OnlineSessionManager"/> instance representing the online session manager of the document.</value>
        public IAcfOnlineSessionManager OnlineSessionManager
        {
            // The manager is built on first access; later reads return the stored instance.
            get { return onlineSessionManager ?? InitializeOnlineSessionManager(); }
        }

        /// <summary>
        /// Gets the active breakpoint manager.
        /// </summary>
        /// <value>an <see cref="IAcfBreakpointManager"/> object</value>
        public IAcfBreakpointManager BreakpointManager
        {
            get { return this.getBreakpointManager(); }
        }

        /// <summary>
        /// Occurs before the debugger launches.
        /// </summary>
        public void OnBeforeDebugLaunch()
        {
            OnBeforeDebugLaunchCore();
        }
        public virtual IAcfId CamId
        {
            get { return Isa5Info.Cam5Id; }
        }

        /// <summary>
        /// Reads back an id that an element of this project wrote with Serialize.
        /// </summary>
        public IAcfPersistId DeserializeId(string stringId)
        {
            return AcfPersistId.Deserialize(stringId);
        }

        /// <summary>
        /// Implements <see cref="IAcfLibraryCollectionProvider.Libraries"/>.
        /// </summary>
        public IAcfCollection<IAcfLibrary> Libraries
        {
            get
            {
                // Each call returns a new collection that holds only this library, so adding to it
                // does not affect the project.
                AcfCollection<IAcfLibrary> libraries = new AcfCollection<IAcfLibrary>();
                libraries.Add(this);
                return libraries;
            }
        }
        #endregion Asynchronous members
        #endregion Properties

        #region Public Methods

        #region Network

        /// <summary>
        /// Gets the collection of the network infos.
        /// </summary>
        /// <value>The collection of the network infos.</value>
        public IAcfCollection<IAcfNetworkInfo> NetworksInfos
        {
            get
            {
                lock (SyncRoot)
                {
                    return this.GetNetworkInfos();
                }
            }
        }

        private IAcfCollection<IAcfNetworkInfo> GetNetworkInfos()
        {
            // Built from the database on first access only; later changes to Network rows are not
            // reflected unless the field is rebuilt.
            return _networkInfos ?? InitializeNetworkInfos();

        }

        private IAcfCollection<IAcfNetworkInfo> InitializeNetworkInfos()
        {
            _networkInfos = CreateInitialNetworkInfos();
            // The field is assigned before PostInitializeChild, so a re-entrant read during
            // post-initialization gets this instance instead of building a second one.
            this.PostInitializeChild(_networkInfos);

            return _networkInfos;
        }

        private IAcfCollection<IAcfNetworkInfo> CreateInitialNetworkInfos()
        {
            IAcfCollection<IAcfNetworkInfo> initialNetworksInfos;

            ProjectStructure project = ((IIsa5DatabaseWrapper)this).GetDatabase();

            if (project != null)
            {
                // Rows marked deleted but not yet accepted are excluded; the query is wrapped into
                // the collection at construction.
                IEnumerable<IAcfNetworkInfo> networkInfosCore = project.Network
                .Where(row => row.RowState != DataRowState.Deleted)
                .Select(row => row.GetWrapper());

                initialNetworksInfos = new Isa5NetworkInfoCollection(networkInfosCore);
            }
            else
            {
                // With no database, an empty collection is stored so later reads do not retry the
                // build.
                initialNetworksInfos = new Isa5NetworkInfoCollection();
            }

            return initialNetworksInfos;
        }

        #endregion Network


        #region Networks

        /// <summary>
        /// Gets the collection of the networks.
        /// </summary>
        /// <value>The collection of the networks.</value>
        public IAcfCollection<IAcfNetwork> Networks
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetNetworks();
                }
            }
        }

        private IAcfCollection<IAcfNetwork> GetNetworks()
        {
            return _networks ?? InitializeNetworks();
        }

        private IAcfCollection<IAcfNetwork> InitializeNetworks()
        {
            _networks = CreateInitialNetworks();

            // Derived classes may return null from CreateInitialNetworks; then no change
            // notification or post-initialization happens, and the next access retries the build.
            if (_networks != null)
            {
                // Listeners are notified of the new list before the child is post-initialized.
                OnNetworkListChanged(_networks);
                this.PostInitializeChild(_networks);
            }

            return _networks;
        }

        /// <summary>
        /// Creates the initial networks of the library.
        /// </summary>
        /// <returns>An <see cref="IAcfCollection{IAcfNetwork}"/> instance representing the initial networks.</returns>
        protected virtual IAcfCollection<IAcfNetwork> CreateInitialNetworks()
        {
            ProjectStructure project = ((IIsa5DatabaseWrapper)this).GetDatabase();

            if (project != null)
            {
                // Networks come from DPM_Network rows, while NetworksInfos comes from Network
                // rows; deleted rows are excluded from both.
                IEnumerable<IAcfNetwork> networksCore = project.DPM_Network
                .Where(row => row.RowState != DataRowState.Deleted)
                .Select(row => row.GetWrapper());

                return new Isa5DPMNetworkCollection(networksCore);
            }
            else
            {
                return new Isa5DPMNetworkCollection();
            }
        }

        /// <summary>
        /// Creates a new <see cref="IAcfNetwork"/>.
        /// </summary>
        /// <returns>The new <see cref="IAcfNetwork"/></returns>
        public IAcfNetwork CreateNetwork()
        {
            return (IAcfNetwork)CreatePart(typeof(IAcfNetwork));
        }

        #endregion Networks

        #region Connections
        /// <summary>
        /// Gets the collection of connection infos.
        /// </summary>
        /// <value>The collection of connection infos.</value>
        public IAcfCollection<IAcfConnectionInfo> ConnectionInfos
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetConnectionInfos();
                }
            }
        }

        private IAcfCollection<IAcfConnectionInfo> GetConnectionInfos()
        {
            // Built on first access only; UpdateConnections exists to resynchronize the separate
            // Connections list, not this one.
            return _connectionInfos ?? InitializeConnectionInfos();
        }

        private IAcfCollection<IAcfConnectionInfo> InitializeConnectionInfos()
        {
            _connectionInfos = CreateInitialConnectionInfos();
            this.PostInitializeChild(_connectionInfos);

            return _connectionInfos;
        }

        private IAcfCollection<IAcfConnectionInfo> CreateInitialConnectionInfos()
        {
            IAcfCollection<IAcfConnectionInfo> initialConnectionInfos = null;

            ProjectStructure project = ((IIsa5DatabaseWrapper)this).GetDatabase();

            if (project != null)
            {
                IEnumerable<IAcfConnectionInfo> connectionInfosCore = project.NetworkList
                .Where(row => row.RowState != DataRowState.Deleted)
                .Select(row => row.GetWrapper());

                // The two feature arguments are passed only when a database is present; the empty
                // fallback below is built without them.
                initialConnectionInfos = new Isa5Collection<IAcfConnectionInfo>(Isa5DeviceManagementFeatures.AddConnectionInfo,
                                                                                Isa5DeviceManagementFeatures.RemoveConnectionInfo,
                                                                                connectionInfosCore);

            }
            else
            {
                initialConnectionInfos = new Isa5Collection<IAcfConnectionInfo>();
            }

            return initialConnectionInfos;
        }

        /// <summary>
        /// Gets the collection of connections.
        /// </summary>
        /// <value>The collection of connections.</value>
        public IAcfCollection<IAcfConnection> Connections
        {
            get
            {
                lock (SyncRoot)
                {
                    return this.GetConnections();
                }
            }
        }

        private IAcfCollection<IAcfConnection> GetConnections()
        {
            // Built on first access; UpdateConnections later brings it in line with the database.
            return _connections ?? InitializeConnections();
        }

        private IAcfCollection<IAcfConnection> InitializeConnections()
        {
            _connections = CreateInitialConnections();
            this.PostInitializeChild(_connections);

            return _connections;
        }

        /// <summary>
        /// Creates the initial connections of the device management library.
        /// </summary>
        /// <returns>An <see cref="IAcfCollection{IAcfConnection}"/> instance representing the initial connection.</returns>
        protected virtual IAcfCollection<IAcfConnection> CreateInitialConnections()
        {
            return new Isa5ConnectionCollection(GetInitialConnections());
        }

        internal void UpdateConnections()
        {
            // Holds the collection's own lock rather than the library's, so readers of Connections
            // cannot see a half-synchronized list. The Connections getter itself also takes the
            // library lock, once per access.
            lock (((IAcfPart)this.Connections).SyncRoot)
            {
                // Except is lazy, so connectionsToAdd is recomputed each time Any or First runs.
                // After each Add, the added item drops out of the next evaluation, and the loop
                // ends when the stored and live sets agree. Enumerating a fresh query each pass
                // also avoids iterating Connections while it is being modified.
                IEnumerable<IAcfConnection> connectionsToAdd = this.GetInitialConnections().Except(this.GetConnections());

                while (connectionsToAdd.Any())
                {
                    Connections.Add(connectionsToAdd.First());
                }

                // Removal runs after the additions, using the same lazy re-evaluation. Items are
                // removed only when their database row is gone or marked deleted, so the result is
                // that Connections matches the non-deleted Connections rows.
                IEnumerable<IAcfConnection> connectionsToRemove = this.GetConnections().Except(this.GetInitialConnections());

                while (connectionsToRemove.Any())
                {
                    Connections.Remove(connectionsToRemove.First());
                }
            }
        }

        /// <summary>
        /// Gets the collection of the connections stored in the project database.
        /// </summary>
        /// <returns>A collection of the <see cref="IAcfConnection"/> that are not deleted.</returns>
        protected IEnumerable<IAcfConnection> GetInitialConnections()
        {
            // With no project loaded, an empty sequence is returned rather than null.
            if (_project == null)
            {
                return Enumerable.Empty<IAcfConnection>();
            }

            IEnumerable<IAcfConnection> initialConnections = new Collection<IAcfConnection>();

            ProjectStructure project = ((IIsa5DatabaseWrapper)this).GetDatabase();

            if (project != null)
            {
                // The query stays lazy, so each enumeration reads the current rows.
                // UpdateConnections depends on this to see rows added or deleted since the
                // collection was built.
                initialConnections = project.Connections
                .Where(row => row.RowState != DataRowState.Deleted)
                .Select(row => row.GetWrapper());
            }

            return initialConnections;
        }

        /// <summary>
        /// Create a new <see cref="IAcfConnection"/>.
        /// </summary>
        /// <param name="deviceNode">The configuration the new connection belongs to.</param>
        /// <returns>The <see cref="IAcfConnection"/> newly created.</returns>
        public IAcfConnection CreateConnection(IAcfDeviceNode deviceNode)
        {
            Isa5Connection connection = (Isa5Connection)CreatePart(typeof(IAcfConnection));

            // The cast throws InvalidCastException unless deviceNode is an Isa5Configuration; the
            // configuration is set without raising change notifications.
            connection.SetConfigurationSilence((Isa5Configuration)deviceNode);

            return connection;
        }
        #endregion Connections
        #endregion Public Methods
    }
}
