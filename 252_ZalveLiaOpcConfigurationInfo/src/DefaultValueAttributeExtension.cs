/*
 * Walks every property that TypeDescriptor reports for an object and assigns the value from its
 * DefaultValue attribute, leaving properties without one untouched. The stored value must match
 * the property type, which is why Config casts its byte defaults.
 */
namespace ZalveLia.Opc.ConfigurationInfo
{
    using System.ComponentModel;

    internal static class DefaultValueAttributeExtension
    {
        public static void InitDefaultValueAttribute(this object instance)
        {
            DefaultValueAttribute defaultValueAttribute;
            foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(instance))
            {  
                defaultValueAttribute = (DefaultValueAttribute)prop.Attributes[typeof(DefaultValueAttribute)];
                if (defaultValueAttribute != null)
                {
                    prop.SetValue(instance, defaultValueAttribute.Value);
                }
            }
        }
    }
}
