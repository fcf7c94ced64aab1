using System;
using System.Windows;
using System.Windows.Threading;

namespace TORLELIX.UIFramework.CommonControl
{
    /// <summary>
    /// Interaction logic for BusyIndicator.xaml
    /// </summary>
    public partial class BusyIndicator
    {
        /// <summary>
        /// Default value of opening window.
        /// </summary>
        private const int DefaultTimeout = 60000;

        /// <summary>
        /// The message for timeout.
        /// </summary>
        private readonly string timeoutMsg_ = string.Empty;

        /// <summary>
        /// dispatcher timer to record session time out.
        /// </summary>
        private readonly DispatcherTimer timer_ = new DispatcherTimer();

        /// <summary>
        /// Field of time out flag.
        /// </summary>
        private bool isTimeout_;

        /// <summary>Activates this content instance.</summary>
        /// <param name="content">the content the user see.</param>
        public BusyIndicator(string content)
            : this(content, string.Empty)
        {
        }

        /// <summary>Activates this content instance.</summary>
        /// <param name="content">the content the user see.</param>
        /// <param name="timeoutMsg">message for time out.</param>
        public BusyIndicator(string content, string timeoutMsg)
            : this(content, timeoutMsg, TimeSpan.FromMilliseconds(DefaultTimeout))
        {
        }

        /// <summary>
        /// Activates this content instance.
        /// </summary>
        /// <param name="content">the content the user see.</param>
        /// <param name="timeoutMsg">message for time out.</param>
        /// <param name="timeout">The time out.</param>
        public BusyIndicator(string content, string timeoutMsg, TimeSpan timeout)
            : this(content, timeoutMsg, timeout, Application.Current.MainWindow)
        {
        }

        /// <summary>
        /// Activates this content instance.
        /// </summary>
        /// <param name="content">the content the user see.</param> 
        /// <param name="timeoutMsg">message for time out.</param>
        /// <param name="timeout">The time out.</param>
        /// <param name="owner">The owner window.</param>
        public BusyIndicator(string content, string timeoutMsg, TimeSpan timeout, Window owner)
        {
            // InitializeComponent must run before the window properties are set, because it builds
            // the window from the XAML.
            InitializeComponent();
            Owner = owner;
            Content = content;
            timeoutMsg_ = timeoutMsg;
            // The timer starts here in the constructor, so the timeout counts from construction,
            // not from Show. A window built long before it is shown can close sooner than the full
            // interval after it appears.
            timer_.Interval = timeout;
            timer_.Tick += Timer_Tick;
            timer_.Start();
            // Closed is hooked after the timer starts. Closing by any other route leaves
            // isTimeout_ false, so the message appears only for a timer-driven close.
            Closed += BusyIndicator_Closed;
        }

        /// <summary>
        /// when timer run out,then process here.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Timer_Tick(object sender, EventArgs e)
        {
            // The flag is set before Close so the Closed handler sees it and shows the timeout
            // message.
            isTimeout_ = true;
            // Stop before Close so that Tick cannot fire again on a closing or already closed
            // window.
            timer_.Stop();
            Close();
        }

        /// <summary>
        ///  clean up things when the timer is shut off.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Contains the event's non-primitive state.</param>
        private void BusyIndicator_Closed(object sender, EventArgs e)
        {
            // Closing by hand never shows the message. A timeout with an empty or whitespace
            // message closes silently.
            if (isTimeout_ && !string.IsNullOrWhiteSpace(timeoutMsg_))
            {
                MessageBox.Show(timeoutMsg_);
            }
        }
    }
}
