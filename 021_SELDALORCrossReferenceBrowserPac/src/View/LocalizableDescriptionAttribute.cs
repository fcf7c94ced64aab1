using System;
using System.ComponentModel;
using System.Resources;
using System.Globalization;
using System.Reflection;

namespace SELDALOR.CrossReferenceBrowserPackage.View
{
    /// <summary>
    /// Define a Description attribute that can be localized from resources files
    /// </summary>
    [AttributeUsage(     AttributeTargets.All,
                         Inherited = false,
                         AllowMultiple = true)]
    public sealed class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        #region Instance data

        // Store the type of the resources
        readonly Type resourcesType;
        // Store if allready localized
        bool isLocalized;

        #endregion Instance data
        #region Overrides

        /// <summary>
        /// Localized description
        /// </summary>
        public override string Description
        {
            // The lookup runs only on the first read. After that the stored value is returned,
            // even if it was never translated.
            get
            {
                // If it's not localized
                if (!isLocalized)
                {

                    // Get the properties of the resources type
                    ResourceManager resMan = resourcesType.InvokeMember("ResourceManager",
                                                                  BindingFlags.Static |
                                                                  BindingFlags.Public |
                                                                  BindingFlags.NonPublic |
                                                                  BindingFlags.GetProperty,
                                                                 null,
                                                                 null,
                                                                 new object[0]) as ResourceManager;
                    // Get the current language
                    CultureInfo ci = resourcesType.InvokeMember("Culture",
                                                                    BindingFlags.Static |
                                                                    BindingFlags.Public |
                                                                    BindingFlags.NonPublic |
                                                                    BindingFlags.GetProperty,
                                                                   null,
                                                                   null,
                                                                   new object[0]) as CultureInfo;

                    // Resources are localized
                    isLocalized = true;
                    // If properties are valid
                    if (resMan != null)
                    {
                        // Init base value with the localized version for the description string
                        DescriptionValue = resMan.GetString( DescriptionValue, ci );
                    }
                }  // End if not localized

                // When the resources type exposes no ResourceManager, this is the text given to
                // the constructor, unchanged.
                return DescriptionValue; ;
            }
        }
        #endregion Overrides
        #region Constructors and destructor

        /// <summary>
        /// Initializes a new instance. Store the reference in the base class, so when the prop Description in "get" has not localized 
        /// it returns again the originanl reference to the description taken from the given resource
        /// </summary>
        /// <param name="description">Description to store</param>
        public LocalizableDescriptionAttribute( string description , System.Type resourcesType ) : base( description )
        {
            // Store the type of the resource
            this.resourcesType = resourcesType;

        } // End LocalizableDescriptionAttribute() 

        #endregion Constructors and destructor
    }
}
