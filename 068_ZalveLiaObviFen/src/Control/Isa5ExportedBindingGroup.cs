/*
 * Wraps one row of the ExportedBindingGroups table in the project's typed DataSet as a
 * control-model group, and reads and writes its columns under SyncRoot. A detached or deleted row
 * is treated as empty. Network links are changed through SetHSDNetwork or SetNetworkInstance,
 * which look up the imported binding group with the same group id and either update it too or
 * throw. Setting a resource as parent adds the row to that resource's database, and setting a null
 * parent clears the row's references and deletes it. Binding variables are built lazily from the
 * row's child rows. Name is an alias of the group comment.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.Acf.Control;
using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// Wraps an ExportedBindingGroupsRow for manipulation.
    /// </summary>
    [TypeDescriptionProvider(typeof(TypeDescriptionProviderProxy))]
    public class Isa5ExportedBindingGroup : AcfGroup, IIsa5ExportedBindingGroup, IIsa5DatabaseWrapper
    {
        /// <summary>
        /// Caches the group id last read from a live row, so GroupId still answers after the row is
        /// detached or deleted.
        /// </summary>
        private Int64 _groupId;

        /// <summary>
        /// Most members dereference this row without a null check, so SetRow must run before they
        /// are used.
        /// </summary>
        private ProjectStructure.ExportedBindingGroupsRow _row;

        /// <summary>
        /// Held only in memory and never written to the row; RefNetworkInstance hides it once its
        /// row is deleted.
        /// </summary>
        private ZalveLia.ObviFen.DeviceManagement.Isa5DPMNetwork _refNetworkInstance;
        /// <summary>
        /// Null until the binding variables are first requested.
        /// </summary>
        private IAcfCollection<IIsa5VariableView> _bindingVariables;

        internal ProjectStructure.ExportedBindingGroupsRow GetRow()
        {
            return _row;
        }

        internal void SetRow(ProjectStructure.ExportedBindingGroupsRow exportedBindingGroupsRow)
        {
            lock (SyncRoot)
            {
                _row = exportedBindingGroupsRow;
            }
        }

        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            // Because GetInnerCollections is an iterator, the binding variable collection is only
            // created when the result is enumerated.
            return base.GetCollectionsCore().Concat(GetInnerCollections());
        }

        private IEnumerable<IAcfCollection> GetInnerCollections()
        {
            yield return GetBindingVariables();
        }


        public IIsa5NetworkInfo NetworkInfo
        {
            get
            {
                lock (SyncRoot)
                {
                    // A detached or deleted row or a null RefNet has no network row to follow, so no
                    // network is reported.
                    if (_row.RowState == DataRowState.Detached || _row.RowState == DataRowState.Deleted || _row.IsRefNetNull())
                        return null;
                    else
                        return _row.NetworkRow.GetWrapper();
                }
            }

            set
            {
                lock (SyncRoot)
                {
                    if (IsFor61499)
                        throw new InvalidOperationException("It is Not possible to change this property when the binding groups is auto generated ");

                    // Any value that is not an Isa5NetworkInfo, null included, clears RefNet
                    // instead of throwing.
                    var newValue = value as Isa5NetworkInfo;
                    if (newValue == null)
                    {
                        GetRow().SetRefNetNull();
                    }
                    else
                        GetRow().NetworkRow = newValue.GetRow();
                }
            }
        }

        public string NetworkName
        {
            get
            {
                if (NetworkInfo == null)
                    return string.Empty;
                return NetworkInfo.Name;
            }
        }

        public string NetworkInstanceName
        {
            get
            {
                // A DPM network instance takes precedence; otherwise an HSD group reports "HSD",
                // and any other group reports an empty string.
                if (RefNetworkInstance != null)
                    return RefNetworkInstance.Name;
                if (NetworkName == "HSD")
                    return NetworkName;
                return "";
            }
        }

        public string RefsDPMNetwork
        {
            get
            {
                lock (SyncRoot)
                {
                    // A missing row yields an empty string rather than an exception.
                    if (GetRow() == null)
                        return string.Empty;
                    return GetRow().IsRefsDPMNetworkNull() ?
                            string.Empty : GetRow().RefsDPMNetwork;
                }
            }

            set
            {
                lock (SyncRoot)
                {
                    if (GetRow() != null)
                    {
                        // Skips the write when nothing changes, so the row is not modified
                        // needlessly; the nested lock is re-entrant on the same thread.
                        if (RefsDPMNetwork == value)
                            return;

                        GetRow().RefsDPMNetwork = value;
                    }
                }
            }
        }

        public Isa5DPMNetwork RefNetworkInstance
        {
            get 
            {
                // A deleted DPM network is reported as unset, although the field itself is not
                // cleared.
                if (_refNetworkInstance != null &&
                    _refNetworkInstance.GetRow() != null &&
                    _refNetworkInstance.GetRow().RowState == DataRowState.Deleted)
                    return null;
                return _refNetworkInstance; 
            }
            set { _refNetworkInstance = value; }
        }

        public void SetHSDNetwork(IAcfNetworkInfo networkInfo)
        {

            // Network infos of other types are ignored without error.
            if (networkInfo is IIsa5NetworkInfo)
            {
                // The cases are: with no instance and no imported group, set HSD; with no instance
                // and an imported group, set HSD only if the current network is already HSD, and
                // then unlink the imported group; with an instance set and no imported group, set
                // HSD and drop the instance; every other case throws.
                var importedGroup = FindCorrespondingImportedGroup();
                if (RefNetworkInstance == null)
                {
                    if (importedGroup == null)
                    {
                        SetHSDNetwork((IIsa5NetworkInfo)networkInfo, null);
                    }
                    else if (NetworkName == "HSD")
                    {
                        SetHSDNetwork((IIsa5NetworkInfo)networkInfo, null);
                        importedGroup.RefNetworkInstance = null;
                        importedGroup.RefsDPMNetwork = "";
                    }
                    else
                        throw new InvalidOperationException("It is not possible to set to HSD because the group is linked with another network.");
                }
                else if (importedGroup == null)
                {
                    SetHSDNetwork((IIsa5NetworkInfo)networkInfo, null);
                }
                else
                    throw new InvalidOperationException("It is not possible to set to HSD because the group is linked with another network.");
            }
        }
        /// <summary>
        /// NetworkInfo is assigned first, so its 61499 check can throw before the instance and
        /// RefsDPMNetwork are changed.
        /// </summary>
        private void SetHSDNetwork(IIsa5NetworkInfo networkInfo, Isa5DPMNetwork refNetworkInstance)
        {
            NetworkInfo = networkInfo;
            RefNetworkInstance = refNetworkInstance; 
            RefsDPMNetwork = "";
        }

        public void SetNetworkInstance(IAcfNetwork network)
        {
            // Networks of other types are ignored.
            if (network is ZalveLia.ObviFen.DeviceManagement.Isa5DPMNetwork)
            {
                var importedGroup = FindCorrespondingImportedGroup();
                if (importedGroup == null)
                {
                    SetNetworkInstance(network as ZalveLia.ObviFen.DeviceManagement.Isa5DPMNetwork, (network as ZalveLia.ObviFen.DeviceManagement.Isa5DPMNetwork).Info as Isa5NetworkInfo);
                }
                else if (NetworkName != "HSD")
                {
                    // The imported group's grandparent is expected to be a configuration, and the
                    // network must be one of that configuration's connections.
                    var cfg = importedGroup.Parent.Parent as Isa5Configuration;
                    if (cfg != null)
                    {
                        var networks = from c in cfg.Connections select c.Network;
                        // Compares networks by reference.
                        if (networks.Where(n => n == network).Any())
                        {
                            SetNetworkInstance(network as ZalveLia.ObviFen.DeviceManagement.Isa5DPMNetwork, (network as ZalveLia.ObviFen.DeviceManagement.Isa5DPMNetwork).Info as Isa5NetworkInfo);
                            // Gives the imported group the same instance so that both sides of the
                            // binding point at one network.
                            importedGroup.RefNetworkInstance = network as ZalveLia.ObviFen.DeviceManagement.Isa5DPMNetwork;
                            importedGroup.RefsDPMNetwork = "";
                            return;
                        }
                    }
                    // Reached when no configuration is found or when the network is not among its
                    // connections.
                    throw new InvalidOperationException("It is not possible to set to " + network.Name + " network because the consumer group is not linked on the same instance of network. ");
                }
                else
                    throw new InvalidOperationException("It is not possible to set to " + network.Name + " network because the group is linked by HSD. ");
            }
        }
        /// <summary>
        /// The info may be null if the network's Info is not an Isa5NetworkInfo, and the
        /// NetworkInfo setter then clears RefNet.
        /// </summary>
        private void SetNetworkInstance(IAcfNetwork network, Isa5NetworkInfo networkInfo)
        {
            _refNetworkInstance = network as Isa5DPMNetwork;
            NetworkInfo = networkInfo;
        }

        public int RefNet
        {
            get
            {
                // Returns -1 when there is no network or when it is not an Isa5NetworkInfo.
                var info = NetworkInfo as Isa5NetworkInfo;
                if (info != null)
                    return info.GetRow().RefNet;
                return -1;
            }
        }

        public Isa5DPMNetwork FindNetwork(int refDPMNetwork)
        {
            // Scans every DPM_Network row linearly, wrapping each one, and returns the first whose
            // RefDPMNetwork matches or null if none does.
            var database = ((IIsa5DatabaseWrapper)this).GetDatabase();
            var networks = database.DPM_Network;
            Isa5DPMNetwork network = null;
            foreach (var row in networks)
            {
                network = row.GetWrapper();
                if (network.RefDPMNetwork == refDPMNetwork)
                    return network;
            }
            return null;
        }

        public void SetRefsDPMNetwork(Isa5DPMNetwork dpmNetwork)
        {
            if (dpmNetwork != null && GetRow() != null)
            {
                // Stores the network key as a string; a deleted or detached network clears it to
                // "". A null network or null row leaves the column as it is.
                if (dpmNetwork.GetRow().RowState != DataRowState.Deleted &&
                     dpmNetwork.GetRow().RowState != DataRowState.Detached)
                    GetRow().RefsDPMNetwork = dpmNetwork.GetRow().RefDPMNetwork.ToString();
                else
                    GetRow().RefsDPMNetwork = "";
            }
        }

        public bool IsFor61499
        {
            get
            {
                if (BindingVariables.Count <= 0)
                    return false;

                // Cast throws InvalidCastException if an item is not an
                // Isa5ExportedBindingVariable.
                return Enumerable.All(BindingVariables.Cast<Isa5ExportedBindingVariable>(), exportedVar => exportedVar.IsFor61499);
            }
        }

        protected override void SetParentCore(ZalveLia.Acf.IAcfElement newParent)
        {
            // Re-parenting to the same parent does nothing, so the row is neither deleted nor
            // added again.
            if (newParent == Parent) return;
            if (newParent == null)
                DetachFromResource();
            else
                AttachToResource(newParent as Isa5Resource);
            // The base parent changes only after the row has been updated.
            base.SetParentCore(newParent);
        }

        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            // Empty arguments are replaced with an argument that carries this element.
            return Isa5Element.ProcessDemandFeature(featureId, AcfFeatureArgs.IsNullOrEmpty(args) ? new AcfElementFeatureArg(this) : args);
        }

        private void DetachFromResource()
        {

            // Deleted rows must not be modified
            if ((GetRow().RowState & DataRowState.Deleted) == DataRowState.Deleted)
                return;
            
            // The references are cleared before Delete because a deleted row's fields can no
            // longer be set.
            GetRow().SetRefResourceNull();
            
            GetRow().SetRefNetNull();
            GetRow().SetGroupIDNull();
            GetRow().SetGroupCommentNull();
            GetRow().Delete();
        }

        private void AttachToResource(Isa5Resource resource)
        {
            // The database is taken from the resource, because this row may not belong to a table
            // yet.
            var database = ((IIsa5DatabaseWrapper)resource).GetDatabase();
            _row.ResourcesRow = resource.GetRow();
            // A row that is already in the table is only relinked, since ADO.NET rejects adding a
            // row twice.
            if (database.ExportedBindingGroups.Contains(_row)) return;
            database.ExportedBindingGroups.AddExportedBindingGroupsRow(_row);
            _row.RefResource = resource.GetRow().RefResource;
        }

        protected override String GetCommentCore()
        {
            // A row that holds no usable data reports an empty comment.
            if (_row.RowState == DataRowState.Deleted ||
                _row.RowState == DataRowState.Detached ||
                _row.IsGroupCommentNull())
                return String.Empty;
            return _row.GroupComment;
        }

        protected override void SetCommentCore(String comment)
        {
            if (comment == null) throw new ArgumentNullException("comment");

            // Checks run in this order: modifiability, then the feature demand, then length. The
            // first two fail silently.
            if (!EditUtils.MakeModifiable(this))
                return;

            if (!DemandFeature("SetCommentCore", ZalveLia.Acf.Control.AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty))
                return;

            // The limit comes from the column schema; for example, with a MaxLength of 50, a
            // 51-character comment throws.
            DataColumn variableCommentCol = _row.Table.Columns["GroupComment"];
            Int32 maxVariableComment = variableCommentCol.MaxLength;

            if (maxVariableComment < comment.Length)
                throw new InvalidOperationException("Cannot set the comment property. The Max Length limit is  " +
                                                        maxVariableComment + " characters");
            _row.GroupComment = comment;
        }

        public Int64 GroupId
        {
            get
            {
                lock (SyncRoot)
                {
                    // GetInitialGroupId also refreshes the cached id from a live row.
                    return GetInitialGroupId();
                }
            }

            set
            {
                lock (SyncRoot)
                {

                    if (!DemandFeature("SetCommentCore", ZalveLia.Acf.Control.AcfControlFeatures.EditBindingGroup, AcfFeatureArgs.Empty))
                        return;

                    // A failed feature demand or a failed modifiability check returns silently and
                    // leaves the id unchanged.
                    if (!EditUtils.MakeModifiable(this))
                        return;

                    if (IsFor61499)
                        throw new InvalidOperationException("It is Not possible to change this property when the binding groups is auto generated ");


                    try
                    {
                        // The checked cast throws OverflowException for values outside the Int32
                        // range, such as 2147483648. That exception is not caught below and so
                        // propagates.
                        checked
                        {
                            SetGroupIdCore((Int32)value);
                        }
                    }
                    catch (InvalidOperationException ex)
                    {
                        Isa5Logger.Logger.Error(ex);
                        return;
                    }

                    // The cache is updated only after the row write has succeeded.
                    _groupId = value;
                }
            }
        }

        private Int64 GetInitialGroupId()
        {
            // The bitmask test passes only when the row is neither detached nor deleted.
            if ((_row.RowState & (DataRowState.Detached | DataRowState.Deleted)) == 0)
            {
                _groupId = _row.GroupID;
                return _groupId;
            }
            return _groupId;
        }

        protected virtual void SetGroupIdCore(Int32 newId)
        {
            var database = ((IIsa5DatabaseWrapper)this).GetDatabase();

            // Ids must be unique across all non-deleted exported groups in the database except
            // this one. Setting 5 while another live group has 5 throws, but setting this group's
            // own current id passes.
            if (database.ExportedBindingGroups.Any(g => (g.RowState != DataRowState.Deleted) && (g.GroupID == newId) && (!ReferenceEquals(g, _row))))
                throw new InvalidOperationException("Duplicated IDs are not allowed within a project.");

            // The change notifications wrap the write only after the uniqueness check has passed.
            NotifyPropertyChanging("GroupId");

            _row.GroupID = newId;

            NotifyPropertyChanged("GroupId");
        }

        protected override string GetNameCore()
        {
            // Name and comment share the GroupComment column, so renaming goes through every
            // comment check.
            return GetCommentCore();
        }

        protected override void SetNameCore(string newName)
        {
            SetCommentCore(newName);
        }

        ZalveLia.ObviFen.ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (SyncRoot)
            {
                // The database is the DataSet that owns the row's table.
                return (ZalveLia.ObviFen.ProjectStructure)_row.Table.DataSet;
            }
        }

        
        public Isa5ExportedBindingVariable CreateExportedBindingVariable(int refSymbol, bool isComplex)
        {        
            var database = ((IIsa5DatabaseWrapper)this).GetDatabase();
            var exportedBindingVariableTable = database.ExportedBindingVars;
            // Adds the new row to ExportedBindingVars at once; the symbol row is found by key, and
            // the returned wrapper is not put into BindingVariables here.
            var exportedBindingVariableRow = exportedBindingVariableTable.AddExportedBindingVarsRow(
                                                                        isComplex,
                                                                        null
                                                                        ,
                                                                        database.Symbols.FindByRefSymbols(refSymbol),
                                                                        false,                                                                       
                                                                        string.Empty
                                                                        );
            return exportedBindingVariableRow.GetWrapper();
        }

       public virtual Isa5ExportedBindingVariable CreateExportedBindingVariable(Isa5Symbol symbol)
        {
            // Whether the variable is complex comes from the symbol's data type.
            return CreateExportedBindingVariable(symbol.GetRow().RefSymbols, symbol.DataType.IsComplexType);
        } 
    
        public IAcfCollection<IIsa5VariableView> BindingVariables
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetBindingVariables();
                }
            }
        }

        private IAcfCollection<IIsa5VariableView> GetBindingVariables()
        {
            // The collection is built on the first call and reused afterwards.
            return _bindingVariables ?? (InitializeBindingVariables());
        }
        private IAcfCollection<IIsa5VariableView> InitializeBindingVariables()
        {

            _bindingVariables = CreateInitialBindingVariables();
            // Initialization runs only while the field is null, so the handler is subscribed once.
            this.PostInitializeChild(_bindingVariables);
            ListChanged += Isa5ExportedBindingGroup_ListChanged;
            return _bindingVariables;
        }

        protected virtual IAcfCollection<IIsa5VariableView> CreateInitialBindingVariables()
        {
            return new Isa5BindingVariableCollection(GetInitialBindingVariables());
        }
        protected IEnumerable<IIsa5VariableView> GetInitialBindingVariables()
        {
            // A deferred query that skips deleted child rows; it runs when the collection
            // constructor enumerates it.
            var wrappers = from row in _row.GetExportedBindingVarsRows().Where(row => row.RowState != DataRowState.Deleted) select row.GetWrapper() as IIsa5VariableView;
            return wrappers;
        }

        private void Isa5ExportedBindingGroup_ListChanged(object sender, ListChangedEventArgs e)
        { }

        public bool IsCorrespondingTo(Isa5ImportedBindingGroup importedGroup)
        {
            // Delegates to the imported group's own matching logic.
            return importedGroup.IsCorrespondingTo(this);
        }

        private Isa5ImportedBindingGroup FindCorrespondingImportedGroup()
        {
            var database = ((IIsa5DatabaseWrapper)this).GetDatabase();
            // Matches on group id among non-deleted imported groups and takes the first match.
            var query = from r in database.ImportedBindingGroups
                        where (r.RowState != DataRowState.Deleted) && r.GroupId == this.GroupId
                        select r;
            var row = query.FirstOrDefault();
            if (row != null)
                return row.GetWrapper();
            return null;

        }
    }
}
