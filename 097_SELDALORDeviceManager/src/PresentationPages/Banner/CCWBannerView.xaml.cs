/*
 * Hosts the modal's banner and binds it only while the view is loaded. The view model is created
 * on the first Loaded event and reused afterwards, and Unloaded clears the DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.OperationComponents;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.WpfViews.PageLayoutViewModels;
using System.Diagnostics.CodeAnalysis;

namespace SELDALOR.DeviceManager.PresentationPages.Banner
{
    /// <summary>
    /// Interaction logic for CCWBannerView.xaml
    /// </summary>
    public partial class CCWBannerView : UserControl
    {
        private ModelRepository m_modelRepository;
        private Guid m_frameworkModalEventScope;
        private IOperationManager m_operations;

        public CCWBannerView(ModelRepository repository, Guid frameworkModalEventScope, IOperationManager operations)
        {
            InitializeComponent();
            m_modelRepository = repository;
            m_frameworkModalEventScope = frameworkModalEventScope;
            m_operations = operations;
            Loaded += CCWBannerView_Loaded;
            Unloaded += This_Unloaded;
        }

        public IBannerPageLayoutViewModel ViewModel { get; set; }

        private void CCWBannerView_Loaded(object sender, RoutedEventArgs e)
        {
            // A ViewModel assigned before loading is kept, so one is created here only if none was
            // set.
            if (ViewModel == null)
            {
                ViewModel = new CCWBannerPageLayoutViewModel(m_modelRepository, m_frameworkModalEventScope, m_operations);
            }
            // Reloading right after binding refreshes the device name each time the view is shown;
            // the cast on the next line requires ViewModel to be a CCWBannerPageLayoutViewModel.
            this.DataContext = ViewModel;
            ((CCWBannerPageLayoutViewModel)ViewModel).LoadComponentViewModelData();
        }

        private void This_Unloaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = null;
        }
    }
}
