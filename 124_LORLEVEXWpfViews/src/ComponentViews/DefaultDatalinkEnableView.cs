using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.BaseTypes;
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// View for a datalink enable view for DeviceNet
    /// </summary>
    public partial class DefaultDatalinkEnableView : ComponentUserControl
    {
        #region local variables
        IDatalinkEnableViewModel m_viewModel = null;
        #endregion local variables

        #region Construtors and Initialization

        public DefaultDatalinkEnableView(IComponentViewModel viewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            this.InitializeComponent();
            this.EventScopes = eventScopes;
            this.FrameworkModalEventScope = frameworkModalEventScope;
            this.m_viewModel = (IDatalinkEnableViewModel)viewModel;

            // Dirty state comes from the view model, so checkbox edits mark the page only when the
            // view model raises IsPageDirty.
            this.m_viewModel.PropertyChanged += this.ViewModel_PropertyChanged;
            // Binding starts only on Loaded and is cleared on Unloaded, so a detached view stops
            // writing checkbox states into the shared view model.
            base.DataContext = null;

            this.Loaded += This_Loaded;
            this.Unloaded += This_Unloaded;
        }
        
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are matched as literal strings, so renaming the view model property
            // silently breaks dirty tracking.
            if (e.PropertyName == "IsPageDirty")
            {
                PropertyDirty();
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            base.DataContext = this.m_viewModel;
        }

        private void This_Unloaded(object sender, RoutedEventArgs e)
        {
            base.DataContext = null;
        }

        /// <summary>
        /// Static method to build the DefaultDatalinkEnableView.
        /// </summary>
        /// <param name="componentViewModel">the datalinkEnableViewModel</param>
        /// <param name="eventScopes">the device component manager</param>
        /// <param name="frameworkModalEventScope">the current framework modal event scope</param>
        /// <returns></returns>
        public static UserControl BuildDefaultDatalinkEnableView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            return componentViewModel.CreateNewComponentView(() =>
            {   // we want a new WPF object; supporting Warm Edit requirements...no edit/cancel or two-stage edit
                return new DefaultDatalinkEnableView(componentViewModel, eventScopes, frameworkModalEventScope);
            });
        }

        #endregion
    }
}
