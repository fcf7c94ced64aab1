/*
 * Exposes a parent network address view model's Ethernet selection as a standalone combo box
 * component. The selected value, the list of choices and the enabled flag are all read from or
 * written to the parent, and every parent PropertyChanged is raised again here under the same
 * name. Apart from a dirty flag that UpdateToModel clears, no state is kept here;
 * RetrieveFromModel does nothing and Rules is always empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public class DefaultEthernetAddressComboBoxViewModel :NotifyPropertyChanged, IDefaultEthernetAddressComboBoxViewModel
    {
        private INetworkAddressViewModel m_parentViewModel;

        public DefaultEthernetAddressComboBoxViewModel(INetworkAddressViewModel parentViewModel)
        {
            m_parentViewModel = parentViewModel;

            // Forwarding by name relies on this class's property names matching the parent's, such
            // as SelectedEthernetValue. A parent property with no counterpart here is still
            // raised.
            m_parentViewModel.PropertyChanged += new PropertyChangedEventHandler(ParentViewModel_PropertyChanged);
        }

        private void ParentViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        public Datum<EthernetType> SelectedEthernetValue 
        {
            get
            {
                return m_parentViewModel.SelectedEthernetValue;
            }
            set
            {
                // The != operator for Datum<EthernetType> is reference inequality unless that type
                // overloads it.
                if (m_parentViewModel.SelectedEthernetValue != value)
                {
                    m_parentViewModel.SelectedEthernetValue = value;
                }
            }
        }

        public void RetrieveFromModel()
        {
            return;
        }

        public void UpdateToModel()
        {
            m_isDirty = false;
            return;
        }

        private bool m_isDirty;

        public bool IsDirty()
        {
            return m_isDirty;
        }

        public IEnumerable<IValidationRule> Rules
        {
            get
            {
                // A new empty array is returned on each read, so callers always get zero rules.
                return new IValidationRule[0];
            }
        }
        
        /// <summary>
        /// Creates the ethernet address combo box view model
        /// </summary>
        public static IComponentViewModel BuildNetworkAddressComboBoxViewModel(ModelRepository repository, INetworkAddressViewModel parentViewModel)
        {
            // The view model is built directly from the parent, with no repository lookup and no
            // BlankViewModel fallback.
            return new DefaultEthernetAddressComboBoxViewModel(parentViewModel);
        }
        
        public event EventHandler<EventArgs> ViewModelChanged
        {
            // Subscribing throws NotSupportedException, so hosts cannot attach to ViewModelChanged
            // on this component, while removing a handler is silently accepted.
            add { throw new NotSupportedException(); }
            remove { }
        }
        
        public bool IsEthernetAddressComboBoxEnabled
        {
            get { return m_parentViewModel.IsEthernetEnabled; }
        }

        public IReadOnlyCollection<Datum<EthernetType>> AvailableSelections
        {
            get { return this.m_parentViewModel.AvailableEthernetTypes; }
        }
    }
}
