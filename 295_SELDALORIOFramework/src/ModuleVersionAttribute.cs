/*
 * Attribute holding three versions: the module's own and two minimums. Each string is parsed into
 * a Version, and malformed or null text makes construction throw.
 */
namespace SELDALOR.IOFramework
{
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    public class ModuleVersionAttribute : Attribute
    {
        public Version version;
        public Version minCCWVer;
        public Version minIOFrameworkVer;

        public ModuleVersionAttribute(String ver, String minCCWVer, String minFWOSVer)
        {
            this.version = new Version(ver);
            this.minCCWVer = new Version(minCCWVer);
            this.minIOFrameworkVer = new Version(minFWOSVer);
        }
    }
}
