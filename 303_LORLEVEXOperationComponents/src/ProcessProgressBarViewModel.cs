namespace LORLEVEX.OperationComponents
{
    using System.Windows.Media;
    using LORLEVEX.Utilities.WPF;

    /// <summary>
    /// The View Model For the Process Progress Bar.
    /// </summary>
    public class ProcessProgressBarViewModel : NotifyPropertyChanged
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessProgressBarViewModel" /> class.
        /// </summary>
        /// <param name="color">The color.</param>
        /// <param name="progressValue">The progress value.</param>
        public ProcessProgressBarViewModel(Brush color, double progressValue)
        {
            this.Color = color;
            this.ProgressValue = progressValue;
        }

        /// <summary>
        /// Gets the progress value, between 0-1, where 0 is 0% and 1 is 100%.
        /// </summary>
        public double ProgressValue
        {
            get
            {
                return this.m_progressValue;
            }
            // The value is not clamped. Values outside 0 to 1 are passed to the view as they are.
            set
            {
                this.m_progressValue = value;
                this.RaisePropertyChanged(nameof(this.ProgressValue));
            }
        }

        /// <summary>
        /// Gets the color.
        /// </summary>
        public Brush Color { get; }
        
        /// <summary>
        /// The progress value private backing.
        /// </summary>
        double m_progressValue;
    }
}
