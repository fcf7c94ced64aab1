/*
 * Describes a previous-screen key meta-object built on Key. It adds an image path and a visibility
 * tag. Both are strings passed to the inherited SetValue, and each setter throws an Exception with
 * a resource message when SetValue returns false. Neither setter checks the value in any other
 * way. Apart from the resource string that GetComponentName returns, the code matches the
 * next-screen key.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// META-OBJECT: Previous screen key. 
    /// </summary>
    public class MOPrevScreen : Key
    {

        /// <summary>
        /// Path to the image file.
        /// </summary>
        private string m_ImageName = string.Empty;
        /// <summary>
        /// Starts empty; any string, empty included, is accepted.
        /// </summary>
        private string m_VisibilityTag = string.Empty;

        /// <summary>
        /// Creates an instance of the meta-object.
        /// </summary>
        /// <param name="device">The panel device with which the meta-object is associated.</param>
        public MOPrevScreen(UserControl device)
            : base(device)
        {
        }

        #region Properties

        /// <summary>
        /// Maps to the runtime Image.ImagePath and is edited through ImageEditor.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
         DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ImageName"),
         RuntimeProperty(Name = "Image.ImagePath"),
         Editor(typeof(ImageEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string ImageName
        {
            get
            {
                return m_ImageName;
            }
            set
            {
                // The path is not checked for existence or format before it is stored.
                if (!SetValue(ref m_ImageName, value, "ImageName"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Shown under the Animation category and chosen through TagListEditor.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation"),
         DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag"),
         Editor(typeof(TagListEditor), typeof(System.Drawing.Design.UITypeEditor)),
         TypeConverter(typeof(JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters.TagConverter)), RuntimeProperty(Name = "Visible..snk")]
        public string VisibilityTag
        {
            get
            {
                return m_VisibilityTag;
            }
            set
            {
                // Only a false result from SetValue makes this throw.
                if (!SetValue(ref m_VisibilityTag, value, "VisibilityTag"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        #endregion

        /// <summary>
        /// This methods gets the meta-object component name.
        /// </summary>
        /// <returns>The meta-object component name.</returns>
        public override string GetComponentName()
        {
            // Returns the localized resource name for the previous-screen key.
            return PVcPanelDeviceLibStrRes.MOPrevScreen;
        }

    }
}
