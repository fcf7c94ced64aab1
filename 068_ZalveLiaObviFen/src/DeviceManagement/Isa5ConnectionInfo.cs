using System;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Represents a connection information node.
    /// </summary>
    /// 
    public class Isa5ConnectionInfo :
        AcfSymbolicElement,
        IAcfConnectionInfo,
        IIsa5DatabaseWrapper
    {
        /// <summary>
        /// This is the NetworkList row that holds the device (RefTarget) and network (RefNet)
        /// references of this connection info.
        /// </summary>
        private ProjectStructure.NetworkListRow _row;

        #region Methods

        /// <summary>
        /// Sets the row wrapper gets wrapped by.
        /// </summary>
        /// 
        /// <param name="row">
        /// The row to set as the row wrapped by this wrapper.
        /// </param>
        /// 
        internal void SetRow(ProjectStructure.NetworkListRow row)
        {
            lock (SyncRoot)
            {
                _row = row;
            }
        }

        /// <summary>
        /// Gets the row wrapped by this wrapper
        /// or <see langword="null"/> if there is no wrapped row.
        /// </summary>
        /// 
        /// <returns>
        /// Returns the row wrapepd by this wrapper
        /// or <see langword="null"/> if there is no wrapped row..
        /// </returns>
        /// 
        internal ProjectStructure.NetworkListRow GetRow()
        {
            return _row;
        }

        #endregion

        #region Isa5Element Overrides

        /// <summary>
        /// Releases all resources used by this wrapper.
        /// </summary>
        /// 
        /// <param name="disposing">
        /// <see langword="true"/> to release both managed and unmanaged resources; <see langword="false"/>
        /// to release only unmanaged resources.
        /// </param>
        /// 
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _row = null;
            }
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// This status is cached and is updated on every GetStatusCore call and when the element is
        /// removed from its parent.
        /// </summary>
        private AcfElementStatus _status = Isa5Element.DefaultStatus;

        /// <summary>
        /// Gets the state of this <see cref="IAcfElement">element</see>.
        /// </summary>
        /// 
        /// <returns>
        /// Returns the state of this
        /// <see cref="IAcfElement">element</see>.
        /// </returns>
        /// 
        protected override AcfElementStatus GetStatusCore()
        {
            // Access denials of the parent are merged in first, and after that the row state
            // refines the status.
            _status = Isa5Element.FollowParentDenyAccesses(this, ref _status);
            return Isa5RowWrapper.UpdateStatus(_row, ref _status);
        }

        /// <summary>
        /// A non-null parent adds the row to the database and a null parent deletes it, so the
        /// parent decides whether the row exists.
        /// </summary>
        protected override void SetParentCore(IAcfElement newParent)
        {
            if (newParent == null)
            {
                // Detach runs before the deleted status check, so the row is already deleted while
                // Parent still points to the old parent.
                Detach();
            }
            else
            {
                Attach();
            }

            // The status becomes deleted only when an existing parent is taken away, not when
            // setting null on an element that has no parent.
            if ((Parent != null) && (newParent == null))
            {
                Isa5RowWrapper.UpdateDeletedStatus(ref _status);
            }
            
            base.SetParentCore(newParent);
        }

        private void Attach()
        {
            // Validate runs before the row-state check, so even a row that is already attached
            // must resolve both its device and its network.
            Validate();
            // A row that is already in a table is not added again, which keeps repeated attaching
            // from adding it twice.
            if (_row.RowState != System.Data.DataRowState.Detached)
            {
                return;
            }

            var database = ((IIsa5DatabaseWrapper)this).GetDatabase();
            database.NetworkList.AddNetworkListRow(_row);
        }

        private  void Validate()
        {
            if (DeviceInfo == null || NetworkInfo == null)
            {
                // The exception is raised when either the device or the network reference does not
                // resolve to a wrapper.
                throw Isa5ExceptionBuilder.InvalidConnectionInfoException();
            }
        }

        private void Detach()
        {
            // Both references are cleared before Delete, so a deleted row keeps no link to a
            // network or device.
            _row.SetRefNetNull();
            _row.SetRefTargetNull();
            _row.Delete();
        }

        #endregion

        #region IAcfConnectionInfo Implementation

        /// <summary>
        /// Gets the device reference information
        /// of this connection information.
        /// </summary>
        /// 
        public IAcfDeviceInfo DeviceInfo
        {
            get
            {
                lock (SyncRoot)
                {
                    // TargetRow is the parent row reached through the RefTarget relation; a
                    // missing target makes the GetWrapper call throw.
                    var targetRow = _row.TargetRow;
                    return targetRow.GetWrapper();
                }
            }
            // The target row of the connection decides; like the network, it is not set here.
            set { ; }
        }

        /// <summary>
        /// Gets the network reference information
        /// of this connection information.
        /// </summary>
        /// 
        public IAcfNetworkInfo NetworkInfo
        {
            get
            {
                lock (SyncRoot)
                {
                    var database = ((IIsa5DatabaseWrapper)this).GetDatabase();
                    // Single throws if no network row or more than one network row has this
                    // RefNet, so RefNet has to match exactly one network.
                    var networkRow =
                        database.Network.Single(NetRef => NetRef.RefNet == _row.RefNet);

                    return networkRow.GetWrapper();
                }
            }
            set { ; }
        }

        #endregion

        #region IIsa5DatabaseWrapper Implementation

        /// <summary>
        /// Gets the underlying database ZalveLia passes this wrapper reference to.
        /// </summary>
        /// 
        /// <returns>
        /// Returns the underlying database this wrapper is a log of.
        /// </returns>
        /// 
        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (SyncRoot)
            {
                // The row has to belong to a table in a ProjectStructure DataSet; a detached row
                // has no Table, so the call fails.
                return (ProjectStructure) _row.Table.DataSet;
            }
        }

        #endregion

        #region Isa5NamedElement Overrides

        /// <summary>
        /// Gets the name of this <see cref="IAcfNamedPart">named part</see>.
        /// </summary>
        /// 
        /// <returns>
        /// Returns the name of this
        /// <see cref="IAcfNamedPart">named part</see>.
        /// </returns>
        /// 
        protected override string GetNameCore()
        {
            // The name is made from the two ends of the connection, for example device "PLC1" and
            // network "Eth0" give "PLC1-Eth0".
            return this.DeviceInfo.Name + "-" + this.NetworkInfo.Name;
        }

        /// <summary>
        /// Sets the name of this <see cref="IAcfNamedPart">named part</see>
        /// to the specified value.
        /// </summary>
        /// 
        /// <param name="newName">
        /// The new name of this <see cref="IAcfNamedPart">named part</see>.
        /// </param>
        /// 
        protected override void SetNameCore(string newName)
        {

        }

        #endregion
    }
}
