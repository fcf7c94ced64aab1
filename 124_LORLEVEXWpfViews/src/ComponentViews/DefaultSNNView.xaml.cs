/*
 * Binds directly to an ISNNViewModel and marks the view dirty when the view model raises a
 * property change while reporting itself dirty. The event scopes are kept in a field of this class
 * rather than the base EventScopes. The static builder constructs the view through the view
 * model's CreateNewComponentView.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.WpfViews.BaseTypes;
using System;
using LORLEVEX.Utilities.EventAggregator;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// Interaction logic for DefaultSNNView.xaml
    /// </summary>
    public partial class DefaultSNNView : ComponentUserControl
    {
        IEventScopes m_eventScopes;
        ISNNViewModel m_viewModel;

        public DefaultSNNView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            InitializeComponent();

            // With as, a view model that is not an ISNNViewModel yields null, and the subscription
            // on the next line then throws.
            m_viewModel = componentViewModel as ISNNViewModel;
            m_viewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);

            m_eventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;

            DataContext = m_viewModel;
        }

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change that leaves the view model clean sends no dirty signal; this view never
            // clears the dirty state.
            if (m_viewModel.IsDirty() == true)
            {
                PropertyDirty();
            }
        }

        public static UserControl BuildDefaultSNNView(IComponentViewModel componentViewModel, LORLEVEX.Utilities.EventAggregator.IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            return componentViewModel.CreateNewComponentView(() => new DefaultSNNView(componentViewModel, eventScopes, frameworkModalEventScope));
        }
    }
}
