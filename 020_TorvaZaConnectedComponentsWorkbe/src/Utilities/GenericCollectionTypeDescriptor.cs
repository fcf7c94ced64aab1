/*
 * Wraps a List<T> so that tools reading properties through TypeDescriptor, such as a property
 * grid, see one read-only property per element instead of the list's own members. GetProperties
 * builds a fresh descriptor for every index on each call. Each GenericCollectionPD keeps the
 * collection and its index, so values are read from the list at the moment they are asked for. The
 * other ICustomTypeDescriptor members pass straight through to the default reflection-based
 * TypeDescriptor answers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    [Serializable]
    public class GenericCollectionTypeDescriptor<T> : List<T>, ICustomTypeDescriptor
    {
        // Constructors
        public GenericCollectionTypeDescriptor()
        {
        }

        /// <summary>
        /// Copies the given list's elements into this collection through the List&lt;T&gt;
        /// constructor.
        /// </summary>
        public GenericCollectionTypeDescriptor(List<T> list)
            : base(list)
        {
        }

        public String GetClassName()
        {
            // The true argument tells TypeDescriptor to skip this object's own
            // ICustomTypeDescriptor implementation; without it the call would come back here and
            // recurse. The same holds for every pass-through method below.
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public String GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // The collection itself owns every element property, which matches GetValue reading
            // from the stored collection rather than from the component passed in.
            return this;
        }

        // Called to get the properties of a type
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored, so filtered and unfiltered requests get the same
            // element properties.
            return GetProperties();
        }

        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);

            // An empty list yields an empty collection; three elements yield properties named #0,
            // #1 and #2.
            for(int i = 0; i < Count; i++)
            {
                GenericCollectionPD<T> pd = new GenericCollectionPD<T>(this, i);
                pdc.Add(pd);
            }

            return pdc;
        }
    }

    // Implements a simple custom property descriptor
    public class GenericCollectionPD<T> : PropertyDescriptor
    {
        private GenericCollectionTypeDescriptor<T> collection = null;
        private int index = -1;

        /// <summary>
        /// The base name is "#" plus the index, the same string Name returns, and no attributes are
        /// passed to the base.
        /// </summary>
        public GenericCollectionPD(GenericCollectionTypeDescriptor<T> coll, int idx)
            : base("#" + idx.ToString(), null)
        {
            this.collection = coll;
            this.index = idx;
        }

        public override AttributeCollection Attributes
        {
            get { return new AttributeCollection(null); }
        }

        public override bool CanResetValue(object component)
        {
            return true;
        }

        public override Type ComponentType
        {
            get { return this.collection.GetType(); }
        }

        public override string DisplayName
        {
            // Pads the index to at least two digits: index 3 shows as "UP Module: 03", index 12 as
            // "UP Module: 12".
            get { return "UP Module: " + this.index.ToString("d2"); }
        }

        public override string Description
        {
            get { return "This is a description for: " + this.DisplayName; }
        }

        public override object GetValue(object component)
        {
            // Reads the element at the stored index at call time. A list changed since
            // GetProperties shows its current element at that index, and a list now shorter than
            // the index makes the indexer throw.
            return this.collection[this.index];
        }

        public override bool IsReadOnly
        {
            get { return true; }
        }

        public override string Name
        {
            get { return "#" + this.index.ToString(); }
        }

        public override Type PropertyType
        {
            // Uses the element's runtime type rather than T, so an element of a derived type is
            // reported as that type.
            get { return this.collection[this.index].GetType(); }
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }

        public override void SetValue(object component, object value)
        {
        }
    }
}
