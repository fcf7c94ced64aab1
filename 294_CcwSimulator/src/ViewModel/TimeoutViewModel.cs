/*
 * Counts down a dialog's OK button once per second using a System.Timers.Timer and raises
 * OnTimeout when the count reaches zero. The constructor converts the total milliseconds into
 * whole seconds, shows the starting count in ButtonContent and starts the timer. Each tick
 * decrements the count and re-raises the caption change. Dispose releases the timer.
 */
using System;
using System.Drawing;
using System.Timers;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Ccw.Simulator.Interface;
using Ccw.Simulator.Resources;
using Timer = System.Timers.Timer;

namespace Ccw.Simulator.ViewModel
{
    public sealed class TimeoutViewModel : BaseViewModel, ITimeoutViewModel, IDisposable
    {
        private int countDown;
        private const int Interval = 1000;
        private Timer timer;
        private string buttonContent;
        public event EventHandler OnTimeout;

        /// <summary>
        /// Message will be displayed on dialog
        /// </summary>
        public string MsgContent
        {
            get; private set;
        }

        /// <summary>
        /// Content of OK button
        /// </summary>
        public string ButtonContent 
        { 
            get
            {
                return buttonContent;
            }
            set
            {
                buttonContent = value;
                OnPropertyChanged("ButtonContent");
            }
        }

        /// <summary>
        /// Image of warning, on top of dialog
        /// </summary>
        public ImageSource WarningImage { get; set; }

       
        /// <summary>
        /// Constructor of TimeoutViewModel
        /// </summary>
        /// <param name="message">Message will be displayed on dialog</param>
        /// <param name="countDown">The total time for counting down, measured by Millisecond</param>
        public TimeoutViewModel(string message, int countDown)
        {
            MsgContent = message;
            Icon warningIcon = new Icon(SystemIcons.Warning, 32, 32);
            WarningImage = Imaging.CreateBitmapSourceFromHIcon(warningIcon.Handle,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());

            // Integer division drops partial seconds: 5500 ms gives 5 ticks. Anything under 1000
            // gives 0, which still times out on the first tick.
            this.countDown = countDown / Interval;
            ButtonContent = string.Format("{0} ({1})", ResourceTexts.XamlOkButtonCaption, this.countDown);
            
            InitializeTimer();
        }

        private void InitializeTimer()
        {
            timer = new Timer(Interval);
            timer.Elapsed += RunTimer;
            // AutoReset repeats the tick every second until RunTimer stops the timer.
            timer.AutoReset = true;
            timer.Enabled = true;
            timer.Start();
        }

        private void RunTimer(object source, ElapsedEventArgs e)
        {
            countDown--;
            // At zero or below the timer stops and OnTimeout fires. The caption is still updated
            // afterwards to show the final count.
            if (countDown <= 0)
            {
                timer.Stop();
                if (OnTimeout != null)
                {
                    OnTimeout.Invoke(this, null);
                }
            }

            ButtonContent = string.Format("{0} ({1})", ResourceTexts.XamlOkButtonCaption, countDown);
        }

        /// <summary>
        /// Implementation of IDisposable interface.
        /// </summary>
        public void Dispose()
        {
            // Disposing the timer also ends any further ticks.
            if (timer != null)
            {
                timer.Dispose();
            }
        }
    }
}
