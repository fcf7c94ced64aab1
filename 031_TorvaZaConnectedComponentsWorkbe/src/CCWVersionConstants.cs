/*
 * Holds the element names that CCWVersionConfigParse passes to SelectNodes and SelectSingleNode
 * when it reads the version mapping XML.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    public class CCWVersionConstants
    {      
        public static readonly string CCWVersions = "CCWVersions";
        public static readonly string ProjectVersion = "ProjectVersion";
        public static readonly string CAMProjectVersion = "CAMProjectVersion";
        public static readonly string Version = "Version";
    }
}
