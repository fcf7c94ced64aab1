/*
 * Wraps one PVcApplication and exposes its values as read-only properties, so TypeDescriptor-based
 * views such as a property grid can show an application. Each getter reads the wrapped object at
 * the moment it is called and keeps no copy. The six properties in the General category are shown.
 * Those marked Browsable(false) are hidden from such views but remain usable from code. The
 * ICustomTypeDescriptor methods hand the standard reflection lookups back to TypeDescriptor. Only
 * the class and component names are supplied by this class.
 */
using System;
using System.ComponentModel;

using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;
using JALROTIX.CommonLibrary.Runtime.SystemInfo;
using JALROTIX.PVcPrjOrgPackage.Interfaces;

namespace JALROTIX.PVcPrjOrgPackage.Interfaces
{
    public class ApplicationInfo : ICustomTypeDescriptor
    {
        /// <summary>
        /// Set once by the constructor and never checked for null. With a null application, every
        /// property getter throws a NullReferenceException.
        /// </summary>
        JALROTIX.CommonLibrary.Runtime.ApplicationManager.PVcApplication m_Application;

        public ApplicationInfo(PVcApplication application)
        {
            m_Application = application;
        }

        [CategoryEx(typeof(PVcPrjOrgResources), "General")]
        [DisplayNameEx(typeof(PVcPrjOrgResources), "Name")]
        [ReadOnly(true)]
        public string Name { get { return m_Application.NewApplicationName; } }

        [CategoryEx(typeof(PVcPrjOrgResources), "General")]
        [DisplayNameEx(typeof(PVcPrjOrgResources), "Path")]
        [ReadOnly(true)]
        public string Path { get { return m_Application.Path; } }

        [CategoryEx(typeof(PVcPrjOrgResources), "General")]
        [DisplayNameEx(typeof(PVcPrjOrgResources), "Platform")]
        [ReadOnly(true)]
        public string PlatformDisplayName { get { return m_Application.Platform.PlatformName.PlatformDisplayName; } }

        [CategoryEx(typeof(PVcPrjOrgResources), "General")]
        [DisplayNameEx(typeof(PVcPrjOrgResources), "Version")]
        [ReadOnly(true)]
        public string Version { get { return m_Application.Version; } }

        [CategoryEx(typeof(PVcPrjOrgResources), "General")]
        [DisplayNameEx(typeof(PVcPrjOrgResources), "Validity")]
        [ReadOnly(true)]
        public bool Validity { get { return m_Application.Validity; } }

        [CategoryEx(typeof(PVcPrjOrgResources), "General")]
        [DisplayNameEx(typeof(PVcPrjOrgResources), "StartupScreen")]
        [ReadOnly(true)]
        public int StartupScreen { get { return m_Application.StartupScreen; } }



        [Browsable(false)]
        public string TempPath { get { return m_Application.GetCurrentApplicationTempPath(); } }


        [Browsable(false)]
        public int MonitorWidth { get { return m_Application.MonitorWidth; } }


        [Browsable(false)]
        public int MonitorHeight { get { return m_Application.MonitorHeight; } }



        [Browsable(false)]
        public long LastModified { get { return m_Application.LastModified; } }

        [Browsable(false)]
        public PlatformInfo PlatformInfo
        {
            get
            {
                PlatformInfo pInfo = null;
                // A new PlatformInfo is built on every read. Two reads return different objects
                // over the same Platform, so reference comparison between them is false.
                pInfo = new PlatformInfo(m_Application.Platform);
                return pInfo;
            }
        }


        [Browsable(false)]
        public PlatformOrientation Orientation { get { return m_Application.Orientation; } }
        #region Methods


        public AttributeCollection GetAttributes()
        {
            // Passing true as noCustomTypeDesc makes TypeDescriptor use plain reflection instead
            // of calling back into this ICustomTypeDescriptor. Without it, every one of these
            // methods would recurse into itself.
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            // Returns the application name rather than a type name, so views show the
            // application's own name as the class name.
            return Name;
        }

        public string GetComponentName()
        {
            // Every instance reports the same fixed resource string as its component name.
            return PVcPrjOrgResources.Application;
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

        public object GetEditor(Type editorBaseType)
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

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(this, attributes, true);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(this, true);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Returning this makes property descriptors read values from this wrapper, whichever
            // descriptor is passed in.
            return this;
        }

        #endregion Methods
    }
}
