/*
 * Marks a property with a resource key for its display name, a key for its description, and the
 * resource type whose table holds both strings.
 */
using System;
using System.ComponentModel;

namespace JALROTIX.PVcShellInterop
{
    [AttributeUsage(AttributeTargets.Property)]
    public class LocalizedPropertyAttribute : Attribute
    {
        public LocalizedPropertyAttribute(string name)
        {
            this.Name = name;
        }
        public string Name { get; set; }
        public string Description { get; set; }
        public Type Table { get; set; }
    }

}
