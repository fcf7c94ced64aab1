/*
 * Wraps one row of the ProjectStructure Instance_of_ResNetPara table as a resource network
 * parameter value element. The row's place in the dataset follows the element's parent: giving it
 * a parent finds an Isa5Resource there, copies that resource's RefResource into a still-detached
 * row and adds the row to the resource's dataset. Clearing the parent deletes the row and marks
 * the status deleted. Value stores values as strings and maps a null column to null.
 */
using System;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public class Isa5ResourceNetworkParameterValue : AcfElement, IIsa5ResourceNetworkParameterValue, IIsa5DatabaseWrapper
    {
        /// <summary>
        /// Read without null checks by most members, so SetRow must run before them; Dispose sets
        /// it back to null.
        /// </summary>
        private ProjectStructure.Instance_of_ResNetParaRow _row;

        internal void SetRow(ProjectStructure.Instance_of_ResNetParaRow row)
        {
            lock (base.SyncRoot)
            {
                _row = row;
            }
        }

        internal ProjectStructure.Instance_of_ResNetParaRow GetRow()
        {
            return _row;
        }

        protected override void Dispose(bool disposing)
        {
            _row = null;
            base.Dispose(disposing);
        }

        protected override void SetParentCore(IAcfElement newParent)
        {
            // Returning early for an unchanged parent keeps the row from being added or deleted
            // again.
            if (newParent == Parent)
            {
                return;
            }

            if (newParent == null)
            {
                Detach();
            }
            else
            {
                Isa5Resource resource = newParent.FindSubpart<Isa5Resource>();
                AttachToResource(resource);
            }

            // Parent still holds the old parent here, since base.SetParentCore runs afterwards, so
            // this matches only a real removal.
            if (Parent != null && newParent == null)
            {
                Isa5RowWrapper.UpdateDeletedStatus(ref _status);
            }

            base.SetParentCore(newParent);
        }

        private void Detach()
        {
            _row.Delete();
        }

        private void AttachToResource(Isa5Resource res)
        {
            // Rows that already belong to a table, including deleted ones, keep their table and
            // RefResource, so re-parenting never adds a row twice.
            if (_row.RowState != System.Data.DataRowState.Detached)
            {
                return;
            }

            ProjectStructure dataSet = ((IIsa5DatabaseWrapper)res).GetDatabase();

            _row.RefResource = res.GetRow().RefResource;
            dataSet.Instance_of_ResNetPara.AddInstance_of_ResNetParaRow(_row);
        }

        protected override AcfElementStatus GetStatusCore()
        {
            // Access denials from the parent are merged into _status before the row's state
            // updates it.
            Isa5Element.FollowParentDenyAccesses(this, ref _status);
            return Isa5RowWrapper.UpdateStatus(_row, ref _status);
        }

        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (base.SyncRoot)
            {
                return (ProjectStructure)_row.Table.DataSet;
            }
        }

        private AcfElementStatus _status = Isa5Element.DefaultStatus;
        #region IIsa5ResourceNetworkParameterValue Members

        public IAcfValue Value
        {
            get
            {
                if (_row.IsValueNull())
                {
                    return null;
                }

                return new AcfValue(_row.Value);
            }
            set
            {
                if (value == null)
                {
                    _row.SetValueNull();
                    return;
                }

                // Only the ToString text is kept; the getter wraps that text in a new AcfValue.
                _row.Value = value.ToString();
            }
        }

        public IIsa5ResourceNetworkParameter ResourceNetworkParameter
        {
            get
            {
                if (_row.RowState == System.Data.DataRowState.Detached)
                {
                    return null;
                }
                ProjectStructure dataSet = ((IIsa5DatabaseWrapper)this).GetDatabase();
                // Single throws unless exactly one ResNetPara row has this row's RefResNetPara.
                var wrapper = dataSet.ResNetPara.Single(ResNetRef => ResNetRef.RefResNetPara == _row.RefResNetPara).GetWrapper();
                return wrapper;
            }
        }

        #endregion
    }
}
