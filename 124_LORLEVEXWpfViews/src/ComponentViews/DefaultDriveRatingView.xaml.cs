/*
 * Lets the user pick a drive rating from the view model's string array, shown as index-to-text
 * pairs. The selected index lives in a validated property whose callback writes it to the view
 * model. On the view model's DriveRatingChanged, the options are re-raised and the validated
 * property is rebuilt from the view model's current selection. ViewModelChanged only refreshes the
 * enabled flag. The combo box ignores the mouse wheel, has its arrow buttons disabled and commits
 * on drop-down open and close. The view starts read-only, so HasValidationErrors returns false
 * unless IsReadOnly is later cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.WpfViews.WpfUtilities;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// Interaction logic for DefaultDriveRatingView.xaml
    /// </summary>
    public partial class DefaultDriveRatingView : ComponentUserControl
    {
        IDriveRatingViewModel m_viewModel;
        /// <summary>
        /// Holds the selected index (a key of DriveRatingOptions), not the display text.
        /// </summary>
        IValidationProperty<int> m_selectedDriveRatingOption;
        bool m_isSelectedDriveRatingEnabled;

        public bool IsSelectedDriveRatingEnabled
        {
            get { return m_isSelectedDriveRatingEnabled; }
            set
            {
                m_isSelectedDriveRatingEnabled = value;
                RaisePropertyChanged("IsSelectedDriveRatingEnabled");
            }
        }

        public KeyValuePair<int, string> SelectedDriveRatingOption
        {
            get
            {
                // If no option has the stored key, for example after the array shrinks,
                // FirstOrDefault returns a default pair with key 0 and null text.
                return this.DriveRatingOptions.FirstOrDefault(x => x.Key == m_selectedDriveRatingOption.Value);
            }
            set
            {
                // Only the key is stored; the text is looked up again on the next get.
                m_selectedDriveRatingOption.Value = value.Key;
                
                PropertyDirty();
            }
        }

        public Dictionary<int, string> DriveRatingOptions
        {
            get
            {
                string[] driveRatingOptions = m_viewModel.DriveRatingOptions;
                // Example: options ["A","B","C"] give {0:"A", 1:"B", 2:"C"}. A new dictionary is
                // built on every get.
                return Enumerable.Range(0, driveRatingOptions.Length).ToDictionary(x => x, x => driveRatingOptions[x]);
            }
        }

        public string ReadOnlySelectedDriveRatingOption
        {
            get
            {
                // An out-of-range index, such as 5 with three options, yields null from
                // ElementAtOrDefault, which becomes an empty string here.
                return m_viewModel.DriveRatingOptions.ElementAtOrDefault(m_selectedDriveRatingOption.Value) ?? String.Empty;
            }
        }

        public DefaultDriveRatingView(IComponentViewModel viewModel, LORLEVEX.Utilities.EventAggregator.IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            EventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;
            m_viewModel = (IDriveRatingViewModel)viewModel;
            DataContext = this;
            
            // Because the view starts read-only, HasValidationErrors skips validation.
            IsReadOnly = true;
            
            // Created before InitializeComponent, so the SelectedDriveRatingOption getter has a
            // property to read once the XAML bindings are live.
            m_selectedDriveRatingOption = this.CreateNewProperty<int>("SelectedDriveRatingOption", (value) =>
            {
                m_viewModel.SelectedDriveRatingOption = value;
                return;
            }, m_viewModel.Rules, m_viewModel.SelectedDriveRatingOption, false);

            IsSelectedDriveRatingEnabled = m_viewModel.IsSelectedDriveRatingEnabled;

            m_viewModel.DriveRatingChanged += new EventHandler<EventArgs>(DriveRatingChanged);
            m_viewModel.ViewModelChanged += new EventHandler<EventArgs>(DriveRatingEnabledChanged);
            
            InitializeComponent();

            // DriveRating is the XAML combo box and is available only after InitializeComponent.
            ReusableEventHandlers.DisableComboBoxArrowButtons(DriveRating);

            DriveRating.PreviewMouseWheel += ReusableEventHandlers.DisableMouseWheel;
            DriveRating.DropDownOpened += ReusableEventHandlers.ImmediateCommitDropDownOpened;
            DriveRating.DropDownClosed += ReusableEventHandlers.ImmediateCommitDropDownClosed;
        }

        void DriveRatingChanged(object sender, EventArgs e)
        {
            this.IsSelectedDriveRatingEnabled = m_viewModel.IsSelectedDriveRatingEnabled;
            // The view model's array may have changed, and DriveRatingOptions rebuilds from it on
            // each get, so bindings must re-read it.
            this.RaisePropertyChanged("DriveRatingOptions");
            this.RaisePropertyChanged("IsSelectedDriveRatingEnabled");

            UpdateSelectedDriveRating();
        }

        void DriveRatingEnabledChanged(object sender, EventArgs e)
        {
            this.IsSelectedDriveRatingEnabled = m_viewModel.IsSelectedDriveRatingEnabled;

            this.RaisePropertyChanged("IsSelectedDriveRatingEnabled");
        }

        void UpdateSelectedDriveRating()
        {
            // Replaces the validated property with a new one seeded from the view model's current
            // selection, discarding the previous instance.
            m_selectedDriveRatingOption = this.CreateNewProperty<int>("SelectedDriveRatingOption", (value) =>
            {
                m_viewModel.SelectedDriveRatingOption = value;
                return;
            }, m_viewModel.Rules, m_viewModel.SelectedDriveRatingOption, false);

            // Going through the setter stores the key and calls PropertyDirty, so a rating change
            // marks the view dirty. Example: a selection of 4 with only three options stores key 0
            // from the default pair.
            this.SelectedDriveRatingOption = this.DriveRatingOptions.FirstOrDefault(x => x.Key == m_viewModel.SelectedDriveRatingOption);

            RaisePropertyChanged("SelectedDriveRatingOption");
            RaisePropertyChanged("ReadOnlySelectedDriveRatingOption");
        }

        public static UserControl BuildDefaultDriveRatingView(IComponentViewModel componentViewModel, LORLEVEX.Utilities.EventAggregator.IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            return componentViewModel.CreateNewComponentView(() => new DefaultDriveRatingView(componentViewModel, eventScopes, frameworkModalEventScope));
        }

        public override bool HasValidationErrors()
        {
            if (IsReadOnly == false)
            {
                m_selectedDriveRatingOption.PerformValidation(ValidationOptionsExtended.Full);
                // After full validation of the single property, the result comes from the base
                // class's HasErrors.
                return base.HasErrors;
            }
            return false;
        }

        /// <summary>
        /// Focus requests are ignored by this view.
        /// </summary>
        public override void SetFocus()
        {
        }
    }
}
