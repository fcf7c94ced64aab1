/*
 * Changes a device node's alias as an undoable command built on DeviceCommand, which finds the
 * node again by its order and parent order on each call. Execute and Reverse select the node
 * before writing the new or saved alias.
 */
using ZalveLia.Workbench.IoWiringTool.ViewModel;

namespace ZalveLia.Workbench.IoWiringTool.Commands
{
    public class DeviceAliasCommand : DeviceCommand
    {
        private readonly string _newAlias;
        private readonly string _oldAlias;

        public DeviceAliasCommand(IDeviceNodeViewModel deviceNodeViewModel, IIoWiringViewModel ioWiring, string newAlias)
            : base(deviceNodeViewModel, ioWiring)
        {
            _newAlias = newAlias;
            // Read from the view model passed in, so the command must be built before the alias is
            // changed.
            _oldAlias = deviceNodeViewModel.Alias;
        }

        public override void Execute()
        {
            if (!IsExecuteValid())
                return;
            
            var device = GetDeviceNode();
            if (device == null)
                return;

            IoWiringInstance.ForceSelection(device);
            device.Alias = _newAlias;
        }

        public override void Reverse()
        {
            if (!IsReverseValid())
                return;
            var device = GetDeviceNode();
            if (device == null)
                return;
            IoWiringInstance.ForceSelection(device);
            device.Alias = _oldAlias;
        }
    }
}
