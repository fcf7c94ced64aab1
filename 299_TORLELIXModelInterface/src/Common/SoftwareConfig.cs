using TORLELIX.Utility;
namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Current release software version.
    /// </summary>
    public static class SoftwareConfig
    {
        /// <summary>
        /// Parsed once when the class is first used, and every reader shares this instance.
        /// </summary>
        public static readonly MajorMinorRevision SoftwareVersion = new MajorMinorRevision("5.0");
    }
}
