using System;

namespace ZalveLia.GaltaBex.Globalization
{
    // The ControlDisplayNameAttribute class supports globalizable DisplayName
    // attributes.  The only difference between this class and the 
    // DisplayNameAttribute class is that this class overrides the
    // DisplayName property to perform the Resource Manager lookup
    // that provides the display name.
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public class ControlDisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="ControlDisplayNameAttribute" /> class. 
        /// </summary>
        /// <param name="displayName">The name to display.</param>
        public ControlDisplayNameAttribute(string displayName)
            : base(displayName)
        {
        }

        /// <summary>
        ///   Gets the display name.
        /// </summary>
        /// <returns>
        ///   The localized display name.
        /// </returns>
        public override string DisplayName
        {
            get
            {
                string nameValue = base.DisplayName;
                // Control.Culture is passed explicitly, so a null culture means the thread's
                // CurrentUICulture.
                string propertyName = Control.ResourceManager.GetString(nameValue, Control.Culture);
                // Without an entry, the key given to the constructor is displayed as is, so
                // untranslated properties keep a readable name rather than an empty one.
                return string.IsNullOrEmpty(propertyName) ? nameValue : propertyName;
            }
        }
    }        
}
