using System.Windows.Controls;

namespace SELDALOR.CustomControls
{
    /// <summary>
    /// The filter entry box above the instruction library tabs (088). The XAML places it by name
    /// only, so it is a plain text box.
    /// </summary>
    public class SearchTextBox : TextBox
    {
    }
}
