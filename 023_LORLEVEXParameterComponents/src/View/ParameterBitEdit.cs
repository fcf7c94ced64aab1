using System.Windows.Input;

using LORLEVEX.Utilities.WPF;
using LORLEVEX.Utilities;

namespace LORLEVEX.ParameterComponents.View
{
    /// <summary>
    /// make a HexBitEdit that if you idle over in the PreviewMouseDown and PreviewMouseUp that does not count as a click
    ///  This is important since DIB drilling in will consider the following sequence a 'click'
    /// </summary>
    public class ParameterBitEdit : HexBitEdit
    {
        // hide the base variable and track mouse clicks right
        private new bool IsHandled { get; set; }

        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseUp(e);

            // If no signal has set IsHandled this indicates the click is from the left button down and it should show the bit edit
            if (!IsHandled)
            {
                // A release that began with the popup closed opens the bit popup. A release that
                // began with it open is left to close it.
                CurrentPopup = OpenPopup.AllEditable;
            }
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // check if the popup is open, then do not handle the mouse up (which will close the popup)
            IsHandled = (CurrentPopup == OpenPopup.None) ? false : true;
            base.OnPreviewMouseDown(e);
        }
    }
}
