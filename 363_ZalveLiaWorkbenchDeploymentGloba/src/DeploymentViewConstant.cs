using System;

namespace ZalveLia.Workbench.Deployment.Globalization
{
    /// <summary>
    /// Class that represents the globalization of the DeploymentView
    /// </summary>
    public class DeploymentViewConstant
    {
        #region Constants

        #region Categories

        /// <summary>
        /// Name of category "Object generic"
        /// </summary>
        public const string CategoryObjectGeneric = "CategoryObjectGeneric";

        #endregion

        #region Properties

        /// <summary>
        /// Name of property "NameStatusUnknownColor"
        /// </summary>
        public const string NameStatusUnknownColor = "NameStatusUnknownColor";
        /// <summary>
        /// Name of property "NameStatusOfflineColor"
        /// </summary>
        public const string NameStatusOfflineColor = "NameStatusOfflineColor";
        /// <summary>
        /// Name of property "NameStatusRunColor"
        /// </summary>
        public const string NameStatusRunColor = "NameStatusRunColor";
        /// <summary>
        /// Name of property "NameStatusStopColor"
        /// </summary>
        public const string NameStatusStopColor = "NameStatusStopColor";
        /// <summary>
        /// Name of property "NameStatusIdleColor"
        /// </summary>
        public const string NameStatusIdleColor = "NameStatusIdleColor";
        /// <summary>
        /// Name of property "NameStatusBreakColor";
        /// </summary>
        public const string NameStatusBreakColor = "NameStatusBreakColor";
        /// <summary>
        /// Name of property "NameStatusErrorColor"
        /// </summary>
        public const string NameStatusErrorColor = "NameStatusErrorColor";
        /// <summary>
        /// Name of property "NameNbDevicePerRow"
        /// </summary>
        public const string NameNbDevicePerRow = "NameNbDevicePerRow";
        /// <summary>
        /// Name of property "NameDevicePositionOffsetPerRow"
        /// </summary>
        public const string NameDevicePositionOffsetPerRow = "NameDevicePositionOffsetPerRow";

        /// <summary>
        /// Description of property "DescriptionStatusUnknownColor"
        /// </summary>
        public const string DescriptionStatusUnknownColor = "DescriptionStatusUnknownColor";
        /// <summary>
        /// Description of property "DescriptionStatusOfflineColor"
        /// </summary>
        public const string DescriptionStatusOfflineColor = "DescriptionStatusOfflineColor";
        /// <summary>
        /// Description of property "DescriptionStatusRunColor"
        /// </summary>
        public const string DescriptionStatusRunColor = "DescriptionStatusRunColor";
        /// <summary>
        /// Description of property "DescriptionStatusStopColor"
        /// </summary>
        public const string DescriptionStatusStopColor = "DescriptionStatusStopColor";
        /// <summary>
        /// Description of property "DescriptionStatusIdleColor"
        /// </summary>
        public const string DescriptionStatusIdleColor = "DescriptionStatusIdleColor";
        /// <summary>
        /// Description of property "DescriptionStatusBreakColor"
        /// </summary>
        public const string DescriptionStatusBreakColor = "DescriptionStatusBreakColor";
        /// <summary>
        /// Description of property "DescriptionStatusErrorColor"
        /// </summary>
        public const string DescriptionStatusErrorColor = "DescriptionStatusErrorColor";
        /// <summary>
        /// Description of property "DescriptionNbDevicePerRow"
        /// </summary>
        public const string DescriptionNbDevicePerRow = "DescriptionNbDevicePerRow";
        /// <summary>
        /// Description of property "DescriptionDevicePositionOffsetPerRow"
        /// </summary>
        public const string DescriptionDevicePositionOffsetPerRow = "DescriptionDevicePositionOffsetPerRow";

        #endregion

        #region Gategories

        /// <summary>
        /// Name of Gategory "CategoryColor"
        /// </summary>
        public const string CategoryColor = "CategoryColor";
        /// <summary>
        /// Name of category "CategoryLayout"
        /// </summary>
        public const string CategoryLayout = "CategoryLayout";

        #endregion

        #endregion

