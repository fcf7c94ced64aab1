/*
 * String constants naming global build properties, each equal to its own field name, so property
 * bags can be keyed without repeating literals. Several of them match parameter names of
 * BuildConfigTask.
 */
namespace ZalveLia.ObviFen.Build
{
    public class GlobalPropertyNames
    {
        public const string SelectionName = "SelectionName";

        public const string SelectionPath = "SelectionPath";

        public const string SelectionType = "SelectionType";

        public const string ProjectDir = "ProjectDir";

        public const string ResourcePaths = "ResourcePaths";

        public const string DevicesLimit = "DevicesLimit";

        public const string ResourceNumber = "ResourceNumber";
        
        public const string ResourceLimit = "ResourceLimit";

        public const string EmbeddedFileFlags = "EmbeddedFileFlags";

        public const string TargetName = "TargetName";
    }
}
