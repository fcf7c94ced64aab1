namespace SELDALOR.MSP.ModuleInfo
{
    /// <summary>
    /// Codes read from a module profile's Identity.
    /// </summary>
    public static class ModuleProfileEnum
    {
        /// <summary>
        /// Identity ModuleType: an equipment module is known by vendor, product type and product
        /// code; a software module by its ModuleID (up-module ID) and vendor.
        /// </summary>
        public enum ModuleType : byte
        {
            EquipmentModule = 1,
            SoftwareModule = 2
        }
    }
}
