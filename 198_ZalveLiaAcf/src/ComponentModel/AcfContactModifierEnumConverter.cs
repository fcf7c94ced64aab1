using System;
using System.Linq;
using ZalveLia.Acf.Aam.Globalization;
using ZalveLia.Acf.ComponentModel;

namespace ZalveLia.Acf.ComponentModel
{
    /// <summary>
    /// Converts a contact modifier value to and from a localizable string representation.
    /// </summary>
    public class AcfContactModifierEnumConverter : ResourceEnumConverter
    {
        /// <summary>
        /// Creates a new contact modifier enum converter instance for the specified type.
        /// </summary>
        /// <param name="type">The enum type the converter is going to be responsible.</param>
        public AcfContactModifierEnumConverter(Type type)
            : base(type, ContactModifier.ResourceManager)
        {
        }
    }
}
