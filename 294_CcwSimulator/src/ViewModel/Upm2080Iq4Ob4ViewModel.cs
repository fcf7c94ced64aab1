/*
 * View model for a plug-in module with four digital inputs and four digital outputs. The low four
 * bits of the first output word drive entries 4 to 7 of IOViewModels.
 */
using System.Collections.Generic;
using System.Linq;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    public class Upm2080Iq4Ob4ViewModel : DigitalUpmViewModel
    {
        #region constructor

        public Upm2080Iq4Ob4ViewModel(ushort slot, string catalog, string toolTip, IControllerViewModel controllerViewModel)
            : base(slot, catalog, toolTip, 0, 0, 4, 4, controllerViewModel)
        {
        }

        #endregion constructor

        /// <summary>
        /// Only data[0] is used, and bits above bit 3 are ignored. For example, 0x000A sets entry 4
        /// false, 5 true, 6 false and 7 true.
        /// </summary>
        protected override void OnUpdateOutput(List<ushort> data)
        {
            IOViewModels[4].Value = GetOutputs(data[0]).ElementAt(0);
            IOViewModels[5].Value = GetOutputs(data[0]).ElementAt(1);
            IOViewModels[6].Value = GetOutputs(data[0]).ElementAt(2);
            IOViewModels[7].Value = GetOutputs(data[0]).ElementAt(3);
        }
    }
}
