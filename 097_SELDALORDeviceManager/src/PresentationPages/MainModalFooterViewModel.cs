using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfDriveViews.ViewModels;
using System.ComponentModel;
using System.Windows.Input;

namespace SELDALOR.DeviceManager.PresentationPages
{    
    /// <summary>
    /// ViewModel to MainModalFooterView, controls (enables/disables)
    /// the apply, ok and cancel buttons.
    /// </summary>
    public class MainModalFooterViewModel : NotifyPropertyChanged
    {        
        /// <summary>
        /// View model repository.
        /// </summary>
        public ModelRepository Repository { get; private set; }


        #region Visibility
        /// <summary>
        /// True only while the control bar set reports this view model as controlling; changes are
        /// forwarded from ControlBarSet so bindings refresh.
        /// </summary>
        public bool IsControlBarVisible
        {
            get { return ControlBarSet.IsThisViewModelControlling; }
        }
        #endregion Visibility

        public ControlBarSetViewModel ControlBarSet { get; private set; }

        #region Constructors
        /// <summary>
        /// Constructs a new MainModalFooterViewModel with the
        /// given <paramref name="modelRepository"/>.
        /// </summary>
        /// <param name="modelRepository">The view model repository.</param>
        public MainModalFooterViewModel(ModelRepository modelRepository)
        {
            // Initialize runs before the PropertyChanged subscription, so a change raised during
            // initialization is not forwarded.
            Repository = modelRepository;
            ControlBarSet = new ControlBarSetViewModel();
            ControlBarSet.Initialize(modelRepository);
            ControlBarSet.PropertyChanged += ControlBarSet_PropertyChanged;
        }

        /// <summary>
        /// Only IsThisViewModelControlling is relayed; other ControlBarSet changes are ignored
        /// here.
        /// </summary>
        void ControlBarSet_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Maps the inner property name to this view model's own property so the footer
                // binding re-reads visibility.
                case "IsThisViewModelControlling":
                    RaisePropertyChanged("IsControlBarVisible");
                    break;

            }
        }   

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MainModalFooterViewModel()
        {
        }
        #endregion Constructors

        #region CloseMainModal command
        /// <summary>
        /// Gets or sets a command callback to close the modal dialog.
        /// </summary>
        public ICommand CloseMainModal { get; set; }
        #endregion CloseMainModal command
    }
}
