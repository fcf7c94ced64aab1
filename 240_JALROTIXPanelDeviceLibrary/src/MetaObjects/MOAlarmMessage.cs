/*
 * An alarm message text box that overrides TextColor and BackColor with its own backing fields,
 * hides both from the property browser, and reports the localized alarm message component name.
 * Each override keeps the validate-then-SetValue pattern and throws when SetValue returns false.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MOAlarmMessage : TextBox
    {
        private uint m_TextColor;
        private uint m_BackColor;

        public MOAlarmMessage(UserControl device)
            : base(device)
        {
        }

        #region Appearance Category

        /// <summary>
        /// Browsable(false) keeps this property out of the grid, although its category, editor and
        /// converter attributes remain. The RuntimeProperty name is TextVE.ForeColor rather than
        /// the property's own name.
        /// </summary>
        [Browsable(false)]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "TextColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "TextVE.ForeColor")]
        public override uint TextColor
        {
            get { return m_TextColor; }

            set
            {
                // ValidateColor runs first, and a false result from SetValue becomes an Exception
                // with the SetValueError text.
                ValidateColor(value);
                if (!SetValue(ref m_TextColor, value, "TextColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [Browsable(false)]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "BackColor")]
        public override uint BackColor
        {
            get { return m_BackColor; }

            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_BackColor, value, "BackColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        #endregion

        /// <summary>
        /// Returns the localized alarm message name from the string resources.
        /// </summary>
        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MOAlarmMessage;
        }
    }
}
