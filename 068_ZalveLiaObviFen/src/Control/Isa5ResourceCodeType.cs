/*
 * Wraps one row of the Code_for_resource table as an element and keeps that row's place in the
 * database in step with the element's parent. Setting a resource as parent links the row to the
 * resource's row and adds it to the resource's DataSet table. Clearing the parent nulls that link
 * and deletes the row. The code type is kept in the row's RefTypeCode column; a write must pass a
 * feature demand and then raises a change notification. SetRow must be called before any parent
 * change, property access or database lookup, because each of them reads the row.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.Control.Iec61131;
using System.Data;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5ResourceCodeType : AcfElement, IIsa5CodeType, IIsa5DatabaseWrapper
    {
        private ProjectStructure.Code_for_resourceRow _row = null;

        internal void SetRow(ProjectStructure.Code_for_resourceRow row)
        {
            lock (SyncRoot)
            {
                _row = row;
            }
        }

        internal ProjectStructure.Code_for_resourceRow GetRow()
        {
            return _row;
        }

        /// <summary>
        /// Returning early when the parent is unchanged keeps the row from being deleted or added
        /// again for the same resource. A non-null parent is cast to Isa5Resource, so any other
        /// parent type throws InvalidCastException.
        /// </summary>
        protected override void SetParentCore(IAcfElement newParent)
        {
            if (newParent == Parent)
            {
                return;
            }

            if (null == newParent)
            {
                DetachFromResource();
            }
            else
            {
                AttachToResource((Isa5Resource)newParent);
            }

            base.SetParentCore(newParent);
        }

        private void DetachFromResource()
        {
            // A deleted row's column values can no longer be written, so a second detach must stop
            // here rather than reach SetRefResourceNull.
            if (_row.RowState == DataRowState.Deleted)
            {
                return;
            }

            _row.SetRefResourceNull();
            _row.Delete();
        }

        private void AttachToResource(Isa5Resource resource)
        {
            // Only a row that is in no table yet is attached. A row that is already in a table
            // keeps its current resource link.
            if (DataRowState.Detached != _row.RowState)
            {
                return;
            }

            _row.ResourcesRow = resource.GetRow();

            // The target DataSet is taken from the resource, so the row joins the same database as
            // its new parent.
            ProjectStructure database = ((IIsa5DatabaseWrapper)resource).GetDatabase();

            database.Code_for_resource.AddCode_for_resourceRow(_row);
        }

        #region IIsa5DatabaseWrapper members

        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            ProjectStructure dataBase;
            lock (SyncRoot)
            {
                // Runs under SyncRoot so it does not overlap with SetRow replacing the row.
                dataBase = (ProjectStructure)_row.Table.DataSet;
            }

            return dataBase;
        }

        #endregion IIsa5DatabaseWrapper members

        #region IIsa5CodeType members - Public

        public Isa5CodeType CodeType
        {
            // A null RefTypeCode reads as the enum's default value.
            get { return _row.IsRefTypeCodeNull() ? default(Isa5CodeType) : ((Isa5CodeType)_row.RefTypeCode); }
            set
            {
                // Comparing first skips both the feature demand and the notification when nothing
                // would change. If the demand fails, the setter returns silently and the row keeps
                // its old value.
                if (CodeType == value)
                {
                    return;
                }

                if (!DemandFeature("SetCodeType", Acf61131Features.EditResource, AcfFeatureArgs.Empty))
                {
                    return;
                }

                _row.RefTypeCode = (int)value;
                NotifyPropertyChanged("CodeType");
            }
        }

        #endregion IIsa5CodeType members - Public
    }
}
