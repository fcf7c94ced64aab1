/*
 * Describes an expansion module whose sixteen channels go in the third of the four counts, the
 * digital-input position in ModuleViewModel's constructor, with every other count zero.
 */
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    /// <summary>
    /// ViewModel for 16 Inputs(Digital, 24VDC)
    /// Catalog:2085-IQ16
    /// </summary>
    public class Expm2085Iq16ViewModel : DigitalExpansionModuleViewModel
    {
        public Expm2085Iq16ViewModel(ushort slot, string catalog,
            string toolTip, IExpansionViewModel expansionViewModel)
            : base(slot, catalog, toolTip, 0, 0, 16, 0, expansionViewModel)
        {
        }
    }
}
