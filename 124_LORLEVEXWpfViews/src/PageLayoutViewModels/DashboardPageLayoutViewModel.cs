/*
 * Gathers dashboard page view models into one collection and passes load, submit and dirty checks
 * on to each item. A device status view model is chosen once, when the object is constructed.
 */
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System.Collections.ObjectModel;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Framework.Interfaces;


namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    public class DashboardPageLayoutViewModel : IDashboardPageLayoutViewModel
    {
        private ModelRepository m_repository;
        public ObservableCollection<IDataPageLayoutViewModel> DashboardCollection { get; set; }

        /// <summary>
        /// This constructor leaves DashboardCollection null, so the collection must be assigned
        /// before load, submit or dirty checks run.
        /// </summary>
        public DashboardPageLayoutViewModel()
        { }
        public DashboardPageLayoutViewModel(ModelRepository repository)
        {
            DashboardCollection = new ObservableCollection<IDataPageLayoutViewModel>();
            m_repository = repository;
            SetDeviceStatusViewModel(repository);
            // The collection was just created empty, so this first load visits no items.
            LoadComponentViewModelData();
        }

        private void SetDeviceStatusViewModel(ModelRepository repository)
        {
            DeviceStatusVM = DeviceStatusViewModel.BuildDeviceStatusViewModel(repository, repository.Get<IEventScopes>().MainModalScope);

            // If the single-device builder returns null, the multi-device builder is used with the
            // same repository and modal scope.
            if (DeviceStatusVM == null)
            {
                DeviceStatusVM = MultiDeviceStatusViewModel.BuildMultiDeviceStatusViewModel(repository, repository.Get<IEventScopes>().MainModalScope);
            }
        }

        public void SubmitComponentViewModelData()
        {
            foreach (IDataPageLayoutViewModel dashboard in DashboardCollection)
            {
                dashboard.SubmitComponentViewModelData();
            }
        }

        public void LoadComponentViewModelData()
        {
            foreach (IDataPageLayoutViewModel dashboard in DashboardCollection)
            {
                dashboard.LoadComponentViewModelData();
            }
        }

        public IDeviceStatusViewModel DeviceStatusVM { get; set; }
        public IDeviceStatusViewModel TemporaryDevice { get; set; }

        public bool IsDirty()
        {
            // Stops at the first dirty dashboard. An empty collection reports false.
            foreach (IDataPageLayoutViewModel dashboard in DashboardCollection)
            {
                if (dashboard.IsDirty())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
