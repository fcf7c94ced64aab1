/*
 * Provides a settings page for choosing a safety feedback device. The markup binds to this
 * control, which forwards FeedbackOptions, IsFeedbackOptionsEnabled and SelectedDevice to
 * ISafetyFeedbackViewModel. Alongside the view model it keeps a validation property for
 * SelectedDevice, built from the view model's Rules, and updates its Value whenever the view model
 * reports a new selection. HasValidationErrors runs that validation on demand, and SetFocus moves
 * focus to the selector through the same property.
 */
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.BaseTypes;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// Generic settings page displaying selections to describe safety feedback device
    /// </summary>
    public partial class DefaultSafetyFeedbackView : ComponentUserControl
    {
        #region Local Variables
        private IEventScopes m_eventScopes;
        private ISafetyFeedbackViewModel m_viewModel;
        private readonly IValidationProperty<ISafetyFeedbackDevice> m_selectedDeviceValidation;
        #endregion Local Variables

        #region Properties

        public ObservableCollection<ISafetyFeedbackDevice> FeedbackOptions
        {
            get { return m_viewModel.FeedbackOptions; }
        }

        public bool IsFeedbackOptionsEnabled
        {
            get { return m_viewModel.IsFeedbackOptionsEnabled; }
        }

        public ISafetyFeedbackDevice SelectedDevice
        {
            get { return this.m_viewModel.SelectedDevice; }
            set
            {
                this.m_viewModel.SelectedDevice = value;
                PropertyDirty();
            }
        }

        #endregion Properties

        #region Constructor and Init
        public DefaultSafetyFeedbackView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            this.InitializeComponent();

            // The view model must implement ISafetyFeedbackViewModel; otherwise as yields null and
            // the subscription on the next line throws NullReferenceException.
            this.m_viewModel = componentViewModel as ISafetyFeedbackViewModel;
            this.m_viewModel.PropertyChanged += this.ViewModel_PropertyChanged;

            this.m_eventScopes = eventScopes;
            this.FrameworkModalEventScope = frameworkModalEventScope;

            // Set before the validation property is created. That property takes the property
            // name, a setter that writes accepted values back to the view model, the rule set and
            // the starting value.
            this.DataContext = this;

            // setup validation properties

            m_selectedDeviceValidation = CreateNewProperty<ISafetyFeedbackDevice>(
                "SelectedDevice",
                value => {m_viewModel.SelectedDevice = value;},
                m_viewModel.Rules, 
                m_viewModel.SelectedDevice);

        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ("SelectedDevice".Equals(e.PropertyName))
            {
                // Copying the new selection into the validation property makes later validation
                // check the current device rather than the one captured in the constructor.
                this.m_selectedDeviceValidation.Value = this.m_viewModel.SelectedDevice;
                this.RaisePropertyChanged("SelectedDevice");
                this.PropertyDirty();
            }
            else if ("IsFeedbackOptionsEnabled".Equals(e.PropertyName))
            {
                this.RaisePropertyChanged("IsFeedbackOptionsEnabled");
            }
            else if (this.m_viewModel.IsDirty())
            {
                 // A change to any other property marks the page dirty only when the view model
                 // itself reports IsDirty.
                 this.PropertyDirty();
            }
        }

        /// <summary>
        /// Static method to build the DefaultSafetyFeedbackView
        /// </summary>
        /// <param name="componentViewModel">the DefaultSafetyFeedbackViewModel</param>
        /// <param name="eventScopes">the device component manager</param>
        /// <param name="frameworkModalEventScope">the current framework modal event scope</param>
        /// <returns></returns>
        public static UserControl BuildDefaultSafetyFeedbackView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            return componentViewModel.CreateNewComponentView(() =>
            {   // we want a new WPF object; supporting Warm Edit requirements...no edit/cancel or two-stage edit
                return new DefaultSafetyFeedbackView(componentViewModel, eventScopes, frameworkModalEventScope);
            });
        }



        public override bool HasValidationErrors()
        {
            // Validation is skipped, and no errors are reported, while the view is read-only or
            // the feedback combo box is not visible. Otherwise a full validation runs and the
            // result comes from HasErrors.
            if (!this.IsReadOnly && this.feedbackCB.IsVisible)
            {
                this.m_selectedDeviceValidation.PerformValidation(ValidationOptionsExtended.Full);
                return this.HasErrors;
            }

            return false;
        }

        public bool IsSelectDeviceFocused
        {
            get { return m_selectedDeviceValidation.IsFocused; }
            set { m_selectedDeviceValidation.IsFocused = value; }
        }

        public override void SetFocus()
        {
            // Raising the change after setting the flag lets bindings on IsSelectDeviceFocused
            // pick up the new value.
            this.IsSelectDeviceFocused = true;
            this.RaisePropertyChanged("IsSelectDeviceFocused");
        }

        #endregion Constructor and Init
    }
}
