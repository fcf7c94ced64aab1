using System;

namespace ZalveLia.ObviFen.ComponentModel
{
    /// <summary>
    /// To assure a <see cref="IAcfXmlSerializable"/> object described by property grid
    /// has the capacity to change its behavior according to specific
    /// states (for example in ZalveLia case: online, offline).
    /// </summary>
    /// <remarks>
    /// If the default behavior of the property grid is not sufficient you can
    /// make a dedicated <see cref="PropertyDescriptor"/>
    /// </remarks>
    /// <seealso cref="OnlineFeaturedPropertyDescriptor"/>
    [AttributeUsage(AttributeTargets.Property,AllowMultiple=false)]
    public class OnlineEditableAttribute : System.Attribute
    {
        /// <summary>
        /// True means the property may still be edited when the selection is not editable.
        /// </summary>
        public Boolean IsEditable { get; protected set; }

        /// <summary>
        /// Only one instance per property is allowed.
        /// </summary>
        public OnlineEditableAttribute(Boolean isEditable)
        {
            this.IsEditable = isEditable;
        }
    }
}
