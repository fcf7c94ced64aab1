using System.Windows;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    /// <summary>
    /// Placeholder for one plug-in slot; it tracks whether a module occupies it and the size and
    /// position the view uses.
    /// </summary>
    public class HolderViewModel : BaseViewModel, IHolderViewModel
    {
        /// <summary>
        /// A holder starts empty until AddUpm places a module in it.
        /// </summary>
        private bool isEmpty = true;
        private Visibility visibility;
        private double left;
        private double viewWidth;
        private double viewHeight;

        /// <summary>
        /// Gets or sets width of the default view.
        /// </summary>
        public double DefaultViewWidth { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return isEmpty;
            }

            // Notifies on every assignment, even when the value has not changed.
            set
            {
                isEmpty = value;
                OnPropertyChanged("IsEmpty");
            }
        }

        /// <summary>
        /// Gets or sets the visibility.
        /// </summary>
        public Visibility Visibility
        {
            get
            {
                return visibility;
            }

            set
            {
                visibility = value; 
                OnPropertyChanged("Visibility");
            }
        }

        /// <summary>
        /// Gets or sets the position left.
        /// </summary>
        public double PositionLeft
        {
            get
            {
                return left;
            }

            set
            {
                left = value; 
                OnPropertyChanged("PositionLeft");
            }
        }

        /// <summary>
        /// Gets or sets the slot.
        /// </summary>
        public ushort Slot
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the position top.
        /// </summary>
        public double PositionTop
        {
            // Unlike PositionLeft, changing this raises no notification, so it must be set before
            // the view binds.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the width of the view.
        /// </summary>
        public double ViewWidth
        {
            get
            {
                return viewWidth;
            }

            set
            {
                viewWidth = value;
                OnPropertyChanged("ViewWidth");
            }
        }

        /// <summary>
        /// Gets or sets the height of the view.
        /// </summary>
        public double ViewHeight
        {
            get
            {
                return viewHeight;
            }

            set
            {
                viewHeight = value;
                OnPropertyChanged("ViewHeight");
            }
        }
    }
}
