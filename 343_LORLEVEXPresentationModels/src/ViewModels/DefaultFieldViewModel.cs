/*
 * Wraps an IFieldModel for a single selectable field. The item list, description and enabled state
 * read through to the model, and the model's property and error notifications are re-raised on
 * this view model under the same property names. A user selection writes the model, marks this
 * view model dirty and publishes a dirty-check event on the event aggregator, scoped to the Guid
 * given at construction. Focus is tracked locally, so SetFocus can tell a bound view to focus the
 * field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public class DefaultFieldViewModel : NotifyDataErrorInfo, IFieldViewModel, IFieldModel, IDirtyState, ISetFocus
    {
        private IFieldModel m_model;
        private Guid m_frameworkModalEventScope;
        /// <summary>
        /// Set by SelectedItem and never cleared within this class.
        /// </summary>
        private bool m_isDirty;
        private bool m_isFocused;

        public string Description
        {
            get { return m_model.Description; }
        }
        public IReadOnlyCollection<Datum<int>> Items
        {
            get { return m_model.Items; }
        }

        public Datum<int> SelectedItem
        {
            get
            {
                return m_model.SelectedItem;
            }
            set
            {
                // Don't let the binding set a null value.
                if (value.IsNull())
                    return;

                m_model.SelectedItem = value;
                
                // Mark this as dirty.
                m_isDirty = true;
                
                // Broadcast that the collection is dirty.
                PropertyDirty();
                
                // Tell the view that we have a new selected item.
                RaisePropertyChanged("SelectedItem");
            }
        }

        public bool IsEnabled
        {
            get { return m_model.IsEnabled; }
        }

        public bool IsFocused
        {
            get { return m_isFocused; }
            set
            {
                m_isFocused = value;
                // Notifies on every assignment, so calling SetFocus twice raises IsFocused twice
                // even though the value stays true.
                RaisePropertyChanged("IsFocused");
            }
        }
        public DefaultFieldViewModel(IFieldModel model, Guid frameworkModalEventScope)
        {
            m_model = model;
            m_frameworkModalEventScope = frameworkModalEventScope;
            // These handlers keep the view in step with model-side changes, including ones this
            // view model did not cause.
            model.PropertyChanged += Model_PropertyChanged;
            model.ErrorsChanged += Model_ErrorsChanged;
        }

        private void Model_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            // Only the first error reported for the property is passed on; when the model reports
            // none, FirstOrDefault gives null.
            base.UpdateError(e.PropertyName, m_model.GetErrors(e.PropertyName).Cast<object>().FirstOrDefault());
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }
        #region IDirtyState methods
        /// <summary>
        /// Is the object dirty?
        /// </summary>
        public bool IsDirty()
        {
            return m_isDirty;
        }
        #endregion

        #region ISetFocus methods
        public void SetFocus()
        {
            IsFocused = true;
        }
        #endregion

        #region public methods

        public void PropertyDirty()
        {
            // Update the dirty state of the containing collection ViewModel.
            var updateEventArgs = new NavigationCollectionUpdateEventArgs(m_frameworkModalEventScope) { IsDirtyCheck = 1 };
            EventAggregatorSingleton.Instance.EventAggregator.Publish(updateEventArgs);
        }
        #endregion
    }
}
