/*
 * Describes a rectangle shape for the property grid. It adds one animation property, a visibility
 * tag, to what the Shape base supplies, and takes its component name from the string resources.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;

using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MORectangle : Shape
    {
        #region Private Fields

        /// <summary>
        /// The tag starts as an empty string rather than null.
        /// </summary>
        string m_VisibilityTag = string.Empty;

        #endregion

        #region Constructor

        public MORectangle(System.Windows.Forms.UserControl device)
            : base(device)
        {
        }

        #endregion
        #region Public Properties

       
        /// <summary>
        /// The Editor and TypeConverter attributes give the grid a tag picker and text conversion.
        /// The value maps to the runtime name in the RuntimeProperty attribute, which differs from
        /// VisibilityTag.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [Editor(typeof(TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [RuntimeProperty(Name = "Visible..snk")]
        public string VisibilityTag
        {
            get { return m_VisibilityTag; }
            set
            {
                if (!SetValue<string>(ref m_VisibilityTag, value, "VisibilityTag"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        #endregion

        #region Implement abstract methods in base class PanelMetaObject

        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MORectangle;
        }

        #endregion
    }
}
