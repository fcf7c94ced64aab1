/*
 * Describes which values of a comparable type are acceptable: any value, a single value held in
 * Min, or an inclusive Min to Max span. IsInRange tests one value against that rule, and
 * GetLegalValues filters a caller's candidate list by the same rule. Setters fail once the object
 * is frozen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Node
{
    internal class NodeCatalogValueRange<T> : FreezableBase where T : IComparable<T>, IEquatable<T>
    {
        private RangeType m_rangeType;
        private T m_min;
        private T m_max;

        public RangeType RangeType
        {
            get => this.m_rangeType;
            set
            {
                base.FailIfImmutable();
                // Only the three known kinds are stored; any other enum value throws and leaves
                // the current kind unchanged.
                switch (value)
                {
                    case RangeType.Any:
                    case RangeType.Value:
                    case RangeType.MinMax:
                        this.m_rangeType = value;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException(nameof(value));
                }
            }
        }
        public T Min
        {
            get => this.m_min;
            set
            {
                base.FailIfImmutable();
                this.m_min = value;
            }
        }
        public T Max
        {
            get => this.m_max;
            set
            {
                base.FailIfImmutable();
                this.m_max = value;
            }
        }

        public override IFreezable CloneUnfrozen()
        {
            return new NodeCatalogValueRange<T>
            {
                RangeType = this.RangeType,
                Min = this.Min,
                Max = this.Max
            };
        }

        public bool IsInRange(T value)
        {
            switch (this.RangeType)
            {
                case RangeType.Any:
                    return true;
                case RangeType.Value:
                    // Max is ignored for a single value.
                    return value.Equals(this.Min);
                case RangeType.MinMax:
                    // Both ends are inclusive: with Min 2 and Max 5, the values 2 and 5 match and
                    // 6 does not.
                    return (value.CompareTo(this.Min) >= 0 && value.CompareTo(this.Max) <= 0);
                default:
                    return false;
            }
        }

        public IEnumerable<T> GetLegalValues(IEnumerable<T> availableValues)
        {
            switch (this.RangeType)
            {
                case RangeType.Any:
                    // The caller's sequence is returned as is, not copied.
                    return availableValues;
                default:
                    return GetNotAnyLegalValues(availableValues);
            }
        }

        /// <summary>
        /// This is an iterator, so filtering runs only when the result is enumerated, runs again on
        /// each enumeration, and keeps the caller's order.
        /// </summary>
        private IEnumerable<T> GetNotAnyLegalValues(IEnumerable<T> availableValues)
        {
            switch (RangeType)
            {
                case RangeType.Value:
                    // Min is yielded once even if it appears several times in the input.
                    if (availableValues.Contains(this.Min))
                    {
                        yield return this.Min;
                    }
                    break;

                case RangeType.MinMax:
                    foreach (var availableValue in availableValues)
                    {
                        // Example: with Min 2 and Max 5, the input 1, 2, 3, 5, 6 yields 2, 3, 5.
                        if (availableValue.CompareTo(this.Min) < 0 ||
                            availableValue.CompareTo(this.Max) > 0)
                        {
                            continue;
                        }

                        yield return availableValue;
                    }
                    break;
            }
        }
    }
}
