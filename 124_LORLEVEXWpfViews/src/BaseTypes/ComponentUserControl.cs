/*
 * Gives templated user controls a switch between a named edit part and a named read-only part,
 * plus a hook to report unsaved changes. Setting IsReadOnly toggles the visibility of the two
 * parts and, when turning read-only, clears the errors of every validation property.
 * OnApplyTemplate captures the parts and applies the current state, so the flag may be set before
 * or after the template is applied. PropertyDirty publishes a dirty-check event through the shared
 * event aggregator, scoped by the Guid a subclass assigns.
 */
using System;
using System.Windows;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Utilities.EventAggregator;

namespace LORLEVEX.WpfViews.BaseTypes
{
    /// <summary>
    /// Base class that provide IReadOnly support as well as wiring to event aggregator 
    /// </summary>
    /// <remarks>When control is readonly, editview part is hidden and readonlyview part is shown</remarks>
	[TemplatePart(Name = s_PartNameEditView, Type=typeof(UIElement))]
	[TemplatePart(Name = s_PartNameReadOnlyView, Type = typeof(UIElement))]
    public abstract class ComponentUserControl : ValidationUserControl, IReadOnly,
        IPropertyDirtyComponentView, IValidationState, ISetFocus
    {
        #region Constructors

        /// <summary>
		/// Default constructor.
        /// </summary>
        protected ComponentUserControl()
            :base()
        {
        }

		#endregion Constructors

        #region IReadOnly

        private bool m_isReadonly = false;

		/// <summary>
		/// Specifies whether this control should be shown as readonly.
		/// </summary>
        public virtual bool IsReadOnly
        {
            get
            {
                return m_isReadonly;
            }
            set
            {
                // Only a real change raises PropertyChanged and updates the parts, so assigning
                // the current value again does nothing.
                if (value != m_isReadonly)
                {
                    m_isReadonly = value;
                    RaisePropertyChanged("IsReadOnly");

                    UpdateTemplatePartsVisibility();

					// Runs after the visibility swap; errors are cleared only when becoming
					// read-only and are not restored when switching back to editable.
					UpdateErrors();
                }
            }
        }

        #endregion IReadOnly


        #region Template Member Variables

        const string s_PartNameEditView = "PART_EditView";
		const string s_PartNameReadOnlyView = "PART_ReadOnlyView";

        private UIElement m_editView = null;
        private UIElement m_readOnlyView = null;

		#endregion Template Member Variables

        #region OnApplyTemplate

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

			// Parts are resolved by name; if one is not found, its field keeps whatever was found
			// before (null at first) and the visibility update skips it.
			UIElement editView = FindName(s_PartNameEditView) as UIElement;
			if (editView != null)
			{
				m_editView = editView;
			}

			UIElement readOnlyView = FindName(s_PartNameReadOnlyView) as UIElement;
			if (readOnlyView != null)
			{
				m_readOnlyView = readOnlyView;
			}

            // Applies a read-only state that was set before the template existed.
            UpdateTemplatePartsVisibility();
        }

        /// <summary>
        /// Exposes edit view so that subclasses can apply view logic to it if needed 
        /// </summary>
        protected UIElement EditView
        {
            get { return m_editView; }
        }
        /// <summary>
        /// Exposes read only view so that subclasses can apply view logic to it if needed 
        /// </summary>
        protected UIElement ReadOnlyView
        {
            get { return m_readOnlyView; }
        }

        #endregion OnApplyTemplate

        #region Shared Code

		private void UpdateTemplatePartsVisibility()
		{
			if (m_editView != null)
			{
				// Read-only collapses the edit part, otherwise it is shown; the read-only part
				// below gets the opposite, so at most one of the two is visible.
				m_editView.Visibility = m_isReadonly ? 
					Visibility.Collapsed : Visibility.Visible;
			}

			if(m_readOnlyView != null)
            {
                m_readOnlyView.Visibility = m_isReadonly ? 
					Visibility.Visible : Visibility.Collapsed;
            }
		}

		private void UpdateErrors()
		{
			if (m_isReadonly)
            {
                foreach (IValidationProperty property in ValidationProperties)
                {
                    property.ClearErrors();
                }
            }
		}

		#endregion Shared Code

        #region IPropertyDirtyComponentView Members

        public IEventScopes EventScopes
        {
            get;
            protected set;
        }

        public Guid FrameworkModalEventScope
        {
            get;
            protected set;
        }

        public void PropertyDirty()
        {

            // The event carries the modal scope a subclass assigned through the protected setter,
            // has IsDirtyCheck set to 1, and goes to the process-wide aggregator instance.
            NavigationCollectionUpdateEventArgs eventArgs = new NavigationCollectionUpdateEventArgs(FrameworkModalEventScope);
            eventArgs.IsDirtyCheck = 1;
            EventAggregatorSingleton.Instance.EventAggregator.Publish(eventArgs);

        }

        #endregion
        #region
       
        /// <summary>
        /// Virtual so subclasses can report their own validation state; the base reports none.
        /// </summary>
        public virtual bool HasValidationErrors()
        {
            return false;
        }

        public bool HasBeenLoaded
        {
            get { return false; }
        }

        public virtual void SetFocus()
        { 
        }

        #endregion
    }
}
