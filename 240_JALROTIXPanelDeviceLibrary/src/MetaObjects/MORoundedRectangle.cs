/*
 * Describes a rounded-rectangle meta-object built on Shape. It adds a corner radius and a
 * visibility tag. The radius is range-checked between 0 and 9999 and then stored through SetValue.
 * The tag is stored through SetValue with no check. In both setters, a false result from SetValue
 * turns into an Exception carrying a resource message.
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
    /// META-OBJECT: Rounded rectangle, exposed in the grid under the Appearance and Animation
    /// categories.
    /// </summary>
    public class MORoundedRectangle : Shape
    {
        /// <summary>
        /// The default of 0 lies at the bottom of the allowed range.
        /// </summary>
        private short m_CornerRadius = 0;

        private string m_VisibilityTag = string.Empty;

        /// <summary>
        /// Creates an instance of the meta-object.
        /// </summary>
        /// <param name="device">The panel device with which the meta-object is associated.</param>
        public MORoundedRectangle(UserControl device)
            : base(device)
        {
        }

        #region Properties

        /// <summary>
        /// Maps to the runtime CornerRadius value.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
         DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "CornerRadius"),
         RuntimeProperty(Name = "CornerRadius")]
        public short CornerRadius
        {
            get
            {
                return m_CornerRadius;
            }
            set
            {
                // The range check runs before storing. The type is short, so values from -32768 to
                // 32767 can reach this check, but only 0 to 9999 lie inside its bounds.
                ValidateWholeNumber(0, 9999, value);

                // SetValue gets the short field by ref; the setter throws unless it returns true.
                if (!SetValue(ref m_CornerRadius, value, "CornerRadius"))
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
                // The tag is stored as given.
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
            // Returns the localized resource name for the rounded rectangle.
            return PVcPanelDeviceLibStrRes.MORoundedRectangle;
        }
    }
}
