using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    /// <summary>
    /// Module with 32 digital inputs and no outputs.
    /// </summary>
    public class Expm2085Iq32TViewModel : DigitalExpansionModuleViewModel
    {
        /// <summary>
        /// Constructor for the Expm2085Iq32TViewModel class
        /// </summary>
        /// <param name="slot">The slot of the controller</param>
        /// <param name="catalog">The catalog of the controller</param>
        /// <param name="toolTip">The tooltip of the controller</param>
        /// <param name="expansionViewModel">The expansion viewmodel for the controller</param>
        public Expm2085Iq32TViewModel(ushort slot, string catalog,
            string toolTip, IExpansionViewModel expansionViewModel)
            : base(slot, catalog, toolTip, 0, 0, 32, 0, expansionViewModel)
        {
        }
    }
}
