/*
 * Exposes, as a bindable Error property, the first validation error that an INotifyDataErrorInfo
 * object reports for one named property. Changing WrappedObject moves the ErrorsChanged
 * subscription from the old object to the new one. Changing either WrappedObject or PropertyName
 * recomputes Error at once, so the two can be set in any order. WinFormsErrorInfo pairs an error
 * object with an ErrorType and prints as that error.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace LORLEVEX.Utilities.WPF {
    public class WinFormsErrorInfo {
        public WinFormsErrorInfo(object error, ErrorType errorType) {
            Error = error;
            ErrorType = errorType;
        }

        public ErrorType ErrorType { get; }
        public object Error { get; }

        public override string ToString() {
            // Returns null rather than throwing when Error is null.
            return Error?.ToString();
        }
    }

    public class DataErrorPropertyConverter : DependencyObject {
        public static readonly DependencyProperty WrappedObjectProperty =
                        DependencyProperty.Register(
            "WrappedObject",
            typeof(INotifyDataErrorInfo),
            typeof(DataErrorPropertyConverter),
            new PropertyMetadata(null, OnWrappedObjectChanged));

        public INotifyDataErrorInfo WrappedObject {
            get { return (INotifyDataErrorInfo)GetValue(WrappedObjectProperty); }
            set { SetValue(WrappedObjectProperty, value); }
        }

        private static void OnWrappedObjectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ((DataErrorPropertyConverter)d).OnWrappedObjectChanged(
                                                                    (INotifyDataErrorInfo)e.OldValue,
                                                                    (INotifyDataErrorInfo)e.NewValue);
        }

        protected virtual void OnWrappedObjectChanged(INotifyDataErrorInfo oldValue, INotifyDataErrorInfo newValue) {
            if (oldValue.IsNotNull()) oldValue.ErrorsChanged -= ObjectErrorChanged;
            if (newValue.IsNotNull()) newValue.ErrorsChanged += ObjectErrorChanged;
            // Recomputes right away because the new object may already hold errors before it
            // raises any ErrorsChanged; passing the current PropertyName lets the call pass the
            // name filter.
            ObjectErrorChanged(newValue, new DataErrorsChangedEventArgs(PropertyName));
        }

        public static readonly DependencyProperty PropertyNameProperty =
                        DependencyProperty.Register(
            "PropertyName",
            typeof(string),
            typeof(DataErrorPropertyConverter),
            new PropertyMetadata(null, OnPropertyNameChanged));

        public string PropertyName {
            get { return (string)GetValue(PropertyNameProperty); }
            set { SetValue(PropertyNameProperty, value); }
        }

        private static void OnPropertyNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ((DataErrorPropertyConverter)d).OnPropertyNameChanged((string)e.OldValue, (string)e.NewValue);
        }

        protected virtual void OnPropertyNameChanged(string oldValue, string newValue) {
            ObjectErrorChanged(WrappedObject, new DataErrorsChangedEventArgs(PropertyName));
        }

        /// <summary>
        /// The key stays private, so Error can only be written from inside this class; bindings see
        /// it as read-only through ErrorProperty.
        /// </summary>
        private static readonly DependencyPropertyKey ErrorPropertyKey =
        DependencyProperty.RegisterReadOnly(
                        "Error",
                        typeof(object),
                        typeof(DataErrorPropertyConverter),
                        new UIPropertyMetadata(null));

        public static readonly DependencyProperty ErrorProperty = ErrorPropertyKey.DependencyProperty;

        public object Error => GetValue(ErrorProperty);

        private void ObjectErrorChanged(object sender, DataErrorsChangedEventArgs e) {
            // Ignores events from an object that is no longer wrapped and changes to other
            // properties, so only the current object and property update Error.
            if (sender.RefNotEquals(WrappedObject)) return;
            if (e.PropertyName != PropertyName) return;

            // Takes only the first entry that GetErrors yields; the null-conditional chain leaves
            // Error null when nothing is wrapped, when GetErrors returns null or when the sequence
            // is empty.
            SetValue(ErrorPropertyKey, WrappedObject?.GetErrors(PropertyName)?.Cast<object>().FirstOrDefault());
        }
    }
}
