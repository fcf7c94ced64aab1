/*
 * Shows the electronic keying choice of an IElectronicKeyingViewModel, both as a selectable key
 * and as the text of the matching option. The selected key and the option list are each held in a
 * validation property with no rules, and only the selected key writes back to the view model. User
 * changes mark the view dirty and refresh the display text. The view model's ViewModelChanged
 * event refreshes the key, the enabled flag and the text without marking anything dirty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.BaseTypes;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// Interaction logic for DefaultElectronicKeyingView.xaml
    /// </summary>
    public partial class DefaultElectronicKeyingView : ComponentUserControl
    {
        private IElectronicKeyingViewModel m_viewModel;
        private bool m_isElectronicKeyingEnabled;
        private string m_selectedValueText;

        public int SelectedElectronicKeying
        {
            get
            {
                return m_selectedElectronicKeying.Value;
            }
            // A set from the binding stores the key, recomputes the display text and flags the
            // view as changed.
            set
            {
                m_selectedElectronicKeying.Value = value;
                UpdateReadOnlyViewColor();
                PropertyDirty();
            }
        }

        private IValidationProperty<int> m_selectedElectronicKeying;

        public bool IsSelectedElectronicKeyingFocused
        {
            get
            {
                return m_selectedElectronicKeying.IsFocused;
            }
            set
            {
                m_selectedElectronicKeying.IsFocused = value;
            }
        }

        private IValidationProperty<ICollection<KeyValuePair<int, string>>> m_electronicKeyingOptions;
        public ICollection<KeyValuePair<int, string>> ElectronicKeyingOptions
        {
            get
            {
                return m_electronicKeyingOptions.Value;
            }
            set
            {
                // The wrapper's write-back is empty, so options set here stay in the view and
                // never reach the view model.
                m_electronicKeyingOptions.Value =  value;
            }
        }

        public bool IsElectronicKeyingEnabled
        {
            get
            {
                return m_isElectronicKeyingEnabled;
            }
            set
            {
                m_isElectronicKeyingEnabled = value;
                RaisePropertyChanged("IsElectronicKeyingEnabled");
            }
        }

        public string SelectedValueText
        {
            get { return m_selectedValueText; }
            private set
            {
                // Unchanged text raises no notification.
                if (m_selectedValueText == value)
                { return; }
                m_selectedValueText = value;
                RaisePropertyChanged("SelectedValueText");
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DefaultElectronicKeyingView(IComponentViewModel viewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            InitializeComponent();
            EventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;

            // Set viewmodel
            m_viewModel = (IElectronicKeyingViewModel)viewModel;
            DataContext = this;
            IsReadOnly = true;
            // Read once here without a notification; later values arrive through ViewModelChanged
            // or the IsElectronicKeyingEnabled setter.
            m_isElectronicKeyingEnabled = m_viewModel.IsElectronicKeyingEnabled;

            m_selectedElectronicKeying = CreateNewProperty(
                "SelectedElectronicKeying",
                value => { m_viewModel.SelectedElectronicKeying = value;  },
                Enumerable.Empty<IValidationRule>(),
                m_viewModel.SelectedElectronicKeying);

            // This wrapper must exist before GetSelectedValueText runs below, because that method
            // reads ElectronicKeyingOptions; the option list is captured only here, and
            // ViewModelChanged does not refresh it.
            m_electronicKeyingOptions = CreateNewProperty(
                "ElectronicKeyingOptions",
                value => { },
                Enumerable.Empty<IValidationRule>(),
                m_viewModel.ElectronicKeyingOptions);

            SelectedValueText = GetSelectedValueText();
            m_viewModel.ViewModelChanged += ViewModelChanged;
        }

        private void ViewModelChanged(object sender, EventArgs e)
        {
            // Sets the validation property directly, so an update from the view model does not
            // call PropertyDirty.
            m_selectedElectronicKeying.Value = m_viewModel.SelectedElectronicKeying;
            m_isElectronicKeyingEnabled = m_viewModel.IsElectronicKeyingEnabled;
            RaisePropertyChanged("SelectedElectronicKeying");
            RaisePropertyChanged("IsElectronicKeyingEnabled");
            SelectedValueText = GetSelectedValueText();
        }

        public static UserControl BuildDefaultElectronicKeyingView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            return componentViewModel.CreateNewComponentView(() => new DefaultElectronicKeyingView(componentViewModel, eventScopes, frameworkModalEventScope));
        }

        /// <summary>
        /// Refreshes the display text and raises a notification named UpdateReadOnlyViewColor for
        /// bindings that listen to that name.
        /// </summary>
        private void UpdateReadOnlyViewColor()
        {
            SelectedValueText = GetSelectedValueText();
            RaisePropertyChanged("UpdateReadOnlyViewColor");
        }

        /// <summary>
        /// Finds the option whose key equals the selected key; with no match FirstOrDefault returns
        /// a default KeyValuePair, whose Value is null. For example, options keyed 0 and 1 with key
        /// 2 selected give null text.
        /// </summary>
        private string GetSelectedValueText()
        {
            return ElectronicKeyingOptions.FirstOrDefault(y => y.Key == SelectedElectronicKeying).Value;
        }
    }
}
