/*
 * Presents one target row of the ProjectStructure DataSet as a device element in the framework's
 * element tree. Its child collections (POUs, data types, I/O devices, code types, resource
 * parameters, features, languages, custom fields, user system variables, interrupts and connection
 * infos) are built from related rows on first access. Each built collection is wrapped, passed to
 * PostInitializeChild and cached in a field until Dispose clears it. Setting a parent adds the row
 * to the Target table and seeds defaults such as the maximum POU size and feature support rows,
 * and clearing the parent deletes the row. Serialize and Deserialize move the target to and from a
 * .target XML file through XTarget, and many IIsa5Target members return fixed values without
 * reading the row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DataImport.Xml;
using ZalveLia.ObviFen.DataImport.Xml.Target;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.ObviFen.Viewpoints.Dictionary;
using ZalveLia.ObviFen.Viewpoints.Properties.Converters;
using ZalveLia.Workbench.Aam.Core.DeviceManagement;
using Microsoft.VisualStudio.Shell;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// SetRow must be called before most members are used, because the name, id, features, status
    /// and every child collection read the row. Pous, DataTypes, ConnectionInfos, IODevices,
    /// ResourceTargetParameters and CodeTypes build their caches under SyncRoot. The features,
    /// languages, custom fields, user system variables, interrupts and image caches are built
    /// without taking that lock.
    /// </summary>
    [TypeConverter(typeof(Isa5TargetTypeConverter))]
    public class Isa5Target
        : AcfSymbolicElement, IIsa5Target, IAcfDeviceInfo, IIsa5DatabaseWrapper, IWbDeviceCustomInfo
    {
        #region Member Variables
        /// <summary>
        /// The typed row that backs this element. It stays null until SetRow is called, and Dispose
        /// sets it back to null.
        /// </summary>
        private ZalveLia.ObviFen.ProjectStructure.TargetRow _row;
        /// <summary>
        /// Each lazily built child collection stays null until its first access. Dispose disposes
        /// it through Isa5Element.DisposePart and sets the field back to null.
        /// </summary>
        private IAcfCollection<IAcfPou> _pous;
        private IAcfCollection<IAcfDataType> _dataTypes;
        private IAcfCollection<IAcfConnectionInfo> _connectionInfo;
        private IAcfCollection<IIsa5ResourceTargetParameter> _resourceTargetParameters;
        private IAcfCollection<IIsa5CodeType> _codeTypes;
        private IAcfCollection<IIsa5IODevice> _ioDevices;
        /// <summary>
        /// A read-only stream over the row's Image column, created by InitializeImage. It stays
        /// null while the column is null.
        /// </summary>
        private MemoryStream _targetImage;
        private IAcfCollection<IIsa5TargetFeature> _targetFeatures;
        private IAcfCollection<IIsa5TargetLanguage> _languages;
        private IAcfCollection<IIsa5TargetCustomField> _customFields;
        private IAcfCollection<IIsa5TargetUserSystemVariable> _userSystemVariables;
        private IAcfCollection<IIsa5TargetInterrupt> _interrupts;
        /// <summary>
        /// Caches the first PNG frame decoded from TargetImage. It remains null while there is no
        /// image or the image fails to decode.
        /// </summary>
        private BitmapSource _imag;
        /// <summary>
        /// The status starts at the shared default and is refined by GetStatusCore and
        /// SetParentCore. It is passed by ref so those helpers can update it in place.
        /// </summary>
        private AcfElementStatus _status = Isa5Element.DefaultStatus;

        /// <summary>
        /// The value written to MaxPouSize for a target named SIMULATOR: 1024 * 1024 * 64 =
        /// 67,108,864.
        /// </summary>
        private const int MaxPouSizeForSimulator = 1024 * 1024 * 64;
        /// <summary>
        /// The MaxPouSize given to every other target when the row still holds 0.
        /// </summary>
        private const int MaxPouSizeByDefault = 65535;
        #endregion Member Variables

        #region Constructors

        /// <summary>
        /// Declares the edit-device feature to the base element. The row is not set here and comes
        /// later through SetRow.
        /// </summary>
        public Isa5Target()
            : base(AcfFeatures.EditDevice)
        {
        }
        #endregion Constructors
        #region Methods

        /// <summary>
        /// Attaches the backing row. It must happen before the element is parented, because
        /// AttachToLibrary dereferences the row.
        /// </summary>
        internal void SetRow(ZalveLia.ObviFen.ProjectStructure.TargetRow row)
        {
            // This lock is the only synchronization around the assignment; GetRow reads the field
            // without locking.
            lock (SyncRoot)
            {
                _row = row;
            }
        }

        /// <summary>
        /// Returns the backing row, which may be null before SetRow and after Dispose.
        /// </summary>
        internal ZalveLia.ObviFen.ProjectStructure.TargetRow GetRow()
        {
            return _row;
        }


        ///<summary>
        ///Initializes the POUs if necessary.
        ///</summary>
        ///<returns>
        ///POU Collection
        ///</returns>
        public IAcfCollection<IAcfPou> InitializePousIfNecessary()
        {
            // Reading Pous builds and caches the collection on the first call, so this method
            // forces initialization and returns the same instance every time after that.
            return Pous;
        }

        public bool IsSimulator()
        {
            // The comparison ignores case, so a target named "simulator" also counts as the
            // simulator. This test picks the simulator defaults in CheckMinimalPrerequisites.
            return string.Equals(Name, "SIMULATOR", StringComparison.OrdinalIgnoreCase);
        }
        public bool IsFreeTarget()
        {
            // Case-insensitive name test that selects the second set of feature defaults in
            // CheckMinimalPrerequisites.
            return string.Equals(Name, "ISAFREE-TGT", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Turns the comma-separated Features string into key/value pairs lazily, as the caller
        /// enumerates. For "IsaExec=Yes,StdLib=Yes", the first pair is ("IsaExec","Yes").
        /// </summary>
        private IEnumerable<KeyValuePair<string, string>> GetKeyValueFeatures()
        {
            // An empty Features string still yields one item, which becomes the pair ("","").
            string[] features = Features.Split(',');
            foreach (string item in features)
            {
                string feature = item.Trim();

                // Taking First and Last means an item without '=' pairs with itself: "StdLib"
                // gives ("StdLib","StdLib"). An item like "a=b=c" gives ("a","c").
                string[] pair = feature.Split('=');
                KeyValuePair<string, string> kvpPair = new KeyValuePair<string, string>(pair.First(), pair.Last());
                yield return kvpPair;
            }

        }

        /// <summary>
        /// Seeds a newly attached target with default settings and one support row per known
        /// feature. A MaxPouSize of 0 marks the row as not yet seeded, so once the size is written,
        /// later calls return early. Without a row, or with a deleted row, nothing is done.
        /// </summary>
        private void CheckMinimalPrerequisites()
        {
            //Nothing to do.
            if (_row == null || _row.RowState == DataRowState.Deleted) { return; }
            //Already done or other method off target creation.
            if (_row.MaxPouSize != 0) { return; }

            // The size is always written before any feature rows are added. This makes the
            // non-zero MaxPouSize check at the top the guard against seeding twice.
            _row.MaxPouSize = (IsSimulator() ? MaxPouSizeForSimulator : MaxPouSizeByDefault);
            if (IsSimulator())
            {
                // Only the simulator is flagged as enhanced here. Other targets keep whatever the
                // column holds, which IsEnhancedTarget reads as false when it is null.
                _row.IsEnhancedTarget = true;
            }

            // The DataSet that owns the row. The feature definition and feature support tables are
            // read from it.
            ZalveLia.ObviFen.ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();

            //Fill with default values
            IEnumerable<ZalveLia.ObviFen.ProjectStructure.TargetFeatureDefinitionRow> featureDefinitionRows = database.TargetFeatureDefinition.Where(row => (row.RowState != DataRowState.Deleted));
            // Definitions that already have a non-deleted support row for this target are removed
            // from the list. Re-running the method therefore never creates a second support row
            // for the same definition.
            if (_row.GetTargetFeatureSupportRows().Length > 0)
            {
                IEnumerable<ZalveLia.ObviFen.ProjectStructure.TargetFeatureDefinitionRow> otherFeaturDefinitionRows = 
                    _row.GetTargetFeatureSupportRows().Where(row => (row.RowState != DataRowState.Deleted)).Select(row => row.TargetFeatureDefinitionRow);

                // Except compares rows by reference. Each definition row object is left out once
                // it already appears among this target's support rows.
                featureDefinitionRows = featureDefinitionRows.Except(otherFeaturDefinitionRows);
            }

            // Chooses the IsSupported flag for each remaining definition, comparing names with the
            // enum member names and ignoring case. The simulator supports every definition except
            // IsaSimPlus_i86 and IsaSimPlus_PPC. The free target supports every definition except
            // IsaGenplus and IsaExec. Any other target starts with all features unsupported.
            foreach (ZalveLia.ObviFen.ProjectStructure.TargetFeatureDefinitionRow featureDefinitionRow in featureDefinitionRows)
            {
                bool isDefined;
                if (IsSimulator())
                {
                    if (featureDefinitionRow.Name.Equals(Enum.GetName(typeof(Isa5TargetFeatureDefinition), Isa5TargetFeatureDefinition.IsaSimPlus_i86), StringComparison.InvariantCultureIgnoreCase)
                        || featureDefinitionRow.Name.Equals(Enum.GetName(typeof(Isa5TargetFeatureDefinition), Isa5TargetFeatureDefinition.IsaSimPlus_PPC), StringComparison.InvariantCultureIgnoreCase))
                    {
                        isDefined = false;
                    }
                    else
                    {
                        isDefined = true;
                    };
                }
                else if (IsFreeTarget())
                {
                    if (featureDefinitionRow.Name.Equals(Enum.GetName(typeof(Isa5TargetFeatureDefinition), Isa5TargetFeatureDefinition.IsaGenplus), StringComparison.InvariantCultureIgnoreCase)
                        || featureDefinitionRow.Name.Equals(Enum.GetName(typeof(Isa5TargetFeatureDefinition), Isa5TargetFeatureDefinition.IsaExec), StringComparison.InvariantCultureIgnoreCase))
                    {
                        isDefined = false;
                    }
                    else
                    {
                        isDefined = true;
                    };
                }
                else
                {
                    isDefined = false;
                }

                // The new row links this target to the definition and is added to the table at
                // once. It only shows up in TargetFeatures if that collection is built after this
                // point.
                ZalveLia.ObviFen.ProjectStructure.TargetFeatureSupportRow supportRow = database.TargetFeatureSupport.NewTargetFeatureSupportRow();
                supportRow.IsSupported = isDefined;
                supportRow.TargetRow = _row;
                supportRow.TargetFeatureDefinitionRow = featureDefinitionRow;
                database.TargetFeatureSupport.AddTargetFeatureSupportRow(supportRow);
            }
        }

        #endregion Methods
        #region Overridden Methods


        /// <summary>    
        /// Dispose components and put voriables to null    
        /// </summary>    
        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only on an explicit dispose; the finalizer path goes
            // straight to the base class.
            if (disposing)
            {
                Isa5Element.DisposePart(_pous);
                _pous = null;

                Isa5Element.DisposePart(_dataTypes);
                _dataTypes = null;

                Isa5Element.DisposePart(_connectionInfo);
                _connectionInfo = null;

                Isa5Element.DisposePart(_resourceTargetParameters);
                _resourceTargetParameters = null;

                Isa5Element.DisposePart(_codeTypes);
                _codeTypes = null;

                Isa5Element.DisposePart(_ioDevices);
                _ioDevices = null;

                Isa5Element.DisposePart(_targetFeatures);
                _targetFeatures = null;

                Isa5Element.DisposePart(_languages);
                _languages = null;

                Isa5Element.DisposePart(_customFields);
                _customFields = null;

                Isa5Element.DisposePart(_userSystemVariables);
                _userSystemVariables = null;

                Isa5Element.DisposePart(_interrupts);
                _interrupts = null;

                // Only the reference is dropped; the row itself remains in its DataSet.
                _row = null;

                if (_targetImage != null)
                {
                    _targetImage.Dispose();
                }
            }
            // The base class is disposed in both paths, after the parts, so the child collections
            // are released while the element is still intact.
            base.Dispose(disposing);
        }

        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            // Null or empty arguments are replaced by an element argument wrapping this target, so
            // the feature check always receives the element it is about.
            return Isa5Element.ProcessDemandFeature(featureId, AcfFeatureArgs.IsNullOrEmpty(args) ? new AcfElementFeatureArg(this) : args);
        }

        protected override AcfElementStatus GetStatusCore()
        {
            // Parent access denials are applied first. Row state is applied second and its result
            // is returned, so row state can override the inherited status.
            _status = Isa5Element.FollowParentDenyAccesses(this, ref _status);

            return Isa5RowWrapper.UpdateStatus(_row, ref _status);
        }
        /// <summary>    
        /// Override Setting Parent    
        /// </summary>    
        protected override void SetParentCore(IAcfElement newParent)
        {
            // Clearing the parent deletes the row, and setting a parent adds or keeps the row.
            // Both paths dereference the row, so it must already be set.
            if (newParent == null)
            {
                DetachFromLibrary();
            }
            else
            {
                AttachToLibrary();
            }

            // Parent still holds the old value here because base.SetParentCore runs last. The
            // deleted status is therefore only recorded when an existing parent is being removed.
            if (Parent != null && newParent == null)
            {
                Isa5RowWrapper.UpdateDeletedStatus(ref _status);
            }

            base.SetParentCore(newParent);
        }

        /// <summary>
        /// Adds the row to the Target table only while the row is Detached. A row that an earlier
        /// operation such as Paste already put in a table is left in place, and only the defaults
        /// are checked.
        /// </summary>
        private void AttachToLibrary()
        {
            // Do not call again if called by something else (like Paste).
            if (_row.RowState != DataRowState.Detached) { CheckMinimalPrerequisites(); return; }

            ZalveLia.ObviFen.ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();

            // Adding the row before CheckMinimalPrerequisites matters, because a Detached row
            // would make the new feature support rows refer to a row outside the table.
            database.Target.AddTargetRow(_row);
            CheckMinimalPrerequisites();
        }

        private void DetachFromLibrary()
        {
            // By standard DataRow behavior, an Added row is removed from the table outright, while
            // an Unchanged or Modified row is only marked Deleted.
            _row.Delete();
        }

        /// <summary>
        /// Creates the id of target.
        /// </summary>
        protected override AcfPersistId CreateIdCore()
        {
            // The element id is the PersistId stored on the row, so it follows the row rather than
            // this wrapper instance.
            return _row.PersistId;
        }

        /// <summary>
        /// Create a name of target.
        /// </summary>
        protected override string GetNameCore()
        {
            // A missing row and a null Name column both give an empty name, and so do IsSimulator,
            // IsFreeTarget and FileDefaultName.
            if (_row != null)
            {
                return _row.IsNameNull() ? string.Empty : _row.Name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Rename a target.
        /// </summary>
        protected override void SetNameCore(string newName)
        {
            // The new name is written straight to the row with no feature check, and it needs a
            // row to be set.
            _row.Name = newName;
        }

        /// <summary>
        /// Get Children Collection
        /// </summary>
        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            // The base collections come first, followed by the five inner collections in a fixed
            // order.
            return base.GetCollectionsCore().Concat(GetInnerCollections());
        }
        /// <summary>
        /// Each yield reads or builds one cache lazily, so walking the children builds these
        /// collections. Languages, features, custom fields, interrupts and user system variables
        /// are not exposed as children.
        /// </summary>
        private IEnumerable<IAcfCollection> GetInnerCollections()
        {
            yield return Pous;
            yield return DataTypes;
            yield return GetIoDevices();
            yield return GetResourceTargetParameters();
            yield return GetCodeTypes();
        }

        public override IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            // Each call returns a new table bound to this target.
            return new Isa5SymbolicElementTable(this);
        }

        #endregion

        #region IIsa5Target Members

        /// <summary>
        /// This group of IIsa5Target members returns constants and never touches the row. Code
        /// relying on them always sees false, 0 or an empty string.
        /// </summary>
        public bool IsLargeMemoryModel
        {
            get { return false; }
        }

        public long MaxBlockSize
        {
            get { return 0; }
        }

        public long UINT16Alignment
        {
            get { return 0; }
        }

        public long UINT32Alignment
        {
            get { return 0; }
        }

        public long UCHARAlignment
        {
            get { return 0; }
        }

        public long PointerAlignment
        {
            get { return 0; }
        }

        public long FirstVa
        {
            get { return 0; }
        }

        public long Quantum
        {
            get { return 0; }
        }

        public string Eol
        {
            get { return string.Empty; }
        }

        public bool IsAllowReal
        {
            get { return false; }
        }

        public bool IsAllowString
        {
            get { return false; }
        }

        /// <summary>
        /// SM is the one IIsa5Target property here that is stored in the row and writable.
        /// </summary>
        public int SM
        {
            get { return _row.SM; }
            set
            {
                // If the SetSM demand for EditDevice is refused, the setter returns silently and
                // the row keeps its old value; no exception is raised.
                if (!DemandFeature("SetSM", AcfFeatures.EditDevice, AcfFeatureArgs.Empty))
                {
                    return;
                }
                _row.SM = value;
            }
        }

        /// <summary>
        /// A new empty array is returned on every read, so callers can't share or change a stored
        /// array.
        /// </summary>
        public long[] T
        {
            get { return new long[0]; }
        }

        public long[] G
        {
            get { return new long[0]; }
        }

        public bool IsUserData
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// These system-variable members also return 0 and are not backed by the row.
        /// </summary>
        public long SysVarCycleDate
        {
            get { return 0; }
        }

        public long SysVarCycycTime
        {
            get { return 0; }
        }

        public long SysVarCyCurrent
        {
            get { return 0; }
        }

        public long SysVarCyMaximum
        {
            get { return 0; }
        }

        public long SysVarCyOverFlow
        {
            get { return 0; }
        }

        public long SysVarScanCnt
        {
            get { return 0; }
        }

        public long SysVarCycleCnt
        {
            get { return 0; }
        }

        public long SysVarResMode
        {
            get { return 0; }
        }

        public long SysVarCCExec
        {
            get { return 0; }
        }

        public long SysVarKVBPerr
        {
            get { return 0; }
        }

        public long SysVarKVBCErr
        {
            get { return 0; }
        }

        public long SysVarWNGNum
        {
            get { return 0; }
        }

        public long SysVarWNGarg
        {
            get { return 0; }
        }

        public long SysVarResName
        {
            get { return 0; }
        }

        public bool IsStrictAlignment
        {
            get { return false; }
        }

        public long MaxParam
        {
            get { return 0; }
        }

        public long SysVarWNGCMPTNM
        {
            get { return 0; }
        }

        public long SysVarWNGCMD
        {
            get { return 0; }
        }

        public string CodeType
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Feature is the string with different keys. ex : IsaExec=Yes,StdLib=Yes,POULib=Yes,IsaDll=Yes
        /// </summary>
        public string Features
        {
            // A null Features column reads as an empty string, which GetKeyValueFeatures turns
            // into a single empty pair.
            get
            {
                return _row.IsFeaturesNull() ? string.Empty : _row.Features;
            }
        }

        /// <summary>
        /// Looks the feature up among the TargetFeatures wrappers by its enum name. A feature with
        /// no support row counts as unsupported.
        /// </summary>
        public bool IsFeatureSupported(Isa5TargetFeatureDefinition feature)
        {
            // The == comparison is case-sensitive, unlike the case-insensitive name match
            // CheckMinimalPrerequisites uses when it creates the rows.
            IIsa5TargetFeature targetFeature = TargetFeatures.FirstOrDefault(f => f.Name == feature.ToString());
            bool featureExist = (targetFeature != null ? targetFeature.IsSupported : false);
            return featureExist;
        }

        /// <summary>
        /// The collection is built on first read and holds only the support rows that exist at that
        /// moment.
        /// </summary>
        public IAcfCollection<IIsa5TargetFeature> TargetFeatures
        {
            get
            {
                return _targetFeatures != null
                    ? _targetFeatures
                    : InitializeFeatures();
            }
        }

        /// <summary>
        /// Follows the same build, PostInitializeChild and cache sequence as the other lazy
        /// collections.
        /// </summary>
        private IAcfCollection<IIsa5TargetFeature> InitializeFeatures()
        {
            _targetFeatures = CreateInitialFeatures();
            PostInitializeChild(_targetFeatures);
            return _targetFeatures;
        }

        private IEnumerable<IIsa5TargetFeature> GetInitialFeatures()
        {
            // Support rows marked Deleted are skipped, and each remaining row is exposed through
            // its own wrapper.
            IEnumerable<IIsa5TargetFeature> resourceParas =
                from featureSupportRow in _row.GetTargetFeatureSupportRows()
                where featureSupportRow.RowState != DataRowState.Deleted
                select featureSupportRow.GetWrapper();

            return resourceParas;
        }

        #endregion IIsa5Target Members

        /// <summary>
        /// Create a Features.
        /// </summary>
        private IAcfCollection<IIsa5TargetFeature> CreateInitialFeatures()
        {
            return new Isa5Collection<IIsa5TargetFeature>(GetInitialFeatures());
        }

        #region IIsa5HWDefinedTarget Members

        /// <summary>
        /// When the image column is null nothing is cached, so every read checks the row again.
        /// </summary>
        public MemoryStream TargetImage
        {
            get
            {
                return _targetImage != null
                    ? _targetImage
                    : InitializeImage();
            }
        }

        private MemoryStream InitializeImage()
        {
            lock (SyncRoot)
            {
                // Returning null here leaves _targetImage null, so TargetImage callers and
                // GetImageCore must handle a null stream.
                if (_row.IsImageNull())
                {
                    return null;
                }
                // The stream is created non-writable over the row's byte array; later writes to
                // the column are not reflected in the cached stream.
                _targetImage = new MemoryStream(_row.Image, false);
            }
            return _targetImage;
        }

        /// <summary>
        /// Built once from the language support rows and cached, with no lock.
        /// </summary>
        public IAcfCollection<IIsa5TargetLanguage> Languages
        {
            get
            {
                return _languages != null
                    ? _languages
                    : InitializeLanguages();
            }
        }

        private IAcfCollection<IIsa5TargetLanguage> InitializeLanguages()
        {
            _languages = CreateInitialLanguages();
            PostInitializeChild(_languages);
            return _languages;
        }

        /// <summary>
        /// Deleted language support rows are left out of the collection.
        /// </summary>
        private IEnumerable<IIsa5TargetLanguage> GetInitialLanguages()
        {
            IEnumerable<IIsa5TargetLanguage> resourceParas =
                from languageSupportRow in _row.GetTargetLanguageSupportRows()
                where languageSupportRow.RowState != DataRowState.Deleted
                select languageSupportRow.GetWrapper();
            return resourceParas;
        }

        /// <summary>
        /// Create a Languages.
        /// </summary>
        private IAcfCollection<IIsa5TargetLanguage> CreateInitialLanguages()
        {
            return new Isa5Collection<IIsa5TargetLanguage>(GetInitialLanguages());
        }

        public IAcfCollection<IIsa5TargetCustomField> CustomFields
        {
            get
            {
                return _customFields != null
                    ? _customFields
                    : InitializeCustomFields();
            }
        }

        private IAcfCollection<IIsa5TargetCustomField> InitializeCustomFields()
        {
            _customFields = CreateInitialCustomFields();
            PostInitializeChild(_customFields);
            return _customFields;
        }

        /// <summary>
        /// Both branches return an Isa5Collection. When the query has rows it is handed to the
        /// collection; otherwise an empty collection is created.
        /// </summary>
        private IAcfCollection<IIsa5TargetCustomField> CreateInitialCustomFields()
        {
            IEnumerable<IIsa5TargetCustomField> resourceParas =
                from customFieldRow in _row.GetTargetCustomFieldsRows()
                where customFieldRow.RowState != DataRowState.Deleted
                select customFieldRow.GetWrapper();

            // Count() runs the query once to test for rows, and the query can run again when the
            // collection reads it.
            if (resourceParas.Count() > 0)
            {
                return new Isa5Collection<IIsa5TargetCustomField>(resourceParas);
            }

            return new Isa5Collection<IIsa5TargetCustomField>();
        }

        /// <summary>
        /// Cached after the first read, like the other lazy collections.
        /// </summary>
        public IAcfCollection<IIsa5TargetUserSystemVariable> UserSystemVariables
        {
            get
            {
                return _userSystemVariables != null
                    ? _userSystemVariables
                    : InitializeUserSystemVariables();
            }
        }

        private IAcfCollection<IIsa5TargetUserSystemVariable> InitializeUserSystemVariables()
        {
            _userSystemVariables = CreateInitialUserSystemVariables();
            PostInitializeChild(_userSystemVariables);
            return _userSystemVariables;
        }

        private IAcfCollection<IIsa5TargetUserSystemVariable> CreateInitialUserSystemVariables()
        {
            return new Isa5Collection<IIsa5TargetUserSystemVariable>(GetInitialUserSystemVariables());
        }

        private IEnumerable<IIsa5TargetUserSystemVariable> GetInitialUserSystemVariables()
        {
            // User system variables are not child rows of this target. They are read from a
            // DataSet-wide table and matched by RefTarget.
            ZalveLia.ObviFen.ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();
            IEnumerable<IIsa5TargetUserSystemVariable> IIsa5TargetUserSystemVariables =
               from userDefinedSystemVariableRow in database.User_defined_system_variables
               where userDefinedSystemVariableRow.RowState != DataRowState.Deleted &&
               //Status of target table can be deleted but row is not.
               userDefinedSystemVariableRow.RefTarget == GetRow().RefTarget
               select userDefinedSystemVariableRow.GetWrapper();


            return IIsa5TargetUserSystemVariables;
        }

        /// <summary>
        /// Built from the target's interrupt rows on first access.
        /// </summary>
        public IAcfCollection<IIsa5TargetInterrupt> Interrupts
        {
            get
            {
                return _interrupts != null
                    ? _interrupts
                    : InitializeInterrupts();
            }
        }

        private IAcfCollection<IIsa5TargetInterrupt> InitializeInterrupts()
        {
            // Unlike most of the other collections, this one is created inline with no separate
            // Create method.
            _interrupts = new Isa5Collection<IIsa5TargetInterrupt>(GetInitialInterrupts());
            PostInitializeChild(_interrupts);
            return _interrupts;
        }

        /// <summary>
        /// Deleted interrupt rows are skipped.
        /// </summary>
        private IEnumerable<IIsa5TargetInterrupt> GetInitialInterrupts()
        {
            IEnumerable<IIsa5TargetInterrupt> resourceParas =
            from row in _row.GetInterruptRows()
            where row.RowState != DataRowState.Deleted
            select row.GetWrapper();

            return resourceParas;
        }

        public bool IsEnhancedTarget
        {
            get
            {
                // A null column reads as false. CheckMinimalPrerequisites sets it to true only for
                // the simulator.
                return (!_row.IsIsEnhancedTargetNull()) ? _row.IsEnhancedTarget : false;
            }
        }

        /// <summary>
        /// The setter discards the value, so the getter always returns false.
        /// </summary>
        public bool IsBigEndian
        {
            get { return false; }
            set {  }
        }

        /// <summary>
        /// Works the same way as IsBigEndian: the value written is ignored and 0 is returned.
        /// </summary>
        public int Alignment
        {
            get { return 0; }
            set {  }
        }

        #endregion

        #region IIsa5Element Members

        public BitmapSource Image
        {
            // When nothing has decoded yet, every read tries decoding again, because _imag is only
            // assigned on success.
            get { return _imag ?? GetImageCore(); }
        }

        private BitmapSource GetImageCore()
        {
            if (TargetImage != null)
            {
                try
                {
                    // The cached stream is shared with other TargetImage readers, so it is rewound
                    // to the start before decoding.
                    TargetImage.Position = 0;
                    // Only PNG data is decoded, and only the first frame is kept.
                    PngBitmapDecoder decoder = new PngBitmapDecoder(TargetImage, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                    // An image with no frames leaves _imag null without raising an error.
                    if (decoder.Frames != null && decoder.Frames.Count > 0)
                    {
                        _imag = decoder.Frames[0];
                    }
                }
                catch (FileFormatException ex)
                {
                    // A malformed image is reported to the output window and Image returns null.
                    // Exceptions other than FileFormatException propagate to the caller.
                    AcfOutputUtility.OutputService.PrintToOutputWindow(ex.Message, true);
                }
            }
            return _imag;
        }

        public string Documentation
        {
            get { return string.Empty; }
            set {  }
        }

        /// <summary>
        /// Always true, while Documentation always reads as empty.
        /// </summary>
        public bool IsRtfAccepted
        {
            get { return true; }
        }

        #endregion
        #region IIsa5POUDefinitionProvider Members

        /// <summary>
        ///  Gets the collection of POUs that are defined by the current component.
        /// </summary>
        /// <returns>
        /// The collection of POUs that are defined by the current target.
        /// </returns>
        public IAcfCollection<IAcfPou> Pous
        {
            get
            {
                lock (SyncRoot)
                {
                    // The check and the build both run under SyncRoot, so concurrent first reads
                    // build only one collection.
                    return _pous ?? InitializePous();
                }
            }
        }

        /// <summary>
        ///  Create a  POU types like Program.
        /// </summary>
        public IAcfProgram CreateProgram()
        {
            // POUs come only from rows, so this method and the other POU Create methods always
            // throw NotSupportedException.
            throw new NotSupportedException();
        }
        /// <summary>
        ///  Create a  POU types like Function.
        /// </summary>
        public IAcfFunction CreateFunction()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        ///  Create a  POU types like FunctionBlock.
        /// </summary>
        public IAcfFunctionBlock CreateFunctionBlock()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds the POU collection from the row's POUs and registers it as a child.
        /// </summary>
        private IAcfCollection<IAcfPou> InitializePous()
        {
            _pous = CreateInitialPous();
            PostInitializeChild(_pous);
            return _pous;
        }

        private IEnumerable<IAcfPou> GetInitialPous()
        {
            // With no row, the result is an empty collection and nothing is thrown.
            if (GetRow() == null) { return Enumerable.Empty<IAcfPou>(); }
            IEnumerable<IAcfPou> pous =
                from pouRow in GetRow().GetPous()
                select pouRow.GetWrapper();

            return pous;
        }

        /// <summary>
        /// Returns supported device POU from library.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IAcfPou> GetLibrarySupportedPous()
        {
            // Collects, across every library among the thread elements, the library POUs whose
            // names do not appear in this target's unsupported standard POU rows. For example,
            // with an unsupported row named "A", a library POU named "A" is left out and all the
            // others are returned.
            if (GetRow() == null) { return Enumerable.Empty<IAcfPou>(); }
            IEnumerable<IAcfPou> pouListSupported = Enumerable.Empty<IAcfPou>();

            IEnumerable<Isa5Library> libraries = GetThreadElements<Isa5Library>();

            if (libraries != null)
            {
                foreach (Isa5Library library in libraries)
                {
                    // Deleted rows and rows marked supported are excluded. The name test is
                    // case-sensitive.
                    IEnumerable<string> notSupportedPouList = (from stdPouSupportRow in _row.GetTargetStdPOUSupportRows()
                                                               where ((stdPouSupportRow.RowState != DataRowState.Deleted)
                                                          && (!stdPouSupportRow.IsSupported))
                                                               select stdPouSupportRow.TargetStdPOUsRow.Name);

                    //External pou can be supported like AF::MC_Home !!!
                    IEnumerable<IAcfPou> additionalPous = library.Pous.Where(pou => !notSupportedPouList.Contains(pou.Name));

                    // Concat builds a deferred chain, so libraries and support rows are read only
                    // when the result is enumerated. A POU present in two libraries appears twice.
                    pouListSupported = pouListSupported.Concat(additionalPous);
                }
            }

            return pouListSupported;
        }

        private IAcfCollection<IAcfPou> CreateInitialPous()
        {
            return new Isa5PouCollection(GetInitialPous());
        }

        /// <summary>
        /// Works the other way from GetLibrarySupportedPous: for each library, it yields the
        /// library POUs that the target marks as unsupported. It is an iterator, so no rows are
        /// read until the caller enumerates.
        /// </summary>
        public IEnumerable<IAcfPou> GetUnsupportedPous()
        {
            if (GetRow() == null) { yield break; }

            IEnumerable<Isa5Library> libraries = GetThreadElements<Isa5Library>();
            if (libraries == null) { yield break; }

            foreach (Isa5Library library in libraries)
            {
                List<string> notSupportedPouNames = new List<string>();
                foreach (ZalveLia.ObviFen.ProjectStructure.TargetStdPOUSupportRow stdPouSupportRow in _row.GetTargetStdPOUSupportRows())
                {
                    // Rows without a linked standard POU row are skipped as well as deleted or
                    // supported ones, so a missing link cannot throw here.
                    if (stdPouSupportRow.RowState != DataRowState.Deleted
                        && !stdPouSupportRow.IsSupported
                        && stdPouSupportRow.TargetStdPOUsRow != null)
                    {
                        notSupportedPouNames.Add(stdPouSupportRow.TargetStdPOUsRow.Name);
                    }
                }

                foreach (string pouName in notSupportedPouNames)
                {
                    // Only the first library POU with the exact name is yielded, and a name the
                    // library lacks produces nothing.
                    IAcfPou pou = library.Pous.FirstOrDefault(libraryPou => libraryPou.Name == pouName);
                    if (pou == null) { continue; }
                    yield return pou;
                }
            }
        }

        #endregion

        #region IIsa5DatabaseWrapper Members

        ZalveLia.ObviFen.ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            // Needs a non-null row that belongs to a table; the typed DataSet is reached through
            // that table.
            return (ZalveLia.ObviFen.ProjectStructure)(GetRow().Table.DataSet);
        }

        #endregion

        #region IIsa5CodeTypeCollectionProvider Members

        public IAcfCollection<IIsa5CodeType> CodeTypes
        {
            get
            {
                // The public property takes the lock, while GetInnerCollections calls GetCodeTypes
                // directly without it.
                lock (SyncRoot)
                {
                    return GetCodeTypes();
                }
            }
        }

        private IAcfCollection<IIsa5CodeType> GetCodeTypes()
        {
            return _codeTypes ?? InitializeCodeTypes();
        }

        private IAcfCollection<IIsa5CodeType> InitializeCodeTypes()
        {
            _codeTypes = new Isa5Collection<IIsa5CodeType>(GetInitialCodeTypes());
            PostInitializeChild(_codeTypes);
            return _codeTypes;
        }

        /// <summary>
        /// Built from the code-for-target rows, with deleted rows filtered out.
        /// </summary>
        private IEnumerable<IIsa5CodeType> GetInitialCodeTypes()
        {
            IEnumerable<IIsa5CodeType> pous =
                from codeTypeRow in GetRow().GetCode_for_targetRows()
                where codeTypeRow.RowState != DataRowState.Deleted
                select codeTypeRow.GetWrapper();

            return pous;
        }

        /// <summary>
        /// Code types come only from rows, so this always throws NotSupportedException.
        /// </summary>
        public IIsa5CodeType CreateCodeType()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IIsa5DataTypeCollectionProvider Members
        /// <summary>
        /// The data type collection holds only the target's function-block POUs, read through
        /// GetInitialPous.
        /// </summary>
        public IAcfCollection<IAcfDataType> DataTypes
        {
            get
            {
                lock (SyncRoot)
                {
                    return _dataTypes != null ? _dataTypes : InitializeDataTypes();
                }
            }
        }


        /// <summary>
        /// Keeps the POU wrappers whose Kind is FunctionBlock and casts them to IAcfFunctionBlock.
        /// </summary>
        private IEnumerable<IAcfFunctionBlock> GetInitialFunctionBlocks()
        {
            IEnumerable<IAcfFunctionBlock> pous =
                from pouRow in GetInitialPous()
                where (pouRow.Kind == AcfPouKind.FunctionBlock)
                    || (pouRow.Kind == AcfPouKind.FunctionBlock)
                    || (pouRow.Kind == AcfPouKind.FunctionBlock)
                select (IAcfFunctionBlock)pouRow;

            return pous;
        }

        /// <summary>
        /// Returns unspported data types from target
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IAcfDataType> GetUnsupportedDataTypes()
        {
            // Returns the data type definitions that the target marks as not supported. The query
            // is deferred, so it reflects the row state at the time it is enumerated.
            if (GetRow() == null) { return Enumerable.Empty<IAcfDataType>(); }
            return (from supportDataTypeRow in GetRow().GetTargetDataTypeSupportRows()
                    where (supportDataTypeRow.RowState != DataRowState.Deleted)
                        && (!supportDataTypeRow.IsSupported)
                    select supportDataTypeRow.Definition_typeRow.GetWrapper());
        }

        private IAcfCollection<IAcfDataType> CreateInitialFunctionBlockTypes()
        {
            // Cast is deferred, so any wrapper that does not implement IAcfDataType fails during
            // enumeration, not here.
            IEnumerable<IAcfDataType> pous = GetInitialFunctionBlocks().Cast<IAcfDataType>();
            return new Isa5DataTypeCollection(pous);
        }

        /// <summary>
        /// Unlike the DataTypes getter, this always rebuilds and replaces the cached collection,
        /// and it takes no lock itself.
        /// </summary>
        internal IAcfCollection<IAcfDataType> InitializeDataTypes()
        {
            _dataTypes = CreateInitialDataTypes();
            PostInitializeChild(_dataTypes);
            return _dataTypes;
        }

        private IAcfCollection<IAcfDataType> CreateInitialDataTypes()
        {
            return CreateInitialFunctionBlockTypes();
        }

        /// <summary>
        /// The target has no authoring of data types. This method and the other data type Create
        /// methods always throw NotSupportedException.
        /// </summary>
        public IAcfElementaryType CreateElementaryType()
        {
            throw new NotSupportedException();
        }

        public IAcfArrayType CreateArrayType()
        {
            throw new NotSupportedException();
        }

        public IAcfStringType CreateStringType()
        {
            throw new NotSupportedException();
        }

        public IAcfStructureType CreateStructureType()
        {
            throw new NotSupportedException();
        }

        public IAcfEnumType CreateEnumType()
        {
            throw new NotSupportedException();
        }

        public IAcfPouInstanceType CreatePouInstanceType()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IIsa5ConnectionInfoCollectionProvider Members

        /// <summary>
        /// Built once under SyncRoot from the network list rows that match this target.
        /// </summary>
        public IAcfCollection<IAcfConnectionInfo> ConnectionInfos
        {
            get
            {
                lock (SyncRoot)
                {
                    return _connectionInfo != null ? _connectionInfo : InitializeConnectionInfo();
                }
            }
        }
        private IAcfCollection<IAcfConnectionInfo> InitializeConnectionInfo()
        {
            _connectionInfo = CreateInitialConnectionInfo();
            PostInitializeChild(_connectionInfo);
            return _connectionInfo;
        }

        private IAcfCollection<IAcfConnectionInfo> CreateInitialConnectionInfo()
        {
            IEnumerable<IAcfConnectionInfo> connections = GetInitialConnectionInfo();
            return new Isa5ConnectionInfoCollection(connections);
        }

        /// <summary>
        /// Connection infos are matched by RefTarget in the DataSet-wide NetworkList table, not
        /// through a child relation of the row.
        /// </summary>
        private IEnumerable<IAcfConnectionInfo> GetInitialConnectionInfo()
        {
            ZalveLia.ObviFen.ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();
            IEnumerable<IAcfConnectionInfo> config =
               from row in database.NetworkList
               where row.RowState != DataRowState.Deleted && row.RefTarget == _row.RefTarget
               select row.GetWrapper();

            return config;
        }

        #endregion

        #region IIsa5IODeviceCollectionProvider Members

        /// <summary>
        /// Returned through GetIoDevices under SyncRoot; GetInnerCollections calls the same helper
        /// without the lock.
        /// </summary>
        public IAcfCollection<IIsa5IODevice> IODevices
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetIoDevices();
                }
            }
        }

        private IAcfCollection<IIsa5IODevice> CreateInitialIoDevice()
        {
            return new Isa5IODeviceCollection(GetInitialIoDevices());
        }

        private IAcfCollection<IIsa5IODevice> InitializeIoDevices()
        {
            _ioDevices = CreateInitialIoDevice();
            PostInitializeChild(_ioDevices);
            return _ioDevices;
        }

        private IAcfCollection<IIsa5IODevice> GetIoDevices()
        {
            return _ioDevices ?? InitializeIoDevices();
        }

        /// <summary>
        /// I/O devices are selected from the DataSet-wide table by RefTarget, and deleted rows are
        /// skipped.
        /// </summary>
        private IEnumerable<IIsa5IODevice> GetInitialIoDevices()
        {
            ZalveLia.ObviFen.ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();
            IEnumerable<IIsa5IODevice> ioDevices =
               from ioDeviceRow in database._I_O_device
               where ioDeviceRow.RowState != DataRowState.Deleted && ioDeviceRow.RefTarget == _row.RefTarget
               select ioDeviceRow.GetWrapper();

            return ioDevices;
        }

        /// <summary>
        /// The only Create method on this target that does not throw; it delegates to CreatePart
        /// for the IIsa5IODevice type.
        /// </summary>
        public IIsa5IODevice CreateIODevice()
        {
            return (IIsa5IODevice)CreatePart(typeof(IIsa5IODevice));
        }

        #endregion

        #region IIsa5ResourceTargetParameterCollectionProvider Members

        /// <summary>
        /// Built once under SyncRoot from the target's resource parameter rows.
        /// </summary>
        public IAcfCollection<IIsa5ResourceTargetParameter> ResourceTargetParameters
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetResourceTargetParameters();
                }
            }
        }

        private IAcfCollection<IIsa5ResourceTargetParameter> GetResourceTargetParameters()
        {
            return _resourceTargetParameters ?? InitializeResourceTargetParameters();
        }

        private IAcfCollection<IIsa5ResourceTargetParameter> InitializeResourceTargetParameters()
        {
            _resourceTargetParameters = new Isa5Collection<IIsa5ResourceTargetParameter>(GetInitialResourceTargetParameters());
            PostInitializeChild(_resourceTargetParameters);
            return _resourceTargetParameters;
        }

        /// <summary>
        /// Deleted resource parameter rows are left out.
        /// </summary>
        private IEnumerable<IIsa5ResourceTargetParameter> GetInitialResourceTargetParameters()
        {
            IEnumerable<IIsa5ResourceTargetParameter> resourceParas =
                from row in _row.GetResParaRows()
                where row.RowState != DataRowState.Deleted
                select row.GetWrapper();

            return resourceParas;
        }

        /// <summary>
        /// Resource parameters can't be created through the target; this always throws.
        /// </summary>
        public IIsa5ResourceTargetParameter CreateResourceTargetParameter()
        {
            throw new NotSupportedException();
        }

        #endregion
        #region IAcfTargetNode Members

        public bool IsOwnsComponent(IAcfElement component)
        {
            // A component with no parent counts as owned. A null component is dereferenced and
            // throws.
            return component.Parent == null || component.Parent == this;
        }

        #endregion
        #region IAcfViewpointProvider Members

        /// <summary>
        /// Gets the viewpoint object for the specific viewpoint id.
        /// </summary>
        /// <param name="viewpoint">Viewpoint id</param>
        protected override object GetViewpointCore(Guid viewpoint)
        {
            // The factory is tried first, and the base class is asked only when the factory
            // returns null.
            return Isa5Utility.GetViewpointFromFactory(this, viewpoint) ?? base.GetViewpointCore(viewpoint);
        }

        protected override bool HasViewpointCore(Guid viewpoint)
        {
            // The BlockSelector viewpoint is always reported as available, whatever the base class
            // says.
            return viewpoint == AcfViewpoint.BlockSelector || base.HasViewpointCore(viewpoint);
        }

        #endregion
        #region IAcfDocumentProvider Members

        /// <summary>
        /// Works out the output path, ensures its folder exists, writes the XTarget XML and records
        /// the file as a dependent file. All failures are caught, reported and written into the
        /// export options rather than thrown, which is why CA1031 is suppressed.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        public new void Serialize(IAcfCorePortArguments options)
        {
            string filePath = string.Empty;

            Isa5Library library = (Isa5Library)GetService(typeof(IIsa5Library));

            // With no path given, the file goes in the project folder under the target name, for
            // example <project>\Tgt.target for a target named Tgt.
            if (string.IsNullOrEmpty(options.FilePath))
            {
                string projectPath = library.GetProjectFullPath();
                filePath = projectPath + @"\" + FileDefaultName + FileDefaultExtension;
            }
            else
            {
                // A path whose file name equals its name without extension, such as C:\out\Tgt, is
                // treated as a folder and becomes C:\out\Tgt\<Name>.target. A path with an
                // extension, such as C:\out\x.target, is used as it is.
                string targetNameFromPath = Path.GetFileName(options.FilePath);
                string fileNameWithoutExt = Path.GetFileNameWithoutExtension(options.FilePath);

                // Check if filePath end with .target
                if (string.IsNullOrEmpty(targetNameFromPath) || fileNameWithoutExt == targetNameFromPath)
                {
                    filePath = options.FilePath + @"\" + FileDefaultName + FileDefaultExtension;
                }
                else
                {
                    filePath = options.FilePath;
                }
            }

            // The folder is created only when the file does not exist yet and its directory is
            // missing; an existing file is simply overwritten.
            if (!File.Exists(filePath))
            {
                string dirPath = Path.GetDirectoryName(filePath);
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }
            }
            ExportOptions xOptions = new ExportOptions(filePath, options);
            try
            {
                // While the file is being written, the watcher, if the service exists, stops
                // tracking that path. It resumes tracking after a successful save.
                IAcfFileWatcher watcher = Package.GetGlobalService(typeof(SAcfFileWatcher)) as IAcfFileWatcher;
                if (watcher != null)
                {
                    watcher.SuspendFileToWatch(filePath);
                }

                // XTarget fills its element from this target, and that element becomes the
                // document root that is saved.
                XTarget element = new XTarget();
                element.Export(this, xOptions);

                XDocument document = new XDocument();
                document.Add(element.Element);
                document.Save(filePath);

                // The path is recorded only after the save has succeeded.
                options.DependentFiles.Add(filePath);


                if (watcher != null)
                {
                    watcher.ResumeFileToWatch(filePath);
                }
            }
            catch (Exception ex)
            {
                // The error goes to the UI shell and is also recorded in the export options, so
                // the caller learns of it without an exception.
                IAcfUIShell shell = (IAcfUIShell)GetService(typeof(SAcfUIShell));
                shell.ReportError(string.Empty, ex, GetType(), string.Empty);

                xOptions.WriteException(ex);
            }

        }
        ///<summary>
        ///</summary>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        public new void Deserialize(IAcfCorePortArguments options)
        {
            // Loads a .target XML file into this target through XTarget. A missing file and every
            // load error are recorded in the import options rather than thrown.
            ImportOptions xOptions = new ImportOptions(options.FilePath, options);
            try
            {
                // A missing file is not an exception: the path is added to MissingFiles with a
                // message, and the method returns before anything is read.
                if (!File.Exists(options.FilePath))
                {
                    xOptions.MissingFiles.Add(options.FilePath);
                    xOptions.Messages.Add(string.Format("Missing File : {0}", options.FilePath));
                    return;
                }

                XDocument targetDoc = XDocument.Load(options.FilePath);
                XTarget tgt = new XTarget();
                // The root element is handed to XTarget, which then imports its contents into this
                // target.
                tgt.Element = targetDoc.Root;
                tgt.Import(this, xOptions);
            }
            catch (Exception ex)
            {
                // The shell is taken from the global AcfShell here, while Serialize takes it from
                // this element's service provider.
                IAcfUIShell shell = (IAcfUIShell)((IServiceProvider)AcfShell.Shell).GetService(typeof(SAcfUIShell));
                shell.ReportError(string.Empty, ex, GetType(), string.Empty);

                xOptions.WriteException(ex);
            }
        }

        /// <summary>
        /// The default file name follows the current target name, so renaming the target changes
        /// where Serialize writes when no file name is given.
        /// </summary>
        public string FileDefaultName
        {
            get { return Name; }
        }

        /// <summary>
        /// The fixed extension that Serialize appends when it builds a default path.
        /// </summary>
        public string FileDefaultExtension
        {
            get { return ".target"; }
        }

        #endregion

        #region IWbDeviceCustomInfo Members

        /// <summary>
        /// Gets the Device Custom Infos Value
        /// </summary>
        public string GetDeviceCustomInfoValue(string customInfoKey)
        {
            // Keys match without regard to case and the first match wins. An unknown key returns
            // an empty string, not null.
            IIsa5TargetCustomField customField = CustomFields.FirstOrDefault(cf => string.Equals(cf.Name, customInfoKey, StringComparison.OrdinalIgnoreCase));
            if (customField == null) { return string.Empty; }
            return customField.Value;
        }

        /// <summary>
        /// Gets the list of Device Custom Infos.
        /// </summary>
        public IDictionary<string, string> DeviceCustomInfos
        {
            // ToDictionary uses the default case-sensitive key comparison, so names differing only
            // in case become separate keys. Two fields with exactly the same name, or a null name,
            // make it throw.
            get { return CustomFields.ToDictionary(customfield => customfield.Name, customfield => customfield.Value); }
        }
        #endregion
    }
}
