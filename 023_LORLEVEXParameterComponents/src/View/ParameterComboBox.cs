using LORLEVEX.Utilities.WPF;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORLEVEX.ParameterComponents.View
{
    /// <summary>
    /// Create a ComboBox
    /// </summary>
    public class ParameterComboBox : ComboBox
    {
        /// <summary>
        /// Create and initialize a new ParameterComboBox instance, loading needed resources.
        /// </summary>
        public ParameterComboBox()
        {
            // get the ComboBox style
            Style comboBoxStyle = (Style)Application.Current.TryFindResource(new ComponentResourceKey(typeof(EmptyElement), "BorderComboBox"));
            // If the style resource is missing, the default ComboBox style is kept.
            if (null != comboBoxStyle)
            {
                this.Style = comboBoxStyle;
            }
        }

        // hide the base variable and track mouse clicks right
        private new bool IsHandled { get; set; }

        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseUp(e);

            // If no signal has set IsHandled this indicates the click is from the left button down and it should open the ComboBox
            if (!IsHandled)
            {
                IsDropDownOpen = true;
            }
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // check if the drop down is open, then do not handle the mouse up (which will close the drop down)
            IsHandled = IsDropDownOpen ? true : false;
            base.OnPreviewMouseDown(e);
        }
    }
}
