/*
 * Displays a device type string read from an IDeviceTypeViewModel, with the control as its own
 * DataContext. The constructor stores the event scopes, modal scope and read-only flag on the base
 * class, then raises a notification. The static builder passes every argument through the view
 * model's CreateNewComponentView factory.
 */
using LORLEVEX.PresentationModels.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Utilities;
using LORLEVEX.WpfViews.BaseTypes;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// Interaction logic for DefaultDeviceTypeView.xaml
    /// </summary>
    public partial class DefaultDeviceTypeView : ComponentUserControl
    {
        IDeviceTypeViewModel m_viewModel;

        public string DeviceType
        {
            // Read from the view model on every get, so a notification always shows the current
            // value.
            get { return m_viewModel.DeviceType; }
        }

        public DefaultDeviceTypeView(IComponentViewModel viewModel,
            LORLEVEX.Utilities.EventAggregator.IEventScopes eventScopes, Guid frameworkModalEventScope, bool isReadOnly)
        {
            InitializeComponent();

            EventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;
            m_viewModel = (IDeviceTypeViewModel)viewModel;
            DataContext = this;

            IsReadOnly = isReadOnly;

            UpdateReadOnlyView();
        }

        public static UserControl BuildDefaultDeviceTypeView(IComponentViewModel componentViewModel,
            LORLEVEX.Utilities.EventAggregator.IEventScopes eventScopes, Guid frameworkModalEventScope, bool isReadOnly)
        {
            return componentViewModel.CreateNewComponentView(() => new DefaultDeviceTypeView(componentViewModel,
                eventScopes, frameworkModalEventScope, isReadOnly));
        }

        private void UpdateReadOnlyView()
        {
            // The notification name is "UpdateReadOnlyView", which is not a property of this
            // class; only bindings that listen for that name refresh.
            RaisePropertyChanged("UpdateReadOnlyView");
        }
    }
}
