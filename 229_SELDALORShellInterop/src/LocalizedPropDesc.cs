/*
 * Supplies localized category, name and description text for the preferences property grid.
 * LocalizedCategoryAttribute looks up its category key through
 * CCWPreferencesDialog.LocalizedString. LocalizedPropertyDescriptor wraps another descriptor and
 * forwards every value operation to it. It resolves DisplayName and Description from the resource
 * table and keys that LocalizedPropertyAttribute records on the property. The dialog's
 * GetProperties creates one such wrapper per property.
 */
namespace SELDALOR.ShellInterop
{
    using System;
    using System.ComponentModel;
    using System.Resources;

    internal class LocalizedCategoryAttribute : CategoryAttribute
    {
        public LocalizedCategoryAttribute(string value)
            : base(value)
        {
        }

        /// <summary>
        /// A key missing from the preferences resources, or one with an empty value, falls back to
        /// the base CategoryAttribute lookup.
        /// </summary>
        protected override string GetLocalizedString(string value)
        {
            var localizedString = CCWPreferencesDialog.LocalizedString(value);

            return string.IsNullOrEmpty(localizedString) ? base.GetLocalizedString(value) : localizedString;
        }
    }

    public class LocalizedPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// The wrapped descriptor; every member except DisplayName and Description is delegated to
        /// it.
        /// </summary>
        private PropertyDescriptor basePropertyDescriptor;
        /// <summary>
        /// Empty means not yet resolved; one Localize call fills both the name and the description.
        /// </summary>
        private string localizedName = "";
        private string localizedDescription = "";

        public LocalizedPropertyDescriptor(PropertyDescriptor basePropertyDescriptor)
            : base(basePropertyDescriptor)
        {
            this.basePropertyDescriptor = basePropertyDescriptor;
        }

        override public bool CanResetValue(object component)
        {
            return basePropertyDescriptor.CanResetValue(component);
        }
        override public Type ComponentType
        {
            get
            {
                return basePropertyDescriptor.ComponentType;
            }
        }
        override public string DisplayName
        {
            get
            {
                // The first read of either DisplayName or Description resolves both. A resource
                // value that is itself empty stays empty, so Localize runs again on every read and
                // still returns empty.
                if (string.IsNullOrEmpty(localizedName))
                {
                    Localize(ref localizedDescription, ref localizedName);
                }
                return string.IsNullOrEmpty(localizedName) ? string.Empty : localizedName;
            }
        }
        override public string Description
        {
            get
            {
                if (string.IsNullOrEmpty(localizedDescription))
                {
                    Localize(ref localizedDescription, ref localizedName);
                }
                return string.IsNullOrEmpty(localizedDescription) ? string.Empty : localizedDescription;
            }
        }
        override public object GetValue(object component)
        {
            return basePropertyDescriptor.GetValue(component);
        }
        override public bool IsReadOnly
        {
            get
            {
                return basePropertyDescriptor.IsReadOnly;
            }
        }
        override public string Name
        {
            get
            {
                return basePropertyDescriptor.Name;
            }
        }
        override public Type PropertyType
        {
            get
            {
                return basePropertyDescriptor.PropertyType;
            }
        }
        override public void ResetValue(object component)
        {
            basePropertyDescriptor.ResetValue(component);
        }
        override public bool ShouldSerializeValue(object component)
        {
            return basePropertyDescriptor.ShouldSerializeValue(component);
        }
        override public void SetValue(object component, object value)
        {
            basePropertyDescriptor.SetValue(component, value);
        }

        void Localize(ref string desc, ref string name)
        {
            Type table = null;
            string id = "";
            string id2 = "";
            desc = name = "";
            // Only the exact LocalizedPropertyAttribute type matches, not a subclass; the
            // attribute allows one per property.
            foreach (Attribute attr in basePropertyDescriptor.Attributes)
            {
                if (attr.GetType().Equals(typeof(LocalizedPropertyAttribute)))
                {
                    id = ((LocalizedPropertyAttribute)attr).Name;
                    id2 = ((LocalizedPropertyAttribute)attr).Description;
                    table = ((LocalizedPropertyAttribute)attr).Table;
                }
            }
            // A property wrapped without LocalizedProperty carrying Name, Description and
            // Table shows its own name and description. In the dialog, GetProperties wraps every
            // property, including ShowDeviceGraphics, DatalogFolderHierarchyStructure and
            // CommunicationTimeout, which carry none.
            if (table == null || string.IsNullOrEmpty(id) || string.IsNullOrEmpty(id2))
            {
                name = basePropertyDescriptor.DisplayName;
                desc = basePropertyDescriptor.Description;
                return;
            }

            // Resources are looked up under the table's full type name in the assembly of the
            // component type, not the Table type's assembly. For DefaultProjectFolder the name
            // comes from key "ProjectFolder" and the description from "PreferencesDescFolders" in
            // PreferencesDialogResources.
            var manager = new ResourceManager(table.FullName, basePropertyDescriptor.ComponentType.Assembly);
            string temp = null;

            try
            {
                // A missing key returns null and a missing resource set throws; either way the
                // base descriptor's display name is used. The description lookup below repeats
                // this on its own.
                temp = manager.GetString(id);
            }
            catch (MissingManifestResourceException)
            {
                temp = null;
            }

            name = temp != null ? temp : basePropertyDescriptor.DisplayName;

            try
            {
                temp = manager.GetString(id2);
            }
            catch (MissingManifestResourceException)
            {
                temp = null;
            }

            desc = temp != null ? temp : basePropertyDescriptor.Description;
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class LocalizedPropertyAttribute : Attribute
    {
        string _id;
        string _id2;
        Type _table;

        /// <summary>
        /// Only the name key comes from the constructor; Description and Table come from named
        /// arguments, and Localize ignores the attribute unless all three are set.
        /// </summary>
        public LocalizedPropertyAttribute(string name)
        {
            Name = name;
        }
        public string Name
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Description
        {
            get { return _id2; }
            set { _id2 = value; }
        }
        public Type Table
        {
            get { return _table; }
            set { _table = value; }
        }
    }
}
