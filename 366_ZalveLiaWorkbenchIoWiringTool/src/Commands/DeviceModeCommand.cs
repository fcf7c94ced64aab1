/*
 * Switches a device node's IsVirtual flag as an undoable command. The node is found again by
 * position through DeviceCommand, selected in the IO wiring view, and given the new or saved flag.
 */
using ZalveLia.Workbench.IoWiringTool.ViewModel;

namespace ZalveLia.Workbench.IoWiringTool.Commands
{
    public class DeviceModeCommand : DeviceCommand
    {
        private readonly bool _newMode;
        private readonly bool _oldMode;

        public DeviceModeCommand(IDeviceNodeViewModel deviceNodeViewModel, IIoWiringViewModel ioWiring, bool newMode)
            : base(deviceNodeViewModel, ioWiring)
        {
            _newMode = newMode;
            // The flag at construction time is what Reverse restores, so build the command before
            // changing the mode.
            _oldMode = deviceNodeViewModel.IsVirtual;
        }

        public override void Execute()
        {
            if (!IsExecuteValid())
                return;
            
            var device = GetDeviceNode();
            if (device == null)
                return;
            IoWiringInstance.ForceSelection(device);
            device.IsVirtual = _newMode;
        }

        public override void Reverse()
        {
            if (!IsReverseValid())
                return;
            
            var device = GetDeviceNode();
            if (device == null)
                return;
            IoWiringInstance.ForceSelection(device);
            device.IsVirtual = _oldMode;
        }
    }
}
