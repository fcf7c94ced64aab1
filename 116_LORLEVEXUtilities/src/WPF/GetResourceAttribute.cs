using System;
using System.Windows;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>Attribute for get resource.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class GetResourceAttribute : Attribute
    {
        /// <summary>
        /// Name of the target property without its "Property" suffix. SetValue appends the suffix
        /// to find the dependency property field.
        /// </summary>
        public string TargetProperty { get; set; }
        public string ResourceString { get; set; }
        public Type ResourceType { get; set; }

        /// <summary>Constructor.</summary>
        public GetResourceAttribute()
        {
        }

        /// <summary>Constructor.</summary>
        ///
        /// <param name="targetProperty">The target property.</param>
        public GetResourceAttribute(string targetProperty)
        {
            TargetProperty = targetProperty;
        }

        /// <summary>Constructor.</summary>
        ///
        /// <param name="targetProperty"> The target property.</param>
        /// <param name="resourceType">   Type of the resource.</param>
        /// <param name="resourceString"> The resource string.</param>
        public GetResourceAttribute(string targetProperty,
                                    Type resourceType, string resourceString)
        {
            TargetProperty = targetProperty;
            ResourceType = resourceType;
            ResourceString = resourceString;
        }

        /// <summary>Constructor.</summary>
        ///
        /// <param name="targetProperty"> The target property.</param>
        /// <param name="resourceString"> The resource string.</param>
        public GetResourceAttribute(string targetProperty,
                                    string resourceString)
        {
            TargetProperty = targetProperty;
            ResourceString = resourceString;
        }

        /// <summary>Gets a resource.</summary>
        ///
        /// <returns>The resource.</returns>
        public object GetResource()
        {
            // With a type, the resource is looked up by ComponentResourceKey. Otherwise
            // ResourceString is used as a plain key. FindResource throws when the key is not
            // found.
            if (ResourceType.IsNotNull())
                return Application.Current.FindResource(
                        new ComponentResourceKey(ResourceType, ResourceString));
            else
                return Application.Current.FindResource(ResourceString);
        }

        /// <summary>Sets a value.</summary>
        ///
        /// <param name="obj">The object.</param>
        public void SetValue(DependencyObject obj)
        {
            // For example, TargetProperty "Background" resolves to the BackgroundProperty field on
            // the object's runtime type.
            obj.SetValue(obj.GetType().GetDependencyPropertyFromName(TargetProperty + "Property"), GetResource());
        }
    }
}
