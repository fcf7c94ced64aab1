/*
 * Shows the data-type region. It uses the view model passed in, or creates one on load if none was
 * given, and binds it as DataContext only while loaded. It subscribes to the view model's
 * PropertyChanged on load and unsubscribes on unload. A change to TabControlItems is reported
 * through the base control's PropertyDirty, and IsDirty comes from the view model.
 */
using System;
using System.ComponentModel;
using System.Windows;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.WpfViews.PageLayoutViews;
using LORLEVEX.WpfViews.PageLayoutViewModels;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    /// <summary>
    /// Interaction logic for DataTypeRegionView.xaml
    /// </summary>
    public partial class DataTypeRegionView : ComponentUserControl, IDirtyState
    {
        private Guid m_frameworkModalEventScope;
        private ModelRepository m_repository;
        public IDataTypeRegionViewModel ViewModel { get; set; }

        public DataTypeRegionView(IDataTypeRegionViewModel viewModel, ModelRepository repository, Guid frameworkModalEventScope)
        {
            m_repository = repository;
            // EventScopes is not declared here, so this assigns an inherited member.
            EventScopes = m_repository.Get<IEventScopes>();
            m_frameworkModalEventScope = frameworkModalEventScope;
            this.ViewModel = viewModel;            
            // Bindings have no source until Loaded sets the view model as DataContext.
            this.DataContext = null;
            this.Loaded += DataTypeRegionView_Loaded;
            this.Unloaded += This_Unloaded;
            InitializeComponent();
        }

        private void DataTypeRegionView_Loaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel == null)
            {
                ViewModel = new DataTypeRegionViewModel(m_repository, m_frameworkModalEventScope);
            }

            // Loaded can fire more than once. Each subscription here is matched by the unsubscribe
            // in This_Unloaded.
            ViewModel.PropertyChanged += ModelPropertyChanged;

            this.DataContext = ViewModel;
        }

        private void This_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel.IsNotNull())
            {
                ViewModel.PropertyChanged -= ModelPropertyChanged;
            }

            // Clearing DataContext detaches the bindings until the next Loaded restores them.
            this.DataContext = null;
        }

        // Dirty
        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only TabControlItems counts as a dirtying change. Other property changes are
            // ignored.
            if (e.PropertyName == nameof(ViewModel.TabControlItems))
            {
                PropertyDirty();
            }
        }

        // Dirty
        public bool IsDirty()
        {
            return ViewModel != null && ViewModel.IsDirty();
        }
    }
}
