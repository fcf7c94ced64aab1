/*
 * Attribute giving a module class a GUID; text that is not a GUID makes construction throw.
 */
namespace SELDALOR.IOFramework
{
    using System;
    [AttributeUsage(AttributeTargets.Class)]
    public class ModuleInstanceIDAttribute : Attribute
    {
        public Guid guid;
        public ModuleInstanceIDAttribute(String guid)
        {
            this.guid = new Guid(guid);

        }
    }
}
