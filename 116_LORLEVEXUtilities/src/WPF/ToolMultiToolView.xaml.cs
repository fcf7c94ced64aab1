/*
 * Control for a multi-tool that toggles its drop-down and, on the first opening, widens the popup
 * border to 1.3 times its measured width, so 200 becomes 260; later openings keep the current
 * width.
 */
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF {
    /// <summary>Interaction logic for MultiToolView.xaml</summary>
    public partial class MultiToolView : UserControl {
        private bool m_alreadySetWidth;
        private IMultiTool m_tool;

        public MultiToolView(ITool multiTool) {
            // A tool that is not an IMultiTool leaves the DataContext null.
            m_tool = multiTool as IMultiTool;
            DataContext = m_tool;
            InitializeComponent();
        }

        private void DropDownOpen_Click(object sender, RoutedEventArgs e) {
            ToolPopup.IsDropDownOpen = !ToolPopup.IsDropDownOpen;

            if (ToolPopup.IsDropDownOpen) {
                MainPopupBorder.Width = SetPopupWidth();
                m_alreadySetWidth = true;
            }
        }

        private double SetPopupWidth() {
            if (m_alreadySetWidth) return MainPopupBorder.ActualWidth;

            return MainPopupBorder.ActualWidth * 1.3;
        }
    }
}
