/*
 * Code-behind for the safety editor's toolbar header. It colours the toolbar panels from the shell
 * colour table, takes a SafetyEditorHeaderVM as its data context, and handles a few UI events
 * itself. Resizing a toolbar shows its overflow area only while items overflow. The monitor tester
 * button opens a simulator window for the header's editor view model, and hovering over the report
 * button switches the context help keyword.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TORLELIX.CommonDialog;
using TORLELIX.Logger;
using TORLELIX.ServicesProvider;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.ViewModel;
using TORLELIX.Utility;
using Button = System.Windows.Controls.Button;
using ComboBox = System.Windows.Controls.ComboBox;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;
using System.Windows.Controls.Primitives;
using TORLELIX.ContextHelper;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for SafetyEditorHeader.xaml
    /// </summary>
    public partial class SafetyEditorHeader : UserControl
    {
        #region Constructors
        public SafetyEditorHeader()
        {
            InitializeComponent();

            toolbarPanel.Background = new SolidColorBrush(TORLELIX.Utility.ShellColorTable.Instance.ToolStripContentPanelGradientBegin);
            commonToolbar.Background = new SolidColorBrush(TORLELIX.Utility.ShellColorTable.Instance.ToolStripGradientBegin);
        }
        #endregion

        #region WPF Events

        private void ToolBar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var toolBar = sender as ToolBar;
            if (toolBar != null)
            {
                // OverflowGrid is found by name in the toolbar's template; if the template has no
                // such element, visibility is left unchanged.
                FrameworkElement g = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
                if (g != null)
                {
                    if (toolBar.HasOverflowItems == true)
                        g.Visibility = Visibility.Visible;
                    else
                        g.Visibility = Visibility.Collapsed;
                }
            }
        }
        #endregion

        #region MVVM functions
        /// <summary>
        /// The view model becomes the DataContext that the XAML bindings and
        /// OnlineMonitorTester_Click both read.
        /// </summary>
        public void InjectDependencies(SafetyEditorHeaderVM vm)
        {
            DataContext = vm;
        }

        #endregion

        private void OnlineMonitorTester_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing until a SafetyEditorHeaderVM has been injected; each click opens a new
            // non-modal simulator window.
            var headerVM = DataContext as SafetyEditorHeaderVM;
            if (headerVM != null)
            {
                var editorVM = headerVM.EditorVM;
                var wnd = new OnlineMonitorSimulatorWnd(editorVM);
                wnd.Show();
            }
        }

        private void ReportButton_OnMouseEnter(object sender, MouseEventArgs e)
        {
            TORLELIX.ContextHelper.GSRContextHelper.SetHelpKeyword(HelpKeywords.ReportGeneration);         
        }
    }
}
