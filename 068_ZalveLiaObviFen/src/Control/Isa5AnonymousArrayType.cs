/*
 * Implements an unnamed array data type whose dimensions and per-element fields are built lazily.
 * Dimensions come from the subclass's GetInitialArrayDimensions the first time ArrayDimensions is
 * read, and the ListChanged and PropertyChanged handlers are attached at that moment. Fields hold
 * one entry per array element, sized from the product of all dimension sizes. Fields are resized
 * whenever a dimension or the dimension list changes, but only after Fields has been read once.
 * The element type is set through a feature-checked property that re-subscribes to the new type
 * and notifies every field. The CRC and its source text are derived from the element type and the
 * dimension bounds.
 */
using ZalveLia.Acf.Control;
using System;
using System.Linq;
using System.Collections.Generic;
namespace ZalveLia.ObviFen.Control
{
    using Acf;

    public abstract class Isa5AnonymousArrayType
        : Isa5DataType
        , IIsa5ArrayType
    {
        /// <summary>
        /// Stays null until an element type is assigned; IsElementDataTypeInitialized reports
        /// exactly this.
        /// </summary>
        private Acf.Control.IAcfDataType _elementDataType;
        private IAcfCollection<Acf.Control.IAcfArrayDimension> _arrayDimensions;
        private IAcfCollection<Acf.Control.IAcfField> _fields;

        protected abstract IEnumerable<Acf.Control.IAcfArrayDimension> GetInitialArrayDimensions();

        public bool IsElementDataTypeInitialized()
        {
            return this._elementDataType != null;
        }

        /// <summary>
        /// Child collections are disposed only on an explicit dispose, but all references are
        /// cleared in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Isa5Element.DisposePart(this._arrayDimensions);
                Isa5Element.DisposePart(this._fields);
            }

            this._arrayDimensions = null;
            this._fields = null;
            this._elementDataType = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// The name cannot be changed: setting it does nothing and GetNameCore always returns an
        /// empty string.
        /// </summary>
        protected override void SetNameCore(string newName)
        {
        }

        /// <summary>
        /// The CRC is taken entirely from the element type, which must already be set and must
        /// implement IIsa5CRC for the cast to succeed.
        /// </summary>
        protected override int GetCRCCore()
        {
            return ((IIsa5CRC)this._elementDataType).CRC;
        }

        protected Isa5AnonymousArrayType() { }

        /// <summary>
        /// For dimensions [1..10][0..3], the loop yields "[1..10][0..3]", and the element type's
        /// CRC source is appended after it. The dimension collection is locked while it is
        /// enumerated.
        /// </summary>
        protected override string MakeArrayTypeCRCSource()
        {
            var result = String.Empty;

            lock (ArrayDimensions.SyncRoot)
            {
                result =
                    ArrayDimensions.Aggregate(result,
                    (current, dimension) =>
                    {
                        return current +
                            String.Format("[{0}..{1}]", dimension.Lower, dimension.Upper);
                    });
            }

            return String.Format("{0}{1}", result, ((IIsa5CRC)ElementDataType).MakeCRCSource());
        }

        /// <summary>
        /// This runs only on the first read of ArrayDimensions, so the event handlers are attached
        /// once. They filter by sender because they also see events from other sources.
        /// </summary>
        private IAcfCollection<Acf.Control.IAcfArrayDimension> InitializeArrayDimensions()
        {
            this._arrayDimensions = new Isa5ArrayDimensionCollection(this.GetInitialArrayDimensions());
            PostInitializeChild(this._arrayDimensions);
            this.ListChanged += this.Isa5AnonymousArrayType_ListChanged;
            this.PropertyChanged += this.Isa5AnonymousArrayType_PropertyChanged;

            return this._arrayDimensions;
        }

        /// <summary>
        /// The target count is the total size measured from the first dimension, which is the
        /// product of every dimension. Fields are added or removed only at the end. For example,
        /// with 3 fields and one dimension [0..4], diff is 2 and fields with ids 3 and 4 are added;
        /// changing the dimension to [0..1] gives diff -3, and indexes 4, 3 and 2 are removed.
        /// _fields must already exist.
        /// </summary>
        private void UpdateArrayFields()
        {
            var elementCount =
                ArrayDimensions.Any() ?
                    GetDimensionTotalSize(ArrayDimensions.First()) :
                    0;

            var diff = elementCount - _fields.Count();

            if (diff > 0)
            {
                var id = _fields.Count;
                for (; diff > 0; --diff)
                {
                    var field = new Isa5ArrayField(this, id);
                    _fields.Add(field);
                    ++id;
                }
                return;
            }
                
            if(diff < 0)
            {
                var id = _fields.Count - 1;
                for (; diff < 0; ++diff)
                {
                    _fields.RemoveAt(id);

                    --id;
                }
            }
        }

