using System;
using System.ComponentModel;
using System.Diagnostics;

namespace SdCardUtilityToolBase
{
    /// <summary>
    /// A base class that implements INotifyPropertyChanged.
    /// </summary>
    [Serializable]
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        /// <summary>
        /// OnPropertyChanged event handler.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// OnPropertyChanged event
        /// </summary>
        /// <param name="e">e</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying to a local through ?. avoids a race with a handler being removed between the
            // check and the call.
            this.PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Raise PropertyChanged for propertyName.
        /// </summary>
        /// <param name="propertyName">propertyName</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raise PropertyChanged for propertyName.
        /// </summary>
        /// <param name="propertyName">propertyName</param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            // Bypasses OnPropertyChanged, so overrides of it are not called for changes raised
            // this way.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        
        /// <summary>
        /// Warns the developer if this object does not have
        ///    a public property with the specified name. Calls to this 
        ///    method are removed in a Release build.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        private void VerifyPropertyName(string propertyName)
        {
            // Only compiled into DEBUG builds; nothing in the shown code calls it.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                Debug.Fail("Invalid property name: " + propertyName);
            }
        }
    }
}
