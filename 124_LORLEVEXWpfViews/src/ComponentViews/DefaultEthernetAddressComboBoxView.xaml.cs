/*
 * Wraps a view model that exposes a set of ethernet choices, a selected choice and an enabled
 * flag, and serves as its own binding source, so the XAML reads and writes those values through
 * this class. The constructor casts the view model, sets the event scopes and subscribes to its
 * PropertyChanged; from then on, every view model change is re-raised here so bindings refresh.
 */
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// Interaction logic for DefaultEthernetAddressComboBoxView.xaml
    /// </summary>
    public partial class DefaultEthernetAddressComboBoxView
    {
        private IDefaultEthernetAddressComboBoxViewModel m_viewModel;
        public DefaultEthernetAddressComboBoxView(IComponentViewModel viewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            InitializeComponent();

            EventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;
            
            // The cast throws InvalidCastException if the view model does not implement
            // IDefaultEthernetAddressComboBoxViewModel.
            m_viewModel = (IDefaultEthernetAddressComboBoxViewModel)viewModel;

            DataContext = this;

            m_viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        /// <summary>
        /// Whatever property changed, the selection and the enabled state are always re-announced,
        /// and then the changed name itself is passed on.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged("SelectedEthernetValue");
            RaisePropertyChanged("IsEthernetAddressComboBoxEnabled");
            RaisePropertyChanged(e.PropertyName);
        }

        public bool IsEthernetAddressComboBoxEnabled
        {
            get
            {
                return m_viewModel.IsEthernetAddressComboBoxEnabled;
            }
        }

        public IReadOnlyCollection<Datum<EthernetType>> AvailableSelections
        {
            get
            {
                return m_viewModel.AvailableSelections;
            }
        }

        public Datum<EthernetType> SelectedEthernetValue
        {
            get
            {
                return m_viewModel.SelectedEthernetValue;
            }
            set
            {
                // The selection is stored only in the view model; this class keeps no copy of it.
                m_viewModel.SelectedEthernetValue = value;
                RaisePropertyChanged("SelectedEthernetValue");
            }
        }

        public static UserControl BuildEthernetAddressComboBoxView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            return componentViewModel.CreateNewComponentView(() => new DefaultEthernetAddressComboBoxView(componentViewModel, eventScopes, frameworkModalEventScope));
        }

    }
}
