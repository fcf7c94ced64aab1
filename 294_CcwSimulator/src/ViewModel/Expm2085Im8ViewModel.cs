/*
 * Describes an expansion module whose eight channels go in the third of the four counts, the
 * digital-input position in ModuleViewModel's constructor, with every other count zero.
 */
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    /// <summary>
    /// ViewModel for 8 Inputs(Digital, 24VDC)
    /// Catalog:2085-IM8
    /// </summary>
    public class Expm2085Im8ViewModel : DigitalExpansionModuleViewModel
    {
        public Expm2085Im8ViewModel(ushort slot, string catalog,
            string toolTip, IExpansionViewModel expansionViewModel)
            : base(slot, catalog, toolTip, 0, 0, 8, 0, expansionViewModel)
        {
        }
    }
}
