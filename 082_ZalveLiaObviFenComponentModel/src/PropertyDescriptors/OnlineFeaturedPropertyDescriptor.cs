/*
 * Property descriptor whose read-only state follows an editing mode. When
 * OnlineBehavior.IsSelectionEditable() returns true, it reports whatever the wrapped descriptor
 * reports; otherwise the property is writable only if it carries an OnlineEditableAttribute whose
 * IsEditable is true. The shorter constructors pass null for the missing display name, description
 * and category.
 */
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.VsxBase.Utility;
using System.ComponentModel;
using System.Linq;

namespace ZalveLia.ObviFen.ComponentModel.PropertyDescriptors
{
    /// <summary>
    /// PropertyDescriptor that make possible -eventually- to edit property
    /// according to the object behavior (online, offline ...)
    /// </summary>
    public class OnlineFeaturedPropertyDescriptor : BasePropertyDescriptor
    {
        public OnlineFeaturedPropertyDescriptor(PropertyDescriptor baseDescriptor, string propertyName) : this(baseDescriptor, propertyName, null)
        {
        }

        public OnlineFeaturedPropertyDescriptor(PropertyDescriptor baseDescriptor, string propertyName, string displayName) : this(baseDescriptor, propertyName, displayName, null)
        {
        }

        public OnlineFeaturedPropertyDescriptor(PropertyDescriptor baseDescriptor, string propertyName, string displayName, string description) : this(baseDescriptor, propertyName, displayName, description, null)
        {
        }

        public OnlineFeaturedPropertyDescriptor(PropertyDescriptor baseDescriptor, string propertyName, string displayName, string description, string category) : base(baseDescriptor, propertyName, displayName, description, category)
        {
        }

        public override bool IsReadOnly
        {
            get
            {
                // Only the first OnlineEditableAttribute among the descriptor's attributes counts,
                // and the lookup runs on every read even when the mode check below makes it
                // unused.
                var editableAttributes = this.Attributes.OfType<OnlineEditableAttribute>();
                var editableAttribute = editableAttributes.FirstOrDefault();
                
                if(OnlineBehavior.IsSelectionEditable())
                    return BaseDescriptor.IsReadOnly;

                if (editableAttribute != null)
                {
                    if (editableAttribute.IsEditable)
                        return false;
                }

                // Reached with no attribute or with IsEditable false, so both
                // [OnlineEditable(false)] and a missing attribute give read-only.
                return true;
            }
        }
    }
}
