/*
 * A plain string-to-object dictionary of property names and values, applied after the attribute
 * defaults. For a DefaultValueProvider, lookup uses the default case-sensitive comparer, so
 * "targetportnumber" matches nothing. Keys that name no property are ignored, and a null provider
 * changes nothing.
 */
namespace ZalveLia.Opc.ConfigurationInfo
{
    using System.Collections.Generic;

    internal class DefaultValueProvider : Dictionary<string, object>, IDefaultValueProviderDictionary
    {
    }

    internal static class DefaultValueProviderExtension
    {
        public static void InitDefaultValue(this object instance, IDefaultValueProviderDictionary defaultValueProvider)
        {
            if (defaultValueProvider != null)
            {
                foreach (System.ComponentModel.PropertyDescriptor prop in System.ComponentModel.TypeDescriptor.GetProperties(instance))
                {
                    if (defaultValueProvider.ContainsKey(prop.Name))
                    {
                        prop.SetValue(instance, defaultValueProvider[prop.Name]);
                    }
                }
            }
        }
    }
}
