/*
 * Polyline design object built on Line, matching MOLine in shape: it adds one tag-based visibility
 * property in the Animation category and reports the MOPolyline resource string as its component
 * name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.CommonLibrary.Designtime;
using System.Drawing.Design;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using JALROTIX.PVcCommonLibrary.Designtime;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MOPolyline : Line
    {
        #region Local Variables

        /// <summary>
        /// Initialised to an empty string, so an unassigned tag reads as empty rather than null.
        /// </summary>
        private String m_VisibilityTag = String.Empty;

        #endregion

        #region Constructor

        public MOPolyline(UserControl device)
            : base(device)
        {

        }

        #endregion

        #region Animation

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [Editor(typeof(TagListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [RuntimeProperty(Name = "Visible..snk")]
        public String VisibilityTag
        {
            get { return m_VisibilityTag; }
            set
            {
                // The value goes straight to SetValue with no checks here; when SetValue returns
                // false, the assignment fails with an exception that uses the SetValueError
                // message.
                if (SetValue(ref m_VisibilityTag, value, "VisibilityTag") == false)
                {
                    throw new Exception((System.String)PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns a localized display name from the resource class.
        /// </summary>
        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MOPolyline;
        }
    }
}
