/*
 * Wraps one ResNetParaRow of the project DataSet as an element whose parent is an Isa5NetworkInfo.
 * Setting a parent copies that network's RefNet into the row and adds a detached row to the
 * ResNetPara table. Clearing the parent blanks RefNet and deletes the row, and a later reattach
 * undoes the deletion. Status merges the parent's access denials with the row's state, and the
 * properties turn null columns into empty strings or false.
 */
using System.Linq;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf;

using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.Acf.Vsc;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.ObviFen.Legacy;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public class Isa5ResourceNetworkParameter : Acf.AcfElement,
        IIsa5ResourceNetworkParameter,
        IIsa5DatabaseWrapper
    {
        /// <summary>
        /// Null until SetRow and again after Dispose; most members dereference it without a check
        /// and throw in either state.
        /// </summary>
        ZalveLia.ObviFen.ProjectStructure.ResNetParaRow _row = null;

        internal void SetRow(ZalveLia.ObviFen.ProjectStructure.ResNetParaRow row)
        {
            lock (SyncRoot)
            {
                _row = row;
            }
        }

        internal ZalveLia.ObviFen.ProjectStructure.ResNetParaRow GetRow()
        {
            return _row;
        }

        protected override void Dispose(bool disposing)
        {
            _row = null;

            base.Dispose(disposing);
        }

        #region Other parts of the functionality

        #region Status
        AcfElementStatus _status = Isa5Element.DefaultStatus;

        protected override Acf.AcfElementStatus GetStatusCore()
        {
            // The helper reads and may change _status through ref, and its result is stored back,
            // so the parent's denials are kept in the field before the row's own state is applied.
            _status = Isa5Element.FollowParentDenyAccesses(this, ref _status);

            return Isa5RowWrapper.UpdateStatus(_row, ref _status);
        }
        #endregion

        #region Parent and child relationship
        protected override void SetParentCore(Acf.IAcfElement newParent)
        {
            if (newParent == null)
            {
                DetachFromNetworkInfo();
            }
            else
            {
                // A parent of any other type throws InvalidCastException before the row or the
                // base state changes.
                AttachToNetworkInfo((Isa5NetworkInfo)newParent);
            }

            // Update innerInstance dependencies if the Element has been removed from a parent.
            if ((Parent != null) && (newParent == null))
            {
                Isa5RowWrapper.UpdateDeletedStatus(ref _status);
            }

            base.SetParentCore(newParent);
        }

        private void AttachToNetworkInfo(Isa5NetworkInfo target)
        {
            // A deleted row is restored first; a row that is already in a table only takes the new
            // network's RefNet when it differs, so an unchanged row is not marked modified, and
            // only a detached row is added.
            if (_row.RowState == System.Data.DataRowState.Deleted) _row.RejectChanges();
            if (_row.RowState != System.Data.DataRowState.Detached)
            {
                if (_row.IsRefNetNull() || _row.RefNet != target.GetRow().RefNet) _row.RefNet = target.GetRow().RefNet;
                return;
            }

            // The project comes from the row's own table, so a detached row is added back into the
            // DataSet of the table it was created from.
            ZalveLia.ObviFen.ProjectStructure project = ((IIsa5DatabaseWrapper)this).GetDatabase();

            _row.RefNet = target.GetRow().RefNet;

            project.ResNetPara.AddResNetParaRow(_row);
        }

        private void DetachFromNetworkInfo()
        {
            _row.SetRefNetNull();
            // Delete makes a row added since the last AcceptChanges Detached, but only marks an
            // unchanged or modified row Deleted; AttachToNetworkInfo reverses the latter with
            // RejectChanges, which restores the original RefNet before the new one is compared and
            // written.
            _row.Delete();
        }
        #endregion
        #endregion

        #region IAcfSortable Members

        public int Order
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        #endregion

        #region IIsa5DatabaseWrapper Members

        ZalveLia.ObviFen.ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (SyncRoot)
            {
                return (ZalveLia.ObviFen.ProjectStructure)_row.Table.DataSet;
            }
        }

        #endregion

        #region IAcfResourceNetworkParameter Members

        public IAcfNetworkInfo Info
        {
            get
            {
                return null;
            }
        }

        public int OemNumber
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public string DefaultValue
        {
            get
            {
                // A null Default column reads as an empty string; there is no setter.
                return _row.IsDefaultNull() ? string.Empty : _row.Default;
            }
        }

        public bool LocalNet
        {
            get
            {
                // A null column reads as false; the setter always writes a value, so after any
                // assignment the null case no longer applies.
                return _row.IsLocalNetNull() ? false : _row.LocalNet;
            }
            set
            {
                _row.LocalNet = value;
            }
        }

        public bool DistributedNet
        {
            get
            {
                return _row.IsDistributedNetNull() ? false : _row.DistributedNet;
            }
            set
            {
                _row.DistributedNet = value;
            }
        }

        public string Name
        {
            get
            {
                // Read and written without a null check, unlike Default, LocalNet and
                // DistributedNet.
                return _row.Name;
            }
            set
            {
                _row.Name= value;
            }
        }

        public string FullName
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion



        #region IAcfCommentedPart Members

        protected override string GetCommentCore()
        {
            // The comment is kept in the SingleTextLine column, and a null column reads as empty.
            return GetRow().IsSingleTextLineNull() ? string.Empty : GetRow().SingleTextLine;
        }

        protected override void SetCommentCore(string comment)
        {
            _row.SingleTextLine = comment;
        }

        #endregion

    }
}
