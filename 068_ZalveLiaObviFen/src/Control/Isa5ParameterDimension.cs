namespace ZalveLia.ObviFen.Control
{
    using System;
    using System.Linq;
    using ZalveLia.Acf;
    using FFB_parameters_dimensionRow = ZalveLia.ObviFen.ProjectStructure.FFB_parameters_dimensionRow;
    
    /// <summary>
    /// Represents an ZalveLia 5 parameter array dimension wrapper element.
    /// </summary>
    public sealed class Isa5ParameterDimension :
        AcfElement,
        ZalveLia.ObviFen.Control.Iec61131.IIsa5ParameterDimension,
        IIsa5DatabaseWrapper
    {
        #region Private members

        /// <summary>
        /// The wrapped row is the only store for range, order and owner; every property reads and
        /// writes through it.
        /// </summary>
        private FFB_parameters_dimensionRow _row;
        private Isa5ArrayDimensionProxy _proxy;
        /// <summary>
        /// Last bounds read from the row, returned unchanged once the element is abandoned or the
        /// row field is null.
        /// </summary>
        private long _lower;
        private long _upper;

        private AcfElementStatus _status = Isa5Element.DefaultStatus;

        #endregion

        internal void SetRow(FFB_parameters_dimensionRow row)
        {
            lock (SyncRoot)
            {
                _row = row;
            }
        }

        /// <summary>
        /// Gets the owned dimension.
        /// </summary>
        /// <returns></returns>
        internal FFB_parameters_dimensionRow GetRow()
        {
            return _row;
        }

        #region IAcfPart IImplementation

        /// <summary>
        /// Sets the element's parent.
        /// </summary>
        /// <param name="newParent">The new parent.</param>
        /// <exception cref="System.ArgumentException">
        /// When the parent cannot be attached.
        /// </exception>
        protected override void SetParentCore(IAcfElement newParent)
        {
            // Re-attaching to the same parent is a no-op, so the row is not re-linked or re-added.
            if (newParent == Parent)
            {
                return;
            }

            if (newParent == null)
            {
                // Detaching assumes the current parent is an anonymous parameter array type; for
                // any other parent the remover is null and the call throws.
                Action<IAcfElement> ownerRemover = GetOwnerRemovers(Parent);
                ownerRemover(Parent);
            }
            else
            {
                Action<IAcfElement> ownerSetter = GetOwnerSetters(newParent);

                if (ownerSetter == null)
                {
                    // Only an anonymous parameter array type may own this dimension; any other
                    // parent is refused before the base class records it.
                    throw new ArgumentException("Invalid hierarchy", "newParent");
                }

                ownerSetter(newParent);
            }

            // The base parent is set only after the row was linked or deleted, so a failed attach
            // leaves the old parent in place.
            base.SetParentCore(newParent);
        }

        private Action<IAcfElement> GetOwnerSetters(IAcfElement owner)
        {
            if (owner is Isa5AnonymousParameterArrayType)
            {
                return element => AttachToParameterArrayType((Isa5AnonymousParameterArrayType)element);
            }

            return null;
        }

        private Action<IAcfElement> GetOwnerRemovers(IAcfElement owner)
        {
            if (owner is Isa5AnonymousParameterArrayType)
            {
                return element => DetachFromParameterArrayType();
            }

            return null;
        }

        private void AttachToParameterArrayType(Isa5AnonymousParameterArrayType arrayType)
        {
            // attach to database if not already done so
            ProjectStructure database = ((ZalveLia.ObviFen.IIsa5DatabaseWrapper)arrayType.Parameter).GetDatabase();

            FFB_parameters_dimensionRow row = GetRow();

            // get ref to parameter
            if (row.IsRefParameterNull() ||
                row.RefParameter != arrayType.Parameter.GetRow().RefParameter)
            {
                row.RefParameter = arrayType.Parameter.GetRow().RefParameter;
            }

            // if database already owns this dimension then return
            if (database.FFB_parameters_dimension.Contains(row))
            {
                return;
            }

            // add directly to database element owner
            database.FFB_parameters_dimension.AddFFB_parameters_dimensionRow(row);
        }

        private void DetachFromParameterArrayType()
        {
            // The reference is cleared before deletion so the deleted row no longer points at the
            // parameter.
            _row.SetRefParameterNull();
            _row.Delete();
        }

        #endregion

        /// <summary>
        /// Gets current status.
        /// </summary>
        /// <returns>The element's status.</returns>
        protected override AcfElementStatus GetStatusCore()
        {
            return ZalveLia.ObviFen.Isa5RowWrapper.UpdateStatus(_row, ref _status);
        }

        /// <summary>
        /// Represents the lower value of the range.  It can either represent the index of
        /// arrays or the value of enumerated types.
        /// </summary>
        public long Lower
        {
            get
            {
                // Once abandoned, the row may be deleted and unreadable, so the last cached value
                // is returned instead.
                if ((Status & AcfElementStatus.Deleted) != AcfElementStatus.Deleted && !_row.IsStartNull())
                    _lower = _row.Start;
                return _lower;
            }
            set
            {
                lock (SyncRoot)
                {
                    // The row stores 32-bit bounds; Convert.ToInt32 throws OverflowException for
                    // values outside that range, leaving the row unchanged.
                    int newLower = Convert.ToInt32(value);

                    // Writing an equal value is skipped so no change notifications are raised for
                    // it.
                    if (!_row.IsStartNull() && newLower == _row.Start)
                        return;

                    NotifyPropertyChanging("Lower");

                    _row.Start = newLower;

                    NotifyPropertyChanged("Lower");
                }
            }
        }


        /// <summary>
        /// Represents the upper value of the range.  It can either represent the index of
        /// arrays or the value of enumerated types.
        /// </summary>
        public long Upper
        {
            get
            {
                if ((Status & AcfElementStatus.Deleted) != AcfElementStatus.Deleted && !_row.IsEndNull())
                    _upper = _row.End;
                return _upper;
            }
            set
            {
                lock (SyncRoot)
                {
                    // Same 32-bit limit as Lower; an out-of-range value throws before any
                    // notification.
                    int newUpper = Convert.ToInt32(value);

                    if (!_row.IsEndNull() && newUpper == _row.End)
                        return;

                    NotifyPropertyChanging("Upper");

                    _row.End = newUpper;

                    NotifyPropertyChanged("Upper");
                }
            }
        }


        /// <summary>
        /// Gets or sets the order within a dimension container.
        /// </summary>
        public int Order
        {
            get
            {
                // A null order reads as 0, so unordered dimensions sort first.
                if (_row.IsOrderNull())
                {
                    return 0;
                }

                return _row.Order;
            }
            set
            {
                _row.Order = value;
            }
        }

        #region IIsa5DatabaseWrapper Implementation

        ProjectStructure ZalveLia.ObviFen.IIsa5DatabaseWrapper.GetDatabase()
        {
            // The owning database is found through the row's table, so the row must already belong
            // to a table in a project dataset.
            lock (SyncRoot)
                return (ProjectStructure)_row.Table.DataSet;
        }

        #endregion

        #region Proxy

        /// <summary>
        /// Gets the proxy.
        /// </summary>
        /// <returns></returns>
        public Isa5ArrayDimensionProxy GetProxy()
        {
            // The proxy is created on first request and reused after that, unless replaced through
            // SetProxy.
            return _proxy ?? InitializeProxy();
        }

        /// <summary>
        /// Sets the proxy.
        /// </summary>
        /// <param name="proxy">The proxy.</param>
        public void SetProxy(Isa5ArrayDimensionProxy proxy)
        {
            _proxy = proxy;
        }

        /// <summary>
        /// Initializes the proxy.
        /// </summary>
        /// <returns></returns>
        private Isa5ArrayDimensionProxy InitializeProxy()
        {
            _proxy = new Isa5ArrayDimensionProxy();
            _proxy.SetArrayDimension(this);

            return _proxy;
        }
        #endregion
    }
}
