/*
 * Keeps an observable list of peripheral views in step with the repository's dynamic peripherals
 * model. The views are built once at construction and rebuilt whenever that model raises
 * ModelChanged.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.ComponentViews;
using LORLEVEX.WpfViews.PageLayoutViewModels;
using System;

namespace LORLEVEX.WpfViews
{
    public class DynamicFeaturesViewModel : IDynamicFeaturesViewModel
    {
        private ModelRepository m_repository;
        private List<IComponentViewModel> m_viewModels;

        public DynamicFeaturesViewModel(ModelRepository m_repository)
        {
            this.m_repository = m_repository;
            // Because the handler is attached before the first build, every later model change
            // clears and refills this same collection instance.
            this.m_repository.Get<IDynamicPeripherals>().ModelChanged += Model_ModelChanged;
            DynamicPeripherals = new ObservableCollection<System.Windows.Controls.UserControl>();
            BuildDynamicPeripheralViews();
        }

        public ObservableCollection<System.Windows.Controls.UserControl> DynamicPeripherals { get; private set; }

        private void BuildDynamicPeripheralViews()
        {
            IEventScopes eventScopes = m_repository.Get<IEventScopes>();

            m_viewModels = DynamicPeripheralViewModel.BuildDynamicPeripheralViewModels(m_repository);
            // The foreach casts each list element to IDynamicPeripheralViewModel, so the builder
            // must return only view models of that kind.
            foreach(IDynamicPeripheralViewModel vm in m_viewModels)
            {
                // Every view gets the device-definition modal scope from the repository's event
                // scopes, not a scope passed in.
                DynamicPeripherals.Add(DefaultDynamicPeripheralView.BuildDefaultDynamicPeripheralView(vm, eventScopes, eventScopes.DeviceDefinitionModalScope));
            }
        }

        private void Model_ModelChanged(object sender, EventArgs e)
        {
            DynamicPeripherals.Clear();
            BuildDynamicPeripheralViews();
        }
    }
}
