namespace ZalveLia.Util.ResourceManager
{
    using System.Reflection;

    /// <summary>
    /// The resource manager of the workbench's resource classes (297, 296): it looks the texts up
    /// in the named resource set of the assembly, with the usual culture fallback.
    /// </summary>
    public class IsaResourceManager : System.Resources.ResourceManager
    {
        public IsaResourceManager(string baseName, Assembly assembly)
            : base(baseName, assembly)
        {
        }
    }
}
