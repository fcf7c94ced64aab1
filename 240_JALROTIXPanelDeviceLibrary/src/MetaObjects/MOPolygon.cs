using System;
using System.ComponentModel;
using System.Windows.Forms;

using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

using JALROTIX.PVcCommonLibrary.Designtime;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// META-OBJECT: Polygon. 
    /// </summary>
    public class MOPolygon : Shape
    {
        /// <summary>
        /// An empty string means no visibility tag is bound to the polygon.
        /// </summary>
        private string m_VisibilityTag = string.Empty;

        /// <summary>
        /// Creates an instance of the meta-object.
        /// </summary>
        /// <param name="device">The panel device with which the meta-object is associated.</param>
        public MOPolygon(UserControl device)
            : base(device)
        {
        }

        #region Properties

        /// <summary>
        /// The display name, converter and runtime name Visible..snk match every other shape here,
        /// so the tag binds the same way on each of them.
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
                // Any value the tag editor supplies is passed straight through, and the only
                // failure path is a false return from SetValue.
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
            // The name shown for the component comes from the string resources, so it follows the
            // resource culture.
            return PVcPanelDeviceLibStrRes.MOPolygon;
        }
    }
}
