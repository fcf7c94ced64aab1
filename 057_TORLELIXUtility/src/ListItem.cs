namespace TORLELIX.Utility
{
    #region References
    using System.Globalization;
    using System.Resources;

    using TORLELIX.Vsx.Globalization;
    #endregion

    /// <summary>
    /// Represents an item that wraps an enum.
    /// </summary>
    /// <typeparam name="TEnum">The type of the enum to be wrapped.</typeparam>
    public class ListItem<TEnum>
        where TEnum : struct
    {
        #region Properties
        /// <summary>
        /// Gets or sets the value of enum object.
        /// </summary>
        public TEnum EnumItemValue { get; set; }

        /// <summary>
        /// Gets or sets the resource manager.
        /// </summary>
        private ResourceManager ResourceMgr { get; set; }

        /// <summary>
        /// Gets or sets the resource culture.
        /// </summary>
        private CultureInfo ResourceCulture { get; set; }

        /// <summary>
        /// Gets the display string of current enum object.
        /// </summary>
        public string DisplayString
        {
            get
            {
                // The display text is looked up on every read, so a change of resource manager or
                // culture after construction is not possible, but the key must exist or the lookup
                // throws.
                return EnumUtil<TEnum>.GetEnumDisplayString(this.EnumItemValue, this.ResourceMgr, this.ResourceCulture);
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Initializes a new instance of the ListItem class.
        /// </summary>
        /// <param name="enumType">The enum object type.</param>
        public ListItem(TEnum enumType)
            : this(enumType, EnumRes.ResourceManager, ThreadCultureUtil.CurrentThreadCulture.GetCurrentUICultureInfo())
        {
        }

        /// <summary>
        /// Initializes a new instance of the ListItem class.
        /// </summary>
        /// <param name="enumType">The enum object type.</param>
        /// <param name="resourceMgr">The resource manager.</param>
        /// <param name="culture">The resource culture.</param>
        public ListItem(TEnum enumType, ResourceManager resourceMgr, CultureInfo culture)
        {
            // The culture is captured once here; a later change of UI culture does not affect this
            // item.
            this.EnumItemValue = enumType;
            this.ResourceMgr = resourceMgr;
            this.ResourceCulture = culture;
        }

        /// <summary>
        /// Converts the object to a string type.
        /// </summary>
        /// <returns>
        /// Returns the display string.
        /// </returns>
        public override string ToString()
        {
            // Returning the localized text lets list controls show the item without a display
            // member binding.
            return this.DisplayString;
        }
        #endregion
    }
}
