/*
 * Defines a Visual Studio options page with one boolean setting, whose value is kept in the
 * registry through AppRegUtils. The setting's grid label, description and category text come from
 * the PVcShellInteropResource table. The ICustomTypeDescriptor members pass everything to
 * TypeDescriptor, except the property lists. Those are wrapped in LocalizedPropertyDescriptor
 * instances and cached, so the grid shows resource text. The page's UI is a PVcPreferencesCtrl,
 * created when the Window property is read.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Resources;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using JALROTIX.PVcShellInterop;
using PVcShellInterop;
using PVcShellInterop.Resources;

namespace JALROTIX.PVcShellInterop
{
    [Guid("911EA429-2B2A-4D34-ABC1-0A97326F6DA1")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PVcPreferencesDialog : DialogPage, ICustomTypeDescriptor
    {
        private PVcPreferencesCtrl _page;
        private PropertyDescriptorCollection localizedProps;
            
        public const string CategoryName = "PVcApp";
        public const string Page1Name = "PVcPreferences";

        [LocalizedCategory("PreferencesDatalog")]
        [LocalizedProperty("SyncTagName", Description="SyncTagName", Table=typeof(PVcShellInteropResource))]
        public bool SynchronizeTagName
        {
            // No value is held in the page itself; each read and write goes straight to the
            // registry.
            get 
            {
                return AppRegUtils.SynchronizeTagName;
            }
            set
            {
                AppRegUtils.SynchronizeTagName = value;
            }
        }

        /// <summary>
        /// Hidden from settings serialization and from the property grid, so the window is not
        /// treated as a setting.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected override System.Windows.Forms.IWin32Window Window
        {
            get
            {
                // A new control is built on every read and replaces the previous one in _page; the
                // page passes itself in.
                _page = new PVcPreferencesCtrl(this);
                return _page;
            }
        }

        ////-----------------------------------
        /// <summary>
        /// Returns a string in the resource file depending on the language selection of the Visual Studio environment.
        /// </summary>
        /// <param name="key">The name of the resource data to find.</param>
        public static string LocalizedString(string key)
        {
            string table = typeof(PVcShellInteropResource).FullName;
            if (table == null)
                return string.Empty;
            ResourceManager resource = new ResourceManager(table, typeof(PVcShellInteropResource).Assembly);
            string value = null;
            // A missing key or a missing resource set both end up as an empty string, so callers
            // treat empty as not found.
            try { value = resource.GetString(key); }
            catch (MissingManifestResourceException) { }
            if (!string.IsNullOrEmpty(value))
                return value;
            else
                return string.Empty;
        }

        #region ICustomTypeDescriptor Members

        public string GetClassName()
        {
            // The true argument tells TypeDescriptor to ignore this object's own
            // ICustomTypeDescriptor, which would otherwise call back into these methods without
            // end.
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(System.Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Whichever GetProperties overload runs first fills the shared cache. Here the attributes
        /// filter applies only on that first call; later calls return the cached collection
        /// whatever filter they pass.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Create a collection object to hold property descriptors
            if (localizedProps == null)
            {
                // Enumerate the original property descriptor collection
                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this, attributes, true);
                // A null array gives an empty collection that still accepts Add.
                localizedProps = new PropertyDescriptorCollection(null);
                // For each property descriptor in the original collection, create
                // a LocalizedPropertyDescriptor and add to our new collection
                foreach (PropertyDescriptor propDesc in pdc)
                {
                    localizedProps.Add(new LocalizedPropertyDescriptor(propDesc));
                }
            }

            // Return the property descriptors
            return localizedProps;
        }

        /// <summary>
        /// Shares the localizedProps cache with the filtered overload, so the first call decides
        /// the cached contents.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            // Create a collection object to hold property descriptors
            if (localizedProps == null)
            {
                // Enumerate the original property descriptor collection
                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this, true);
                // Initialize collection object
                localizedProps = new PropertyDescriptorCollection(null);
                // For each property descriptor in the original collection, create
                // a LocalizedPropertyDescriptor and add to our new collection
                foreach (PropertyDescriptor descriptor in pdc)
                {
                    localizedProps.Add(new LocalizedPropertyDescriptor((PropertyDescriptor)descriptor));
                }
            }
            // Return the new collection
            return localizedProps;
        }

        /// <summary>
        /// The page owns every property, so the grid reads and sets values on this object.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        #endregion
    }

    /// <summary>
    /// Category attribute whose text is looked up in PVcShellInteropResource through
    /// PVcPreferencesDialog.LocalizedString.
    /// </summary>
    internal class LocalizedCategoryAttribute : CategoryAttribute
    {
        public LocalizedCategoryAttribute(string value)
            : base(value)
        {
        }

        protected override string GetLocalizedString(string value)
        {
            string str = PVcPreferencesDialog.LocalizedString(value);
            // An empty lookup defers to the base method, which only translates the built-in
            // category names and otherwise returns null. In that case the raw key, such as
            // "PreferencesDatalog", is shown as the category.
            if (string.IsNullOrEmpty(str))
                return base.GetLocalizedString(value);
            else
                return str;
        }
    }
}
