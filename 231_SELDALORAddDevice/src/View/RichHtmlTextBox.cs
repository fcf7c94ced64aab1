using System.Windows.Controls;

namespace SELDALOR.AddDevice.View
{
    /// <summary>
    /// Rich text box of the Add Device window that shows a catalog item's additional description.
    /// </summary>
    public class RichHtmlTextBox : RichTextBox
    {
    }
}
