/*
 * Sets the initial value string of an OEM parameter as an undoable command, keeping the value seen
 * at construction for Reverse. Both directions select the parameter in the IO wiring view only
 * when it has a parent device with an IO wiring instance, then write the value.
 */
using ZalveLia.Workbench.Core;
using ZalveLia.Workbench.Internal.Command;
using ZalveLia.Workbench.IoWiringTool.ViewModel;

namespace ZalveLia.Workbench.IoWiringTool.Commands
{
    internal class OemParameterValueCommand : IWbCommand
    {
        private readonly IOemParameterViewModel _oemParameterViewModel;
        private readonly string _oldValue;
        private readonly string _newValue;

        public OemParameterValueCommand(IOemParameterViewModel oemParameterViewModel, string newValue)
        {
            _oemParameterViewModel = oemParameterViewModel;
            _newValue = newValue;
            _oldValue = oemParameterViewModel.InitialValueString;
        }

        public void Execute()
        {
            // A parameter without a parent device or wiring instance is still updated, just not
            // selected.
            if (_oemParameterViewModel.ParentDevice != null && _oemParameterViewModel.ParentDevice.IoWiringInstance != null)
                _oemParameterViewModel.ParentDevice.IoWiringInstance.ForceSelection(_oemParameterViewModel);
            _oemParameterViewModel.InitialValueString = _newValue;
        }

        public void Reverse()
        {
            if (_oemParameterViewModel.ParentDevice != null && _oemParameterViewModel.ParentDevice.IoWiringInstance != null)
                _oemParameterViewModel.ParentDevice.IoWiringInstance.ForceSelection(_oemParameterViewModel);
            _oemParameterViewModel.InitialValueString = _oldValue;
        }
    }
}
