using System;
using System.Collections;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Collections.Generic;
using System.Globalization;
using ZenmeTro;

namespace DALMELIO.DrvAPI.Protocols.LanviNix
{
    /// <summary>
    /// Type converter for ParameterID used by property editors. It expands the ID into Port,
    /// Number, Diagnostic and Virtual, and it rebuilds the ID from those four values after any
    /// edit.
    /// </summary>
    public sealed class Parameter_TypeConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// This is set only when ConvertTo receives a ParameterID from a different runtime type
        /// with the same name. After that, ConvertFromString and the InstanceDescriptor path use
        /// it.
        /// </summary>
        Type m_parameterIDType;

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Determine whether a conversion from an expanded property to some other type,
            // destinationType, can be performed.
            // Return true if destinationType is one of these supported types:
            // 1. An object of InstanceDescriptorType
            // 2. A string.
            // Otherwise, pass the CanConvertTo call to the base type.
            if (destinationType == typeof(string) || destinationType == typeof(InstanceDescriptor))
                return true;
            else
                return base.CanConvertTo(context, destinationType);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            // Determines whether changing a value on this object should require a call to 
            // the CreateInstance method to create a new value. 
            // Return true to indicate that the object has to be re-created
            // after property modifications.
            return true;
        }

        /// <summary>
        /// The dictionary keys must match the property names exactly, and each value must unbox to
        /// the type shown. A missing key or a value of another type throws from the cast.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            // Creates an instance of the object using the set property values for this object.

            int Port = (int)propertyValues["Port"];
            int Num = (int)propertyValues["Number"];
            bool Diag = (bool)propertyValues["Diagnostic"];
            bool Virt = (bool)propertyValues["Virtual"];

            // The four-argument constructor is used here, so both flags keep their edited values.
            return new ParameterID(Port, Num, Diag, Virt);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Convert an object to another type.
            // This implementation converts to a string or to an InstanceDescriptor

            // Handles ParameterID values whose type cannot be cast directly to this ParameterID type
            ParameterID id = value as ParameterID;

            // A ParameterID loaded from a different assembly load fails the 'as' cast even though
            // it has the same name. Its values are read by reflection instead.
            if (id == null && value.GetType().Name == "ParameterID")
            {
                m_parameterIDType = value.GetType();

                PropertyInfo[] propInfo = value.GetType().GetProperties();

                Boolean R_Port = false;
                int _Port = 0;
                Boolean R_Num = false;
                int _Num = 0;
                Boolean R_Virt = false;
                bool _Virt= false;
                Boolean R_Diag = false;
                bool _Diag = false;
  
                foreach (PropertyInfo prop in propInfo)
                {
                    if (prop.PropertyType == typeof(int) && prop.Name == "Port")
                    {
                        _Port=(int)prop.GetValue(value,null);
                        R_Port = true;
                        continue;
                    }
                    else if (prop.PropertyType == typeof(int) && prop.Name == "Number")
                    {
                        _Num=(int)prop.GetValue(value,null);
                        R_Num = true;
                        continue;
                    }
                    else if (prop.PropertyType == typeof(bool) && prop.Name == "Virtual")
                    {
                        _Virt = (bool)prop.GetValue(value, null);
                        R_Virt = true;
                        continue;
                    }
                    else if (prop.PropertyType == typeof(bool) && prop.Name == "Diagnostic")
                    {
                        _Diag = (bool)prop.GetValue(value, null);
                        R_Diag = true;
                        continue;
                    }

                }

                // A copy is built only if all four properties were found with the expected types.
                // Otherwise id stays null, and the call falls through to the base converter.
                if (R_Diag && R_Num && R_Port && R_Virt)
                    id = new ParameterID(_Port, _Num, _Diag, _Virt);

            }

            if (destinationType == typeof(string) && id != null)
            {
                return ConvertToString(id);
            }

            if (destinationType == typeof(InstanceDescriptor) && id != null)
            {
                // Return an object that describes a ParameterID instance.
                // The instance has the signature: ParameterID(int, int, ParameterType)
                ConstructorInfo ci;
               // The constructor is looked up on the foreign type when one was seen.
               // GetConstructor returns null if no (int, int, ParameterType) overload exists
               // there.
               if (m_parameterIDType != null) //If we are using a non-native Runtime Reflection Type
                {
                    object foreignType = ToForeignType(id.Type);
                    ci = m_parameterIDType.GetConstructor(new Type[] { typeof(int), typeof(int), foreignType.GetType() });
                    return new InstanceDescriptor(ci, new object[] { id.Port, id.Number, foreignType });
                }
                else
                    ci = typeof(ParameterID).GetConstructor(new Type[] { typeof(int), typeof(int), typeof(ParameterType) });

                // Example: Port 2, Number 10 gives the arguments { 2, 10, Type }.
                return new InstanceDescriptor(ci, new object[] { id.Port, id.Number, id.Type });
            }

            // If a conversion to another type is required, pass the object to the base class.
            return base.ConvertTo(context, culture, value, destinationType);
        }
        /// <summary>
        /// Example output: "2, #10, " followed by the enum name of Type. ConvertFromString splits
        /// this text back into its parts.
        /// </summary>
        public string ConvertToString(ParameterID parameterID)
        {
            string returnVal = parameterID.Port.ToString() + ", #" + parameterID.Number.ToString() + ", ";
            ParameterType_TypeConverter converter = new ParameterType_TypeConverter();
            returnVal += converter.ConvertToString(parameterID.Type);
            return returnVal;
        }
        /// <summary>
        /// Returning false for string stops editors from offering free-text entry, even though
        /// ConvertFrom can still parse a string if it is called directly.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return false; // only ever allow from Instance Descriptor
            }

            return base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                return ConvertFromString(value as string);
            }

            // Pass to the base class.
            return base.ConvertFrom(context, culture, value);
        }
        /// <summary>
        /// Commas, spaces and '#' all act as separators, and empty pieces are dropped. For example,
        /// "2, #10, X" becomes ["2", "10", "X"], and every piece after the second is joined back
        /// with single spaces to form the type name.
        /// </summary>
        public object ConvertFromString(string value)
        {
            // The converter allows formats of: "Port, #Num, type", "Port #Num, type", "Port, #Num type", or "Port #Num type"
            string[] parts = value.Split(new char[] { ',', ' ', '#' }, StringSplitOptions.RemoveEmptyEntries);


            // The input needs at least a port, a number and one type word. Null input throws at
            // Split, and text that is not a number throws at int.Parse.
            if (parts.Length < 3)
                throw new Exception("Not Enough Information");

            int port = int.Parse(parts[0].Trim());
            int number = int.Parse(parts[1].Trim());
            ParameterType type;
            ParameterType_TypeConverter converter = new ParameterType_TypeConverter();
            string val = "";
            ParameterID id;
            for (int i = 2; i < parts.Length; i++)
                val += parts[i] + " ";

            // Enum.Parse is case-sensitive here and throws on an unknown name.
            type = converter.ConvertFromString(val.Trim());

             if (m_parameterIDType != null)
                return m_parameterIDType.InvokeMember(null,BindingFlags.CreateInstance, null, null, new object[] { port, number, ToForeignType(type) });

            id = new ParameterID();
            id = new ParameterID(port, number, type);
            
            return id;

        }

        private object ToForeignType(ParameterType type)
        {
            Type foreignEnum = m_parameterIDType.Assembly.GetType(typeof(ParameterType).FullName);
            return Enum.Parse(foreignEnum, type.ToString());
        }

      /// <summary>
      /// The base order would follow reflection, so the four ID fields are pinned to a fixed
      /// display order.
      /// </summary>
      public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Return the properties of this object in a fixed order

            PropertyDescriptorCollection properties = base.GetProperties(context, value, attributes);

            return properties.Sort(new string[] { "Port", "Number", "Diagnostic", "Virtual" });
        }

    }

    /// <summary>
    /// Converts ParameterType to and from its enum member name.
    /// </summary>
    public sealed class ParameterType_TypeConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Determine whether a conversion from an expanded property to some other type,
            // destinationType, can be performed.
            // Return true if destinationType is one of these supported types:
            // 1. A string.
            // Otherwise, pass the CanConvertTo call to the base type.

            if (destinationType == typeof(string))
            {
                return true;
            }


            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return ConvertToString((ParameterType)value);
            }

            // If a conversion to another type is required, pass the object to the base class.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public string ConvertToString(ParameterType value)
        {
            // A value with no named member returns null.
            return Enum.GetName(typeof(ParameterType), value);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return false; // Only support from Instance Descriptor
            }

            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                return ConvertFromString(value as string);
            }

            // Pass to the base class.
            return base.ConvertFrom(context, culture, value);
        }

        public ParameterType ConvertFromString(string value)
        {
            return (ParameterType)Enum.Parse(typeof(ParameterType), value);
        }


    }

}
