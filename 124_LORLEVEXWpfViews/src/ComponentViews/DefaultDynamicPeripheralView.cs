/*
 * Presents a primary and, when supported, a secondary port selection for a dynamic peripheral,
 * binding the control's XAML to itself and relaying each choice to an IDynamicPeripheralViewModel.
 * Each port is wrapped in a validation property built from the view model's rules and current
 * selection, and the bindings read value, focus and error state from that wrapper. A user choice
 * must pass ConfirmAndValidate before it is stored, and a rejected choice is announced again so
 * the control shows the old selection. When the view model reports a new selection, the wrapper is
 * rebuilt and the view marks itself dirty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.BaseTypes;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// Interaction logic for DefaultDynamicPeripheralView.xaml
    /// </summary>
    public partial class DefaultDynamicPeripheralView : ComponentUserControl
    {
        /// <summary>
        /// Set when a port selection changes in either direction; the constructor clears it after
        /// its initial setup, so a new view starts clean.
        /// </summary>
        bool m_isDirty;
        private IValidationProperty<IDynamicPeripheralSelection> m_primaryPortValidation;
        private IValidationProperty<IDynamicPeripheralSelection> m_secondaryPortValidation;
        private IDynamicPeripheralViewModel m_viewModel;
        public IDynamicPeripheralViewModel ViewModel
        {
            get { return m_viewModel; }
            set
            {
                m_viewModel = value;
                RaisePropertyChanged("ViewModel");
            }
        }

        public bool IsDirty
        {
            get { return m_isDirty; }
        }

        public bool IsOnlineDatabaseMissing
        {
            get
            {
                return m_viewModel.IsOnlineDatabaseMissing;
            }
        }

        public bool IsPrimaryPortFocused
        {
            get
            {
                return m_primaryPortValidation.IsFocused;
            }
            set
            {
                m_primaryPortValidation.IsFocused = value;
            }
        }
        public bool CanPortChangeType
        {
            get { return m_viewModel.CanPortChangeType; }
        }

        public bool IsSecondaryPortFocused
        {
            get
            {
                return m_secondaryPortValidation.IsFocused;
            }
            set
            {
                m_secondaryPortValidation.IsFocused = value;
            }
        }

        public IRadioButtonDropdownSelection PrimaryPortSelection
        {
            get
            {
                return m_primaryPortValidation.Value;
            }
            set
            {
                // The true argument tells ConfirmAndValidate this is the primary port; the value
                // goes through an as-cast, so a selection that does not implement
                // IDynamicPeripheralSelection arrives as null.
                if (!m_viewModel.ConfirmAndValidate(value as IDynamicPeripheralSelection, true))
                {
                    // On rejection the stored value is left alone and a notification is queued on
                    // the dispatcher, so the bound control reads the old selection again after the
                    // current binding update has finished.
                    Dispatcher.BeginInvoke((Action)(() => RaisePropertyChanged("PrimaryPortSelection")));
                    return;
                }

                // Check to see if the selection has been changed and the Save and Ok Button should be enabled
                if (m_primaryPortValidation.Value != value)
                {
                    // Both operands of the comparison above are interface types, so it compares
                    // references; picking the same object again neither dirties the view nor
                    // raises a notification.
                    m_isDirty = true;
                    m_primaryPortValidation.Value = value as IDynamicPeripheralSelection;
                    PropertyDirty();
                    // Notify the main property changed
                    RaisePropertyChanged("PrimaryPortSelection");
                }
            }
        }
        public IRadioButtonDropdownSelection SecondaryPortSelection
        {
            get
            {
                return m_secondaryPortValidation.Value;
            }
            set
            {
                // Same flow as PrimaryPortSelection, with false marking the secondary port.
                if (!m_viewModel.ConfirmAndValidate(value as IDynamicPeripheralSelection, false))
                {
                    Dispatcher.BeginInvoke((Action)(() => RaisePropertyChanged("SecondaryPortSelection")));
                    return;
                }

                // Check to see if the selection has been changed and the Save and Ok Button should be enabled
                if (m_secondaryPortValidation.Value != value)
                {
                    m_isDirty = true;
                    m_secondaryPortValidation.Value = value as IDynamicPeripheralSelection;
                    PropertyDirty();
                    // Notify the main property changed
                    RaisePropertyChanged("SecondaryPortSelection");
                }
            }
        }

        /// <summary>
        /// Each read copies the view model's sequence into a new list, so every get returns a fresh
        /// list object.
        /// </summary>
        public List<IRadioButtonDropdownSelection> PrimaryPortSelections { get { return m_viewModel.PrimaryPortSelections.ToList<IRadioButtonDropdownSelection>(); } }
        public List<IRadioButtonDropdownSelection> SecondaryPortSelections { get { return m_viewModel.SecondaryPortSelections.ToList<IRadioButtonDropdownSelection>(); } }
        public bool IsSecondaryPortVisible { get { return m_viewModel.IsSecondaryDropdownSupported; } }

        public DefaultDynamicPeripheralView()
        {}
        /// <summary>
        /// Constructor
        /// </summary>
        public DefaultDynamicPeripheralView(IDynamicPeripheralViewModel dynamicPeripheralViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            this.InitializeComponent();

            EventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;
            ViewModel = dynamicPeripheralViewModel;
            DataContext = this;

            // Set viewmodel
            m_viewModel = dynamicPeripheralViewModel;
            IsReadOnly = false;

            // Runs the change handler by hand, before subscribing, to build both validation
            // wrappers from the view model's current selections; the port properties above
            // dereference these wrappers.
            ViewModel_PropertyChanged(null, new PropertyChangedEventArgs("PrimaryPortSelection"));
            ViewModel_PropertyChanged(null, new PropertyChangedEventArgs("SecondaryPortSelection"));

            // The handler calls above set the dirty flag, so it is reset here; subscribing only
            // afterwards means later view model changes do mark the view dirty.
            m_isDirty = false;
            m_viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }
        /// <summary>
        /// For a port selection, replaces that port's validation wrapper with one holding the view
        /// model's new value and a setter that writes back to it, then marks the view dirty. Every
        /// notification, whatever its name, is forwarded under the same name, and
        /// IsSecondaryPortVisible is re-announced with it.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "PrimaryPortSelection":
                    {
                        m_primaryPortValidation = CreateNewProperty(
                            "PrimaryPortSelection",
                            value => { m_viewModel.PrimaryPortSelection = value; },
                            m_viewModel.Rules,
                            m_viewModel.PrimaryPortSelection);
                        m_isDirty = true;
                        RaisePropertyChanged("IsDirty");
                        break;
                    }
                case "SecondaryPortSelection":
                    {
                        m_secondaryPortValidation = CreateNewProperty(
                            "SecondaryPortSelection",
                            value => { m_viewModel.SecondaryPortSelection = value; },
                            m_viewModel.Rules,
                            m_viewModel.SecondaryPortSelection);
                        m_isDirty = true;
                        RaisePropertyChanged("IsDirty");
                        break;
                    }
            }
            RaisePropertyChanged(e.PropertyName);
            RaisePropertyChanged("IsSecondaryPortVisible");
        }

        /// <summary>
        /// Focuses the first port whose validation reports errors, primary before secondary; when
        /// neither has errors, focus is left unchanged.
        /// </summary>
        public override void SetFocus()
        {
            if (m_primaryPortValidation.HasErrors)
            {
                m_primaryPortValidation.IsFocused = true;
            }
            else if (m_secondaryPortValidation.HasErrors)
            {
                m_secondaryPortValidation.IsFocused = true;
            }
        }

        /// <summary>
        /// Passes the view model a factory that builds this view; CreateNewComponentView decides
        /// what is returned.
        /// </summary>
        public static UserControl BuildDefaultDynamicPeripheralView(IDynamicPeripheralViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            return componentViewModel.CreateNewComponentView(() => new DefaultDynamicPeripheralView(componentViewModel, eventScopes, frameworkModalEventScope));
        }
    }
}
