using System;
using System.ComponentModel;
using System.Windows.Forms;

using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

using JALROTIX.PVcCommonLibrary.Designtime;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// META-OBJECT: Free Form shape. 
    /// </summary>
    public class MOFreeForm : Line
    {
        /// <summary>
        /// The free-form shape adds only this tag to what it inherits from Line.
        /// </summary>
        private string m_VisibilityTag = string.Empty;

        /// <summary>
        /// Creates an instance of the meta-object.
        /// </summary>
        /// <param name="device">The panel device with which the meta-object is associated.</param>
        public MOFreeForm(UserControl device)
            : base(device)
        {
        }

        #region Properties

        /// <summary>
        /// The runtime name Visible..snk makes this a read-only tag binding, the same as on the
        /// other shapes.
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
                // Any string is stored, and a false return from SetValue is the only way to fail.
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
            // This resource key gives the component name shown for free-form shapes.
            return PVcPanelDeviceLibStrRes.MOFreeForm;
        }
    }
}
