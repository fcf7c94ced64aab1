/*
 * Builds the mode-select region from the given view model and binds it as DataContext. After the
 * XAML is built, it fills the datalink-enable slot with a default view made from the view model's
 * datalink-enable child, the repository's event scopes and the modal event scope.
 */
using System;
using System.Windows.Controls;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.ComponentViews;
using LORLEVEX.WpfViews.PageLayoutViews;
using LORLEVEX.WpfViews.PageLayoutViewModels;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    /// <summary>
    /// Interaction logic for ModeSelectRegionView.xaml
    /// </summary>
    public partial class ModeSelectRegionView : UserControl
    {
        public ModeSelectRegionView(IModeSelectRegionViewModel viewModel, ModelRepository repository, Guid frameworkModalEventScope)
        {
            IEventScopes eventScopes = repository.Get<IEventScopes>();

            this.DataContext = viewModel;
            InitializeComponent();
            // This must follow InitializeComponent, which creates DatalinkEnableView.
            DatalinkEnableView.Content = DefaultDatalinkEnableView.BuildDefaultDatalinkEnableView(viewModel.DatalinkEnableViewModel, eventScopes, frameworkModalEventScope);
        }
    }
}
