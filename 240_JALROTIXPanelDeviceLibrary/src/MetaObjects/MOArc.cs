/*
 * Describes an arc meta-object. It takes the color, weight and style rules from Line and adds a
 * start angle, an end angle and a tag that drives visibility. Each angle is range-checked on its
 * own, between -360 and 360. Nothing compares the two angles with each other, so MinAngle may be
 * set above MaxAngle. The tag is stored as given, with no check.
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
    /// META-OBJECT: Arc. 
    /// </summary>
    public class MOArc : Line
    {
        /// <summary>
        /// With these defaults, a new arc spans 0 to 90 degrees.
        /// </summary>
        private float m_MinAngle = 0f;
        private float m_MaxAngle = 90f;

        /// <summary>
        /// Starts empty; the setter accepts any string, including empty.
        /// </summary>
        private string m_VisibilityTag = string.Empty;

        /// <summary>
        /// Creates an instance of the meta-object.
        /// </summary>
        /// <param name="device">The panel device with which the meta-object is associated.</param>
        public MOArc(UserControl device)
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
                // The integer bounds widen to float, so fractional angles such as -359.5 fall
                // inside the range.
                ValidateNumber(-360, 360, value);
                if (!SetValue(ref m_MinAngle, value, "MinAngle"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Maps to the runtime shape's MaxAngle; the bounds are the same as MinAngle's.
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
                // This is checked alone. Setting MaxAngle to -10 while MinAngle is 0 is not
                // rejected here.
                ValidateNumber(-360, 360, value);
                if (!SetValue(ref m_MaxAngle, value, "MaxAngle"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Shown under Animation; the tag is picked from a list through TagListEditor.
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
                // No format or existence check is made on the tag; only the result of SetValue
                // decides whether this setter throws.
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
            // Returns the localized resource name for the arc component.
            return PVcPanelDeviceLibStrRes.MOArc;
        }
    }
}
