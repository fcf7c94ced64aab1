/*
 * Holds device type and revision view models for the needs-more-options area. At construction it
 * loads them and records whether the revision view model reports the extended section as shown.
 * Submit does nothing and IsDirty always returns false, so this part never marks a page dirty and
 * never writes back to the model.
 */
using LORLEVEX.PresentationModels.ViewModels;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    public class NeedsMoreOptionsViewModel : INeedsMoreOptionsViewModel
    {
        public IComponentViewModel DeviceTypeViewModel { get; set; }
        public IComponentViewModel RevisionViewModel { get; set; }
        public IDataPageLayoutViewModel LogixNeedsMoreOptionsViewModel { get; set; }
        /// <summary>
        /// This value is a snapshot taken in the repository constructor and is not refreshed later.
        /// </summary>
        public bool IsNeedsMoreOptionsExtendedShown { get; set; }

        public void SubmitComponentViewModelData()
        {

        }

        public void LoadComponentViewModelData()
        {
            DeviceTypeViewModel.RetrieveFromModel();
            RevisionViewModel.RetrieveFromModel();
        }

        public bool IsDirty()
        {
            return false;
        }

        public NeedsMoreOptionsViewModel()
        {
        }

        public NeedsMoreOptionsViewModel(PresentationModels.Repository.ModelRepository repository)
        {

            DeviceTypeViewModel = DefaultDeviceTypeViewModel.BuildDeviceTypeViewModel(repository);
            RevisionViewModel = DefaultRevisionViewModel.BuildDefaultRevisionViewModel(repository);
            // Loading first lets the revision view model settle its state before the flag is
            // copied below. The cast there assumes the built revision view model implements
            // IRevisionViewModel.
            LoadComponentViewModelData();

            // save result that was just determined
            IsNeedsMoreOptionsExtendedShown = ((IRevisionViewModel)RevisionViewModel).IsNeedsMoreOptionsExtendedShown;
        }
    }
}
