/*
 * Exposes a resource's documentation, file-system location and compiler and online settings as
 * properties stored in two data rows: _row holds the comment, address, number and general flags,
 * and _propertiesRow holds the build and runtime options. Most setters share one pattern: an
 * optional equality check, then DemandFeature with Acf61131Features.EditResource, a silent return
 * when it is refused, and finally the column write, often inside a lock on SyncRoot. Getters turn
 * null columns into fixed defaults. GetFileSystemPath asks the parent for its directory and
 * appends this resource's name to it.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;

using ZalveLia.Acf;

using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;

using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Authoring.Vsc;

using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Monitor;

using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.DataImport;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Globalization;
using static ZalveLia.ObviFen.ProjectStructure;

using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.ObviFen.Core.Authoring;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    public partial class Isa5Resource : AcfResource, IIsa5Resource
    {
        #region IAcfDocumentedPart Members

        public string Documentation
        {
            get
            {
                // A null Comment column reads as an empty string, so callers never receive null
                // here.
                return _row.IsCommentNull() ? string.Empty : _row.Comment;
            }
            set
            {
                // Null becomes an empty string so that it compares equal to what the getter
                // returns for a null column. For example, setting null when the column is already
                // null returns at the next line, with no permission demand and no notification.
                if (value == null) { value = string.Empty; }
                // This early return skips both the permission demand and the change notification
                // when the value is unchanged.
                if (string.Equals(Documentation, value)) { return; }
                // When DemandFeature refuses the edit, the setter returns without throwing and
                // leaves the column as it was.
                if (!DemandFeature(
                  "SetDocumentation",
                  Acf61131Features.EditResource,
                  AcfFeatureArgs.Empty)) { return; }
                _row.Comment = value;
                // The notification is raised after the write, so listeners that read Documentation
                // see the new text.
                NotifyPropertyChanged("Documentation");
            }
        }

        public bool IsRtfAccepted
        {
            get { return true; }
        }
        #endregion

        #region IAcfFileSystemBound Members

        public FileSystemInfo GetFileSystemPath(AcfFileSystemBindingKind bindingKind)
        {
            // Public entry point that delegates to the protected core method, which does the path
            // resolution.
            return GetFileSystemPathCore(bindingKind);
        }

        protected FileSystemInfo GetFileSystemPathCore(AcfFileSystemBindingKind bindingKind)
        {
            // Resolves the parent in two stages. If neither stage finds one, the method returns
            // null instead of a path.
            var parent = Parent;
            if (parent == null && GetRow() != null)
            {
                // A resource that has no Parent but does have a row falls back to the collection
                // provider looked up from that row.
                parent = Isa5DataImportCollectionSync.GetRowCollectionProvider(GetRow());
            }

            if (parent == null)
            {
                return null;
            }

            // For the Source binding, a non-empty OriginalName takes precedence; every other case
            // uses Name. Example: with OriginalName "ResA" and Name "ResB", Source gives "ResA"
            // and any other kind gives "ResB".
            var resourceName = bindingKind == AcfFileSystemBindingKind.Source &&
                               !string.IsNullOrEmpty(OriginalName) ? OriginalName : Name;
            // The parent must implement IAcfFileSystemBound or this cast throws. The parent
            // resolves its own path with the same binding kind, so the path is built recursively
            // up the tree.
            var parentDirectory = ((IAcfFileSystemBound)parent).GetFileSystemPath(bindingKind);
            // If the parent has no path, the result is just the resource name as a relative path.
            // Example: parent "/proj/cfg1" with name "Res1" gives "/proj/cfg1/Res1".
            var resPath = parentDirectory != null ? Path.Combine(parentDirectory.FullName, resourceName) : resourceName;
            // Constructing a DirectoryInfo does not require the directory to exist on disk.
            return new DirectoryInfo(resPath);
        }
        #endregion

        #region Online Members

        public virtual AcfOnlineBehavior OnlineBehavior {
            get {
                // A missing properties row and a null OnlineBehavior column both yield
                // HavingDescription. Otherwise the stored integer is cast to the enum.
                if (_propertiesRow != null && _propertiesRow.IsOnlineBehaviorNull())
                {
                    return AcfOnlineBehavior.HavingDescription;
                }

                if (_propertiesRow == null)
                {
                    return AcfOnlineBehavior.HavingDescription;
                }

                return (AcfOnlineBehavior)_propertiesRow.OnlineBehavior;
            }
            set
            {
                // Unlike the getter, the setter dereferences _propertiesRow directly and performs
                // neither an equality test nor a DemandFeature check.
                _propertiesRow.OnlineBehavior = (int)value;
            }
        }

        /// <summary>
        /// The value is kept in the supportMonitoring field instead of a data row, and it is read
        /// and written without a permission demand.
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
            return supportMonitoring;
        }

        private void SetSupportMonitoringCore(bool value)
        {
            supportMonitoring = value;
        }
        #endregion

        #region IAcfOnlineInfo Members

        public bool IsTriggeringgCycles
        {
            get { return _propertiesRow.TrigCycles; }
            set
            {
                // Comparing first means an unchanged value never triggers a permission demand.
                if (IsTriggeringgCycles == value) { return; }
                if (!DemandFeature("SetIsTriggeringgCycles",
                    Acf61131Features.EditResource,
                    AcfFeatureArgs.Empty)) { return; }
                _propertiesRow.TrigCycles = value;
            }
        }
        public bool IsDetectingErros
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Stored as given in NbStErrors. Only equality and permission are checked, with no range
        /// validation.
        /// </summary>
        public int NumberOfStoredErrors
        {
            get { return _propertiesRow.NbStErrors; }
            set
            {
                if (NumberOfStoredErrors == value) { return; }
                if (!DemandFeature("SetNumberOfStoredErrors",
                    Acf61131Features.EditResource,
                    AcfFeatureArgs.Empty)) { return; }
                _propertiesRow.NbStErrors = value;
            }
        }
        public Isa5ExecutionMode ExecutionMode {

            get {
                // The ExecMode column is a boolean: true maps to Safe and false maps to Fast.
                return _propertiesRow.ExecMode ? Isa5ExecutionMode.Safe : Isa5ExecutionMode.Fast;
            }
            set {
                if (ExecutionMode == value) { return; }
                if (!DemandFeature("SetExecutionMode",
                    Acf61131Features.EditResource,
                    AcfFeatureArgs.Empty)) { return; }
                // Fast is stored as false. Any enum value other than Safe is also stored as false
                // and will read back as Fast.
                _propertiesRow.ExecMode = (value == Isa5ExecutionMode.Safe);
            }
        }
        public bool IsTableEmbedded {
            get { return _propertiesRow.EmbedTable; }
            set {
                if (IsTableEmbedded == value) { return; }
                if (!DemandFeature("SetIsTableEmbedded",
                    Acf61131Features.EditResource,
                    AcfFeatureArgs.Empty)) { return; }

                // The failover rule is checked only after the permission demand, so a refused
                // caller returns silently before this check can throw.
                var config = this.Parent as IIsa5Configuration;
                // When the parent configuration supports failover, switching embedding off is
                // rejected with an ArgumentException and the column is left unchanged.
                if (config != null && config.Failover.IsSupportingFailover && !value)
                {
                    throw new ArgumentException(ZalveLia.ObviFen.Globalization.DeviceView.IsTableEmbeddedFalseFailoverError);
                }

                _propertiesRow.EmbedTable = value;
            }
        }

        public Isa5EmbeddedTableType EmbeddedTableType
       {
            // The stored integer is cast directly to the enum.
            get { return (Isa5EmbeddedTableType)_propertiesRow.TypeEmbedTable; }
            set
            {
                if (EmbeddedTableType == value) { return; }
                if (!DemandFeature("SetEmbeddedTableType",
                    Acf61131Features.EditResource,
                    AcfFeatureArgs.Empty)) { return; }
                var config = this.Parent as IIsa5Configuration;
                // Under failover, the BlackBox3G table type is rejected with the same message used
                // for disabling embedding.
                if (config != null && config.Failover.IsSupportingFailover && (value == Isa5EmbeddedTableType.BlackBox3G))
                {
                    throw new ArgumentException(ZalveLia.ObviFen.Globalization.DeviceView.IsTableEmbeddedFalseFailoverError);
                }

                _propertiesRow.TypeEmbedTable = (int)value;
            }
        }

        public bool IsEmbeddingSource
        {
            get {
                // A null EmbedSource column reads as false. Setting false on a null column
                // therefore returns early, and the column stays null.
                if (_propertiesRow.IsEmbedSourceNull())
                {
                    return false;
                }

                return _propertiesRow.EmbedSource;
            }
            set {
                if (IsEmbeddingSource == value) { return; }
                if (!DemandFeature("SetIsEmbeddingSource",
                    Acf61131Features.EditResource,
                    AcfFeatureArgs.Empty)) { return; }
                _propertiesRow.EmbedSource = value;
            }
        }
        #endregion
        public string Address
        {
            // An empty string is returned for a null column. Storing null (through SetAddressNull)
            // and storing "" both read back as empty.
            get
            {
                if (_row.IsAddressNull()) { return string.Empty; }
                return _row.Address;
            }
            set
            {
                // The permission check and the write share the lock, so they run as one step for
                // callers that also lock SyncRoot. There is no equality check and no change
                // notification.
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetAddress",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    if (value == null)
                    {
                        _row.SetAddressNull();
                    }
                    else
                    {
                        _row.Address = value;
                    }
                }
            }
        }
        #region _GroupKeyword_Variables Members

        public int ResourceNb
        {
            // The getter reads Number, while the setter writes the _row.ResourceNb column and
            // raises notifications named "Number".
            get { return Number; }

            set
            {
                // This equality check runs outside the lock. The permission demand and the write
                // run inside it.
                if (value == Number) { return; }

                lock (SyncRoot)
                {
                    if (!DemandFeature("SetNumber",
                       Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    // The changing notification fires before the write and the changed
                    // notification fires after it, so listeners can observe both the old and the
                    // new value.
                    NotifyPropertyChanging("Number");
                    _row.ResourceNb = value;
                    NotifyPropertyChanged("Number");
                }
            }
        }

        public bool GenerateDebugInfo
        {
            get
            {
                // A null GenerateDebugInfo column reads as false.
                if (_row.IsGenerateDebugInfoNull()) { return false; }
                return _row.GenerateDebugInfo;
            }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetGenerateDebugInfo",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    _row.GenerateDebugInfo = value;
                }
            }
        }

        /// <summary>
        /// Equality is compared against the raw column rather than through the getter's null
        /// handling. Because of that, a null column never counts as equal and the value is stored.
        /// </summary>
        public int NumVersionCompil
        {
            get
            {
                // The work is delegated to virtual core methods, so derived classes can override
                // how the value is read and stored.
                return GetNumVersionCompilCore();
            }
            set
            {
                lock (SyncRoot)
                {
                    if (!_row.IsNumVersionCompilNull() && _row.NumVersionCompil == value) { return; }
                    SetNumVersionCompilCore(value);
                }
            }
        }

        protected virtual int GetNumVersionCompilCore()
        {
            // A null column reads as 0.
            if (_row.IsNumVersionCompilNull()) { return 0; }
            return _row.NumVersionCompil;
        }

        protected virtual void SetNumVersionCompilCore(int value)
        {
            // The permission demand sits here rather than in the property setter, so any override
            // that skips this base method also skips the demand.
            if (!DemandFeature("SetNumVersionCompil",
              Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
            // The row state is captured before the write so it can be restored afterwards.
            var oldState = _row.RowState;
            _row.NumVersionCompil = value;
            // If the row was Unchanged before the write, AcceptChanges commits the new value at
            // once, so updating this number alone does not mark the row Modified. Example: a
            // freshly loaded row set to 5 stays Unchanged and holds 5. Added or Modified rows keep
            // their pending state.
            if (oldState == DataRowState.Unchanged)
            {
                _row.AcceptChanges();
            }
        }

        public bool ReadOnly
        {
            get
            {
                // A null ReadOnly column reads as false.
                if (_row.IsReadOnlyNull()) { return false; }
                return _row.ReadOnly;
            }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetReadOnly",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    _row.ReadOnly = value;
                }
            }
        }

        public bool UseProjectPassword
        {
            get
            {
                // A null UseProjectPassword column reads as false.
                if (_row.IsUseProjectPasswordNull()) { return false; }
                return _row.UseProjectPassword;
            }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetUseProjectPassword",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    _row.UseProjectPassword = value;
                }
            }
        }

        public bool HasSimulationCode
        {
            // Read directly from _propertiesRow without a null check on the row.
            get { return _propertiesRow.SimulationCode; }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetHasSimulationCode",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    _propertiesRow.SimulationCode = value;
                }
            }
        }

        public int SFCGain
        {
            // The gain and offset are stored exactly as given, and no range check is applied here.
            get { return _propertiesRow.SFCGain; }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetSFCGain",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    _propertiesRow.SFCGain = value;
                }
            }
        }

        public int SFCOffset
        {
            get { return _propertiesRow.SFCOffset; }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetSFCOffset",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    _propertiesRow.SFCOffset = value;
                }
            }
        }


        public bool CodeOptimizationEnabled
        {
            // The getter reflects only LocExp. If the eight optimisation columns were set to
            // different values elsewhere, this property still reports LocExp alone.
            get { return _propertiesRow.LocExp; }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetCodeOptimizationEnabled",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    // One flag drives all eight optimisation columns, so setting it to true or
                    // false makes them identical.
                    _propertiesRow.LocExp = value;
                    _propertiesRow.AriOpe = value;
                    _propertiesRow.BooOpe = value;
                    _propertiesRow.BooExp = value;
                    _propertiesRow.GloExp = value;
                    _propertiesRow.VarCpy = value;
                    _propertiesRow.UnCod = value;
                    _propertiesRow.ArrStr = value;
                }
            }
        }

        public bool TargetSupportsOptimizedTicCode
        {
            // Backed by the Unlab column.
            get { return _propertiesRow.Unlab; }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetTargetSupportsOptimizedTicCode",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    _propertiesRow.Unlab = value;
                }
            }
        }

        public bool IsGeneratingMapFile
        {
            // Backed by the MapFile column.
            get { return _propertiesRow.MapFile; }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetIsGeneratingMapFile",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    _propertiesRow.MapFile = value;
                }
            }
        }

        public bool IsDumpingPous
        {
            // The three dump flags each map to one boolean column and follow the same lock, demand
            // and write pattern.
            get { return _propertiesRow.DumpPOU; }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetIsDumpingPous",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    _propertiesRow.DumpPOU = value;
                }
            }
        }

        public bool IsDumpingConfigurations
        {
            get { return _propertiesRow.DumpConfiguration; }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetIsDumpingConfigurations",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    _propertiesRow.DumpConfiguration = value;
                }
            }
        }

        public bool IsDumpingNetworks
        {
            get { return _propertiesRow.DumpNetwork; }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetIsDumpingNetworks",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    _propertiesRow.DumpNetwork = value;
                }
            }
        }

        public bool IsLinkingIncrementally
        {
            get { return false; }
            set { }
        }

        public int OnlineMemory
        {
            // OnlineMemory and OnlineMemoryVariable map to separate integer columns.
            get { return _propertiesRow.OnLineMemory; }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetOnlineMemory",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    _propertiesRow.OnLineMemory = value;
                }
            }
        }

        public int OnlineMemoryVariable
        {
            // MemorySize further down reads and writes this same OnLineMemoryVariable column, so
            // both properties expose one stored value.
            get { return _propertiesRow.OnLineMemoryVariable; }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetOnlineMemoryVariable",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    _propertiesRow.OnLineMemoryVariable = value;
                }
            }
        }

        public string RetainedMemory
        {
            get
            {
                // A null MemRetain column reads as an empty string. The setter stores the value as
                // given.
                if (_propertiesRow.IsMemRetainNull()) { return string.Empty; }
                return _propertiesRow.MemRetain;
            }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetRetainedMemory",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    _propertiesRow.MemRetain = value;
                }
            }
        }

        public bool IsFBDBehaviorMode
        {
            get { return false; }
            set { }
        }

        public bool IsFunctionInternalStateEnabled
        {
            get { return _propertiesRow.FunctionInternalStateEnable; }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetIsFunctionInternalStateEnabled",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    _propertiesRow.FunctionInternalStateEnable = value;
                }
            }
        }

        public Isa5EmbeddedSourceType EmbeddedSourceType
        {
            get
            {
                // A null TypeEmbedSource column reads as Auto. Otherwise the stored integer is
                // cast to the enum.
                if (_propertiesRow.IsTypeEmbedSourceNull())
                {
                    return Isa5EmbeddedSourceType.Auto;
                }
                return (Isa5EmbeddedSourceType)_propertiesRow.TypeEmbedSource;
            }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetEmbeddedSourceType",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    _propertiesRow.TypeEmbedSource = (int)value;
                }
            }
        }

        public bool EnableCompilerVerification
        {
            // GetPropertiesRow is null-checked here: a missing row reads as false.
            get { return GetPropertiesRow() != null ? GetPropertiesRow().EnableCVT : false; }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetEnableCompilerVerification",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    // When there is no properties row, the setter still demands permission but
                    // then writes nothing.
                    if (GetPropertiesRow() != null) { GetPropertiesRow().EnableCVT = value; }
                }
            }
        }


        public bool CheckArray
        {
            get { return _propertiesRow.CheckArray; }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetCheckArray",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    _propertiesRow.CheckArray = value;
                }
            }
        }

        public int MemorySize
        {
            // Uses the same OnLineMemoryVariable column as OnlineMemoryVariable. A missing
            // properties row reads as 0, and the setter then writes nothing.
            get { return GetPropertiesRow() != null ? GetPropertiesRow().OnLineMemoryVariable : 0; }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetMemorySize",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    if (GetPropertiesRow() != null) { GetPropertiesRow().OnLineMemoryVariable = value; }
                }
            }
        }

        public bool IsDisableAccessFBLocalVar
        {
            // Backed by the column of the same name and read without a null check on the row.
            get { return _propertiesRow.IsDisableAccessFBLocalVar; }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetIsDisableAccessFBLocalVar",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    _propertiesRow.IsDisableAccessFBLocalVar = value;
                }
            }
        }
        #endregion
    }
}
