/*
 * Changes a channel's comment as an undoable command. Both directions first force the channel's IO
 * wiring view to select the channel, then write the new or saved comment.
 */
using ZalveLia.Workbench.Core;
using ZalveLia.Workbench.Internal.Command;
using ZalveLia.Workbench.IoWiringTool.ViewModel;

namespace ZalveLia.Workbench.IoWiringTool.Commands
{
    internal class ChannelCommentCommand : IWbCommand
    {
        private readonly ChannelViewModel _channelViewModel;
        private readonly string _oldComment;
        private readonly string _newComment;

        public ChannelCommentCommand(ChannelViewModel channelViewModel, string newComment)
        {
            _channelViewModel = channelViewModel;
            // Captured when the command is built, so it must be built before the comment changes
            // or Reverse restores the wrong text.
            _oldComment = channelViewModel.Comment;
            _newComment = newComment;
        }

        public void Execute()
        {
            _channelViewModel.ParentDevice.IoWiringInstance.ForceSelection(_channelViewModel);
            _channelViewModel.Comment = _newComment;
        }

        public void Reverse()
        {
            _channelViewModel.ParentDevice.IoWiringInstance.ForceSelection(_channelViewModel);
            _channelViewModel.Comment = _oldComment;
        }
    }
}
