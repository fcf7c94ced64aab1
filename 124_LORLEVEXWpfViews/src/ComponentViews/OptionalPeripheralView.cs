/*
 * Shows an optional peripheral panel bound directly to its view model. The parameterless
 * constructor only loads the XAML, leaving the view model and event scopes unset. The
 * three-argument constructor casts the view model and makes it the DataContext. The static builder
 * passes a factory for that constructor to the component view model's CreateNewComponentView.
 */
using System;
using System.Windows.Controls;
using LORLEVEX.DrivePresentationModels.ViewModels;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.BaseTypes;

namespace LORLEVEX.WpfViews.ComponentViews
{
    public partial class OptionalPeripheralView : ComponentUserControl
    {
        private IOptionalPeripheralViewModel m_viewModel;

        public OptionalPeripheralView()
        {
            InitializeComponent();
        }

        public OptionalPeripheralView(IComponentViewModel viewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            InitializeComponent();

            EventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;

            // The cast throws InvalidCastException if the view model does not implement
            // IOptionalPeripheralViewModel.
            m_viewModel = (IOptionalPeripheralViewModel)viewModel;

            DataContext = m_viewModel;
        }

        public static UserControl BuildOptionalPeripheralView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            return componentViewModel.CreateNewComponentView(() => new OptionalPeripheralView(componentViewModel, eventScopes, frameworkModalEventScope));
        }

    }
}
