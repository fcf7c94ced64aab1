/*
 * Plain settable bag of text styling: a font size plus bold, italic and underline flags.
 */
namespace TORLELIX.Reporting
{
    public class CharacterFormat
    {
        public float FontSize { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool UnderLine { get; set; }

        public CharacterFormat()
        {
        }
    }
}
