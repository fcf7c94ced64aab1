/*
 * Hosts the connection-format page and binds its XAML to the view itself. On load it keeps any
 * ViewModel assigned beforehand or creates one from the repository and modal event scope, then
 * fills two content regions with a mode-select view and a data-type view, each built from the
 * matching child view model. Dirty state is taken from the view model. Validation checks the
 * mode-select region's datalink-enable view model and field view models first, then each data-type
 * tab's InputOutputView.
 */
using System;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.PageLayoutViews;
using System.Windows;
using LORLEVEX.Framework.Interfaces;
using LORLEVEX.Utilities.WPF;
using System.Linq;
using System.Windows.Controls;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    /// <summary>
    /// Interaction logic for ConnectionFormatView.xaml
    /// </summary>
    public partial class ConnectionFormatView : IDirtyState, IValidationState, ISetFocus, IPageTitle, IUDCHelp
    {
        private Guid m_frameworkModalEventScope;

        private ModelRepository m_repository;
        public IConnectionFormatViewModel ViewModel { get; set; }

        public string PageTitle
        {
            get { return Properties.Resources.ConnectionFormat_Title; }
        }

        public bool HasBeenLoaded { get; private set; } = true;

        public ConnectionFormatView(ModelRepository repository, Guid frameworkModalEventScope)
        {
            m_repository = repository;
            m_frameworkModalEventScope = frameworkModalEventScope;
            // Loaded is subscribed before InitializeComponent and the regions are built in the
            // handler, so a caller can assign ViewModel at any point before the view loads.
            this.Loaded += ConnectionFormatView_Loaded;
            InitializeComponent();

            // XAML bindings resolve against this view and reach the view model through the
            // ViewModel property.
            this.DataContext = this;
        }

        private void ConnectionFormatView_Loaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel == null)
            {
                ViewModel = new ConnectionFormatViewModel(m_repository, m_frameworkModalEventScope);
            }

            // Each time Loaded fires, new region views are created and replace the previous
            // content.
            ModeSelectRegionView.Content = new ModeSelectRegionView(ViewModel.ModeSelectRegionViewModel, m_repository, m_frameworkModalEventScope);
            DataTypeRegionView.Content = new DataTypeRegionView(ViewModel.DataTypeRegionViewModel, m_repository, m_frameworkModalEventScope);
        }

        public bool IsDirty()
        {
            return ViewModel != null && ViewModel.IsDirty();
        }

        public bool HasValidationErrors()
        {
            // The data-type tabs are checked only inside this block, so with no view model or no
            // mode-select region the page reports no errors.
            if (ViewModel != null && ViewModel.ModeSelectRegionViewModel != null)
            {
                // The direct cast throws InvalidCastException if the datalink-enable view model
                // does not implement IDatalinkEnableViewModel.
                if (((PresentationModels.ViewModels.IDatalinkEnableViewModel)ViewModel.ModeSelectRegionViewModel.DatalinkEnableViewModel).IsInvalid)
                {
                    return true;
                }
                else if (ViewModel.ModeSelectRegionViewModel.FieldViewModels.Any(a => a.HasErrors))
                {
                    return true;
                }

                if (ViewModel.DataTypeRegionViewModel != null)
                {
                    foreach (var item in ViewModel.DataTypeRegionViewModel.TabControlItems)
                    {
                        // Tabs whose content has not been created are skipped. Any content that is
                        // present must be an InputOutputView, or the cast throws.
                        if (item.TabItemContent != null)
                        {
                            if (((InputOutputView)item.TabItemContent).HasValidationErrors())
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        public string HelpTopic { get => "DeviceDefinition_ConnectionFormat"; }

        public void SetFocus()
        {
        }
    }
}
