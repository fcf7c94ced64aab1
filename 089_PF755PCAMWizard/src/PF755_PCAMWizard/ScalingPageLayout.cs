using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;

namespace PF755_PCAMWizard
{
    /// <summary>
    /// Builds the rows of the axis scaling pages: a frame per parameter (its description, box and
    /// units), the box a text box or, for a selector, an indirect choice in a popup holder.
    /// </summary>
    internal static class ScalingPageLayout
    {
        public static Label AddTitle(Control page, string text)
        {
            Label title = new Label { Name = "TitleLabel", Location = new Point(8, 8), Size = new Size(500, 22), Font = new Font(page.Font, FontStyle.Bold), Text = text };
            page.Controls.Add(title);
            return title;
        }

        public static ParameterDescUnits AddTextBox(Control page, string name, int parameter, int row, out ParameterTextBox box)
        {
            ParameterDescUnits frame = Frame(page, name, parameter, row);
            box = new ParameterTextBox { Name = name + "TextBox", Location = new Point(220, 2), Size = new Size(110, 20), ParameterID = new ParameterID(0, parameter, ParameterType.RealParameter) };
            frame.Controls.Add(box);
            return frame;
        }

        public static ParameterDescUnits AddSelector(Control page, string name, int parameter, int row, out ParameterIndirectControl selector)
        {
            ParameterDescUnits frame = Frame(page, name, parameter, row);
            selector = new ParameterIndirectControl { Name = name + "IC", HideReserved = true, Size = new Size(180, 21), ParameterID = new ParameterID(0, parameter, ParameterType.RealParameter) };
            PopupParameterHolder holder = new PopupParameterHolder { Name = name + "Holder", Location = new Point(220, 2), Size = new Size(180, 22), CollapsibleControl = selector };
            frame.Controls.Add(holder);
            return frame;
        }

        private static ParameterDescUnits Frame(Control page, string name, int parameter, int row)
        {
            ParameterDescUnits frame = new ParameterDescUnits { Name = name + "DescUnits", Location = new Point(8, 40 + row * 32), Size = new Size(520, 28), ParameterID = new ParameterID(0, parameter, ParameterType.RealParameter) };
            page.Controls.Add(frame);
            return frame;
        }
    }
}
