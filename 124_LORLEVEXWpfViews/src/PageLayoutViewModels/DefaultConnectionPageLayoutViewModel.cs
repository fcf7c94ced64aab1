/*
 * Builds a connection page made of four checkbox views, one view per connection item, and a module
 * fault text. Load, submit and dirty checks pass through to the four checkbox view models and the
 * connection items. A local flag, set by AddDirtyFlag and cleared on submit, also counts toward
 * the dirty state. The edit command publishes a blocking modal dialog that shares this view model
 * and the same connection item view models.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.ComponentViews;
using LORLEVEX.WpfViews.PageLayoutViews;
using LORLEVEX.WpfViews.Properties;
using LORLEVEX.Framework.UI;
using LORLEVEX.Framework.Interfaces;
using System.Collections.ObjectModel;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    public class DefaultConnectionPageLayoutViewModel : NotifyPropertyChanged, IConnectionPageLayoutViewModel
    {
        private IEventScopes m_eventScopes;
        private Guid m_frameworkEventScopeModal;
        private IComponentViewModel m_inhibitModuleCheckBoxViewModel;
        private IComponentViewModel m_majorFaultCheckBoxViewModel;
        private IComponentViewModel m_unicastCheckBoxViewModel;
        private IComponentViewModel m_controlNetCheckBoxViewModel;
        private ConnectionItems m_connectionItems;
        private bool m_hasMultipleConnections;
        private bool m_isDirty;
        private IModuleFaultedStatus m_moduleFaultedModel;

        public ICommand EditCommand { get; private set; }

        public UserControl InhibitModuleCheckBox
        {
            get
            {
                return MakeCheckBoxView(m_inhibitModuleCheckBoxViewModel, Resources.ConnectionPage_InhibitModule);
            }
        }

        public UserControl MajorFaultCheckBox
        {
            get
            {
                return MakeCheckBoxView(m_majorFaultCheckBoxViewModel, Resources.ConnectionPage_MajorFault);
            }
        }

        public UserControl UnicastCheckBox
        {
            get
            {
                return MakeCheckBoxView(m_unicastCheckBoxViewModel, Resources.ConnectionPage_UnicastConnection);
            }
        }

        public UserControl ControlNetCheckBox
        {
            get
            {
                return MakeCheckBoxView(m_controlNetCheckBoxViewModel, Resources.ConnectionPage_ScheduledConnection);
            }
        }

        public ICollection<Object> ConnectionViews
        {
            get
            {
                // A new collection of views is built on every read. It is null when there are no
                // connection items.
                return GetConnectionItemPages();
            }
        }

        public bool HasMultipleConnections
        {
            get
            {
                // This value is fixed at construction from the connection count and is not
                // recomputed when the items are reloaded.
                return m_hasMultipleConnections;
            }
        }

        public string ModuleFaultText
        {
            get
            {
                // Returns empty text when the repository supplied no module fault model.
                if (m_moduleFaultedModel == null)
                {
                    return string.Empty;
                }
                return m_moduleFaultedModel.ModuleFault;
            }
        }

        public DefaultConnectionPageLayoutViewModel()
        { }
        public DefaultConnectionPageLayoutViewModel(ModelRepository repository, Guid frameworkEventScopeModal)
        {
            m_eventScopes = repository.Get<IEventScopes>();
            m_frameworkEventScopeModal = frameworkEventScopeModal;
            m_inhibitModuleCheckBoxViewModel = DefaultEnabledCheckboxViewModel.BuildModuleInhibitedStatusViewModel(repository);
            m_majorFaultCheckBoxViewModel = DefaultEnabledCheckboxViewModel.BuildFaultedStatusViewModel(repository);
            m_unicastCheckBoxViewModel = DefaultEnabledCheckboxViewModel.BuildUnicastStatusViewModel(repository);
            m_controlNetCheckBoxViewModel = DefaultEnabledCheckboxViewModel.BuildControlNetStatusViewModel(repository);
            // The edit command must exist before ConnectionItems is built, since the command is
            // passed in. The items must exist before DetermineMultipleConnections reads
            // ConnectionViews, which would otherwise return null.
            EditCommand = new RelayCommand(OpenEditDialog);
            EditCommand.CanExecuteChanged += Edit_CanExecuteChanged;
            m_connectionItems = new ConnectionItems(repository, frameworkEventScopeModal, this.EditCommand);
            m_hasMultipleConnections = DetermineMultipleConnections();
            m_moduleFaultedModel = repository.Get<IModuleFaultedStatus>();
            // Any property change on the fault model re-raises ModuleFaultText. With no model, the
            // text stays empty.
            if (m_moduleFaultedModel.IsNotNull())
            {
                m_moduleFaultedModel.PropertyChanged += new PropertyChangedEventHandler(ModuleFaulted_ModelChanged);
            }
        }

        private void ModuleFaulted_ModelChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged("ModuleFaultText");
        }

        private void OpenEditDialog(object obj)
        {
            // Publishes a blocking modal event in the framework scope. Its content is the advanced
            // safety view over this page and the same connection item view models, shown at width
            // 725 in fitted mode.
            var dialog = new UdcFullBlockingEventArgs(m_frameworkEventScopeModal);
            dialog.BlockingContent = new UDCModalDialog(new AdvancedSafetyView(this, m_frameworkEventScopeModal, m_connectionItems.ConnectionItemViewModels), m_frameworkEventScopeModal);
            dialog.Width = 725;
            dialog.Mode = (int)Framework.API.Contracts.BlockingMode.Fitted;
            EventAggregatorSingleton.Instance.EventAggregator.Publish(dialog);
        }

        private void Edit_CanExecuteChanged(object sender, EventArgs e)
        {
            // Raising EditCommand lets bindings re-read the command when its executable state
            // changes.
            RaisePropertyChanged("EditCommand");
        }

        public void SubmitComponentViewModelData()
        {
            m_inhibitModuleCheckBoxViewModel.UpdateToModel();
            m_majorFaultCheckBoxViewModel.UpdateToModel();
            m_unicastCheckBoxViewModel.UpdateToModel();
            m_controlNetCheckBoxViewModel.UpdateToModel();
            m_connectionItems.SubmitComponentViewModelData();
            // The flag is cleared only after every child has written to its model. The children's
            // own dirty states are left to them.
            m_isDirty = false;
        }

        public void LoadComponentViewModelData()
        {
            m_inhibitModuleCheckBoxViewModel.RetrieveFromModel();
            m_majorFaultCheckBoxViewModel.RetrieveFromModel();
            m_unicastCheckBoxViewModel.RetrieveFromModel();
            m_controlNetCheckBoxViewModel.RetrieveFromModel();
            m_connectionItems.LoadComponentViewModelData();
            // These notifications are needed because each of these getters builds a new view on
            // every read, so bindings must be told to fetch fresh ones after reloading.
            RaisePropertyChanged("InhibitModuleCheckBox");
            RaisePropertyChanged("MajorFaultCheckBox");
            RaisePropertyChanged("UnicastCheckBox");
            RaisePropertyChanged("ControlNetCheckBox");
            RaisePropertyChanged("ConnectionViews");
        }

        public bool IsDirty()
        {
            // The page is dirty if any checkbox, the connection items or the local flag is dirty.
            // Evaluation stops at the first true result.
            return m_inhibitModuleCheckBoxViewModel.IsDirty() ||
                m_majorFaultCheckBoxViewModel.IsDirty() ||
                m_unicastCheckBoxViewModel.IsDirty() ||
                m_controlNetCheckBoxViewModel.IsDirty() ||
                m_connectionItems.IsDirty() ||
                m_isDirty;
        }

        private UserControl MakeCheckBoxView(IComponentViewModel viewModel, string content)
        {
            var checkbox = DefaultEnabledCheckboxView.BuildDefaultEnabledCheckboxView(viewModel, m_eventScopes, m_frameworkEventScopeModal);
            DefaultEnabledCheckboxView defaultCheckbox = checkbox as DefaultEnabledCheckboxView;
            // Only a DefaultEnabledCheckboxView gets the label, on both its edit and read-only
            // checkboxes, so the text matches in either mode. Any other view is returned
            // unlabelled.
            if (defaultCheckbox is DefaultEnabledCheckboxView)
            {
                defaultCheckbox.IsSelectedEdit.Content = content;
                defaultCheckbox.IsSelectedReadOnly.Content = content;
            }
            return checkbox;
        }


        /// <summary>
        /// False for zero or one connection; the null that GetConnectionItemPages returns for an
        /// empty list counts as zero.
        /// </summary>
        private bool DetermineMultipleConnections()
        {
            ICollection<Object> views = ConnectionViews;
            if (views == null || views.Count <= 1)
            {
                return false;
            }

            return true;

        }

        private ICollection<object> GetConnectionItemPages()
        {
            // A null m_connectionItems, as left by the parameterless constructor, also yields
            // null.
            if (m_connectionItems == null || m_connectionItems.ConnectionItemViewModels.Count <= 0)
            {
                return null;
            }

            return ConstructConnectionItemPages();
        }

        private ICollection<Object> ConstructConnectionItemPages()
        {
            ICollection<Object> connectionViews = new ObservableCollection<object>();
            
            // Every item must implement IRpiConnectionViewModel to pass this cast. A
            // DefaultRpiConnectionViewModel gets a DefaultRpiConnectionView, and every other type
            // gets a SafetyConnectionView.
            foreach (IRpiConnectionViewModel viewmodel in m_connectionItems.ConnectionItemViewModels)
            {
                if (viewmodel is DefaultRpiConnectionViewModel)
                {
                    connectionViews.Add(new DefaultRpiConnectionView(viewmodel));
                }
                else
                {
                    connectionViews.Add(new SafetyConnectionView(viewmodel));
                }
            }

            return connectionViews;
        }

        internal void AddDirtyFlag()
        {
            // The flag stays set until SubmitComponentViewModelData clears it; reloading does not
            // reset it.
            m_isDirty = true;
        }
    }
}
