using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// INotifyPropertyChanged implementation using WeakEvent.
    /// </summary>
    public class NotifyPropertyChanged : INotifyPropertyChanged
    {
        /// <summary>
        /// Creates or removes a listener to the property changed event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // The handler is wrapped in a new delegate that points at the caller's handler, so the
            // weak event holds that wrapper rather than the subscriber's own delegate.
            add { m_propertyChanged.Add(new EventHandler<PropertyChangedEventArgs>(value.Invoke)); }
            // Removal builds a fresh wrapper around the same handler; it relies on delegate
            // equality comparing target and method, so it matches the wrapper made in add.
            remove { m_propertyChanged.Remove(new EventHandler<PropertyChangedEventArgs>(value.Invoke)); }
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="property">The property name that has changed.</param>
        public void RaisePropertyChanged([CallerMemberName]string property = "") =>
            OnPropertyChanged(this, new PropertyChangedEventArgs(property));

        /// <summary>
        /// Invokes the property changed event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event args.</param>
        protected virtual void OnPropertyChanged(Object sender, PropertyChangedEventArgs e) =>
            m_propertyChanged.Invoke(sender, e);

        /// <summary>
        /// The event invoker for the property changed event.
        /// </summary>
        private WeakEvent<PropertyChangedEventArgs> m_propertyChanged = new WeakEvent<PropertyChangedEventArgs>();
    }
}
