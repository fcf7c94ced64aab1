using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    /// <summary>
    /// Module with 8 digital inputs and no outputs.
    /// </summary>
    public class Expm2085Ia8ViewModel : ExpansionModuleViewModel
    {
        /// <summary>
        /// Constructor for the Expm2085Ia8ViewModel class
        /// </summary>
        /// <param name="slot">The slot of the controller</param>
        /// <param name="catalog">The catalog of the controller</param>
        /// <param name="toolTip">The tooltip of the controller</param>
        /// <param name="expansionViewModel">The expansion viewmodel for the controller</param>
        public Expm2085Ia8ViewModel(ushort slot, string catalog, 
            string toolTip, IExpansionViewModel expansionViewModel)
            : base(slot, catalog, toolTip, 0, 0, 8, 0, expansionViewModel)
        {
        }
    }
}
