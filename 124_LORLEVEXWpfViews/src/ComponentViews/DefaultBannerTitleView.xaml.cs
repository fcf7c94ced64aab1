using System;
using System.Windows;
using System.Windows.Controls;

using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// The default name and bannertitle view.
    /// </summary>
    public partial class DefaultBannerTitleView : UserControl
    {
        #region Fields

        /// <summary>
        /// The Name view model
        /// </summary>
        private INameViewModel m_viewModel;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DefaultBannerTitleView class.
        /// </summary>
        /// <param name="viewModel">The Name view model associated with this view.</param>
        public DefaultBannerTitleView(IComponentViewModel viewModel)
        {
            // The view model is held but not yet the DataContext; it is attached only while the
            // control is loaded.
            this.m_viewModel = (INameViewModel)viewModel;
            // DataContext is cleared explicitly so no inherited context is bound before the Loaded
            // event.
            this.DataContext = null;
            // Handlers are hooked before InitializeComponent so they are in place however early
            // loading occurs.
            this.Loaded += This_Loaded; 
            this.Unloaded += This_Unloaded;
            this.InitializeComponent();
        }

        /// <summary>
        /// This function is invoked when this.Loaded event is raised
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Binding to the view model only while loaded lets the NameText binding show the
            // current name each time the control enters the tree.
            this.DataContext = this.m_viewModel;
        }

        /// <summary>
        /// This function is invoked when this.Unloaded event is raised
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        void This_Unloaded(object sender, RoutedEventArgs e)
        {
            // Clearing DataContext on unload detaches the bindings from the view model, so a
            // removed control stops tracking its changes.
            this.DataContext = null;
        }

        #endregion

        /// <summary>
        /// This function is the component view factory method for the 
        /// LORLEVEX.WpfViews.DefaultBannerTitleView.UserControl component view.
        /// </summary>
        /// <param name="componentViewModel"></param>
        /// <returns>
        /// Returns a reference to the IComponentView for the built component view.
        /// </returns>
        public static UserControl BuildDefaultBannerTitleView(IComponentViewModel componentViewModel)
        {
            // Create an DefaultBannerTitleView control as the view portion of this MVVM component

            Func<UserControl> createView = () => new DefaultBannerTitleView(componentViewModel);
            // A null or blank view model yields a collapsed BlankView and the cast in the
            // constructor is skipped.
            UserControl defaultNameView = componentViewModel.CreateNewComponentView(createView);

            return defaultNameView;
        }
    }
}
