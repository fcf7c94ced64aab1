using System.Collections.Generic;
using System.ComponentModel;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>FilterDropDownData is used internally by FilterDropDown controls.</summary>
    internal class FilterDropDownData: INotifyPropertyChanged
    {
        /// <summary>Gets the owner.</summary>
        public FilterDropDown Owner { get; private set; }
        /// <summary>The text found in the FilterDropDown.</summary>
        private string m_text = string.Empty;

        /// <summary>Initializes a new instance of the <see cref="FilterDropDownData"/> class.</summary>
        /// <param name="owner">The owner of the data.</param>
        public FilterDropDownData(FilterDropDown owner)
        {
            Owner = owner;
        }

        /// <summary>Gets or sets the FilterDropDown's Text property.</summary>
        public string Text
        {
            get { return m_text; }
            // The change is raised on every set, even when the text is the same.
            set { m_text = value; OnPropertiesChanged("Text"); }
        }

        /// <summary>Notifies subscribers of changes in properties of interest.</summary>
        /// <param name="properties">The properties which have changed.</param>
        protected virtual void OnPropertiesChanged(IEnumerable<string> properties)
        {
            // The handler is copied to a local first, so a subscriber removed after the null check
            // cannot cause a null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler == null)
                return;
            foreach (var property in properties)
                handler(this, new PropertyChangedEventArgs(property));
        }

        /// <summary>Notifies subscribers of changes in the given properties.</summary>
        protected void OnPropertiesChanged(params string[] properties)
        {
            // The cast selects the IEnumerable overload. Without it, this call would bind to
            // itself and recurse.
            OnPropertiesChanged((IEnumerable<string>)properties);
        }
        
        /// <summary>Occurs when a property value changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
