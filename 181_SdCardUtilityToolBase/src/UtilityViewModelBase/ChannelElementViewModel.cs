/*
 * Holds a fixed index and caption for one channel entry, both set once in the constructor.
 */
using SdCardUtilityToolBase;

namespace UtilityViewModelBase
{
    public class ChannelElementViewModel : ObservableObject
    {
        public ChannelElementViewModel(ushort index, string caption)
        {
            ItemIndex = index;
            ItemCaption = caption;
        }

        public ushort ItemIndex
        {
            get; private set;
        }

        public string ItemCaption
        {
            get; private set;
        }

        /// <summary>
        /// Returns the caption, so a control that shows this object displays it.
        /// </summary>
        public override string ToString()
        {
            return ItemCaption;
        }
    }
}
