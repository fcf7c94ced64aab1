/*
 * A window that shows a busy message and closes itself when a DispatcherTimer fires, after 6000 ms
 * unless another timeout is given. The public constructors chain down to the private one, which
 * takes its owner from MainWindowWrapper, starts the timer and hooks Closed. A tick marks the
 * timeout and closes the window. The Closed handler stops a timer that is still running, which
 * covers closes made before the timeout, and shows the timeout message only after a timeout and
 * only if that message is not blank.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using NORSAREX.Utilities;

namespace NORSAREX.Dialogs.BusyIndicator
{
    /// <summary>
    /// Interaction logic for BusyIndicator.xaml
    /// </summary>
    public partial class BusyIndicator : Window
    {
        private const int DefaultTimeout = 6000;
        private readonly DispatcherTimer timer_ = new DispatcherTimer();
        /// <summary>
        /// Set only by Timer_Tick, so the Closed handler can tell a timeout apart from any other
        /// close.
        /// </summary>
        private bool isTimeout_;
        private readonly string timeoutMsg_;

        public BusyIndicator(string content)
            : this(content, string.Empty)
        {
        }

        public BusyIndicator(string content, string timeoutMsg)
            : this(content, timeoutMsg, TimeSpan.FromMilliseconds(DefaultTimeout))
        {
        }

        public BusyIndicator(String content, string timeoutMsg, TimeSpan timeout)
            : this(content, timeoutMsg, timeout, GetMainWindow())
        {
        }

        private BusyIndicator(String content, string timeoutMsg, TimeSpan timeout, Window owner)
        {
            InitializeComponent();
            Owner = owner;
            Content = content;
            timeoutMsg_ = timeoutMsg;
            // The timer starts here in the constructor, so the countdown runs from construction,
            // not from when the window is shown.
            timer_.Interval = timeout;
            timer_.Tick += Timer_Tick;
            timer_.Start();
            // if owner is null, shouldn't place its position center of owner 
            // so set its position to center screen
            if (Owner == null)
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            Closed += BusyIndicator_Closed;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Set before Close because BusyIndicator_Closed reads it while the window closes.
            isTimeout_ = true;
            timer_.Stop();
            Close();
        }

        private void BusyIndicator_Closed(object sender, EventArgs e)
        {
            if (timer_.IsEnabled)
            {
                timer_.Stop();
            }
            
            if (isTimeout_ && !string.IsNullOrWhiteSpace(timeoutMsg_))
            {
                MessageBox.Show(timeoutMsg_);
            }
        }

        private static Window GetMainWindow()
        {
            return MainWindowWrapper.GetCurrentMainWindow();
        }
    }
}
