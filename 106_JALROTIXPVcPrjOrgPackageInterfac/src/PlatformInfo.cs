/*
 * Wraps one Platform and shows two of its values, Description and PlatformDisplayName, as
 * read-only General properties. Its images, capability flags, names and zoom settings are exposed
 * as hidden properties that code can still read. ApplicationInfo.PlatformInfo builds a new
 * instance each time it is read. GetZoomFactor turns a stored zoom percentage into a multiplier.
 * The ICustomTypeDescriptor methods follow the same pattern as ApplicationInfo, handing lookups
 * back to TypeDescriptor. This class supplies only the class name, from Description, and the
 * component name, from a resource string.
 */
using System;
using System.Drawing;

using System.ComponentModel;

using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.CommonLibrary.Runtime.SystemInfo;
using JALROTIX.PVcPrjOrgPackage.Interfaces;

namespace JALROTIX.PVcPrjOrgPackage.Interfaces
{
    public class PlatformInfo : ICustomTypeDescriptor
    {
        /// <summary>
        /// Assigned only in the constructor and never checked for null. Every getter and
        /// GetZoomFactor read through it directly.
        /// </summary>
        JALROTIX.CommonLibrary.Runtime.SystemInfo.Platform m_Platform;

        #region Properties

        [Browsable(false)]
        public Image PlatformImageLarge { get { return m_Platform.PlatformImageLarge; } }

        [Browsable(false)]
        public Image PlatformImageSmall { get { return m_Platform.PlatformImageSmall; } }
        #endregion Properties


        public PlatformInfo(Platform platform)
        {
            m_Platform = platform;
        }

        [CategoryEx(typeof(PVcPrjOrgResources), "General")]
        [DisplayNameEx(typeof(PVcPrjOrgResources), "Name")]
        [ReadOnly(true)]
        public string Description { get { return m_Platform.Description; } }

        [CategoryEx(typeof(PVcPrjOrgResources), "General")]
        [DisplayNameEx(typeof(PVcPrjOrgResources), "Platform")]
        [ReadOnly(true)]
        public string PlatformDisplayName { get { return m_Platform.PlatformName.PlatformDisplayName; } }


        [Browsable(false)]
        public PlatformTypeEnum PlatformType { get { return m_Platform.PlatformType; } }


        [Browsable(false)]
        public int Series { get { return m_Platform.Series; } }


        /// <summary>
        /// Each Supports flag reads through PlatformCapabilities at call time, so it reflects the
        /// Platform's current capabilities.
        /// </summary>
        [Browsable(false)]
        public bool SupportsEthernet { get { return m_Platform.PlatformCapabilities.SupportsEthernet; } }


        [Browsable(false)]
        public bool SupportsAnimation { get { return m_Platform.PlatformCapabilities.SupportsAnimation; } }


        [Browsable(false)]
        public bool SupportsColors { get { return m_Platform.PlatformCapabilities.SupportsColors; } }


        [Browsable(false)]
        public bool SupportsOrientation { get { return m_Platform.PlatformCapabilities.SupportsOrientation; } }


        [Browsable(false)]
        public bool SupportsRichSymbols { get { return m_Platform.PlatformCapabilities.SupportsRichSymbols; } }


        [Browsable(false)]
        public bool SupportsRSLinx { get { return m_Platform.PlatformCapabilities.SupportsRSLinx; } }


        [Browsable(false)]
        public string PlatformNameLandscape { get { return m_Platform.PlatformName.PlatformNameLandscape; } }


        [Browsable(false)]
        public string PlatformNamePortrait { get { return m_Platform.PlatformName.PlatformNamePortrait; } }


        [Browsable(false)]
        public int InitialZoom { get { return m_Platform.InitialZoom; } }


        [Browsable(false)]
        public string[] PlatformFeaturesArray { get { return m_Platform.PlatformFeaturesArray; } }



        /// <summary>
        /// Selects an entry of ZoomLevels with zoomLevel and divides it by 100. For example, an
        /// entry of 150 gives 1.5.
        /// </summary>
        public float GetZoomFactor(int zoomLevel)
        {
            // The float cast applies to the entry before dividing, so an entry of 75 yields 0.75.
            // Integer division would truncate it to 0.
            return (float)m_Platform.ZoomLevels[zoomLevel] / 100;
        }


        #region Methods


        //Implementation of ICustomTypeDescriptor
        public AttributeCollection GetAttributes()
        {
            // The true argument keeps TypeDescriptor from calling back into this
            // ICustomTypeDescriptor, which would otherwise recurse without end.
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            // The class name shown for a platform is its Description text.
            return m_Platform.Description;
        }

        public string GetComponentName()
        {
            return PVcPrjOrgResources.Terminal;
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
            // Property descriptors read their values from this wrapper.
            return this;
        }

        #endregion Methods
    }
}
