/*
 * Navigation key element built on Key that stores a screen number, a visibility tag and an image
 * path, each through the inherited SetValue, which throws on failure. It names itself with the
 * MOGotoScreen resource. It also extends Key's tooltip with a second section holding a navigation
 * title, a screen-number line and a navigation image.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MOGotoScreen : Key
    {
        /// <summary>
        /// Defaults to 0; the setter does no range check of its own, so any uint is passed to
        /// SetValue.
        /// </summary>
        uint m_ScrnNum;
        string m_VisibilityTag = String.Empty;
        string m_ImageName = String.Empty;

        public MOGotoScreen(UserControl device)
            : base(device)
        {
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Screen"),
        TypeConverter(typeof(ScreenNumberConverter)),
        RuntimeProperty(Name = "ScrnNum")]
        public uint ScrnNum
        {
            get { return m_ScrnNum; }
            set
            {
                if (!SetValue(ref m_ScrnNum, value, "ScrnNum"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag"),
        Editor(typeof(JALROTIX.CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(TagConverter)),
        RuntimeProperty(Name = "Visible..snk")]
        public string VisibilityTag
        {
            get { return m_VisibilityTag; }
            set
            {
                if (!SetValue(ref m_VisibilityTag, value, "VisibilityTag"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ImageName"),
        RuntimeProperty(Name = "Image.ImagePath"),
        Editor(typeof(JALROTIX.PanelDeviceLibrary.Designtime.ImageEditor), typeof(UITypeEditor))]
        public string ImageName
        {
            get { return m_ImageName; }
            set
            {
                if (!SetValue(ref m_ImageName, value, "ImageName"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Returns the localized name resource rather than the type name.
        /// </summary>
        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MOGotoScreen;
        }

        public override JALROTIX.CommonLibrary.Designtime.ToolTipInfo GetTooltipInfo()
        {
            // Starts from Key's tooltip and fills only index 1, leaving index 0 as the base
            // produced it.
            JALROTIX.CommonLibrary.Designtime.ToolTipInfo ttInfo = base.GetTooltipInfo();

            // With m_ScrnNum = 3 the text becomes the ScreenNumber resource followed by ": 3".
            string strText = string.Empty;

            // screen number
            strText += string.Format("{0}{1}{2}", PVcPanelDeviceLibStrRes.ScreenNumber, ": ", m_ScrnNum);

            // build tooltip data
            ttInfo.Caption[1] = GetTooltipTitle();
            ttInfo.Text[1] = strText;
            ttInfo.Image[1] = GetTooltipImage();
            // Raised to 2 so the base entry and the navigation entry are both counted.
            ttInfo.Sections = 2;

            return ttInfo;
        }

        /// <summary>
        /// Public helper that GetTooltipInfo uses for the section caption.
        /// </summary>
        public string GetTooltipTitle()
        {
            return PVcPanelDeviceLibStrRes.Navigation; 
        }

        public Image GetTooltipImage()
        {
            return JALROTIX.PanelDeviceLibrary.Properties.Resources.tooltip_navigation;
        }
    }
}
