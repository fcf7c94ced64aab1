namespace ZalveLia.Workbench.PluginUtilities
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Helpers for looking up runtime property descriptors.
    /// </summary>
    public class ReflectionUtilities
    {
        /// <summary>
        /// Gets the runtime property descriptor with the given name of the component.
        /// </summary>
        public static PropertyDescriptor GetRunTimeTypeDescriptor(object component, string propertyDescriptorName)
        {
            if (string.IsNullOrEmpty(propertyDescriptorName))
            {
                // A null or empty name is rejected before the lookup.
                throw new ArgumentNullException();
            }

            var properties = TypeDescriptor.GetProperties(component);
            // The match ignores letter case.
            var property = properties.Find(propertyDescriptorName, true);

            if (property == null)
            {
                throw new MissingMemberException(string.Format("Unable to find the requested property descriptor: {0}", propertyDescriptorName));
            }

            return property;
        }

        /// <summary>
        /// Gets the type converter of the named runtime property of the component.
        /// </summary>
        public static TypeConverter GetRunTimeTypeConverter(object component, string propertyDescriptorName)
        {
            var propertyDescriptor = ReflectionUtilities.GetRunTimeTypeDescriptor(component, propertyDescriptorName);
            // The null check never matches, since a missing property already threw
            // MissingMemberException above.
            return propertyDescriptor == null ? null : propertyDescriptor.Converter;
        }
    }
}
