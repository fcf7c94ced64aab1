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
    /// Default implementation of the <see cref="IDeviceDescriptionViewModel"/>
    /// </summary>
    public class DefaultDeviceDescriptionViewModel : NotifyPropertyChanged, IDeviceDescriptionViewModel
    {
        #region Private Fields

        /// <summary>
        /// Wraps the device identity model; only DeviceDescription and IsDescriptionEnabled changes
        /// are relayed to the view.
        /// </summary>
        private IDeviceIdentity m_model;
        private string m_deviceDescription = string.Empty;
        private bool m_isDirty;
        #endregion

        #region Constructor

        /// <summary>
        /// The standard constructor
        /// </summary>
        /// <param name="model"></param>
        public DefaultDeviceDescriptionViewModel(IDeviceIdentity model)
        {
            m_model = model;
            m_model.PropertyChanged += ModelPropertyChanged;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the device description
        /// </summary>
        public string DeviceDescription
        {
            get { return m_model.DeviceDescription; }
            set
            {
                // Avoids writing the same text back and marking the view model dirty on unchanged
                // input.
                if (m_model.DeviceDescription != value)
                {
                    m_model.DeviceDescription = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets an indication of whether the Device Description is currectly changeable
        /// </summary>
        public bool IsDescriptionEnabled
        {
            get { return m_model.IsDescriptionEnabled; }
        }

        #endregion

        #region Implements - Interface
        /// <summary>
        /// Loads all of the viewmodel properties from the models
        /// </summary>
        public void RetrieveFromModel()
        {
            // Stores the current description in m_deviceDescription and leaves the dirty flag
            // unchanged.
            m_deviceDescription = m_model.DeviceDescription;
        }

        /// <summary>
        /// Forces an update of the viewmodel to the models it is bound to
        /// </summary>
        public void UpdateToModel()
        {
            // The setter already writes through to the model, so only the dirty flag needs
            // resetting.
            m_isDirty = false;
        }

        /// <summary>
        /// Test whether this viewmodel is in a dirty state
        /// </summary>
        /// <returns>True when not synced with its data model</returns>
        public bool IsDirty()
        {
            return m_isDirty;
        }

        /// <summary>
        /// Gets the validation rules applied for this viewmodel data
        /// </summary>

        public IEnumerable<IValidationRule> Rules { get { return m_model.Rules; } }
        #endregion

        #region Static Methods and View Model Factories

        /// <summary>
        /// Initializes a <see cref="IDeviceDescriptionViewModel"/> within a reporitory
        /// </summary>
        public static IComponentViewModel BuildDeviceDescriptionViewModel(ModelRepository repository)
        {
            return repository.CreateNewComponentViewModel<IDeviceIdentity>(model => new DefaultDeviceDescriptionViewModel(model));
        }
        #endregion

        #region Event Subscription and Model Response

        private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent<EventArgs>();
        public event EventHandler<EventArgs> ViewModelChanged
        {
            add { m_viewModelChangedEventArgs.Add(value); }
            remove { m_viewModelChangedEventArgs.Remove(value); }
        }

        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any other property name is ignored.
            switch (e.PropertyName)
            {
                case "DeviceDescription":
                    RaisePropertyChanged("DeviceDescription");
                    break;
                case "IsDescriptionEnabled":
                    RaisePropertyChanged("IsDescriptionEnabled");
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Overload taking the model directly: a null model yields a BlankViewModel in place of
        /// throwing.
        /// </summary>
        public static IComponentViewModel BuildDeviceDescriptionViewModel(IDeviceIdentity model)
        {
            if (model != null)
            {
                return new DefaultDeviceDescriptionViewModel(model);
            }
            
            return new BlankViewModel();
        }
    }
}
