/*
 * A TypeConverter that turns a string into an AcfValue through the AcfValue string constructor. It
 * turns an AcfValue back into a string through its ToString. Every other source or target type is
 * left to the base TypeConverter.
 */
using System;
using System.ComponentModel;

namespace ZalveLia.Acf.Control {
  public class AcfValueTypeConverter : TypeConverter {
    #region Constructor
    public AcfValueTypeConverter() {
    }
    #endregion
    #region TypeConverter overrides

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
      if (sourceType == typeof(String)) {
        return true;
      }
      return base.CanConvertFrom(context, sourceType);
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
      if (destinationType == typeof(String)) {
        return true;
      }
      return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Non-string values, null included, go to the base implementation; the culture is not used
    /// when a string is converted.
    /// </summary>
    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
      var strValue = value as String;
      if (strValue != null) {
        var result = new AcfValue(strValue);
        return result;
      }
      return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// Only an AcfValue requested as a String is handled here; any other value or target type goes
    /// to the base.
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
      AcfValue data = value as AcfValue;
      if (destinationType == typeof(String) && data != null) {
        return data.ToString();
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    public override bool IsValid(ITypeDescriptorContext context, object value) {
      return base.IsValid(context, value);
    }
    #endregion
    public override string ToString() {
      return base.ToString();
    }

  }
}
