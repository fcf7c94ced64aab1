using System.Windows.Controls;

namespace ZalveLia.Workbench.Wpf.Controls
{
    /// <summary>
    /// The text box that the workbench's lists search with: the typed text is the search text.
    /// </summary>
    public class SearchBox : TextBox
    {
    }
}
