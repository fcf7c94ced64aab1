/*
 * Code-behind for a spinner control that starts its animation on construction and lets callers
 * pause and resume it through a bool dependency property. The storyboard is taken from the
 * control's resources under the key spinner right after InitializeComponent. That same object is
 * then paused or resumed whenever the property changes.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Interaction logic for ProgressSpinner.xaml
    /// </summary>
    public partial class ProgressSpinner : UserControl
    {
        private Storyboard m_spinnerStoryboard;
        public Storyboard SpinnerStoryboard
        {
            get { return m_spinnerStoryboard; }
            set { m_spinnerStoryboard = value; }
        }

        /// <summary>
        /// Registered under the name PauseAnimation even though the field is named
        /// IsPausedProperty, so XAML and bindings must use PauseAnimation. Its default of false
        /// matches the storyboard begun in the constructor.
        /// </summary>
        public static readonly DependencyProperty IsPausedProperty =
            DependencyProperty.Register(
                "PauseAnimation",
                typeof(bool),
                typeof(ProgressSpinner),
                new FrameworkPropertyMetadata((bool)false,
                    new PropertyChangedCallback(OnIsPausedChanged)));

        public bool PauseAnimation
        {
            [DebuggerStepThrough]
            get
            {
                return (bool)GetValue(IsPausedProperty);
            }

            [DebuggerStepThrough]
            set
            {
                SetValue(IsPausedProperty, value);
            }
        }

        private static void OnIsPausedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ProgressSpinner).OnIsPausedChanged(
                (bool)e.OldValue,
                (bool)e.NewValue);
        }

        /// <summary>
        /// Pause and Resume act on whatever storyboard the field holds at that moment, so replacing
        /// SpinnerStoryboard redirects them.
        /// </summary>
        protected virtual void OnIsPausedChanged(bool oldValue, bool newValue)
        {
            if (newValue)
                m_spinnerStoryboard.Pause();
            else
                m_spinnerStoryboard.Resume();
        }

		public ProgressSpinner()
        {
            InitializeComponent();
            // This must come after InitializeComponent, which loads the resources that the spinner
            // key is looked up in.
            m_spinnerStoryboard = ((Storyboard)Resources["spinner"]);
            m_spinnerStoryboard.Begin();
        }
    }
}
