/*
 * Holds the design-time settings of an image element on a panel device: image name, alignment,
 * stretch mode, background and foreground colours, and a visibility tag. Each property carries
 * attributes for the property grid and a RuntimePropertyAttribute name. Every setter goes through
 * the base SetValue with the property's name and throws a resource-text exception when that
 * returns false. ShowEditor lets the user choose an image, using one of two editors depending on
 * the current application series, and writes the result back through ImageName. GetTooltipInfo
 * adds a second tooltip section that shows the image name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.PanelDeviceLibrary.Designtime;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MOImage : MetaObject
    {
        #region Private members
		
        private string m_ImageName = string.Empty;

        private EnumAlignment m_ImageAlignment;
        /// <summary>
        /// Stretch mode starts as STRETCH_FIT, while alignment starts at its enum default and both
        /// colours start at zero.
        /// </summary>
        private EnumStretchMode m_ImageStretchMode = EnumStretchMode.STRETCH_FIT;

        /// <summary>
        /// Colours are stored as raw uint values and checked by ValidateColor in the setters; the
        /// grid edits them through the attached ColorEditor and ColorConverter.
        /// </summary>
        private uint m_ImageBackColor;
        private uint m_ImageForeColor;
		
        /// <summary>
        /// Name of the tag that drives visibility; empty by default and picked through
        /// TagListEditor.
        /// </summary>
        private string m_VisibilityTag = string.Empty;
		
        #endregion


        #region Constructors
		
        /// <summary>
        /// The hosting device control is only passed on to the base class.
        /// </summary>
        public MOImage(UserControl device) : base(device)
        {
        }
		
        #endregion

        
        #region Public properties

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ImageName"),
        Editor(typeof(ImageEditor), typeof(UITypeEditor)),
        RuntimePropertyAttribute(Name = "ShapeVE.ImagePath")]
        public string ImageName
        {
            get { return m_ImageName; }
            set
            {
                // The string passed to SetValue matches the property name, so a renamed property
                // must also update this literal.
                if (!SetValue(ref m_ImageName, value, "ImageName"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError); // should not happen
                }
            }
        }
		
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ImageAlignment"),
        RuntimePropertyAttribute(Name = "ShapeVE.Alignment")]
        public EnumAlignment ImageAlignment
        {
            get { return m_ImageAlignment; }
            set
            {
                // A false result from SetValue raises the same resource-text exception as in the
                // other setters.
                if (!SetValue(ref m_ImageAlignment, value, "ImageAlignment"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError); // should not happen
            }
        }
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ImageStretchMode"),
        RuntimePropertyAttribute(Name = "ShapeVE.StretchMode")]
        public EnumStretchMode ImageStretchMode
        {
            get { return m_ImageStretchMode; }
            set
            {
                if (!SetValue(ref m_ImageStretchMode, value, "ImageStretchMode"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError); // should not happen
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ImageBackgroundColor"),
        Editor(typeof(ColorEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.ColorConverter)),
        RuntimePropertyAttribute(Name = "ShapeVE.BackColor")]
        public uint ImageBackColor
        {
            get { return m_ImageBackColor; }
            set
            {
                // ValidateColor runs before SetValue, so any exception it raises leaves the stored
                // colour unchanged.
                ValidateColor(value);

                if (!SetValue(ref m_ImageBackColor, value, "ImageBackColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError); // should not happen
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ImageForegroundColor"),
        Editor(typeof(ColorEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.ColorConverter)),
        RuntimePropertyAttribute(Name = "ShapeVE.ForeColor")]
        public uint ImageForeColor
        {
            get { return m_ImageForeColor; }
            set
            {
                // Foreground colour goes through the same validation as the background colour
                // before it is stored.
                ValidateColor(value);

                if (!SetValue(ref m_ImageForeColor, value, "ImageForeColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError); // should not happen
                }
            }
        }
		
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag"),
        Editor(typeof(TagListEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(TagConverter)),
        RuntimePropertyAttribute(Name = "Visible..snk")]
        public string VisibilityTag
        {
            get { return m_VisibilityTag; }
            set
            {
                if (!SetValue(ref m_VisibilityTag, value, "VisibilityTag"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        #endregion
		
		
        #region MetaObject implementation
		
        public override string GetComponentName()
        {
            // The display name comes from the string resources, so it follows the resource
            // culture.
            return PVcPanelDeviceLibStrRes.MOImage;
        }

	    public override void ShowEditor()
	    {
            // Without a global data service, nothing happens and no editor opens.
            if (m_GlobalDataSvc != null)
            {
                // check current series
                int currentSeries = 0;
                // currentSeries starts at 0 and is filled by reference, so if the call leaves it
                // untouched, the ImageEditorDialog branch is taken.
                m_GlobalDataSvc.GetCurrentApplicationSeries(ref currentSeries);

                if (currentSeries == 0)
                {
                    // The using block disposes the dialog after it closes, whatever the result.
                    using (var imgEd = new ImageEditorDialog(ImageName, m_GlobalDataSvc))
                    {
                        if (imgEd.ShowDialog() == DialogResult.OK)
                        {
                            // Any exception from the ImageName setter is discarded here, so the
                            // earlier name stays in place and the editor closes quietly.
                            try
                            {
                                ImageName = imgEd.Result;
                            }
						    catch (Exception){}
                        }
                    }
                }
                else
                {   
                    string newImagepath;
                    // In non-zero series the category-based editor is used, and ImageName changes
                    // only when it returns true.
                    if (ImageEditorCategories.GetImagepathFromImageEditor(ImageName, m_GlobalDataSvc, out newImagepath))
                        ImageName = newImagepath;
                }
                
            }
	    }
        #endregion


        #region ITooltipInfo

        public override ToolTipInfo GetTooltipInfo()
        {
            ToolTipInfo info = base.GetTooltipInfo();

            string message = string.Empty;
            // With an empty name, the text reads as the ImageName resource, then ": ", then the
            // NoImage resource in angle brackets; otherwise the stored name follows the colon.
            message += string.Format("{0}{1}{2}", PVcPanelDeviceLibStrRes.ImageName,
                                            ": ", m_ImageName == string.Empty ? "<" + PVcPanelDeviceLibStrRes.NoImage + ">" : m_ImageName);

            // Only index 1 is filled here, and Sections is set to 2, so index 0 keeps whatever the
            // base tooltip put there.
            info.Caption[1] = GetTooltipTitle();
            info.Text[1] = message;
            info.Image[1] = GetTooltipImage();
            info.Sections = 2;

            return info;
        }
        /// <summary>
        /// Supplies the caption for the image section of the tooltip.
        /// </summary>
        public string GetTooltipTitle()
        {
            return PVcPanelDeviceLibStrRes.Image;
        }

        public Image GetTooltipImage()
        {
            // Returns the shared tooltip image from the project resources.
            return Properties.Resources.tooltip_images;
        }
        #endregion
    }
}
