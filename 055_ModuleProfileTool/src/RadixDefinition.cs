/*
 * An entry for one radix choice, made of an index, the converter's radix value and a display
 * caption. None of them can change after construction, and ToString returns the caption.
 */
using NSNumSystemConverter;

namespace ModuleProfileTool
{
    public class RadixDefinition
    {
        public RadixDefinition(ushort index, RadixEnumValue radixValue, string caption)
        {
            ItemIndex = index;
            ItemValue = radixValue;
            ItemCaption = caption;
        }//End of Constructor

        public ushort ItemIndex { get; private set; }
        public RadixEnumValue ItemValue { get; private set; }
        public string ItemCaption { get; private set; }

        public override string ToString()
        {
            return ItemCaption;
        }
    }//End of RadixDefinition
}//End of Namesapce
