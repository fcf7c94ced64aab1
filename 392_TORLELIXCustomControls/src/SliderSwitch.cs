using System.Windows.Controls.Primitives;

namespace TORLELIX.CustomControls
{
    /// <summary>
    /// An on/off switch of the safety editor's parameter panels (286), such as the negate and
    /// pulse switches: a toggle button.
    /// </summary>
    public class SliderSwitch : ToggleButton
    {
    }
}
