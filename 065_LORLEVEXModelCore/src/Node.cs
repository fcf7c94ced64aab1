/*
 * Abstract base for a node that owns a tree of module sets and modules, its own node-level module
 * data, a connection, and events for dirty state, write checks and validation. Initialize applies
 * optional catalog adapter data, stores the catalog XML, init callback and connection, then hands
 * off to the base class initialization. InternalInitialize loads the node's module data from the
 * object catalog, runs InitializeNode and the callback, and then freezes the step lists and data
 * before initializing children. Connections are counted in a static table shared by every node, so
 * a connection is disposed only when the last node using it releases it during disposal. Data is
 * addressed by path strings: a module path and a data guid joined by ';', followed by '\' and a
 * path inside that data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;


using LORLEVEX.Model.Core.Iuxml;

using System.Globalization;
using LORLEVEX.Model.Core.Properties;
using System.Threading;
using System.Collections;


namespace LORLEVEX.Model.Core
{
    public abstract class Node : DataManager, INode, IModuleNode, INodeCacheable, ICacheableObject, IDataManager, IDisposable, IModuleSet
    {
        /// <summary>
        /// The default is a no-op so InitCallback can be invoked before Initialize supplies one;
        /// the setter ignores null, so the field stays non-null until disposal clears it.
        /// </summary>
        private Action<INode> m_initCallback = node => { return; };
        private AttachedProperties<Object, Object> m_attachedNodeProperties = new AttachedProperties<object, object>();

        private IConnection m_connection;
        private ModuleCollection m_subElements;
        private IModule m_primaryModule;
        private IModule m_connectedModule;
        /// <summary>
        /// Kept as Int32 rather than bool so IsDirty can swap it with Interlocked.Exchange; 0 means
        /// clean and 1 means dirty.
        /// </summary>
        private int m_isDirty;
        private SavedConnectionChange m_lastConnection;

        /// <summary>
        /// Cache for DataInitResult, which computes it once. InitAllModules and InitModuleDataOnly
        /// reset it to the unstarted result so the next read recomputes it.
        /// </summary>
        private InitResult m_totalInitResult = InitResult.GetUnstartedResult();

        private WeakEvent<DirtyEventArgs> m_dirtyEvent = new WeakEvent<DirtyEventArgs>();
        private WeakEvent<EventArgs> m_allModuleDataInitialized = new WeakEvent<EventArgs>();

        public IConcurrentOrderedDictionary<Guid, ILiveConfigActualAdapter> ConfigActualAdapters { get; } = new BlockingOrderedDictionary<Guid, ILiveConfigActualAdapter>();
        public IConcurrentOrderedDictionary<Guid, ILiveCacheAdapter> CompareCacheAdapters { get; } = new BlockingOrderedDictionary<Guid, ILiveCacheAdapter>();
        public IConcurrentOrderedDictionary<Guid, ILiveCacheAdapter> RecordCacheAdapters { get; } = new BlockingOrderedDictionary<Guid, ILiveCacheAdapter>();

        private WeakEvent<EventArgs> m_disposedEvent = new WeakEvent<EventArgs>();
        private WeakEvent<EventArgs> m_canWriteRefreshed = new WeakEvent<EventArgs>();
        private WeakEvent<TestCanWriteEventArgs> m_testCanWrite = new WeakEvent<TestCanWriteEventArgs>();
        private WeakEvent<ValidateValueEventArgs> m_validateValue = new WeakEvent<ValidateValueEventArgs>();
        private WeakEvent<EventArgs> m_validateRefresh = new WeakEvent<EventArgs>();

        /// <summary>
        /// Number of nodes currently using each connection, shared by all Node instances and
        /// guarded by locking the dictionary itself. SetConnection increments an entry and
        /// RemoveConnectionUse decrements it.
        /// </summary>
        private static WeakKeyDictionary<IConnection, int> s_connectionsUsed = new WeakKeyDictionary<IConnection, int>();

        protected abstract InitResult InitializeNode();
        public abstract String Name { get; }
        public abstract String Description { get; }
        public abstract System.Drawing.Image LargeImage { get; }
        public abstract Boolean AreModulesCompatible(IModule module1, IModule module2);
        public abstract void UploadModuleData(TaskToken token);
        protected abstract Result LoadConfigurationData(ModuleId id);
        public abstract void UploadConfigData(TaskToken token);

        private XmlNode XmlData { get; set; }
        public TaskUserInput UserConfirmation { get; private set; }

        /// <summary>
        /// After disposal m_initCallback is null, so the getter hands back a fresh no-op instead;
        /// callers can then invoke the result without a null check.
        /// </summary>
        public Action<INode> InitCallback
        {
            get
            {
                if (IsDisposed)
                {
                    Logger.Instance.Warn("Accessing disposed object");
                    return node => { return; };
                }
                return m_initCallback;
            }
            private set
            {
                if (value != null)
                    m_initCallback = value;
            }
        }

        private NodeCacheable Owner => null;
        protected ModuleCollection SubElements => m_subElements;
        internal String CatalogNodePath { get; set; }
        public AttachedProperties<Object, Object> AttachedNodeProperties => m_attachedNodeProperties;
        public IList<IInitializeModule> PreInitModuleSteps { get; private set; }
        public IList<IInitializeModule> PostInitModuleSteps { get; private set; }
        public IList<IInitializeModuleData> InitModuleDataSteps { get; private set; }
        public INodeUtility Utility { get; protected internal set; }
        public IModuleDataCollection Data { get; private set; }
        public ModuleId ModuleId { get; internal set; }

        public event EventHandler<EventArgs> AllModuleDataInitialized
        {
            add { m_allModuleDataInitialized.Add(value); }
            remove { m_allModuleDataInitialized.Remove(value); }
        }

        /// <summary>
        /// Collections are created before SetConnection, and the offline connection is counted
        /// right away. A later SetConnection in Initialize then has a count to decrement. The
        /// default steps are one pre-init step, two data steps and one post-init step. Subclasses
        /// can append more before InternalInitialize swaps the lists.
        /// </summary>
        protected Node(Guid nodeGuid) : base(nodeGuid)
        {
            Data = new ModuleDataCollection(this);
            UserConfirmation = new TaskUserInput();

            PreInitModuleSteps = new List<IInitializeModule>();
            PostInitModuleSteps = new List<IInitializeModule>();
            InitModuleDataSteps = new List<IInitializeModuleData>();

            m_subElements = new ModuleCollection(this);
            m_lastConnection = new SavedConnectionChange(this);

            SetConnection(new OfflineConnection());

            PreInitModuleSteps.Add(PopulateModuleDataStep.Instance);
            InitModuleDataSteps.Add(UpgradeDatabaseStep.Instance);
            InitModuleDataSteps.Add(InitModuleDataStep.Instance);
            PostInitModuleSteps.Add(SaveModuleDBIfUpgradedStep.Instance);

            // The node sits at the top of the owner chain, so it gets no owner. Its sub-elements
            // are given their owners later in InitAllModules and InitModulesOnly.
            InitializeOwner(null);
        }

        /// <summary>
        /// All three arguments are required, and a node can be initialized only once: any
        /// InitAmount other than None throws. A catalog adapter is looked up by the runtime type
        /// and is optional. SetConnection releases the offline connection from the constructor
        /// before counting the new one.
        /// </summary>
        public void Initialize(XmlNode catalogData, Action<INode> nodeInitialized, IConnection connection)
        {
            Guard.ArgumentNotNull(catalogData, nameof(catalogData));
            Guard.ArgumentNotNull(nodeInitialized, nameof(nodeInitialized));
            Guard.ArgumentNotNull(connection, nameof(connection));
            if (InitResult.InitAmount != InitializedAmount.None)
                throw new InvalidOperationException("Cannot initialize twice");

            ICatalogAdapter catalogAdapter;
            if (Adapters.CatalogAdapters.TryGetValue(GetType(), out catalogAdapter))
            {
                var catalogObject = catalogAdapter.GetCatalogData(catalogData);
                catalogAdapter.SetCatalogData(catalogObject, this);
            }

            XmlData = catalogData;
            InitCallback = nodeInitialized;
            SetConnection(connection);
            BaseInitialize();
        }

        public override IConnection Connection => m_connection;

        ModuleCollection IModuleSet.SubElements => SubElements;
        IModuleSet IModuleSet.Owner => null;
        Int32 IModuleSet.Index => -1;

        /// <summary>
        /// If the node itself has not started, its own InitResult is returned unchanged. Otherwise
        /// the result is built with |= from node-level data, then from each module's InitResult and
        /// DataInitResult. It stops at the first failure and is cached, failures included, until a
        /// reset.
        /// </summary>
        public InitResult DataInitResult // Do not mix InitResult with DataInitResult!
        {
            get
            {
                InitResult initResult = InitResult;
                if (initResult.InitAmount == InitializedAmount.None)
                    return initResult;
                if (IsDisposed)
                    return new InitResult(new Result(@"TotalInitResult is failure - node is disposed"));
                InitResult result = m_totalInitResult;
                if (result.InitAmount != InitializedAmount.None)
                    return result;
                // Seed result that the |= merges start from when no cached value exists.
                result = new InitResult(Math2.Version0);
                foreach (IModuleData moduleData in Data.Values_NoInitialize)
                {
                    result |= moduleData.InitResult;
                    if (!result.Result.IsSuccess())
                        break;
                }
                if (result.Result.IsSuccess())
                {
                    foreach (Module module in GetAllModules())
                    {
                        result |= module.InitResult;
                        result |= module.DataInitResult;
                        if (!result.Result.IsSuccess())
                            break;
                    }
                }
                m_totalInitResult = result;
                return result;
            }
        }

        /// <summary>
        /// Setting null calls PrimaryModuleRemove before the field is cleared, so the hook can
        /// still read the old module. A non-null value must belong to this node and pass
        /// IsCompatiblePrimaryModule, or the setter throws. On a disposed node the set is logged
        /// and ignored.
        /// </summary>
        public IModule PrimaryModule
        {
            get { return m_primaryModule; }
            protected internal set
            {
                lock (this)
                {
                    if (IsDisposed)
                    {
                        Logger.Instance.Warn("Accessing disposed object");
                        return;
                    }
                    if (value == null) // set to null
                    {
                        PrimaryModuleRemove();
                        m_primaryModule = null;
                        return;
                    }
                    if (!ReferenceEquals(value.Node, this))
                        throw new ArgumentException("Primary device must be a child of this Node.");
                    if (!IsCompatiblePrimaryModule(value.ModuleId))
                        throw new InvalidOperationException("Module cannot be the PrimaryModule, it is not compatible");
                    m_primaryModule = value;
                }
            }
        }
        /// <summary>
        /// Works like PrimaryModule, with ConnectedModuleRemove as the hook, but only ownership by
        /// this node is checked; there is no catalog compatibility test.
        /// </summary>
        public IModule ConnectedModule
        {
            get { return m_connectedModule; }
            protected internal set
            {
                lock (this)
                {
                    if (IsDisposed)
                    {
                        Logger.Instance.Warn("Accessing disposed object");
                        return;
                    }
                    if (value == null) // set to null
                    {
                        ConnectedModuleRemove();
                        m_connectedModule = null;
                        return;
                    }
                    if (!ReferenceEquals(value.Node, this))
                        throw new ArgumentException("Connected device must be a child of this Node.");
                    m_connectedModule = value;
                }
            }
        }

        public ISavedConnectionChange SavedConnection => m_lastConnection;
        public String ApplicationName { get; set; }
        public XmlNode CustomXmlTag { get; set; }

        /// <summary>
        /// Interlocked.Exchange returns the old value, so DirtyChanged fires only on a real change.
        /// For example, setting true twice raises one event. Of two threads racing to the same
        /// value, only one sees the change.
        /// </summary>
        public Boolean IsDirty
        {
            get { return m_isDirty != 0; }
            set
            {
                Int32 n = value ? 1 : 0;
                Int32 previous = Interlocked.Exchange(ref m_isDirty, n);
                if (n != previous) m_dirtyEvent.Invoke(this, new DirtyEventArgs(value));
            }
        }

        public event EventHandler<DirtyEventArgs> DirtyChanged
        {
            add { m_dirtyEvent.Add(value); }
            remove { m_dirtyEvent.Remove(value); }
        }

        public event EventHandler<EventArgs> Disposed
        {
            add { m_disposedEvent.Add(value); }
            remove { m_disposedEvent.Remove(value); }
        }

        /// <summary>
        /// The clone gets a new offline connection and no saved connection info, and it reuses this
        /// node's init callback.
        /// </summary>
        public INode CloneAndInitOffline()
        {
            return CloneAndInit(new OfflineConnection(), null, InitCallback);
        }
        public INode CloneAndInitOffline(Action<INode> nodeInitialized)
        {
            return CloneAndInit(new OfflineConnection(), null, nodeInitialized);
        }

        /// <summary>
        /// The clone shares the live connection and copies the saved connection data. The shared
        /// connection's use count rises, so disposing the clone does not dispose the connection
        /// while this node still holds it.
        /// </summary>
        public INode CloneAndInit()
        {
            return CloneAndInit(Connection, SavedConnection.Data.Value, InitCallback);
        }

        /// <summary>
        /// Copies the chosen record types from this node into a node with the same catalog path,
        /// through the IUXML adapter registered for this node's DataGuid. The UpdatedDataSet is
        /// disposed right after the write. A disposed source logs a warning and returns without
        /// copying.
        /// </summary>
        public void PushToNode(INode node, RecordTypes recordTypes = RecordTypes.AllConfig)
        {
            Guard.ArgumentNotNull(node, nameof(node));
            if (IsDisposed)
            {
                Logger.Instance.Warn("Accessing disposed object");
                return;
            }
            if (!AreNodesCompatible(node))
                throw new ArgumentException("provided node isn't compatible with this node - cannot push data");
            INodeIuxmlAdapter adapter = IuxmlAdapters.IuuxNodeAdapters[DataGuid];
            NodeRecordInfo data = adapter.GetData(this, recordTypes, GetLiveDataOptions.None);
            using (UpdatedDataSet updateSet = new UpdatedDataSet(node))
            {
                adapter.SetData(node, data, SetLiveDataOptions.None, DateTime.UtcNow, updateSet);
            }
        }

        /// <summary>
        /// Returns false, logging the error, when either catalog lookup fails, and also when the id
        /// is excluded. Otherwise the id's catalog node path must equal this node's.
        /// ModuleCanBePrimaryModule is the subclass veto and is checked last.
        /// </summary>
        public bool IsCompatiblePrimaryModule(ModuleId id)
        {
            var idIsExcluding = ObjectCatalog.Default.GetIfCatalogExclude(id.AllIdParts, true);
            if (!idIsExcluding.Result.IsSuccess())
            {
                Logger.Instance.Error(idIsExcluding.Result);
                return false;
            }
            if (idIsExcluding.Data)
                return false;

            var nodePath = ObjectCatalog.Default.GetNodeCatalogPath(id);
            if (!nodePath.Result.IsSuccess())
            {
                Logger.Instance.Error(nodePath.Result);
                return false;
            }
            return CatalogNodePath == nodePath.Data &&
                   ModuleCanBePrimaryModule(id);
        }

        /// <summary>
        /// Compatibility is only equality of catalog path strings, so two nodes whose paths are
        /// both null also count as compatible. An INode that is not a Node throws
        /// InvalidCastException.
        /// </summary>
        public Boolean AreNodesCompatible(INode otherNode)
        {
            return CatalogNodePath == ((Node)otherNode).CatalogNodePath;
        }

        /// <summary>
        /// Maps a module of another compatible node to the module at the same path here. The result
        /// is null when the module is missing or disposed, has no node, comes from a different
        /// catalog path or was initialized to a different level, or when the path is not found
        /// here.
        /// </summary>
        public IModule GetCorrespondingModule(IModule otherModule)
        {
            if (ReferenceEquals(otherModule, null) ||
                otherModule.IsDisposed ||
                ReferenceEquals(otherModule.Node, null) ||
                CatalogNodePath != ((Node)otherModule.Node).CatalogNodePath ||
                otherModule.Node.InitResult.InitializedTo != InitResult.InitializedTo)
                return null;
            String path = otherModule.Node.GetPathToModule(otherModule);
            IModule module;
            TryGetModule(path, out module);
            return module;
        }

        public Result LoadConfigData(ModuleId id)
        {
            return LoadConfigurationData(id);
        }

        /// <summary>
        /// Works on a clone: this node's configuration is pushed into it, the clone uploads
        /// configuration and then module data on the two child tokens, and its data is pushed back
        /// into this node. Trends on the connection stay paused for the whole sequence, and the
        /// clone is disposed at the end.
        /// </summary>
        public void UploadFull(TaskToken token)
        {
            IList<TaskToken> tokens = token.Split(new uint[] { 1, 9 });
            using (INode node = CloneAndInit())
            using (TrendManager.GetTrendPause(Connection))
            {
                PushToNode(node);
                node.UploadConfigData(tokens[0]);
                node.UploadModuleData(tokens[1]);
                node.PushToNode(this);
            }
        }

        #region Non-Static

        /// <summary>
        /// The order matters. Catalog module data is added first, then InitializeNode and the
        /// callback run, so they can still add init steps. Only after that are the step lists and
        /// data frozen and the children initialized. Any exception becomes a failed InitResult
        /// instead of propagating.
        /// </summary>
        internal override InitResult InternalInitialize() // NO LOCK
        {
            try
            {
                Response<HashSet<ModuleData>> moduleData = ObjectCatalog.Default.GetModuleDataForNode(new NativeTypeId());
                if (!moduleData.Result.IsSuccess())
                    return new InitResult(moduleData.Result, Math2.Version0);
                ModuleDataCollection values = (ModuleDataCollection)Data;
                values.AddRange(moduleData.Data);
                InitResult result = InitializeNode();
                InitCallback(this);
                // The step lists are swapped for their AsReadOnly forms here. InitializeNode and
                // the callback above are therefore the last points where steps can be added.
                InitModuleDataSteps = InitModuleDataSteps.AsReadOnly();
                PostInitModuleSteps = PostInitModuleSteps.AsReadOnly();
                PreInitModuleSteps = PreInitModuleSteps.AsReadOnly();
                values.Freeze();
                using (TaskToken token = new TaskToken())
                {
                    values.SetupInitRatio(token);
                    values.InitializeChildren(token);
                }
                // The result of InitializeNode is returned; children initialized afterwards do not
                // change it. Their state shows up through DataInitResult.
                return result;
            }
            catch (Exception exception)
            {
                return new InitResult(exception.GetAsResult(), Math2.Version0);
            }
        }

        /// <summary>
        /// Exceptions during disposal are logged, not rethrown, so Dispose can be called from using
        /// blocks without throwing.
        /// </summary>
        public void Dispose()
        {
            try { InternalDispose(true); }
            catch (Exception ex) { Logger.Instance.Error(ex); }
        }

        /// <summary>
        /// Sub-elements are disposed and the callback is cleared only when disposing. The
        /// connection use is released in both cases; disposing only decides whether a connection
        /// with no remaining users is disposed. Disposed is raised in finally, so subscribers hear
        /// of it even if base disposal throws.
        /// </summary>
        internal override void InternalVirtDispose(bool disposing) // NO LOCK
        {
            try
            {
                lock (this)
                {
                    if (disposing)
                    {
                        m_subElements.Dispose(disposing);
                        m_initCallback = null;
                    }
                }
                RemoveConnectionUse(disposing);
                base.InternalVirtDispose(disposing);
            }
            finally
            {
                if (disposing)
                    m_disposedEvent.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Exceptions from the ModuleDisposing hook are swallowed so the primary and connected
        /// references are still cleared. Clearing them runs PrimaryModuleRemove and
        /// ConnectedModuleRemove.
        /// </summary>
        internal void InternalModuleDisposing(Module module)
        {
            try { ModuleDisposing(module); }
            catch { }
            if (ReferenceEquals(PrimaryModule, module))
                PrimaryModule = null;
            if (ReferenceEquals(ConnectedModule, module))
                ConnectedModule = null;
        }

        protected virtual void ModuleDisposing(IModule module)
        { }

        /// <summary>
        /// The catalog path, utility, module id and saved connection are copied before Initialize,
        /// so the clone already has them while it initializes. The clone is initialized from the
        /// same catalog XML this node stored.
        /// </summary>
        private Node CloneAndInit(IConnection connection, ConnectionInfo lastConnection, Action<INode> nodeInitialized)
        {
            Node newNode = (Node)CloneWithoutData();
            UpdatedDataSet updatedSet = new UpdatedDataSet(newNode);
            newNode.CatalogNodePath = CatalogNodePath;
            newNode.Utility = Utility;
            newNode.ModuleId = ModuleId;
            newNode.SavedConnection.SetData(newNode.SavedConnection.GetData(lastConnection, DateTime.UtcNow), updatedSet);
            newNode.Initialize(XmlData, nodeInitialized, connection);
            return newNode;
        }

        protected virtual Boolean ModuleCanBePrimaryModule(ModuleId id)
        {
            return true;
        }

        /// <summary>
        /// Breadth-first walk of the element tree. An element that is not an IModule is treated as
        /// an IModuleSet and its children are queued, so only leaf modules are returned.
        /// </summary>
        private List<IModule> GetAllModules()
        {
            List<IModule> modules = new List<IModule>();
            Queue<SubElement> allSubElements = new Queue<SubElement>(m_subElements.Values);
            while (allSubElements.Count > 0)
            {
                SubElement node = allSubElements.Dequeue();
                if (node is IModule)
                    modules.Add(node as IModule);
                else
                    foreach (var subNode in (((IModuleSet)node).SubElements).Values) allSubElements.Enqueue(subNode);
            }
            return modules;
        }

        internal void FireAllModuleDataInitialized()
        {
            m_allModuleDataInitialized.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The previous connection use is released with disposing set to true, so the old
        /// connection is disposed if no other node uses it. For example, two nodes sharing a
        /// connection give a count of 2. Disposing one leaves 1 with the connection open; disposing
        /// the second removes the entry and disposes it. A null connection becomes an offline
        /// connection.
        /// </summary>
        private void SetConnection(IConnection value)
        {
            lock (this)
            {
                RemoveConnectionUse(true);
                if (value == null) 
                    value = new OfflineConnection();
                m_connection = value;
                TranslatorConnection.RegisterConnection(value);
                lock (s_connectionsUsed)
                {
                    if (!s_connectionsUsed.TryGetValue(value, out int key))
                        key = 0;
                    key++;
                    s_connectionsUsed[value] = key;
                }
            }
        }
        
        protected virtual void ConnectedModuleRemove() { }
        protected virtual void PrimaryModuleRemove() { }

        /// <summary>
        /// Subclass hook that scales a module's share of progress; the default 1.0 leaves the ratio
        /// from SetupInitRatio unchanged.
        /// </summary>
        protected virtual Double GetInitializeScalingOfModule(IModule module)
        {
            return 1.0;
        }
        
        /// <summary>
        /// The breadth-first walk gives each element its owner: the node for top-level elements and
        /// the containing set for nested ones. It collects only modules that have not started. Each
        /// phase then runs for all modules before the next begins: Initialize, progress scaling,
        /// data children, and PostInitialize.
        /// </summary>
        protected internal void InitAllModules(TaskToken token)
        {
            Queue<Tuple<SubElement, NodeCacheable>> allSubElements = new Queue<Tuple<SubElement, NodeCacheable>>(m_subElements.Values.Select(a => new Tuple<SubElement, NodeCacheable>(a, this)));
            List<Module> allModules = new List<Module>();
            // Queue up SubElements
            while (allSubElements.Count > 0)
            {
                var node = allSubElements.Dequeue();
                SubElement element = node.Item1;
                NodeCacheable elementOwner = node.Item2;
                element.InitializeOwner(elementOwner);
                if (element is Module)
                {
                    if (element.InitResult.InitAmount == InitializedAmount.None)
                        allModules.Add((Module)element);
                }
                else
                {
                    foreach (var subNode in ((IModuleSet)element).SubElements.Values)
                        allSubElements.Enqueue(new Tuple<SubElement, NodeCacheable>(subNode, (NodeCacheable)element));
                }
            }
            // Initialize modules that need to be
            var dataToken = token.GetZeroChild();
            // One progress token per collected module, matched to allModules by index. The work
            // itself is passed the zero child token, so these tokens are only used to set each
            // module's progress scale.
            var moduleTokens = token.Split(allModules.Count);
            foreach (Module module in allModules)
            {
                module.Initialize(dataToken);
            }
            for (int i = 0; i < allModules.Count; i++)
            {
                var module = allModules[i];
                var moduleToken = moduleTokens[i];
                var maxProgress = ((ModuleDataCollection)module.Data).SetupInitRatio(moduleToken);
                // Example: a ratio of 150 with a scaling of 0.33 gives 49.5, which the uint cast
                // truncates to 49.
                maxProgress = (uint)(maxProgress * GetInitializeScalingOfModule(module));
                moduleToken.Progress.ChangeScale(maxProgress);
            }
            foreach (Module module in allModules)
            {
                ((ModuleDataCollection)module.Data).InitializeChildren(dataToken);
            }
            foreach (Module module in allModules)
            {
                module.PostInitialize(dataToken);
            }
            // Clears the cached DataInitResult so the next read merges in the newly initialized
            // modules.
            m_totalInitResult = InitResult.GetUnstartedResult();
        }
        /// <summary>
        /// Unlike InitAllModules, this collects every module whatever its init state and does not
        /// reassign owners. It runs only the data-children and PostInitialize phases, on a zero
        /// child token disposed at the end.
        /// </summary>
        protected internal void InitModuleDataOnly(TaskToken token)
        {
            Queue<Tuple<SubElement, NodeCacheable>> allSubElements = new Queue<Tuple<SubElement, NodeCacheable>>(m_subElements.Values.Select(a => new Tuple<SubElement, NodeCacheable>(a, this)));
            List<Module> allModules = new List<Module>();
            // Queue up SubElements
            while (allSubElements.Count > 0)
            {
                var node = allSubElements.Dequeue();
                SubElement element = node.Item1;
                if (element is Module)
                {
                    allModules.Add((Module)element);
                }
                else
                {
                    foreach (var subNode in ((IModuleSet)element).SubElements.Values)
                        allSubElements.Enqueue(new Tuple<SubElement, NodeCacheable>(subNode, (NodeCacheable)element));
                }
            }
            using (var dataToken = token.GetZeroChild())
            {
                foreach (var module in allModules)
                {
                    ((ModuleDataCollection)module.Data).InitializeChildren(dataToken);
                }
                foreach (var module in allModules)
                {
                    module.PostInitialize(dataToken);
                }
            }
            m_totalInitResult = InitResult.GetUnstartedResult();
        }
        /// <summary>
        /// Same walk, owner assignment and module selection as InitAllModules, but it stops after
        /// Initialize and progress scaling. Data children and PostInitialize are not run, and the
        /// cached DataInitResult is left as it is.
        /// </summary>
        protected internal void InitModulesOnly(TaskToken token)
        {
            Queue<Tuple<SubElement, NodeCacheable>> allSubElements = new Queue<Tuple<SubElement, NodeCacheable>>(m_subElements.Values.Select(a => new Tuple<SubElement, NodeCacheable>(a, this)));
            List<Module> allModules = new List<Module>();
            // Queue up SubElements
            while (allSubElements.Count > 0)
            {
                var node = allSubElements.Dequeue();
                SubElement element = node.Item1;
                NodeCacheable elementOwner = node.Item2;
                element.InitializeOwner(elementOwner);
                if (element is Module)
                {
                    if (element.InitResult.InitAmount == InitializedAmount.None)
                        allModules.Add((Module)element);
                }
                else
                {
                    foreach (var subNode in ((IModuleSet)element).SubElements.Values)
                        allSubElements.Enqueue(new Tuple<SubElement, NodeCacheable>(subNode, (NodeCacheable)element));
                }
            }
            // Initialize modules that need to be
            var dataToken = token.GetZeroChild();
            var moduleTokens = token.Split(allModules.Count);
            foreach (Module module in allModules)
            {
                module.Initialize(dataToken);
            }
            for (int i = 0; i < allModules.Count; i++)
            {
                var module = allModules[i];
                var moduleToken = moduleTokens[i];
                var maxProgress = ((ModuleDataCollection)module.Data).SetupInitRatio(moduleToken);
                maxProgress = (uint)(maxProgress * GetInitializeScalingOfModule(module));
                moduleToken.Progress.ChangeScale(maxProgress);
            }
        }

        /// <summary>
        /// Takes only the static table lock, not the node lock. A connection not in the table is
        /// left alone. When its count drops to zero or below, the entry is removed, and the
        /// connection is disposed only if disposing is true.
        /// </summary>
        private void RemoveConnectionUse(Boolean disposing) // NO LOCK
        {
            lock (s_connectionsUsed)
            {
                if (Connection == null)
                    return;
                if (s_connectionsUsed.TryGetValue(Connection, out Int32 connectionCnt))
                {
                    connectionCnt--;
                    if (connectionCnt <= 0)
                    {
                        s_connectionsUsed.Remove(Connection);
                        if (disposing) Connection.Dispose();
                    }
                    else
                        s_connectionsUsed[Connection] = connectionCnt;
                }
            }
        }
        /// <summary>
        /// An empty path means the node itself, and a null path returns false. Text before the last
        /// ';' is a module path resolved by TryGetModule. Text after it must parse as the Guid of a
        /// data entry in that module, or in the node's own data when there is no ';'.
        /// </summary>
        public Boolean TryGetDataManager(String pathId, out IDataManager dataManager)
        {
            dataManager = null;
            if (ReferenceEquals(pathId, null)) return false;
            if (pathId == String.Empty)
            {
                dataManager = this;
                return true;
            }
            Int32 index = pathId.LastIndexOf(';');
            IModuleDataCollection moduleData;
            if (index >= 0)
            {
                String modulePath = pathId.Substring(0, index);
                IModule module;
                if (!TryGetModule(modulePath, out module))
                    return false;
                moduleData = module.Data;
            }
            else
            {
                moduleData = Data;
            }
            // The module data guid is always the non-changeable part of the path
            Guid guid;
            // With no ';', index is -1, so Substring(0) parses the whole path as the Guid.
            if (!Guid.TryParse(pathId.Substring(index + 1), out guid))
                return false;
            // Get data
            IModuleData data;
            if (!moduleData.TryGetValue(guid, out data))
                return false;
            dataManager = data;
            return true;
        }

        /// <summary>
        /// The path is split at the first '\'. The left part selects a data manager through
        /// TryGetDataManager, and the rest is resolved by that manager. For example, "\x" gives an
        /// empty left part, which resolves to this node and goes to TryGetChangingDataOfSelf. A
        /// path without '\' returns false.
        /// </summary>
        public sealed override Boolean TryGetChangingData(string pathId, out IChangingData changingData)
        {
            if (String.IsNullOrEmpty(pathId))
            {
                changingData = null;
                return false;
            }
            Int32 index = pathId.IndexOf('\\');
            if (index < 0)
            {
                changingData = null;
                return false;
            }
            IDataManager manager;
            if (!TryGetDataManager(pathId.Substring(0, index), out manager))
            {
                changingData = null;
                return false;
            }
            if (ReferenceEquals(manager, this))
                return ((Node)manager).TryGetChangingDataOfSelf(pathId.Substring(index + 1), out changingData);
            return manager.TryGetChangingData(pathId.Substring(index + 1), out changingData);
        }

        protected abstract Boolean TryGetChangingDataOfSelf(String pathId, out IChangingData changingData);

        /// <summary>
        /// Data not owned by a module is addressed by its guid alone. Module data is addressed by
        /// the XML-encoded module path, ';' and the guid, which is the layout TryGetDataManager
        /// splits.
        /// </summary>
        public String GetPathToModuleData(IModuleData moduleData)
        {
            Guard.ArgumentNotNull(moduleData, nameof(moduleData));
            IModule module = moduleData.Owner as IModule;
            if (ReferenceEquals(module, null))
            {
                return moduleData.DataGuid.ToString();
            }
            String modulePath = GetPathToModule(module);
            return string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}", XmlConvert.EncodeName(modulePath), ';', moduleData.DataGuid);
        }

        public abstract String GetPathToModule(IModule module);
        public abstract Boolean TryGetModule(String path, out IModule module);
        /// <summary>
        /// Math2.TryParseHexList turns the path into a list of indexes. The walk starts at the node
        /// and follows SubElements by index at each step, failing if a step is not an IModuleSet or
        /// has no such index. The final element must be a Module, so an empty list, which leaves
        /// the node itself, returns false.
        /// </summary>
        protected Boolean TryGetModuleV1(String path, out IModule module)
        {
            List<Int32> list;
            if (!Math2.TryParseHexList(path, out list))
            {
                module = null;
                return false;
            }
            NodeCacheable child = this;
            foreach (Int32 n in list)
            {
                if (!(child is IModuleSet))
                {
                    module = null;
                    return false;
                }
                SubElement subElement;
                if (!((IModuleSet)child).SubElements.TryGetValue(n, out subElement))
                {
                    module = null;
                    return false;
                }
                child = subElement;
                if (ReferenceEquals(child, null))
                {
                    module = null;
                    return false;
                }
            }
            module = child as Module;
            return !ReferenceEquals(module, null);
        }

        /// <summary>
        /// Collects the module's index and then each enclosing ModuleSet's index, stopping at the
        /// first owner that is not a ModuleSet. The list is reversed to root-first order; for
        /// example, module 3 inside set 1 gives [1, 3].
        /// </summary>
        protected internal List<Int32> GetLocationIndexList(IModule module)
        {
            Module deviceModule = (Module)module;
            List<Int32> list = new List<Int32>();
            list.Add(deviceModule.Index);
            for (ModuleSet set = deviceModule.Owner as ModuleSet; !ReferenceEquals(set, null); set = set.Owner as ModuleSet)
                list.Add(set.Index);
            list.Reverse();
            return list;
        }

        /// <summary>
        /// An empty path is what TryGetDataManager resolves to the node itself.
        /// </summary>
        public sealed override string PathId => string.Empty;

        public override Result CanWrite(IChangingData writable)
        {
            return CanWrite(writable, null);
        }
        /// <summary>
        /// The manager defaults to the writable's own manager, and a different explicit manager
        /// throws. The checks run in order: disposed, connection down, and object not supported. If
        /// all pass, the TestCanWrite subscribers decide through the CanWrite field of the args.
        /// With a null writable, only the disposed and connection checks and the handlers apply.
        /// </summary>
        public Result CanWrite(IChangingData writable, IDataManager manager)
        {
            if (!ReferenceEquals(writable, null) &&
                !ReferenceEquals(manager, null) &&
                !ReferenceEquals(writable.Manager, manager))
                throw new ArgumentException("manager must own writable");
            if (ReferenceEquals(manager, null) && !ReferenceEquals(writable, null))
                manager = writable.Manager;
            if (IsDisposed)
                return new Result("Unable to write - is disposed",
                    string.Empty,
                    Resources.WriteDisposed,
                    new string[] { Resources.RWDisposed_Cause1, Resources.RWDisposed_Cause2 });
            if (Connection.Status == StatusConnection.Down)
                return new Result(@"Cannot read or write - connection is down",
                    Resources.Header_CommError,
                    CommonStrings.BrokenConnection());
            if (!ReferenceEquals(writable, null) &&
                !writable.IsSupported)
                return new Result(@"device doesn't support object: " + writable.PathId,
                    Resources.NotSupported_Header,
                    string.Format(CultureInfo.CurrentCulture, Resources.NotSupported_Message, writable.Description));
            TestCanWriteEventArgs canWriteArgs = new TestCanWriteEventArgs(writable, manager);
            m_testCanWrite.Invoke(this, canWriteArgs);
            return canWriteArgs.CanWrite;
        }

        public event EventHandler<EventArgs> CanWriteRefreshed
        {
            add { m_canWriteRefreshed.Add(value); }
            remove { m_canWriteRefreshed.Remove(value); }
        }

        /// <summary>
        /// Only raises CanWriteRefreshed so listeners re-run their write checks; no result is
        /// cached here.
        /// </summary>
        public void RefreshCanWrite()
        {
            m_canWriteRefreshed.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<TestCanWriteEventArgs> TestCanWrite
        {
            add { m_testCanWrite.Add(value); }
            remove { m_testCanWrite.Remove(value); }
        }

        /// <summary>
        /// If the args hold no values to validate, ValidateValue is not raised at all; otherwise
        /// the handlers record their findings on the shared args.
        /// </summary>
        public override void Validate<TData>(IValidateData<TData> element, IEnumerable<ValidateResponse<TData>> values)
        {
            Guard.ArgumentNotNull(element, "writable");
            Guard.ArgumentNotNull(values, nameof(values));
            var args = new ValidateValueEventArgs(element, values);
            if (args.ToValidate.Count == 0)
                return;
            m_validateValue.Invoke(this, args);
        }

        /// <summary>
        /// Only raises ValidateRefresh; this class keeps no validation state of its own.
        /// </summary>
        public void RefreshValidation()
        {
            m_validateRefresh.Invoke(this, EventArgs.Empty);
        }
        public event EventHandler<ValidateValueEventArgs> ValidateValue
        {
            add { m_validateValue.Add(value); }
            remove { m_validateValue.Remove(value); }
        }

        public event EventHandler<EventArgs> ValidateRefresh
        {
            add { m_validateRefresh.Add(value); }
            remove { m_validateRefresh.Remove(value); }
        }
        #endregion
    }
}
