namespace ZalveLia.ObviFen {
    /// <summary>
    /// Converts text to Isa5CodeType. Only string sources are handled here; any other source type
    /// goes to the base converter.
    /// </summary>
    public class Isa5CodeTypeConverter : System.ComponentModel.TypeConverter {
        
        /// <summary>
        /// <see cref="System.ComponentModel.TypeConverter.CanConvertFrom"/>
        /// </summary>
        /// <param name="context"><see cref="System.ComponentModel.TypeConverter.CanConvertFrom"/></param>
        /// <param name="sourceType"><see cref="System.ComponentModel.TypeConverter.CanConvertFrom"/></param>
        /// <returns><see cref="System.ComponentModel.TypeConverter.CanConvertFrom"/></returns>
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType) {
            if ((sourceType == typeof(string))) {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }
        
        /// <summary>
        /// <see cref="System.ComponentModel.TypeConverter.ConvertFrom"/>
        /// </summary>
        /// <param name="context"><see cref="System.ComponentModel.TypeConverter.ConvertFrom"/></param>
        /// <param name="culture"><see cref="System.ComponentModel.TypeConverter.ConvertFrom"/></param>
        /// <param name="value"><see cref="System.ComponentModel.TypeConverter.ConvertFrom"/></param>
        /// <returns><see cref="System.ComponentModel.TypeConverter.ConvertFrom"/></returns>
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
            if ((value is string)) {
                var stringValue = (value as string);
                // The prefix check ignores case, so "tic" and "TICK" both give TicCode.
                if (stringValue.StartsWith("Tic", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    return Isa5CodeType.TicCode;
                }
                // Any other string, including an empty one, gives StructuredCSourceCode, so this conversion
                // never fails for text.
                return Isa5CodeType.StructuredCSourceCode;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
