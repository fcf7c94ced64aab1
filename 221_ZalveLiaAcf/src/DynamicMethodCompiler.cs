using System;
using System.Reflection;

namespace ZalveLia.Acf
{
    /// <summary>
    /// Builds the field accessors that persist ids use to compare, write and read their fields.
    /// </summary>
    internal static class DynamicMethodCompiler
    {
        internal static GetHandler CreateGetHandler(Type type, FieldInfo fieldInfo)
        {
            if (type == null) throw new ArgumentNullException("type");
            if (fieldInfo == null) throw new ArgumentNullException("fieldInfo");
            return source => fieldInfo.GetValue(source);
        }

        internal static SetHandler CreateSetHandler(Type type, FieldInfo fieldInfo)
        {
            if (type == null) throw new ArgumentNullException("type");
            if (fieldInfo == null) throw new ArgumentNullException("fieldInfo");
            return (source, value) => fieldInfo.SetValue(source, value);
        }
    }
}
