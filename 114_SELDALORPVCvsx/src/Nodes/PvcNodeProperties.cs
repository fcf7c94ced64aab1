using System;
using System.IO;
using System.ComponentModel;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using SELDALOR.PVC.Globalization;

namespace SELDALOR.PVC.vsx.Nodes { 
    /// <summary>
    /// Managed class for properties
    /// </summary>
    public class PvcNodeProperties : ICustomTypeDescriptor, ISpecifyPropertyPages {

        #region Members
        string m_Name;
        string m_CatalogName;
        string m_Path;
        int m_StartupScreen;
        bool m_Validity;
        string m_Version;
        #endregion
        /// <summary>
        /// The constructor of the node properties
        /// </summary>
        public PvcNodeProperties() {
            m_Name = "";
            m_CatalogName = "";
            m_Path = "";
            // The startup screen starts at 1, not 0.
            m_StartupScreen = 1;
            m_Validity = false;
            m_Version = "";
        }

        /// <summary>
        /// Event that notifies when the properties has been changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// All properties are read-only and hidden from the default grid, so changes come only from
        /// code.
        /// </summary>
        [PvcNodeProperties.CategoryExAttribute("General")]
        [ReadOnly(true)]
        [Browsable(false)]
        public string Name {
            get { return m_Name; }
            set {
                m_Name = value;
                NotifyPropertyChanged("Name"); 
            }
        }

        /// <summary>
        /// The display-name key resolves through resources; a missing key gives a null display
        /// name.
        /// </summary>
        [PvcNodeProperties.CategoryExAttribute("General")]
        [PvcNodeProperties.DisplayNameExAttribute("Platform")]                
        [ReadOnly(true)]
        [Browsable(false)]
        public string CatalogName {
            get { return m_CatalogName; }
            set {
                m_CatalogName = value;
                NotifyPropertyChanged("CatalogName");
            }
        }

        [PvcNodeProperties.CategoryExAttribute("General")]
        [PvcNodeProperties.DisplayNameExAttribute("Path")]                
        [ReadOnly(true)]
        [Browsable(false)]
        public string Path {
            get { return m_Path; }
            set {
                m_Path = value;
                NotifyPropertyChanged("Path");
            }
        }

        [PvcNodeProperties.CategoryExAttribute("General")]
        [PvcNodeProperties.DisplayNameExAttribute("StartupScreen")]                
        [ReadOnly(true)]
        [Browsable(false)]
        public int StartupScreen {
            get { return m_StartupScreen; }
            set {
                m_StartupScreen = value;
                NotifyPropertyChanged("StartupScreen");
            }
        }

        [PvcNodeProperties.CategoryExAttribute("General")]
        [PvcNodeProperties.DisplayNameExAttribute("Validity")]                
        [ReadOnly(true)]
        [Browsable(false)]
        public bool Validity {
            get { return m_Validity; }
            set {
                m_Validity = value;
                NotifyPropertyChanged("Validity");
            }
        }

        [PvcNodeProperties.CategoryExAttribute("General")]
        [PvcNodeProperties.DisplayNameExAttribute("Version")]                
        [ReadOnly(true)]
        [Browsable(false)]
        public string Version {
            get { return m_Version; }
            set {
                m_Version = value;
                NotifyPropertyChanged("Version");
            }
        }


        /// <summary>
        /// Notify property is changed
        /// </summary>
        /// <param name="info"></param>
        private void NotifyPropertyChanged(string info) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }

        }

        /// <summary>
        /// Attribute for display name in resource.
        /// </summary>
        //lint -e1542
        [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
        public class DisplayNameExAttribute : DisplayNameAttribute {
            public DisplayNameExAttribute() : base() {
            }

            public DisplayNameExAttribute(string displayName)
                : base(ShellAndIFRes.ResourceManager.GetString(displayName)) {
            }
        }
        //lint -restore

        /// <summary>
        /// Attribute for category in resource.
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]
        public class CategoryExAttribute : CategoryAttribute {

            public CategoryExAttribute()
                : base() {
            }

            public CategoryExAttribute(string category)
                : base(ShellAndIFRes.ResourceManager.GetString(category)) {
            }
        }
        #region ICustomTypeDescriptor Members

        /// <summary>
        /// Return the collection of attributes.
        /// </summary>
        /// <returns></returns>
        public AttributeCollection GetAttributes() {
            // Each descriptor method passes true to skip this custom descriptor, so it defers to
            // the default reflection and avoids recursing into itself.
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// Return PVC as a name of class.
        /// </summary>
        /// <returns></returns>
        public string GetClassName() {
            // Fixed class name shown in the property grid header.
            return "PVc";
        }

        /// <summary>
        /// Return component name which represents the properties.
        /// </summary>
        /// <returns></returns>
        public string GetComponentName() {
            return ShellAndIFRes.Application;
        }

        /// <summary>
        /// Return the type converter which is used to convert a type.
        /// </summary>
        /// <returns>Type converter</returns>
        public TypeConverter GetConverter() {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// Return the collection of default event for the component.
        /// </summary>
        /// <returns></returns>
        public EventDescriptor GetDefaultEvent() {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// Return the collection of default property for the component.
        /// </summary>
        /// <returns></returns>
        public PropertyDescriptor GetDefaultProperty() {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// Return the collection of default editor for the component.
        /// </summary>
        /// <param name="editorBaseType"></param>
        /// <returns></returns>
        public object GetEditor(Type editorBaseType) {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// Get deedtached events for editting the value with the collection of attributes.
        /// </summary>
        /// <param name="attributes">Array of attributes</param>
        /// <returns></returns>
        public System.ComponentModel.EventDescriptorCollection GetEvents(Attribute[] attributes) {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }
        /// <summary>
        /// Get deedtached events for editting the value.
        /// </summary>
        /// <returns></returns>
        public System.ComponentModel.EventDescriptorCollection GetEvents() {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Get properties for editting the values with the collection of attributes.
        /// </summary>
        /// <param name="attributes">Array of attributes</param>
        /// <returns></returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
            return TypeDescriptor.GetProperties(this, attributes, true);
        }

        /// <summary>
        /// Get properties for editting the value.
        /// </summary>
        /// <returns></returns>
        public PropertyDescriptorCollection GetProperties() {
            return TypeDescriptor.GetProperties(this, true);
        }

        /// <summary>
        /// Get the property owner object.
        /// </summary>
        /// <param name="pd"></param>
        /// <returns></returns>
        public object GetPropertyOwner(PropertyDescriptor pd) {
            // The properties object owns all of its descriptors.
            return this;
        }


        #endregion     

        #region ISpecifyPropertyPages Members

        /// <summary>
        /// Not used.
        /// </summary>
        /// <param name="pPages"></param>
        public void GetPages(CAUUID[] pPages) {
            // Not used.
        }

        #endregion
    }
}
