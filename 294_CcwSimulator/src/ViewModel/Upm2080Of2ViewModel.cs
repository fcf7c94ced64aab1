/*
 * View model for a plug-in module that declares two analog outputs and shows each output word as
 * text.
 */
using System.Collections.Generic;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    public class Upm2080Of2ViewModel : UpmViewModel
    {
        #region constructor

        public Upm2080Of2ViewModel(ushort slot, string catalog, string toolTip, IControllerViewModel controllerViewModel)
            : base(slot, catalog, toolTip, 0, 2, 0, 0, controllerViewModel)
        {
        }

        #endregion constructor

        /// <summary>
        /// Needs at least two words. Each is shown in decimal, so 1234 becomes "1234".
        /// </summary>
        protected override void OnUpdateOutput(List<ushort> data)
        {
            IOViewModels[0].Value = data[0].ToString();
            IOViewModels[1].Value = data[1].ToString();
        }
    }
}
