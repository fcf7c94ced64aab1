/*
 * Holds the design-time settings of a recipe-save key on a panel device: an image path and a
 * visibility tag. It has the same property layout as MORecipeRestore. Each property carries a
 * localized category and display name, an editor for the grid, and a RuntimeProperty name. Setters
 * store through the base class's SetValue and throw a plain Exception with the SetValueError text
 * when it reports failure.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;


namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MORecipeSave : Key
    {
        #region Private Member Properties
        // Appearance
        private string m_ImageName = string.Empty;

        // Animation
        private string m_VisibilityTag = string.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// Only forwards the device to the Key base; the image name and visibility tag keep their
        /// empty-string defaults.
        /// </summary>
        public MORecipeSave(UserControl device)
            : base(device)
		{
		}
		#endregion

        #region Appearance Properties

        /// <summary>
        /// The image to display for this key.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ImageName")]
        [RuntimeProperty(Name = "Image.ImagePath")]
        [Editor(typeof(JALROTIX.PanelDeviceLibrary.Designtime.ImageEditor), typeof(UITypeEditor))]
        public string ImageName
        {
            get { return m_ImageName; }
            set 
            {
                // No null or length handling is done before the store; the value reaches SetValue
                // unchanged.
                if (!SetValue<string>(ref m_ImageName, value, "ImageName")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        #endregion

        #region Animation Properties

        /// <summary>
        /// The tag that controls the visibility of the control
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [Editor(typeof(JALROTIX.CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [RuntimeProperty(Name = "Visible..snk")]
        public string VisibilityTag
        {
            get { return m_VisibilityTag; }
            set
            {
                // A false result from SetValue becomes an exception, so a failed assignment cannot
                // pass unnoticed by the caller.
                if (!SetValue<string>(ref m_VisibilityTag, value, "VisibilityTag")) throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        #endregion

        #region Overrides

        public override string GetComponentName()
        {
            // The component name is looked up in the string resources under MORecipeSave.
            return PVcPanelDeviceLibStrRes.MORecipeSave;
        }


        #endregion
    }
}
