namespace ZalveLia.Acf.Aam.Util
{
    using System.Collections.Generic;
    using ZalveLia.Acf.Control;

    /// <summary>
    /// Questions about data types asked by the editors (096's parameters and monitoring, 068's
    /// types): generic (ANY_...) types and types that contain another one.
    /// </summary>
    public static class DataTypeUtils
    {
        /// <summary>
        /// True for a generic type (ANY, ANY_NUM, ...) or an array of one.
        /// </summary>
        public static bool IsDataTypePolymorphic(IAcfDataType dataType)
        {
            var arrayType = dataType as IAcfArrayType;
            if (arrayType != null && arrayType.ElementDataType != null && !ReferenceEquals(arrayType.ElementDataType, dataType))
            {
                return IsDataTypePolymorphic(arrayType.ElementDataType);
            }
            return dataType != null && dataType.StandardDataType.ToString().StartsWith("Any");
        }

        /// <summary>
        /// The IEC name of a generic type (AnyNum gives ANY_NUM); for an array, that of its element
        /// type, after "ARRAY OF " when withArray is set.
        /// </summary>
        public static string GetPolymorphicName(IAcfDataType dataType, bool withArray)
        {
            var arrayType = dataType as IAcfArrayType;
            if (arrayType != null && arrayType.ElementDataType != null && !ReferenceEquals(arrayType.ElementDataType, dataType))
            {
                return (withArray ? "ARRAY OF " : string.Empty) + GetPolymorphicName(arrayType.ElementDataType, false);
            }
            string name = dataType.StandardDataType.ToString();
            return name.Length > 3 ? "ANY_" + name.Substring(3).ToUpperInvariant() : name.ToUpperInvariant();
        }

        /// <summary>
        /// True when the element is the type, or holds it in a variable, field or array element,
        /// at any depth: a block that holds its caller would make a cycle.
        /// </summary>
        public static bool HasDescendantOfType(this IAcfSymbolicElement element, IAcfSymbolicElement type)
        {
            return HasDescendantOfType(element, type, new HashSet<object>());
        }

        private static bool HasDescendantOfType(IAcfSymbolicElement element, IAcfSymbolicElement type, HashSet<object> visited)
        {
            if (element == null || type == null)
            {
                return false;
            }
            if (ReferenceEquals(element, type))
            {
                return true;
            }
            if (!visited.Add(element))
            {
                return false;
            }
            var arrayType = element as IAcfArrayType;
            if (arrayType != null && HasDescendantOfType(arrayType.ElementDataType, type, visited))
            {
                return true;
            }
            var variables = element as IAcfVariableCollectionProvider;
            if (variables != null && variables.Variables != null)
            {
                foreach (IAcfVariable variable in variables.Variables)
                {
                    if (HasDescendantOfType(variable.DataType, type, visited))
                    {
                        return true;
                    }
                }
            }
            var fields = element as IAcfFieldCollectionProvider;
            if (fields != null && fields.Fields != null)
            {
                foreach (IAcfField field in fields.Fields)
                {
                    if (HasDescendantOfType(field.DataType, type, visited))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
