/*
 * Extends the TextBox meta object with one visibility-tag property for a text object, and is
 * constructed with the owning UserControl. The tag is stored through the inherited SetValue, which
 * throws SetValueError when that call returns false. GetComponentName supplies a localized name
 * for the type.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using System.Drawing.Design;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    //--------------------------------------------------------------------------------
    /// <summary>
    /// Text meta object.
    /// </summary>
    public class MOText : TextBox
    {
        //--------------------------------------------------------------------------------
        string m_VisibilityTag = string.Empty;

        //--------------------------------------------------------------------------------
        public MOText(UserControl device) : base(device) { }

        //--------------------------------------------------------------------------------
        /// <summary>
        /// The name of a Boolean global variable that indicates whether
        /// the object shall display or not. True=display, False=hide
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [Editor(typeof(TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [RuntimeProperty(Name = "Visible..snk")]
        public string VisibilityTag
        {
            //----------------------------------------
            get
            {
                // Starts as an empty string, not null, so callers get an empty string until a tag
                // is assigned.
                return m_VisibilityTag;
            }
            //----------------------------------------
            set
            {
                // The value is passed unchanged with the name "VisibilityTag", while the runtime
                // attribute uses a different name. A false result from SetValue throws instead of
                // being ignored.
                if(SetValue(ref m_VisibilityTag, value, "VisibilityTag") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        //--------------------------------------------------------------------------------
        public override string GetComponentName()
        {
            // Returns the localized resource string for this object type.
            return PVcPanelDeviceLibStrRes.MOText;
        }

        //--------------------------------------------------------------------------------
    }

    //--------------------------------------------------------------------------------
}
