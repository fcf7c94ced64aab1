using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace ZalveLia.Workbench.PluginUtilities
{
    /// <summary>
    /// Property lookups go through the runtime type descriptor, so properties added by type
    /// descriptor providers or custom type descriptors are found as well as plain reflected ones.
    /// </summary>
    public class ReflectionUtilities
    {
         /// <summary>
         /// Gets the run time type descriptor.
         /// </summary>
         /// <param name="component">The component.</param>
         /// <param name="propertyDescriptorName">Name of the property descriptor.</param>
         /// <returns></returns>
         /// <exception cref="System.ArgumentNullException"></exception>
         /// <exception cref="System.MissingMemberException"></exception>
         [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Component", Justification = "Component is a defined parameter and is used externally")]
        public static PropertyDescriptor GetRunTimeTypeDescriptor(object component, string propertyDescriptorName)
        {
            // An empty name is rejected the same way as a null one, with an ArgumentNullException
            // that carries no parameter name.
            if (string.IsNullOrEmpty(propertyDescriptorName))
            {
                throw new ArgumentNullException();
            }
            // all the properties of the object instance delegated in property grid at runtime
            PropertyDescriptorCollection descriptorCollection = TypeDescriptor.GetProperties(component);

            // find the particular property descriptor with the name specified
            PropertyDescriptor descriptor = descriptorCollection.Find(propertyDescriptorName, true);
            // Find with ignoreCase true means the name matches regardless of letter case; a miss
            // throws instead of returning null.
            if (descriptor == null)
            {
                throw new MissingMemberException(String.Format("Unable to find the requested property descriptor: {0}", propertyDescriptorName));
            }
            return descriptor;
        }

        /// <summary>
        /// Gets the run time type converter.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="propertyDescriptorName">Name of the property descriptor.</param>
        public static TypeConverter GetRunTimeTypeConverter(object component, string propertyDescriptorName)
        {
            PropertyDescriptor descriptor = GetRunTimeTypeDescriptor(component, propertyDescriptorName);
            // GetRunTimeTypeDescriptor throws rather than returning null, so this branch is not
            // reached by the shown code.
            if (descriptor == null)
            {
                return null;
            }
            return descriptor.Converter;
        }
    }
}
