using System.Collections.Generic;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    /// <summary>
    /// Base for modules whose outputs arrive packed as bits in a 16-bit word.
    /// </summary>
    public abstract class DigitalExpansionModuleViewModel : ExpansionModuleViewModel
    {
        protected DigitalExpansionModuleViewModel(ushort slot, string catalog, string toolTip, int analogInputCount,
            int analogOutputCount, int digitalInputCount, int digitalOutputCount,
            IExpansionViewModel expansionViewModel)
            : base(slot, catalog, toolTip, analogInputCount, analogOutputCount, digitalInputCount, digitalOutputCount,
            expansionViewModel)
        {
        }

        // Bit value of the variable one
        private const ushort Mask = 1;
        private const ushort One = 1;

        /// <summary>
        /// Get the all 0s or 1s to modify IO buttons or inputs(we call both as 'IO')
        /// </summary>
        /// <param name="data">The value controller gave. It represents either 0 or 1 in the total 16 IO</param>
        /// <returns>All the boolean values of each bit of data</returns>
        protected IEnumerable<bool> GetOutputs(short data)
        {            
            // Bit i of the word maps to IO i, least significant bit first, e.g. 5 gives true,
            // false, true, then false.
            for (int i = 0; i < 16; i++)
            {
                if (((data >> i) & Mask) == One)
                {
                    yield return true;
                }
                else
                {
                    yield return false;
                }
            }
        }
    }
}
