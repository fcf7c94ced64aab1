/*
 * Wraps an IAcfDataType as a dictionary editor element, delegating name, type, access rights,
 * comment and viewpoint queries to the wrapped type set by Init. It also acts as its own type
 * descriptor, wrapping each reflected property in a viewpoint-aware descriptor that is built once
 * and cached. Fields are created lazily from a homologous field collection, kept in step through a
 * collection sync, and dropped by ResetFields when the wrapped type reports a "DataType" change,
 * so the next read rebuilds them. For array types, Dimension renders and rebuilds the dimension
 * list from lower..upper text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.PropertyDescriptors;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Viewpoints.Dictionary.TypeDescriptors;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Utilities;
using ZalveLia.Workbench.Aam.Dictionary;
using System.Diagnostics;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
    [DebuggerDisplay("{Name}")]
    [TypeDescriptionProvider(typeof(SingleTypeDescriptionProvider<DataTypeDescriptor, DataType>))]
    public class DataType : ServiceProviderElement, IWbGridOptionsProvider, ICustomTypeDescriptor, IAcfDataType, ITypeProxy
    {
        /// <summary>
        /// Built on the first GetProperties call and kept for the life of the object.
        /// </summary>
        private PropertyDescriptorCollection _customPropertyDescriptorsCollection;
        /// <summary>
        /// The wrapped data type; nearly every member reads through it, so Init must have set it
        /// before use.
        /// </summary>
        private IAcfDataType iSaElement;

        /// <summary>
        /// Null until first requested and again after ResetFields or disposal; GetFields recreates
        /// it on demand.
        /// </summary>
        private FieldCollectionBase _fields;
        /// <summary>
        /// Created in Init with the DictionaryEditor viewpoint; its Source and Target are attached
        /// when the fields are built and cleared when they are reset or disposed.
        /// </summary>
        private Isa5CollectionSync _fieldsSync;

        /// <summary>
        /// Filtros para agrupar los datos en el grid.
        /// </summary>
        protected override Dictionary<IWbGridFilterTree, WbGridType> GridFilters 
        {
            // Common variable filters are applied on every read before the base filters are
            // returned.
            get 
            {
                SetCommonVariableGridFilters();
                return base.GridFilters; 
            } 
        }

        #region ICustomTypeDescriptor Members

        public AttributeCollection GetAttributes()
        {
            return null;
        }

        public virtual string GetClassName()
        {
            return iSaElement.FullName;
        }

        public string GetComponentName()
        {
            return GetType().Name;
        }

        public TypeConverter GetConverter()
        {
            return null;
        }

        public EventDescriptor GetDefaultEvent()
        {
            return null;
        }

        /// <summary>
        /// Get the property descriptors. 
        /// </summary>
        public virtual PropertyDescriptor GetCustomPropertyDescriptor(object instance, PropertyDescriptor basePropertyDescriptor, string propertyName, string propertyDisplayName)
        {
            return new PropertyDescriptorElementViewPoint(instance, basePropertyDescriptor, propertyName, propertyDisplayName);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return null;
        }

        public object GetEditor(Type editorBaseType)
        {
            return null;
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return (EventDescriptorCollection)null;
        }


        public EventDescriptorCollection GetEvents()
        {
            return (EventDescriptorCollection)null;

        }



        /// <summary>
        /// The attributes argument is not used. Every property reflected from the runtime type is
        /// wrapped through GetCustomPropertyDescriptor, which subclasses can override; a
        /// non-PropertyDescriptor entry throws InvalidCastException.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {

            if (_customPropertyDescriptorsCollection == null)
            {
                var descriptors = new List<PropertyDescriptor>();
                PropertyDescriptorCollection standardProperties = TypeDescriptor.GetProperties(this.GetType());
                foreach (var prop in standardProperties)
                {
                    var descriptor = prop as PropertyDescriptor;
                    if (descriptor == null)
                        throw new InvalidCastException();

                    descriptors.Add(GetCustomPropertyDescriptor(this, descriptor, descriptor.Name, descriptor.DisplayName));
                }
                _customPropertyDescriptorsCollection = new PropertyDescriptorCollection(descriptors.ToArray());
            }
            return _customPropertyDescriptorsCollection;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties((Attribute[])null);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        #endregion

        /// <summary>
        /// Init stores the wrapped type, creates the field sync and sets the wrapped type as the
        /// alternate service provider.
        /// </summary>
        public DataType(IAcfDataType datatype)
        {
            Init(datatype);
        }

        public IAcfDataType GetDataType()
        {
            return iSaElement;
        }

        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            // Asking for the collections builds the field collection if it does not exist yet.
            yield return GetFields();
        }

        #region xvp
        protected override bool HasViewpointCore(Guid viewpoint)
        {
            return ((IAcfViewpointProvider)iSaElement).HasViewpoint(viewpoint);
        }

        protected override object GetViewpointCore(Guid viewpoint)
        {
            // A wrapped type with the Deleted status flag set exposes no viewpoints, whatever
            // other flags are present.
            if ((iSaElement.Status & AcfElementStatus.Deleted) == AcfElementStatus.Deleted)
                return null;

            return ((IAcfViewpointProvider)iSaElement).GetViewpoint(viewpoint);
        }


        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The sync is detached from both ends before the field collection is disposed and
                // dropped.
                if (_fieldsSync != null)
                {
                    _fieldsSync.Source = null;
                    _fieldsSync.Target = null;
                }

                if (_fields != null)
                {
                    _fields.Dispose();
                    _fields = null;
                }
            }

            base.Dispose(disposing);
        }

        #region IAcfDataType Members

        /// <summary>
        /// Does nothing when the fields were never built. Otherwise it detaches the sync, empties
        /// and unsubscribes from the collection and drops it, so the next GetFields call builds a
        /// fresh one from the homologous collection.
        /// </summary>
        public void ResetFields()
        {
            if (_fields == null)
                return;

            _fieldsSync.Source = null;
            _fieldsSync.Target = null;

            _fields.Clear();
            UnsubscribeFromComponent(_fields);
            _fields = null;
        }



        #endregion

        #region ISymbolicElement Members

        public virtual string Name
        {
            get
            {
                return iSaElement.Name;
            }
            set
            {
                iSaElement.Name = value;
            }
        }

        public override string Comment
        {
            // A deleted or unnamed wrapped type reports an empty comment instead of reading the
            // IAcfCommentedPart comment.
            get
            {
                if ((iSaElement.Status & AcfElementStatus.Deleted) == AcfElementStatus.Deleted || string.IsNullOrEmpty(iSaElement.Name))
                    return string.Empty;

                return GetCommentCore();
            }
            set
            {
                SetCommentCore(value);
            }
        }

        public virtual string TextElementType
        {
            get { return string.Empty; }
            set { throw new NotImplementedException(); }
        }

        [SRIsa5.Description("VariableDataTypeDescription")]
        [SRIsa5.DisplayName("VariableDataType")]
        [SRIsa5.Category("CategoryInfo")]
        public virtual IAcfDataType ElementType
        {
            get { return iSaElement; }
            set { throw new NotImplementedException(); }
        }

        public virtual string Dimension
        {
            // Non-array types give an empty string; an array with dimensions 0..9 and 1..3 gives
            // "0..9,1..3", with no brackets.
            get
            {
                var dimensions = string.Empty;

                if (iSaElement.StandardDataType != AcfStandardDataType.Array)
                    return dimensions;

                var elements = ((IAcfArrayType)iSaElement).ArrayDimensions;

                foreach (IAcfArrayDimension dim in elements)
                {
                    if (dimensions.Length > 0)
                        dimensions += ",";
                    dimensions += string.Format("{0}..{1}", dim.Lower, dim.Upper);
                }

                return dimensions;
            }
            // A null or empty value becomes "0..0", and a value equal to the current text changes
            // nothing, as does a non-array wrapped type. Existing dimensions are removed before
            // the text is parsed, so if parsing does not yield equal, non-empty start and end
            // lists the array is left without dimensions and no Dimension notification is raised.
            // Otherwise the new dimensions are added between changing and changed notifications.
            set
            {
                if (Dimension == value)
                    return;

                var safeValue = (string.IsNullOrEmpty(value)) ? "0..0" : value;
                if (safeValue == Dimension)
                    return;

                var ut = iSaElement as IAcfArrayType;
                if (ut == null)
                    return;

                if (safeValue.Length == 0)
                {
                    if (ut.ArrayDimensions.Count > 0)
                    {
                        RemoveDimensionRow();
                        return;
                    }
                }
                else
                    if (safeValue != Dimension && ut.ArrayDimensions.Count > 0)
                    {
                        RemoveDimensionRow();
                    }
                
                List<int> dimensionStart;
                List<int> dimensionEnd;

                ZalveLia.ObviFen.Utilities.DimensionParserUtilities.ParseDimension(safeValue, out dimensionStart, out dimensionEnd);
                // Starts and ends are paired by position, so both lists must be non-empty and of
                // equal length.
                if (dimensionStart != null && dimensionEnd != null && dimensionStart.Count > 0 && dimensionEnd.Count > 0 && dimensionStart.Count == dimensionEnd.Count)
                {
                    NotifyPropertyChanging("Dimension");
                    InitializeDimensionRow(dimensionStart, dimensionEnd);
                    NotifyPropertyChanged("Dimension");
                }
            }
        }

        /// <summary>
        /// Each start and end pair becomes one dimension created by the wrapped type acting as an
        /// IAcfPartFactory, parented to it, and all are added with a single AddRange; nothing
        /// happens when the wrapped type does not provide a dimension collection.
        /// </summary>
        private void InitializeDimensionRow(List<int> listStart, List<int> listEnd)
        {
            var arrayType = iSaElement as IAcfArrayDimensionCollectonProvider;

            if (arrayType != null)
            {
                IAcfArrayDimension tmpArraydimension;
                var arrayDimensionList = new List<IAcfArrayDimension>();
                for (var i = 0; i < listStart.Count; i++)
                {
                    tmpArraydimension = (IAcfArrayDimension)((IAcfPartFactory)iSaElement).CreatePart(typeof(IAcfArrayDimension));

                    tmpArraydimension.Parent = iSaElement;
                    tmpArraydimension.Lower = listStart[i];
                    tmpArraydimension.Upper = listEnd[i];
                    arrayDimensionList.Add(tmpArraydimension);

                }

                arrayType.ArrayDimensions.AddRange(arrayDimensionList);

            }
        }

        /// <summary>
        /// Removes the first dimension through the binding list until the collection read at the
        /// start is empty, so the loop relies on each removal shrinking that collection.
        /// </summary>
        private void RemoveDimensionRow()
        {
            var elements = ((IAcfArrayType)iSaElement).ArrayDimensions;

            while (elements.Count != 0)
            {
                var arrDim = elements[0];
                ((IAcfArrayType)iSaElement).ArrayDimensions.BindingList.Remove(arrDim);
            }
        }

        protected override string GetCommentCore()
        {
            return ((IAcfCommentedPart)iSaElement).Comment;
        }

        protected override void SetCommentCore(string comment)
        {
            // A null comment is stored as an empty string.
            if (comment == null)
            {
                comment = string.Empty;
            }

            ((IAcfCommentedPart)iSaElement).Comment = comment;
        }



        #endregion

        private AcfReadWriteAccess GetAccessRigthsCore()
        {
            return iSaElement.AccessRights;
        }

        #region IIsa5DataType Members

        public virtual AcfStandardDataType StandardDataType
        {
            get
            {
                return iSaElement.StandardDataType;
            }
        }

        /// <summary>
        /// The base type has no string size: reads are empty and writes are ignored; ArrayType
        /// overrides both.
        /// </summary>
        public virtual string StringSize
        {
            get { return string.Empty; }
            set {  }
        }

        bool IAcfDataType.IsComplexType
        {
            get { return iSaElement.IsComplexType; }
        }

        AcfStandardDataType IAcfDataType.StandardDataType
        {
            get
            {
                return iSaElement.StandardDataType;
            }
            set { iSaElement.StandardDataType = value; }
        }



        int IAcfDataType.MemoryLength
        {
            get { return iSaElement.MemoryLength; }
        }

        #endregion

        #region INamedPart Members

        public virtual AcfReadWriteAccess AccessRights
        {
            get { return GetAccessRigthsCore(); }
        }

        string IAcfNamedPart.Name
        {
            get
            {
                return iSaElement.Name;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IAcfNamedPart.FullName
        {
            get { return iSaElement.FullName; }
        }

        #endregion

        #region IIsa5Initialized Members

        IAcfValue IAcfInitializedData.InitialValue
        {
            get
            {
                return iSaElement.InitialValue;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        /// <summary>
        /// Returns the cached field collection or builds it on first use.
        /// </summary>
        public FieldCollectionBase GetFields()
        {
            return _fields ?? InitializeFields();
        }

        public IAcfCollection<IAcfField> Fields
        {
            get { return GetFields(); }
        }

        public virtual FieldCollectionBase Items
        {
            get { return GetFields(); }
        }

        /// <summary>
        /// The collection is created and registered as a child first; then the sync's Source
        /// becomes a new Aam viewpoint sync over the homologous collection and its Target the new
        /// fields.
        /// </summary>
        private FieldCollectionBase InitializeFields()
        {
            _fields = CreateInitialFields();

            PostInitializeChild(_fields);

            _fieldsSync.Source = new ViewpointCollectionSync(GetHomologousFieldCollection(), _fieldsSync, AcfViewpoint.Aam);
            _fieldsSync.Target = _fields;

            return _fields;
        }

        /// <summary>
        /// The factory-made collection subscribes to the homologous collection and is seeded with
        /// the DictionaryEditor viewpoint of each homologous field; AddRange is skipped when there
        /// are none.
        /// </summary>
        protected virtual FieldCollectionBase CreateInitialFields()
        {
            var fields = FactoryUtilities.GetViewpointCollectionFromFactory<FieldCollectionBase>(this, AcfViewpoint.DictionaryEditor);
            fields.SubscribeToHomologousCollection(GetHomologousFieldCollection());

            var initialFields = GetInitialFields();
            if (initialFields.Any())
                fields.AddRange(initialFields);
            return fields;
        }

        protected virtual IEnumerable<IAcfField> GetInitialFields()
        {
            var collection = GetHomologousFieldCollection();
            // With no homologous collection the sequence is empty; each field's DictionaryEditor
            // viewpoint must be an IAcfField or the cast throws when the sequence is enumerated.
            return collection != null ? collection.Select(field => (IAcfField)((IAcfViewpointProvider)field).GetViewpoint(AcfViewpoint.DictionaryEditor)) : Enumerable.Empty<IAcfField>();
        }

        /// <summary>
        /// The base has no homologous field collection, so a plain data type starts with no fields;
        /// derived types can supply one.
        /// </summary>
        protected virtual IAcfCollection<IAcfField> GetHomologousFieldCollection()
        {
            return default(IAcfCollection<IAcfField>);
        }

        public virtual IAcfField CreateField()
        {
            throw new NotImplementedException();
        }

        public int Index
        {
            get { return default(Int32); }
        }

        /// <summary>
        /// A "DataType" change drops the field collection so it is rebuilt against the new type on
        /// the next read, then the change is relayed.
        /// </summary>
        protected virtual void OnHomologousPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DataType")
                ResetFields();

            RelayPropertyChanged(e);
        }

        /// <summary>
        /// Transfiere la notificación de cambio realizado en el viewpoint AAM.
        /// </summary>
        /// <param name="e">Nombre de la propiedad actualizada.</param>
        private void RelayPropertyChanged(PropertyChangedEventArgs e)
        {
            // Aam names map onto editor names: "DataType" is raised as "ElementType",
            // "ElementDataType" as "TextElementType", and any other name passes through unchanged.
            switch (e.PropertyName)
            {
                case "DataType":
                    NotifyPropertyChanged("ElementType");
                    break;
                case "ElementDataType":
                    NotifyPropertyChanged("TextElementType");
                    break;
                default:
                    NotifyPropertyChanged(e.PropertyName);
                    break;
            }            
        }

        /// <summary>
        /// A null argument or one that is not an IAcfDataType throws ArgumentNullException; a valid
        /// one replaces the wrapped type and the field sync.
        /// </summary>
        public virtual void Init(object component)
        {
            var valueAsDataType = component as IAcfDataType;
            if (valueAsDataType == null)
                throw new ArgumentNullException("component");
            Init(valueAsDataType);
        }


        private void Init(IAcfDataType datatype)
        {
            // The field sync exists before any fields do, since InitializeFields assigns its
            // Source and Target.
            this._fieldsSync = new ViewpointCollectionSync(AcfViewpoint.DictionaryEditor);
            this.iSaElement = datatype;
            AlternateServiceProvider = datatype;
        }
    }
}
