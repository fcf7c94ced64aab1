/*
 * Binds a connection combo box to an IConnectionOptions model, reading selection, options,
 * visibility and enabled state straight from the model. Changing the selection raises this view
 * model's ConfigIdChanged and then writes the model. A ConfigIdChanged from the model only
 * refreshes the ConnectionOptions binding and is not forwarded. ModelChanged is forwarded as
 * ViewModelChanged and refreshes IsEnabled. UpdateToModel records the saved selection that IsDirty
 * compares against.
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
    /// <summary>
    /// Connection choice list; dirtiness is measured against the value selected at the last save,
    /// zero before the first.
    /// </summary>
    public class DefaultConnectionComboBoxViewModel : NotifyPropertyChanged, IConnectionComboBoxViewModel
    {

        #region Public Functions

        public int SelectedConnection
        {
            get
            {
                return m_model.SelectedConnection;
            }
            set
            {
                // Setting the same value does nothing: there is no event, no model write and no
                // notification.
                if (m_model.SelectedConnection != value)
                {
                    // This is raised before the model is written, so a ConfigIdChanged listener
                    // that reads SelectedConnection still sees the old value.
                    m_configIdChangedEvent.Invoke(this, EventArgs.Empty);
                    m_model.SelectedConnection = value;
                    RaisePropertyChanged("SelectedConnection");
                }
            }
        }

        public ICollection<KeyValuePair<int, string>> ConnectionOptions
        {
            get
            {
                return m_model.ConnectionOptions;
            }
        }

        public bool IsVisible
        {
            get
            {
                return m_model.IsVisible;
            }
        }

        public event EventHandler<EventArgs> ConfigIdChanged
        {
            add { m_configIdChangedEvent.Add(value); }
            remove { m_configIdChangedEvent.Remove(value); }
        }

        public bool IsEnabled
        {
            get
            {
                return m_model.IsEnabled;
            }
        }

        #endregion

        #region Constructors

        public DefaultConnectionComboBoxViewModel(IConnectionOptions model)
        {
            m_model = model;
            m_model.ConfigIdChanged += new EventHandler<EventArgs>(ConfigIdChangedHandler);
            m_model.ModelChanged += new EventHandler<EventArgs>(ModelChangedAction);
        }


        private void ModelChangedAction(object sender, EventArgs e)
        {
            // Parent listeners are told first, and then the view re-reads IsEnabled; no other
            // property is re-notified here.
            m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
            RaisePropertyChanged("IsEnabled");
        }

        #endregion

        #region IDataComponentViewModel methods

        /// <summary>
        /// Empty because every property reads through to the model, so there is no local copy to
        /// refresh.
        /// </summary>
        public void RetrieveFromModel()
        {
        }

        public void UpdateToModel()
        {
            // Records the saved baseline. For example, selecting 3 and then calling this makes
            // IsDirty false until the selection moves away from 3.
            m_previousSelectedConnection = m_model.SelectedConnection;
        }

        public bool IsDirty()
        {
            // The previous value starts at zero, so a non-zero initial selection reads as dirty
            // until the first save.
            return (SelectedConnection != m_previousSelectedConnection);
        }

        public IEnumerable<LORLEVEX.Utilities.WPF.IValidationRule> Rules
        {
            get 
            {
            	return m_model.Rules;
            }
        }

        #endregion

        #region Public Functions

        public static IComponentViewModel BuildDefaultConnectionComboBoxViewModel(ModelRepository repository)
        {
            return repository.CreateNewComponentViewModel<IConnectionOptions>(model => new
                DefaultConnectionComboBoxViewModel(model));
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Raise a property so that the view will reevaluate the bindings to connectionOptions.
        /// </summary>
        private void ConfigIdChangedHandler(object sender, EventArgs e)
        {
            // Only the options list is re-notified; neither SelectedConnection nor this view
            // model's ConfigIdChanged subscribers are triggered from here.
            RaisePropertyChanged("ConnectionOptions");
        }
        public event EventHandler<EventArgs> ViewModelChanged
        {
            add { m_viewModelChangedEventArgs.Add(value); }
            remove { m_viewModelChangedEventArgs.Remove(value); }
        }

        #endregion

        #region Private Data

        private WeakEvent<EventArgs> m_configIdChangedEvent = new WeakEvent<EventArgs>();

        private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent<EventArgs>();

        private int m_previousSelectedConnection;
        private readonly IConnectionOptions m_model;

        #endregion
    }
}
