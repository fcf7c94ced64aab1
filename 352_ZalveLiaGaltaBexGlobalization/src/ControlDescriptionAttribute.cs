using System.ComponentModel;

namespace ZalveLia.GaltaBex.Globalization
{
    // The ControlDescriptionAttribute class supports globalizable Description
    // attributes.  The only difference between this class and the 
    // DescriptionAttribute class is that this class overrides the
    // Description property to perform the Resource Manager lookup
    // that provides the description.
    public class ControlDescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="ControlDescriptionAttribute" /> class. 
        /// </summary>
        /// <param name="displayName">The content to display.</param>
        public ControlDescriptionAttribute(string displayName)
            : base(displayName)
        {
        }

        /// <summary>
        ///   Gets the description stored in this attribute. 
        /// </summary>
        /// <returns>
        ///   The description stored in this attribute.
        /// </returns>
        public override string Description
        {
            get
            {
                string originalDescriptionValue = base.Description;
                // No culture is passed, so the lookup follows the thread's CurrentUICulture rather
                // than Control.Culture.
                string propertyDescription = Control.ResourceManager.GetString(base.Description);
                // Null or empty from the lookup means no translation, so the constructor argument
                // is shown unchanged. For example, "PortHelp" with no resource entry displays as
                // "PortHelp".
                return !string.IsNullOrEmpty(propertyDescription) ? propertyDescription : originalDescriptionValue;
            }
        }
    }        
}
