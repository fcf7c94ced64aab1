using System;
using System.Collections.Generic;
using System.Linq;

namespace SELDALOR.UI.Framework
{
    /// <summary>
    /// Describes an array property including its value range and display options. 
    /// </summary>
    public class IndexedPropDescriptor : PropDescriptor
    {
        #region Private members

        private Func<IList<IdentifiedValue>, Int32, IList<IdentifiedValue>> valueRangeXfm;
        private int maxIndex = Int32.MaxValue;

        #endregion

        /// <summary>
        /// Initializes a new <c>IndexedPropDescriptor</c> instance.
        /// </summary>
        /// <param name="presenter">The presenter to use for values.</param>
        /// <param name="rawValueType">The property type.</param>
        protected IndexedPropDescriptor(PresenterBase presenter, Type rawValueType)
            : base(presenter, rawValueType)
        {
        }

        public Int32 MaxIndex
        {
            get
            {
                // When GetMaxIndex is set, every read calls it and overwrites the stored value, so
                // the setter matters only without it.
                if (GetMaxIndex != null)
                {
                    maxIndex = GetMaxIndex();
                }
                return maxIndex;
            }
            set
            {
                maxIndex = value;
            }
        }
        
        public Func<Int32> GetMaxIndex
        {
            get;
            set;
        }

        /// <summary>
        /// A value range transformer function. When supplied this gets called
        /// every time the value range is retrieved.
        /// </summary>
        public Func<IList<IdentifiedValue>, Int32, IList<IdentifiedValue>> ValueRangeXfm
        {
            get
            {
                return valueRangeXfm;
            }
            set
            {
                // Only a different delegate raises the range-changed event. Assigning the same one
                // again is silent.
                if (value != valueRangeXfm)
                {
                    valueRangeXfm = value;
                    OnValueRangeChanged(EventArgs.Empty);
                }
            }
        }

        public void ValidateIndex(Int32 index)
        {
            // Both bounds are inclusive. With MaxIndex 3, indices 0 to 3 are valid.
            if (index < 0 || index > MaxIndex)
            {
                throw new ArgumentOutOfRangeException("index", index, String.Format("Index must be in the range [0, {0}].", MaxIndex));
            }
        }

        /// <summary>
        /// Fetches the value range for a given runtime index.
        /// </summary>
        public IList<IdentifiedValue> GetValueRange(Int32 index)
        {
            ValidateIndex(index);

            // Construct a value range with the proper index.
            IList<IdentifiedValue> valueRange = new List<IdentifiedValue>();

            IList<IdentifiedValue> rawValueRange = null;

            if (ValueRangeXfm != null)
            {
                // The transformer gets the base range and the index. A null result yields an empty
                // list.
                rawValueRange = ValueRangeXfm(ValueRange, index);
            }
            else
            {
                rawValueRange = ValueRange;
            }

            if (rawValueRange != null)
            {
                foreach (IdentifiedValue iv in rawValueRange)
                {
                    // Fresh entries are bound to this descriptor and index, so the shared
                    // ValueRange entries are never handed out. Their shown text becomes an
                    // explicit StringRepresentation.
                    valueRange.Add(new IdentifiedValue(this, index, iv.Value)
                    {
                        StringRepresentation = iv.StringRepresentation
                    });
                }
            }

            return valueRange;
        }

        public override String ToString()
        {
            String basestr = ID != null ? ID.ToString() : Text != null ? Text : GetType().Name;
            // Example: an ID shown as "Speed" with MaxIndex 3 prints "Speed [0..3]".
            return String.Format("{0} [0..{1}]", basestr, MaxIndex);
        }
    }

    /// <summary>
    /// Provides a typed interface for <c>IndexedPropDescriptors</c>.
    /// </summary>
    /// <typeparam name="T">The type for this property description.</typeparam>
    public class IndexedPropDescriptor<T> : IndexedPropDescriptor
    {
        /// <summary>
        /// Initializes a new <c>IndexedPropDescriptor</c> instance.
        /// </summary>
        /// <param name="presenter">The presenter to use for values.</param>
        public IndexedPropDescriptor(PresenterBase presenter)
            : base(presenter, typeof(T))
        {
            this.Presenter = presenter;
            this.RawValueType = typeof(T);
            // Int32.MaxValue leaves the index range open above until GetMaxIndex or MaxIndex
            // narrows it.
            this.MaxIndex = Int32.MaxValue;
        }

        public void SetDefaultValue(T rawValue)
        {
            IdentifiedValue def = null;

            // If ValueRange exists and contains rawValue, use that instead.
            if (ValueRange != null)
            {
                // Reuses the matching range entry, so the default keeps its display text.
                def = ValueRange.FirstOrDefault(iv => iv != null && iv.Value.Equals(rawValue));
            }

            // If we still don't have a value, construct one.
            if (def == null)
            {
                def = new IdentifiedValue(this, rawValue);
            }

            // Set the default value.
            DefaultValue = def;
        }

        public void SetValueRange(params T[] objects)
        {
            List<IdentifiedValue> values = new List<IdentifiedValue>();

            foreach (T value in objects)
            {
                values.Add(new IdentifiedValue(this, value));
            }

            // Replaces the whole range. The entries carry DefaultIndex, since GetValueRange
            // attaches indices later.
            ValueRange = values;
        }

        public void SetValueRange(IEnumerable<T> objects)
        {
            List<IdentifiedValue> values = new List<IdentifiedValue>();

            foreach (T value in objects)
            {
                values.Add(new IdentifiedValue(this, value));
            }

            ValueRange = values;
        }

        /// <summary>
        /// Fetches the current property value.
        /// </summary>
        /// <returns>The current property value.</returns>
        public T GetCurrValue(Int32 index)
        {
            // With no default set, default(T) is passed. Otherwise the default's raw value must be
            // castable to T.
            return Presenter.GetValue(
                this,
                index,
                DefaultValue != null ? (T)(DefaultValue.Value) : default(T)
                );
        }
    }
}
