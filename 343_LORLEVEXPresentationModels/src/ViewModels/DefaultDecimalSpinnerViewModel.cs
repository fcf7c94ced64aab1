/*
 * Holds a spinner's integer value, bounds, enabled flag and rules, and fires ViewModelChanged
 * through a weak event whenever Value or IsEnabled is assigned.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public class DefaultDecimalSpinnerViewModel : IDefaultDecimalSpinnerViewModel
    {
        private bool m_isEnabled;

        private int m_value;
        public int Value
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
                // This fires on every assignment, including one that repeats the current value.
                // Minimum and Maximum are not enforced here, so a value of 150 with Maximum 100 is
                // stored as is.
                m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsEnabled
        {
            get 
            {
                return m_isEnabled;
            }
            set
            {
                m_isEnabled = value;                
                m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
            }
        }

        public int Maximum { get; set; }

        public int Minimum { get; set; }

        public IEnumerable<IValidationRule> Rules { get; set; }
        private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent<EventArgs>();
        public event EventHandler<EventArgs> ViewModelChanged 
        {
            add {m_viewModelChangedEventArgs.Add(value);}
            remove { m_viewModelChangedEventArgs.Remove(value);}
        }
    }
}
