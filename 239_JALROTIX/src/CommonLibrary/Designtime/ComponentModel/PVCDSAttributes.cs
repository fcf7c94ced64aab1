/*
 * Three attribute types extend the standard category, description and display-name attributes so
 * that their text can come from a resource lookup as well as from a literal string. Each
 * resource-based constructor resolves the text once, when the attribute is built. It calls
 * ResourceHelper.GetString with the given type and resource name and passes the result to the base
 * attribute.
 */
using System;
using System.ComponentModel;

namespace JALROTIX.CommonLibrary.Designtime.ComponentModel
{
    /// <summary>
    /// Supply a CategoryAttribute which is based upon a STRINGRES value.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class CategoryExAttribute : CategoryAttribute
    {
        public CategoryExAttribute(Type resourceSource, string resourceName)
            : base(ResourceHelper.GetString(resourceSource, resourceName))
        {
        }

        /// <summary>
        /// The parameterless constructor falls back to the base class's default text.
        /// </summary>
        public CategoryExAttribute()
        {
        }

        public CategoryExAttribute(string category)
            : base(category)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class DescriptionExAttribute : DescriptionAttribute
    {
        public DescriptionExAttribute(Type resourceSource, string resourceName)
            : base(ResourceHelper.GetString(resourceSource, resourceName))
        {
        }

        public DescriptionExAttribute()
        {
        }

        public DescriptionExAttribute(string description)
            : base(description)
        {
        }
    }

    /// <summary>
    /// Unlike the other two types, usage is limited to classes, methods, properties and events, the
    /// same targets DisplayNameAttribute itself allows.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public class DisplayNameExAttribute : DisplayNameAttribute
    {
        public DisplayNameExAttribute(Type resourceSource, string resourceName)
            : base(ResourceHelper.GetString(resourceSource, resourceName))
        {
        }

        public DisplayNameExAttribute()
        {
        }

        public DisplayNameExAttribute(string displayName)
            : base(displayName)
        {
        }
    }
}
