/*
 * Wraps an operations model for the view, exposing its operation manager and enabled flag and
 * turning each model ModelChanged into this view model's ViewModelChanged. Both constructors store
 * their model in one IOperations field, so every member behaves the same whichever kind of model
 * was given. The two static builders register creation with a ModelRepository, one for IOperations
 * models and one for IDeviceDefinitionOperationsModel models.
 */
using System;
using LORLEVEX.OperationComponents;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public class DefaultOperationsViewModel : IOperationsViewModel
    {
        private IOperations m_model;
        /// <summary>
        /// Holds the ViewModelChanged subscribers; the event accessors add and remove here, and
        /// ModelChangedAction invokes them.
        /// </summary>
        private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent<EventArgs>();

        public DefaultOperationsViewModel(IOperations model)
        {
            m_model = model;
            m_model.ModelChanged += ModelChangedAction;
        }
        /// <summary>
        /// The device-definition model goes into the same IOperations field, so OperationManager
        /// and IsEnabled read it the same way.
        /// </summary>
        public DefaultOperationsViewModel(IDeviceDefinitionOperationsModel model)
        {
            m_model = model;
            m_model.ModelChanged += ModelChangedAction;
        }

        /// <summary>
        /// The model's sender and arguments are dropped, so listeners see this view model as sender
        /// and EventArgs.Empty.
        /// </summary>
        private void ModelChangedAction(object sender, EventArgs e)
        {
            m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
        }

        public IOperationManager OperationManager
        {
            get { return m_model.OperationManager; }
        }

        public bool IsEnabled
        {
            get { return m_model.IsEnabled; }
        }

        public static IComponentViewModel BuildOperationsViewModel(ModelRepository repository)
        {
            return repository.CreateNewComponentViewModel<IOperations>(model => new DefaultOperationsViewModel(model));
        }

        public static IComponentViewModel BuildDeviceDefinitionOperationsViewModel(ModelRepository repository)
        {
            return repository.CreateNewComponentViewModel<IDeviceDefinitionOperationsModel>(model => new DefaultOperationsViewModel(model));
        }

        public event EventHandler<EventArgs> ViewModelChanged
        {
            add
            {
                m_viewModelChangedEventArgs.Add(value);
            }
            remove
            {
                m_viewModelChangedEventArgs.Remove(value);
            }
        }
    }
}
