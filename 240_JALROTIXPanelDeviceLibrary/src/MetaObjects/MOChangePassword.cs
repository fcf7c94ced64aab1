/*
 * Extends Key with two designer-editable strings, an image path and a visibility tag. Each is
 * stored through the base SetValue, and a false result from SetValue becomes a plain Exception
 * carrying SetValueError. GetComponentName supplies the localized display name.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using JALROTIX.PVcCommonLibrary.Designtime;
namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MOChangePassword : Key
    {
        /// <summary>
        /// Both backing strings start empty rather than null, so the getters return an empty string
        /// before any assignment.
        /// </summary>
        private string m_ImageName = string.Empty;
        private string m_VisibilityTag = string.Empty;
        #region Constructor
        public MOChangePassword(UserControl device) : base(device)
        { 
        }
        #endregion
        #region Properties
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ImageName")]
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "Image.ImagePath")]
        [Editor(typeof(ImageEditor), typeof(UITypeEditor))]
        public string ImageName
        {
            get
            {
                return m_ImageName;
            }
            set
            {
                // No validation runs before SetValue, so whatever string the ImageEditor or a
                // caller supplies, null included, is passed straight through.
                if (!SetValue(ref m_ImageName, value, "ImageName"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [Editor(typeof(TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "Visible..snk")]
        public string VisibilityTag
        {
            get
            {
                return m_VisibilityTag;
            }
            set
            {
                if (!SetValue(ref m_VisibilityTag, value, "VisibilityTag"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Returns the localized resource string for this component rather than the type name.
        /// </summary>
        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MOChangePassword;
        }
        #endregion
    }
}
