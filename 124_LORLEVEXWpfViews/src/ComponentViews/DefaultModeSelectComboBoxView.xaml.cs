/*
 * Shows a mode-select combo box bound directly to the view model. The DataContext is set only
 * while the control is loaded and cleared on unload. With fewer than two modes, the view becomes
 * read-only and fills a read-only text element with the selected mode's text. The view model's
 * ConfigIdChanged marks the view dirty and re-evaluates that state.
 */
using LORLEVEX.PresentationModels.ViewModels;
using System;
using System.Windows;
using LORLEVEX.Utilities;
using System.Windows.Controls;
using System.Linq;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.Utilities.EventAggregator;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// Interaction logic for DefaultModeSelectComboBoxView.xaml
    /// </summary>
    public partial class DefaultModeSelectComboBoxView : ComponentUserControl
    {
        IModeSelectComboBoxViewModel m_viewModel;

        public DefaultModeSelectComboBoxView(IComponentViewModel viewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            InitializeComponent();

            EventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;

            m_viewModel = (IModeSelectComboBoxViewModel)viewModel;
            m_viewModel.ConfigIdChanged += ConfigIdChangedHandler;

            // Left null until Loaded, so bindings reach the view model only while the control is
            // in the visual tree.
            DataContext = null;
            Loaded += This_Loaded;
            Unloaded += This_Unloaded;

            // Must follow InitializeComponent, because it may write to the ModeSelectCbReadOnly
            // element.
            UpdateReadOnlyStatus();
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            DataContext = m_viewModel;
        }

        private void This_Unloaded(object sender, RoutedEventArgs e)
        {
            DataContext = null;
        }

        public static UserControl BuildDefaultModeSelectCbView(IComponentViewModel componentViewModel, LORLEVEX.Utilities.EventAggregator.IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            return componentViewModel.CreateNewComponentView(() => new DefaultModeSelectComboBoxView(componentViewModel, eventScopes, frameworkModalEventScope));
        }

        private string GetSelectedValueText()
        {
            // If no option has the selected key, FirstOrDefault yields a default pair and its
            // Value is returned.
            return m_viewModel.ModeSelectOptions.FirstOrDefault(y => y.Key == m_viewModel.SelectedMode).Value;
        }

        private void UpdateReadOnlyStatus()
        {
            // Example: one option makes the view read-only and shows that option's text; zero
            // options is also read-only and shows the default pair's Value.
            if(m_viewModel.ModeSelectOptions.Count < 2)
            {
                IsReadOnly = true;

                ModeSelectCbReadOnly.Text = GetSelectedValueText();
                return;
            }

            IsReadOnly = false;
        }

        private void ConfigIdChangedHandler(object sender, EventArgs e)
        {
            PropertyDirty();
            UpdateReadOnlyStatus();
        }
    }
}
