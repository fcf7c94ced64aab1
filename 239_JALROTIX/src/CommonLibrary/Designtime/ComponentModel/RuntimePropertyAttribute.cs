/*
 * Marks a class or property with a name, which defaults to an empty string rather than null.
 */
using System;

namespace JALROTIX.CommonLibrary.Designtime.ComponentModel
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class RuntimePropertyAttribute : Attribute
    {
        public string Name { get; set; }

        public RuntimePropertyAttribute()
        {
            Name = string.Empty;
        }
    }
}
