/*
 * Hosts the HardwareView of an IPropertyComponentViewModel inside a read-only component control,
 * and provides a builder that hands the view model a factory for this view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.WpfViews.Properties;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// Interaction logic for DevicePropertiesView.xaml
    /// </summary>
    public partial class DevicePropertiesView : ComponentUserControl
    {
        /// <summary>
        /// Only loads the XAML; scopes, data context and content stay unset.
        /// </summary>
        public DevicePropertiesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DevicePropertiesView(IComponentViewModel viewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            EventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;

            // Set viewmodel
            IPropertyComponentViewModel propertyComponentViewModel = (IPropertyComponentViewModel)viewModel;

            DataContext = this;
            IsReadOnly = true;
            InitializeComponent();
            // Set after InitializeComponent, because that call creates the named ContentPresenter;
            // the cast above throws if viewModel is not an IPropertyComponentViewModel.
            ContentPresenter.Content = propertyComponentViewModel.HardwareView;
        }

        public static UserControl BuildDefaultPropertyComponentView(IComponentViewModel propertyComponentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            return propertyComponentViewModel.CreateNewComponentView(() => new DevicePropertiesView(propertyComponentViewModel, eventScopes, frameworkModalEventScope));
        }
    }
}
