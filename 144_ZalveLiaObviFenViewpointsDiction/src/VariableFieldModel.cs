using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.ComponentModel;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using static ZalveLia.ObviFen.Aam.Util.Converters;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.PropertyDescriptors;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Collections;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Collections.Synchronizers;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Variables;
using ZalveLia.ObviFen.Viewpoints.Dictionary.TypeConverters;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Utilities;
using ZalveLia.Workbench.Aam.Dictionary;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
    /// <summary>
    /// Abstract base class for all fields for use in a variable field collection management.
    /// </summary>
    [DebuggerDisplay("{Name}")]
    public abstract class VariableFieldModel : ServiceProviderElement, IAcfField, IAcfFieldCollectionProvider, IAcfVariable, IAcfInitializedData, IAcfCategoryProvider, IAcfTypeValueProvider, IAcfAttributes, IAcfAlias
    {
        /// <summary>
        /// Cache of the descriptors built on the first GetProperties call and handed out unchanged
        /// after that. It stays null until that first call, and Dispose disposes its items and
        /// clears it.
        /// </summary>
        private PropertyDescriptorCollection _customPropertyDescriptorsCollection;

        /// <summary>
        /// The underlying variable.
        /// </summary>
        protected readonly IIsa5Variable _variable;

        /// <summary>
        /// Whatever the variable contains, our fields collection always has at least 1 element :
        ///  - if not a complex variable, this single element contains the name/type/value
        ///  - if a complex variable (structure, functionblock, array), this single element contains the name/variableKind/most of it values except TNT, fields are the variable fields encapsulated in the previous element
        /// </summary>
        private VariableSubFieldCollectionBase _fields;
        /// <summary>
        /// Holds every sub-field created from the data type, including those whose Attributes have
        /// bit 2 set. IAcfField.Index looks children up here first, so each child's position
        /// matches its slot in the parent's complex values, while _fields holds only the visible
        /// subset.
        /// </summary>
        private VariableSubFieldCollectionBase _internalFields;
        /// <summary>
        /// Syncs the data type's own field collection into _internalFields. Only the parameterized
        /// constructor creates it, and InitializeFields and ResetVariableFields both rely on it
        /// existing.
        /// </summary>
        private readonly VariableFieldCollectionSync _fieldSync;
        /// <summary>
        /// Copies items from _internalFields into _fields when FieldIsInclude accepts them, so
        /// hidden sub-fields never reach the visible collection.
        /// </summary>
        private readonly Isa5CollectionSyncAsym _fieldSyncAsym;
        /// <summary>
        /// Logical and physical values are held only in these fields and change only through their
        /// setters; nothing in this class reads them from the variable.
        /// </summary>
        private IAcfValue _logicalValue;
        private IAcfValue _physicalValue;
        private bool _lockValue;
        private IAcfTaggedPart _taggedPart;
        /// <summary>
        /// Data type and initial value that SubscribeToDataType last subscribed to. Caching them
        /// lets the next call unsubscribe from the right objects after the type has changed.
        /// </summary>
        private IAcfDataType _oldDataType;
        private IAcfValue _oldInitialValue;
        /// <summary>
        /// Lookup caches for GetAcfDefinedWordFromValue. A non-null _symbolTable marks the lookup
        /// as done, and ResetCachedDataForInitialValueDefinedWord clears all three caches together.
        /// </summary>
        private IAcfSymbolicElementTable _symbolTable;
        private IAcfDefinedWord _initialValueDefinedWord;
        private IBindingList _initialValueDefinedWordList;

        #region ServiceProviderPart

        /// <inheritdoc />
        public AttributeCollection GetAttributes()
        {
            // Of the type-descriptor members, only GetProperties, GetClassName, GetComponentName
            // and GetPropertyOwner return real data; this one and the other remaining members
            // return null.
            return null;
        }

        /// <inheritdoc />
        public string GetClassName()
        {
            // Reports the runtime class name, so each subclass shows its own name rather than
            // VariableFieldModel.
            return GetType().Name;
        }

        /// <inheritdoc />
        public string GetComponentName()
        {
            // Uses the abstract FullName, so each subclass decides what identifies the component.
            return FullName;
        }

        /// <inheritdoc />
        public TypeConverter GetConverter()
        {
            return null;
        }

        /// <inheritdoc />
        public EventDescriptor GetDefaultEvent()
        {
            return null;
        }

        /// <inheritdoc />
        public virtual PropertyDescriptor GetCustomPropertyDescriptor(object instance, PropertyDescriptor basePropertyDescriptor, string propertyName, string propertyDisplayName)
        {
            // GetProperties calls this hook once for every reflected property when it builds its
            // cache. The base wraps the base descriptor in a PropertyDescriptorVariableViewPoint
            // under the same name and display name, and a subclass can override it to supply
            // another descriptor type.
            return new PropertyDescriptorVariableViewPoint(instance, basePropertyDescriptor, propertyName, propertyDisplayName);
        }

        /// <inheritdoc />
        public PropertyDescriptor GetDefaultProperty()
        {
            // Global default property. Use DefaultValue attribute on target class.
            return null;
        }

        /// <inheritdoc />
        public object GetEditor(Type editorBaseType)
        {
            return null;
        }

        /// <inheritdoc />
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return null;
        }

        /// <inheritdoc />
        public EventDescriptorCollection GetEvents()
        {
            return null;
        }

        /// <inheritdoc />
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attributes argument is ignored. The collection is built once and returned for
            // every filter, including the parameterless overload, so any filtering has to happen
            // in the descriptors themselves.
            if (_customPropertyDescriptorsCollection == null)
            {
                List<PropertyDescriptor> propertyDescriptors = new List<PropertyDescriptor>();
                // TypeDescriptor.GetProperties(Type) reads type metadata rather than the instance,
                // so this loop does not re-enter this method. Because it uses the runtime type,
                // properties declared on subclasses are included.
                foreach (var baseProp in TypeDescriptor.GetProperties(GetType()))
                {
                    PropertyDescriptor basePropertyDescriptor = baseProp as PropertyDescriptor;
                    if (basePropertyDescriptor == null)
                    {
                        // Items of a PropertyDescriptorCollection are PropertyDescriptor objects,
                        // so this throw marks an item of any other type.
                        throw new InvalidCastException();
                    }

                    PropertyDescriptor custProp = GetCustomPropertyDescriptor(this, basePropertyDescriptor, basePropertyDescriptor.Name, basePropertyDescriptor.DisplayName);
                    propertyDescriptors.Add(custProp);
                }
                _customPropertyDescriptorsCollection = new PropertyDescriptorCollection(propertyDescriptors.ToArray());
            }

            return _customPropertyDescriptorsCollection;
        }

        /// <inheritdoc />
        public PropertyDescriptorCollection GetProperties()
        {
            // The cast selects the attribute overload, which shares the same cache.
            return GetProperties((Attribute[])null);
        }

        /// <inheritdoc />
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every descriptor reads and writes on this model itself, not on the wrapped variable.
            return this;
        }

        #endregion ServiceProviderPart

        #region VariableFieldModel

        /// <summary>
        /// Parameterless default constructor.
        /// A parent collection (like values per word of a structure) will instantiate CustomValues and call Init() method.
        /// </summary>
        protected VariableFieldModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableFieldModel"/> class.
        /// </summary>
        /// <param name="variable">The variable.</param>
        protected VariableFieldModel(IIsa5Variable variable)
        {
            // The variable is kept as _variable and is also set as AlternateServiceProvider. Both
            // sync objects are created here, which is why a model built with the parameterless
            // constructor has no syncs and no variable.
            _variable = variable;
            AlternateServiceProvider = variable;
            _fieldSync = new VariableFieldCollectionSync();
            _fieldSyncAsym = new Isa5CollectionSyncAsym();
        }

        /// <summary>
        /// Gets the fields.
        /// </summary>
        /// <returns>This collection will contain some childs in case of structure variable.</returns>
        protected virtual VariableSubFieldCollectionBase GetFields()
        {
            // The collections are built lazily on the first call. After ResetVariableFields nulls
            // _fields, the next call rebuilds both collections from the current FieldDataType.
            return _fields ?? InitializeFields();
        }

        /// <summary>
        /// Gets the initial structure fields.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<IAcfField> GetInitialStructureFields()
        {
            // The iterator is deferred, so both the cast and the factory calls run only when the
            // sequence is enumerated. CreateSubFields calls this only when StandardDataType is
            // Structure, and the cast throws if FieldDataType is not an IAcfStructureType.
            IAcfStructureType value = (IAcfStructureType)FieldDataType;
            foreach (IIsa5StructureField variableField in value.Fields)
            {
                yield return GetViewpointVariableSubField<VariableSubFieldModel>(variableField);
            }
        }

        /// <summary>
        /// Gets the initial array fields.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<IAcfField> GetInitialArrayFields()
        {
            // Array counterpart of the structure loop. Each IIsa5ArrayField gets its own sub-field
            // model from the factory, and CreateSubFields calls this only for the Array standard
            // type.
            IIsa5ArrayType value = (IIsa5ArrayType)FieldDataType;
            foreach (IIsa5ArrayField variableField in value.Fields)
            {
                yield return GetViewpointVariableSubField<VariableSubFieldModel>(variableField);
            }
        }

        /// <summary>
        /// Gets the initial function block fields.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<IAcfField> GetInitialFunctionBlockFields()
        {
            // Function block types are also read through IAcfStructureType. The foreach casts
            // every field to IIsa5FunctionBlockField and throws InvalidCastException on any other
            // kind.
            IAcfStructureType value = (IAcfStructureType)FieldDataType;
            foreach (IIsa5FunctionBlockField variableField in value.Fields)
            {
                yield return GetViewpointVariableSubField<VariableSubFieldModel>(variableField);
            }
        }

        /// <summary>
        /// Creates the viewpoint sub fields.
        /// </summary>
        /// <returns></returns>
        private VariableSubFieldCollectionBase CreateSubFields()
        {
            // With no data type there are no sub-fields, and the shared Empty collection is
            // returned instead of a new one.
            if (FieldDataType == null)
            {
                return VariableSubFieldCollectionBase.Empty;
            }
            // Only Array, Structure and FunctionBlock types get sub-fields. Each of the three
            // branches creates a collection, subscribes it to the type's field collection when the
            // type has the expected interface, and adds one sub-field model per field.
            switch (FieldDataType.StandardDataType)
            {
                case AcfStandardDataType.Array:
                    {
                        // The collection comes from the DictionaryEditor viewpoint factory. It is
                        // subscribed to the array type's Fields before it is filled.
                        var varSubFieldCollection = GetViewPointVariableSubFieldCollection<VariableSubFieldCollectionBase>();
                        IIsa5ArrayType arrayType = FieldDataType as IIsa5ArrayType;
                        if (arrayType != null)
                        {
                            varSubFieldCollection.SubscribeToHomologousCollection(arrayType.Fields);
                        }

                        var initialFields = GetInitialArrayFields();
                        // AddRange is reached only when the type has at least one field, so a type
                        // with no fields leaves the new collection empty.
                        if (initialFields.Any())
                        {
                            varSubFieldCollection.AddRange(initialFields);
                        }

                        return varSubFieldCollection;
                    }
                // Structure branch. It follows the same steps as the array branch but reads the
                // fields through IAcfStructureType.
                case AcfStandardDataType.Structure:
                    {
                        var varSubFieldCollection = GetViewPointVariableSubFieldCollection<VariableSubFieldCollectionBase>();
                        IAcfStructureType structType = FieldDataType as IAcfStructureType;
                        if (structType != null)
                        {
                            varSubFieldCollection.SubscribeToHomologousCollection(structType.Fields);
                        }

                        var initialFields = GetInitialStructureFields();
                        if (initialFields.Any())
                        {
                            varSubFieldCollection.AddRange(initialFields);
                        }

                        return varSubFieldCollection;
                    }
                // Function block branch. The subscription uses IAcfStructureType, while the
                // initial fill casts each field to IIsa5FunctionBlockField.
                case AcfStandardDataType.FunctionBlock:
                    {
                        var varSubFieldCollection = GetViewPointVariableSubFieldCollection<VariableSubFieldCollectionBase>();
                        IAcfStructureType structType = FieldDataType as IAcfStructureType;
                        if (structType != null)
                        {
                            varSubFieldCollection.SubscribeToHomologousCollection(structType.Fields);
                        }

                        var initialFields = GetInitialFunctionBlockFields();
                        if (initialFields.Any())
                        {
                            varSubFieldCollection.AddRange(initialFields);
                        }

                        return varSubFieldCollection;
                    }

                // Elementary and every other standard type have no sub-fields.
                default:
                    return VariableSubFieldCollectionBase.Empty;
            }
        }

        /// <summary>
        /// Initializes the fields.
        /// </summary>
        /// <returns></returns>
        private VariableSubFieldCollectionBase InitializeFields()
        {
            // _internalFields receives every sub-field and _fields a filtered copy. For example,
            // if the fields are A, B with Attributes 6 and C with Attributes 1, then 6 & 2 = 2
            // hides B, giving _internalFields [A,B,C] and _fields [A,C]. C's Index is still 2,
            // matching its slot in the parent's values.
            _internalFields = CreateSubFields();
            _fields = GetViewPointVariableSubFieldCollection<VariableSubFieldCollectionBase>();

            foreach (IAcfField item in _internalFields)
            {
                var acfAttributes = item as IAcfAttributes;
                if (acfAttributes != null)
                {
                    // This applies the same bit-2 rule as FieldIsInclude to the initial fill, so
                    // the starting contents match what _fieldSyncAsym produces for later changes.
                    // Items without IAcfAttributes are always shown.
                    if ((acfAttributes.Attributes & 2) != 2)
                    {
                        _fields.Add(item);
                    }
                }
                else
                {
                    _fields.Add(item);
                }
            }

            // Both collections receive post-initialization before the syncs are attached.
            PostInitializeChild(_internalFields);
            PostInitializeChild(_fields);

            // The sync chain runs from the data type's fields to _internalFields to _fields. The
            // source is null when GetHomologousFieldCollection finds no usable provider.
            _fieldSync.Source = GetHomologousFieldCollection();
            _fieldSync.Target = _internalFields;

            // InitializeIndexes runs last, after Source, Target and Condition are all set.
            _fieldSyncAsym.Source = _internalFields;
            _fieldSyncAsym.Target = _fields;
            _fieldSyncAsym.Condition = FieldIsInclude;
            _fieldSyncAsym.InitializeIndexes();

            return _fields;
        }

        /// <summary>
        /// Determines whether the specified item is include.
        /// </summary>
        /// <param name="collection">The target.</param>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private static bool FieldIsInclude(IAcfCollection collection, object item)
        {
            // Returns false only for IAcfAttributes items whose value has bit 2 set, and the
            // collection argument is not used. Attributes 3 gives 3 & 2 = 2, which excludes the
            // item; Attributes 5 gives 5 & 2 = 0, which keeps it.
            if (item is IAcfAttributes)
            {
                int attributes = ((IAcfAttributes)item).Attributes;
                if ((attributes & 2) == 2)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gets the homologous field collection.
        /// </summary>
        /// <returns></returns>
        protected virtual IAcfCollection<IAcfField> GetHomologousFieldCollection()
        {
            // Returns null unless FieldDataType is an AcfDisposableObject that is not disposed and
            // is also an IAcfFieldCollectionProvider. A provider that is not an
            // AcfDisposableObject also yields null.
            if (!(FieldDataType is AcfDisposableObject) || ((AcfDisposableObject)FieldDataType).IsDisposed || !(FieldDataType is IAcfFieldCollectionProvider))
            {
                return null;
            }

            return ((IAcfFieldCollectionProvider)FieldDataType).Fields;
        }

        /// <summary>
        /// Resets all elements in <see cref="_fields"/> collection to null.
        /// </summary>
        public void ResetVariableFields()
        {
            // Does nothing when the fields were never built. Otherwise it detaches each sync,
            // clears the collection and unsubscribes from it, so HasFields becomes false and the
            // next GetFields starts from scratch.
            if (_fields == null)
            {
                return;
            }

            _fieldSync.Source = null;
            _fieldSync.Target = null;
            if (_fields.Count > 0)
            {
                _fields.Clear();
            }
            UnsubscribeFromComponent(_fields);
            _fields = null;

            // _internalFields is set in the same call that sets _fields, so this return only
            // covers a partial state.
            if (_internalFields == null)
            {
                return;
            }

            _fieldSyncAsym.Source = null;
            _fieldSyncAsym.Target = null;
            if (_internalFields.Count > 0)
            {
                _internalFields.Clear();
            }
            UnsubscribeFromComponent(_internalFields);
            _internalFields = null;
        }

        #endregion VariableFieldModel

        #region Public Properties

        /// <summary>
        /// Gets or sets the name of the data type.
        /// </summary>
        /// <value>
        /// The name of the data type.
        /// </value>
        public abstract string Name { get; set; }

        /// <summary>
        /// Gets or sets the alias.
        /// </summary>
        /// <value>
        /// The alias value.
        /// </value>
        public abstract string Alias { get; set; }

        /// <summary>
        /// Gets or sets the type of data. Used when setting data type for child field
        /// </summary>
        /// <value>
        /// The type of data.
        /// </value>
        [TypeConverter(typeof(AcfSymbolicElementTypeConverter))]
        public abstract IAcfDataType DataType { get; set; }

        /// <summary>
        /// Gets or sets the wiring.
        /// </summary>
        [ReadOnly(true)]
        public abstract string Wiring { get; set; }

        /// <summary>
        /// Gets or sets the access attribute.
        /// </summary>
        [TypeConverter(typeof(AcfReadWriteAccessConverter))]
        public abstract AcfReadWriteAccess Attribute { get; set; }

        /// <summary>
        /// Gets or sets the string size.
        /// </summary>
        public abstract string StringSize { get; set; }

        /// <summary>
        /// Gets the full name.
        /// </summary>
        [Browsable(false)]
        public abstract string FullName { get; }

        /// <summary>
        /// Gets the dimension.
        /// </summary>
        /// <value>
        /// The dimension.
        /// </value>
        public virtual string Dimension
        {
            get
            {
                // The base has no dimension and rejects writes, so HasDimension stays false unless
                // a subclass overrides Dimension.
                return String.Empty;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="VariableFieldModel"/> has dimension.
        /// </summary>
        /// <value>
        ///   <c>true</c> if has dimension; otherwise, <c>false</c>.
        /// </value>
        public virtual bool HasDimension
        {
            get
            {
                // Derived only from Dimension. Its setter throws in the base class.
                return !String.IsNullOrEmpty(Dimension);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has fields.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has fields; otherwise, <c>false</c>.
        /// </value>
        public virtual bool HasFields
        {
            get
            {
                // Reads only the built collection and never triggers the lazy build. A structure
                // variable reports false until something has called GetFields.
                return _fields != null && _fields.Any();
            }
        }

        /// <summary>
        /// Name of the data type.
        /// </summary>
        /// <value>
        /// The type of the text.
        /// </value>
        public virtual string TextDataType
        {
            get
            {
                // Null rather than a name when the variable is deleted or has no type.
                if (IsDeleted() || DataType == null)
                {
                    return null;
                }
                return DataType.Name;
            }
            set
            {
                // A name equal to the current one does nothing. Otherwise the name is resolved to
                // a data type symbol, and the listener is moved from the old type to the new one.
                if (TextDataType != value)
                {
                    DataType = AcfUtility.GetAcfSymbol<IAcfDataType>(this, value);
                    SubscribeToDataType(DataType);
                }
            }
        }

        /// <summary>
        /// Counterpart of SubscribeToDataType, called from UnSubscribeFromListeners. It detaches
        /// from the given type and from the cached initial value, but leaves _oldDataType and
        /// _oldInitialValue as they are.
        /// </summary>
        private void UnSubscribeFromDataType(IAcfDataType dataType)
        {
            if (dataType == null)
            {
                return;
            }
            UnSubscribeFromListenerPropertyChanged(dataType, null);
            if (_oldInitialValue != null)
            {
                UnSubscribeFromListenerPropertyChanged(_oldInitialValue, null);
            }
        }

        private void SubscribeToDataType(IAcfDataType dataType)
        {
            // Unsubscribes from the cached previous type, or from the given type when nothing is
            // cached yet, and from the cached initial value. It then subscribes to the new type
            // and the variable's current initial value and caches both, so the next call can undo
            // exactly this.
            UnSubscribeFromListenerPropertyChanged(_oldDataType ?? dataType, null);
            if (_oldInitialValue != null)
            {
                UnSubscribeFromListenerPropertyChanged(_oldInitialValue, null);
            }
            SubscribeToListenerPropertyChanged(dataType, null);
            // _variable is null for models built with the parameterless constructor, so the
            // initial-value listener and its cache are skipped.
            if (_variable != null)
            {
                SubscribeToListenerPropertyChanged(_variable.InitialValue, null);
            }

            // Cache old data type value
            _oldDataType = dataType;
            if (_variable != null)
            {
                _oldInitialValue = _variable.InitialValue;
            }
        }

        /// <summary>
        /// This variable logical value. Must be read from the Application Model element matching the
        /// variable.
        /// </summary>
        /// <value>
        /// The type of the text logical value.
        /// </value>
        public virtual string TextLogicalValue
        {
            get
            {
                // Text shown when no logical value is set: empty when there is no data type, "..."
                // for complex types, and the Viewpoints_Dictionary.Offline resource for elementary
                // types. For example, an elementary type with no value shows the offline text and
                // a structure shows "...".
                if (LogicalValue == null)
                {
                    if (DataType == null)
                    {
                        return String.Empty;
                    }

                    if (DataType.IsComplexType)
                    {
                        return "...";
                    }

                    return Viewpoints_Dictionary.Offline;
                }
                // Concatenating with String.Empty gives the value's ToString text.
                return LogicalValue + String.Empty;
            }
            set
            {
                // Null becomes an empty string. The text is wrapped in a new AcfValue, so the
                // reference check in LogicalValue always sees a change.
                if (value == null)
                {
                    value = string.Empty;
                }

                NotifyPropertyChanging("TextLogicalValue");
                LogicalValue = new AcfValue(value);
                NotifyPropertyChanged("TextLogicalValue");
            }
        }

        /// <summary>
        /// This variable physical value. Must be read from the Application Model element matching the
        /// variable.
        /// </summary>
        /// <value>
        /// The type of the text physical value.
        /// </value>
        public virtual string TextPhysicalValue
        {
            get
            {
                if (PhysicalValue == null)
                {
                    if (DataType == null)
                    {
                        return String.Empty;
                    }

                    if (DataType.IsComplexType)
                    {
                        return "...";
                    }

                    return Viewpoints_Dictionary.Offline;
                }
                return PhysicalValue + String.Empty;
            }
            set
            {
                // Same scheme as TextLogicalValue. The new AcfValue makes the PhysicalValue setter
                // raise PhysicalValue and TextPhysicalValue.
                if (value == null)
                {
                    value = string.Empty;
                }

                NotifyPropertyChanging("TextPhysicalValue");
                PhysicalValue = new AcfValue(value);
                NotifyPropertyChanged("TextPhysicalValue");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is locked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is locked; otherwise, <c>false</c>.
        /// </value>
        public virtual bool Lock
        {
            get
            {
                return _lockValue;
            }
            set
            {
                // Notifications are raised only when the flag actually changes.
                if (_lockValue != value)
                {
                    NotifyPropertyChanging("Lock");
                    _lockValue = value;
                    NotifyPropertyChanged("Lock");
                }
            }
        }

        /// <summary>
        /// Gets the direction.
        /// </summary>
        /// <value>
        /// The direction.
        /// </value>
        [TypeConverter(typeof(AcfVariableKindConverter))]
        public virtual AcfVariableKind Direction
        {
            get
            {
                // Direction mirrors Kind. RelayPropertyChanged turns Kind changes into Direction
                // notifications.
                return Kind;
            }
            set
            {
            }
        }


        /// <summary>
        /// Gets the initial value.
        /// </summary>
        /// <value>
        /// The type of the initial value.
        /// </value>
        public virtual string TextInitialValue
        {
            // Outcome by case: with DisplayInitialValues on, a null type shows "..." and a complex
            // type shows the text of its complex initial value; with it off, both show "...". In
            // either mode an elementary type shows its initial value text, or an empty string when
            // there is none.
            get
            {
                // if displayInitialValue is true then initial values are not displayed for complex types.
                if (Singleton<Isa5ViewpointDictionarySettings>.Instance.DisplayInitialValues)
                {
                    // if data type value is null, then display ... - initial values are not accessible
                    if (FieldDataType == null)
                    {
                        return "...";
                    }

                    // if data type is a complex type, display it's expanded values, else the data type shouldn't be expanded. Display initial value as empty string(Display nothing)
                    if (FieldDataType.IsComplexType)
                    {
                        // When InitialValue is null, the concatenation yields an empty string.
                        return InitialValue + String.Empty;
                    }
                }
                else
                {
                    // if mode is not displayInitialValues(read only/construction mode), do not expand data types and display ... for complex types.
                    if ((FieldDataType == null) || FieldDataType.IsComplexType)
                    {
                        return "...";
                    }
                }

                IAcfValue initialValue = ((IAcfInitializedData)this).InitialValue;

                if (initialValue == null)
                {
                    return String.Empty;
                }

                return initialValue + String.Empty;
            }
            set
            {
                // Null becomes an empty string. The write is skipped without a notice when there
                // is no data type or when the initial value is not elementary, as with a complex
                // value.
                if (value == null)
                {
                    value = string.Empty;
                }

                if (FieldDataType == null)
                {
                    return;
                }

                IAcfElementaryValue elementItem = ((IAcfInitializedData)this).InitialValue as IAcfElementaryValue;

                if (elementItem == null)
                {
                    return;
                }

                // The defined-word caches are cleared before each write so later lookups see
                // current symbols. If the text resolves to an IAcfDefinedWord, its Equivalent is
                // stored; if a word resolves with Equivalent "10", "10" is stored, while
                // unresolved text such as "42" is stored as typed.
                ResetCachedDataForInitialValueDefinedWord();
                IAcfDefinedWord acfDefinedWord = AcfUtility.GetAcfSymbol<IAcfDefinedWord>(this, value);

                // The elementary value is changed in place. For a sub-field this is the element
                // inside the parent's complex initial value, so the parent's value changes too.
                elementItem.StringValue = acfDefinedWord != null ? acfDefinedWord.Equivalent : value;
                NotifyPropertyChanged("InitialValue");
                NotifyPropertyChanged("TextInitialValue");
            }
        }

        /// <summary>
        /// Gets the tagged part.
        /// </summary>
        /// <value>
        /// The tagged part.
        /// </value>
        public IAcfTaggedPart TaggedPart
        {
            get
            {
                // A null result is not cached, so while no tagged part exists every read calls
                // InitializeTaggedParts again.
                return _taggedPart ?? (_taggedPart = InitializeTaggedParts());
            }
        }

        /// <summary>
        /// Initializes the tagged parts.
        /// </summary>
        /// <returns></returns>
        protected virtual IAcfTaggedPart InitializeTaggedParts()
        {
            // Uses _variable directly, so a variable is required. When the variable has no tagged
            // part and the element's Parent is a VariableFieldModel, the parent's TaggedPart is
            // used, so sub-fields share their container's tags.
            var tp = _variable.GetTaggedPart();
            if (tp == null)
            {
                if (!(Parent is VariableFieldModel))
                {
                    return null;
                }

                tp = ((VariableFieldModel)Parent).TaggedPart;
            }
            return tp;
        }

        private IAcfDefinedWord GetAcfDefinedWordFromValue(IAcfElement context, string stringValue)
        {
            // The lookup runs only while _symbolTable is null. Later calls return the cached word
            // whatever stringValue they pass, until the cache is reset. With no symbol table it
            // throws InvalidOperationException.
            if (_symbolTable == null)
            {
                _symbolTable = context.GetSymbolicElementTable();
                if (_symbolTable == null)
                {
                    throw new InvalidOperationException();
                }

                var definedWords = _symbolTable.FindAll<IAcfDefinedWord>(null);

                // Picks the first defined word whose Equivalent matches case-insensitively, so
                // "true" matches an Equivalent of "TRUE"; with no match the cache holds null.
                _initialValueDefinedWord = !definedWords.Any() ? null : definedWords.FirstOrDefault(definedWord => definedWord.Equivalent.Equals(stringValue, StringComparison.OrdinalIgnoreCase));

                if (_initialValueDefinedWord != null)
                {
                    if (_initialValueDefinedWord.Parent != null)
                    {
                        var acfDefineWordProvider = _initialValueDefinedWord.Parent as IAcfDefinedWordCollectionProvider;
                        if (acfDefineWordProvider != null)
                        {
                            var wordList = acfDefineWordProvider.DefinedWords.BindingList;
                            if (wordList != null)
                            {
                                _initialValueDefinedWordList = wordList;
                                // Removing the handler before adding it keeps exactly one
                                // subscription. Any change to the word's list, or to the word
                                // itself, clears the cache through the two handlers below.
                                _initialValueDefinedWordList.ListChanged -= DefineWordCollListChanged;
                                _initialValueDefinedWordList.ListChanged += DefineWordCollListChanged;
                            }
                        }
                    }

                    _initialValueDefinedWord.PropertyChanged -= InitialValueDefinedWordPropertyChanged;
                    _initialValueDefinedWord.PropertyChanged += InitialValueDefinedWordPropertyChanged;
                }
            }
            return _initialValueDefinedWord;
        }

        private void InitialValueDefinedWordPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ResetCachedDataForInitialValueDefinedWord();
        }

        private void DefineWordCollListChanged(object sender, ListChangedEventArgs e)
        {
            ResetCachedDataForInitialValueDefinedWord();
        }

        /// <summary>
        /// Detaches both handlers and nulls all three caches, so the next lookup reads the symbol
        /// table again. TextInitialValue's setter and both change handlers call it.
        /// </summary>
        private void ResetCachedDataForInitialValueDefinedWord()
        {
            if (_initialValueDefinedWord != null)
            {
                _initialValueDefinedWord.PropertyChanged -= InitialValueDefinedWordPropertyChanged;
            }
            if (_initialValueDefinedWordList != null)
            {
                _initialValueDefinedWordList.ListChanged -= DefineWordCollListChanged;
            }
            _initialValueDefinedWordList = null;
            _initialValueDefinedWord = null;
            _symbolTable = null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is retained.
        /// </summary>
        /// <value>
        /// Value of this element retain attribute.
        ///    TRUE if retain
        ///    FALSE if non-retain
        /// Note: To change this value, RetainFlags should be modified instead of this property
        /// </value>
        public virtual bool? IsRetained
        {
            get
            {
                // The base always reports false and rejects writes, while TextRetainFlags still
                // raises IsRetained for subclasses that override it.
                return false;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets or sets the retain flags.
        /// </summary>
        /// <value>
        /// The retain flags.
        /// </value>
        public string TextRetainFlags
        {
            get
            {
                // Empty text when there are no retain flags.
                string retainFlags = String.Empty;

                IAcfValue acfValue = RetainFlags;
                if (acfValue != null)
                {
                    retainFlags = acfValue + String.Empty;
                }

                return retainFlags;
            }
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }

                // The write is ignored when there is no data type or when the flags are not
                // elementary, such as the complex flags of a structure's own field.
                if (FieldDataType == null)
                {
                    return;
                }

                IAcfElementaryValue elementItem = RetainFlags as IAcfElementaryValue;

                if (elementItem == null)
                {
                    return;
                }

                // Writes in place, so for a sub-field the change lands in the parent's complex
                // retain flags object.
                elementItem.StringValue = value;
                    
                // Every descendant at any depth is notified first, because a child reads its flags
                // from this field's value. This element's own notifications follow.
                SimulateNotifyPropertyChangedForFields("IsRetained");
                SimulateNotifyPropertyChangedForFields("RetainFlags");

                NotifyPropertyChanged("IsRetained");
                NotifyPropertyChanged("RetainFlags");
            }
        }

        /// <inheritdoc/>
        [Browsable(false)]
        public virtual IAcfValue RetainFlags
        {
            get
            {
                // The top field, whose ParentField is itself, reads the symbol's flags, with a
                // proxy resolved to its remote through CoreVariable. Any other field takes its
                // parent's complex flags at its Index. In struct S {a, b, c}, b has Index 1 and
                // reads Values[1], and deeper fields resolve level by level.
                IIsa5Symbol variable = ParentField.CoreVariable as IIsa5Symbol;

                if ((ParentField == this) && variable != null)
                {
                    return variable.RetainFlags;
                }

                int index = ((IAcfField)this).Index;
                if (index == -1)
                {
                    return null;
                }

                if (variable != null)
                {
                    IAcfValue value = ParentField.RetainFlags;
                    // This is a direct cast, so the parent's flags must be complex or null. An
                    // index of -1 or one past the value count gives null.
                    IAcfComplexValue complexValue = (IAcfComplexValue)value;

                    if (value == null || complexValue == null)
                    {
                        return null;
                    }

                    if (index >= complexValue.Values.Count)
                    {
                        return null;
                    }

                    return complexValue.Values[index];
                }

                return null;
            }
            set
            {
                // The top field replaces the symbol's flags with the new value. A sub-field copies
                // the StringValue of the given elementary value into the existing slot at its
                // Index, so the parent's complex object stays the same and is updated in place.
                IIsa5Symbol variable = ParentField.CoreVariable as IIsa5Symbol;
                    
                if (ParentField == this)
                {
                    if (variable != null)
                    {
                        variable.RetainFlags = value;   
                    }
                }
                else
                {
                    if (variable != null)
                    {
                        var retain = (IAcfComplexValue) ParentField.RetainFlags;
                        var local = (IAcfElementaryValue) retain.Values[((IAcfField)this).Index];
                        local.StringValue = ((IAcfElementaryValue)value).StringValue;   
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the user address.
        /// </summary>
        /// <value>
        /// The user address.
        /// </value>
        public virtual string UserAddress
        {
            get
            {
                // Reads and writes the wrapped variable itself, which for a proxy is the proxy
                // rather than the remote symbol.
                return _variable.UserAddress;
            }
            set
            {
                _variable.UserAddress = value;
            }
        }

        public IAcfVariable GetDeclaredVariable()
        {
            // Returns the wrapped variable as given, which for a proxy is the proxy, whereas
            // CoreVariable resolves to the remote.
            return _variable;
        }

        /// <summary>
        /// Gets or sets the logical value (the value from the DEVICE root (application)).
        /// </summary>
        /// <value>
        /// The logical value.
        /// </value>
        public virtual IAcfValue LogicalValue
        {
            get
            {
                try
                {
                    return _logicalValue;
                }
                catch (FormatException)
                {
                    return _logicalValue;
                }
            }
            set
            {
                // Inequality on interface references compares identity, so assigning an equal but
                // distinct value object still notifies.
                if (_logicalValue != value)
                {
                    NotifyPropertyChanging("LogicalValue");
                    _logicalValue = value;

                    NotifyPropertyChanged("TextLogicalValue");
                }
            }
        }

        /// <summary>
        /// Gets or sets the physical value (the value from the HARDWARE root (controller...)).
        /// </summary>
        /// <value>
        /// The physical value.
        /// </value>
        public virtual IAcfValue PhysicalValue
        {
            get
            {
                try
                {
                    return _physicalValue;
                }
                catch (FormatException)
                {
                    return _physicalValue;
                }
            }
            set
            {
                // Like LogicalValue, it compares references and raises both the value name and the
                // text name.
                if (_physicalValue != value)
                {
                    NotifyPropertyChanging("PhysicalValue");
                    _physicalValue = value;

                    NotifyPropertyChanged("PhysicalValue");
                    NotifyPropertyChanged("TextPhysicalValue");
                }
            }
        }

        /// <summary>
        /// Gets the symbolic variable linked to this variable or a variable that is a proxy over the FIELD variable (instance variable link).
        /// </summary>
        public virtual IIsa5Variable SymbolicVariable
        {
            get
            {
                return _variable;
            }
        }

        /// <summary>
        /// A set of tags or an attribute that you can use to classify variables.
        /// </summary>
        public string Groups
        {
            get
            {
                // Tag references joined as CSV. The text is empty when the variable has no tagged
                // part.
                if (TaggedPart == null)
                {
                    return string.Empty;
                }
                return TransformationUtilities.ConvertCollectionItemsToCsv(TaggedPart.TagReferences);
            }
            protected set
            {
                // Blank text is ignored, so existing groups cannot be cleared here. The update
                // only adds: references to tags missing from the text are left in place.
                if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
                {
                    return;
                }

                var variable = CoreVariable as IIsa5Symbol;
                if (TaggedPart != null && variable != null)
                {
                    // Tags are looked up on the first IAcfResource among the symbol's thread
                    // elements. Nothing happens when the core variable is not an IIsa5Symbol or
                    // when no tag-providing resource is found.
                    IAcfResource resource = variable.GetThreadElements<IAcfResource>().FirstOrDefault();
                    if (resource != null)
                    {
                        var acfTagProvider = resource as IAcfTagCollectionProvider;

                        if (acfTagProvider != null)
                        {
                            // Names are split on commas and trimmed, so "A, B" names tags "A" and
                            // "B". A tag missing from the resource is created with an Order
                            // one above the highest existing Order, or 1 if the resource has none.
                            var groups = value.Split(',').Select(g => g.Trim()).ToArray();
                            foreach (var tag in groups)
                            {
                                var name = tag;
                                if (!acfTagProvider.Tags.Where(t => t.Name == name).Any())
                                {
                                    IAcfTag acfTag = acfTagProvider.CreateTag();
                                    acfTag.Name = name;
                                    if (acfTagProvider.Tags.Count == 0)
                                    {
                                        ((IIsa5OrderedElement)acfTag).Order = 1;
                                    }
                                    else
                                    {
                                        IIsa5OrderedElement max = acfTagProvider.Tags.OfType<IIsa5OrderedElement>().Max();
                                        ((IIsa5OrderedElement)acfTag).Order = max.Order + 1;
                                    }

                                    acfTagProvider.Tags.Add(acfTag);
                                }
                            }

                            // The second pass links each tag named in the text, including ones
                            // just created, to the tagged part unless it is already referenced.
                            // For example, "A, B" with existing tag A at Order 1 creates B at
                            // Order 2 and references both.
                            foreach (IAcfTag tag in acfTagProvider.Tags)
                            {
                                if (groups.Contains(tag.Name))
                                {
                                    if (!TaggedPart.TagReferences.Contains(tag))
                                    {
                                        TaggedPart.TagReferences.Add(tag);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The scope.
        /// </summary>
        public string Scope
        {
            get
            {
                // Name of the variable's owner when that owner is a named part; otherwise an empty
                // string.
                if (_variable != null && _variable.Parent is IAcfNamedPart)
                {
                    return ((IAcfNamedPart)_variable.Parent).Name;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the status of the element.
        /// </summary>
        /// <value>
        /// The status of the element. See <see cref="AcfElementStatus"/> for details.
        /// </value>
        AcfElementStatus IAcfElement.Status
        {
            // Goes through the virtual GetElementStatus, so subclasses can report their own
            // status; the base uses the variable's status.
            get { return GetElementStatus(); }
        }

        protected virtual AcfElementStatus GetElementStatus()
        {
            return _variable.Status;
        }

        /// <summary>
        /// Gets the index.
        /// </summary>
        /// <value>
        /// The index.
        /// </value>
        int IAcfField.Index
        {
            get
            {
                // The top field is always 0. Other fields take their position in the parent's
                // _internalFields, which includes hidden sub-fields and so matches the parent's
                // value slots; hidden B at 1 leaves C at 2. The fallback goes through the parent's
                // visible Fields, which may build them, and gives -1 when absent.
                if (ParentField == this)
                {
                    return 0;
                }
                if (ParentField._internalFields != null && ParentField._internalFields.Contains(this))
                {
                    return ParentField._internalFields.IndexOf(this);
                }
                return ((IAcfFieldCollectionProvider)ParentField).Fields.IndexOf(this);
            }
        }

        /// <summary>
        /// Gets the sub variable fields.
        /// </summary>
        /// <value>
        /// The fields.
        /// </value>
        IAcfCollection<IAcfField> IAcfFieldCollectionProvider.Fields
        {
            get
            {
                // Exposes only the visible collection, building it on first access.
                return GetFields();
            }
        }

        /// <summary>
        /// Creates the field.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.NotSupportedException">Fields cannot be created here.</exception>
        public IAcfField CreateField()
        {
            // Always throws, because sub-fields come only from the data type's fields.
            throw new NotSupportedException();
        }

        /// <inheritdoc/>
        string IAcfNamedPart.FullName
        {
            get
            {
                return FullName;
            }
        }

        /// <inheritdoc/>
        [Browsable(false)]
        public IAcfValue InitialValue
        {
            get
            {
                // Same scheme as RetainFlags: the top field uses the variable's initial value, and
                // other fields take the parent's complex value at their Index. Nesting resolves
                // recursively through ParentField.
                if (ParentField == this)
                {
                    return _variable.InitialValue;
                }

                int i = ((IAcfField)this).Index;
                if (i == -1)
                {
                    return null;
                }

                IAcfValue value = ParentField.InitialValue;
                IAcfComplexValue cplxValue = (IAcfComplexValue)value;

                if (value == null)
                {
                    return null;
                }

                if (i >= cplxValue.Values.Count)
                {
                    return null;
                }

                return cplxValue.Values[i];
            }
            set
            {
                // A sub-field copies the StringValue of the given elementary value into the
                // parent's slot rather than replacing that slot's object, so the parent's complex
                // initial value keeps its identity.
                if (ParentField == this)
                {
                    _variable.InitialValue = value;
                    return;
                }
                IAcfComplexValue cplxValue = (IAcfComplexValue)ParentField.InitialValue;
                IAcfElementaryValue local = (IAcfElementaryValue) cplxValue.Values[((IAcfField)this).Index];
                local.StringValue = ((IAcfElementaryValue)value).StringValue;
            }
        }

        /// <inheritdoc/>
        [Browsable(false)]
        public IAcfValue WriteAccessValue
        {
            get
            {
                // The symbol is the proxy's remote, or the variable itself when the variable is a
                // symbol. A VariableFieldBase returns the symbol's whole value. Any other field
                // needs a complex parent type and reads the parent's value at its Index, giving
                // null for a missing parent, a bad index or a non-complex value.
                if (_variable != null && (_variable is IIsa5Proxy || _variable is IIsa5Symbol))
                {
                    object obj = _variable is IIsa5Proxy ? ((_variable as IIsa5Proxy).Remote) : (_variable as IIsa5Symbol);
                    if (obj != null && obj is IIsa5Symbol)
                    {
                        var variable = obj as IIsa5Symbol;
                        if (this is VariableFieldBase)
                        {
                            return variable.WriteAccessValue;
                        }

                        if (ParentField == null || !ParentField.FieldDataType.IsComplexType)
                        {
                            return null;
                        }

                        int index = ((IAcfField)this).Index;
                        if (index == -1)
                        {
                            return null;
                        }

                        IAcfValue value = ParentField.WriteAccessValue;
                        if (value == null)
                        {
                            return null;
                        }

                        var cplxValue = value as IAcfComplexValue;

                        if (cplxValue == null)
                        {
                            return null;
                        }

                        if (index >= cplxValue.Values.Count)
                        {
                            return null;
                        }

                        return cplxValue.Values[index];
                    }
                }
                return null;
            }
            set
            {
                // Writes act only when the variable is a proxy whose remote is an IIsa5Symbol. A
                // VariableFieldBase assigns the value directly and notifies WriteAccess.
                if (_variable != null && _variable is IIsa5Proxy)
                {
                    object obj = (_variable as IIsa5Proxy).Remote;
                    if (obj != null && obj is IIsa5Symbol)
                    {
                        var variable = obj as IIsa5Symbol;
                        if (this is VariableFieldBase)
                        {
                            variable.WriteAccessValue = value;
                            NotifyPropertyChanged("WriteAccess");
                        }
                        else if (ParentField != null)
                        {
                            if (!ParentField.FieldDataType.IsComplexType)
                            {
                                return;
                            }

                            int index = ((IAcfField)this).Index;
                            if (index == -1)
                            {
                                return;
                            }

                            // The sub-field's text is copied into its slot in the parent's complex
                            // value, in place.
                            var cplxValue = (IAcfComplexValue) ParentField.WriteAccessValue;
                            var local = (IAcfElementaryValue) cplxValue.Values[index];
                            local.StringValue = ((IAcfElementaryValue)value).StringValue;

                            VariableFieldModel parent = this;

                            // The loop walks up ParentField, raising WriteAccess at each level
                            // until it reaches a VariableFieldBase. That top value is then
                            // assigned back to the remote symbol and notified. For a variable V
                            // with sub-field s containing x, setting x notifies x and s, then
                            // writes V's value and notifies V; a chain ending in null writes
                            // nothing.
                            while (!(parent is VariableFieldBase))
                            {
                                parent.NotifyPropertyChanged("WriteAccess");
                                parent = parent.ParentField;
                                if (parent == null)
                                {
                                    break;
                                }
                            }

                            if (parent != null)
                            {
                                if (parent is VariableFieldBase)
                                {
                                    variable.WriteAccessValue = parent.WriteAccessValue;
                                    //Only if we went up to the variable then notify changed
                                    parent.NotifyPropertyChanged("WriteAccess");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <inheritdoc/>
        [TypeConverter(typeof(StringToBoolConverter))]
        public virtual string WriteAccess
        {
            get
            {
                // The text of the write-access value, or an empty string when there is none.
                IAcfValue v = WriteAccessValue;

                if (v == null)
                {
                    return string.Empty;
                }

                return v + String.Empty;
            }

            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }

                // Ignored when there is no data type, no value, or a value that is not elementary.
                if (FieldDataType == null)
                {
                    return;
                }

                IAcfValue v = WriteAccessValue;

                if (v == null)
                {
                    return;
                }

                IAcfElementaryValue elementItem = v as IAcfElementaryValue;
                if (elementItem != null)
                {
                    // The string is written in place, and the same object is then passed back
                    // through WriteAccessValue. That pushes the change to the symbol and raises
                    // the notifications.
                    elementItem.StringValue = value;
                    WriteAccessValue = v;
                }
            }
        }

        /// <inheritdoc/>
        public virtual AcfVariableKind Kind
        {
            get
            {
                return _variable.Kind;
            }
            set
            {
                _variable.Kind = value;
            }
        }

        /// <inheritdoc/>
        public AcfReadWriteAccess AccessRights
        {
            get
            {
                // AccessRights is another name for the abstract Attribute property, and
                // RelayPropertyChanged maps AccessRights changes to Attribute.
                return Attribute;
            }
            set
            {
                Attribute = value;
            }
        }

        /// <inheritdoc/>
        public AcfVariableModifier Modifier
        {
            get
            {
                return _variable.Modifier;
            }
            set
            {
                _variable.Modifier = value;
            }
        }

        /// <inheritdoc/>
        public IAcfPartialDirectVariable Channel
        {
            get
            {
                // Null while the variable is deleted or disposed, so no channel of a removed
                // variable is shown.
                if (IsDeleted())
                {
                    return null;
                }
                return _variable.Channel;
            }
            set
            {
                _variable.Channel = value;
            }
        }

        /// <inheritdoc/>
        [Browsable(false)]
        public virtual int Attributes
        {
            get
            {
                // Read from the variable through IAcfAttributes, and the cast throws if the
                // variable lacks that interface. FieldIsInclude tests bit 2 of this value on
                // sub-fields.
                return ((IAcfAttributes)_variable).Attributes;
            }
            set
            {
            }
        }

        /// <summary>
        /// Only for displaying directly represented variable kinds appropriately.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public IEnumerable GetTypeValues(Type type)
        {
            // Kind values depend on the variable's context. Other enums list all their values, and
            // non-enum types get an empty list.
            if (type == typeof(AcfVariableKind))
            {
                return GetAcfVariableKindValues();
            }
            if (type.IsEnum)
            {
                return Enum.GetValues(type);
            }
            return Enumerable.Empty<object>();
        }

        private IEnumerable GetAcfVariableKindValues()
        {
            IEnumerable values = null;

            // Directly represented variables get their own fixed list. Otherwise the containing
            // POU is looked up, and the list is chosen from what is found.
            if (_variable.Kind == AcfVariableKind.DirectlyRepresented)
            {
                values = VariableKindProvider.GetAcfVariableKindValuesForVarDirectlyRepresented();
            }
            else
            {
                // The POU is looked up in order: the variable's parent, then the IAcfPou service,
                // then for a VariableSubFieldModelBase whose Parent has a function block type,
                // that type as IAcfFunctionBlock.
                IAcfPou acfPou = ((_variable.Parent as IAcfPou) ?? (IAcfPou)GetService(typeof(IAcfPou))) ??
                                 ((this is VariableSubFieldModelBase) &&
                                  (Parent is IAcfTypedElement) &&
                                  (((IAcfTypedElement)Parent).DataType.StandardDataType == AcfStandardDataType.FunctionBlock) ? ((IAcfTypedElement)Parent).DataType as IAcfFunctionBlock : null);

                // With no POU the global list is used. A local variable in an inline program gets
                // the generic POU list, and any other POU gets the list for that POU.
                if (acfPou == null)
                {
                    values = VariableKindProvider.GetAcfVariableKindValuesForGlobal(this);
                }
                else if (acfPou.Kind == AcfPouKind.Inline && _variable.Kind == AcfVariableKind.Local && acfPou.Category == AcfPouCategory.Program)
                {
                    values = VariableKindProvider.GetAcfVariableKindValuesForPou();
                }
                else
                {
                    values = VariableKindProvider.GetAcfVariableKindValuesForPou(acfPou);
                }
            }

            return values;
        }

        #endregion Public Properties

        #region Protected Properties

        /// <summary>
        /// Gets or sets the field data type.
        /// </summary>
        /// <value>
        /// The field data type.
        /// </value>
        [Browsable(false)]
        protected virtual IAcfDataType FieldDataType
        {
            // Set by subclasses. It decides whether sub-fields are created and what the text
            // properties show, and a null value means no sub-fields and placeholder text.
            get;
            set;
        }

        /// <summary>
        /// The source variable. <b>In case of proxy variable, the source variable is the variable used in the application.</b>
        /// The <see cref="VariableFieldModel._variable" /> variable contains a reference to the IInstanceLink variable.
        /// </summary>
        protected IIsa5Variable CoreVariable
        {
            get
            {
                // A proxy is replaced by its remote, cast to IIsa5Variable; any other variable is
                // returned unchanged.
                IIsa5Variable variable = _variable;
                if (_variable is IIsa5Proxy)
                {
                    variable = (IIsa5Variable)((IIsa5Proxy)_variable).Remote;
                }
                return variable;
            }
        }

        /// <summary>
        /// Gets or sets the parent field.
        /// </summary>
        /// <value>
        /// The parent field.
        /// </value>
        protected virtual VariableFieldModel ParentField { get; set; }

        #endregion Protected Properties

        #region Protected Methods

        protected void RelayPropertyChanged(PropertyChangedEventArgs e)
        {
            // Maps model property names to the display properties that depend on them; for
            // example, Length is raised as StringSize and TagReferences as Groups. Only the mapped
            // name is raised, and unmapped names pass through unchanged.
            switch (e.PropertyName)
            {
                case "Kind":
                    NotifyPropertyChanged("Direction");
                    break;
                case "AccessRights":
                    NotifyPropertyChanged("Attribute");
                    break;
                case "InitialValue":
                    NotifyPropertyChanged("TextInitialValue");
                    break;
                case "Channel":
                    NotifyPropertyChanged("Wiring");
                    break;
                case "DataType":
                    NotifyPropertyChanged("TextDataType");
                    break;
                case "Length":
                    NotifyPropertyChanged("StringSize");
                    break;
                case "TagReferences":
                    NotifyPropertyChanged("Groups");
                    break;
                default:
                    NotifyPropertyChanged(e.PropertyName);
                    break;
            }
        }

        protected override bool HasViewpointCore(Guid viewpoint)
        {
            // These three viewpoints are the only ones this model reports.
            return
                viewpoint == AcfViewpoint.DictionaryEditor ||
                viewpoint == AcfViewpoint.Aam ||
                viewpoint == AcfViewpoint.PropertyEditor;
        }

        protected override object GetViewpointCore(Guid viewpoint)
        {
            // The Aam viewpoint is the wrapped variable itself. The PropertyEditor viewpoint is a
            // new ITypeProxy from the viewpoint factory, initialized with this model on every
            // call. If the factory is missing or returns another type, the base handles the
            // request.
            if (AcfViewpoint.Aam == viewpoint)
            {
                return _variable;
            }

            if (AcfViewpoint.PropertyEditor == viewpoint)
            {
                var fac = GetService(typeof(IIsa5ViewpointFactory)) as IIsa5ViewpointFactory;
                if (fac != null)
                {
                    var pm = fac.CreateViewpoint(AcfViewpoint.PropertyEditor, this) as ITypeProxy;
                    if (pm != null)
                    {
                        pm.Init(this);
                        return pm;
                    }
                }
            }
            return base.GetViewpointCore(viewpoint);
        }

        /// <inheritdoc />
        protected override IAcfValidator CreateValidatorCore()
        {
            // Each call creates a new VariableFieldValidator.
            return new VariableFieldValidator();
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="sender">The instance raising the event, needed in case we are waiting for the name of the variable</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Renaming a data type is also relayed as a DataType change, which becomes
            // TextDataType, so the displayed type name refreshes. The original event still goes to
            // the base.
            if (sender is IAcfDataType && e.PropertyName == "Name")
            {
                RelayPropertyChanged(new PropertyChangedEventArgs("DataType"));
            }
            base.OnPropertyChanged(sender, e);
        }

        protected override void SubscribeToListeners()
        {
            // The data type and initial value listeners are attached before the base listeners.
            SubscribeToDataType(DataType);
            base.SubscribeToListeners();
        }

        protected override void UnSubscribeFromListeners()
        {
            UnSubscribeFromDataType(DataType);
            base.UnSubscribeFromListeners();
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the descriptors. Those that are IDisposable are
            // disposed, and then the cache is cleared and dropped.
            if (disposing && _customPropertyDescriptorsCollection != null)
            {
                foreach (object item in _customPropertyDescriptorsCollection)
                {
                    if (item is IDisposable)
                    {
                        ((IDisposable)item).Dispose();
                    }
                }
                _customPropertyDescriptorsCollection.Clear();
                _customPropertyDescriptorsCollection = null;
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Public Methods

        /// <inheritdoc/>
        public IAcfCategory Category
        {
            get { return _variable.Category; }
        }

        /// <inheritdoc/>
        public virtual bool IsDeleted()
        {
            // True when the variable is disposed or flagged as deleted; false when there is no
            // variable at all.
            if (_variable != null)
            {
                if (_variable is AcfDisposableObject && ((AcfDisposableObject)_variable).IsDisposed)
                {
                    return true;
                }
                return _variable.IsDeleted;
            }
            return false;
        }

        #endregion Public Methods

        /// <summary>
        /// Called when [source property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnHomologousPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change of DataType or ElementDataType resets the fields so the next GetFields
            // rebuilds them for the new type. Only DataType also moves the type listeners. The
            // change is then relayed under its display name.
            if (e.PropertyName == "DataType" || e.PropertyName == "ElementDataType")
            {
                if (e.PropertyName == "DataType")
                {
                    SubscribeToDataType(DataType);
                }
                ResetVariableFields();
            }
            RelayPropertyChanged(e);
        }

        /// <summary>
        /// Gets the symbolic typed element.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="symbol">The symbol.</param>
        /// <returns></returns>
        protected static T GetSymbolicTypedElement<T>(IAcfSymbolicElement symbol) where T : IAcfSymbolicElement
        {
            T result;
            result = default(T);

            // Walks the ParentSymbolicElement chain recursively until an element is a T, and
            // returns default when the chain ends or symbol is null. A field inside a structure
            // inside a POU, searched for the POU type, climbs two levels.
            if (symbol != null)
            {
                if (symbol is T)
                {
                    result = (T)symbol;
                }
                else
                {
                    result = GetSymbolicTypedElement<T>(symbol.ParentSymbolicElement);
                }
            }

            return result;
        }

        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            // The visible fields are the only child collection reported, and asking for them
            // builds them.
            yield return GetFields();
        }

        protected void InitializeParent(VariableFieldModel parent)
        {
            ParentField = parent;
        }

        /// <summary>
        /// Simulates the notify property changed for fields.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void SimulateNotifyPropertyChangedForFields(string propertyName)
        {
            // Depth-first over the visible fields, which are built if needed. Each AcfElement
            // child is notified, and each VariableFieldModel child repeats this for its own
            // fields; this element itself is not notified.
            foreach (var field in GetFields())
            {
                var element = field as AcfElement;
                if (element != null)
                {
                    element.SimulateNotifyPropertyChanged(propertyName);
                }
                var fi = field as VariableFieldModel;
                if (fi != null)
                {
                    fi.SimulateNotifyPropertyChangedForFields(propertyName);
                }
            }
        }

        /// <summary>
        /// Gets the view point variable sub field collection.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        /// <exception cref="System.Exception">Missing viewpoint factory</exception>
        protected virtual VariableSubFieldCollectionBase GetViewPointVariableSubFieldCollection<T>() where T : IAcfCollection, new()
        {
            // T must be VariableSubFieldCollectionBase or a subclass, or an exception is thrown. A
            // factory result of any other type becomes null through the as cast.
            if (typeof(VariableSubFieldCollectionBase).IsAssignableFrom(typeof(T)))
            {
                return FactoryUtilities.GetViewpointCollectionFromFactory<T>(this, AcfViewpoint.DictionaryEditor) as VariableSubFieldCollectionBase;
            }
            throw new Exception("Missing viewpoint factory");
        }

        /// <summary>
        /// Gets the view point variable sub field.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="element">The element.</param>
        /// <returns></returns>
        /// <exception cref="System.Exception">Missing viewpoint factory</exception>
        protected virtual VariableFieldModel GetViewpointVariableSubField<T>(IAcfElement element) where T : IAcfElement, new()
        {
            // T must be VariableFieldModel or a subclass. The factory wraps the given element as a
            // viewpoint model, and any other result becomes null.
            if (typeof(VariableFieldModel).IsAssignableFrom(typeof(T)))
            {
                return FactoryUtilities.GetViewpointElementFromFactory<T>(this, element) as VariableFieldModel;
            }
            throw new Exception("Missing viewpoint factory");
        }

        /// <summary>
        /// Gets the grid filters.
        /// </summary>
        /// <value>
        /// The grid filters.
        /// </value>
        protected override Dictionary<IWbGridFilterTree, WbGridType> GridFilters
        {
            get
            {
                // The common variable filters are applied on every read, before the base
                // dictionary is returned.
                SetCommonVariableGridFilters();
                return base.GridFilters;
            }
        }
    }
}
