/*
 * Pairs a display string with a DpiIndirect, so a list shows the text while the indirect value
 * stays attached to the item.
 */
using LORLEVEX.Model.DPI.BasicParameters;

namespace LORLEVEX.WpfDriveViews
{
    public class NamedIndirectViewModel
    {
        public string Text { get; }
        public DpiIndirect Indirect { get; }

        public NamedIndirectViewModel(string text, DpiIndirect indirect)
        {
            Text = text;
            Indirect = indirect;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
