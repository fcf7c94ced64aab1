namespace ZalveLia.ObviFen.DeviceManagement
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// Shows a target by its name in property grids and hands the target itself on where a
    /// target is asked for.
    /// </summary>
    public class Isa5TargetTypeConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(IIsa5Target) || destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(IIsa5Target))
            {
                return value as IIsa5Target;
            }
            var target = value as IIsa5Target;
            if (destinationType == typeof(string) && target != null)
            {
                return target.Name;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
