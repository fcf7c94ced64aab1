/*
 * A device-definition banner that builds its view model lazily on the first Loaded event. It
 * reuses that view model on later loads, reloading its data each time, and clears the binding on
 * Unloaded. The event handlers are attached before InitializeComponent runs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.PageLayoutViewModels;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    public partial class DeviceDefinitionBannerView : UserControl
    {
        IEventScopes m_eventScopes;
        UDCFramework m_udcFramework;
        ModelRepository m_repository;
        Guid m_frameworkModalEventScope;

        public IDeviceDefinitionBannerViewModel ViewModel { get; set; }

        public DeviceDefinitionBannerView(ModelRepository repository, IEventScopes eventScopes, UDCFramework udcFramework, Guid frameworkModalEventScope)
        {
            m_repository = repository;
            m_eventScopes = eventScopes;
            m_udcFramework = udcFramework;
            m_frameworkModalEventScope = frameworkModalEventScope;
            DataContext = null;
            Loaded += DefaultBannerView_Loaded;
            Unloaded += This_Unloaded;
            InitializeComponent();
        }

        void DefaultBannerView_Loaded(object sender, RoutedEventArgs e)
        {
            // The constructor's stored dependencies are used only here, on the first load.
            if (ViewModel == null)
                ViewModel = new DeviceDefinitionBannerViewModel(m_repository, m_eventScopes, m_udcFramework, m_frameworkModalEventScope);
            DataContext = ViewModel;
            ViewModel.LoadComponentViewModelData();
        }

        void This_Unloaded(object sender, RoutedEventArgs e) => DataContext = null;

        public static List<Type> HasPresentationModelTypes() =>

            new List<Type> {typeof (IOperations)};
    }
}
