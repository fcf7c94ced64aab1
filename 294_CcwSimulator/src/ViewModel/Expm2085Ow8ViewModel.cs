/*
 * Describes an output-only digital expansion module with eight channels and refreshes their states
 * from the output data passed to OnUpdateOutput.
 */
using Ccw.Simulator.Interface;
using System.Collections.Generic;
using System.Linq;

namespace Ccw.Simulator.ViewModel
{
    /// <summary>
    /// ViewModel for 8 Outputs(Digital, 24VDC)
    /// Catalog:2085-OW8
    /// </summary>
    public class Expm2085Ow8ViewModel : DigitalExpansionModuleViewModel
    {
        public Expm2085Ow8ViewModel(ushort slot, string catalog,
            string toolTip, IExpansionViewModel expansionViewModel)
            : base(slot, catalog, toolTip, 0, 0, 0, 8, expansionViewModel)
        {
        }

        protected override void OnUpdateOutput(List<short> data)
        {
            for (int i = 0; i < 8; i++)
            {
                // The module has no other channels, so elements 0 to 7 are the digital outputs.
                // Element i takes item i of GetOutputs(data[0]), so data needs at least one entry.
                IOViewModels[i].Value = GetOutputs(data[0]).ElementAt(i);
            }
        }
    }
}
