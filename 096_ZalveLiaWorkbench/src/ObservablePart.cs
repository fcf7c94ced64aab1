namespace ZalveLia.Workbench
{
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using Acf;

    /// <summary>
    /// This class must be used with Application settings in
    /// order to use property changed on carry and cross threads
    /// main api for inter-communication between parts.
    /// </summary>
    [Serializable]
    public class ObservablePart : IAcfPart, INotifyPropertyChanged
    {
        /// <summary>The part itself is the object to lock on (IAcfPart).</summary>
        public object SyncRoot { get { return this; } }

        /// <summary>
        /// property broadcast event handler.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies the subscribers of the property change.
        /// </summary>
        /// <param name="info">The info.</param>
        protected virtual void NotifyPropertyChanged(string info)
        {
            // Listeners see the raw name passed in; no check is made that a property with that
            // name exists.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Notifies the subscribers of the property change.
        /// </summary>
        /// <typeparam name="T">Type of T.</typeparam>
        /// <param name="expr">The expr.</param>
        protected virtual void NotifyPropertyChanged<T>(Expression<Func<T>> expr)
        {
            // Only a plain member access such as () => Name yields a name; any other lambda body
            // raises nothing.
            var body = expr.Body as MemberExpression;

            if (body != null)
            {
                NotifyPropertyChanged(body.Member.Name);
            }
        }
    }

    /// <summary>
    /// Helpers for reading property names from member expressions.
    /// </summary>
    public static class ObservablePartLinq
    {
        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="expr">The expr.</param>
        /// <returns>The name of the member the expression points to.</returns>
        public static string GetPropertyName<T, R>(this T source, Expression<Func<T, R>> expr)
        {
            // The cast throws InvalidCastException when the body is not a member access, for
            // example when a value-type member is boxed through a Convert node.
            var body = (MemberExpression)expr.Body;
            return body.Member.Name;
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        /// <param name="expr">The expr.</param>
        /// <returns>The name of the member the expression points to.</returns>
        public static string GetPropertyName<T, R>(Expression<Func<T, R>> expr)
        {
            var body = (MemberExpression)expr.Body;
            return body.Member.Name;
        }
    }
}
