namespace ZalveLia.ObviFen.Control
{
    using System;
    using System.Linq;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using Array_type_dimensionRow = ZalveLia.ObviFen.ProjectStructure.Array_type_dimensionRow;

    /// <summary>
    /// Represents an ZalveLia 5 dimension.
    /// </summary>
    public sealed class Isa5ArrayDimension :
        AcfElement,
        IIsa5ArrayDimension,
        IIsa5DatabaseWrapper
    {
        #region Private members

        private Array_type_dimensionRow _row;
        private Isa5ArrayDimensionProxy _proxy;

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

        internal void SetRow(Array_type_dimensionRow row)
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
        internal Array_type_dimensionRow GetRow()
        {
            return _row;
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

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:ZalveLia.Acf.AcfElement"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The row reference is cleared only on an explicit dispose, not from a finalizer.
            if (disposing)
            {
                _row = null;
            }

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
            // Reassigning the current parent is a no-op.
            if (newParent == Parent)
            {
                return;
            }

            if (newParent == null)
            {
                // Detaching assumes the current parent is a definition type; any other parent
                // yields a null remover and the call throws.
                Action<IAcfElement> ownerRemover = GetOwnerRemovers(Parent);
                ownerRemover(Parent);
            }
            else
            {
                Action<IAcfElement> ownerSetter = GetOwnerSetters(newParent);

                if (ownerSetter == null)
                {
                    // Only a definition type may own an array type dimension; other parents are
                    // refused before the base records them.
                    throw new ArgumentException("Invalid hierarchy", "newParent");
                }

                ownerSetter(newParent);
            }

            // The base parent is set only after the row was linked or removed, so a refused attach
            // leaves the hierarchy unchanged.
            base.SetParentCore(newParent);
        }

        /// <summary>
        /// Creates a new symbolic element table.
        /// </summary>
        /// <returns>An empty symbolic element table.</returns>
        public override IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            return new Isa5SymbolicElementTable(this);
        }

        private Action<IAcfElement> GetOwnerSetters(IAcfElement owner)
        {
            if (owner is Isa5DefinitionType)
            {
                return element => AttachToDefinitionType((Isa5DefinitionType)element);
            }

            return null;
        }

        private Action<IAcfElement> GetOwnerRemovers(IAcfElement owner)
        {
            if (owner is Isa5DefinitionType)
            {
                return element => DetachFromDefinitionType();
            }

            return null;
        }

        private void AttachToDefinitionType(Isa5DefinitionType arrayType)
        {
            // attach to database if not already done so
            ProjectStructure database = ((ZalveLia.ObviFen.IIsa5DatabaseWrapper)arrayType).GetDatabase();

            Array_type_dimensionRow row = GetRow(); // just for readability

            // The typed parent row is set on every attach, so a row already in the table is moved
            // to the new definition type.
            row.Definition_typeRow = arrayType.GetRow();

            // Adding a row already in the table would throw, so a relinked row stops here.
            if (database.Array_type_dimension.Contains(row))
            {
                return;
            }

            // add directly to database element owner
            database.Array_type_dimension.AddArray_type_dimensionRow(row);
        }

        private void DetachFromDefinitionType()
        {
            // Detaching twice, or after dispose, does nothing because the row is missing or
            // already deleted.
            if (_row == null || _row.RowState == System.Data.DataRowState.Deleted)
            {
                return;
            }

            // The definition type reference is cleared before the row is deleted.
            _row.SetRefDefTypeNull();
            _row.Delete();
        }

        #endregion

        #region IAcfArrayDimension Members

        /// <summary>
        /// Represents the lower value of the range.  It can either represent the index of
        /// arrays or the value of enumerated types.
        /// </summary>
        public long Lower
        {
            get
            {
                // Without a live row in a table the bound reads as 0 rather than throwing.
                if (_row == null || _row.RowState == System.Data.DataRowState.Deleted || _row.RowState == System.Data.DataRowState.Detached)
                {
                    return 0;
                }

                if (_row.IsStartNull())
                {
                    return 0;
                }

                return _row.Start;
            }
            set
            {
                lock (SyncRoot)
                {
                    // Bounds are stored as 32-bit integers; values outside that range throw
                    // OverflowException and the row stays unchanged.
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
                // Without a live row in a table the bound reads as 0.
                if (_row == null || _row.RowState == System.Data.DataRowState.Deleted || _row.RowState == System.Data.DataRowState.Detached)
                {
                    return 0;
                }

                if (_row.IsEndNull())
                {
                    return 0;
                }

                return _row.End;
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
            get
            {
                // A missing or deleted row reads as the empty identifier.
                if (_row == null || _row.RowState == System.Data.DataRowState.Deleted)
                {
                    return Guid.Empty;
                }

                return _row.s_GUID;
            }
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
                // A missing or deleted row, or a null order, reads as 0.
                if (_row == null || _row.RowState == System.Data.DataRowState.Deleted)
                {
                    return 0;
                }
                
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
        #endregion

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
