using System.ComponentModel;

namespace ModuleProfileToolBase
{
    /// <summary>
    /// Base of the tool's view models: property-change notice, and per-property error text for
    /// WPF binding validation through IDataErrorInfo, which a view model gives by overriding
    /// GetValidationError.
    /// </summary>
    public abstract class ObservableObject : INotifyPropertyChanged, IDataErrorInfo
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public string Error
        {
            get { return null; }
        }

        public string this[string columnName]
        {
            get { return this.GetValidationError(columnName); }
        }

        /// <summary>An empty string or null means the property is valid.</summary>
        protected virtual string GetValidationError(string propertyName)
        {
            return null;
        }
    }
}
