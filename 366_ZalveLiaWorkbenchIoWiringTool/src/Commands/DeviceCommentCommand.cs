/*
 * Changes a device node's comment as an undoable command. The node is found again by position
 * through DeviceCommand on each call, selected in the IO wiring view, and given the new or saved
 * comment.
 */
using ZalveLia.Workbench.IoWiringTool.ViewModel;

namespace ZalveLia.Workbench.IoWiringTool.Commands
{
    public class DeviceCommentCommand : DeviceCommand
    {
        private readonly string _newComment;
        private readonly string _oldComment;

        public DeviceCommentCommand(IDeviceNodeViewModel deviceNodeViewModel, IIoWiringViewModel ioWiring, string newComment)
            : base(deviceNodeViewModel, ioWiring)
        {
            _newComment = newComment;
            // Read from the view model passed in, so the command must be built before the comment
            // is changed.
            _oldComment = deviceNodeViewModel.Comment;
        }

        public override void Execute()
        {
            if (!IsExecuteValid())
                return;

            // Looked up again after IsExecuteValid, so a null here still stops the write.
            var device = GetDeviceNode();
            if (device == null)
                return;
            IoWiringInstance.ForceSelection(device);
            device.Comment = _newComment;
        }

        public override void Reverse()
        {
            if (!IsReverseValid())
                return;

            var device = GetDeviceNode();
            if (device == null)
                return;
            IoWiringInstance.ForceSelection(device);
            device.Comment = _oldComment;
        }
    }
}
