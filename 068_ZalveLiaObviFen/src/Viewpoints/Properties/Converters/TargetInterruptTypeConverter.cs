namespace ZalveLia.ObviFen.Viewpoints.Properties.Converters
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    using ZalveLia.ObviFen.Control;
    using ZalveLia.ObviFen.Control.Iec61131;
    using ZalveLia.ObviFen.Core.Authoring;
    using ZalveLia.ObviFen.DeviceManagement;
    using ZalveLia.ObviFen.Utilities;

    using Acf;

    /// <summary>
    /// This class is a type converter for converting between a target interrupt and string type.
    /// </summary>
    internal class TargetInterruptTypeConverter : TypeConverter
    {
        #region Private methods

        /// <summary>
        /// Gets the parent Isa5Program from the specific context.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <returns>The Program</returns>
        private static Isa5Program GetProgramFromContext(ITypeDescriptorContext context)
        {
            Isa5Program il = context.Instance as Isa5Program;
            // With several objects selected the grid passes an array; only the first is used to
            // find the program.
            if (il == null && context.Instance is System.Array)
            {
                // The cast assumes an object array; an array of another element type would throw.
                il = ((object[])context.Instance)[0] as Isa5Program;
            }

            if (il == null)
            {
                // Interrupt parameters carry their owning program, so those are resolved through
                // it.
                InterruptParameters ip = context.Instance as InterruptParameters;
                if (ip != null)
                {
                    il = ip.Program;
                }
            }
            return il;
        }

        #endregion // Private methods

        #region Overrides

        /// <summary>
        /// Gets a value indicating whether this authoring object can be converted from a given type using the specified context.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="sourceType">The Type to convert to.</param>
        /// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Gets a value indicating whether this converter can convert the object to the specified type, using the specified context.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="destinationType">The Type to convert to.</param>
        /// <returns>True if this converter can perform the conversion; otherwise, false.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (typeof(IIsa5TargetInterrupt).IsAssignableFrom(destinationType))
            {
                return true;
            }

            if (destinationType == typeof(string))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Convert from a string value.
        /// </summary>
        /// <param name="context">Not in use</param>
        /// <param name="culture">Not in use</param>
        /// <param name="value">The string</param>
        /// <returns>
        /// The interrupt
        /// </returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            object result = null;

            if (value is string)
            {
                Isa5Program il = GetProgramFromContext(context);
                if (il != null)
                {
                    IAcfCollection<IIsa5TargetInterrupt> target = Interrupts.GetDeviceInterrupts(il);
                    // Looks among all device interrupts, not only the unused ones, so the current
                    // value still converts back; an unknown name gives null instead of throwing.
                    result = target.FirstOrDefault(item => item.Name == (string)value);
                }
            }

            return result;
        }

        /// <summary>
        /// Convert an interrupt to a string value.
        /// </summary>
        /// <param name="context">Not in use</param>
        /// <param name="culture">Not in use</param>
        /// <param name="value">The value</param>
        /// <param name="destinationType">The type</param>
        /// <returns>
        /// The string of the interrupt
        /// </returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            IIsa5TargetInterrupt targetInterrupt = value as IIsa5TargetInterrupt;
            if (destinationType == typeof(string) && targetInterrupt!=null)
            {
                return targetInterrupt.Name;
            }

            if (destinationType == typeof(string) && value is string)
            {
                return value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets a value indicating whether changing a value on this property should require a call to the CreateInstance to 
        /// create a new value.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <returns>True if the object may contain sub-ordinate elements; otherwise, false.</returns>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return false;
        }

        /// <summary>
        /// Gets a value indicating whether the object can represent itself a sub-props window.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <returns>True if this object can provide props; otherwise, false.</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return false;
        }

        /// <summary>
        /// Returns a collection of the objects that types validate.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <returns>
        /// A StandardValuesCollection that represents a standard values collection.
        /// </returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            TypeConverter.StandardValuesCollection result = null;

            Isa5Program program = GetProgramFromContext(context);
            if(program !=null)
            {
                // Only unused interrupts are offered, so an interrupt already assigned elsewhere
                // cannot be picked again.
                IAcfCollection<IIsa5TargetInterrupt> unused = Interrupts.GetUnusedInterrupts(program);

                if (unused != null)
                {
                    List<IIsa5TargetInterrupt> list = new List<IIsa5TargetInterrupt>(unused);

                    result = new TypeConverter.StandardValuesCollection(list.ToArray());
                }
            }

            // Null when no program or list is available; the grid then shows no drop-down items.
            return result;
        }

        /// <summary>
        /// Gets whether the standard values are an exclusive list.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <returns>False always.</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }

        /// <summary>
        /// Gets a value that the object supports a standard set of values.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <returns>A true always.</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        #endregion // Overrides
    }
}
