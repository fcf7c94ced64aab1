/*
 * Runs a modal yes/no dialog that asks whether to start FTAM. The two button handlers record the
 * choice and close the window, and the caller reads Result after ShowDialog returns.
 */
using System.Windows;

namespace TorvaZa.EasyActivate
{
    public partial class ConfirmStartFTAM : Window
    {
        public enum eResult
        {
            StartFTAM,
            Abort
        }

        /// <summary>
        /// Starts as Abort, so closing the window any other way, such as with the title bar, counts
        /// as a refusal.
        /// </summary>
        private eResult result = eResult.Abort;

        public eResult Result
        {
            get { return this.result; }
        }

        public ConfirmStartFTAM(Window owner)
        {
            this.Owner = owner;
            this.InitializeComponent();
        }

        private void OnStartFTAM(object sender, RoutedEventArgs e)
        {
            this.result = eResult.StartFTAM;
            e.Handled = true;
            this.Close();
        }

        private void OnAbort(object sender, RoutedEventArgs e)
        {
            this.result = eResult.Abort;
            e.Handled = true;
            this.Close();
        }
    }
}
