/*
 * Holds one selectable product-type entry: an index, the product type value and its display
 * caption. All three are fixed at construction because the setters are private.
 */
namespace ModuleProfileTool
{
    public class ProductTypeItemDefinition
    {
        public ProductTypeItemDefinition(
            ushort index, ProductTypeDefinition productType, string caption)
        {
            this.ItemIndex = index;
            this.ItemValue = productType;
            this.ItemCaption = caption;
        }

        public ushort ItemIndex
        {
            get;
            private set;
        }

        public ProductTypeDefinition ItemValue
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
        /// Returns the caption, so the item's string form is the text shown for it, not the type
        /// name.
        /// </summary>
        public override string ToString()
        {
            return this.ItemCaption;
        }
    }
}
