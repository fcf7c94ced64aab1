using System;
using System.ComponentModel;
using System.Reflection;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// This class is the attribute class that fetches the Displayed Name of an
    /// object, enum, property or propertyitem.  The feature that this class
    /// has added is that it can look up the name in the resource file, thus
    /// providing localization capabilities.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event)]
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        #region Constructors

        /// <summary>
        /// Constructs an instance of this class
        /// Gets the resource file based on its Type specified by the
        /// resourceFileType param. It then retrieves the string by its ID,
        /// which is passed in resourceId param and its Property Descriptor.
        /// Displayed name attribute will be the resource string in given
        /// resourcefile and resource id.
        /// </summary>
        /// <param name="resourceFileType">Type of the resourceFile.</param>
        /// <param name="resourceId">Resource Id</param>
        public LocalizedDisplayNameAttribute(Type resourceFileType, string resourceId) :
            base(GetStringFromResource(resourceFileType, resourceId))
        {
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// The string is read once, when the attribute instance is created, and is fixed for that
        /// instance. A null type or an empty id throws ArgumentException.
        /// </summary>
        private static string GetStringFromResource(Type resourceFileType, string resourceId)
        {
            if (resourceFileType == null)
            {
                throw new ArgumentException();
            }
            if (string.IsNullOrEmpty(resourceId))
            {
                throw new ArgumentException();
            }

            // Call the static proerty on the resource class and return the value. 
            return (string)resourceFileType.GetProperty(resourceId, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public | BindingFlags.GetProperty).GetValue(null, null);
        }

        #endregion
    }
}
