/*
 * Mutable static version fields; CCWVersion is read from the registry at type initialization and
 * is null if that read fails.
 */
namespace NORSAREX.Base
{
    public static class SoftwareConfig
    {
        public static string CCWVersion = CCWRegUtilities.GetCCWProductVersion();

        public static string LcSWVersion = "2.0";

        public static string LibraryFileVersion = "1.0";
    }
}
