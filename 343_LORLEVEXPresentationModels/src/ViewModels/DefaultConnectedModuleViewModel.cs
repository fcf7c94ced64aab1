/*
 * Exposes an IConnectedModule's selection and options to a view and writes selections straight
 * into the model. Each selection marks this view model dirty and publishes a
 * NavigationCollectionUpdateEventArgs through the shared event aggregator. That event is scoped by
 * FrameworkModalEventScope, so the containing collection view model can recheck its dirty state.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public class DefaultConnectedModuleViewModel : NotifyPropertyChanged, IConnectedModuleViewModel
    {
        #region Public Properties

        /// <summary>
        /// OnPropertyDirty reads this at publish time, so it should be set before any selection is
        /// made for the dirty-check event to carry the right scope.
        /// </summary>
        public Guid FrameworkModalEventScope { get; set; }

        public Datum<int> SelectedConnectedModule
        {
            get
            {
                return m_model.SelectedConnectedModule;
            }

            set
            {
                // There is no equality check, so re-selecting the current module still marks the
                // view model dirty and publishes. The order is: model, dirty flag, publish, then
                // view notification.
                m_model.SelectedConnectedModule = value;
                m_isDirty = true;
                OnPropertyDirty();
                RaisePropertyChanged("SelectedConnectedModule");
            }
        }

        public ICollection<Datum<int>> ConnectedModuleOptions
        {
            get
            {
                return m_model.ConnectedModuleOptions;
            }
        }

        public bool IsConnectedModuleEnabled
        {
            get { return m_model.IsConnectedModuleEnabled; }
        }
        #endregion

        #region Constructors

        public DefaultConnectedModuleViewModel(IConnectedModule model)
        {
            m_model = model;
        }

        #endregion

        #region Public Functions

        public bool IsDirty()
        {
            return m_isDirty;
        }

        public static IComponentViewModel BuildDefaultConnectedModuleViewModel(ModelRepository repository)
        {
            return repository.CreateNewComponentViewModel<IConnectedModule>(
                model => new DefaultConnectedModuleViewModel(model));
        }

        public static IComponentViewModel BuildDefaultConnectedModuleViewModel(IConnectedModule model)
        {
            // A null model yields a BlankViewModel instead of a view model over null.
            return model != null ? new DefaultConnectedModuleViewModel(model) as IComponentViewModel : new BlankViewModel();
        }

        #endregion

        #region Protected Functions

        /// <summary>
        /// Virtual, so a subclass can replace how dirtiness is reported; the IsDirtyCheck value is
        /// passed through as is.
        /// </summary>
        protected virtual void OnPropertyDirty()
        {
            // Update the dirty state of the containing collection ViewModel.
            var updateEventArgs = 
                new NavigationCollectionUpdateEventArgs(FrameworkModalEventScope)
                    {
                        IsDirtyCheck = 1
                    };
            EventAggregatorSingleton.Instance.EventAggregator.Publish(updateEventArgs);
        }

        #endregion

        #region Private Data

        private readonly IConnectedModule m_model;
        /// <summary>
        /// Set by SelectedConnectedModule and never cleared within this class.
        /// </summary>
        private bool m_isDirty;

        #endregion
    }
}
