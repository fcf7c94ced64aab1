/*
 * Holds the string constants shared across the package's code.
 */
namespace SELDALOR.PVC.vsx
{
    public class PvcString
    {
        public const string MICRO800CAMLIBRARY = "SELDALOR.MICRO800CAMLIBRARY.MICRO800CAMLIBRARY";
        public const string PVCLIBRARY = "SELDALOR.PVC.VSX.PVCLIBRARY";
        public const string IMPORT = "Import";        
    }
}
