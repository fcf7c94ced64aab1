/*
 * View model for a plug-in module that declares five analog inputs and no other points, keeping
 * the base class's empty output handling.
 */
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    public class Upm2080Rtd2ViewModel : UpmViewModel
    {
        #region constructor

        public Upm2080Rtd2ViewModel(ushort slot, string catalog, string toolTip, IControllerViewModel controllerViewModel)
            : base(slot, catalog, toolTip, 5, 0, 0, 0, controllerViewModel)
        {
        }

        #endregion constructor
    }
}
