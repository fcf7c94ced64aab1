using System;
using System.Linq;
using ZalveLia.Acf.Aam.Globalization;
using ZalveLia.Acf.ComponentModel;

namespace ZalveLia.Acf.ComponentModel
{
    /// <summary>
    /// Converts a coil modifier value to and from a localizable string representation.
    /// </summary>
    public class AcfCoilModifierEnumConverter : ResourceEnumConverter
    {
        /// <summary>
        /// Creates a new coil modifier enum converter instance for the specified type.
        /// </summary>
        /// <param name="type">The enum type the converter is going to be responsible.</param>
        public AcfCoilModifierEnumConverter(Type type)
            : base(type, CoilModifier.ResourceManager)
        {
        }
    }
}
