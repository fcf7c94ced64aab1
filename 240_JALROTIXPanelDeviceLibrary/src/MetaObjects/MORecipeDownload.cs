/*
 * Describes a designer-side key holding two string settings. The image name sits under Appearance,
 * is picked with ImageEditor and maps to Image.ImagePath at runtime. The visibility tag sits under
 * Animation, is chosen through TagListEditor and converted by TagConverter. GetComponentName
 * supplies the resource display name.
 */
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MORecipeDownload : Key
    {
        // Image.ImagePath
        string m_ImageName = string.Empty;

        // Visible
        string m_VisibilityTag = string.Empty;

        public MORecipeDownload(UserControl device)
            : base(device)
        {
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ImageName")]
        [RuntimePropertyAttribute(Name = "Image.ImagePath")]
        [Editor(typeof(ImageEditor), typeof(UITypeEditor))]
        public string ImageName
        {
            get { return m_ImageName; }
            set
            {
                // If SetValue returns false, the setter throws an exception with the SetValueError
                // resource message rather than returning.
                if (!SetValue(ref m_ImageName, value, "ImageName"))
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [Editor(typeof(TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [RuntimePropertyAttribute(Name = "Visible..snk")]
        public string VisibilityTag
        {
            get { return m_VisibilityTag; }
            set
            {
                // The tag is set under the name VisibilityTag with the same rule: a false SetValue
                // result ends in an exception.
                if (!SetValue(ref m_VisibilityTag, value, "VisibilityTag"))
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// The display name is the MORecipeDownload resource text.
        /// </summary>
        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MORecipeDownload;
        }
    }
}
