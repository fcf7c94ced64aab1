/*
 * Holds up to two tooltip sections as parallel Caption, Text and Image arrays of length 2;
 * Sections starts at 0 and is set apart from the arrays.
 */
namespace JALROTIX.CommonLibrary.Designtime
{
    using System.Drawing;

    public class ToolTipInfo
    {
        private const int MAX_SECTIONS = 2;
        public ToolTipInfo()
        {
            Caption = new string[MAX_SECTIONS];
            Text = new string[MAX_SECTIONS];
            Image = new Image[MAX_SECTIONS];
            Sections = 0;
        }

        public int Sections { get; set; }
        public string[] Caption { get; set; }
        public string[] Text { get; set; }
        public Image[] Image { get; set; }
    }
}
