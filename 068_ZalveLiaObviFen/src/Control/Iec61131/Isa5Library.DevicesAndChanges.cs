/*
 * Exposes this library's device infos, device nodes and library dependencies as collections built
 * on first read and cached in fields, with each public getter reading under SyncRoot.
 * Documentation and online behavior are read from and written to the project row. Device nodes and
 * configurations are linked through _deviceNodesAndConfigurationsSync: GetConfigurationsCore sets
 * its Target and InitializeDeviceNodes sets its Source, so the two can be initialized in either
 * order. OnListChanged and OnPropertyChanged mark the library dirty unless an online session is
 * active, and route each change by sender type to handlers for ordering, cleaning, cache reset and
 * workbench network selection. Referenced libraries' data type changes are mirrored into this
 * library's DataTypes.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Collections.Specialized;
using System.Collections;
using System.ComponentModel;
using ZalveLia.Acf;
using System.Xml.Linq;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Workbench.Aam;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Iec61499;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Build;
using ZalveLia.ObviFen.Control.Iec61499;
using ZalveLia.Acf.Aam;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.Acf.Core.Diagnostics;
using ZalveLia.DotNet.Util;
using System.Windows;
using System.Xml.XPath;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    public partial class Isa5Library : AcfLibrary, IIsa5Library
    {
        #region Public variables
        /// <summary>
        /// The lock covers the lazy build in GetDeviceInfos, which takes no lock of its own, so
        /// concurrent first reads do not each create a collection.
        /// </summary>
        public IAcfCollection<IAcfDeviceInfo> DeviceInfos
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetDeviceInfos();
                }
            }
        }

        /// <summary>
        /// Returns the cached collection, or builds it when the field is null, either on first use
        /// or after OnDeviceInfoListChanged has cleared it.
        /// </summary>
        protected IAcfCollection<IAcfDeviceInfo> GetDeviceInfos()
        {
            return _deviceInfos ?? InitializeDeviceInfos();
        }

        /// <summary>
        /// The field is assigned before PostInitializeChild runs, and the same instance is
        /// returned, so the cache and the caller share one collection.
        /// </summary>
        private IAcfCollection<IAcfDeviceInfo> InitializeDeviceInfos()
        {
            _deviceInfos = CreateInitialDeviceInfos();

            PostInitializeChild(_deviceInfos);

            return _deviceInfos;
        }

        /// <summary>
        /// Device infos are the collection GetTargets returns, which is why OnDeviceInfoListChanged
        /// resets _targets and _deviceInfos together.
        /// </summary>
        private IAcfCollection<IAcfDeviceInfo> CreateInitialDeviceInfos()
        {
            return GetTargets();
        }

        /// <summary>
        /// Reads under SyncRoot for the same reason as DeviceInfos, since GetDeviceNodes does not
        /// lock.
        /// </summary>
        public IAcfCollection<IAcfDeviceNode> DevicesNodes
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetDeviceNodes();
                }
            }
        }

        private IAcfCollection<IAcfDeviceNode> GetDeviceNodes()
        {
            var result = _deviceNodes ?? InitializeDeviceNodes();

            return result;
        }

        /// <summary>
        /// The base result is discarded and the _configurations field is returned instead, so the
        /// base call is relied on for its effects. Pointing the sync Target at it links
        /// configurations to device nodes even if the nodes are built later.
        /// </summary>
        protected override IAcfCollection<IAcfConfiguration> GetConfigurationsCore()
        {
            base.GetConfigurationsCore();

            _deviceNodesAndConfigurationsSync.Target = _configurations;

            return _configurations;
        }

        /// <summary>
        /// The sync Source is only attached when a collection was created; this class's
        /// CreateInitialDeviceNodes always returns one, but an override may return null.
        /// </summary>
        private IAcfCollection<IAcfDeviceNode> InitializeDeviceNodes()
        {

            _deviceNodes = CreateInitialDeviceNodes();

            if (_deviceNodes != null)
            {
                PostInitializeChild(_deviceNodes);

                // The _deviceNodesAndConfigurationsSync may already be initialized by calling
                // GetConfigurations.

                _deviceNodesAndConfigurationsSync.Source = new Isa5CollectionSync(_deviceNodes, _deviceNodesAndConfigurationsSync);
            }
            return _deviceNodes;
        }

        /// <summary>
        /// Builds nodes from the database's configuration rows, skipping rows in the Deleted state,
        /// whose values a DataRow cannot read. Without a database the collection starts empty.
        /// </summary>
        protected virtual IAcfCollection<IAcfDeviceNode> CreateInitialDeviceNodes()
        {
            IAcfCollection<IAcfDeviceNode> value = null;

            // The cast reaches GetDatabase through the IIsa5DatabaseWrapper interface that this
            // library implements.
            var project = ((IIsa5DatabaseWrapper)this).GetDatabase();

            if (project != null)
            {
                var source = project.Configurations.Where(row => row.RowState != DataRowState.Deleted).Select(row => row.GetWrapper());

                value = new Isa5ConfigurationCollection<IAcfDeviceNode>(source);
            }
            else
            {
                value = new Isa5ConfigurationCollection<IAcfDeviceNode>();
            }
            return value;
        }

        public FileSystemInfo GetFileSystemPath(AcfFileSystemBindingKind bindingKind)
        {
            return GetFileSystemPathCore(bindingKind);
        }

        /// <summary>
        /// For SimulatedConfigurationSupport the file goes in a sibling folder named after the
        /// library. Example: Moniker C:\Work\Proj\app.prj and Name Lib1 give C:\Work\Lib1\app.prj.
        /// If the project folder has no parent, or for any other kind, the project file itself is
        /// returned.
        /// </summary>
        protected virtual FileSystemInfo GetFileSystemPathCore(AcfFileSystemBindingKind bindingKind)
        {
            //in border case
            if (Moniker == string.Empty)
            {
                return null;
            }

            var projectFile = new FileInfo(Moniker);
            if (bindingKind == AcfFileSystemBindingKind.SimulatedConfigurationSupport && projectFile.Directory.Parent != null)
            {
                string simulatedConfigPath = Path.Combine(projectFile.Directory.Parent.FullName, this.Name);
                simulatedConfigPath = Path.Combine(simulatedConfigPath, projectFile.Name);
                return new FileInfo(simulatedConfigPath);
            }
            else
            {
                return projectFile;
            }
        }

        /// <summary>
        /// Kept for older callers: it ignores the binding kind, and assigning it always throws.
        /// </summary>
        [Obsolete("This method is replaced by GetFileSystemPath()")]
        public FileSystemInfo FileSystemPath
        {
            get { return new FileInfo(Moniker); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// The feature check runs before the lock; when it is denied, the set returns without any
        /// change or notification.
        /// </summary>
        public string Documentation
        {
            get 
            { 
                lock (SyncRoot)
                {
                    return GetDocumentation();
                }
            }

            set
            {
                if (!DemandFeature("SetDocumentation", AcfControlFeatures.EditLibrary, AcfFeatureArgs.Empty))
                {
                    return;
                }

                lock (SyncRoot)
                {
                    SetDocumentation(value);
                }
            }
        }

        /// <summary>
        /// IsCommentNull is checked first because a typed DataSet column accessor throws on a
        /// DBNull value; a missing row or a null comment both read as an empty string.
        /// </summary>
        private string GetDocumentation()
        {
            if (GetProjectRow() != null && !GetProjectRow().IsCommentNull())
            {
                return GetProjectRow().Comment;
            }

            return string.Empty;
        }

        /// <summary>
        /// Null is turned into an empty string so it compares equal to the getter's empty result;
        /// for example, setting null on a library with no comment sends no notification. Without a
        /// project row the value is dropped. The Changing and Changed notifications bracket the
        /// write to the row.
        /// </summary>
        private void SetDocumentation(string documentation)
        {
            if (documentation == null)
            {
                // Empty comments are never null
                documentation = string.Empty;
            }

            //no work to do- comments are the same
            if (string.Equals(GetDocumentation(), documentation))
            {
                return;
            }

            if (GetProjectRow() == null)
            {
                return;
            }

            NotifyPropertyChanging("Documentation");
            GetProjectRow().Comment = documentation;
            NotifyPropertyChanged("Documentation");
        }

        /// <summary>
        /// Always true for this library.
        /// </summary>
        public bool IsRtfAccepted
        {
            get
            {
                return true;
            }
        }

        public virtual AcfOnlineBehavior OnlineBehavior
        {
            // A missing project row or a null column reads as Auto; other values are cast straight to
            // the enum.
            get { return GetProjectRow() == null || GetProjectRow().IsOnlineBehaviorNull() ? AcfOnlineBehavior.Auto : (AcfOnlineBehavior)GetProjectRow().OnlineBehavior; }
            // Stores the enum's integer value in the row column, the reverse of the getter's cast.
            set { GetProjectRow().OnlineBehavior = (int)value; }
        }

        /// <summary>
        /// Backed by a plain field: not locked, not stored in the project row and raising no change
        /// notification.
        /// </summary>
        public bool SupportMonitoring
        {
            get
            {
                return GetSupportMonitoringCore();
            }
            set
            {
                SetSupportMonitoringCore(value);
            }
        }

        private bool GetSupportMonitoringCore()
        {
            return this.supportMonitoring;
        }

        private void SetSupportMonitoringCore(bool value)
        {
            this.supportMonitoring = value;
        }

        private IAcfCollection<IAcfDependency> GetDependencies()
        {
            return _dependencies ?? InitializeDependencies();
        }

        /// <summary>
        /// Built from the project's library rows; PostInitializeChild runs on the new collection
        /// before it is cached and returned.
        /// </summary>
        private IAcfCollection<IAcfDependency> InitializeDependencies()
        {
            _dependencies = new Isa5LibraryReferenceCollection(GetInitialLibraryReferences());
            PostInitializeChild(_dependencies);
            return _dependencies;
        }

        /// <summary>
        /// With no project, there are no references. Deleted rows are skipped; the Where and Select
        /// are deferred, so rows are read when the enumerable is consumed.
        /// </summary>
        private IEnumerable<IIsa5LibraryReference> GetInitialLibraryReferences()
        {
            if (_project == null)
            {
                return Enumerable.Empty<IIsa5LibraryReference>();
            }

            var source = _project.Libraries.Where(row => row.RowState != DataRowState.Deleted).Select(row => row.GetWrapper());
            return source;
        }

        public IAcfCollection<IAcfDependency> Dependencies
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetDependencies();
                }
            }
        }

        /// <summary>
        /// A component with no parent at all also counts as owned by this library.
        /// </summary>
        public bool IsOwnsComponent(IAcfElement component)
        {
            return component.Parent == null || component.Parent == this;
        }

        /// <summary>
        /// Changes are ignored while an online session is in any status other than Offline.
        /// Otherwise the library is marked dirty first, then each type test runs independently, so
        /// a sender matching several tests reaches every matching handler. Configuration changes
        /// also reset the device info caches.
        /// </summary>
        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (onlineSessionManager != null && onlineSessionManager.Status != AcfOnlineStatus.Offline)
            {
                return;
            }

            IsDirty = true;

            if (sender is Isa5ResourceIODeviceCollection)
            {
                OnResourceIoDeviceListChanged((Isa5ResourceIODeviceCollection)sender, e);
            }

            if (sender == _definedWords)
            {
                OnDefinedWordListChanged(e);
            }

            if (sender is IAcfCollection<IAcfResource>)
            {
                OnResourceListChanged((IAcfCollection<IAcfResource>)sender, e);
            }

            if (sender is IAcfCollection<IAcfPou>)
            {
                OnPouListChanged((IAcfCollection<IAcfPou>)sender, e);
            }

            if (sender is IAcfCollection<IAcfVariable>)
            {
                OnVariablesListChanged((IAcfCollection<IAcfVariable>)sender, e);
            }

            if (sender is IAcfCollection<IAcfConfiguration>)
            {
                OnConfigurationsListChanged(sender, e);
                OnDeviceInfoListChanged();
            }

            if (sender is Isa5DPMNetworkCollection)
            {
                OnNetworkListChanged((Isa5DPMNetworkCollection)sender);
            }
        }

        /// <summary>
        /// Keeps a subscription to each referenced library's DataTypes so its changes reach
        /// DataTypesCollectionChanged; removal unsubscribes from the same collection. Only Add and
        /// Remove actions are handled, and only references whose Library is an Isa5Library.
        /// </summary>
        private void DependenciesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (sender is IAcfCollection<IAcfDependency>)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e.NewItems.OfType<Isa5LibraryReference>())
                    {
                        var library = item.Library as Isa5Library;
                        if (library != null)
                        {
                            library.DataTypes.CollectionChanged += DataTypesCollectionChanged;
                        }
                    }
                }

                if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    foreach (var item in e.OldItems.OfType<Isa5LibraryReference>())
                    {
                        var library = item.Library as Isa5Library;

                        if (library != null)
                        {
                            library.DataTypes.CollectionChanged -= DataTypesCollectionChanged;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors added data types into this library's DataTypes; on removal, Contains is checked
        /// first so only types present here are removed.
        /// </summary>
        private void DataTypesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (sender is Isa5DataTypeCollection)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e.NewItems.OfType<Isa5DataType>())
                    {
                        DataTypes.Add(item);
                    }
                }

                if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    foreach (var item in e.OldItems.OfType<Isa5DataType>())
                    {
                        if (DataTypes.Contains(item))
                        {
                            DataTypes.Remove(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renumbers configurations by Order with the affected item placed last. Example: existing
        /// Orders 1 and 2 and a newly added item give a list of [1, 2, new], and SetOrder is called
        /// with index 2. On add, the target info feature matrix is also rebuilt from the device
        /// infos.
        /// </summary>
        private void OnConfigurationsListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded ||
                e.ListChangedType == ListChangedType.ItemChanged)
            {
                var syncroot = _configurations.SyncRoot;
                var affectedElement = _configurations.BindingList[e.NewIndex];

                IList orderedList = null;
                // Order configurations
                if (e.ListChangedType == ListChangedType.ItemAdded)
                {
                    orderedList = _configurations.BindingList.OfType<Isa5Configuration>().Where(p => !object.ReferenceEquals(p, affectedElement)).OrderBy(p => p.Order).ToList();
                    InitTargetInfoFeatureMatrix(this.GetDeviceInfos());
                }
                else
                {
                    orderedList = _configurations.BindingList.OfType<Isa5Configuration>().OrderBy(p => p.Order).ToList();
                }

                if (orderedList != null)
                {
                    orderedList.Add(affectedElement);
                    Isa5OrderedElement.SetOrder(orderedList, orderedList.IndexOf(affectedElement), syncroot);
                }
            }
        }

        /// <summary>
        /// IsDirty and IsClosed changes from documents are skipped so they do not mark this library
        /// dirty, and all changes are ignored while online. A configuration Info change updates the
        /// simulator and then still marks the library dirty.
        /// </summary>
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is IAcfDocument && e.PropertyName == "IsDirty")
            {
                // The underlying library is no longer dirty
                return;
            }

            if (sender is IAcfDocument && e.PropertyName == "IsClosed")
            {
                return;
            }

            if (onlineSessionManager != null && onlineSessionManager.Status != AcfOnlineStatus.Offline)
            {
                return;
            }

            var configuration = sender as Isa5Configuration;
            if (configuration != null &&
                e.PropertyName == "Info")
            {
                UpdateSimulator();
            }

            var parameter = sender as Isa5ConnectionConnectParameter;
            if (parameter != null &&
                e.PropertyName == "Value")
            {
                // A changed Value whose row is still Unchanged leaves IsDirty as it is; any other
                // row state, or a parameter with no row, marks the library dirty.
                var row = parameter.GetRow();
                // This is a specific treatment where configuration database is automatically updated
                // when a connection between I/O device Server and its management interfaces is changed
                // (to update IP addresses).
                // The goal is to prevent considering this project is dirty in this specific case.
                if (row != null &&
                    row.RowState == DataRowState.Unchanged)
                {
                    return;
                }
                IsDirty = true;
                return;
            }

            IsDirty = true;
        }

        /// <summary>
        /// Changes to a resource's I/O device list queue that resource for cleaning; collections
        /// with no owning resource are ignored.
        /// </summary>
        private void OnResourceIoDeviceListChanged(IAcfCollection sender, ListChangedEventArgs e)
        {
            var resource = GetResourceFromInnerCollectionItem(sender);
            if (resource == null)
            {
                return;
            }
            AddToElementToCleanIfRequired(resource);
        }

        /// <summary>
        /// A resource without a parent configuration is ignored, and resources on enhanced targets
        /// are never queued for cleaning.
        /// </summary>
        private void OnVariablesListChanged(IAcfCollection sender, ListChangedEventArgs e)
        {
            var resource = GetResourceFromInnerCollectionItem(sender);
            if (resource == null)
            {
                return;
            }

            var configuration = (IIsa5Configuration)resource.Parent;
            if (configuration == null)
            {
                return;
            }

            if (configuration.IsEnhancedTarget)
            {
                // No need to clean
                return;
            }

            AddToElementToCleanIfRequired(resource);
        }

        private static void OnResourceListChanged(IAcfCollection sender, ListChangedEventArgs e)
        {
        }

        /// <summary>
        /// Same rules as for variable lists: the resource is queued only when it has a
        /// configuration that is not an enhanced target.
        /// </summary>
        private void OnPouListChanged(IAcfCollection sender, ListChangedEventArgs e)
        {
            var resource = GetResourceFromInnerCollectionItem(sender);
            if (resource == null)
            {
                return;
            }

            var configuration = (IIsa5Configuration)resource.Parent;
            if (configuration == null)
            {
                return;
            }

            if (configuration.IsEnhancedTarget)
            {
                // No need to clean
                return;
            }

            AddToElementToCleanIfRequired(resource);
        }

        /// <summary>
        /// Renumbers defined words from the added or changed item's index.
        /// </summary>
        private void OnDefinedWordListChanged(ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded ||
                e.ListChangedType == ListChangedType.ItemChanged)
            {
                var syncRoot = _definedWords.SyncRoot;
                Isa5OrderedElement.SetOrder(_definedWords.BindingList, e.NewIndex, syncRoot);
            }
        }

        /// <summary>
        /// Unsubscribes from and drops both cached collections so the next DeviceInfos read
        /// rebuilds them from the current configurations; the simulator is then updated.
        /// </summary>
        private void OnDeviceInfoListChanged()
        {
            if (_targets != null)
            {
                UnsubscribeFromComponent(_targets);
                _targets = null;
            }
            if (_deviceInfos != null)
            {
                UnsubscribeFromComponent(_deviceInfos);
                _deviceInfos = null;
            }
            UpdateSimulator();
        }

        /// <summary>
        /// Runs a Clean with CleanFiles set and no second argument.
        /// </summary>
        private void OnNameChanging()
        {
            Clean(new Isa5CleanOptions { CleanFiles = true }, null);
        }

        /// <summary>
        /// If a network already has the workbench flag, it is kept. Otherwise the first network
        /// whose Isa5NetworkInfo allows workbench communications is flagged; with none, nothing
        /// changes.
        /// </summary>
        private static void OnNetworkListChanged(IAcfCollection networks)
        {
            var managedNetworks = networks.BindingList.Cast<IIsa5Network>();

            if (managedNetworks.Any(network => network.IsWorkbenchNetwork))
            {
                // Since this network already exists, an existing workbench network, which is perhaps 
                // 'IP' (workbench network for a pocket controller) can't be considered instead.
                return;
            }

            IIsa5Network workbenchNetwork = managedNetworks.FirstOrDefault(network => ((Isa5NetworkInfo)network.Info).AllowWorkbenchCommunications);
            if (workbenchNetwork != null)
            {
                // Sets this new network as the workbench network
                workbenchNetwork.IsWorkbenchNetwork = true;
            }
        }

        /// <summary>
        /// ValidateWiringProtocol throws on invalid input. Example: %IX1.2 loses its first
        /// character to give IX1.2, dots become underscores to give IX1_2, and the prefix yields
        /// _IO_IX1_2.
        /// </summary>
        public virtual string MakeNameFromWiringProtocol(string wiring)
        {
            Isa5DirectVariable.ValidateWiringProtocol(wiring);  // throws exception in error cases.
            //to remove '%'
            string sMonkey;
            sMonkey = wiring.Substring(1);
            //replace all '.' by '_'
            string sMonikerFinal = sMonkey.Replace('.', '_');
            //add the default character before the name
            string localVar = String.Format("_IO_{0}", sMonikerFinal);
            return localVar;
        }

        /// <summary>
        /// Returns a fixed opcda URI; derived classes can override it.
        /// </summary>
        protected internal virtual string GetOpcdaUri()
        {
            return @"opcda:///ZalveLia.Gateway.OPC.DA30.2/{99731FB2-AFD5-4CA9-A67D-59F3F6840B4A}";
        }
        #endregion
    }
}
