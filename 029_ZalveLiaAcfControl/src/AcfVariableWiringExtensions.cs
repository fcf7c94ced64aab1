using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// What the I/O wiring editor (366) asks of a variable, its type and its channel: its full name, whether it is
    /// an array and how many channels it spans, and the direct variables (channels) it is wired to.
    /// </summary>
    public static class AcfVariableWiringExtensions
    {
        private static readonly Regex ElementAccess = new Regex(@"\[\s*(-?\d+)\s*\]\s*$");

        /// <summary>
        /// The name of the variable behind the names of the variables it is a member of: "Motor.Speed".
        /// </summary>
        public static string GetFullName(this IAcfVariable variable)
        {
            var names = new List<string> { variable.Name };
            for (var parent = variable.Parent as IAcfVariable; parent != null; parent = parent.Parent as IAcfVariable)
            {
                names.Insert(0, parent.Name);
            }

            return string.Join(".", names);
        }

        /// <summary>
        /// An array type is one whose standard type is Array: a model's type may offer the array interface for any
        /// definition (068's definition types do).
        /// </summary>
        public static bool IsAnArray(this IAcfVariable variable)
        {
            return variable != null && variable.DataType is IAcfArrayType && variable.DataType.StandardDataType == AcfStandardDataType.Array;
        }

        /// <summary>
        /// The number of elements of all dimensions: ARRAY[1..4] has 4, ARRAY[0..1, 0..2] has 6.
        /// </summary>
        public static int GetNumberOfArrayElements(this IAcfArrayType arrayType)
        {
            int count = 1;
            foreach (IAcfArrayDimension dimension in arrayType.ArrayDimensions)
            {
                count *= (int)(dimension.Upper - dimension.Lower + 1);
            }

            return count;
        }

        /// <summary>
        /// The standard type of the variable, or of its elements for an array: what one channel holds.
        /// </summary>
        public static AcfStandardDataType GetStandardDataType(this IAcfVariable variable)
        {
            IAcfDataType dataType = variable.DataType;
            if (variable.IsAnArray() && ((IAcfArrayType)dataType).ElementDataType != null)
            {
                dataType = ((IAcfArrayType)dataType).ElementDataType;
            }

            return dataType == null ? AcfStandardDataType.Unknown : dataType.StandardDataType;
        }

        public static bool IsStandardDataTypeEqual(this IAcfDataType dataType, IAcfVariable variable)
        {
            return dataType != null && dataType.StandardDataType == variable.GetStandardDataType();
        }

        /// <summary>
        /// The names of the channels the variable is wired to: its channel, and for an array the channels that
        /// follow, one an element, numbered on from the last part of the address ("%IX1.2" then "%IX1.3", ...).
        /// None when it is not wired. A last part that is no number throws FormatException or OverflowException.
        /// </summary>
        public static IEnumerable<string> GetDirectVariableNames(this IAcfVariable variable)
        {
            IAcfPartialDirectVariable channel = variable.Channel;
            if (channel == null)
            {
                return Enumerable.Empty<string>();
            }

            if (!variable.IsAnArray())
            {
                return new[] { channel.Name };
            }

            string name = channel.Name;
            int dot = name.LastIndexOf('.');
            string prefix = name.Substring(0, dot + 1);
            int first = int.Parse(name.Substring(dot + 1), NumberStyles.None, CultureInfo.InvariantCulture);
            int count = ((IAcfArrayType)variable.DataType).GetNumberOfArrayElements();
            return Enumerable.Range(0, count).Select(i => prefix + checked(first + i).ToString(CultureInfo.InvariantCulture)).ToList();
        }

        /// <summary>
        /// The variable of the provider that is wired to this channel, itself or as an element of an array.
        /// </summary>
        public static IAcfVariable GetWiredVariable(this IAcfPartialDirectVariable channel, IAcfVariableCollectionProvider variables)
        {
            if (channel == null || variables == null)
            {
                return null;
            }

            return variables.Variables.FirstOrDefault(v => v.Channel != null && v.GetDirectVariableNames().Contains(channel.Name));
        }

        /// <summary>
        /// True when the access names one element of an array ("Inputs[2]"): gives the array and the element's
        /// offset from the first one. An access to a whole array gives the array and false.
        /// </summary>
        public static bool GetInfoForArrayItemAccess(this IAcfVariableAccess access, out IAcfVariable arrayVariable, out int arrayElementIndex)
        {
            arrayVariable = null;
            arrayElementIndex = 0;
            IAcfVariable variable = access.Variable;
            if (variable == null)
            {
                return false;
            }

            IAcfVariable array = variable.IsAnArray() ? variable : variable.Parent as IAcfVariable;
            if (!array.IsAnArray())
            {
                return false;
            }

            arrayVariable = array;
            Match index = ElementAccess.Match(access.Reference ?? string.Empty);
            if (!index.Success)
            {
                return false;
            }

            IAcfArrayDimension dimension = ((IAcfArrayType)array.DataType).ArrayDimensions.FirstOrDefault();
            long lower = dimension == null ? 0 : dimension.Lower;
            arrayElementIndex = (int)(long.Parse(index.Groups[1].Value, CultureInfo.InvariantCulture) - lower);
            return true;
        }
    }
}
