/*
 * Assembles the identity page from many component view models built from one model repository. It
 * adds a network address view model with a dependent combo box, a nested needs-more-options view
 * model and a set of identity field view models. Submit, load and the dirty check pass through to
 * the components in a fixed order. These three lists differ: IsDirty also checks the field, SNN
 * and safety feedback view models, but not the combo box or needs-more-options, and submit and
 * load skip the SNN, safety feedback and field view models. The advanced Ethernet link is
 * re-evaluated whenever the combo box reports a change, and the field view models are rebuilt
 * whenever the field set reports a change to IdentityFields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    public class IdentityPageLayoutViewModel : NotifyPropertyChanged, IIdentityPageLayoutViewModel
    {
        private bool m_showAdvancedEthernetLink;
        private PresentationModels.Repository.ModelRepository m_repository;
        private IFieldSetModel m_fieldSet;
        /// <summary>
        /// This scope is passed to every field view model created in UpdateFieldViewModels.
        /// </summary>
        private Guid m_frameworkModalEventScope;

        public IComponentViewModel DeviceTypeViewModel { get; set; }
        public IComponentViewModel ProductViewModel { get; set; }
        public IComponentViewModel ConnectedModuleViewModel { get; set; }
        public IComponentViewModel DeviceVendorNameViewModel { get; set; }
        public IComponentViewModel DeviceParentNameViewModel { get; set; }
        public IComponentViewModel DeviceNameViewModel { get; set; }
        public IComponentViewModel DeviceDescriptionViewModel { get; set; }
        public IComponentViewModel NetworkComboBoxViewModel { get; set; }
        public IComponentViewModel NetworkAddressViewModel { get; set; }
        public IComponentViewModel RevisionViewModel { get; set; }
        public IComponentViewModel ElectronicKeyingViewModel { get; set; }
        public IComponentViewModel DriveRatingViewModel { get; set; }
        public IComponentViewModel RatingInfoViewModel { get; set; }

        public IDataPageLayoutViewModel NeedsMoreOptionsViewModel { get; set; }

        public IReadOnlyList<IFieldViewModel> FieldViewModels { get; private set; }

        public IComponentViewModel SNNViewModel { get; set; }

        /// <summary>
        /// This property is get-only, so it is assigned once, in the repository constructor.
        /// </summary>
        public IComponentViewModel SafetyFeedbackViewModel { get; }

        public bool ShowAdvancedEthernetLink
        {
            get
            {
                return m_showAdvancedEthernetLink;
            }
            set
            {
                m_showAdvancedEthernetLink = value;
                // A change is raised on every set, even when the value does not change.
                RaisePropertyChanged("ShowAdvancedEthernetLink");
            }
        }

        public IdentityPageLayoutViewModel()
        {
        }

        public IdentityPageLayoutViewModel(PresentationModels.Repository.ModelRepository repository, Guid frameworkModalEventScope)
        {
            m_repository = repository;
            m_frameworkModalEventScope = frameworkModalEventScope;

            DeviceTypeViewModel = DefaultDeviceTypeViewModel.BuildDeviceTypeViewModel(repository);
            ProductViewModel = DefaultProductViewModel.BuildProductViewModel(repository);
            ConnectedModuleViewModel = DefaultConnectedModuleViewModel.BuildDefaultConnectedModuleViewModel(repository);
            DeviceVendorNameViewModel = DefaultNameViewModel.BuildVendorNameViewModel(repository);
            DeviceParentNameViewModel = DefaultNameViewModel.BuildDeviceParentNameViewModel(repository);
            DeviceNameViewModel = DefaultNameViewModel.BuildDeviceNameViewModel(repository);
            DeviceDescriptionViewModel = DefaultDeviceDescriptionViewModel.BuildDeviceDescriptionViewModel(repository);
            RevisionViewModel = DefaultRevisionViewModel.BuildDefaultRevisionViewModel(repository);
            ElectronicKeyingViewModel = DefaultElectronicKeyingViewModel.BuildDefaultElectronicKeyingViewModel(repository);
            DriveRatingViewModel = DefaultDriveRatingViewModel.BuildDriveRatingViewModel(repository);
            RatingInfoViewModel = DefaultRatingInfoViewModel.BuildRatingInfoViewModel(repository);
            SNNViewModel = DefaultSNNViewModel.BuildSNNViewModel(repository);
            SafetyFeedbackViewModel = DefaultSafetyFeedbackViewModel.BuildSafetyFeedbackViewModel(repository);
            NetworkAddressViewModel = DefaultNetworkAddressViewModel.BuildNetworkAddressViewModel(repository);
            // The is operator binds tighter than ==, so this reads as "not a BlankViewModel". When
            // the network address is blank, the combo box is never built or subscribed and
            // ShowAdvancedEthernetLink stays false.
            if (NetworkAddressViewModel is BlankViewModel == false)
            {
                // The link visibility is computed here before the combo box exists, and it is
                // recomputed from the combo box's change events after that.
                SetAdvancedEthernetLinkVisibility();
                // The cast assumes that any non-blank network address view model implements
                // INetworkAddressViewModel. Any other type throws InvalidCastException.
                NetworkComboBoxViewModel = NetworkAddressHelpers.MakeEthernetComboBoxViewModelOrBlankViewModel(repository, (INetworkAddressViewModel) NetworkAddressViewModel);
                // The handler is attached only when the returned combo box view model raises
                // property changes.
                if (NetworkComboBoxViewModel is INotifyPropertyChanged)
                {
                    ((INotifyPropertyChanged) NetworkComboBoxViewModel).PropertyChanged += NetworkComboBoxViewModel_PropertyChanged;
                }
            }


            // This view model is built from the same repository and loads its own data in its
            // constructor.
            NeedsMoreOptionsViewModel = new NeedsMoreOptionsViewModel(repository);
            m_fieldSet = repository.Get<IFieldSetModel>();
            // The field set is cast to INotifyPropertyChanged without a check. When it is absent,
            // an empty list is used so that the FieldViewModels.Any call in IsDirty still works.
            if (m_fieldSet.IsNotNull())
            {
                ((INotifyPropertyChanged)m_fieldSet).PropertyChanged += FieldSet_PropertyChanged;
                UpdateFieldViewModels();
            }
            else
            {
                FieldViewModels = new List<IFieldViewModel>();
            }
        }

        public void SubmitComponentViewModelData()
        {
            DeviceTypeViewModel.UpdateToModel();
            ProductViewModel.UpdateToModel();
            ConnectedModuleViewModel.UpdateToModel();
            DeviceVendorNameViewModel.UpdateToModel();
            DeviceParentNameViewModel.UpdateToModel();
            DeviceNameViewModel.UpdateToModel();
            DeviceDescriptionViewModel.UpdateToModel();
            RevisionViewModel.UpdateToModel();
            ElectronicKeyingViewModel.UpdateToModel();
            DriveRatingViewModel.UpdateToModel();
            RatingInfoViewModel.UpdateToModel();
            NetworkAddressViewModel.UpdateToModel();
            NetworkComboBoxViewModel.UpdateToModel();
            NeedsMoreOptionsViewModel.SubmitComponentViewModelData();
        }

        public void LoadComponentViewModelData()
        {
            DeviceTypeViewModel.RetrieveFromModel();
            ProductViewModel.RetrieveFromModel();
            ConnectedModuleViewModel.RetrieveFromModel();
            DeviceVendorNameViewModel.RetrieveFromModel();
            DeviceParentNameViewModel.RetrieveFromModel();
            DeviceNameViewModel.RetrieveFromModel();
            DeviceDescriptionViewModel.RetrieveFromModel();
            RevisionViewModel.RetrieveFromModel();
            ElectronicKeyingViewModel.RetrieveFromModel();
            DriveRatingViewModel.RetrieveFromModel();
            RatingInfoViewModel.RetrieveFromModel();
            NetworkAddressViewModel.RetrieveFromModel();
            NetworkComboBoxViewModel.RetrieveFromModel();
            NeedsMoreOptionsViewModel.LoadComponentViewModelData();
        }

        public bool IsDirty()
        {
            // The check short-circuits on the first dirty component. FieldViewModels.Any counts
            // the page dirty if any single identity field is dirty.
            if (DeviceTypeViewModel.IsDirty() ||
                ProductViewModel.IsDirty() ||
                ConnectedModuleViewModel.IsDirty() ||
                DeviceVendorNameViewModel.IsDirty() ||
                DeviceNameViewModel.IsDirty() ||
                DeviceParentNameViewModel.IsDirty() ||
                DeviceDescriptionViewModel.IsDirty() ||
                RevisionViewModel.IsDirty() ||
                ElectronicKeyingViewModel.IsDirty() ||
                DriveRatingViewModel.IsDirty() ||
                RatingInfoViewModel.IsDirty() ||
                NetworkAddressViewModel.IsDirty() ||
                FieldViewModels.Any(a => a.IsDirty()) ||
                SNNViewModel.IsDirty() ||
                SafetyFeedbackViewModel.IsDirty())
            {
                return true;
            }

            return false;
        }


        public void SetAdvancedEthernetLinkVisibility()
        {
            // Same test as in the constructor: only a real network address view model can decide
            // the link, and a blank one hides it.
            if (NetworkAddressViewModel is BlankViewModel == false)
            {
                ShowAdvancedEthernetLink = NetworkAddressHelpers.ShowAdvancedEthernetLink((INetworkAddressViewModel) NetworkAddressViewModel);
            }
            else
            {
                ShowAdvancedEthernetLink = false;
            }
        }

        private void NetworkComboBoxViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the combo box, whatever its name, triggers a fresh visibility
            // check.
            SetAdvancedEthernetLinkVisibility();
        }

        private void FieldSet_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other field set properties do not cause a rebuild.
            if (e.PropertyName == "IdentityFields")
            {
                UpdateFieldViewModels();
            }
        }

        private void UpdateFieldViewModels()
        {
            // The collection is replaced rather than changed in place. Each rebuild makes new
            // DefaultFieldViewModel instances and drops the earlier ones, so the change
            // notification below is what lets bindings see the new list.
            FieldViewModels =
                new ObservableCollection<IFieldViewModel>(m_fieldSet?.IdentityFields
                                                                     .Select( a => new DefaultFieldViewModel( a,
                                                                                                              m_frameworkModalEventScope ) ) );

            RaisePropertyChanged("FieldViewModels");
        }
    }
}
