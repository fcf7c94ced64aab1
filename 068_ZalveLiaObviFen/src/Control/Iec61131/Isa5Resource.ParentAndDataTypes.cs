/*
 * Ties a resource's lifetime to the data rows of its parent configuration. Placing the resource
 * under a configuration adds its resource, properties and network rows to the project database and
 * subscribes to document save events. Removing it deletes its link, group and own rows. After each
 * save, the binding groups' rows are written back through a project connection. Name, comment and
 * the debug-info flag read and write the resource row directly. The monitoring manager and data
 * types are built on first access and registered as children, and the data types are then kept in
 * step with the POU collection.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Globalization;
using ZalveLia.ObviFen.DataAccess;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.ObviFen.FeatureMatrix.Features;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;
using ZalveLia.ObviFen.Utilities;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    public partial class Isa5Resource : AcfResource, IIsa5Resource
    {
        /// <summary>
        /// Order matters here: the old save handlers are removed first, and rows are attached or
        /// removed before base.SetParentCore runs. The save handlers and the initial variable and
        /// target checks are set up only after the base call, so they work against the new parent.
        /// </summary>
        protected override void SetParentCore(IAcfElement newParent)
        {
            // Setting the same parent again does nothing, so the save handlers are never
            // subscribed twice.
            if (newParent == Parent)
            {
                return;
            }

            // Parent still holds the old parent at this point. Its handlers are removed both on a
            // move and on a detach, and they are added back at the end only for an
            // Isa5Configuration parent.
            IAcfNotifyDocumentChange parentDocumentNotifyChange = Parent as IAcfNotifyDocumentChange;
            if (parentDocumentNotifyChange != null)
            {
                parentDocumentNotifyChange.DocumentSaving -= OnBindingSaving;
                parentDocumentNotifyChange.DocumentSaved -= OnBindingSaved;
            }

            if (newParent == null)
            {
                UnsubscribeFromParentNotifications(Parent);
                DetachFromConfiguration();
            }
            else
            {
                // A non-null parent must be an Isa5Configuration; for any other type this cast
                // throws InvalidCastException before anything else changes.
                AttachToConfiguration((Isa5Configuration)newParent);

                if (Parent != null)
                {
                    UnsubscribeFromComponent((IAcfNotifyChange)Parent);
                }

                SubscribeToParentNotifications(newParent);

                // If the resource arrives with a non-empty GUID that another element in the
                // library already uses, it gets a fresh GUID. An empty GUID is left as it is.
                if (_guidId != Guid.Empty && !Isa5SymbolicElementValidator.IsGuidUnique(_guidId, this, Library))
                {
                    ElementGuid = Guid.NewGuid();
                }
            }

            // Only a real detach, where there was a parent and now there is none, marks the cached
            // status as deleted. A move between parents keeps the status.
            if (Parent != null && newParent == null)
            {
                Isa5RowWrapper.UpdateDeletedStatus(ref _status);
            }

            base.SetParentCore(newParent);

            Isa5Configuration configuration;

            // configuration.Info is passed as IIsa5Target through an as-cast, so the validator
            // receives null when Info is not a target.
            if (newParent != null &&
                    (configuration = newParent as Isa5Configuration) != null)
            {
                GetInitialUserSystemVariables();
                FoundFirstValidCodeType();
                ValidateResourceTargetParameterValues(configuration.Info as IIsa5Target, null);

                IAcfNotifyDocumentChange newParentDocumentNotifyChange = newParent as IAcfNotifyDocumentChange;
                if (newParentDocumentNotifyChange != null)
                {
                    newParentDocumentNotifyChange.DocumentSaving += OnBindingSaving;
                    newParentDocumentNotifyChange.DocumentSaved += OnBindingSaved;
                }
            }
        }

        /// <summary>
        /// Runs after the parent document is saved. A resource with no Isa5Library ancestor has
        /// nothing to write, so the method returns.
        /// </summary>
        protected virtual void OnBindingSaved(object sender, AcfDocumentSavedEventArgs e)
        {
            Isa5Library lib = ZalveLia.Acf.AcfUtility.SearchInParent<Isa5Library>(this);
            if (lib == null)
            {
                return;
            }

            UpdateBindingInfo(lib);
        }

        /// <summary>
        /// Intentionally empty; it is subscribed and unsubscribed together with OnBindingSaved, so
        /// an override can act just before a save.
        /// </summary>
        protected virtual void OnBindingSaving(object sender, AcfDocumentSavingEventArgs e)
        {
        }

        /// <summary>
        /// For each group, the network reference is refreshed and the row is written with
        /// UpdateRowOnly. AcceptChanges then marks the row unchanged, so it no longer shows as
        /// modified. The connection is disposed when both loops end or when one of them throws.
        /// </summary>
        private void UpdateBindingInfo(Isa5Library lib)
        {
            using (ProjectDBConnection conn = new ProjectDBConnection(lib))
            {
                foreach (Isa5ExportedBindingGroup expGroup in ExportedBindingGroups)
                {
                    // Exported groups that are null or have no network instance are skipped; the
                    // imported loop below has no such check.
                    if (expGroup == null || expGroup.RefNetworkInstance == null)
                    {
                        continue;
                    }

                    expGroup.SetRefsDPMNetwork(expGroup.RefNetworkInstance);
                    var expRow = expGroup.GetRow();
                    conn.UpdateRowOnly(expRow);
                    expRow.AcceptChanges();
                }

                foreach (Isa5ImportedBindingGroup impGroup in ImportedBindingGroups)
                {
                    impGroup.SetRefsDPMNetwork(impGroup.RefNetworkInstance);
                    var impRow = impGroup.GetRow();
                    conn.UpdateRowOnly(impRow);
                    impRow.AcceptChanges();
                }
            }
        }

        private void AttachToConfiguration(Isa5Configuration configuration)
        {
            ZalveLia.ObviFen.ProjectStructure database = ((IIsa5DatabaseWrapper)configuration).GetDatabase();

            // Configurations that support failover force the linear embedded-table layout before
            // the rows are linked.
            if (configuration.Failover.IsSupportingFailover)
            {
                IsTableEmbedded = true;
                EmbeddedTableType = Isa5EmbeddedTableType.Linear;
            }

            var row = GetRow();
            // Only a detached row is added. A row that already belongs to a table means the
            // resource is already attached, so the rest is skipped and no row is added twice.
            if (row.RowState != DataRowState.Detached)
            {
                return;
            }

            // The resource row is linked and added first, so the properties and network rows can
            // then take it as their parent row.
            row.ConfigurationsRow = configuration.GetRow();
            database.Resources.AddResourcesRow(row);

            var propertiesRow = GetPropertiesRow();
            propertiesRow.ResourcesRow = row;
            database.Resource_properties.AddResource_propertiesRow(propertiesRow);

            var resIxdNetRow = GetResourceIXDNetworkRow();
            resIxdNetRow.ResourcesRow = row;
            database.ResIXDNet.AddResIXDNetRow(resIxdNetRow);
        }

        /// <summary>
        /// Link and group rows are deleted first because both queries match on _row.RefResource,
        /// which is gone once SetRow(null, null, null) clears the row references. After that,
        /// GetNameCore falls back to the cached name.
        /// </summary>
        private void DetachFromConfiguration()
        {
            DeleteResourceLinkRows();
            DeleteGroupRows();

            _row.SetRefConfigurationNull();
            _propertiesRow.Delete();
            _row.Delete();
            SetRow(null, null, null);
        }

        /// <summary>
        /// Deletes every live link row that starts or ends at this resource. The rows are collected
        /// with ToList before deleting, so the table is not enumerated while its rows change.
        /// </summary>
        private void DeleteResourceLinkRows()
        {
            ZalveLia.ObviFen.ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();

            var resourceLinkRows = database.Resource_links.Where(resourceLinkRow =>
                        resourceLinkRow.RowState != DataRowState.Deleted &&
                        (resourceLinkRow.RefStartResource == _row.RefResource ||
                        resourceLinkRow.RefDesResource == _row.RefResource)).ToList();

            foreach (var resourceLinkRow in resourceLinkRows)
            {
                resourceLinkRow.Delete();
            }
        }

        /// <summary>
        /// Uses the same pattern for the group rows owned by this resource.
        /// </summary>
        private void DeleteGroupRows()
        {
            ZalveLia.ObviFen.ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();

            var groupRows = database.Group.Where(groupRow => groupRow.RowState != DataRowState.Deleted
                        && groupRow.RefResource == _row.RefResource).ToList();
            foreach (var groupRow in groupRows)
            {
                groupRow.Delete();
            }
        }

        protected override AcfElementStatus GetStatusCore()
        {
            return Isa5Element.EvaluateStatus(this, _row, Parent, ref _status);
        }

        /// <summary>
        /// Flags are OR-ed into the cached status, so this call adds flags and never clears one
        /// that is already set.
        /// </summary>
        protected override void SetStatusCore(AcfElementStatus elementStatus)
        {
            _status |= elementStatus;
        }

        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            // When no arguments are given, the resource itself is wrapped as the feature argument.
            return Isa5Element.ProcessDemandFeature(featureId, AcfFeatureArgs.IsNullOrEmpty(args) ? new AcfElementFeatureArg(this) : args);
        }

        protected override IAcfCollection<IAcfResourceProgram> CreateProgramsCore()
        {
            return Isa5ResourceProgramCollection.Empty;
        }

        protected override object GetViewpointCore(Guid viewpoint)
        {
            return Isa5Utility.GetViewpointFromFactory(this, viewpoint);
        }

        protected override bool HasViewpointCore(Guid viewpoint)
        {
            // The dictionary editor viewpoint is always reported, in addition to the viewpoints
            // the base supports.
            return viewpoint == AcfViewpoint.DictionaryEditor || base.HasViewpointCore(viewpoint);
        }

        protected override AcfPersistId CreateIdCore()
        {
            return _row.PersistId;
        }

        public IIsa5ResourceMonitoringManager GetMonitoringManager()
        {
            // Built on the first call and then reused. ResetMonitoringManager unsubscribes and
            // disposes it, so the next call builds a fresh one.
            return _monitoringManager ?? InitializeMonitoringManager();
        }

        private IIsa5ResourceMonitoringManager InitializeMonitoringManager()
        {
            _monitoringManager = new Isa5ResourceMonitoringManager();
            PostInitializeChild((IAcfNotifyChange)_monitoringManager);
            return _monitoringManager;
        }

        private void ResetMonitoringManager()
        {
            if (_monitoringManager != null)
                UnsubscribeFromComponent((IAcfNotifyChange)_monitoringManager);

            Isa5Element.DisposePart(_monitoringManager);
            _monitoringManager = null;
        }

        /// <summary>
        /// The provider list is typed as IEnumerable&lt;IAcfCollectionProvider&gt;, so the as-cast
        /// below succeeds only when T is IAcfCollectionProvider or a reference type it converts to.
        /// For any other T, only the base elements are returned.
        /// </summary>
        protected override IEnumerable<T> GetThreadElementsCore<T>()
        {
            if (!IoDeviceInstances.Any())
            {
                return base.GetThreadElementsCore<T>();
            }

            IList<IAcfCollectionProvider> collectionProviders = new List<IAcfCollectionProvider>();
            foreach (Isa5ResourceIODevice ioDevice in IoDeviceInstances)
            {
                collectionProviders.Add((IAcfCollectionProvider)ioDevice);
            }

            if (collectionProviders.Count == 0)
            {
                return base.GetThreadElementsCore<T>();
            }

            IEnumerable<T> threadElements = collectionProviders as IEnumerable<T>;
            if (threadElements != null)
            {
                // Union drops any element already returned by the base, so a device found in both
                // lists appears once.
                return base.GetThreadElementsCore<T>().Union(threadElements);
            }

            return base.GetThreadElementsCore<T>();
        }

        public override IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            return new Isa5SymbolicElementTable(this);
        }

        /// <summary>
        /// The row's name takes priority and refreshes the cached _name, with a null column giving
        /// an empty string. With no row, for example after a detach, the last cached name is
        /// returned.
        /// </summary>
        protected override string GetNameCore()
        {
            if (_row != null)
                _name = !_row.IsNameNull()
                        ? _row.Name
                        : string.Empty;

            return _name;
        }

        protected override void SetNameCore(string newName)
        {
            OnNameChanging();

            // The cached field is set even when there is no row, so GetNameCore still returns the
            // new name while the resource is detached.
            _name = newName;
            if (_row != null)
                _row.Name = newName;
        }

        protected override IAcfValidator CreateValidatorCore()
        {
            return _validator;
        }

        public override bool IsGeneratingDebugInfo
        {
            get
            {
                // A null column reads as false.
                if (_row.IsGenerateDebugInfoNull())
                    return false;

                return _row.GenerateDebugInfo;
            }
            set
            {
                lock (SyncRoot)
                {
                    // Assigning the current value returns early, with no feature demand and no
                    // notifications. A null column never counts as equal, so the first assignment
                    // always goes through.
                    if (!_row.IsGenerateDebugInfoNull() && _row.GenerateDebugInfo == value)
                        return;

                    // Edit-resource rights are checked here. If they are refused, the setter
                    // returns silently and leaves the value unchanged.
                    if (!DemandFeature("SetIsGenerateDebugInfo",
                            Acf61131Features.EditResource,
                            AcfFeatureArgs.Empty))
                        return;

                    NotifyPropertyChanging("IsGenerateDebugInfo");
                    _row.GenerateDebugInfo = value;
                    NotifyPropertyChanged("IsGenerateDebugInfo");

                    _row.GenerateDebugInfo = value;
                }
            }
        }

        protected override IAcfCollection<IAcfTask> CreateInitialTasks()
        {
            // A new resource starts with exactly one default task.
            return new Isa5TaskCollection(new IAcfTask[]{new Isa5Task()});
        }

        /// <summary>
        /// Returns a deferred query over symbol rows that are not deleted, have RefScope 1 and
        /// whose RefResourcePOU equals this resource's key. Each row is wrapped as a proxy, and the
        /// table is read when the result is enumerated, not when this method is called.
        /// </summary>
        protected internal IEnumerable<IAcfVariable> GetInitialVariables()
        {
            if (_row == null)
            {
                return Enumerable.Empty<IAcfVariable>();
            }

            ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();

            return database.Symbols
                    .Where(row => row.RowState != DataRowState.Deleted
                            && row.RefScope == 1
                            && row.RefResourcePOU == _row.RefResource)
                    .Select(row => row.GetWrapper().GetProxy());
        }

        protected override IAcfCollection<IAcfVariable> CreateInitialVariables()
        {
            // Interrupts get their own collection, guarded by the add and remove interrupt
            // features. That collection is also appended to the combined variable list.
            _interrupts = new ZalveLia.ObviFen.ComponentModel.Isa5Collection<IAcfVariable>(Isa5DeviceManagementFeatures.AddResourceInterrupt,
                    Isa5DeviceManagementFeatures.RemoveResourceInterrupt,
                    GetInitialInterrupts());

            // The combined list holds, in order: database symbols, system variables, user system
            // variables, then interrupts.
            var query = GetInitialVariables();
            query = query.Concat(CreateInitialSystemVariables())
                         .Concat(GetInitialUserSystemVariables())
                         .Concat(_interrupts);

            PostInitializeChild((IAcfNotifyChange)_interrupts);

            return new Isa5VariableCollection(query);
        }

        public new IAcfCollection<IAcfPou> Pous
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetPous();
                }
            }
        }

        public IAcfProgram CreateProgram()
        {
            return (IAcfProgram)CreatePart(typeof(IAcfProgram));
        }

        public IAcfFunction CreateFunction()
        {
            return (IAcfFunction)CreatePart(typeof(IAcfFunction));
        }

        public IAcfFunctionBlock CreateFunctionBlock()
        {
            return (IAcfFunctionBlock)CreatePart(typeof(IAcfFunctionBlock));
        }

        private IAcfCollection<IAcfDataType> GetDataTypes()
        {
            // The collection and its sync are built on first access and cached in _dataTypes.
            return _dataTypes ?? InitializeDataTypes();
        }

        public new IAcfCollection<IAcfDataType> DataTypes
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetDataTypes();
                }
            }
        }

        /// <summary>
        /// Selects this resource's live POUs that join a live function-block row with no father,
        /// where RefFather is null or 0. A POU with a positive RefOriginalPOU is kept only if its
        /// name does not start with "__". For example, original 5 with name "__A" is dropped, while
        /// original null with the same name is kept.
        /// </summary>
        private IEnumerable<IAcfDataType> GetInitialDataTypes()
        {
            if (_row == null)
            {
                return Enumerable.Empty<IAcfDataType>();
            }

            ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();

            var query = from pouRow in database.POUs
                    .Where(pouRow => pouRow.RowState != DataRowState.Deleted && (pouRow.IsRefOriginalPOUNull() ||
                        pouRow.RefOriginalPOU <= 0 ||
                        !pouRow.Name.StartsWith("__")))
                    join fbRow in database.Function_blocks.Where(row => row.RowState != DataRowState.Deleted) on pouRow.RefPOUs equals fbRow.RefPOUs
                    where pouRow.ResourcesRow == GetRow() && (fbRow.IsRefFatherNull() || fbRow.RefFather == 0)
                    select pouRow.GetWrapper();

            return query.Cast<IAcfDataType>();
        }

        private IAcfCollection<IAcfDataType> InitializeDataTypes()
        {
            // _dataTypes is assigned before the sync is built because the sync uses it as its
            // target.
            _dataTypes = new Isa5DataTypeCollection(GetInitialDataTypes());

            PostInitializeChild((IAcfNotifyChange)_dataTypes);
            InitializeDataTypesSync();

            return _dataTypes;
        }

        private ZalveLia.ObviFen.ComponentModel.Isa5CollectionSyncAsym InitializeDataTypesSync()
        {
            // Only items that are IAcfPouInstanceType are mirrored from the POU collection into
            // the data types.
            _dataTypesSync = new ZalveLia.ObviFen.ComponentModel.Isa5CollectionSyncAsym
            {
                Condition = (collection, item) => item is IAcfPouInstanceType,
                Source = (System.Collections.Specialized.INotifyCollectionChanged)GetPous(),
                Target = (IAcfCollection)_dataTypes
            };

            _dataTypesSync.InitializeIndexes();

            return _dataTypesSync;
        }

        public IAcfCollection<IAcfDataType> InitializeDataTypesIfNecessary()
        {
            // Reading DataTypes forces the lazy build, so callers get an initialized collection.
            return DataTypes;
        }

        public IAcfElementaryType CreateElementaryType()
        {
            // Elementary and enum types cannot be created on a resource; both factory methods
            // throw NotSupportedException.
            throw new NotSupportedException();
        }

        public IAcfArrayType CreateArrayType()
        {
            return (IAcfArrayType)CreatePart(typeof(IAcfArrayType));
        }

        public IAcfStringType CreateStringType()
        {
            return (IAcfStringType)CreatePart(typeof(IAcfStringType));
        }

        public IAcfStructureType CreateStructureType()
        {
            return (IAcfStructureType)CreatePart(typeof(IAcfStructureType));
        }

        public IAcfEnumType CreateEnumType()
        {
            throw new NotSupportedException();
        }

        public IAcfPouInstanceType CreatePouInstanceType()
        {
            return (IAcfPouInstanceType)CreatePart(typeof(IAcfPouInstanceType));
        }

        protected override string GetCommentCore()
        {
            // The comment is stored in the SingleTextLine column, and a null value reads as an
            // empty string.
            if (_row.IsSingleTextLineNull())
            {
                return string.Empty;
            }

            return _row.SingleTextLine;
        }

        protected override void SetCommentCore(string comment)
        {
            _row.SingleTextLine = comment;
        }
    }
}
