/*
 * Describes a navigation key as a designer object built on Key. It exposes three properties (key
 * type, link target and visibility tag), each with a category, a display name and a runtime name.
 * Each setter stores its value through the base SetValue. GetTooltipInfo adds a navigation section
 * to the base tooltip, using GetTooltipTitle and GetTooltipImage for that section's caption and
 * picture.
 */
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MOKey : Key
    {
        #region Properties

        /// <summary>
        /// Starts as a new EnumKeyType instance, so the getter returns an object even before
        /// anything is assigned.
        /// </summary>
        private EnumKeyType m_KeyType = new EnumKeyType();
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "KeyType")]
        [RuntimeProperty(Name = "KeyType")]
        public EnumKeyType KeyType
        {
            get
            {
                return this.m_KeyType;
            }
            set
            {
                // SetValue receives the field by reference and the property name. A false result
                // becomes a plain Exception carrying the SetValueError resource text, and every
                // setter in these classes follows this pattern.
                if (SetValue<EnumKeyType>(ref m_KeyType, value, "KeyType") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        /// <summary>
        /// Has no initializer, unlike the other two fields, so it stays null until it is set. Its
        /// runtime name is LinkedObject rather than LinkTarget.
        /// </summary>
        private string m_LinkTarget;
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "LinkTarget")]
        [RuntimeProperty(Name = "LinkedObject")]
        public string LinkTarget
        {
            get
            {
                return this.m_LinkTarget;
            }
            set
            {
                if (SetValue<string>(ref m_LinkTarget, value, "LinkTarget") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        private string m_VisibilityTag = System.String.Empty;
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [Editor(typeof(TagListEditor), typeof(UITypeEditor))]
        [RuntimeProperty(Name = "Visible..snk")]
        [TypeConverter(typeof(PanelDeviceLibrary.Designtime.TypeConverters.TagConverter))]
        public string VisibilityTag
        {
            get
            {
                return this.m_VisibilityTag;
            }
            set
            {
                if (SetValue<string>(ref m_VisibilityTag, value, "VisibilityTag") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        #endregion

        #region Constructors and Destructors
        public MOKey(UserControl device)
            : base(device)
        { }
        #endregion

        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MOKey;
        }

        #region Designtime, Overrides

        public override JALROTIX.CommonLibrary.Designtime.ToolTipInfo GetTooltipInfo()
        {

            // Starts from the base tooltip and fills only slot 1 of the Caption, Text and Image
            // arrays, so slot 0 stays as the base returned it.
            ToolTipInfo ret = base.GetTooltipInfo();
            string Text1 = string.Empty;

            // Formats label, colon-space, target: a target of Page2 gives the LinkTarget label
            // followed by ": Page2". A null target formats as an empty string.
            Text1 += string.Format("{0}{1}{2}", PVcPanelDeviceLibStrRes.LinkTarget, ": ", this.m_LinkTarget);
            ret.Caption[1] = this.GetTooltipTitle();
            ret.Text[1] = Text1;
            ret.Image[1] = this.GetTooltipImage();
            // Set to 2 so the section count takes in slot 1, which is written above.
            ret.Sections = 2;
            return ret;
        }

        public string GetTooltipTitle()
        {
            return PVcPanelDeviceLibStrRes.Navigation;
        }

        public Image GetTooltipImage()
        {
            return JALROTIX.PanelDeviceLibrary.Properties.Resources.tooltip_navigation;
        }

        #endregion
    }
}
