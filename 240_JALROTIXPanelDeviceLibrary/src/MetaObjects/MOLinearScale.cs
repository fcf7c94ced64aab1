/*
 * Extends Scale with the tick-mark direction of a linear scale and a visibility tag, both editable
 * in the designer. Each setter stores its value through SetValue and throws a plain Exception with
 * SetValueError on failure, and GetComponentName returns the localized type name.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MOLinearScale : Scale
    {
        /// <summary>
        /// Starts at the zero value of EnumOrientation until assigned.
        /// </summary>
        private EnumOrientation m_TickDirection;
        private string m_VisibilityTag = string.Empty;
        #region Constructor
        /// <summary>
        /// Holds no state beyond its two fields, and the device goes to the Scale base constructor.
        /// </summary>
        public MOLinearScale(UserControl device) : 
            base(device)
        {            
        }
        #endregion
        #region Properties        
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "TickMarkDirection")]                        
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "ScaleVE.TickDirection")]
        public EnumOrientation TickDirection
        {
            get
            {
                return m_TickDirection;
            }
            set
            {                
                // Any EnumOrientation value, including an undefined numeric one cast to the enum,
                // passes to SetValue without a check here.
                if (!SetValue(ref m_TickDirection, value, "TickDirection"))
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
                // As in the other meta-objects, the tag is stored here without validation, and a
                // null string passes straight through.
                if (!SetValue(ref m_VisibilityTag, value, "VisibilityTag"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        #endregion
        #region Methods        
        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MOLinearScale;
        }
        #endregion
    }
}
