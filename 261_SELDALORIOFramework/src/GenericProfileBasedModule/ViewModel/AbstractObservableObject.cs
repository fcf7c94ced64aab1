/*
 * Base for view models: it raises PropertyChanged notifications and answers IDataErrorInfo queries
 * by routing each column name to an overridable GetValidationError.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;

namespace SELDALOR.IOFramework.GenericProfileBasedModule.ViewModel
{
    [Serializable]
    public abstract class AbstractObservableObject : INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// Handlers are not serialized, so serializing a view model does not pull its subscribers
        /// in.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        protected void RaisePropertyChanged(String propertyName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Because of Conditional("DEBUG"), calls to this method are removed at compile time unless
        /// DEBUG is defined.
        /// </summary>
        [Conditional("DEBUG"), DebuggerStepThrough]
        public void VerifyPropertyName(String propertyName)
        {
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this)[propertyName];
        }

        #region IDataErrorInfo

        /// <summary>
        /// Object-level error is always null; validation is per property only.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        //
        //  This property is implemented for ErrorStatus field of individual property
        //  Get the updated Error message for column name
        //
        public string this[string columnName]
        {
            get { return GetValidationError(columnName); }
        }

        //
        //  To be re-written by the child class.
        //
        protected virtual string GetValidationError(string propertyName)
        {
            // Returning null means the property has no validation error.
            return null;
        }
        #endregion
    }
}
