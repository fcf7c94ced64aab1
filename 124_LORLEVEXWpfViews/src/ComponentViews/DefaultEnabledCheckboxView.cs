/*
 * Binds one checkbox to the IsSelected value of an IEnabledCheckboxViewModel through a validation
 * property that uses the view model's rules and writes changes back to it, and reads the view
 * model's IsFeatureEnabled flag directly. User changes mark the view dirty. ViewModelChanged
 * instead rebuilds the validation property from the view model's current value and rules, so
 * refreshes from the view model leave it clean.
 */
using System;
using System.Windows.Controls;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.BaseTypes;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// Interaction logic for DefaultEnabledCheckboxView.xaml
    /// </summary>
    public partial class DefaultEnabledCheckboxView : ComponentUserControl
    {
        private readonly IEnabledCheckboxViewModel m_viewModel;

        public bool IsSelected
        {
            get
            {
                return m_isSelected.Value;
            }
            // Stores through the wrapper, which forwards to the view model, then flags the view as
            // changed and notifies the binding.
            set
            {
                m_isSelected.Value = value;
                PropertyDirty();
                RaisePropertyChanged("IsSelected");
            }
        }

        private IValidationProperty<bool> m_isSelected;

        public bool IsIsSelectedFocused
        {
            get
            {
                return m_isSelected.IsFocused;
            }
            set
            {
                m_isSelected.IsFocused = value;
            }
        }

        /// <summary>
        /// Not cached, so a new value reaches the UI only when ViewModelChanged raises its
        /// notification.
        /// </summary>
        public bool IsFeatureEnabled
        {
            get
            {
                return m_viewModel.IsFeatureEnabled;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DefaultEnabledCheckboxView(IComponentViewModel viewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            InitializeComponent();
            EventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;

            // Set viewmodel
            m_viewModel = (IEnabledCheckboxViewModel)viewModel;
            DataContext = this;
            IsReadOnly = true;
            
            m_isSelected = CreateNewProperty(
                "IsSelected",
                value => { m_viewModel.IsSelected = value; },
                m_viewModel.Rules,
                m_viewModel.IsSelected);
            m_viewModel.ViewModelChanged += ViewModelChanged;
        }

        private void ViewModelChanged(object sender, EventArgs e)
        {
            // Replacing the wrapper, rather than setting IsSelected, avoids PropertyDirty and also
            // picks up the view model's current rules.
            m_isSelected = CreateNewProperty(
               "IsSelected",
               value => { m_viewModel.IsSelected = value; },
               m_viewModel.Rules,
               m_viewModel.IsSelected);
            RaisePropertyChanged("IsSelected");
            RaisePropertyChanged("IsFeatureEnabled");
        }

        public static UserControl BuildDefaultEnabledCheckboxView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            return componentViewModel.CreateNewComponentView(() => new DefaultEnabledCheckboxView(componentViewModel, eventScopes, frameworkModalEventScope));
        }
    }
}
