/*
 * Wraps one Definition_type row of a ProjectStructure dataset as an ACF data type, reading and
 * writing name, comment, data type code, string size, attributes, access rights and CRC directly
 * on that row. The standard data type, element data type, array dimensions and fields are built
 * lazily from the dataset and cached until a reset clears them. Giving the type an Isa5Library as
 * parent adds the row to that library's Definition_type table, and clearing the parent deletes the
 * row. Change events from dimensions and fields drive order renumbering, array field resizing and
 * "DataType" notifications sent to this type and to every type found by GetDependingTypes. SetRow
 * has to be called before most members are used, because they dereference the row without a null
 * check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    ///     Represents a custom Data Type specific for the ZalveLia project.
    ///     <para>The corresponding table in the ZalveLia database is <c>Definition_type</c>.</para>
    /// </summary>
    public class Isa5DefinitionType : Isa5DataType, IIsa5DefinitionType, IIsa5DatabaseWrapper
    {
        #region Fields

        /// <summary>
        /// Backing dataset row; nearly every member reads or writes it directly, and Dispose sets
        /// it to null.
        /// </summary>
        ProjectStructure.Definition_typeRow _row;
        /// <summary>
        /// Created in the constructor with delegates that read the database and the row when
        /// invoked, not at construction time.
        /// </summary>
        readonly Isa5LibraryReferentCompanion _libraryReferentCompanion;
        /// <summary>
        /// Cached status: GetStatusCore refreshes it, SetParentCore marks it deleted on detach, and
        /// GetAccessRightsCore tests its Locked bit.
        /// </summary>
        AcfElementStatus _status = Isa5Element.DefaultStatus;
        /// <summary>
        /// Null means not yet computed; filled by InitializeElementDataType and cleared by
        /// ResetElementDataType.
        /// </summary>
        IAcfDataType _elementDataType;
        /// <summary>
        /// Built on first access by InitializeArrayDimensions.
        /// </summary>
        IAcfCollection<IAcfArrayDimension> _arrayDimensions;
        /// <summary>
        /// One validator instance shared by every Isa5DefinitionType; CreateValidatorCore returns
        /// it.
        /// </summary>
        static readonly Isa5DefinitionTypeValidator _validator = new Isa5DefinitionTypeValidator();

        #endregion

        #region Construction

        /// <summary>
        /// The row is not set here; SetRow must follow before name, status or data type members are
        /// read.
        /// </summary>
        public Isa5DefinitionType()
        {
            _libraryReferentCompanion = new Isa5LibraryReferentCompanion(() => ((IIsa5DatabaseWrapper)this).GetDatabase(), () => GetRow());
        }

        /// <summary>
        /// Only the reference is swapped; lazily computed members such as the standard data type,
        /// element data type and fields keep whatever they cached before.
        /// </summary>
        internal void SetRow(ProjectStructure.Definition_typeRow row)
        {
            lock (SyncRoot)
                _row = row;
        }

        /// <summary>
        /// Read without taking SyncRoot, unlike SetRow.
        /// </summary>
        internal ProjectStructure.Definition_typeRow GetRow()
        {
            return _row;
        }

        protected Isa5LibraryReferentCompanion GetReferentCompanion()
        {
            return _libraryReferentCompanion;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Child collections and the factory are disposed only when disposing is true, but all
        /// references are cleared in both cases.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                //Do not dispose subtypes !
                Isa5Element.DisposePart(_fields);
                Isa5Element.DisposePart(_arrayDimensions);
                Isa5Element.DisposePart(_factory);
            }

            // Clearing _fields and _arrayDimensions means a later access would try to rebuild
            // them, which the initializers reject with ObjectDisposedException once IsDisposed is
            // set.
            _fields = null;
            _arrayDimensions = null;
            _factory = null;
            _row = null;
            base.Dispose(disposing);
        }

        #endregion

        #region Id and status

        /// <summary>
        /// The persistent id comes straight from the row, so the row must be set before the id is
        /// first created.
        /// </summary>
        protected override AcfPersistId CreateIdCore()
        {
            return _row.PersistId;
        }


        /// <summary>
        /// The order matters: parent deny accesses first, then the row's state, then the read-only
        /// check, because AccessRights reads the Locked bit of the status updated by the first two
        /// steps. Example: an unlocked type whose row has RefTypeAccess 3 reads as ReadOnly, so
        /// Modifiable is cleared; a locked one reads as ReadWrite and keeps it.
        /// </summary>
        protected override AcfElementStatus GetStatusCore()
        {
            
            Isa5Element.FollowParentDenyAccesses(this, ref _status);
            
            Isa5RowWrapper.UpdateStatus(_row, ref _status);

            //If the element is read only the value read/write accessRights must not be kept
            if (AccessRights == AcfReadWriteAccess.ReadOnly)
                _status &= ~AcfElementStatus.Modifiable;

            return _status;
        }


        /// <summary>
        /// Raises the change on this type and then on each type returned by GetDependingTypes,
        /// which already includes indirect dependents.
        /// </summary>
        public void PushPropertyChanged(string propName)
        {
            NotifyPropertyChanged(propName);
            foreach (var sType in GetDependingTypes())
            {
                sType.NotifyPropertyChanged(propName);
            }
        }
        /// <summary>
        /// Collects the types that use this one, directly or transitively. It returns an empty list
        /// for a missing or deleted row and for any type that is neither Structure nor Array. Two
        /// sources are searched: field rows of other types whose RefDefType1 points to this row's
        /// RefDefType, and definition types whose RefDefType1 points to it (the value
        /// SetElementDataType writes). Each match is recursed into, and recursive results are added
        /// only when no entry with the same reference is already in the list.
        /// </summary>
        public IList<Isa5DefinitionType> GetDependingTypes()
        {
            var res = new List<Isa5DefinitionType>();
            if (_row == null || _row.RowState == DataRowState.Deleted) return res;
            if (StandardDataType != AcfStandardDataType.Structure && StandardDataType != AcfStandardDataType.Array) return res;
           
            // The dataset is taken from the row's own table, so only types in the same
            // ProjectStructure are found.
            var proj = _row.Table.DataSet as ProjectStructure;
            // Fields of this type itself are excluded; each matching field is mapped to the
            // wrapper of the type that owns it.
            var fieldTypes =
                proj.Fields.Where(field => field.RowState != DataRowState.Deleted && field.RefDefType != _row.RefDefType && !field.IsRefDefType1Null() &&
                    field.RefDefType1 == _row.RefDefType)
                    .Select(field => proj.Definition_type.FindByRefDefType(field.RefDefType).GetWrapper());
            // The query is deferred, so Any, AddRange and the loop each run it again against the
            // current table.
            if (fieldTypes.Any())
            {
                res.AddRange(fieldTypes);
                foreach (var subType in fieldTypes)
                {
                    foreach (var aSubType in subType.GetDependingTypes())
                    {
                        // Duplicates are detected by object identity, so this relies on GetWrapper
                        // giving back the same wrapper instance for a row.
                        if(!res.Any(a=> Object.ReferenceEquals(a,aSubType)))
                            res.Add(aSubType);
                    }
                }
            }
            // These are types whose element data type is this one, for example an array type built
            // over this structure.
            var dataSetTypes =
                proj.Definition_type.Where(defType => defType.RowState != DataRowState.Deleted && !defType.IsRefDefType1Null()&& defType.RefDefType1 == _row.RefDefType)
                                   .Select(defType => defType.GetWrapper());
            if (dataSetTypes.Any())
            {
                res.AddRange(dataSetTypes);
                foreach (var subType in dataSetTypes)
                {
                    foreach (var aSubType in subType.GetDependingTypes())
                    {
                        if (!res.Any(a => Object.ReferenceEquals(a, aSubType)))
                            res.Add(aSubType);
                    }
                }
            }
            return res;
        }

        #endregion

        #region Collections

        /// <summary>
        /// Appends Fields and ArrayDimensions to the base collections; enumerating the result
        /// triggers their lazy initialization.
        /// </summary>
        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            return base.GetCollectionsCore().Concat(GetInnerCollections());
        }

        private IEnumerable<IAcfCollection> GetInnerCollections()
        {
            yield return Fields;
            yield return ArrayDimensions;
        }

        #endregion

        #region Child part factory

        /// <summary>
        /// The previous factory is disposed before being replaced, and the new one is stored in
        /// _factory so Dispose can release it.
        /// </summary>
        protected override IAcfPartFactory CreateFactoryCore()
        {
            Isa5Element.DisposePart(_factory);
            return _factory = new Isa5LibraryFactory(this);
        }

        #endregion

        #region Parenting

        /// <summary>
        /// A null parent runs the remover chosen for the current parent, which deletes the row; a
        /// non-null parent runs the setter chosen for it, which adds the row to that library's
        /// table. Only Isa5Library is accepted as a new parent; any other owner raises
        /// ArgumentException before anything changes.
        /// </summary>
        protected override void SetParentCore(IAcfElement newParent)
        {
            if (newParent == Parent)
                return;

            if (newParent == null)
            {
                Action<IAcfElement> remover = GetOwnerRemovers(Parent);
                remover(Parent);
            }
            else
            {
                Action<IAcfElement> setter = GetOwnerSetters(newParent);
                if (setter == null)
                    throw new ArgumentException("Invalid hierarchy", "newParent");

                setter(newParent);
            }

            // Parent still holds the old owner here because base.SetParentCore runs afterwards, so
            // this detects a detach from an existing owner.
            if (Parent != null && newParent == null)
                Isa5RowWrapper.UpdateDeletedStatus(ref _status);

            base.SetParentCore(newParent);
        }

        /// <summary>
        /// Isa5Library is the only owner kind with a setter; null signals an invalid hierarchy to
        /// SetParentCore.
        /// </summary>
        Action<IAcfElement> GetOwnerSetters(IAcfElement owner)
        {
            if (owner is Isa5Library)
                return element => AttachToLibrary((Isa5Library)element);
            return null;
        }

        Action<IAcfElement> GetOwnerRemovers(IAcfElement owner)
        {
            if (owner is Isa5Library)
                return element => DetachFromLibrary();
            return null;
        }

        /// <summary>
        /// The row goes into the library's own Definition_type table; if that table already
        /// contains it, nothing happens, so attaching twice to the same library is harmless.
        /// </summary>
        void AttachToLibrary(IIsa5Library library)
        {
            var database = ((IIsa5DatabaseWrapper)library).GetDatabase();
            var row = _row;
            if (database.Definition_type.Contains(row))
                return;
            database.Definition_type.AddDefinition_typeRow(row);
        }

        /// <summary>
        /// DataRow.Delete marks an unchanged or modified row as Deleted, while a row only added
        /// since the last AcceptChanges becomes Detached; this is why the getters check both
        /// states.
        /// </summary>
        void DetachFromLibrary()
        {
            _row.Delete();
        }

        #endregion

        #region Validation

        /// <summary>
        /// Returns the shared static validator rather than creating one per instance.
        /// </summary>
        protected override IAcfValidator CreateValidatorCore()
        {
            return _validator;
        }

        /// <summary>
        /// Reading a column of a deleted row throws in ADO.NET, so null, deleted and detached rows,
        /// like a null Name, all give an empty string.
        /// </summary>
        protected override string GetNameCore()
        {
            return _row != null && _row.RowState != DataRowState.Deleted && _row.RowState != DataRowState.Detached && !_row.IsNameNull()
                ? _row.Name
                : String.Empty;
        }

        /// <summary>
        /// Writes the row directly; no checks or notifications are done at this level.
        /// </summary>
        protected override void SetNameCore(string newName)
        {
            _row.Name = newName;
        }

        #endregion

        #region Data type

        // ________________ StandardDataType ________________ //

        AcfStandardDataType _standardDataType;
        /// <summary>
        /// Lazy-cache flag; while it is true the cached value is returned even if the row's
        /// RefDataType is changed by other code.
        /// </summary>
        Boolean _standardDataTypeInitialized;

        /// <summary>
        /// The getter computes the value on first read; the setter returns silently when the
        /// EditDataType feature is denied.
        /// </summary>
        public override AcfStandardDataType StandardDataType
        {
            get
            {
                if (!_standardDataTypeInitialized)
                    return InitializeStandardDataType();
                return _standardDataType;
            }
            set
            {
                if (!DemandFeature("SetStandardDataType", AcfControlFeatures.EditDataType, AcfFeatureArgs.Empty))
                    return;
                SetStandardDataType(value);
            }
        }

        AcfStandardDataType InitializeStandardDataType()
        {
            _standardDataType = GetInitialStandardDataType();
            _standardDataTypeInitialized = true;
            return _standardDataType;
        }

        /// <summary>
        /// Only clears the flag; the next read of StandardDataType recomputes from the row.
        /// </summary>
        void ResetStandardDataType()
        {
            _standardDataTypeInitialized = false;
        }

        /// <summary>
        /// A null RefDataType gives Undefined, and a code missing from DataTypes throws. Any mapped
        /// type other than AnyElementary is returned as is; for AnyElementary the upper-cased name
        /// picks the concrete type from ElementaryDataTypes, and an unknown name leaves
        /// AnyElementary. Example: a name "int" is looked up as "INT".
        /// </summary>
        AcfStandardDataType GetInitialStandardDataType()
        {
            if (_row.IsRefDataTypeNull())
                return AcfStandardDataType.Undefined;
            if (!(Isa5ToAcfAssociations.DataTypes.ContainsKey(_row.RefDataType)))
                throw new InvalidOperationException(string.Format("Data Type {0} not supported.", _row.RefDataType));

            var type = Isa5ToAcfAssociations.DataTypes[_row.RefDataType];

            if (type != AcfStandardDataType.AnyElementary)
                return type;

            if (_row.IsNameNull())
                throw new InvalidOperationException();

            var name = Name.ToUpperInvariant();
            if (!Isa5ToAcfAssociations.ElementaryDataTypes.ContainsKey(name))
                return type;

            return Isa5ToAcfAssociations.ElementaryDataTypes[name];
        }

        /// <summary>
        /// The comparison reads StandardDataType, which may initialize the cache, and the cache is
        /// reset before the branches, so the next read reflects what was written. DataTypes is
        /// tried before ElementaryDataTypes, so a value present in both is stored by its DataTypes
        /// code. A value in neither map throws after the cache has been reset.
        /// </summary>
        void SetStandardDataType(AcfStandardDataType standardDataType)
        {
            if (StandardDataType == standardDataType)
                return;

            ResetStandardDataType();

            if (standardDataType == AcfStandardDataType.Undefined)
            {
                NotifyPropertyChanging("StandardDataType");
                _row.SetRefDataTypeNull();
                NotifyPropertyChanged("StandardDataType");
                return;
            }

            // Writes the first code whose mapping equals the requested type; this branch changes
            // only RefDataType and raises no notification of its own.
            if (Isa5ToAcfAssociations.DataTypes.ContainsValue(standardDataType))
            {
                _row.RefDataType = Isa5ToAcfAssociations.DataTypes.Keys.First(
                    code => Isa5ToAcfAssociations.DataTypes[code] == standardDataType);
            }
            else if (Isa5ToAcfAssociations.ElementaryDataTypes.ContainsValue(standardDataType))
            {
                // The elementary case stores this fixed code together with a name; the name is the
                // first key in ElementaryDataTypes mapped to the requested type, and that name is
                // what GetInitialStandardDataType looks up again.
                Int32 elementaryCode = 1;
                String elementaryType =
                    Isa5ToAcfAssociations.ElementaryDataTypes.Keys.First(
                        name => Isa5ToAcfAssociations.ElementaryDataTypes[name] == standardDataType);

                NotifyPropertyChanging("StandardDataType");
                NotifyPropertyChanging("Name");
                _row.RefDataType = elementaryCode;
                _row.Name = elementaryType;
                NotifyPropertyChanged("Name");
                NotifyPropertyChanged("StandardDataType");
            }

            else
                throw new Exception(string.Format("Data Type {0} not supported.", standardDataType));
        }

        // ________________ MemoryLength ________________ //

        public override Int32 MemoryLength
        {
            // Memory length equals StringSize, so it is 0 whenever the row's StringSize is null.
            get
            {
                return StringSize;
            }
        }


        // ________________ Initial value ________________ //

        protected override IAcfValue GetInitialValueCore()
        {
            return base.GetInitialValueCore();
        }

        protected override void SetInitialValueCore()
        {
            base.SetInitialValueCore();
        }

        // ________________ Access rights ________________ //

        public override AcfReadWriteAccess AccessRights
        {
            // Computed on every read from the cached status and the row; nothing is stored.
            get { return GetAccessRightsCore(); }
        }

        /// <summary>
        /// The Locked bit of the cached status forces ReadWrite regardless of the row; it reflects
        /// the last GetStatusCore call, not a fresh one. Any RefTypeAccess code other than 2 or 3
        /// also gives ReadWrite.
        /// </summary>
        protected override AcfReadWriteAccess GetAccessRightsCore()
        {
            if ((_status & AcfElementStatus.Locked) == AcfElementStatus.Locked)
                return AcfReadWriteAccess.ReadWrite;

            // Sets access rights to read/write if no access redefinition
            if (_row.IsRefTypeAccessNull())
                return AcfReadWriteAccess.ReadWrite;

            switch (_row.RefTypeAccess)
            {
                //2 = Read only
                //3 = Read/write No Check
                case 2:
                case 3:
                    return AcfReadWriteAccess.ReadOnly;

                default:
                    return AcfReadWriteAccess.ReadWrite;
            }
        }


        // ________________ Attributes ________________ //

        Int32 GetAttributes()
        {
            return GetAttributesCore();
        }

        /// <summary>
        /// An equal value returns before the feature demand, so it never reaches DemandFeature; the
        /// change notification is deferred rather than raised at once.
        /// </summary>
        void SetAttributes(Int32 attributes)
        {
            if (attributes == GetAttributes())
                return;

            if (!DemandFeature("SetAttributes", AcfControlFeatures.EditDataType, AcfFeatureArgs.Empty))
                return;

            SetAttributesCore(attributes);
            DeferPropertyChanged("Attributes");
        }

        /// <summary>
        /// A missing or deleted row and a null Attributes all read as 0. When RefTypeAccess is 2
        /// this getter also ORs bit 2 into the stored Attributes, so a read can modify the row.
        /// Example: Attributes 1 with RefTypeAccess 2 is written back as 3 and 3 is returned.
        /// </summary>
        protected virtual Int32 GetAttributesCore()
        {
            if (_row == null || _row.RowState == DataRowState.Deleted)
                return 0;

            if (_row.IsAttributesNull())
                return 0;

            if (!_row.IsRefTypeAccessNull() && _row.RefTypeAccess == 2) //2 = Read Only
                _row.Attributes |= 2; // Read only

            return _row.Attributes;
        }

        /// <summary>
        /// A missing or deleted row makes the write a silent no-op.
        /// </summary>
        protected virtual void SetAttributesCore(Int32 attributes)
        {
            if (_row == null || _row.RowState == DataRowState.Deleted)
                return;

            _row.Attributes = attributes;
        }

        // ________________ Field to display ________________ //


        public Int32 FieldToDisplay
        {
            // A null column reads as 0, the same as a stored 0.
            get
            {
                if (_row.IszOrderOfFieldToDisplayNull())
                    return 0;
                return _row.zOrderOfFieldToDisplay;
            }
            // There is no equality check, so assigning the current value still raises both
            // notifications.
            set
            {

                lock (SyncRoot)
                {
                    if (!DemandFeature("SetFieldToDisplay", AcfControlFeatures.EditDataType, AcfFeatureArgs.Empty))
                        return;

                    NotifyPropertyChanging("FieldToDisplay");
                    _row.zOrderOfFieldToDisplay = value;
                    NotifyPropertyChanged("FieldToDisplay");
                }
            }
        }



        // ________________ String Size ________________ //

        public Int32 StringSize
        {
            // A null column reads as 0, so a null value and an explicit 0 cannot be told apart
            // through this getter.
            get
            {
                if (_row.IsStringSizeNull())
                    return 0;
                return _row.StringSize;
            }
            // The write is skipped for a missing row or a stored non-null value equal to the new
            // one; a null column with value 0 still writes 0.
            set
            {
                if (_row == null || (!_row.IsStringSizeNull() && _row.StringSize == value))
                    return;
                if (!DemandFeature("SetStringSize", AcfControlFeatures.EditDataType, AcfFeatureArgs.Empty))
                    return;
                lock (SyncRoot)
                {
                    NotifyPropertyChanging("StringSize");
                    _row.StringSize = value;
                    NotifyPropertyChanged("StringSize");
                }
                // Runs outside the lock and copies only non-zero sizes to a cached string element
                // type; 0 never shrinks its Length.
                var stringDataType = _elementDataType as IAcfStringType;
                if (stringDataType != null && stringDataType.Length != value && value != 0)
                    stringDataType.Length = value;
            }
        }

        // ________________ Comment ________________ //
        protected override string GetCommentCore()
        {
            // A null comment column reads as an empty string.
            return _row.IsSingleTextLineNull() ? String.Empty : _row.SingleTextLine;
        }

        /// <summary>
        /// After writing the row, array and structure fields are told that Comment changed.
        /// </summary>
        protected override void SetCommentCore(string comment)
        {
            _row.SingleTextLine = comment;
            NotifyFields("Comment");
        }

        // ________________ ElementDataType ________________ //
        public IAcfDataType ElementDataType
        {
            // A missing, deleted or detached row yields a new Isa5UndefinedDataType on each read,
            // so two reads never give the same reference in that case.
            get
            {
                lock (SyncRoot)
                {
                    var row = _row;
                    if (row == null || row.RowState == DataRowState.Deleted ||
                        row.RowState == DataRowState.Detached)
                        return new Isa5UndefinedDataType();
                    return _elementDataType ?? InitializeElementDataType();
                }
            }
            // Notifications are raised outside the lock, and only when SetElementDataType reports
            // a real change.
            set
            {
                if (!DemandFeature("SetElementDataType", AcfControlFeatures.EditDataType, AcfFeatureArgs.Empty))
                    return;

                lock (SyncRoot)
                {
                    if (!SetElementDataType(value))
                        return;
                }
                NotifyPropertiesChanged();
                NotifyFields("ElementDataType");
            }
        }

        /// <summary>
        /// Undefined is returned when RefDefType1 is null, when the companion finds no effective
        /// project structure, or when no row has that RefDefType; the lookup uses the companion's
        /// structure rather than this row's dataset. For a string element the wrapper is reset and
        /// rebuilt with this type passed in, and StringSize defaults to 80 when it is null or 0.
        /// That default goes through the StringSize setter while _elementDataType is still null, so
        /// the 80 is not copied to the new string type's Length there.
        /// </summary>
        IAcfDataType GetInitialElementDataType()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);

            if (_row.IsRefDefType1Null())
                return new Isa5UndefinedDataType();

            ProjectStructure projectStructure = _libraryReferentCompanion.GetEffectiveProjectStructure();
            if (projectStructure == null)
                return new Isa5UndefinedDataType();
            
            ProjectStructure.Definition_typeRow definition_typeRow = projectStructure.Definition_type.FindByRefDefType(_row.RefDefType1);

            if (definition_typeRow == null)
                return new Isa5UndefinedDataType();

            Isa5DefinitionType dataType = null;

            if (definition_typeRow.IsStringType)
            {
                definition_typeRow.ResetWrapper();
                dataType = definition_typeRow.GetWrapper(this);

                StringSize = _row.IsStringSizeNull() || StringSize == 0 ? 80 : StringSize;
            }
            else
                dataType = definition_typeRow.GetWrapper();
            return dataType;
        }

        /// <summary>
        /// Caches the computed element type so later reads skip the dataset lookup.
        /// </summary>
        private IAcfDataType InitializeElementDataType()
        {
            return _elementDataType = GetInitialElementDataType();
        }

        /// <summary>
        /// Order: string size first, then the cached element type, then the library reference, so
        /// the next read starts from the row alone.
        /// </summary>
        void ResetElementDataType()
        {
            ResetStringSize();
            _elementDataType = null;
            _libraryReferentCompanion.ResetLibraryReference();
            
        }

        /// <summary>
        /// Nulling the column first makes the setter's equality check fail, so assigning 0 always
        /// reaches the feature demand and, if granted, stores 0 in place of null.
        /// </summary>
        void ResetStringSize()
        {
            _row.SetStringSizeNull();
            StringSize = 0;
        }

        /// <summary>
        /// Recomputes the element type from the row's current RefDefType1, wrapped in changing and
        /// changed notifications.
        /// </summary>
        internal void SetElementDataTypeToInitialValue()
        {
            NotifyPropertyChanging("ElementDataType");
            ResetElementDataType();
            InitializeElementDataType();
            NotifyPropertyChanged("ElementDataType");
        }

        /// <summary>
        /// Returns false for the same instance, and reading ElementDataType here may initialize the
        /// cache first. Only Isa5DefinitionType values are accepted, and a complex type that
        /// already contains this type below it is rejected so a type cannot end up containing
        /// itself. Writing RefDefType1 also makes this type appear in the new element type's
        /// GetDependingTypes; the cache stays null until the next read.
        /// </summary>
        Boolean SetElementDataType(IAcfDataType elementDataType)
        {
            if (ReferenceEquals(ElementDataType, elementDataType))
                return false;

            var wrapper = elementDataType as Isa5DefinitionType;
            if (wrapper == null)
                throw new ArgumentException(Validation.ExceptionInvalidDataType);
            if (elementDataType.IsComplexType && DataTypeUtils.HasDescendantOfType(elementDataType, this))
                throw new ArgumentException("Specified data type is not valid");

            ResetElementDataType();
            _libraryReferentCompanion.ResetLibraryReference();

            _row.RefDefType1 = wrapper.GetRow().RefDefType;


            _libraryReferentCompanion.SetLibraryReference(Isa5LibraryReference.FindElementAmongReferencedLibraries(this, wrapper));
            
            DeferPropertyChanged("ElementDataType");

            return true;
        }

        #endregion

        #region Array dimensions

        /// <summary>
        /// Built on first access and kept for the object's lifetime until Dispose.
        /// </summary>
        public IAcfCollection<IAcfArrayDimension> ArrayDimensions
        {
            get
            {
                return _arrayDimensions ?? InitializeArrayDimensions();
            }
        }

        /// <summary>
        /// Takes the non-deleted dimension rows linked to this row, in their Order, and exposes
        /// each through its wrapper's proxy.
        /// </summary>
        private IEnumerable<IAcfArrayDimension> GetInitialArrayDimensions()
        {
            var proj = ((IIsa5DatabaseWrapper)this).GetDatabase();
            return
                proj.Array_type_dimension.Where(
                    row => row.Definition_typeRow == _row && !(row.RowState == DataRowState.Deleted))
                    .OrderBy(row => row.Order)
                    .Select(row => row.GetWrapper().GetProxy());
        }

        /// <summary>
        /// Besides building the collection, this attaches the ListChanged and PropertyChanged
        /// handlers; the handlers tell the dimension collection, the field collection, dimensions
        /// and fields apart by sender.
        /// </summary>
        private IAcfCollection<IAcfArrayDimension> InitializeArrayDimensions()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);

            _arrayDimensions = new Isa5ArrayDimensionCollection(GetInitialArrayDimensions());
            PostInitializeChild(_arrayDimensions);

            ListChanged += Isa5DefinitionType_ListChanged;
            PropertyChanged += Isa5DefinitionType_PropertyChanged;
            return _arrayDimensions;
        }

        /// <summary>
        /// A property change on a dimension owned by this type, or any property named "Dimension"
        /// in any casing, resizes the array fields. For a structure, a DataType or Name change on a
        /// field raises "DataType" on this type and on every dependent type.
        /// </summary>
        protected virtual void Isa5DefinitionType_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ((sender is IAcfArrayDimension &&
                 ReferenceEquals(((IAcfArrayDimension)sender).Parent, this)) ||
                e.PropertyName.Equals("Dimension", StringComparison.OrdinalIgnoreCase))
                OnArrayDimensionChanged(e);
            //If the element is a field of the current Type which has changed, push the DataType property changed on the current type
            if (StandardDataType == AcfStandardDataType.Structure && sender is IAcfField)
            {
                if (e.PropertyName.Equals("DataType", StringComparison.InvariantCultureIgnoreCase) ||
                    e.PropertyName.Equals("Name", StringComparison.InvariantCultureIgnoreCase))
                {
                    NotifyPropertyChanged("DataType");
                    //Also push notification to dependencies
                    foreach (var sType in GetDependingTypes())
                    {
                        sType.NotifyPropertyChanged("DataType");
                    }
                }
            }
        }

        /// <summary>
        /// Until the fields have been built there is nothing to resize; they are later created at
        /// the right size by GetInitialArrayFields.
        /// </summary>
        private void OnArrayDimensionChanged(PropertyChangedEventArgs e)
        {
            if (_fields == null)
                return;

            UpdateArrayFields();
        }

        /// <summary>
        /// The target count is the product of all dimension sizes. Example: dimensions [0..2] and
        /// [1..4] give 3 * 4 = 12; with 10 fields, array fields at indices 10 and 11 are appended,
        /// and with 15 fields, indices 14, 13 and 12 are removed from the end.
        /// </summary>
        private void UpdateArrayFields()
        {
            long numberOfNewItems = GetDimensionTotalSize(ArrayDimensions[0]) - _fields.Count();
            if (numberOfNewItems > 0)
            {
                int index = _fields.Count;
                while (numberOfNewItems > 0)
                {
                    IAcfField field = new Isa5ArrayField(this, index);
                    _fields.Add(field);
                    index++;
                    numberOfNewItems--;
                }
            }
            else if (numberOfNewItems < 0)
            {
                int index = _fields.Count - 1;
                while (numberOfNewItems < 0)
                {
                    _fields.RemoveAt(index);
                    index--;
                    numberOfNewItems++;
                }
            }
            // Every remaining field, not only the new ones, receives a simulated Name change after
            // the resize.
            _fields.OfType<AcfNotifyChange>().ToList().ForEach(item => item.SimulateNotifyPropertyChanged("Name"));
        }

        /// <summary>
        /// Forwards the property name to array fields and structure fields; other field kinds are
        /// ignored, and nothing happens before the fields are built.
        /// </summary>
        private void NotifyFields(string propertyName)
        {
            if (_fields == null)
                return;
            foreach (IAcfField field in _fields)
            {
                if (field is Isa5ArrayField)
                    ((Isa5ArrayField)field).OnArrayTypePropertyChanged(propertyName);
                if (field is Isa5StructureField)
                    ((Isa5StructureField)field).OnStructureTypePropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Dimension list changes and structure field list changes are renumbered; structure field
        /// additions or deletions also push "DataType" to this type and its dependents. Moves and
        /// resets do not trigger the DataType push.
        /// </summary>
        protected virtual void Isa5DefinitionType_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (sender == _arrayDimensions)
                ArrayDimensions_ListChanged(sender, e);
            if (sender == _fields && StandardDataType == AcfStandardDataType.Structure)
                StructureFields_ListChanged(sender, e);
            if (StandardDataType == AcfStandardDataType.Structure && ReferenceEquals(sender, Fields))
            {
                //If the element is a field of the current Type which has changed, push the DataType property changed on the current type
                if (e.ListChangedType == ListChangedType.ItemDeleted || e.ListChangedType == ListChangedType.ItemAdded)
                {
                    NotifyPropertyChanged("DataType");
                    //Also push notification to dependencies
                    foreach (var sType in GetDependingTypes())
                    {
                        sType.NotifyPropertyChanged("DataType");
                    }
                }
            }
        }

        /// <summary>
        /// Only additions and item changes pass the affected index to SetOrder, with the
        /// collection's SyncRoot as owner; deletions and moves are not passed on.
        /// </summary>
        private void ArrayDimensions_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemChanged)
            {
                Object owner = _arrayDimensions.SyncRoot;
                Isa5OrderedElement.SetOrder(_arrayDimensions.BindingList, e.NewIndex, owner);
            }
        }

        /// <summary>
        /// The part is created by the factory from CreateFactoryCore, an Isa5LibraryFactory bound
        /// to this type.
        /// </summary>
        public IAcfArrayDimension CreateArrayDimension()
        {
            return (IAcfArrayDimension)CreatePart(typeof(IAcfArrayDimension));
        }

        /// <summary>
        /// The database is the dataset that owns the row's table, so the row must be set.
        /// </summary>
        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (SyncRoot)
                return (ProjectStructure)_row.Table.DataSet;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Null means not yet built; Dispose disposes and clears it.
        /// </summary>
        IAcfCollection<IAcfField> _fields;
        /// <summary>
        /// Replaced by a newly built collection on every read-only access to Fields.
        /// </summary>
        IAcfCollection<IAcfField> _readOnlyFields;

        /// <summary>
        /// For a read-only structure, each read builds a new read-only collection from the current
        /// field rows, so callers get a different object per call rather than _fields.
        /// </summary>
        public IAcfCollection<IAcfField> Fields
        {
            get
            {
                if (_fields == null)
                    InitializeFields();

                // if the elements is in readonly mode return a readonly wrapper of the field
                if (_fields is Isa5StructureFieldCollection && AccessRights == AcfReadWriteAccess.ReadOnly)
                {
                    _readOnlyFields = new Isa5StructureFieldCollection(
                        GetInitialStructureFields()).AsReadOnly();
                    return _readOnlyFields;
                }
                return _fields;
            }
        }

        /// <summary>
        /// Array types get generated array fields, structure types get their field rows, and every
        /// other type gets the shared empty collection. The choice is made once, so a later
        /// StandardDataType change does not rebuild _fields.
        /// </summary>
        IAcfCollection<IAcfField> InitializeFields()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);

            switch (StandardDataType)
            {
                case AcfStandardDataType.Array:
                    return InitializeArrayFields();
                case AcfStandardDataType.Structure:
                    return InitializeStructureFields();
                default:
                    return _fields = Isa5StructureFieldCollection.Empty;
            }
        }

        /// <summary>
        /// Lets UpdateDataTypeReferences skip work without forcing the fields to be built.
        /// </summary>
        internal Boolean IsFieldsInitialized()
        {
            return _fields != null;
        }

        /// <summary>
        /// No handlers are attached here; enumerating GetInitialArrayFields reads ArrayDimensions,
        /// which builds the dimensions and attaches them.
        /// </summary>
        IAcfCollection<IAcfField> InitializeArrayFields()
        {
            _fields = new Isa5StructureFieldCollection(GetInitialArrayFields());
            PostInitializeChild(_fields);
            return _fields;
        }

        /// <summary>
        /// Attaches the same handlers as InitializeArrayDimensions, so structure field changes
        /// reach Isa5DefinitionType_ListChanged.
        /// </summary>
        protected virtual IAcfCollection<IAcfField> InitializeStructureFields()
        {
            _fields = new Isa5StructureFieldCollection(GetInitialStructureFields());
            PostInitializeChild(_fields);

            ListChanged += Isa5DefinitionType_ListChanged;
            PropertyChanged += Isa5DefinitionType_PropertyChanged;
            return _fields;
        }

        /// <summary>
        /// Same renumbering rule as for dimensions: only additions and item changes pass the new
        /// index to SetOrder.
        /// </summary>
        private void StructureFields_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemChanged)
            {
                Object owner = _fields.SyncRoot;
                Isa5OrderedElement.SetOrder(_fields.BindingList, e.NewIndex, owner);
            }
        }

        /// <summary>
        /// Reads the non-deleted field rows linked to this row by RefDefType, sorted by Order, as
        /// their wrappers.
        /// </summary>
        private IEnumerable<IAcfField> GetInitialStructureFields()
        {
            ((IIsa5DatabaseWrapper)this).GetDatabase();

            return
                _row.GetFieldsRowsByDefinition_type_Fields_RefDefType().Where(
                    row => !(row.RowState == DataRowState.Deleted))
                    .OrderBy(row => row.Order)
                    .Select(row => row.GetWrapper());
        }

        /// <summary>
        /// An iterator: one Isa5ArrayField per element of the total size, with indices starting at
        /// 0 and this type as parent. Example: a single dimension [1..3] yields fields 0, 1 and 2;
        /// no dimensions yields none.
        /// </summary>
        IEnumerable<IAcfField> GetInitialArrayFields()
        {
            IIsa5ArrayType arrayType = this;
            if (arrayType.ArrayDimensions.Count != 0)
            {
                Int64 totalFields = arrayType.GetDimensionTotalSize(arrayType.ArrayDimensions[0]);

                for (int i = 0; i < totalFields; i++)
                {
                    IAcfField field = new Isa5ArrayField(arrayType, i);
                    field.Parent = this;
                    yield return field;
                }
            }
        }

        public IAcfField CreateField()
        {
            return (IAcfField)CreatePart(typeof(IAcfField));
        }

        #endregion

        #region IIsa5Definitiontype

        /// <summary>
        /// Reads and writes the row's GUID column directly, with no notification.
        /// </summary>
        public Guid Guid
        {
            set
            {
                _row.s_GUID = value;    
            }
            get
            {
                return _row.s_GUID;
            }
        }

        /// <summary>
        /// A null Order reads as 0; the setter writes without a check or notification.
        /// </summary>
        public Int32 Order
        {
            set { _row.Order = value; }
            get
            {
                if (_row.IsOrderNull())
                    return 0;
                return _row.Order;
            }
        }

        #endregion

        #region CRC

        /// <summary>
        /// An undefined element type gives an empty source. Otherwise the format is the name, each
        /// dimension as [lower..upper], then the element's own source, all in parentheses. Example:
        /// name A with dimensions 0..9 and 1..2 gives "(A=[0..9][1..2]" followed by the element
        /// source and ")".
        /// </summary>
        protected override String MakeArrayTypeCRCSource()
        {
            if (ElementDataType is Isa5UndefinedDataType)
            {
                return String.Empty;
            }

            string dimensions;
            lock (ArrayDimensions.SyncRoot)
            {
                dimensions = ArrayDimensions.Aggregate(String.Empty,
                                                       (aggregateDimensions, dimension) =>
                                                       aggregateDimensions = aggregateDimensions +
                                                                             String.Format("[{0}..{1}]",
                                                                                           dimension.Lower,
                                                                                           dimension.Upper));
            }
            return string.Format("({0}={1}{2})", Name, dimensions, ((IIsa5DataType)ElementDataType).MakeCRCSource());
        }

        /// <summary>
        /// Fields whose data type is not an IIsa5DataType are skipped, and the remaining ones are
        /// joined with "+". Example: fields a and b in type S give "(S=(a=...)+(b=...))"; no fields
        /// give "(S=)".
        /// </summary>
        protected override String MakeStructureTypeCRCSource()
        {
            var fieldsDesc = String.Empty;

            lock (Fields.SyncRoot)
            {
                foreach (IAcfField field in Fields)
                {
                    var fieldDataType = field.DataType as IIsa5DataType;
                    if (fieldDataType == null)
                        continue;
                    if (fieldsDesc != String.Empty)
                        fieldsDesc += "+";
                    fieldsDesc += String.Format("({0}={1})", field.Name, fieldDataType.MakeCRCSource());
                }
            }
            return String.Format("({0}={1})", Name, fieldsDesc);
        }

        /// <summary>
        /// A deleted or detached row, or a null CRC, gives 0.
        /// </summary>
        protected override Int32 GetCRCCore()
        {
              if (_row.RowState == DataRowState.Deleted || _row.RowState == DataRowState.Detached)
                  return 0;

              return _row.IsCRCNull() ? 0 : _row.CRC;
        }

        /// <summary>
        /// The write is skipped when the stored CRC already equals the new one.
        /// </summary>
        protected override void SetCRC(Int32 crc)
        {
            if (!_row.IsCRCNull() && _row.CRC == crc)
                return;
            _row.CRC = crc;
        }

        /// <summary>
        /// The write is skipped when the stored source string already equals the new one.
        /// </summary>
        protected override void SetCRCSource(String source)
        {
            if (!_row.IsStrCRCNull() && _row.StrCRC == source)
                return;
            _row.StrCRC = source;
        }


        #endregion
        
        /// <summary>
        /// Reads always return null and writes are ignored.
        /// </summary>
        public IIsa5Library ElementLibrary
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        #region IIsa5ArrayType

        /// <summary>
        /// Multiplies the sizes of the given dimension and every dimension after it; a dimension
        /// with Upper below Lower contributes a factor of 1. Example: for dimensions [0..2],
        /// [1..4], [5..5], starting at the first gives 3 * 4 * 1 = 12 and starting at the second
        /// gives 4.
        /// </summary>
        public Int64 GetDimensionTotalSize(IAcfArrayDimension dimension)
        {
            lock (SyncRoot)
            {
                if (!ArrayDimensions.Contains(dimension))
                    throw new ArgumentException("specified dimension is not part the dimensions of the data type.");
                int index = ArrayDimensions.IndexOf(dimension);
                Int64 size = 1;
                for (; index < ArrayDimensions.Count; index++)
                {
                    if (ArrayDimensions[index].Upper >= ArrayDimensions[index].Lower)
                        size *= ArrayDimensions[index].Upper - ArrayDimensions[index].Lower + 1;
                }
                return size;
            }
        }

        #endregion

        #region Attributes

        /// <summary>
        /// The setter raises NotifyPropertiesChanged outside the lock, even when SetAttributes
        /// returned early for an equal value or a denied feature.
        /// </summary>
        public Int32 Attributes
        {
            get
            {
                lock (SyncRoot)
                    return GetAttributes();
            }
            set
            {
                lock (SyncRoot)
                    SetAttributes(value);
                NotifyPropertiesChanged();
            }
        }
        #endregion

        #region IIsa5StructureType

        /// <summary>
        /// Resizing through ranges is not supported here; every call throws.
        /// </summary>
        public void UpdateDimensions(IAcfRange[] ranges)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Nothing happens before the fields are built. Otherwise every structure field whose data
        /// type matches the predicate recomputes its data type from its row; array fields are never
        /// affected.
        /// </summary>
        public void UpdateDataTypeReferences(Predicate<IAcfDataType> predicate)
        {
            if (!IsFieldsInitialized())
                return;

            IEnumerable<Isa5StructureField> affectedFields =
                Fields.Where(field => predicate(field.DataType)).OfType<Isa5StructureField>();
            foreach (var field in affectedFields)
            {
                field.SetDataTypeToInitialValue();
            }
        }
        #endregion
    }

}
