/*
 * Moves a device node to another order position under the same parent as an undoable command.
 * Execute looks the node up at its old order and Reverse at its new one, and each writes the other
 * order into Order. While Order changes, a DeferSelection scope deselects the node's selected
 * sub-devices and reselects them afterwards. The validity checks require a node at the source
 * position and that the target position is empty or holds a dummy node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Workbench.IoWiringTool.ViewModel;

namespace ZalveLia.Workbench.IoWiringTool.Commands
{
    internal class DeviceOrderCommand : DeviceCommand
    {
        /// <summary>
        /// Copies the items into its own list, sets each to the opposite of the flag, and on
        /// Dispose sets each back to the flag. The copy matters because the Where query passed in
        /// would be evaluated again lazily and find nothing once the items are deselected.
        /// </summary>
        internal class DeferSelection : IDisposable
        {
            private readonly IList<ISelectable> _backup;
            private readonly bool _selection;

            internal DeferSelection(IEnumerable<ISelectable> backup, bool selection)
            {
                _backup = new List<ISelectable>(backup);
                _selection = selection;
                foreach (var item in _backup)
                    item.IsSelected = !_selection;
            }
            
            #region IDisposable Membres

            public void Dispose()
            {
                foreach (var item in _backup)
                    item.IsSelected = _selection;
            }

            #endregion
        }

        private readonly int _oldOrder;
        private readonly int _newOrder;

        public DeviceOrderCommand(IDeviceNodeViewModel deviceNodeViewModel, IIoWiringViewModel ioWiring, int newOrder)
            : base(deviceNodeViewModel, ioWiring)
        {
            _oldOrder = deviceNodeViewModel.Order;
            _newOrder = newOrder;
        }

        public override void Execute()
        {
            if (!IsExecuteValid())
                return;

            var device = GetDeviceNode(_oldOrder);
            if (device == null)
                return;
            
            // With true, the sub-devices selected now are deselected during the move and
            // reselected when the using block ends, even if setting Order throws.
            using (new DeferSelection(device.SubDevicesView.OfType<ISelectable>().Where(s => s.IsSelected), true))
            {
                IoWiringInstance.ForceSelection(device);
                device.Order = _newOrder;
            }
        }

        public override void Reverse()
        {
            if (!IsReverseValid())
                return;

            var device = GetDeviceNode(_newOrder);
            if (device == null)
                return;

            using (new DeferSelection(device.SubDevicesView.OfType<ISelectable>().Where(s => s.IsSelected), true))
            {
                IoWiringInstance.ForceSelection(device);
                device.Order = _oldOrder;
            }
        }

        /// <summary>
        /// Example: moving from order 2 to 4 is allowed when a node exists at 2 and order 4 has no
        /// node or a dummy one.
        /// </summary>
        public override bool IsExecuteValid()
        {
            var oldParent = GetDeviceNode(_oldOrder);
            var newParent = GetDeviceNode(_newOrder);

            return oldParent != null && (newParent == null || newParent.IsDummy);
        }

        public override bool IsReverseValid()
        {
            var oldParent = GetDeviceNode(_oldOrder);
            var newParent = GetDeviceNode(_newOrder);

            // Mirror of IsExecuteValid: after a move from 2 to 4, undo needs a node at 4 and order
            // 2 empty or holding a dummy.
            return (oldParent == null || oldParent.IsDummy) && newParent != null;
        }
    }
}
