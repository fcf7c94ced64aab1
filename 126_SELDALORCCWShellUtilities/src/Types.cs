namespace SELDALOR.CCWShellUtilities
{
    /// <summary>
    /// The CAM Engine version attribute.
    /// </summary>
    [global::System.AttributeUsage(global::System.AttributeTargets.Assembly, Inherited = false)]
    public sealed class CAMEngineVersionAttribute : global::System.Attribute
    {
        /// <summary>
        /// The CAM engine version.
        /// </summary>
        private global::System.Version engineVersion;

        /// <summary>
        /// The version number. 
        /// </summary>
        public global::System.Version EngineVersion
        {
            get { return engineVersion; }
        }

        /// <summary>
        /// The constructor of the attribute.
        /// </summary>
        /// <param name="version"></param>
        public CAMEngineVersionAttribute(string version)
        {
            // The version string is parsed at construction, so a malformed value such as "1.x"
            // throws when the attribute is read.
            engineVersion = new global::System.Version(version);
        }
    }

    /// <summary>The type of the dictionary.</summary>
    public enum eType
    {
        /// <summary>A POU dictionary.</summary>
        Pou,

        /// <summary>The PLC dictionary.</summary>
        Dictionary,
    }
}
