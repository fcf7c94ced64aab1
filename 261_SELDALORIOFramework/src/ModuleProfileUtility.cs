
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

            // The profile's module type: 1 an expansion module, 2 a plug-in (UP) module; other
            // values fall through, leaving neither flag set.
            ModuleType ModType = (ModuleType)moduleType;
            switch (ModType)
            {
                case ModuleType.Exp:
                    category |= Categories.expansion;
                    break;

                case ModuleType.UPM:
                    category |= Categories.UPM;
                    break;
            }

            // The CIP product type gives the kind of module; any other type adds no kind flag.
            ProductType pType = (ProductType)prodType;
            switch (pType)
            {
                case ProductType.DigitalModule:
                    category |= Categories.digital;
                    break;
                case ProductType.AnalogModule:
                    category |= Categories.analog;
                    break;
                case ProductType.SpecialtyModule:
                    category |= Categories.specialty;
                    break;
                case ProductType.CommunicateModule:
                    category |= Categories.communication;
                    break;
            }

            // Any non-zero channel value counts; a module with both non-zero gets input and output
            // together, e.g. 4 and 2 give input | output.
            if (0 != inputChanValue)
            {
                category |= Categories.input;
            }

            if (0 != outputChanValue)
            {
                category |= Categories.output;
            }

            return category;
        }
    }
}
