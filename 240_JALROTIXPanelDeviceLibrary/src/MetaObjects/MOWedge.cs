/*
 * Describes a wedge meta-object built on Shape rather than Line. Like the arc, it holds a start
 * angle, an end angle and a visibility tag. Each angle is checked on its own against -360 to 360
 * and then stored through SetValue. Nothing orders the two angles, so MinAngle may end up above
 * MaxAngle. A false result from SetValue makes any of these setters throw an Exception with a
 * resource message.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

using JALROTIX.PVcCommonLibrary.Designtime;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// META-OBJECT: Wedge. 
    /// </summary>
    public class MOWedge : Shape
    {
        /// <summary>
        /// With these defaults, a new wedge covers 0 to 90 degrees.
        /// </summary>
        private float m_MinAngle = 0f;
        private float m_MaxAngle = 90f;

        /// <summary>
        /// Starts empty; the setter accepts any string.
        /// </summary>
        private string m_VisibilityTag = string.Empty;

        /// <summary>
        /// Creates an instance of the meta-object.
        /// </summary>
        /// <param name="device">The panel device with which the meta-object is associated.</param>
        public MOWedge(UserControl device)
            : base(device)
        {
        }

        #region Properties

        /// <summary>
        /// Maps to the runtime shape's MinAngle.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
         DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "MinimumAngle"),
         RuntimeProperty(Name = "ShapeVE.MinAngle")]
        public float MinAngle
        {
            get
            {
                return m_MinAngle;
            }
            set
            {
                // The integer bounds are compared with a float, so values such as 359.9 lie in
                // range while 360.1 does not.
                ValidateNumber(-360, 360, value);
                if (!SetValue(ref m_MinAngle, value, "MinAngle"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Maps to the runtime shape's MaxAngle and uses the same bounds.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
         DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "MaximumAngle"),
         RuntimeProperty(Name = "ShapeVE.MaxAngle")]
        public float MaxAngle
        {
            get
            {
                return m_MaxAngle;
            }
            set
            {
                // This is checked without reference to MinAngle; a MaxAngle of -90 with a MinAngle
                // of 0 is not rejected here.
                ValidateNumber(-360, 360, value);
                if (!SetValue(ref m_MaxAngle, value, "MaxAngle"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Shown under Animation and chosen through TagListEditor.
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
                // The tag is stored with no check; only SetValue's result decides whether this
                // throws.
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
            // Returns the localized resource name for the wedge.
            return PVcPanelDeviceLibStrRes.MOWedge;
        }
    }
}
