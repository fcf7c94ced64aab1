namespace ZalveLia.ObviFen.Control
{
    using System;
    using System.Linq;
    using ZalveLia.Acf;
    using DimensionRow = ZalveLia.ObviFen.ProjectStructure.DimensionRow;


    /// <summary>
    /// Represents an ZalveLia 5 dimension.
    /// </summary>
    public class Isa5SymbolDimension :
        AcfElement,
        IIsa5SymbolDimension,
        IIsa5DatabaseWrapper
    {
        #region Private members

        private DimensionRow _row;
        private Isa5ArrayDimensionProxy _proxy;
        /// <summary>
        /// Cached bounds returned when the element is abandoned and the row can no longer be read.
        /// </summary>
        private long _lower;
        private long _upper;

        private AcfElementStatus _status = Isa5Element.DefaultStatus;

        #endregion

        #region Proxy

        /// <summary>
        /// Gets the proxy.
        /// </summary>
        /// <returns></returns>
        public Isa5ArrayDimensionProxy GetProxy()
        {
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

        internal void SetRow(DimensionRow row)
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
        internal DimensionRow GetRow()
        {
            return _row;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:ZalveLia.Acf.AcfElement"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Dropping the row reference on any dispose; later reads of the row-backed properties
            // then fail.
            _row = null;

            base.Dispose(disposing);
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
            // Setting the same parent again does nothing, so the row is not relinked or re-added.
            if (newParent == Parent)
            {
                return;
            }

            if (newParent == null)
            {
                // Detaching expects the current parent to be an anonymous symbol array type; any
                // other parent yields a null remover and the call throws.
                Action<IAcfElement> ownerRemover = GetOwnerRemovers(Parent);
                ownerRemover(Parent);
            }
            else
            {
                Action<IAcfElement> ownerSetter = GetOwnerSetters(newParent);

                if (ownerSetter == null)
                {
                    // Only an anonymous symbol array type may own this dimension; the base parent
                    // is left unchanged on refusal.
                    throw new ArgumentException("Invalid hierarchy", "newParent");
                }

                ownerSetter(newParent);
            }

            // The base parent is recorded only after the row is linked or deleted, keeping the
            // element and the row in step.
            base.SetParentCore(newParent);
        }

        private Action<IAcfElement> GetOwnerSetters(IAcfElement owner)
        {
            if (owner is Isa5AnonymousSymbolArrayType)
            {
                // symbol type is only member of project that attaches to symbol arrays
                return element => AttachToSymbolArrayType((Isa5AnonymousSymbolArrayType)element);
            }

            return null;
        }

        private Action<IAcfElement> GetOwnerRemovers(IAcfElement owner)
        {
            if (owner is Isa5AnonymousSymbolArrayType)
            {
                // symbol type is only member of project that attaches to symbol arrays
                return element => DetachFromSymbolArrayType();
            }

            return null;
        }

        private void AttachToSymbolArrayType(Isa5AnonymousSymbolArrayType arrayType)
        {
            // attach to database if not already done so
            ProjectStructure database = ((ZalveLia.ObviFen.IIsa5DatabaseWrapper)arrayType.Symbol).GetDatabase();

            DimensionRow row = GetRow();

            // The typed parent row is set on every attach, also moving a row already in the table
            // to the new symbol.
            row.SymbolsRow = arrayType.Symbol.GetRow();

            // Adding a row the table already holds would throw, so a relinked row stops here.
            if (database.Dimension.Contains(row))
            {
                return;
            }

            // add directly to database element owner
            database.Dimension.AddDimensionRow(row);
        }

        private void DetachFromSymbolArrayType()
        {
            // The symbol reference is cleared before the row is deleted.
            _row.SetRefSymbolsNull();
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
                // An abandoned element keeps returning its last read bound rather than touching a
                // possibly deleted row.
                if ((Status & AcfElementStatus.Deleted) != AcfElementStatus.Deleted && !GetRow().IsStartNull())
                    _lower = GetRow().Start;
                return _lower;
            }
            set
            {
                lock (SyncRoot)
                {
                    // Bounds are stored as 32-bit integers; values outside that range throw
                    // OverflowException before the row changes.
                    int newLower = Convert.ToInt32(value);

                    // An unchanged value raises no change notifications.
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
                if ((Status & AcfElementStatus.Deleted) != AcfElementStatus.Deleted && !GetRow().IsEndNull())
                    _upper = GetRow().End;
                return _upper;
            }
            set
            {
                lock (SyncRoot)
                {
                    // Same 32-bit limit as Lower.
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
        /// Gets or sets the unique identifier of this element.
        /// </summary>
        public Guid Guid
        {
            get { return _row.s_GUID; }
            set
            {
                _row.s_GUID = value;
            }
        }


        /// <summary>
        /// Gets or sets the order within a dimension container.
        /// </summary>
        public int Order
        {
            get
            {
                // As in the other dimension wrappers, a null order is mapped to 0.
                return _row.IsOrderNull() ? 0 : _row.Order;
            }
            set
            {
                _row.Order = value;
            }
        }

        #region IIsa5DatabaseWrapper Implementation

        ProjectStructure ZalveLia.ObviFen.IIsa5DatabaseWrapper.GetDatabase()
        {
            // The database is reached through the row's table, so the row must already be in a
            // project dataset.
            lock (SyncRoot)
                return (ProjectStructure)_row.Table.DataSet;
        }

        #endregion
    }
}
