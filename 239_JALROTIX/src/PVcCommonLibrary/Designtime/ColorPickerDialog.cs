using System;
using System.Drawing;
using System.Windows.Forms;

namespace JALROTIX.PVcCommonLibrary.Designtime
{
    /// <summary>
    /// Picks a color from the palette or the recent colors; "More..." closes it with IsMoreButton
    /// set, so that the caller opens the system color dialog.
    /// </summary>
    public class ColorPickerDialog : Form
    {
        private readonly ColorSwatch m_Palette = new ColorSwatch(0) { Dock = DockStyle.Top, Height = 2 + 18 * 16 };
        private readonly ColorSwatch m_Recent = new ColorSwatch(2) { Dock = DockStyle.Top, Height = 2 + 18 * 2 };

        public ColorPickerDialog(Color color)
        {
            SelectedValue = color;
            m_Palette.SetSelectedColor(color);
            m_Palette.SwatchClicked += (s, e) => SelectedValue = m_Palette.GetSelectedColor();
            m_Recent.SwatchClicked += (s, e) => SelectedValue = m_Recent.GetSelectedColor();
            m_Palette.SwatchDoubleClicked += Swatch_DoubleClicked;
            m_Recent.SwatchDoubleClicked += Swatch_DoubleClicked;

            Panel editor = new Panel { Dock = DockStyle.Fill, Width = 2 + 18 * 16, Height = m_Palette.Height + m_Recent.Height };
            editor.Controls.Add(m_Recent);
            editor.Controls.Add(m_Palette);
            Button ok = VarDialogLayout.Build(this, editor, true);
            Button more = new Button { Text = "More...", DialogResult = DialogResult.OK };
            more.Click += (s, e) => IsMoreButton = true;
            ok.Parent.Controls.Add(more);
            ClientSize = new Size(editor.Width, editor.Height + 40);
        }

        public bool IsMoreButton { get; private set; }

        public Color SelectedValue { get; set; }

        private void Swatch_DoubleClicked(object sender, EventArgs e)
        {
            SelectedValue = ((ColorSwatch)sender).GetSelectedColor();
            DialogResult = DialogResult.OK;
        }
    }
}
