using System;
using System.Drawing;
using System.Windows.Forms;

namespace JALROTIX.PVcCommonLibrary.Designtime
{
    /// <summary>
    /// A colour swatch: shows ColorValue, and a click opens the colour picker; a colour picked there
    /// becomes the value and raises ValueChanged.
    /// </summary>
    public class ColorPickerControl : UserControl
    {
        private Color m_ColorValue;

        public event EventHandler ValueChanged;

        public Color ColorValue
        {
            get { return m_ColorValue; }
            set
            {
                m_ColorValue = value;
                BackColor = value;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            var picker = new ColorPicker();
            if (!picker.PopupColorPicker(ColorValue) || picker.PickedColor == ColorValue)
            {
                return;
            }
            ColorValue = picker.PickedColor;
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
