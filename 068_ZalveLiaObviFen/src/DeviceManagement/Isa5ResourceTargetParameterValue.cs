/*
 * Wraps one row of the project's Instance_of_ResPara table as an element holding a string value
 * for an OEM parameter under a resource. Parenting drives the row's life: setting a resource
 * parent adds or restores the row and copies the resource's RefResource key into it, while
 * clearing the parent deletes the row. SetRow must be called first, since status, database lookup,
 * OemParameter and Value all read _row. Setters change the row under SyncRoot and queue a
 * property-changed notice, then raise queued notices after releasing the lock. The OEM parameter
 * wrapper is cached after a lookup of RefPara in the ResPara table.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public class Isa5ResourceTargetParameterValue : AcfElement, IIsa5ResourceTargetParameterValue, IIsa5OemParameterValue, IIsa5DatabaseWrapper
    {
        /// <summary>
        /// Backing row read by status, database access and both property values; Dispose clears it.
        /// </summary>
        private ProjectStructure.Instance_of_ResParaRow _row;
        /// <summary>
        /// Starts from the shared readable, modifiable and deletable status; GetStatusCore refines
        /// it on each read and SetParentCore adds the deleted flag on removal.
        /// </summary>
        private AcfElementStatus _status = Isa5Element.DefaultStatus;
        /// <summary>
        /// Null means not looked up yet or reset by SetOemParameter, so the getter resolves it
        /// again from RefPara.
        /// </summary>
        private IIsa5OemParameter _oemParameter;

        public Isa5ResourceTargetParameterValue()
        { }

        internal void SetRow(ProjectStructure.Instance_of_ResParaRow row)
        {
            bool isSyncLock = default(bool);
            try
            {
                // Monitor.Enter with a ref flag lets the finally block release the lock only if it
                // was actually taken.
                Monitor.Enter(SyncRoot, ref isSyncLock);
                _row = row;
            }
            finally
            {
                if (isSyncLock)
                {
                    Monitor.Exit(SyncRoot);
                }
            }
        }

        internal ProjectStructure.Instance_of_ResParaRow GetRow()
        {
            return _row;
        }

        protected override void Dispose(bool disposing)
        {
            _row = null;
            base.Dispose(disposing);
        }

        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            // Empty arguments are replaced by one naming this element, because edit features in
            // ProcessDemandFeature throw without an element argument.
            return Isa5Element.ProcessDemandFeature(featureId, (AcfFeatureArgs.IsNullOrEmpty(args)) ? new AcfElementFeatureArg(this) : args);
        }

        protected override void SetParentCore(IAcfElement newParent)
        {
            // Same parent: the row is neither deleted nor re-added.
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
                AttachToResource((Isa5Resource)newParent);
            }

            // Parent still holds the old value here, so this is true only when removing from an
            // existing parent; the deleted flag is set before base updates Parent.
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
            // A deleted row is restored and takes the new resource's key; only a detached row is
            // added.
            if (_row.RowState == DataRowState.Deleted)
                _row.RejectChanges();
            if (_row.RowState != DataRowState.Detached)
            {
                // The key is rewritten only when null or different, so re-attaching to the same
                // resource leaves the row unchanged.
                if (_row.IsRefResourceNull() || _row.RefResource != res.GetRow().RefResource) _row.RefResource = res.GetRow().RefResource;
                return;
            }

            // A detached row takes the resource's key and is added to the resource's own data set,
            // so it lands in the same project database as the resource.
            var doc = ((IIsa5DatabaseWrapper)res).GetDatabase();
            _row.RefResource = res.GetRow().RefResource;
            doc.Instance_of_ResPara.AddInstance_of_ResParaRow(_row);
        }

        protected override AcfElementStatus GetStatusCore()
        {
            // The parent's Denied, ReadOnly and New flags are dropped from the status unless the
            // parent has them, then the row's state is merged in.
            Isa5Element.FollowParentDenyAccesses(this, ref _status);
            return Isa5RowWrapper.UpdateStatus(_row, ref _status);
        }

        private void ResetResourceTargetParameter()
        {
            _oemParameter = null;
        }

        private IIsa5OemParameter InitializeOemParameter()
        {
            var doc = ((IIsa5DatabaseWrapper)this).GetDatabase();
            // A null RefPara or an unmatched key returns null without caching, so the lookup is
            // retried on the next get.
            if (_row.IsRefParaNull())
            {
                return null;
            }
            var resPara = doc.ResPara.FindByRefPara(_row.RefPara);
            if (resPara == null)
            {
                return null;
            }
            return _oemParameter = resPara.GetWrapper();
        }

        private void SetOemParameter(IIsa5OemParameter parameter)
        {
            // Comparing through the getter may trigger the lookup; an equal value leaves row and
            // cache untouched.
            if (OemParameter == parameter)
            {
                return;
            }

            // The cache is cleared before the search, so if no ResPara wrapper matches, RefPara
            // keeps its old key and the next get re-reads it.
            ResetResourceTargetParameter();

            var doc = ((IIsa5DatabaseWrapper)this).GetDatabase();
            var resParaRow = doc.ResPara.FirstOrDefault(row => row.GetWrapper() == parameter);
            if (resParaRow == null)
            {
                return;
            }

            // Only the key is stored; the getter resolves the wrapper from it lazily.
            _row.RefPara = resParaRow.RefPara;
            DeferPropertyChanged("OemParameter");
        }

        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            bool isSyncLock = default(bool);
            ProjectStructure result;
            try
            {
                Monitor.Enter(SyncRoot, ref isSyncLock);
                // The project database is the DataSet that owns the row's table.
                result = (ProjectStructure)_row.Table.DataSet;
            }
            finally
            {
                if (isSyncLock)
                {
                    Monitor.Exit(SyncRoot);
                }
            }
            return result;
        }

        public IIsa5OemParameter OemParameter
        {
            get { return _oemParameter ?? InitializeOemParameter(); }
            set
            {
                bool isSyncLock = default(bool);
                try
                {
                    Monitor.Enter(SyncRoot, ref isSyncLock);
                    SetOemParameter(value);
                }
                finally
                {
                    if (isSyncLock)
                    {
                        Monitor.Exit(SyncRoot);
                    }
                }

                // Notices are raised after the lock is released, so handlers run without SyncRoot
                // held.
                NotifyPropertiesChanged();
            }
        }

        [Obsolete("Replaced by OemParameter property.")]
        public IIsa5ResourceTargetParameter ResourceTargetParameter { get; set; }

        public string Value
        {
            get
            {
                // A null column reads as an empty string, so setting "" on a null value counts as
                // unchanged in SetValue.
                if (_row.IsValueNull())
                {
                    return string.Empty;
                }
                return _row.Value;
            }
            set
            {
                // A refused edit feature makes the setter return without touching the row.
                if (!DemandFeature("SetValue", Isa5DeviceManagementFeatures.EditResourceTargetParameterValue, AcfFeatureArgs.Empty))
                {
                    return;
                }

                bool isSyncLock = default(bool);
                try
                {
                    Monitor.Enter(SyncRoot, ref isSyncLock);
                    SetValue(value);
                }
                finally
                {
                    if (isSyncLock)
                    {
                        Monitor.Exit(SyncRoot);
                    }
                }

                NotifyPropertiesChanged();
            }
        }

        private void SetValue(string value)
        {
            // An equal value skips both the write and the change notice.
            if (value == Value)
            {
                return;
            }

            SetValueCore(value);

            DeferPropertyChanged("Value");
        }

        protected virtual void SetValueCore(string value)
        {
            // The value is checked against the current OEM parameter before it is written to the
            // row.
            Isa5OemParameterValidator.ValidateValue(value, OemParameter);
            _row.Value = value;
        }
    }
}
