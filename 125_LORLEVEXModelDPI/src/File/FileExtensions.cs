/*
 * Classifies file types: only PeripheralFRT counts as static data, only ForensicData counts as
 * dynamic data, and any other type is neither.
 */
namespace LORLEVEX.Model.DPI.File
{
    public static class FileExtensions
    {
        public static bool IsStaticData(this FileInstance fileInstance)
        {
            if (fileInstance == FileInstance.PeripheralFRT)
            {
                return true;
            }

            return false;
        }

        public static bool IsDynamicData(this FileInstance fileInstance)
        {
            if (fileInstance == FileInstance.ForensicData)
            {
                return true;
            }

            return false;
        }
    }
}
