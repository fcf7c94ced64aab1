using System.Collections.Generic;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IMSBuildOptions
    {
        MsBuildTargetEnum Target { get; set; }
        /// <summary>
        /// Name-value pairs passed as global properties to the build.
        /// </summary>
        IDictionary<string, string> GlobalProperties { get; }
    }

    public enum MsBuildTargetEnum
    {
        Build,
        Clean,
        Rebuild,
        // 168's clean task is also started for a compile, which clears the stored build data too.
        Compile
    }

    public class MSBuildOptions : IMSBuildOptions
    {
        public MsBuildTargetEnum Target { get; set; }
        /// <summary>
        /// Get-only property. Callers add entries to the dictionary itself, which starts empty for
        /// each instance.
        /// </summary>
        public IDictionary<string, string> GlobalProperties => this.globalProperties;

        private IDictionary<string,string> globalProperties= new Dictionary<string, string>();
    }
}