        /// <summary>
        /// Custom description attribute for DeploymentView
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]
        public sealed class DescriptionAttribute : System.ComponentModel.DescriptionAttribute
        {
            #region Fields

            /// <summary>
            /// Indicates the presence of process globalization
            /// </summary>
            private bool _replaced;

            #endregion

            #region Constructor

            /// <summary>
            /// Creates a description whose text is looked up in the localized resources
            /// </summary>
            /// <param name="description">Resource key of the description</param>
            public DescriptionAttribute(string description)
                : base(description)
            {
            }

            /// <summary>
            /// Gets the localized description of the component
            /// </summary>
            public override string Description
            {
                // The key is resolved once per attribute instance, on the first read, against the
                // UI culture of the thread doing that read. A later change of CurrentUICulture is
                // not reflected for this instance. The lookup also ignores Deployment.Culture,
                // because it passes CurrentUICulture explicitly.
                get
                {
                    //Attempt to the description of the resources if not already done
                    if (!_replaced)
                    {
                        // The flag is set before the lookup, so a lookup that throws is not
                        // retried. Later reads then return the resource key unchanged, since
                        // DescriptionValue was never overwritten.
                        _replaced = true;

                        // Change the value to a description of the local
                        DescriptionValue = Globalization.Deployment.ResourceManager.GetString(base.Description, System.Globalization.CultureInfo.CurrentUICulture);
                    }

                    // For a key absent from the resources, ResourceManager.GetString returns null.
                    // In that case DescriptionValue holds null, and this getter returns null
                    // rather than the key.
                    return base.Description;
                }
            }

            #endregion
        }

        /// <summary>
        /// Custom display name attribute for DeploymentView
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]    
        public sealed class DisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
        {
            #region Fields

            /// <summary>
            /// Indicates the presence of process globalization
            /// </summary>
            private bool _replaced;

            #endregion
            
            #region Constructor

            /// <summary>
            /// Creates a display name whose text is looked up in the localized resources
            /// </summary>
            /// <param name="displayName">Resource key of the display name</param>
            public DisplayNameAttribute(string displayName)
                : base(displayName)
            {
            }

            /// <summary>
            /// Gets the localized DisplayName of the component
            /// </summary>
            public override string DisplayName
            {
                // This works the same way as the description attribute. The constructor argument
                // is a resource key, such as DeploymentViewConstant.NameNbDevicePerRow, not
                // display text. The first read replaces it with the text for the thread's current
                // UI culture, and that text is kept for the lifetime of the instance.
                get
                {
                    //Attempt to the description of the resources if not already done
                    if (!_replaced)
                    {
                        // The flag is raised before GetString runs. If the lookup throws, later
                        // reads skip it and return the raw key.
                        _replaced = true;

                        // Change the value to a description of the local
                        DisplayNameValue = Globalization.Deployment.ResourceManager.GetString(base.DisplayName, System.Globalization.CultureInfo.CurrentUICulture);
                    }

                    // This holds null when the key is missing from the resources, because
                    // DisplayNameValue was overwritten with the result of GetString.
                    return base.DisplayName;
                }

            }
            #endregion

        }

        /// <summary>
        /// Custom category attribute for DeploymentView
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]
        public sealed class CategoryAttribute : System.ComponentModel.CategoryAttribute
        {
            /// <summary>
            /// Creates a property category
            /// </summary>
            /// <param name="category"> Name of the property category </param>
            public CategoryAttribute(string category)
                : base(category)
            {
            }

            /// <summary>
            /// Look up localized strings
            /// </summary>
            /// <param name="value">String to find</param>
            /// <returns>String localized</returns>
            protected override string GetLocalizedString(string value)
            {
                // The base CategoryAttribute calls this on the first read of Category and caches
                // the result. When this returns null, as GetString does for an unknown key, the
                // base keeps the name passed to the constructor. For example, a category named
                // "CategoryLayout" shows "Options de présentation" under a French UI culture. A
                // name without a resource shows as written. Deployment.Culture is bypassed here as
                // well, because the culture is passed explicitly.
                return Globalization.Deployment.ResourceManager.GetString(value, System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
    }
}
