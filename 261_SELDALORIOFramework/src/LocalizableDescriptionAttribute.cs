namespace SELDALOR.IOFramework
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;

    /// <summary>
    /// Description attribute whose text is looked up in a resource class
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// The resource class holding the localized descriptions
        /// </summary>
        private readonly Type _resourcesType;

        /// <summary>
        /// Whether the description has already been localized
        /// </summary>
        private bool _isLocalized;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="description">Resource key of the description</param>
        /// <param name="resourcesType">Resource class holding the description</param>
        public LocalizableDescriptionAttribute(string description, Type resourcesType)
            : base(description)
        {
            // The type is only stored here; it is read by reflection on first access to
            // Description, so a type without a static ResourceManager property fails then, not at
            // construction.
            _resourcesType = resourcesType;
        }

        /// <summary>
        /// Gets the localized description
        /// </summary>
        public override string Description
        {
            get
            {
                // Localization runs once per attribute instance; afterwards DescriptionValue holds
                // the translated text and is returned as is.
                if (!_isLocalized)
                {
                    var resourceManager = _resourcesType.InvokeMember(
                        "ResourceManager",
                        BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty,
                        null,
                        null,
                        new object[0]) as ResourceManager;

                    var culture = _resourcesType.InvokeMember(
                        "Culture",
                        BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty,
                        null,
                        null,
                        new object[0]) as CultureInfo;

                    // Set before the lookup so a missing resource manager is not searched for
                    // again on every read; the key text then stays as the description.
                    _isLocalized = true;

                    if (resourceManager != null)
                    {
                        // A null culture makes the resource manager use the current UI culture. An
                        // unknown key yields null, which replaces the key.
                        DescriptionValue = resourceManager.GetString(DescriptionValue, culture);
                    }
                }

                return DescriptionValue;
            }
        }
    }
}
