using System.Collections.Generic;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    /// <summary>
    /// Module with 4 analog outputs, one data word each.
    /// </summary>
    public class Expm2085Of4ViewModel : ExpansionModuleViewModel
    {

        /// <summary>
        /// Constructor for the Expm2085Of4ViewModel class
        /// </summary>
        /// <param name="slot">The slot of the controller</param>
        /// <param name="catalog">The catalog of the controller</param>
        /// <param name="toolTip">The tooltip of the controller</param>
        /// <param name="expansionViewModel">The expansion viewmodel for the controller</param>
        public Expm2085Of4ViewModel(ushort slot, string catalog,
            string toolTip, IExpansionViewModel expansionViewModel)
            : base(slot, catalog, toolTip, 0, 4, 0, 0, expansionViewModel)
        {

        }

        /// <summary>
        /// Overriden method: handles the Update Output event
        /// </summary>
        protected override void OnUpdateOutput(List<short> data)
        {
            for (var i = 0; i < 4; i++)
            {
                // Each word is shown as its signed decimal text, so data must hold at least four
                // words.
                IOViewModels[i].Value = data[i].ToString();
            }
        }
    }
}
