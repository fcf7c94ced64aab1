/*
 * Shows the device wizards page. The constructor only stores the repository and modal event scope;
 * the Loaded handler then builds the view model from them, sets it as the data context and only
 * after that loads the XAML content.
 */
namespace LORLEVEX.WpfDriveViews.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    using LORLEVEX.Framework.Interfaces;
    using LORLEVEX.PresentationModels.Repository;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.WPF;
    using LORLEVEX.WpfDriveViews.ViewModels;

    /// <summary>
    /// Interaction logic for WizardsView.xaml
    /// </summary>
    public partial class WizardsView : UserControl, IPageTitle, IUDCHelp
    {
        private IWizardViewModel m_viewModel;
        private ModelRepository m_repository;
        private Guid m_frameworkModalEventScope;

        public string PageTitle => Properties.Resources.WizardsTitle;

        public string HelpTopic => "DeviceDetails_Wizards";

        public WizardsView(ModelRepository repository, Guid frameworkModalEventScope)
        {
            this.m_repository = repository;
            this.m_frameworkModalEventScope = frameworkModalEventScope;
            Loaded += WizardsView_Loaded;
        }

        private void WizardsView_Loaded(object sender, RoutedEventArgs e)
        {
            // The view model is created on the first load only; later Loaded events reuse the same
            // instance.
            if (m_viewModel.IsNull())
            {
                this.m_viewModel = new WizardViewModel(this.m_repository, this.m_frameworkModalEventScope);
            }

            this.DataContext = m_viewModel;

            // Called here rather than in the constructor, so the XAML content is built with the
            // view model already in DataContext.
            InitializeComponent();
        }
    }
}