        /// <summary>
        /// Does nothing until Fields has been created.
        /// </summary>
        private void NotifyArrayFields(String propertyName)
        {
            if (this._fields == null)
                return;

            foreach (Isa5ArrayField field in this._fields)
            {
                field.OnArrayTypePropertyChanged(propertyName);
            }
        }

        #region IIsa5AnonymousArrayType Members

        /// <summary>
        /// The kind is always Array and cannot be reassigned.
        /// </summary>
        public override Acf.Control.AcfStandardDataType StandardDataType
        {
            get { return AcfStandardDataType.Array; }
            set { throw new InvalidOperationException(); }
        }

        public override int MemoryLength
        {
            get { return 0; }
        }

        protected override String GetNameCore()
        {
            return String.Empty;
        }

        /// <summary>
        /// Always null; assigned values are ignored.
        /// </summary>
        public ZalveLia.ObviFen.Control.Iec61131.IIsa5Library ElementLibrary
        {
            get
            {
                return null;
            }
            set
            {

            }
        }

        /// <summary>
        /// Multiplies the sizes from the given dimension through the last one. A dimension with
        /// Upper below Lower is skipped, which counts it as 1. For [1..3][0..4], the total from the
        /// first dimension is 3*5=15 and from the second is 5. A dimension not in the list throws
        /// ArgumentException.
        /// </summary>
        public long GetDimensionTotalSize(Acf.Control.IAcfArrayDimension dimension)
        {
            lock (base.SyncRoot)
            {
                if (!this.ArrayDimensions.Contains(dimension))
                {
                    throw new ArgumentException("specified dimension is not part the dimensions of the data type.");
                }

                int startIndex = this.ArrayDimensions.IndexOf(dimension);

                long total = 1;
                for (; startIndex < this.ArrayDimensions.Count; startIndex++)
                {
                    if (this.ArrayDimensions[startIndex].Upper >= this.ArrayDimensions[startIndex].Lower)
                    {
                        total *= (this.ArrayDimensions[startIndex].Upper + 1) - this.ArrayDimensions[startIndex].Lower;
                    }
                }

                return total;
            }
        }

        /// <summary>
        /// When there are more existing dimensions than ranges, all of them are removed, not just
        /// the surplus. For example, 3 dimensions and 2 ranges end with 2 new dimensions, while 2
        /// dimensions and 3 ranges keep both and add 1. Bounds are then copied index by index. Each
        /// change raises list or property events that resize Fields.
        /// </summary>
        public virtual void UpdateDimensions(IAcfRange[] ranges)
        {
            if (this.ArrayDimensions.Count() > ranges.Length)
            {
                while (this.ArrayDimensions.Count() > 0)
                {
                    this.ArrayDimensions.RemoveAt(this.ArrayDimensions.Count() - 1);
                }
            }

            var newDimensionCount = ranges.Length - this.ArrayDimensions.Count();
            if (newDimensionCount > 0)
            {
                while (newDimensionCount-- > 0)
                {
                    this.ArrayDimensions.Add(this.CreateArrayDimension());
                }
            }

            for (int i = 0; i < ranges.Length; i++)
            {
                this.ArrayDimensions[i].Lower = ranges[i].Lower;
                this.ArrayDimensions[i].Upper = ranges[i].Upper;
            }
        }

        public virtual Acf.Control.IAcfDataType ElementDataType
        {
            get
            {
                return this._elementDataType;
            }
            set
            {
                // If the feature is refused, the assignment is dropped silently with no exception.
                if(!this.DemandFeature("SetElementDataType",
                    Acf.Control.AcfControlFeatures.EditDataType, Acf.Core.Rights.AcfFeatureArgs.Empty))
                {
                    return;
                }

                // Only the swap happens under the lock. Notifications are raised afterwards, and
                // only when the type actually changed.
                lock (base.SyncRoot)
                {
                    if (!this.SetElementDataType(value))
                    {
                        return;
                    }
                }

                this.NotifyPropertiesChanged();

                // to capture the change on the array type element data type.
                this.NotifyArrayFields("ElementDataType");
            }
        }

