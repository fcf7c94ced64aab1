/*
 * Presents an IAcfVariable as a function block field, forwarding name, comment, alias and data
 * type to the wrapped variable. The constructor subscribes to the variable's PropertyChanged event
 * and Dispose unsubscribes, so for the adapter's lifetime every change reported by the variable is
 * raised again with the adapter as its source.
 */
using System;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5FunctionBlockFieldAdapter : AcfSymbolicElement, IIsa5FunctionBlockField
    {
        private readonly IAcfVariable _variable;

        /// <summary>
        /// The variable must be non-null, because the handler is attached to it at once; the
        /// subscription is removed again in Dispose.
        /// </summary>
        public Isa5FunctionBlockFieldAdapter(IAcfVariable variable)
        {
            _variable = variable;
            variable.PropertyChanged += OnVariablePropertyChanged;
        }

        public IAcfVariable AdapteeVariable
        {
            get
            {
                return _variable;
            }
        }

        /// <summary>
        /// Reads give an empty string when the variable is not an IAcfAlias, and writes to such a
        /// variable are dropped.
        /// </summary>
        public string Alias
        {
            get
            {
                if (_variable is IAcfAlias)
                {
                    return ((IAcfAlias)_variable).Alias;
                }
                return string.Empty;
            }
            set
            {
                IAcfAlias alias = _variable as IAcfAlias;
                if (alias != null)
                {
                    alias.Alias = value;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _variable != null)
            {
                _variable.PropertyChanged -= OnVariablePropertyChanged;
            }

            base.Dispose(disposing);
        }

        protected override void SetNameCore(string newName)
        {
            _variable.Name = newName;
        }

        protected override string GetNameCore()
        {
            return _variable.Name;
        }

        protected override string GetCommentCore()
        {
            return _variable.Comment;
        }

        /// <summary>
        /// Lets callers reach the wrapped variable through the service lookup; any other service
        /// type goes to the base implementation.
        /// </summary>
        protected override object GetServiceCustomCore(Type serviceType)
        {
            if (serviceType == typeof (IAcfVariable))
            {
                return AdapteeVariable;
            }

            return base.GetServiceCustomCore(serviceType);
        }

        public int Index
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetIndex();
                }
            }
        }

        /// <summary>
        /// A field's index is its position in the parent's Fields collection; when the parent is
        /// not an IAcfFieldCollectionProvider, including when there is no parent, the index is 0.
        /// </summary>
        private int GetIndex()
        {
            if (!(Parent is IAcfFieldCollectionProvider))
            {
                return 0;
            }

            var fields = ((IAcfFieldCollectionProvider)Parent).Fields;
            return fields.IndexOf(this);
        }

        /// <summary>
        /// Both accessors cast the variable directly to IAcfTypedElement, so a variable without
        /// that interface throws InvalidCastException here.
        /// </summary>
        public IAcfDataType DataType
        {
            get
            {
                lock (SyncRoot)
                {
                    return ((IAcfTypedElement)_variable).DataType;
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    SetDataType(value);
                }

                // Pending notifications are sent after the lock is released, so handlers never run
                // while SyncRoot is held.
                NotifyPropertiesChanged();
            }
        }

        private void SetDataType(IAcfDataType dataType)
        {
            // Assigning the type the variable already has writes nothing and queues no DataType
            // notification.
            if(((IAcfTypedElement)_variable).DataType == dataType)
            {
                return;
            }
            ((IAcfTypedElement)_variable).DataType = dataType;
            DeferPropertyChanged("DataType");
        }

        private void OnVariablePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only events raised by the wrapped variable itself are passed on, under the same
            // property name.
            if (ReferenceEquals(sender, _variable))
            {
                NotifyPropertyChangedCore(this, e.PropertyName);
            }
        }
    }
}
