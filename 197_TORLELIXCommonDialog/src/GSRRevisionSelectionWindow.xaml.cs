/*
 * Code-behind for a modal window, owned by the application's main window, that shows a
 * revision-selection view model and reports how it was closed through Result: OK when the OK
 * button is clicked, Exit otherwise.
 */
using System.Windows;
using System.Windows.Controls;
using TORLELIX.ContextHelper;
using TORLELIX.ServicesProvider;

namespace TORLELIX.CommonDialog
{
    /// <summary>
    /// Interaction logic for GSRRevisionSelectionWindow.xaml
    /// </summary>
    public partial class GSRRevisionSelectionWindow : Window
    {
        public GSRRevisionSelectionWindow(GSRRevisionWindowVM vm)
        {
            InitializeComponent();
            DataContext = vm;
            // Default for every close path other than OK, including Cancel and the window's own
            // close button.
            Result = SelectionWinDialogResult.Exit;
            this.Owner = System.Windows.Application.Current.MainWindow;
        }

        private void Button_Click_OK(object sender, RoutedEventArgs e)
        {
            Close();
            Result = SelectionWinDialogResult.OK;
        }

        private void Button_Click_Cancel(object sender, RoutedEventArgs e)
        {
            Close();
        }

        public SelectionWinDialogResult Result { get; private set; }

        private void HelpButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            GSRContextHelper.DisplayHelp(HelpKeywords.RevisionSelection);
        }
    }
}
