/*
 * View model for a plug-in module with four digital outputs only. The low four bits of the first
 * output word drive entries 0 to 3 of IOViewModels.
 */
using System.Collections.Generic;
using System.Linq;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    public class Upm2080Ov4ViewModel : DigitalUpmViewModel
    {
        #region constructor

        public Upm2080Ov4ViewModel(ushort slot, string catalog, string toolTip, IControllerViewModel controllerViewModel)
            : base(slot, catalog, toolTip, 0, 0, 0, 4, controllerViewModel)
        {
        }

        #endregion constructor

        /// <summary>
        /// Only data[0] is used, and bits above bit 3 are ignored. For example, 0x0004 sets only
        /// entry 2 true.
        /// </summary>
        protected override void OnUpdateOutput(List<ushort> data)
        {
            IOViewModels[0].Value = GetOutputs(data[0]).ElementAt(0);
            IOViewModels[1].Value = GetOutputs(data[0]).ElementAt(1);
            IOViewModels[2].Value = GetOutputs(data[0]).ElementAt(2);
            IOViewModels[3].Value = GetOutputs(data[0]).ElementAt(3);
        }
    }
}
