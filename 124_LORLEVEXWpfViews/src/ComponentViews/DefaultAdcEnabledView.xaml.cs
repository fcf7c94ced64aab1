using System;

using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.Utilities.EventAggregator;

using System.Windows.Controls;

namespace LORLEVEX.WpfViews.ComponentViews
{
    public partial class DefaultAdcEnabledView : ComponentUserControl
    {
        #region Fields

        /// <summary>
        /// The adc enabled view model
        /// </summary>
        private readonly LORLEVEX.PresentationModels.ViewModels.IAdcEnabledViewModel m_viewModel;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for the DefaultAdcEnabledView class
        /// </summary>
        /// <param name="viewModel">The ADC enabled view model associated with this view.</param>
        public DefaultAdcEnabledView(IComponentViewModel viewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            // InitializeComponent runs first so the named XAML parts exist before the base class
            // properties below are set.
            this.InitializeComponent();

            this.EventScopes = eventScopes;
            this.FrameworkModalEventScope = frameworkModalEventScope;

            // The cast throws InvalidCastException if the view model is not an
            // IAdcEnabledViewModel; the factory method is expected to pass only matching view
            // models.
            this.m_viewModel = (IAdcEnabledViewModel)viewModel;
            this.m_viewModel.ViewModelChanged += ViewModelChanged;

            // Bindings in the XAML resolve against this view, not the view model, so IsAdcEnabled
            // is read through the wrapper property below.
            this.DataContext = this;

            // Views start read-only; both CheckBox and TextBlock bind one way, so this view never
            // writes the flag back.
            this.IsReadOnly = true;
        }
        #endregion

        #region Property
        /// <summary>
        /// Gets the device IsAdcEnabled value.
        /// </summary>
        /// <value>The IsAdcEnabled value.</value>
        public bool IsAdcEnabled
        {
            get { return this.m_viewModel.IsAdcEnabled; }
        }
        #endregion

        /// <summary>
        /// This function is the component view factory method for the 
        /// LORLEVEX.WpfViews.DefaultAdcEnabledView.UserControl component view.
        /// </summary>
        /// <param name="componentViewModel"></param>
        /// <returns>
        /// Returns a reference to the IComponentView for the built component view.
        /// </returns>
        public static UserControl BuildDefaultAdcEnabledView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            // Create an DefaultAdcEnabledView control as the view portion of this MVVM component

            Func<UserControl> createView = () => new DefaultAdcEnabledView(componentViewModel, eventScopes, frameworkModalEventScope);
            // A null or blank view model yields a collapsed BlankView instead of this control, and
            // the constructor is then never run.
            UserControl defaultAdcEnabledView = componentViewModel.CreateNewComponentView(createView);

            return defaultAdcEnabledView;
        }
        /// <summary>
        /// Invoked when a new value is assigned to IAdcEnabledViewModel.
        /// </summary>
        private void ViewModelChanged(object sender, EventArgs e)
        {
            // The view model raises a general change event, so the view re-announces IsAdcEnabled
            // to refresh both one-way bindings.
            this.RaisePropertyChanged("IsAdcEnabled");
        }

    }
}
