/*
 * Design-time line object that adds one tag-based visibility property to the Line base and uses
 * the MOLine resource string as its component name. The property is shown in the Animation
 * category with a tag list editor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.CommonLibrary.Designtime;
using System.Drawing.Design;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using JALROTIX.PVcCommonLibrary.Designtime;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MOLine : Line
    {
        /// <summary>
        /// Starts empty rather than null, so a new line shows a blank tag.
        /// </summary>
        private String m_VisibilityTag = String.Empty;

        public MOLine(UserControl device)
            : base(device)
        {

        }

        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MOLine;
        }

        #region Animation

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [Editor(typeof(TagListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [RuntimeProperty(Name = "Visible..snk")]
        public String VisibilityTag
        {
            get { return m_VisibilityTag; }
            set
            {
                // Stored through the base SetValue; a false result becomes an exception carrying
                // the SetValueError text.
                if (SetValue(ref m_VisibilityTag, value, "VisibilityTag") == false)
                {
                    throw new Exception((System.String)PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        #endregion
    }
}
