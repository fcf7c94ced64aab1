using System.Windows.Controls;

namespace SELDALOR.CustomControls
{
    /// <summary>
    /// The number entry box of the expansion module views (095 RTD resistance, 094, 249) and the
    /// terminal settings editors (030). The module views place it by name only, so it is a plain
    /// text box the number is typed into.
    /// </summary>
    public class NumericUpDown : TextBox
    {
    }
}
