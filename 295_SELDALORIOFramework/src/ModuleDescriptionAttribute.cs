/*
 * Attribute giving a module class a description text tagged with an lcid; AllowMultiple lets a
 * class carry several of them.
 */
using System;
namespace SELDALOR.IOFramework
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ModuleDescriptionAttribute : Attribute
    {
        public UInt32 lcid;
        public String description;
        public ModuleDescriptionAttribute(UInt32 lcid, String description)
        {
            this.lcid = lcid;
            this.description = description;
        }
    }
}
