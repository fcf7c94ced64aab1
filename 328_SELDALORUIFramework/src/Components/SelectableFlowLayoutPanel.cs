/*
 * Moves keyboard focus to the panel when it or a control inside it is clicked. The designer hooks
 * the panel's own click, and ControlAdded and ControlRemoved attach or detach the same handler
 * across each child's control tree.
 */
using System.Windows.Forms;

namespace SELDALOR.UI.Framework.Components
{
    public partial class SelectableFlowLayoutPanel : FlowLayoutPanel
    {
        public SelectableFlowLayoutPanel()
        {          
            InitializeComponent();
        }
       
        private void SelectableFlowLayoutPanel_MouseClick(object sender, MouseEventArgs e)
        {
            Control control = sender as Control;
            // The sender is whichever control was clicked, and the panel takes focus only when
            // that control does not already hold it.
            if(control != null && !control.Focused)
            {
                Focus();
            }
        }

        private void SelectableFlowLayoutPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            AddMouseClickHandlerToControl(e.Control, SelectableFlowLayoutPanel_MouseClick);
        }

        private void SelectableFlowLayoutPanel_ControlRemoved(object sender, ControlEventArgs e)
        {
            RemoveMouseEventFromControl(e.Control, SelectableFlowLayoutPanel_MouseClick);
        }

        /// <summary>
        /// Recurses depth-first through the control tree as it stands now, so a child panel holding
        /// two labels gets the handler three times, once per control.
        /// </summary>
        private void AddMouseClickHandlerToControl(Control control, MouseEventHandler handler)
        {
            control.MouseClick += handler;
            foreach (Control child in control.Controls)
            {
                AddMouseClickHandlerToControl(child, handler);
            }
        }

        /// <summary>
        /// Mirrors the add walk. Removing a handler that was never attached leaves the event
        /// unchanged.
        /// </summary>
        private void RemoveMouseEventFromControl(Control control, MouseEventHandler handler)
        {
            control.MouseClick -= handler;
            foreach (Control child in control.Controls)
            {
                RemoveMouseEventFromControl(child, handler);
            }
        }
    }
}
