using System;
using System.Linq;
using System.Text;

namespace SELDALOR.IOFramework.GenericProfileBasedModule.ViewModel
{
    /// <summary>
    /// RadixDefinition class encapsulates one of radix option information
    /// Its addition members are ItemIndex and ItemCaption, to show where the item is, and to show original string
    /// </summary>
    public class RadixDefinition
    {
        /// <summary>
        /// The index is the position in the radix list, and the caption is what the list displays.
        /// </summary>
        public RadixDefinition(ushort index, ConfigRadixEnumValue configRadixValue, string caption)
        {
            this.ItemIndex = index;
            this.ItemValue = configRadixValue;
            this.ItemCaption = caption;
        }

        public ushort ItemIndex
        {
            get;
            private set;
        }

        public ConfigRadixEnumValue ItemValue
        {
            get;
            private set;
        }

        public string ItemCaption
        {
            get;
            private set;
        }

        public override string ToString()
        {
            return ItemCaption;
        }
    }

    /// <summary>
    /// This includes the most simple functions do number system conversion
    /// There is not validator involved. If from radix and to radix is not reasonable, please be attentions
    /// the value is unpredictable.
    /// </summary>
    public class NumSystemConverter
    {
        /// <summary>
        /// Does not validate its input; an unsuitable pair of radixes gives an unpredictable
        /// result.
        /// </summary>
        public static string Convert(string numstr, ConfigRadixEnumValue preNumBase, ConfigRadixEnumValue destNumBase)
        {
            NSNumSystemConverter.InsideNumSystemConverter numConvert
                = new NSNumSystemConverter.InsideNumSystemConverter(numstr, preNumBase, destNumBase);

            return numConvert.ConvertValue();
        }

        /// <summary>
        /// Turns escaped ASCII text into a decimal word list, which the length check then counts.
        /// </summary>
        public static string ConvertASCIIValue(string asciiConfigData)
        {
            NSNumSystemConverter.InsideNumSystemConverter numConvert
                = new NSNumSystemConverter.InsideNumSystemConverter(asciiConfigData, ConfigRadixEnumValue.Ascii, ConfigRadixEnumValue.Decimal);

            return numConvert.ConvertAsciiValue(asciiConfigData);
        }
    }
}
