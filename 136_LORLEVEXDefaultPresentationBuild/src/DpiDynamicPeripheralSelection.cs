using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System.Windows;

namespace LORLEVEX.DefaultPresentationBuilders
{
    /// <summary>
    ///     The implementation that is used for <see cref="IDynamicPeripheralSelection"/> in this presentation layer.
    /// </summary>
    public class DpiDynamicPeripheralSelection : IDynamicPeripheralSelection
    {
        /// <summary>
        ///     Gets the value of this selection.
        /// </summary>
        public uint Value { get; private set; }

        /// <summary>
        ///     Gets the param where this selection is located.
        /// </summary>
        public ushort Parameter { get; private set; }

        /// <summary>
        ///     Gets the string for this value.
        /// </summary>
        public string String { get; private set; }

        /// <summary>
        ///     Returns true if this parameter is read-only.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        /// <summary>
        ///     Creates a new selection
        /// </summary>
        /// <param name="value"></param>
        /// <param name="parameter"></param>
        /// <param name="stringValue"></param>
        /// <param name="isReadOnly"></param>
        public DpiDynamicPeripheralSelection(uint value, ushort parameter, string stringValue, bool isReadOnly)
        {
            Value = value;
            Parameter = parameter;
            String = stringValue;
            IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// Compares by value through Equals, so two null operands are equal.
        /// </summary>
        public static bool operator ==(DpiDynamicPeripheralSelection first, DpiDynamicPeripheralSelection second)
        {
            return Equals(first, second);
        }

        public static bool operator !=(DpiDynamicPeripheralSelection first, DpiDynamicPeripheralSelection second)
        {
            return !Equals(first, second);
        }


        public override bool Equals(object obj)
        {
            return Equals(obj as DpiDynamicPeripheralSelection);
        }

        /// <summary>
        /// Hashes the same four fields Equals compares, keeping equal selections in the same hash
        /// bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(Value, Parameter, String, IsReadOnly);
        }

        public virtual bool Equals(DpiDynamicPeripheralSelection other)
        {
            // A subclass instance never equals a base instance, even with the same fields.
            if (other.IsNull() || GetType() != other.GetType())
            {
                return false;
            }
            // Two selections are equal only when value, parameter, display string and read-only
            // flag all match.
            return Value == other.Value
               && Parameter == other.Parameter
               && String == other.String
               && IsReadOnly == other.IsReadOnly;
        }
    }
}
