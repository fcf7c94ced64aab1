/*
 * Builds the WPF view for a connected module. The static builder hands CreateNewComponentView a
 * factory that constructs this control, and the constructor binds the control directly to the view
 * model. Unlike the combo box views, the data context is set once in the constructor and never
 * cleared on unload, and the control starts editable.
 */
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.BaseTypes;
using System;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// view for a connected module
    /// </summary>
    public partial class DefaultConnectedModuleView : ComponentUserControl
    {
        #region local variables
        IConnectedModuleViewModel m_viewModel = null;
        #endregion local variables

        #region Construtors and Initialization

        public DefaultConnectedModuleView(IComponentViewModel viewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            this.InitializeComponent();
            this.EventScopes = eventScopes;
            this.FrameworkModalEventScope = frameworkModalEventScope;
            // The cast throws InvalidCastException unless the view model implements
            // IConnectedModuleViewModel; the modal scope is then copied onto the view model so the
            // view and the view model carry the same scope Guid.
            this.m_viewModel = (IConnectedModuleViewModel)viewModel;
            this.m_viewModel.FrameworkModalEventScope = frameworkModalEventScope;
            base.DataContext = m_viewModel;
            this.IsReadOnly = false;
        }

        // ***********************************************************************
        /// <summary>
        /// Static method to build the DefaultConnectedModuleView
        /// </summary>
        /// <param name="componentViewModel">the connectedModuleViewModel</param>
        /// <param name="eventScopes">the device component manager</param>
        /// <param name="frameworkModalEventScope">the current framework modal event scope</param>
        /// <returns></returns>
        public static UserControl BuildDefaultConnectedModuleView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            // Passing a lambda rather than an instance defers construction until
            // CreateNewComponentView invokes it.
            return componentViewModel.CreateNewComponentView(() =>
            {
                return new DefaultConnectedModuleView(componentViewModel, eventScopes, frameworkModalEventScope);
            });
        }
        #endregion
    }
}
