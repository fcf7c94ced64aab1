/*
 * Holds one selectable baud-rate entry: an index, the rate value and the text shown for it. All
 * three are set once in the constructor and cannot be changed afterwards.
 */
namespace ModuleProfileTool
{
    public class BaudRateItemDefinition
    {
        public BaudRateItemDefinition(
            ushort index, BaudRateDenfinition bandRate, string caption)
        {
            this.ItemIndex = index;
            this.ItemValue = bandRate;
            this.ItemCaption = caption;
        }

        public ushort ItemIndex
        {
            get;
            private set;
        }

        public BaudRateDenfinition ItemValue
        {
            get;
            private set;
        }

        public string ItemCaption
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns the caption, so anywhere the item is turned into a string it reads as its
        /// caption rather than its type name.
        /// </summary>
        public override string ToString()
        {
            return this.ItemCaption;
        }
    }
}
