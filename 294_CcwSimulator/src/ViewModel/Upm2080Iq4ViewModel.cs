/*
 * View model for a plug-in module that declares four digital inputs and no outputs, keeping the
 * base class's empty output handling.
 */
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    public class Upm2080Iq4ViewModel : DigitalUpmViewModel
    {
        #region constructor

        public Upm2080Iq4ViewModel(ushort slot, string catalog, string toolTip, IControllerViewModel controllerViewModel)
            : base(slot, catalog, toolTip, 0, 0, 4, 0, controllerViewModel)
        {
        }

        #endregion constructor
    }
}
