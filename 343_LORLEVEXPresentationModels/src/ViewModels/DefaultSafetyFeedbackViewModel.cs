/*
 * Presents a safety feedback model's device list and selected device, and disables the choice
 * while the controller is online. Setting SelectedDevice writes straight to the model, sets a
 * dirty flag that nothing here clears, and raises notifications for SelectedDevice and IsDirty.
 * Model changes are forwarded only for SelectedDevice and IsControllerOnline, the latter under the
 * derived name IsFeedbackOptionsEnabled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public class DefaultSafetyFeedbackViewModel : NotifyPropertyChanged, ISafetyFeedbackViewModel
    {
        private bool m_isDirty;
        private ISafetyFeedback m_model;

        public ObservableCollection<ISafetyFeedbackDevice> FeedbackOptions
        {
            get { return m_model.Devices; }

        }

        public ISafetyFeedbackDevice SelectedDevice
        {
            get
            {
                return m_model.SelectedDevice;
            }

            // There is no equality check, so assigning the device that is already selected still
            // marks the view model dirty and raises both notifications.
            set
            {
                m_model.SelectedDevice = value;
                RaisePropertyChanged("SelectedDevice");
                m_isDirty = true;
                RaisePropertyChanged("IsDirty");
            }
        }

        public bool IsFeedbackOptionsEnabled
        {
            // The value is inverted: the options are editable only while the model reports the
            // controller offline.
            get { return !m_model.IsControllerOnline; }
        }

        private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent<EventArgs>();

        #region Constructor

        public DefaultSafetyFeedbackViewModel(ISafetyFeedback model)
        {
            m_model = model;
            m_model.PropertyChanged += ModelChanged;
        }

        /// <summary>
        /// Maps model names to view-model names. IsControllerOnline is raised as
        /// IsFeedbackOptionsEnabled because that property is computed from it, and other names
        /// raise nothing.
        /// </summary>
        private void ModelChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("SelectedDevice"))
            {
                RaisePropertyChanged("SelectedDevice");
            }

            if (e.PropertyName.Equals("IsControllerOnline"))
            {
                RaisePropertyChanged("IsFeedbackOptionsEnabled");
            }
        }

        #endregion

        public static IComponentViewModel BuildSafetyFeedbackViewModel(ModelRepository repo)
        {
            return repo.CreateNewComponentViewModel<ISafetyFeedback>(model => new DefaultSafetyFeedbackViewModel(model));
        }

        public bool IsDirty()
        {
            return m_isDirty;
        }

        public IEnumerable<IValidationRule> Rules
        {
            get
            {
                return m_model.Rules;
            }
        }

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
    }
}
