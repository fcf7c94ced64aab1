/*
 * Shows a combo box for choosing 16-bit or 32-bit data format from DataFormatOptions, with a
 * read-only text when only zero or one option exists. ConfigIdChanged from the view model marks
 * the page dirty and recomputes the read-only state, which the constructor also sets once. The
 * view model is assigned as data context in Loaded and removed in Unloaded, so bindings only exist
 * while the control is in the visual tree.
 */
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.BaseTypes;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// View for a data format combobox for 16-bit/32-bit communication
    /// </summary>
    public partial class DefaultDataFormatComboBoxView : ComponentUserControl
    {
        #region local variables
        IDataFormatComboBoxViewModel m_viewModel = null;
        #endregion local variables

        #region Construtors and Initialization

        public DefaultDataFormatComboBoxView(IComponentViewModel viewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            this.InitializeComponent();
            this.EventScopes = eventScopes;
            this.FrameworkModalEventScope = frameworkModalEventScope;
            this.m_viewModel = (IDataFormatComboBoxViewModel)viewModel;
            this.m_viewModel.ConfigIdChanged += ConfigIdChangedHandler;
            // Stays null until Loaded attaches the view model, which keeps bindings from resolving
            // before the control is shown.
            base.DataContext = null;

            this.Loaded += This_Loaded;
            this.Unloaded += This_Unloaded;

            // Placed after InitializeComponent because it writes to DataFormatCbReadOnly, which
            // that call creates.
            UpdateReadOnlyStatus();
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
        /// Static method to build the DefaultDataFormatComboBoxView.
        /// </summary>
        /// <param name="componentViewModel">the dataFormatViewModel</param>
        /// <param name="eventScopes">the device component manager</param>
        /// <param name="frameworkModalEventScope">the current framework modal event scope</param>
        /// <returns></returns>
        public static UserControl BuildDefaultDataFormatView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            return componentViewModel.CreateNewComponentView(() =>
            {   // we want a new WPF object; supporting Warm Edit requirements...no edit/cancel or two-stage edit
                return new DefaultDataFormatComboBoxView(componentViewModel, eventScopes, frameworkModalEventScope);
            });
        }

        #endregion

        #region private methods
        private string GetSelectedValueText()
        {
            string text = null;
            // Matches the option Key against SelectedDataFormat and takes its Value. For example,
            // with options {0: "16-bit", 1: "32-bit"} and selection 1, the result is "32-bit".
            text = this.m_viewModel.DataFormatOptions.FirstOrDefault(y => y.Key == this.m_viewModel.SelectedDataFormat).Value;
            return text;
        }

        private void UpdateReadOnlyStatus()
        {
            // set read-only view if options collection contains a single selection
            if (this.m_viewModel.DataFormatOptions.Count < 2)
            {
                this.IsReadOnly = true;
                // With fewer than two options the selection cannot change, so its text is shown in
                // the read-only element instead.
                DataFormatCbReadOnly.Text = GetSelectedValueText();
            }
            else
            {
                this.IsReadOnly = false;
            }
        }
        #endregion

        #region event handlers

        private void ConfigIdChangedHandler(object sender, EventArgs e)
        {
            PropertyDirty();
            // Recomputed on every configuration change so that the read-only state matches the
            // current option count and selection.
            UpdateReadOnlyStatus();
        }
        #endregion
    }
}
