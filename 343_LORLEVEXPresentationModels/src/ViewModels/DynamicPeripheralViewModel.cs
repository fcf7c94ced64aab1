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
    public class DynamicPeripheralViewModel : NotifyPropertyChanged, IDynamicPeripheralViewModel
    {
        private bool m_isDirty;
        private IDynamicPeripheral m_dynamicPeripheral;

        /// <summary>
        /// Gets the currently selected device for the Primary Peripheral
        /// </summary>
        public IDynamicPeripheralSelection PrimaryPortSelection
        {
            get
            {
                return m_dynamicPeripheral.PrimaryPortSelection;
            }
            set
            {
                // may have side effects
                m_dynamicPeripheral.PrimaryPortSelection = value;
                // changing the primary peripheral could affect the state
                // of other properties that use model's peripheral to initialize.
                // This way if presenter tells us the peripheral has changed we
                // can update the UI
                RaisePropertyChanged("PrimaryPortSelection");
                // Raised by hand because this value comes from the model and may change when the
                // primary selection changes.
                RaisePropertyChanged("IsOnlineDatabaseMissing");                
            }
        }

        /// <summary>
        /// Gets a list of valid Primary Peripheral selections for the currently selected dynamic peripheral
        /// </summary>
        public List<IRadioButtonDropdownSelection> PrimaryPortSelections
        {
            get
            {
                // Returns a fresh copy on each read, so bindings never hold the model's own list
                // and each read re-reads the model's selections.
                return new List<IRadioButtonDropdownSelection>(m_dynamicPeripheral.PrimaryPortSelections);
            }
        }        

        /// <summary>
        /// Gets a list of valid Secondary Port selections for the currently selected dynamic peripheral
        /// </summary>
        public List<IRadioButtonDropdownSelection> SecondaryPortSelections
        {
            get
            {
                return new List<IRadioButtonDropdownSelection>(m_dynamicPeripheral.SecondaryPortSelections);
            }
        }

        /// <summary>
        /// Gets the currently selected device for the Secondary Peripheral
        /// </summary>
        public IDynamicPeripheralSelection SecondaryPortSelection
        {
            get
            {
                return m_dynamicPeripheral.SecondaryPortSelection;
            }
            set
            {
                m_dynamicPeripheral.SecondaryPortSelection = value;
                // Changing the secondary peripheral selection could affect the state
                // of other properties that use model's secondary port selection to initialize.
                // This way if presenter tells us the peripheral has changed we
                // can update the UI
                RaisePropertyChanged("SecondaryPortSelection");                
                // Raised by hand for the same reason as in the primary setter.
                RaisePropertyChanged("IsOnlineDatabaseMissing");                
            }
        }
                
        /// <summary>
        /// Gets whether the dynamic peripheral supports a secondary device
        /// </summary>
        public bool IsSecondaryDropdownSupported 
        {
            get
            {
                return m_dynamicPeripheral.IsSecondaryPortSupported;
            }
        }

        /// <summary>
        /// Gets the Primary Port Label
        /// </summary>
        public string PrimaryPortLabel
        {
            get
            {
                return m_dynamicPeripheral.PrimaryPortLabel;
            }
        }

        /// <summary>
        /// Gets the Secondary Port Label
        /// </summary>
        public string SecondaryPortLabel
        {
            get
            {
                return m_dynamicPeripheral.SecondaryPortLabel;
            }
        }

        /// <summary>
        /// Gets whether or not we are in a configuring online drive and the database is not able to be retrieved
        /// </summary>
        public bool IsOnlineDatabaseMissing
        {
            get
            {
                return m_dynamicPeripheral.IsOnlineDatabaseMissing;
            }            
        }

        /// <summary>
        /// Determines whether or not Port Change Type is enabled
        /// </summary>
        public bool CanPortChangeType
        {
            get
            {
                return m_dynamicPeripheral.CanPortChangeType;
            }
        }

        public IEnumerable<IValidationRule> Rules
        {
            get
            {
                return m_dynamicPeripheral.Rules;
            }
        }

        public DynamicPeripheralViewModel(IDynamicPeripheral dynamicPeripheral)
        {
            m_dynamicPeripheral = dynamicPeripheral;
            m_isDirty = false;
            m_dynamicPeripheral.ModelChanged += new EventHandler<EventArgs>(DynamicPeripheral_ModelChanged);
            // Model property names are forwarded unchanged, so they must match this view model's
            // property names to refresh bindings.
            m_dynamicPeripheral.PropertyChanged += new PropertyChangedEventHandler(DynamicPeripheral_PropertyChanged);
        }

        public void RetrieveFromModel()
        {
            // method intentionally left empty.
        }

        public void UpdateToModel()
        {
            // method intentionally left empty.
        }

        /// <summary>
        /// Nothing shown here sets this to true, so it always returns false.
        /// </summary>
        public bool IsDirty()
        {
            return m_isDirty;
        }

        /// <summary>
        /// Factory for building the viewmodel for one or more dynamic peripherals
        /// </summary>
        public static List<IComponentViewModel> BuildDynamicPeripheralViewModels(ModelRepository repository)
        {
            return repository.CreateNewComponentViewModels<IDynamicPeripherals>((model) => { return BuildDynamicPeripheralViewModels(model); });
        }

        /// <summary>
        /// Helper for creating list of IComponentViewModels from IDynamicPeripherals
        /// </summary>
        static List<IComponentViewModel> BuildDynamicPeripheralViewModels(IDynamicPeripherals model)
        {
            // An IDynamicPeripherals with no entries yields an empty list, not a list with a blank
            // placeholder.
            var retval = new List<IComponentViewModel>();

            foreach (IDynamicPeripheral each in model.DynamicPeripherals)
            {
                retval.Add(new DynamicPeripheralViewModel(each));
            }

            return retval;
        }

        /// <summary>
        /// Calls the model to confirm the dynamic peripheral and validate it
        /// </summary>
        public bool ConfirmAndValidate(IDynamicPeripheralSelection value, bool isPrimary)
        {
            return m_dynamicPeripheral.ConfirmAndValidate(value, isPrimary);
        }

        private void DynamicPeripheral_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        private void DynamicPeripheral_ModelChanged(object sender, EventArgs e)
        {
            // method intentionally left empty.
        }

        /// <summary>
        /// Nothing in this class invokes this event, so its subscribers are never called.
        /// </summary>
        private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent<EventArgs>();
        public event EventHandler<EventArgs> ViewModelChanged
        {
            add { m_viewModelChangedEventArgs.Add(value); }
            remove { m_viewModelChangedEventArgs.Remove(value); }
        }        
    }
}
