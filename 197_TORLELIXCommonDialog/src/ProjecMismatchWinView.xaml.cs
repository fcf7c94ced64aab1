/*
 * Modal dialog that asks the user to download, upload or cancel, and returns the choice as a
 * MismatchDlgResult. The static ShowDialog builds the window on the dispatcher fetched from the
 * services provider, waits there until it closes, and hands back the field that the Download and
 * Upload handlers set just before closing.
 */
using System.Windows;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ServicesProvider;
using TORLELIX.Vsx.Globalization;
using System.Windows.Threading;

namespace TORLELIX.CommonDialog
{
    /// <summary>
    /// Interaction logic for ProjecMismatchWinView.xaml
    /// </summary>
    public partial class ProjecMismatchWinView : Window
    {
        /// <summary>
        /// Stays Cancel when the window is closed by Cancel or the title bar, because only the
        /// Download and Upload handlers overwrite it.
        /// </summary>
        private MismatchDlgResult result_ = MismatchDlgResult.Cancel;

        public ProjecMismatchWinView()
        {
            InitializeComponent();
            this.Owner = System.Windows.Application.Current.MainWindow;
        }

        public static Dispatcher UIDispatcher
        {
            get
            {
                // The as cast yields null if the registered service is not a Dispatcher.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(Dispatcher)) as Dispatcher;
            }
        }

        #region event handler
        private void btnDownload_Click(object sender, RoutedEventArgs e)
        {
            result_ = MismatchDlgResult.Download;
            this.Close();
        }

        private void btnUpload_Click(object sender, RoutedEventArgs e)
        {
            result_ = MismatchDlgResult.Upload;
            this.Close();
        }

        #endregion event handler


        #region public_method

        private delegate void ShowDialogDelegate();
        public static MismatchDlgResult ShowDialog(bool isUploadVisible)
        {
            MismatchDlgResult result = MismatchDlgResult.Cancel;
            // Invoke is synchronous, so the lambda has written result before it is returned below.
            UIDispatcher.Invoke(
                new ShowDialogDelegate(
                    () =>
                    {
                        ProjecMismatchWinView window = new ProjecMismatchWinView();
                        if (!isUploadVisible)
                        {
                            // Hidden rather than Collapsed keeps the button's space in the layout,
                            // so the other buttons don't shift.
                            window.btnUpload.Visibility = Visibility.Hidden;
                        }
                        window.ShowDialog();
                        // Read after the modal loop ends, once a handler has set result_ or left
                        // it at Cancel.
                        result = window.result_;
                    }
                ));

            return result;
        }

        #endregion public_method

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
