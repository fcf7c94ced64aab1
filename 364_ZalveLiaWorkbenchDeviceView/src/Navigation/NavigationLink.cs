namespace ZalveLia.Workbench.DeviceView.Navigation
{
    using System.Windows.Media;
    using ZalveLia.Workbench.Wpf;

    /// <summary>
    /// A link in a navigation bar.
    /// </summary>
    public abstract class NavigationLink : ObservablePart
    {
        private string _displayText;
        private ImageSource _image;
        /// <summary>
        /// The default priority is int.MaxValue, so a link whose priority is never set has the
        /// largest possible value.
        /// </summary>
        private int _priority = int.MaxValue;
        private bool _isCurrent;

        /// <summary>
        /// Goes to the link.
        /// </summary>
        public abstract void GoToLink();

        /// <summary>
        /// Gets or sets the display text.
        /// </summary>
        public string DisplayText
        {
            get
            {
                return this._displayText;
            }

            set
            {
                // Assigning an equal value raises no notification; this holds for every property
                // in this class.
                if (this._displayText != value)
                {
                    this._displayText = value;
                    this.NotifyPropertyChanged(() => this.DisplayText);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        public ImageSource Image
        {
            get
            {
                return this._image;
            }

            set
            {
                if (this._image != value)
                {
                    this._image = value;
                    this.NotifyPropertyChanged(() => this.Image);
                }
            }
        }

        /// <summary>
        /// Gets or sets the priority of the link.
        /// </summary>
        public int Priority
        {
            get
            {
                return this._priority;
            }

            set
            {
                if (this._priority != value)
                {
                    this._priority = value;
                    this.NotifyPropertyChanged(() => this.Priority);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this link is the current link.
        /// </summary>
        public bool IsCurrent
        {
            get
            {
                return this._isCurrent;
            }

            set
            {
                if (this._isCurrent != value)
                {
                    this._isCurrent = value;
                    this.NotifyPropertyChanged(() => this.IsCurrent);
                }
            }
        }
    }
}
