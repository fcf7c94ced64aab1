/*
 * Wraps an existing property descriptor and forwards value access and most metadata to it. It
 * supplies the display name and description from a resource table named by a
 * LocalizedPropertyAttribute on the wrapped property. Both strings are looked up together the
 * first time either one is read, then cached in fields. A resource string that is missing falls
 * back to the wrapped descriptor's own text.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Text;

namespace JALROTIX.PVcShellInterop
{
    public class LocalizedPropertyDescriptor : PropertyDescriptor
    {
        private readonly PropertyDescriptor basePropertyDescriptor;
        /// <summary>
        /// Empty means not yet resolved, so if a string resolves to empty the lookup runs again on
        /// every read.
        /// </summary>
        private string localizedName = string.Empty;
        private string localizedDescription = string.Empty;

        public LocalizedPropertyDescriptor(PropertyDescriptor basePropertyDescriptor)
            : base(basePropertyDescriptor)
        {
            this.basePropertyDescriptor = basePropertyDescriptor;
        }

        public override bool CanResetValue(object component)
        {
            return basePropertyDescriptor.CanResetValue(component);
        }

        public override Type ComponentType
        {
            get { return basePropertyDescriptor.ComponentType; }
        }

        public override string DisplayName
        {
            get
            {
                if (string.IsNullOrEmpty(localizedName))
                {
                    // One Localize call fills both cached fields, so a later Description read
                    // reuses the description found here.
                    Localize(out localizedDescription, out localizedName);
                }
                if (!string.IsNullOrEmpty(localizedName))
                    return localizedName;
                else
                    return string.Empty;
            }
        }

        public override string Description
        {
            get
            {
                if (string.IsNullOrEmpty(localizedDescription))
                {
                    Localize(out localizedDescription, out localizedName);
                }
                if (!string.IsNullOrEmpty(localizedDescription))
                    return localizedDescription;
                else
                    return string.Empty;
            }
        }

        public override object GetValue(object component)
        {
            return basePropertyDescriptor.GetValue(component);
        }

        public override bool IsReadOnly
        {
            get { return basePropertyDescriptor.IsReadOnly; }
        }

        public override string Name
        {
            get { return basePropertyDescriptor.Name; }
        }

        public override Type PropertyType
        {
            get { return basePropertyDescriptor.PropertyType; }
        }

        public override void ResetValue(object component)
        {
            basePropertyDescriptor.ResetValue(component);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return basePropertyDescriptor.ShouldSerializeValue(component);
        }

        public override void SetValue(object component, object value)
        {
            basePropertyDescriptor.SetValue(component, value);
        }
        //----------------
        /// <summary>
        /// Gets localized properties for this component (including DisplayName and Description).
        /// </summary>
        private void Localize(out string desc, out string name)
        {

            Type res = null;
            string keyName = string.Empty;
            string keyDesription = string.Empty;
            desc = name = string.Empty;

            // Only an exact LocalizedPropertyAttribute type matches, so subclasses are skipped; if
            // several match, the last one wins.
            foreach (Attribute attr in basePropertyDescriptor.Attributes)
            {
                if (attr.GetType().Equals(typeof(LocalizedPropertyAttribute)))
                {
                    keyName = ((LocalizedPropertyAttribute)attr).Name;
                    keyDesription = ((LocalizedPropertyAttribute)attr).Description;
                    res = ((LocalizedPropertyAttribute)attr).Table;
                }
            }

            // An ArgumentNullException is thrown on the first DisplayName or Description read when
            // the property has no matching attribute or is missing its table, name key or
            // description key.
            if (res == null || string.IsNullOrEmpty(keyName) || string.IsNullOrEmpty(keyDesription))
                throw new ArgumentNullException();

            string table = res.FullName;

            if (table == null)
                return;

            // Resources are looked up in the assembly that declares the component type, using the
            // table type's full name as the base name.
            ResourceManager resManager = new ResourceManager(table,
                                                             basePropertyDescriptor.ComponentType.Assembly);
            // GetString returns null for an unknown key and throws
            // MissingManifestResourceException when no resources exist for the base name; both
            // cases lead to the fallback below.
            try { name = resManager.GetString(keyName); }
            catch (MissingManifestResourceException) { name = null; }

            // The wrapped descriptor's display name is used when no resource string is found, for
            // example when the key is absent from the table.
            if (name == null)
                name = basePropertyDescriptor.DisplayName;

            try { desc = resManager.GetString(keyDesription); }
            catch (MissingManifestResourceException) { desc = null; }

            if (desc == null)
                desc = basePropertyDescriptor.Description;
        }
    }
}
