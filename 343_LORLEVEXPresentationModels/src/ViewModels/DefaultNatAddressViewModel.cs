using System;
using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
    /// <summary>
    /// Default implementation of the <see cref="INatAddressViewModel"/>, this viewmodel reacts to
    /// <see cref="INatAddress"/> model response
    /// </summary>
    public class DefaultNatAddressViewModel : NotifyPropertyChanged, INatAddressViewModel
    {
        #region Private Fields

        private INatAddress m_model;
        private bool m_isDirty;

        #endregion

        #region Constructor

        /// <summary>
        /// The standard constructor
        /// </summary>
        /// <param name="model"></param>
        public DefaultNatAddressViewModel(INatAddress model)
        {
            m_model = model;
            m_model.PropertyChanged += Model_PropertyChanged;
        }

        /// <summary>
        /// Method invokes when a model property the view model is bound to changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Relays the name of each changed model property, so views bound by property name
            // are told which property changed.
            RaisePropertyChanged(e.PropertyName);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets whether NAT routing is enabled
        /// </summary>
        public bool NATRoutingEnabled
        {
            get { return m_model.NATRoutingEnabled; }
            set
            {
                if (m_model.NATRoutingEnabled != value)
                {
                    m_model.NATRoutingEnabled = value;
                    // The dirty flag is set only by these setters; changes made directly on the
                    // model are not tracked.
                    m_isDirty = true;

                    RaisePropertyChanged("NATRoutingEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets IP Address
        /// </summary>
        public IPv4Address? Address
        {
            get 
            {
                return m_model.Address;
            }

            set 
            {
                var tmp = m_model.Address;
                // Compares nullable IPv4Address values, so null against null counts as unchanged.
                if (tmp != value)
                {
                    m_model.Address = value;
                    m_isDirty = true;
                    RaisePropertyChanged("Address");
                }
            }
        }

        public bool IsNatRoutingViewEnabled
        {
            
            // The view enable flag comes from the model's IsNatAddressEnabled.
            get {return m_model.IsNatAddressEnabled; }
        }
        #endregion

        #region Implements - Interface
        /// <summary>
        /// Loads all of the viewmodel properties from the models
        /// </summary>
        public void RetrieveFromModel()
        {

        }

        /// <summary>
        /// Forces an update of the viewmodel to the models it is bound to
        /// </summary>
        public void UpdateToModel()
        {

        }

        /// <summary>
        /// Test whether this viewmodel is in a dirty state
        /// </summary>
        /// <returns>True when not synced with its data model</returns>
        public bool IsDirty()
        {
            // There is no reset in UpdateToModel, so once set this stays true for the life of the
            // instance.
            return m_isDirty;
        }

        /// <summary>
        /// Gets the validation rules applied for this viewmodel data
        /// </summary>
        public IEnumerable<IValidationRule> Rules { get { return m_model.Rules; } }

        #endregion Implements - Interface

        #region Static Methods and View Model Factories

        /// <summary>
        /// Builds a new <see cref="INatAddressViewModel"/> instance
        /// </summary>
        /// <param name="repository"></param>
        /// <returns></returns>
        public static IComponentViewModel BuildDefaultControllerAddressViewModel(ModelRepository repository)
        {
            return repository.CreateNewComponentViewModel<INatAddress>(model => new DefaultNatAddressViewModel(model));
        }

        #endregion

        #region Event Subscription and Model Response

        private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent<EventArgs>();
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
        #endregion
    }
}
