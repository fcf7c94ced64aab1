/*
 * Describes an expansion module whose eight channels go in the first of the four counts, the
 * analog-input position in ModuleViewModel's constructor, with every other count zero.
 */
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    /// <summary>
    /// ViewModel for 8 Inputs(Analog, 0-10V)
    /// Catalog:2085-IF8
    /// </summary>
    public class Expm2085If8ViewModel : ExpansionModuleViewModel
    {
        public Expm2085If8ViewModel(ushort slot, string catalog,
            string toolTip, IExpansionViewModel expansionViewModel)
            : base(slot, catalog, toolTip, 8, 0, 0, 0, expansionViewModel)
        {
        }
    }
}
