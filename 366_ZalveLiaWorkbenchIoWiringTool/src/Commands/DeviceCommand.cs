/*
 * Base for undoable device-node edits that identify the node by its order and its parent's order,
 * captured at construction, instead of keeping the view model itself. Subclasses call
 * GetDeviceNode to look the node up through the IO wiring view model each time they run, and the
 * default validity checks only ask that the node can still be found.
 */
using ZalveLia.Workbench.Core;
using ZalveLia.Workbench.Internal.Command;
using ZalveLia.Workbench.IoWiringTool.ViewModel;

namespace ZalveLia.Workbench.IoWiringTool.Commands
{
    public abstract class DeviceCommand : IWbCommand
    {
        private readonly int _deviceNodeIndex;
        private readonly int _parentNodeIndex;

        protected IIoWiringViewModel IoWiringInstance { get; private set; }

        protected DeviceCommand(IDeviceNodeViewModel deviceNodeViewModel, IIoWiringViewModel ioWiring)
        {
            _deviceNodeIndex = deviceNodeViewModel.Order;
            _parentNodeIndex = deviceNodeViewModel.ParentOrder;
            IoWiringInstance = ioWiring;
        }

        /// <summary>
        /// An index of -1 means the captured order; any other value finds a sibling under the same
        /// parent, e.g. GetDeviceNode(5) looks up order 5 under the captured parent order.
        /// </summary>
        protected IDeviceNodeViewModel GetDeviceNode(int index = -1)
        {          
            if (index == -1)
                index = _deviceNodeIndex;

            return IoWiringInstance.GetDevice(index, _parentNodeIndex);
        }

        #region IWbCommand Membres

        public abstract void Execute();
        public abstract void Reverse();

        public virtual bool IsExecuteValid()
        {
            return (GetDeviceNode(_deviceNodeIndex) != null);
        }

        public virtual bool IsReverseValid()
        {
            return (GetDeviceNode(_deviceNodeIndex) != null);
        }

        #endregion
    }
}
