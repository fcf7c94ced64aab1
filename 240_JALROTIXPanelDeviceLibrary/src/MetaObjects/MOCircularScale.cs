/*
 * Extends Scale with the geometry of a circular scale: start and end angles, radius, centre, tick
 * size and tick orientation, plus a visibility tag, all editable in the designer. It also exposes
 * AbsHeight and AbsWidth over the base fields m_AbsHeight and m_AbsWidth under the Common
 * category. These two are the only setters here that validate position and size together, and they
 * ask m_DevDataSvc to refresh the selected panel devices after storing when UpdateRuntime is set.
 * The angle setters check a numeric range, while the radius, centre and tick size setters accept
 * any float. Each setter raises a plain Exception with SetValueError when SetValue returns false.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MOCircularScale : Scale
    {
        /// <summary>
        /// The defaults span -135 to 135 degrees, a sweep of 270. Each end is range-checked on its
        /// own, so no ordering between the two is enforced here.
        /// </summary>
        private float m_MinAngle = -135;
        private float m_MaxAngle = 135;
        /// <summary>
        /// Defaults for radius, centre and tick size. Their setters have no range check, so
        /// negative values are stored as given.
        /// </summary>
        private float m_Radius = 29;
        private float m_CenterX = 40;
        private float m_CenterY = 30;
        private float m_TickSize = 7;
        private bool m_OutwardTicks;
        private string m_VisibilityTag = string.Empty;
        #region Constructor
        public MOCircularScale(UserControl device) : base(device)
        {            
        }
        #endregion
        #region Properties
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Height")]                                              
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Common")]       
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "AbsHeight")]   
        public int AbsHeight
        {
            get
            {
                return m_AbsHeight;
            }
            set
            {
                // The candidate rectangle is built from the current X, Y and width plus the new
                // height and checked before anything is stored. If the check throws, m_AbsHeight
                // is left unchanged.
                this.ValidatePositionAndSize(this.m_AbsX, this.m_AbsY, this.m_AbsWidth, value);
                if (!SetValue(ref m_AbsHeight, value, "AbsHeight"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
                // The refresh runs only after a successful store and only when UpdateRuntime is
                // true. When it is false, the new size is held here without refreshing the
                // selected devices.
                if (UpdateRuntime)
                {
                    m_DevDataSvc.RefreshSelectedPanelDevicesProperties();
                }
            }
        }
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Width")]        
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Common")]       
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "AbsWidth")]   
        public int AbsWidth
        {
            get
            {
                return m_AbsWidth;
            }
            set
            {
                // Same order as AbsHeight: the new width is checked together with the current X, Y
                // and height, then stored, and then the refresh may run.
                this.ValidatePositionAndSize(m_AbsX, m_AbsY, value, m_AbsHeight);
                if (!SetValue(ref m_AbsWidth, value, "AbsWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
                if (UpdateRuntime)
                {
                    m_DevDataSvc.RefreshSelectedPanelDevicesProperties();
                }
            }
        }
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "MinimumAngle")]                 
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "ScaleVE.MinAngle")]
        public float MinAngle
        {
            get
            {
                return m_MinAngle;
            }
            set
            {
                // Bounds of -720 and 720 allow up to two full turns either way; a value such as
                // 800 falls outside them.
                this.ValidateNumber(-720f, 720f, value);
                if (!SetValue(ref m_MinAngle, value, "MinAngle"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "MaximumAngle")]                
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "ScaleVE.MaxAngle")]  
        public float MaxAngle
        {
            get
            {
                return m_MaxAngle;
            }
            set
            {
                // Checked against the same bounds as MinAngle but independently, so MaxAngle can
                // end up below MinAngle.
                this.ValidateNumber(-720f, 720f, value);
                if (!SetValue(ref m_MaxAngle, value, "MaxAngle"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Radius")]                
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "ScaleVE.Radius.Val")]
        public float Radius
        {
            get
            {
                return m_Radius;
            }
            set
            {                 
                // Unlike the angles, no range check precedes the store.
                if (!SetValue(ref m_Radius, value, "Radius"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "CenterX")]                         
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "ScaleVE.CenterX.Val")]        
        public float CenterX
        {
            get
            {
                return m_CenterX;
            }
            set
            {                 
                if (!SetValue(ref m_CenterX, value, "CenterX"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "CenterY")]                        
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "ScaleVE.CenterY.Val")]
        public float CenterY
        {
            get
            {
                return m_CenterY;
            }
            set
            { 
                if (!SetValue(ref m_CenterY, value, "CenterY"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "TickSize")]                
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "ScaleVE.TickSize.Val")]        
        public float TickSize
        {
            get
            {
                return m_TickSize;
            }
            set
            { 
                if (!SetValue(ref m_TickSize, value, "TickSize"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "OutwardTicks")]               
        [CommonLibrary.Designtime.ComponentModel.RuntimeProperty(Name = "ScaleVE.OutwardTicks")]        
        public bool OutwardTicks
        {
            get
            {
                return m_OutwardTicks;
            }
            set
            {               
                if (!SetValue(ref m_OutwardTicks, value, "OutwardTicks"))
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
                // The tag is stored without validation. The TagListEditor and TagConverter
                // attributes are not consulted by this setter.
                if (!SetValue(ref m_VisibilityTag, value, "VisibilityTag"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        #endregion
        #region Methods        
        /// <summary>
        /// Returns the localized name for this scale type rather than the CLR type name.
        /// </summary>
        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MOCircularScale;
        }
        #endregion
    }
}
