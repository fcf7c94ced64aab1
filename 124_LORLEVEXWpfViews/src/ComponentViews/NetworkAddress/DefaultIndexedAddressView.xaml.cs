using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.ComponentModel;

using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.WpfViews.ComponentViews.NetworkAddress
{
    /// <summary>
    /// The default network address view.
    /// </summary>
    public partial class DefaultIndexedAddressView : ComponentUserControl
    {
        #region Fields

        /// <summary>
        /// The network address view model
        /// </summary>
        private IIndexedAddressViewModel m_viewModel;

        /// <summary>
        /// The SelectedIndex value.  This field provides data validation.
        /// </summary>
        private readonly IValidationProperty<int> m_selectedIndex;

        /// <summary>
        /// The AvailableIndices value.  This field provides data validation.
        /// </summary>
        private readonly IValidationProperty<ICollection<int>> m_availableIndices;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DefaultIndexedAddressView class.
        /// </summary>
        /// <param name="controlNetAddressViewModel">The network address view model associated with this view.</param>
        public DefaultIndexedAddressView(IIndexedAddressViewModel controlNetAddressViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            // The view model arrives already typed, so unlike the other views no cast can fail
            // here.
            this.InitializeComponent();

            this.EventScopes = eventScopes;
            this.FrameworkModalEventScope = frameworkModalEventScope;

            this.m_viewModel = controlNetAddressViewModel;
            // XAML binds to this view so selection changes go through the validating SelectedIndex
            // setter.
            this.DataContext = this;
            
            this.IsReadOnly = true;

            // CONTROLNET address selectedIndex value
            m_selectedIndex = CreateNewProperty<int>(
                "SelectedIndex",
                selectedIndex => { this.m_viewModel.SelectedIndex = selectedIndex; },
                this.m_viewModel.Rules,
                this.m_viewModel.SelectedIndex,
                false);

            // CONTROLNET address availableIndices value
            m_availableIndices = CreateNewProperty<ICollection<int>>(
                "AvailableIndices",
                availableIndices => { this.m_viewModel.AvailableIndices = availableIndices;},
                this.m_viewModel.Rules,
                this.m_viewModel.AvailableIndices,
                false);

            // Every view model property change refreshes the selection and enabled state, whatever
            // property changed.
            this.m_viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        /// <summary>
        /// Invoked any time a property of the view model changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Assigning through the setter pushes the value into the validation property and marks
            // the view dirty, even when the change came from the view model.
            this.SelectedIndex = this.m_viewModel.SelectedIndex;
            this.RaisePropertyChanged("SelectedIndex");
            this.RaisePropertyChanged("IsIndexedAddressInhibited");
        } 
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether the SelectedIndex combo box has focus.
        /// <value>
        /// true if the SelectedIndex combo box has focus, false if it doesn't.
        /// </value>
        public bool IsSelectedIndexFocused
        {
            get { return m_selectedIndex.IsFocused; }
            set { m_selectedIndex.IsFocused = value; }
        }

        /// <summary>
        /// Gets or sets the selectedIndex value.
        /// </summary>
        /// <value>The selectedIndex value.</value>
        public int SelectedIndex
        {
            get
            {
                return m_viewModel.SelectedIndex;
            }

            set 
            {
                // The validation property is updated before the view model so it validates the
                // value being stored.
                m_selectedIndex.Value = value;
                m_viewModel.SelectedIndex = value;
                this.PropertyDirty();
            }
        }

        /// <summary>
        /// Gets or sets the availableIndices value.
        /// </summary>
        /// <value>The availableIndices value.</value>
        public ICollection<int> AvailableIndices
        {
            get
            {
                return m_availableIndices.Value;
            }

            set
            {
                // Only the validation property is written; its setter passes the collection on to
                // the view model.
                m_availableIndices.Value = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Indexed Address combo box should
        /// be disabled.
        /// </summary>
        /// <value>
        /// true if the Indexed address combo box should be disabled, false if it 
        /// should be enabled.
        /// </value>
        public bool IsIndexedAddressInhibited
        {
            get 
            {
                // The name is inverted so the XAML trigger can disable the combo box when the
                // value is True.
                return !m_viewModel.IsIndexedAddressEnabled;
            }
        }

        #endregion
    }
}
