/*
 * Gives the binding group's network a value type with a dropdown in the property grid.
 * BindingNetworkName wraps a mutable name string. Its converter turns strings into and out of that
 * wrapper and supplies the list of choices, which always starts with HSD and then adds the names
 * of networks whose connections in the owning configuration are marked for binding. Because the
 * choices are exclusive, the grid only accepts names from that list.
 */
namespace ZalveLia.ObviFen.Viewpoints.Properties
{
    using ZalveLia.ObviFen.Control;
    using ZalveLia.ObviFen.Control.Iec61131;
    using ZalveLia.ObviFen.DeviceManagement;
    using ZalveLia.ObviFen.Globalization;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    [TypeConverter(typeof(BindingNetworkNameTypeConverter))]
    public class BindingNetworkName
    {
        private string _name;

        public BindingNetworkName(string name)
        {
            this._name = name;
        }

        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Copies the name into this instance instead of replacing it, so holders of the same
        /// object, such as ExportedBindingGroup, see the change.
        /// </summary>
        internal void SetName(BindingNetworkName value)
        {
            this._name = value.Name;
        }
    }

    internal class BindingNetworkNameTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (typeof(BindingNetworkName).IsAssignableFrom(destinationType))
            {
                return true;
            }
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A string from the grid becomes a new wrapper, a wrapper passes through, and anything
            // else is rejected with ArgumentException.
            if (value is string)
            {
                object instance = context.Instance;
                return new BindingNetworkName((string) value);
            }
            if (value is BindingNetworkName)
            {
                return value;
            }
            throw new ArgumentException();
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (typeof(BindingNetworkName).IsAssignableFrom(destinationType))
            {
                return (value as BindingNetworkName);
            }
            if ((destinationType == typeof(BindingNetworkName)) && (value is string))
            {
                return new BindingNetworkName((string) value);
            }
            // Converting to string shows the wrapped name and a string passes through; any other
            // combination, including a null value, gives an empty string.
            if ((destinationType == typeof(string)) && (value is BindingNetworkName))
            {
                return ((BindingNetworkName) value).Name;
            }
            if ((destinationType == typeof(string)) && (value is string))
            {
                return value;
            }
            return string.Empty;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<BindingNetworkName> values = new List<BindingNetworkName>();
            // HSD is always offered first, even when the instance is not a binding group or its
            // thread has no network collection provider.
            BindingNetworkName name = new BindingNetworkName("HSD");
            values.Add(name);
            Isa5ExportedBindingGroup instance = context.Instance as Isa5ExportedBindingGroup;
            if (instance == null)
            {
                return new TypeConverter.StandardValuesCollection(values);
            }
            if (instance.GetThreadElements<ZalveLia.Acf.Control.Network.IAcfNetworkCollectionProvider>().FirstOrDefault<ZalveLia.Acf.Control.Network.IAcfNetworkCollectionProvider>() == null)
            {
                return new TypeConverter.StandardValuesCollection(values);
            }
            // Connections are taken from the grandparent configuration; if the group is not two
            // levels below an Isa5Configuration, only HSD is offered.
            Isa5Configuration configuration = instance.Parent.Parent as Isa5Configuration;
            if (configuration != null)
            {
                foreach (ZalveLia.Acf.Control.Network.IAcfConnection connection in configuration.Connections)
                {
                    if (((Isa5NetworkInfo) connection.ConnectionInfo.NetworkInfo).UsedForBinding)
                    {
                        string str = connection.Network.Name;
                        // Names are deduplicated by exact comparison, so connections to A (for
                        // binding), B (not for binding) and A again give the list HSD, A.
                        if (!(from n in values
                            where n.Name == str
                            select n).Any<BindingNetworkName>())
                        {
                            name = new BindingNetworkName(str);
                            values.Add(name);
                        }
                    }
                }
            }
            return new TypeConverter.StandardValuesCollection(values);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // True makes the grid offer only the standard values, so names cannot be typed in
            // freely.
            return true;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
