using System;
using System.Linq;
using ZalveLia.Acf.Aam.Globalization;
using ZalveLia.Acf.ComponentModel;

namespace ZalveLia.Acf.ComponentModel
{
    /// <summary>
    /// Converts a AAM value to and from a localizable string representation.
    /// </summary>
    public class AcfLocalizedEnumConverter : ResourceEnumConverter
    {
        /// <summary>
        /// Creates a new generic localized enum converter for the specified type.
        /// </summary>
        /// <param name="type">The enum type the converter is going to be responsible.</param>
        public AcfLocalizedEnumConverter(Type type)
            : base(type, ZalveLia.Acf.Aam.Globalization.Aam.ResourceManager)
        {
        }
    }
}
