namespace ZalveLia.ObviFen.Control.Iec61131
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// Shows a resource's cycle time with the unit that the resource counts it in
    /// (<see cref="Isa5Resource.CycleTimeUnits"/>), e.g. "500 µs", and reads back the number
    /// in front of the unit.
    /// </summary>
    public class TimeSpanByCyTimeUnitConverter : Int32Converter
    {
        private static EnumCycleTimeUnits GetUnits(ITypeDescriptorContext context)
        {
            var resource = context == null ? null : context.Instance as Isa5Resource;
            return resource == null ? EnumCycleTimeUnits.ms : resource.CycleTimeUnits;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is int)
                return string.Format(culture ?? CultureInfo.CurrentCulture, "{0} {1}", value, GetUnits(context));
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text != null)
            {
                text = text.Trim();
                var unit = GetUnits(context).ToString();
                if (text.EndsWith(unit, StringComparison.OrdinalIgnoreCase))
                    text = text.Substring(0, text.Length - unit.Length).TrimEnd();
                return base.ConvertFrom(context, culture, text);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
