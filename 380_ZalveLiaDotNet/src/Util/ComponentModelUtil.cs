namespace ZalveLia.DotNet.Util
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Attribute look-ups on component-model descriptors and types.
    /// </summary>
    public static class ComponentModelUtil
    {
        /// <summary>The descriptor's first attribute of type T, or null.</summary>
        public static T GetAttribute<T>(MemberDescriptor descriptor) where T : Attribute
        {
            return descriptor.Attributes.OfType<T>().FirstOrDefault();
        }

        /// <summary>The type's attributes of type T, inherited ones included.</summary>
        public static IEnumerable<T> GetAttributeOfType<T>(this Type type) where T : Attribute
        {
            return type.GetCustomAttributes(typeof(T), true).Cast<T>();
        }
    }
}
