namespace SELDALOR.InstructionLibrary.Context
{
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;

    /// <summary>
    /// Base class for observable objects
    /// </summary>
    [Serializable]
    public class ObservableObject : INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies the property changed.
        /// </summary>
        /// <param name="info">The info.</param>
        public void NotifyPropertyChanged(string info)
        {
            // No subscribers means nothing to raise.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Notifies the property changed.
        /// </summary>
        /// <typeparam name="T">Type of the property</typeparam>
        /// <param name="expr">The expr.</param>
        public void NotifyPropertyChanged<T>(Expression<Func<T>> expr)
        {
            // Nothing is raised when there are no subscribers, or when the expression body is not
            // a plain member access such as () => this.Name.
            if (this.PropertyChanged != null)
            {
                MemberExpression me = expr.Body as MemberExpression;
                if (me != null)
                    this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs(me.Member.Name));
            }
        }
    }
}
