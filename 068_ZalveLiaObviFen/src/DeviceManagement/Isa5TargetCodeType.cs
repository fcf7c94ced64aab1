/*
 * Wraps a Code_for_target row as the code type of a target, storing the type as an integer in
 * RefTypeCode. The row must be supplied through SetRow first. Giving the element an Isa5Target
 * parent links the row to that target and adds it to the database once; clearing the parent
 * deletes the row. Changes to CodeType write the row and raise one deferred notification.
 */
using System;
using System.Data;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public class Isa5TargetCodeType : AcfElement, IIsa5CodeType, IIsa5DatabaseWrapper
    {
        #region Private members

        private ProjectStructure.Code_for_targetRow _row;

        #endregion

        internal void SetRow(ProjectStructure.Code_for_targetRow row)
        {
            lock (SyncRoot)
            {
                _row = row;
            }
        }

        internal ProjectStructure.Code_for_targetRow GetRow()
        {
            return _row;
        }

        /// <summary>
        /// Assigning the same parent again does nothing, so the row is not added or deleted twice.
        /// </summary>
        protected override void SetParentCore(IAcfElement newParent)
        {
            if (newParent == Parent)
            {
                return;
            }

            if (newParent == null)
            {
                DetachFromTarget();
            }
            else
            {
                AttachToTarget((Isa5Target) newParent);
            }

            base.SetParentCore(newParent);
        }

        /// <summary>
        /// The target reference is cleared before Delete because a deleted DataRow can no longer be
        /// written; a row that is already deleted is left alone.
        /// </summary>
        private void DetachFromTarget()
        {
            if (_row.RowState == DataRowState.Deleted)
            {
                return;
            }
            
            _row.SetRefTargetNull();
            _row.Delete();
        }

        /// <summary>
        /// Only a Detached row is linked and added to Code_for_target; the database comes from the
        /// row's own table, because the row is not in the DataSet yet.
        /// </summary>
        private void AttachToTarget(Isa5Target target)
        {
            if (_row.RowState != DataRowState.Detached)
            {
                return;
            }
            
            _row.TargetRow = target.GetRow();
            ProjectStructure projectStructure = ((IIsa5DatabaseWrapper)this).GetDatabase();
            projectStructure.Code_for_target.AddCode_for_targetRow(_row);
        }

        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (SyncRoot)
            {
                return (ProjectStructure)_row.Table.DataSet;
            }
        }

        public Isa5CodeType CodeType
        {
            get
            {
                // A null RefTypeCode reads as Isa5CodeType.NoCode.
                if (_row.IsRefTypeCodeNull())
                {
                    return Isa5CodeType.NoCode;
                }
                return (Isa5CodeType)_row.RefTypeCode;
            }
            set
            {
                // The row is changed under the lock, but notifications are sent after it is
                // released.
                lock (SyncRoot)
                {
                    SetCodeType(value);
                }
                NotifyPropertiesChanged();
            }
        }

        private void SetCodeType(Isa5CodeType codeType)
        {
            // Setting the current code type again writes nothing to the row and queues no CodeType
            // notification.
            if (CodeType.Equals(codeType))
            {
                return;
            }
            _row.RefTypeCode = (Int32)codeType;
            DeferPropertyChanged("CodeType");
        }
    }
}
