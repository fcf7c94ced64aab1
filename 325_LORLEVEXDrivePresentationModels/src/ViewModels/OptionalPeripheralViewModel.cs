using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.DrivePresentationModels.Properties;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;

namespace LORLEVEX.DrivePresentationModels.ViewModels
{
    /// <summary>
    /// Defines the <see cref="OptionalPeripheralViewModel" />
    /// </summary>
    public class OptionalPeripheralViewModel : NotifyPropertyChanged, IOptionalPeripheralViewModel
    {
        /// <summary>
        /// Defines the m_model
        /// </summary>
        private IOptionalPort m_model; 
        /// <summary>
        /// Defines the m_viewModelChangedEventArgs
        /// </summary>
        private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent<EventArgs>();
        /// <summary>
        /// Defines the m_selectedItem
        /// </summary>
        private string m_selectedItem;
        /// <summary>
        /// Defines the m_isOptional
        /// </summary>
        private bool m_isOptional;
        /// <summary>
        /// Defines the m_isDirty
        /// </summary>
        private bool m_isDirty;
        /// <summary>
        /// Defines the m_frameworkModalEventScope
        /// </summary>
        private Guid m_frameworkModalEventScope;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionalPeripheralViewModel"/> class.
        /// </summary>
        /// <param name="model">The model<see cref="IOptionalPort"/></param>
        /// <param name="frameworkModalEventScope">The frameworkModalEventScope<see cref="Guid"/></param>
        public OptionalPeripheralViewModel(IOptionalPort model, Guid frameworkModalEventScope)
        {
            // The model must be non-null; it is read and subscribed to below without a check.
            m_model = model;
            m_frameworkModalEventScope = frameworkModalEventScope;
            m_isOptional = m_model.IsOptional;

            // The choice can only be edited while the device is offline; this is refreshed by
            // OnlineStateChanged.
            IsOptionalPeripheralEnabled = !m_model.IsOnline;

            // This goes through the SelectedOptionalPeripheralItem setter, which marks the view
            // model dirty, writes back to the model and raises ViewModelChanged.
            SetSelectedItem(m_isOptional);

            // The handler is never removed here, so the model's event keeps this view model
            // reachable for the model's lifetime.
            m_model.OnlineStateChanged += OnlineStateChanged;
            // Cleared last because SetSelectedItem above sets it to true; moving this earlier
            // would leave a new instance dirty.
            m_isDirty = false;
        }

        #endregion

        #region Properties

        #region Updated in response to Events

        /// <summary>
        /// Gets a value indicating whether IsOptionalPeripheralEnabled
        /// </summary>
        public bool IsOptionalPeripheralEnabled { get; private set; }

        #endregion

        #region Presentation Properties

        /// <summary>
        /// Gets the Optional Peripheral Items
        /// </summary>
        public List<string> OptionalPeripheralItems
        {
            get
            {
                // A new list is built on each read, so index 0 is always the Optional text and
                // index 1 the Required text.
                return new List<string>
                {
                    Resources.OptionalPeripheral_Optional,
                    Resources.OptionalPeripheral_Required
                };
            }
        }

        /// <summary>
        /// Gets the Rules
        /// </summary>
        public System.Collections.Generic.IEnumerable<IValidationRule> Rules
        {
            get { return ((IValidationRulesSource)m_model).Rules; }
        }

        #endregion

        #region Read-Write Data Members

        /// <summary>
        /// Gets or sets the Selected Item
        /// </summary>
        public string SelectedOptionalPeripheralItem
        {
            get { return m_selectedItem; }
            set
            {
                // Any assignment marks the view model dirty, even one that repeats the current
                // value.
                m_isDirty = true;
                m_selectedItem = value;
                this.RaisePropertyChanged(nameof(SelectedOptionalPeripheralItem));
                // The match is on the localized text; any value other than the Optional text,
                // including null, is treated as Required.
                if (value == OptionalPeripheralItems[0])
                {
                    m_isOptional = true;
                    m_model.IsOptional = true;
                }
                else
                {
                    m_isOptional = false;
                    m_model.IsOptional = false;
                }
                // The null-conditional has no effect in practice because the field is initialized
                // at declaration and never reassigned.
                m_viewModelChangedEventArgs?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #endregion

        #region Methods

        #region IDirtyState

        /// <summary>
        /// The IsDirty
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        public bool IsDirty()
        {
            return m_isDirty;
        }

        #endregion

        #region IConfigurationViewModel

        /// <summary>
        /// The RetrieveFromModel
        /// </summary>
        public void RetrieveFromModel()
        {
            // Reloading also goes through the setter, which writes the same value back to the
            // model; the dirty flag is cleared afterwards.
            m_isOptional = m_model.IsOptional;
            SetSelectedItem(m_model.IsOptional);
            m_isDirty = false;
        }

        /// <summary>
        /// The UpdateToModel
        /// </summary>
        public void UpdateToModel()
        {
            // The setter has already written to the model, so this mostly re-applies the same
            // value and clears the dirty flag.
            m_model.IsOptional = m_isOptional;
            m_isDirty = false;
        }

        #endregion
       
        /// <summary>
        /// The OnlineStateChanged
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void OnlineStateChanged(object sender, EventArgs e)
        {
            // Enabled is the inverse of online: if the model reports online, the selector is
            // disabled.
            this.IsOptionalPeripheralEnabled = !m_model.IsOnline;
            this.RaisePropertyChanged(nameof(IsOptionalPeripheralEnabled));
        }

        /// <summary>
        /// The SetSelectedItem
        /// </summary>
        /// <param name="isOptional">The isOptional<see cref="bool"/></param>
        private void SetSelectedItem(bool isOptional)
        {
            if (isOptional)
            {
                this.SelectedOptionalPeripheralItem = OptionalPeripheralItems[0];
            }
            else
            {
                this.SelectedOptionalPeripheralItem = OptionalPeripheralItems[1];
            }
        }

        #region IPropertyChangedViewModel

        /// <summary>
        /// Defines the IPropertyChangedViewModel.ViewModelChanged
        /// </summary>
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

        /// <summary>
        /// The PropertyDirty
        /// </summary>
        public void PropertyDirty()
        {
            // The event is scoped to the modal GUID given at construction, so only listeners for
            // that scope respond to it.
            NavigationCollectionUpdateEventArgs eventArgs = new NavigationCollectionUpdateEventArgs(m_frameworkModalEventScope);
            eventArgs.IsDirtyCheck = 1;
            EventAggregatorSingleton.Instance.EventAggregator.Publish(eventArgs);
        }

        #endregion

        #endregion
    }
}
