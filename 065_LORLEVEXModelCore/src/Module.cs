/*
 * Defines a module: a collection of module data, adapters keyed by data Guid, and the combined
 * init result of that data. The node's tree initialization drives it. Initialize runs the node's
 * pre-init steps and then base initialization. PostInitialize runs the post-init steps, drops the
 * store manager and folds every data item's result into DataInitResult.
 * FireAllModuleDataInitialized then notifies subscribers. The module can also push record data to
 * a compatible module and resolve "<data guid>\<path>" strings to changing data.
 */
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// Module Class - Defines the base behavior of a "module" object.
    /// </summary>
    public class Module : SubElement, IModule
    {
        #region Fields
        
        internal const int ClassVersion = 1;
        /// <summary>
        /// Evaluates to version 1.0; InternalInitialize reports it as the module's own init result.
        /// </summary>
        internal static readonly Version ModuleVersion = new Version(Module.ClassVersion, 0);
        /// <summary>
        /// Starts unstarted. PostInitialize replaces it with the combined data result, and Dispose
        /// replaces it with a disposed result.
        /// </summary>
        InitResult m_dataInitResult = InitResult.GetUnstartedResult();
        ModuleDataCollection m_data;
        ModuleId m_moduleID;
        /// <summary>
        /// Backs the AllModuleDataInitialized event; add and remove forward here, and
        /// FireAllModuleDataInitialized invokes it.
        /// </summary>
        private WeakEvent<EventArgs> m_allModuleDataInitialized = new WeakEvent<EventArgs>();
        IManageModuleStore m_initDbManager;

        #endregion

        #region Constructors
        /// <summary>
        /// Module(ModuleId id) Constructor
        /// </summary>
        /// <param name="id">The id of the module.</param>
        public Module(ModuleId id)
        {
            Guard.ArgumentNotNull(id, "id");

            m_moduleID = id;
            m_data = new ModuleDataCollection(this);
        }
        #endregion


        /// <summary>
        /// Keyed by module data Guid; config/actual comparison pairs a data item with its adapter
        /// through this key.
        /// </summary>
        public IConcurrentOrderedDictionary<Guid, ILiveConfigActualAdapter> ConfigActualAdapters { get; } = new BlockingOrderedDictionary<Guid, ILiveConfigActualAdapter>();

        public IConcurrentOrderedDictionary<Guid, ILiveCacheAdapter> CompareCacheAdapters { get; } = new BlockingOrderedDictionary<Guid, ILiveCacheAdapter>();

        public IConcurrentOrderedDictionary<Guid, ILiveCacheAdapter> RecordCacheAdapters { get; } = new BlockingOrderedDictionary<Guid, ILiveCacheAdapter>();

        public event EventHandler<EventArgs> AllModuleDataInitialized
        {
            add { this.m_allModuleDataInitialized.Add(value); }
            remove { this.m_allModuleDataInitialized.Remove(value); }
        }


        /// <summary>
        /// ModuleId property - The "id" of the module
        /// </summary>
        public ModuleId ModuleId { get { return m_moduleID; } }

        public InitResult DataInitResult
        {
            get { return m_dataInitResult; }
        }

        public IModuleDataCollection Data{ get { return m_data; } }

        #region ICacheableObject Members

        protected internal sealed override CacheableObject CloneWithoutData()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Internal module behaviors intended to be called by the Node's tree initialization

        /// <summary>
        /// The getter creates a ModuleStoreManager on first use, and again after PostInitialize
        /// clears it. The setter rejects null and throws InvalidOperationException unless
        /// InitResult.InitAmount is still Uninitialized.
        /// </summary>
        public IManageModuleStore InitDbManager
        {
            get
            {
                if (m_initDbManager.IsNull())
                {
                    m_initDbManager = new ModuleStoreManager(this);
                }
                return m_initDbManager;
            }
            set
            {
                Guard.ArgumentNotNull(value, "value");
                if (InitResult.InitAmount != InitializedAmount.Uninitialized)
                {
                    throw new InvalidOperationException();
                }
                m_initDbManager = value; 
            }
        }

        /// <summary>
        /// The pre-init steps run in the node's order before base initialization.
        /// </summary>
        internal void Initialize(TaskToken token)
        {
            foreach (var step in Node.PreInitModuleSteps)
            {
                step.Initialize(this, token);
            }
            BaseInitialize();
        }

        /// <summary>
        /// Each data item's IsSupported flag is ORed and its InitResult is combined into a result
        /// starting at version 0. The loop stops at the first failing combination. If no item is
        /// supported and the result is a success, the result is replaced by a fixed version-0
        /// success; this includes an empty data collection. Any exception is recorded as the result
        /// and rethrown.
        /// </summary>
        internal void PostInitialize(TaskToken zeroToken)
        {
            try
            {
                foreach (var step in Node.PostInitModuleSteps)
                {
                    step.Initialize(this, zeroToken);
                }
                // Cleared only after the post-init steps have run; a later get creates a new
                // manager.
                m_initDbManager = null;

                var moduleResult = new InitResult(Math2.Version0);
                bool modulesAreSupported = false;
                foreach (var data in this.Data.Values_NoInitialize)
                {
                    modulesAreSupported |= data.IsSupported;
                    moduleResult |= data.InitResult;
                    if (!moduleResult.Result.IsSuccess())
                    {
                        break;
                    }
                }

                if (!modulesAreSupported && moduleResult.Result.IsSuccess())
                {
                    m_dataInitResult = new InitResult(new Result("Module - initialized successfully to version 0"));
                    return;
                }

                m_dataInitResult = moduleResult;
            }
            catch (Exception ex)
            {
                m_dataInitResult = new InitResult(ex.GetAsResult());
                throw;
            }
        }

        internal void FireAllModuleDataInitialized()
        {
            m_allModuleDataInitialized.Invoke(this, EventArgs.Empty);
        }
        #endregion



        #region Custom develop-able virtual methods that can be overridden for more coding flexibility
#pragma warning disable 1591
        /// <summary>
        /// Refuses to initialize without a Node, then freezes the data collection before reporting
        /// ModuleVersion.
        /// </summary>
        internal override InitResult InternalInitialize()
        {
            if (this.Node.IsNull())
                throw new InvalidOperationException("Cannot initialize a Module that is not under a Node");

            m_data.Freeze();
            return new InitResult(Module.ModuleVersion);
        }
#pragma warning restore 1591
        #endregion

        /// <summary>
        /// Base code sets this module's owner and Node first; each data item is then given this
        /// module as its owner.
        /// </summary>
        internal override void InitializeOwner(INodeCacheable owner)
        {
            base.InitializeOwner(owner);
            foreach (ModuleData val in this.m_data.Values_NoInitialize)
            {
                ((ModuleData)val).InitializeOwner(this);
            }
        }

        protected internal override void MovedInNodeTree()
        {
            base.MovedInNodeTree();
            m_data.MovedInNodeTree();
        }

        /// <summary>
        /// Data is disposed first, then the node is told, then the result is marked disposed. Any
        /// exception among these is swallowed so that base.Dispose still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    m_data.Dispose(disposing);
                    if (this.Node.IsNotNull())
                        ((Node)this.Node).InternalModuleDisposing(this);

                    m_dataInitResult = InitResult.GetDisposedResult(this.InitResult);
                }
                catch { }

            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// On a disposed module this logs a warning and returns. Compatibility is judged by the
        /// target module's node. Records of recordTypes are read from this module's data and
        /// written to the target with the current UTC time through the caller's updater.
        /// </summary>
        public void PushToModule(IModule module, RecordTypes recordTypes, UpdatedDataSet updater)
        {
            Guard.ArgumentNotNull(module, "module");

            if (IsDisposed)
            {
                Logger.Instance.Warn("Accessing disposed object");
                return;
            }

            if (!module.Node.AreModulesCompatible(this, module))
            {
                throw new ArgumentException("provided module isn't compatible with this module - cannot push data");
            }

            ModuleRecordInfo data = ModuleCacheAdapter.Instance.GetData(Data, recordTypes);
            ModuleCacheAdapter.Instance.SetData(module.Data, data, SetLiveDataOptions.None, DateTime.UtcNow, updater);
        }

        /// <summary>
        /// Return a path 
        /// </summary>
        /// <param name="changing"></param>
        /// <returns></returns>
        public string GetPathToIChangingData(IChangingData changing)
        {
            // Produces "<data guid>\<path id>", the form that TryGetIChangingData parses back.
            return ((IModuleData)changing.Manager).DataGuid.ToString() + '\\' + changing.PathId;
        }

        /// <summary>
        /// Splits at the first backslash only, so "g\A\B" gives data Guid text "g" and path "A\B".
        /// The method returns false for empty input, a missing separator, an unparsable Guid or an
        /// unknown data Guid.
        /// </summary>
        public bool TryGetIChangingData(string pathModuleToChanging, out IChangingData changing)
        {
            changing = null;

            if (pathModuleToChanging.IsNullOrEmpty())
            {
                return false;
            }

            int indexOfSplitter = pathModuleToChanging.IndexOf('\\');
            if (indexOfSplitter < 0)
            {
                changing = null;
                return false;
            }

            string moduleDataGuid = pathModuleToChanging.Substring(0, indexOfSplitter);
            string pathToChanging = pathModuleToChanging.Substring(indexOfSplitter + 1);

            Guid dataGuid;
            if (!Guid.TryParse(moduleDataGuid, out dataGuid))
            {
                return false;
            }

            IModuleData moduleData;
            if (!Data.TryGetValue(dataGuid, out moduleData))
            {
                return false;
            }
            return moduleData.TryGetChangingData(pathToChanging, out changing);
        }
    }
}
