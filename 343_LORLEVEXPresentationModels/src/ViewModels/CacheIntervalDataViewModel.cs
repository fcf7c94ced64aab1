/*
 * Holds a snapshot of an interval view model's value, bounds, precision limits and validation
 * rules, copied once in the constructor, so edits to Interval stay on this object and are not
 * written back to the source. The model-sync calls do nothing and IsDirty reports false, so a host
 * that checks dirtiness never treats this object as changed.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public class CacheIntervalDataViewModel : NotifyPropertyChanged, IIntervalDataViewModel
    {
        private double? m_interval;
        public double? Interval
        {
            get
            {
                return m_interval;
            }
            set
            {
                if (m_interval != value)
                {
                    m_interval = value;
                }
                // The notification is raised on every set, even when the value equals the current
                // one, so bindings re-read Interval on each assignment.
                RaisePropertyChanged("Interval");
            }
        }

        private double m_maxInterval;
        public double MaxInterval { get { return m_maxInterval; } }

        private double m_minInterval;
        public double MinInterval { get { return m_minInterval; } }

        private ushort m_minimumPrecision;
        public ushort MinimumPrecision { get { return m_minimumPrecision; } }

        private ushort m_maximumPrecision;
        public ushort MaximumPrecision { get { return m_maximumPrecision; } }

        public bool HasValidationErrors { get; set; }
        
        private IEnumerable<IValidationRule> m_rules;

        public CacheIntervalDataViewModel(IIntervalDataViewModel model)
        {
            // Assigning through the property rather than the field also raises the Interval
            // notification during construction.
            Interval = model.Interval;
            // The source's Rules reference is kept rather than copied, so later changes to that
            // collection show through here.
            m_rules = model.Rules;
            m_maximumPrecision = model.MaximumPrecision;
            m_maxInterval = model.MaxInterval;
            m_minimumPrecision = model.MinimumPrecision;
            m_minInterval = model.MinInterval;
        }

        public void RetrieveFromModel()
        {            
        }

        public void UpdateToModel()
        {
            //Nothing to do.
        }

        public bool IsDirty()
        {
            return false;
        }

        public IEnumerable<IValidationRule> Rules
        {
            get { return m_rules; }
        }

        private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent<EventArgs>();
        public event EventHandler<EventArgs> ViewModelChanged
        {
            add { m_viewModelChangedEventArgs.Add(value); }
            remove { m_viewModelChangedEventArgs.Remove(value); }
        }
    }
}
