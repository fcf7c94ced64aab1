using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
    /// <summary>
    /// Default implementation of the <see cref="INetworkAddressViewModel"/>, this viewmodel reacts to both
    /// <see cref="IEthernetAddress"/> and <see cref="IControlNetAddress"/> model responses
    /// </summary>
    public class DefaultNetworkAddressViewModel : NotifyPropertyChanged, INetworkAddressViewModel
    {
        #region Private Fields

        private IAddress m_model;
        private bool m_isDirty;
        private string m_nameText                 = string.Empty;
        private int? m_privateNetworkLastOctet;
        #endregion

        #region Constructor

        /// <summary>
        /// The standard constructor
        /// </summary>
        /// <param name="model"></param>
        public DefaultNetworkAddressViewModel(IAddress model)
        {
            // The model is kept for the life of the view model and its PropertyChanged event is
            // subscribed here with no matching unsubscribe, so the model holds this instance
            // alive.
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
            // Any model property change marks the view model dirty, including changes that did not
            // come from this view model's setters.
            m_isDirty = true;

            // The model's IsEthernetAddressEnabled is surfaced under the view model name
            // IsEthernetEnabled, so it is renamed before relaying; every other name is relayed
            // unchanged.
            if (e.PropertyName == "IsEthernetAddressEnabled")
            {
                RaisePropertyChanged("IsEthernetEnabled");
            }
            else
            {
                RaisePropertyChanged(e.PropertyName);
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets an enumeration indicating the view model's network address type
        /// </summary>
        public NetworkAddressType NetworkAddressType
        {
            get
            {
                // The order of the type tests matters: a model that is an Ethernet address is
                // classified by its selected Ethernet value before the ControlNet test is tried,
                // and any other address type falls back to SlotsIndexed.
                if (m_model is IEthernetAddress)
                {
                    // Reads Value from SelectedEthernetValue directly, so this requires the
                    // Ethernet model to have a non-null selection.
                    var ethernetItem = (m_model as IEthernetAddress).SelectedEthernetValue.Value;
                    return GetNetworkType(ethernetItem);
                }
                else if (m_model is IControlNetAddress)
                {
                    return NetworkAddressType.CNETIndexed;
                }
                else
                {
                    return NetworkAddressType.SlotsIndexed;
                }
            }
        }

        /// <summary>
        /// Gets the network type based on the selected ethernet datum
        /// </summary>
        /// <param name="ethernetType"></param>
        /// <remarks>
        /// Hierarchy within Ethernet network type
        /// </remarks>
        private NetworkAddressType GetNetworkType(EthernetType ethernetType)
        {
            switch (ethernetType)
            {
                case EthernetType.NotRecognized:
                    return NetworkAddressType.NotRecognized;
                case EthernetType.PrivateNetwork:
                    return NetworkAddressType.PrivateNetworkEthernet;
                case EthernetType.IPAddress:
                    return NetworkAddressType.IPAddressEthernet;
                case EthernetType.HostName:
                    return NetworkAddressType.HostNameEthernet;
                // Any Ethernet type not listed above is treated as a plain IP address.
                default:
                    return NetworkAddressType.IPAddressEthernet;
            }
        }
        /// <summary>
        /// Loads all of the viewmodel properties from the models
        /// </summary>
        public void RetrieveFromModel()
        {
            if (m_model is IEthernetAddress)
            {
                // cast the model to the specific type for this model
                var ethernetModel = m_model as IEthernetAddress;
                // NameMaxLength is copied once here, so it is refreshed only when
                // RetrieveFromModel is called again.
                NameMaxLength = ethernetModel.NameMaxLength;
                // Notifies the view so a bound selector re-reads the current Ethernet choice.
                RaisePropertyChanged("SelectedEthernetValue");
            }
            // Clearing the flag last means the load itself does not leave the view model dirty.
            m_isDirty = false;
        }

        /// <summary>
        /// Forces an update of the viewmodel to the models it is bound to
        /// </summary>
        public void UpdateToModel()
        {
            // Raises a notification named UpdateToModel rather than writing values; nothing here
            // resets the dirty flag.
            RaisePropertyChanged("UpdateToModel");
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

        /// <summary>
        /// Gets or sets the last octet used when configuring a private network
        /// </summary>
        public int? PrivateNetworkLastOctet
        {
            get
            {
                if (m_model is IEthernetAddress)
                {
                    return (m_model as IEthernetAddress).PrivateNetworkLastOctet;
                }

                // Non-Ethernet models report 0 rather than null.
                return 0;
            }

            set
            {
                // Compares against the model's current value, so only a real change is forwarded.
                if (PrivateNetworkLastOctet != value)
                {
                    if (m_model is IEthernetAddress)
                    {
                        var ethernetModel = m_model as IEthernetAddress;
                        ethernetModel.PrivateNetworkLastOctet = value;
                        m_isDirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the IP address of the device when using Ethernet
        /// </summary>
        public IPv4Address? IPAddress
        {
            get
            {
                if (m_model is IEthernetAddress)
                {
                    return (m_model as IEthernetAddress).IPAddress;
                }

                return null;
            }

            // Writes are ignored unless the model is an Ethernet address.
            set
            {
                if (m_model is IEthernetAddress)
                {
                    var currentIP = (m_model as IEthernetAddress).IPAddress;
                    if (currentIP != value)
                    {
                        (m_model as IEthernetAddress).IPAddress = value;
                        m_isDirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the currently selected ethernet option
        /// </summary>
        public Datum<EthernetType> SelectedEthernetValue
        {
            get
            {
                var model = m_model as IEthernetAddress;
                // Without an Ethernet model, a NotRecognized placeholder is returned so bindings
                // always get a value.
                var retval = model.IsNotNull() ? model.SelectedEthernetValue : new Datum<EthernetType>(EthernetType.NotRecognized, EthernetType.NotRecognized.ToLocalString(), DateTime.MinValue);
                return retval;
            }
            set
            {
                var model = m_model as IEthernetAddress;
                if (model.IsNotNull() && model.SelectedEthernetValue != value)
                {
                    model.SelectedEthernetValue = value;
                    m_isDirty = true;

                    RaisePropertyChanged("SelectedEthernetValue");
                }
            }
        }
        
        /// <summary>
        /// Gets a boolean indicating if the IPAddress, Private Network, and HostName selections are enabled
        /// </summary>
        public bool IsEthernetEnabled
        {
            get
            {
                // Hard cast: reading this on a non-Ethernet model throws InvalidCastException.
                var retval = ((IEthernetAddress)m_model).IsEthernetAddressEnabled;
                return retval;
            }
        }

        /// <summary>
        /// Gets or sets the text in the Name field
        /// </summary>
        public string NameText
        {
            get
            {
                var model = m_model as IEthernetAddress;
                // Dereferences the result of an as-cast, so reading this on a non-Ethernet model
                // throws NullReferenceException.
                var retval = model.NameText;
                return retval;
            }
            set
            {
                // Compares against the model's current name, so only a real change is forwarded.
                if (m_model is IEthernetAddress && (m_model as IEthernetAddress).NameText != value)
                {
                    var model = m_model as IEthernetAddress;
                    model.NameText = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets the max length for the name field
        /// </summary>
        public int? NameMaxLength { get; set; }

        /// <summary>
        /// Gets a boolean indicating if spaces entered in the Name field should be converted to underscores
        /// </summary>
        public bool ShouldChangeSpacesToUnderscores { get; set; }

        /// <summary>
        /// Gets a boolean indicating if the Name input field should be enabled
        /// (from the underlying model)
        /// </summary>
        public bool IsNameEnabled
        {
            // Hard cast: the model must implement IName.
            get { return ((IName)m_model).IsNameEnabled; }
        }
        #endregion

        #region Implements - IIndexedAddressViewModel

        /// <summary>
        /// Gets or sets the model changed event handler
        /// </summary>
        public event EventHandler<EventArgs> ModelChanged
        {
            // Subscribing throws NotSupportedException; unsubscribing is accepted and does
            // nothing.
            add { throw new NotSupportedException(); }
            remove { }
        }

        /// <summary>
        /// Gets or sets the selected index
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                // Defaults to 0 when the model is not indexed.
                var value = 0;
                if (m_model is IIndexedAddress)
                {
                    value = (m_model as IIndexedAddress).SelectedIndex;
                }
                return value;
            }

            set
            {
                if (m_model is IIndexedAddress)
                {
                    var model = m_model as IIndexedAddress;
                    if (model.SelectedIndex != value)
                    {
                        model.SelectedIndex = value;
                        m_isDirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a collection of available indices
        /// </summary>
        public ICollection<int> AvailableIndices
        {
            get
            {
                if (m_model is IIndexedAddress)
                {
                    return (m_model as IIndexedAddress).AvailableIndices;
                }
                else
                {
                    // A fresh empty list is returned on each read, so adding to it changes
                    // nothing.
                    return new List<int>();
                }
            }
            set
            {
                if (m_model is IIndexedAddress)
                {
                    var model = m_model as IIndexedAddress;
                    // Reference comparison: a different collection with equal contents still
                    // counts as a change and marks the view model dirty.
                    if (model.AvailableIndices != value)
                    {
                        model.AvailableIndices = value;
                        m_isDirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gets an indication of whether the EndPoint Configuration is currectly changeable
        /// </summary>
        public bool IsIndexedAddressEnabled
        {
            // Hard cast: the model must implement IIndexedAddress.
            get { return ((IIndexedAddress)m_model).IsIndexedAddressEnabled; }
        }

        /// <summary>
        /// Gets the available ethernet types
        /// </summary>
        public IReadOnlyCollection<Datum<EthernetType>> AvailableEthernetTypes
        {
            get
            {
                var model = m_model as IEthernetAddress;
                return model.AvailableEthernetTypes;
            }
        }

        /// <summary>
        /// Gets a boolean indicating if this model selection indicates NAT IP addressing
        /// </summary>
        public bool IsNatAddressSupported
        {
            get { return (m_model as IEthernetAddress).IsNatAddressSupported; }
        }
        #endregion

        #region Static Methods and View Model Factories

        /// <summary>
        /// Builds a new <see cref="INetworkAddressViewModel"/> instance
        /// </summary>
        /// <param name="repository"></param>
        /// <returns></returns>
        public static IComponentViewModel BuildNetworkAddressViewModel(ModelRepository repository)
        {
            // A registered ControlNet model takes precedence; the Ethernet model is used only when
            // none is found.
            var getModel                          = repository.Get<IControlNetAddress>();
            
            return getModel.IsNotNull() ? 
                repository.CreateNewComponentViewModel<IControlNetAddress>(model => new DefaultNetworkAddressViewModel(model)) : 
                repository.CreateNewComponentViewModel<IEthernetAddress>(model => new DefaultNetworkAddressViewModel(model));
        }
        #endregion

        #region Event Subscription and Model Response

        // no event handlers
        public event EventHandler<EventArgs> ViewModelChanged { add { } remove { } }

        #endregion
    }
}
