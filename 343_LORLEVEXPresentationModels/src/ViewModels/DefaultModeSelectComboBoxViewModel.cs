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
    /// Mode choice list; the previous mode is seeded from the model, so a new view model starts
    /// clean.
    /// </summary>
    public class DefaultModeSelectComboBoxViewModel : NotifyPropertyChanged, IModeSelectComboBoxViewModel
    {

        #region Public Functions

        public int SelectedMode
        {
            get
            {
                return m_model.SelectedMode;
            }
            set
            {
                if (m_model.SelectedMode != value)
                {
                    // Listeners are told before the model takes the new mode.
                    m_configIdChangedEvent.Invoke(this, EventArgs.Empty);
                    m_model.SelectedMode = value;
                    RaisePropertyChanged("SelectedMode");
                }
            }
        }

        public ICollection<KeyValuePair<int, string>> ModeSelectOptions
        {
            get
            {
                return m_model.ModeSelectOptions;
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

        #endregion

        #region Constructors

        public DefaultModeSelectComboBoxViewModel(IModeSelectOptions model)
        {
            m_model = model;
            m_model.ConfigIdChanged += new EventHandler<EventArgs>(ConfigIdChangedHandler);
            m_model.ModelChanged += new EventHandler<EventArgs>(ModelChangedAction);
            // Without this seed, any non-zero initial mode would read as dirty.
            m_previousSelectedMode = m_model.SelectedMode;
        }


        private void ModelChangedAction(object sender, EventArgs e)
        {
            m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
            RaisePropertyChanged("IsEnabled");
        }
        #endregion

        public bool IsEnabled
        {
            get 
            {
                return m_model.IsEnabled;
            }
        }

        #region IDataComponentViewModel methods

        public void RetrieveFromModel()
        {
        }

        public void UpdateToModel()
        {
            m_previousSelectedMode = m_model.SelectedMode;
        }

        public bool IsDirty()
        {
            // True from the first change on, until the mode returns to the value that was selected
            // before that change.
            return (SelectedMode != m_previousSelectedMode);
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

        /// <summary>
        /// Builds the view model through the model repository.
        /// </summary>
        /// <param name="repository">The repository that supplies the model.</param>
        public static IComponentViewModel BuildDefaultModeSelectComboBoxViewModel(ModelRepository repository)
        {
            return repository.CreateNewComponentViewModel<IModeSelectOptions>(model => new
                DefaultModeSelectComboBoxViewModel(model));
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Raise a property so that the view will reevaluate the bindings to ModeSelectOptions.
        /// </summary>
        private void ConfigIdChangedHandler(object sender, EventArgs e)
        {
            RaisePropertyChanged("ModeSelectOptions");
            RaisePropertyChanged("SelectedMode");
            // Unlike the data format list, this does not re-raise ConfigIdChanged; it only asks
            // the parent to refresh.
            m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<EventArgs> ViewModelChanged
        {
            add { m_viewModelChangedEventArgs.Add(value); }
            remove { m_viewModelChangedEventArgs.Remove(value); }
        }

        #endregion

        #region Private Data
        /// <summary>
        /// Gets raised after the config id changed so that other view models can make sure that they are updated.
        /// </summary>
        private WeakEvent<EventArgs> m_configIdChangedEvent = new WeakEvent<EventArgs>();


        /// <summary>
        /// Event raised when the viewmodel changes, requiring the parent to update any subviews, if neccessary.
        /// Example: ConnectionOptions does not need to update subviews when changed, so this is not raised.
        /// However, DataFormatOptions does update and require this to share intent to the parent needing update.
        /// </summary>
        private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent<EventArgs>();

        private int m_previousSelectedMode;
        private IModeSelectOptions m_model;
        #endregion
    }
}
