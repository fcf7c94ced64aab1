using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    /// <summary>
    /// Module with 4 analog inputs and no outputs.
    /// </summary>
    public class Expm2085Irt4ViewModel : ExpansionModuleViewModel
    {
        /// <summary>
        /// Constructor for the Expm2085Irt4ViewModel class
        /// </summary>
        /// <param name="slot">The slot of the controller</param>
        /// <param name="catalog">The catalog of the controller</param>
        /// <param name="toolTip">The tooltip of the controller</param>
        /// <param name="expansionViewModel">The expansion viewmodel for the controller</param>
        public Expm2085Irt4ViewModel(ushort slot, string catalog,
            string toolTip, IExpansionViewModel expansionViewModel)
            : base(slot, catalog, toolTip, 4, 0, 0, 0, expansionViewModel)
        {
        }
    }
}
