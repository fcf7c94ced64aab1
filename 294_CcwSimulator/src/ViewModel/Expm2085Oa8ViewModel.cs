using System.Collections.Generic;
using Ccw.Simulator.Interface;
using System.Linq;

namespace Ccw.Simulator.ViewModel
{
    /// <summary>
    /// Module with 8 digital outputs taken from the low 8 bits of the first data word.
    /// </summary>
    public class Expm2085Oa8ViewModel : DigitalExpansionModuleViewModel
    {
        /// <summary>
        /// Constructor for the Expm2085Oa8ViewModel class
        /// </summary>
        /// <param name="slot">The slot of the controller</param>
        /// <param name="catalog">The catalog of the controller</param>
        /// <param name="toolTip">The tooltip of the controller</param>
        /// <param name="expansionViewModel">The expansion viewmodel for the controller</param>
        public Expm2085Oa8ViewModel(ushort slot, string catalog,
            string toolTip, IExpansionViewModel expansionViewModel)
            : base(slot, catalog, toolTip, 0, 0, 0, 8, expansionViewModel)
        {
        }

        /// <summary>
        /// Overriden method: handles the Update Output event
        /// </summary>
        protected override void OnUpdateOutput(List<short> data)
        {
            // The Expm2085Oa8ViewModel class implements eight outbound bits
            for (var i = 0; i <  8; i++)
            {
                // Needs at least one data word and eight IO view models, or indexing throws.
                IOViewModels[i].Value = GetOutputs(data[0]).ElementAt(i);
            }
        }

    }
}
