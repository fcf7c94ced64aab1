/*
 * Binds a data-format combo box to an IDataFormatOptions model, reading everything except
 * IsInvalid straight from the model. A selection change raises ConfigIdChanged before writing the
 * model. A ConfigIdChanged from the model re-notifies the options and selection and is then passed
 * on as both ConfigIdChanged and ViewModelChanged, so dependent view models and the parent can
 * rebuild. Dirtiness compares the current selection with the value recorded by the last
 * UpdateToModel.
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
    public class DefaultDataFormatComboBoxViewModel : NotifyPropertyChanged, IDataFormatComboBoxViewModel
    {

        #region Public Functions

        public int SelectedDataFormat
        {
            get
            {
                return m_model.SelectedDataFormat;
            }
            set
            {
                if (m_model.SelectedDataFormat != value)
                {
                    // Listeners run before the model changes, so they still read the old
                    // SelectedDataFormat.
                    m_configIdChangedEvent.Invoke(this, EventArgs.Empty);
                    m_model.SelectedDataFormat = value;
                    RaisePropertyChanged("SelectedDataFormat");
                }
            }
        }

        public ICollection<KeyValuePair<int, string>> DataFormatOptions
        {
            get
            {
                return m_model.DataFormatOptions;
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

        /// <summary>
        /// Held locally rather than in the model; the setter notifies even when the value is
        /// unchanged.
        /// </summary>
        public bool IsInvalid
        {
            get { return m_isInvalid; }
            set
            {
                m_isInvalid = value;
                RaisePropertyChanged("IsInvalid");
            }
        }

        #endregion

        #region Constructors

        public DefaultDataFormatComboBoxViewModel(IDataFormatOptions model)
        {
            m_model = model;
            m_model.ConfigIdChanged += new EventHandler<EventArgs>(ConfigIdChangedHandler);
            m_model.ModelChanged += new EventHandler<EventArgs>(ModelChangedAction);
            m_isInvalid = false;
        }


        /// <summary>
        /// Forwards ModelChanged as ViewModelChanged and then has the view re-read IsEnabled from
        /// the model.
        /// </summary>
        private void ModelChangedAction(object sender, EventArgs e)
        {
            m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
            RaisePropertyChanged("IsEnabled");
        }

        #endregion

        #region IDataComponentViewModel methods

        /// <summary>
        /// Empty because the selection lives in the model and is read on demand.
        /// </summary>
        public void RetrieveFromModel()
        {
        }

        public void UpdateToModel()
        {
            m_previousSelectedDataFormat = m_model.SelectedDataFormat;
        }

        public bool IsDirty()
        {
            // m_previousSelectedDataFormat starts at zero, so if the model's initial selection is
            // 2, this reports dirty until UpdateToModel first runs.
            return (SelectedDataFormat != m_previousSelectedDataFormat);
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

        public static IComponentViewModel BuildDefaultDataFormatComboBoxViewModel(ModelRepository repository)
        {
            return repository.CreateNewComponentViewModel<IDataFormatOptions>(model => new
                DefaultDataFormatComboBoxViewModel(model));
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Raise a property so that the view will reevaluate the bindings to dataFormatOptions.
        /// </summary>
        private void ConfigIdChangedHandler(object sender, EventArgs e)
        {
            // The list is re-notified before the selection, so the view re-reads the selected key
            // against the new options.
            RaisePropertyChanged("DataFormatOptions");
            RaisePropertyChanged("SelectedDataFormat");
            // Forwarded to this view model's own ConfigIdChanged listeners and then to
            // ViewModelChanged, whereas the model's ModelChanged only reaches ViewModelChanged.
            m_configIdChangedEvent.Invoke(this, EventArgs.Empty);
            m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Private Data
        /// <summary>
        /// Gets raised after the config id changed so that other view models can make sure that they are updated.
        /// </summary>
        private WeakEvent<EventArgs> m_configIdChangedEvent = new WeakEvent<EventArgs>();

        private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent<EventArgs>();

        private int m_previousSelectedDataFormat;
        private IDataFormatOptions m_model;
        private bool m_isInvalid;
        #endregion

        public event EventHandler<EventArgs> ViewModelChanged
        {
            add { m_viewModelChangedEventArgs.Add(value); }
            remove { m_viewModelChangedEventArgs.Remove(value); }
        }
    }
}
