using System.Collections.Generic;
using Ccw.Simulator.Interface;
using System.Linq;

namespace Ccw.Simulator.ViewModel
{
    /// <summary>
    /// Module with 16 digital outputs, one per bit of the first data word.
    /// </summary>
    public class Expm2085Ov16ViewModel : DigitalExpansionModuleViewModel
    {
        /// <summary>
        /// Constructor for the Expm2085Ov16ViewModel class
        /// </summary>
        /// <param name="slot">The slot of the controller</param>
        /// <param name="catalog">The catalog of the controller</param>
        /// <param name="toolTip">The tooltip of the controller</param>
        /// <param name="expansionViewModel">The expansion viewmodel for the controller</param>
        public Expm2085Ov16ViewModel(ushort slot, string catalog,
            string toolTip, IExpansionViewModel expansionViewModel)
            : base(slot, catalog, toolTip, 0, 0, 0, 16, expansionViewModel)
        {

        }

        /// <summary>
        /// Overriden method: handles the Update Output event
        /// </summary>
        protected override void OnUpdateOutput(List<short> data)
        {
            // The Expm2085Ov16ViewModel class implements sixteen outbound bits
            for (var i = 0; i < 16; i++)
            {
                // Needs at least one data word and sixteen IO view models, or indexing throws.
                IOViewModels[i].Value = GetOutputs(data[0]).ElementAt(i);
            }
        }
    }
}