        /// <summary>
        /// Null throws ArgumentNullException. The same instance returns false, so no notification
        /// is raised. Otherwise the old type is unsubscribed before the new one is subscribed.
        /// </summary>
        private bool SetElementDataType(Acf.Control.IAcfDataType dataType)
        {
            if (dataType == null)
            {
                throw new ArgumentNullException(
                    ZalveLia.ObviFen.Globalization.Validation.InvalidDataTypeException);
            }

            if (this._elementDataType == dataType)
            {
                return false;
            }

            if (this._elementDataType != null)
            {
                this.UnsubscribeFromComponent(this._elementDataType);
            }

            this._elementDataType = dataType;

            SubscribeToComponent(this._elementDataType);

            DeferPropertyChanged("ElementDataType");

            return true;
        }

        public IAcfCollection<Acf.Control.IAcfArrayDimension> ArrayDimensions
        {
            get
            {
                // The first read creates the dimensions and attaches the change handlers.
                return this._arrayDimensions ?? this.InitializeArrayDimensions();
            }
        }

        public Acf.Control.IAcfArrayDimension CreateArrayDimension()
        {
            return (Acf.Control.IAcfArrayDimension)CreatePart(typeof(Acf.Control.IAcfArrayDimension));
        }

        public IAcfCollection<Acf.Control.IAcfField> Fields
        {
            get
            {
                // Creating fields sizes them immediately, which may also trigger the lazy creation
                // of ArrayDimensions.
                return _fields ?? InitializeArrayFields();
            }
        }

        private IAcfCollection<Acf.Control.IAcfField> InitializeArrayFields()
        {
            this._fields = new Isa5ArrayFieldCollection();
            UpdateArrayFields();
            PostInitializeChild(this._fields);
            return this._fields;
        }

        public Acf.Control.IAcfField CreateField()
        {
            return new Isa5ArrayField(this);
        }
        #endregion

        #region Isa5AnonymousArrayType Members

        /// <summary>
        /// Uses the element type's link only when that type is an IIsa5DataType; otherwise the link
        /// is an empty string.
        /// </summary>
        public override string HelpLink
        {
            get
            {
                if (this.ElementDataType == null)
                {
                    return string.Empty;
                }

                if (this.ElementDataType as IIsa5DataType != null)
                {
                    return ((IIsa5DataType)this.ElementDataType).HelpLink;
                }

                return String.Empty;
            }
        }

        public override Acf.Core.Authoring.AcfHelpLinkFormat HelpLinkFormat
        {
            get { return Acf.Core.Authoring.AcfHelpLinkFormat.Plain; }
        }

        /// <summary>
        /// Reacts only to dimensions owned by this type. Any property change re-syncs the fields,
        /// and only when Fields exists.
        /// </summary>
        void Isa5AnonymousArrayType_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender is IAcfArrayDimension && ((IAcfArrayDimension)sender).Parent == this)
            {
                this.OnArrayDimensionChanged(e);
            }
        }

        /// <summary>
        /// Ignores list events whose sender is not this type's own dimension collection.
        /// </summary>
        void Isa5AnonymousArrayType_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            if (sender == this._arrayDimensions)
            {
                this.OnArrayDimensionsChanged(e);
            }
        }

        private void OnArrayDimensionChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (this._fields == null)
            {
                return;
            }

            UpdateArrayFields();

            NotifyPropertyChanged("Fields");
        }

        private void OnArrayDimensionsChanged(System.ComponentModel.ListChangedEventArgs e)
        {
            // The Isa5OrderedElement.SetOrder call runs only for added or changed items at
            // e.NewIndex; removals and resets skip it but still resize the fields.
            if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded ||
                e.ListChangedType == System.ComponentModel.ListChangedType.ItemChanged)
            {
                Isa5OrderedElement.SetOrder(
                    _arrayDimensions.BindingList, e.NewIndex, _arrayDimensions.SyncRoot);
            }

            if (this._fields != null)
            {
                UpdateArrayFields();
                NotifyPropertyChanged("Fields");
            }
        }
        #endregion
    }
}
