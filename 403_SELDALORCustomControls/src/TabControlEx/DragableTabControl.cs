using System.Windows.Controls;

namespace SELDALOR.CustomControls.TabControlEx
{
    /// <summary>
    /// The tab control of the instruction library panel (088), whose tabs hold
    /// <see cref="DragableItem"/>s. The panel only selects its first tab.
    /// </summary>
    public class DragableTabControl : TabControl
    {
    }
}
