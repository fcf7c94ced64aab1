/*
 * Keeps a local copy of the model's ADC-enabled flag along with its own dirty flag. Whenever the
 * model raises ModelChanged, the copy is refreshed and the change is passed on through
 * ViewModelChanged. The view edits the copy, and saving only clears the dirty flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public class DefaultAdcEnabledViewModel : IAdcEnabledViewModel
    {
        private IAutomaticDeviceConfiguration m_model;
        private bool m_isDirty;
        private bool m_adcEnabled;
        private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent<EventArgs>();

        public DefaultAdcEnabledViewModel(IAutomaticDeviceConfiguration model)
        {
            m_model = model;
            m_model.ModelChanged += new EventHandler<EventArgs>(ModelChangedAction);
        }

        private void ModelChangedAction(object sender, EventArgs e)
        {
            // The refresh comes before the notification so ViewModelChanged listeners read the new
            // value; the refresh does not clear m_isDirty.
            RetrieveFromModel();
            m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
        }

        public bool IsAdcEnabled
        {
            get
            {
                return m_adcEnabled;
            }
            set
            {
                // Assigning the current value leaves the dirty flag unchanged; for example,
                // setting true when the flag is already true stays clean.
                if (m_adcEnabled != value)
                {
                    m_adcEnabled = value;
                    m_isDirty = true;
                }
            }
        }

        public void RetrieveFromModel()
        {
            m_adcEnabled = m_model.IsAdcEnabled;
        }

        public void UpdateToModel()
        {
            // Only the dirty flag is reset; m_model is not touched, and IsDirty reports false
            // until IsAdcEnabled next changes value.
            m_isDirty = false;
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

        public static IComponentViewModel BuildAdcEnabledViewModel(ModelRepository repository)
        {
            return repository.CreateNewComponentViewModel<IAutomaticDeviceConfiguration>(model => new DefaultAdcEnabledViewModel(model));
        }

        public event EventHandler<EventArgs> ViewModelChanged
        {
            add { m_viewModelChangedEventArgs.Add(value); }
            remove { m_viewModelChangedEventArgs.Remove(value); }
        }
    }
}
