using System.ComponentModel;

namespace ZalveLia.ObviFen.ComponentModel.PropertyDescriptors
{
    /// <summary>
    /// The most of the time <see cref="BrowsableAttribute"/> are sufficient to assure
    /// a dynamic behavior.
    ///
    /// But sometimes it could be usefull to create a PropertyDescriptor
    /// to be maintanble
    /// </summary>
    public class NonBrowsablePropertyDescriptor : BasePropertyDescriptor
    {
        /// <summary>
        /// The name, display name, description and category arguments are not passed on; only the
        /// base descriptor is used.
        /// </summary>
        public NonBrowsablePropertyDescriptor(PropertyDescriptor baseDescriptor, string propertyName, string displayName, string description, string category) : base(baseDescriptor)
        {
        }

        public NonBrowsablePropertyDescriptor(PropertyDescriptor baseDescriptor, string propertyName, string displayName, string description) : this(baseDescriptor, propertyName, displayName, description, null)
        {
        }

        public NonBrowsablePropertyDescriptor(PropertyDescriptor baseDescriptor, string propertyName, string displayName) : this(baseDescriptor, propertyName, displayName, null)
        {
        }

        public NonBrowsablePropertyDescriptor(PropertyDescriptor baseDescriptor, string propertyName) : this(baseDescriptor, propertyName, null)
        {
        }

        public NonBrowsablePropertyDescriptor(PropertyDescriptor baseDescriptor) : this(baseDescriptor, null)
        {
        }

        /// <summary>
        /// Hides the property from browsers such as the property grid regardless of the base
        /// descriptor.
        /// </summary>
        public override bool IsBrowsable => false;
    }
}
