namespace ZalveLia.ObviFen.Control
{
    using System;
    using System.Data;
    using System.Linq;

    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.ObviFen;
    using ZalveLia.ObviFen.FeatureMatrix;

    /// <summary>
    /// Represents the IODevice instance reference
    /// </summary>
    public class Isa5IoDeviceInstanceReference :
        AcfElement,
        IIsa5ComplexInstanceList,
        IIsa5DatabaseWrapper
    {
        private readonly ProjectStructure.ComplexInstanceListRow _row;
        private AcfElementStatus _status = Isa5Element.DefaultStatus;
        private IIsa5IODeviceInstance _simple;
        /// <summary>
        /// Guards lazy loading and resetting of _simple between the getter and the setter.
        /// </summary>
        private readonly object _simpleIODeviceInstanceSetLock = new object();

        /// <summary>
        /// Initializes a new instance of the Isa5IoDeviceInstanceReference
        /// </summary>
        ///
        /// <param name="complexRow">The Complex Instance List row from the database.</param>
        public Isa5IoDeviceInstanceReference(ProjectStructure.ComplexInstanceListRow complexRow)
        {
            if (complexRow == null)
            {
                throw new ArgumentNullException("complexRow");
            }
            _row = complexRow;
        }

        /// <summary>
        /// Gets the reference of the complex instance
        /// </summary>
        [Obsolete]
        public int RefCpxInstance
        {
            get
            {
                return !_row.IsRefCpxInstanceNull() ? _row.RefCpxInstance : 0;
            }
            set
            {
                _row.RefCpxInstance = value;
            }
        }

        /// <summary>
        /// Gets the reference of the simple instance
        /// </summary>
        [Obsolete]
        public int RefSpleInstance
        {
            get
            {
                return !_row.IsRefSpleInstanceNull() ? _row.RefSpleInstance : 0;
            }
            set
            {
                _row.RefSpleInstance = value;
            }
        }

        /// <summary>
        /// Gets the reference of the complex instance
        /// </summary>
        /// 
        /// <returns>Returns the reference of complex instance</returns>
        internal ProjectStructure.ComplexInstanceListRow GetRow()
        {
            return _row;
        }

        /// <summary>
        /// Sets the parent for this Isa5IoDeviceInstanceReference
        /// </summary>
        ///
        /// <param name="newParent">
        /// The new parent. This must be <see langword="null"/>or a IIsa5ResourceIODevice.
        /// </param>
        protected override void SetParentCore(IAcfElement newParent)
        {
            if (newParent == null)
            {
                Detach();
            }
            else
            {
                // A non-null parent must be an Isa5ResourceIODevice, otherwise the cast throws
                // InvalidCastException.
                AttachToResourceIoDevice((Isa5ResourceIODevice)newParent);
            }

            // Checked before base.SetParentCore so that Parent still holds the old parent; the
            // status becomes deleted only when an attached element is detached.
            if ((Parent != null) && (newParent == null))
            {
                Isa5RowWrapper.UpdateDeletedStatus(ref _status);
            }

            base.SetParentCore(newParent);
        }

        /// <summary>
        /// Gets whether this element is valid, read-only, and so forth.
        /// </summary>
        ///
        /// <returns>Status of the element</returns>
        protected override AcfElementStatus GetStatusCore()
        {
            _status = Isa5Element.FollowParentDenyAccesses(this, ref _status);
            return Isa5RowWrapper.UpdateStatus(_row, ref _status);
        }

        /// <summary>
        /// Attach the to device instance on the specified IODevice.
        /// </summary>
        ///
        /// <param name="resourceIoDevice">Isa5ResourceIODevice to attach the the IODeviceInstance to.</param>
        private void AttachToResourceIoDevice(Isa5ResourceIODevice resourceIoDevice)
        {
            // Only a detached row is added, so attaching again does not add the row twice.
            if (_row.RowState != DataRowState.Detached)
            {
                return;
            }

            ProjectStructure database = ((IIsa5DatabaseWrapper)resourceIoDevice).GetDatabase();
            // The complex reference is set before the row is added, so the added row already
            // points at its device.
            _row.RefCpxInstance = resourceIoDevice.GetRow().RefInstance;
            database.ComplexInstanceList.AddComplexInstanceListRow(_row);
        }

        /// <summary>
        /// Detach this Isa5IoDeviceInstanceReference from its parent Isa5ResourceIODevice. This will also delete the record from the database.
        /// </summary>
        private void Detach()
        {
            // Detaching twice is a no-op; Delete on an already-deleted row would throw.
            if (_row.RowState == DataRowState.Deleted)
            {
                return;
            }

            // The link is cleared before Delete because a deleted row's values cannot be changed.
            _row.SetRefCpxInstanceNull();
            _row.Delete();
        }

        #region IIsa5DatabaseWrapper Members

        /// <summary>
        /// Gets the kernel project database.
        /// </summary>
        ///
        /// <returns>The kernel project database</returns>
        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            return (ProjectStructure)this._row.Table.DataSet;
        }

        #endregion

        private void InitializeSimpleIoDeviceInstance()
        {
            // Stays null when the row has no simple reference or no live device row matches it.
            _simple = null;
            if (_row.IsRefSpleInstanceNull())
            {
                return;
            }

            ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();
            ProjectStructure.Instance_of_deviceRow instance = Enumerable.FirstOrDefault(database.Instance_of_device,
                delegate(ProjectStructure.Instance_of_deviceRow row)
                {
                    // Deleted rows are skipped because reading their columns would throw.
                    return (row.RowState != DataRowState.Deleted) && (row.RefInstance == _row.RefSpleInstance);
                });

            if (instance != null)
            {
                _simple = instance.GetWrapper();
            }
        }

        /// <summary>
        /// The instance of the SimpleIODevice.
        /// </summary>
        public IIsa5IODeviceInstance SimpleIoDeviceInstance
        {
            get
            {
                lock (_simpleIODeviceInstanceSetLock)
                {
                    if (_simple == null)
                    {
                        InitializeSimpleIoDeviceInstance();
                    }
                }
                // Read outside the lock, so a concurrent setter may leave this null; a later get
                // reloads it.
                return _simple;
            }
            set
            {
                if (ReferenceEquals(value, _simple))
                {
                    return;
                }

                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // A value without an IODevice is ignored silently and the row is left unchanged.
                if (value.IODevice == null)
                {
                    return;
                }

                if (value.IODevice.IsSimple == false)
                {
                    throw Isa5ExceptionBuilder.InvalidIoDeviceInstanceException("ioDeviceInstance");
                }

                lock (_simpleIODeviceInstanceSetLock)
                {
                    // The cache is cleared so the next get reloads the instance from the new
                    // RefSpleInstance.
                    _simple = null;
                    // The value must also be an Isa5ResourceIODevice, otherwise the cast throws.
                    _row.RefSpleInstance = ((Isa5ResourceIODevice)value).GetRow().RefInstance;
                }

                base.NotifyPropertyChanged("SimpleIoDeviceInstance");
            }
        }

        /// <summary>
        /// Gets the order of the Isa5IoDeviceInstanceReference
        /// </summary>
        public int Order
        {
            get
            {
                return !_row.IsOrderNull() ? (int)_row.Order : 0;
            }
            set
            {
                // A null Order column is always written, even when the value is 0 and matches the
                // returned default.
                if ((!_row.IsOrderNull()) && (value == Order))
                {
                    return;
                }

                _row.Order = value;
                base.NotifyPropertyChanged("Order");
            }
        }
    }
}
