using System.Windows.Controls;

namespace NORSAREX.CustomControls
{
    /// <summary>
    /// The number entry box of the beam-zone and muting pages (the first and last beam of a
    /// zone). The pages place it by name only, so it is a text box the number is typed into.
    /// </summary>
    public class NumericUpDown : TextBox
    {
    }
}
