using TorvaZa.ConnectedComponentsWorkbench.DeviceDetailsDataModel;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Maps raw profile numbers to combined Categories flags.
    /// </summary>
    public static class ModuleProfileUtility
    {
        /// <summary>
        /// Convert two property values in ModuleProfile to a certain category value
        /// </summary>
        /// <param name="moduleType">Module category in integer</param>
        /// <param name="prodType">Product category in integer</param>
        /// <param name="inputChanValue">Input flag</param>
        /// <param name="outputChanValue">Output flag</param>
        /// <returns>Associated category</returns>
        public static Categories GetCategory(ushort moduleType, ushort prodType, ushort inputChanValue, ushort outputChanValue)
        {
            Categories category = (Categories)0;

            // Values outside the enum fall through, leaving neither DIGITAL nor ANALOG set.
            ModuleType ModType = (ModuleType)moduleType;
            switch (ModType)
            {
                case ModuleType.DIGITAL:
                    category |= Categories.DIGITAL;
                    break;

                case ModuleType.ANALOG:
                    category |= Categories.ANALOG;
                    break;
            }

            ProductType pType = (ProductType)prodType;
            switch (pType)
            {
                case ProductType.VSD:
                    category |= Categories.VSD;
                    break;
                case ProductType.HEATING:
                    category |= Categories.HEATING;
                    break;
                case ProductType.SAFETY:
                    category |= Categories.SAFETY;
                    break;
                // Any product type other than VSD, HEATING or SAFETY counts as STANDARD, so
                // exactly one product flag is always set.
                default:
                    category |= Categories.STANDARD;
                    break;
            }

            // Any non-zero channel value counts; a module with both non-zero gets INPUT and OUTPUT
            // together, e.g. 4 and 2 give INPUT | OUTPUT.
            if (0 != inputChanValue)
            {
                category |= Categories.INPUT;
            }

            if (0 != outputChanValue)
            {
                category |= Categories.OUTPUT;
            }

            return category;
        }
    }
}
