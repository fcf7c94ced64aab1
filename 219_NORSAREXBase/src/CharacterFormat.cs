/*
 * Mutable holder for a font size and bold, italic and underline flags.
 */
namespace NORSAREX.Base
{
    public class CharacterFormat
    {
        public float FontSize { get; set; }

        public bool Bold { get; set; }

        public bool Italic { get; set; }

        public bool UnderLine { get; set; }
    }
}
