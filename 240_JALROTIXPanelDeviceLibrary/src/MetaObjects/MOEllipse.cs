using System;
using System.ComponentModel;
using System.Windows.Forms;

using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

using JALROTIX.PVcCommonLibrary.Designtime;


namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// META-OBJECT: Ellipse. 
    /// </summary>
    public class MOEllipse : Shape
    {
        /// <summary>
        /// The ellipse has no shape fields of its own, so this tag is the only state the class
        /// adds.
        /// </summary>
        private string m_VisibilityTag = string.Empty;

        /// <summary>
        /// Creates an instance of the meta-object.
        /// </summary>
        /// <param name="device">The panel device with which the meta-object is associated.</param>
        public MOEllipse(UserControl device)
            : base(device)
        {
        }

        #region Properties

        /// <summary>
        /// The runtime property name must stay "Visible..snk" for the runtime to find the
        /// visibility binding.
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
                // A false return from SetValue is raised as a plain Exception, which the property
                // grid reports to the user.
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
            // This resource key is the component name the editor shows for ellipses.
            return PVcPanelDeviceLibStrRes.MOEllipse;
        }
    }
}
