/*
 * Element view over a parameter row of the project DataSet. It exposes the row's name, comment,
 * number, format, default value and access as properties, and null columns read as empty strings
 * or default values. Setting a parent attaches a row that is in no table yet, through the row's
 * AttachTo. Clearing the parent nulls the row's parent key, deletes the row and marks the
 * element's status deleted. Status combines the parent's deny-access rules with the row state.
 * Number and Format setters compare before writing and then call NotifyPropertiesChanged, with
 * Number notified at once and Format deferred. Default follows the same pattern as Format, while
 * Access raises no notification.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.ObviFen.Control;
using System.Data;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public class Isa5ResourceTargetParameter : AcfSymbolicElement, IIsa5ResourceTargetParameter, IIsa5DatabaseWrapper
    {
        /// <summary>
        /// Kept as the row interface. GetRow casts it to ResParaRow, so a row of another kind makes
        /// GetRow throw InvalidCastException.
        /// </summary>
        private protected IIsa5ParameterRow _row = null;
        /// <summary>
        /// Cached status, starting from Isa5Element.DefaultStatus. GetStatusCore refreshes it, and
        /// it is marked deleted when the element is removed from a parent.
        /// </summary>
        private AcfElementStatus _status = Isa5Element.DefaultStatus;

        public Isa5ResourceTargetParameter()
        {
        }

        internal void SetRow(IIsa5ParameterRow row)
        {
            lock (SyncRoot)
            {
                _row = row;
            }
        }

        internal ProjectStructure.ResParaRow GetRow()
        {
            return (ProjectStructure.ResParaRow)_row;
        }

        protected override void Dispose(bool disposing)
        {
            // Cleared in both dispose paths, so name, property and status access after disposal
            // have no row to read.
            _row = null;
            base.Dispose(disposing);
        }

        protected override string GetNameCore()
        {
            if (_row.IsNameNull())
            {
                return string.Empty;
            }

            return _row.Name;
        }

        protected override void SetNameCore(string newName)
        {
            _row.Name = newName;
        }

        protected override AcfElementStatus GetStatusCore()
        {
            // Parent deny-access rules are applied to the cached status first, and the row's state
            // is applied after them. Both steps update _status in place.
            _status = Isa5Element.FollowParentDenyAccesses(this, ref _status);
            return Isa5RowWrapper.UpdateStatus((DataRow)_row, ref _status);
        }

        protected override void SetParentCore(IAcfElement newParent)
        {
            // Unlike the resource code type, there is no same-parent check. Setting an already
            // attached element to null again deletes the row again.
            if (null == newParent)
            {
                DetachFromTarget();
            }
            else
            {
                AttachToTarget(newParent);
            }

            // Parent is still the old parent here, because base.SetParentCore runs last. The
            // status becomes deleted only when the element moves from a parent to none.
            if (null != Parent && null == newParent)
            {
                ObviFen.Isa5RowWrapper.UpdateDeletedStatus(ref _status);
            }

            base.SetParentCore(newParent);
        }

        private void AttachToTarget(IAcfElement target)
        {
            // Only a row that is in no table yet is attached. A row already in a table keeps its
            // link to its current target.
            if (DataRowState.Detached != _row.RowState)
            {
                return;
            }

            // The database comes from this element's own row table, not from the target.
            ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();

            // The row takes the target's RefTarget key (an I/O device's RefDevice for an OEM
            // parameter), which links it to that parent once it is in its table.
            _row.AttachTo(target, database);
        }

        private void DetachFromTarget()
        {
            // There is no check for an already deleted row, unlike the guarded detach used for
            // resource code rows.
            _row.SetParentKeyNull();
            _row.Delete();
        }

        protected override string GetCommentCore()
        {
            if (_row.IsSingleTextLineNull())
            {
                return string.Empty;
            }

            return _row.SingleTextLine;
        }

        protected override void SetCommentCore(string comment)
        {
            _row.SingleTextLine = comment;
        }

        #region IIsa5DatabaseWrapper members

        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            ProjectStructure dataBase;
            lock (SyncRoot)
            {
                dataBase = (ProjectStructure)_row.Table.DataSet;
            }

            return dataBase;
        }

        #endregion IIsa5DatabaseWrapper members

        #region IIsa5ResourceTargetParameter members - Public

        public int Number
        {
            get
            {
                if (_row.IsNumberNull())
                {
                    // A null Number reads as 0.
                    return default(int);
                }

                return _row.Number;
            }

            set
            {
                // SetNumber runs under the lock. NotifyPropertiesChanged is called only after the
                // lock is released.
                lock (SyncRoot)
                {
                    SetNumber(value);
                }

                NotifyPropertiesChanged();
            }
        }

        private void SetNumber(int number)
        {
            if (number == Number)
            {
                return;
            }

            _row.Number = number;
            // Number is reported at once, while Format and Default use DeferPropertyChanged.
            NotifyPropertyChanged("Number");
        }

        public Isa5Format Format
        {
            get
            {
                if (_row.IsRefFormatNull())
                {
                    return default(Isa5Format);
                }

                // The stored integer is cast straight to Isa5Format, and a null column reads as
                // the enum's default value.
                return (Isa5Format)_row.RefFormat;
            }

            set
            {
                lock (SyncRoot)
                {
                    SetFormat(value);
                }

                NotifyPropertiesChanged();
            }
        }

        private void SetFormat(Isa5Format format)
        {
            if (format == Format)
            {
                return;
            }

            _row.RefFormat = (int)format;
            // The change is deferred, and the NotifyPropertiesChanged call in the public setter
            // follows it.
            DeferPropertyChanged("Format");
        }

        public string Default
        {
            get
            {
                if (_row.IsDefaultNull())
                {
                    return string.Empty;
                }

                return _row.Default;
            }

            set
            {
                lock (SyncRoot)
                {
                    SetDefault(value);
                }

                NotifyPropertiesChanged();
            }
        }

        private void SetDefault(string defaultValue)
        {
            // An empty string and a null column compare equal here, because the getter returns an
            // empty string for null. Setting an empty string on a null column therefore leaves it
            // null.
            if (defaultValue == Default)
            {
                return;
            }

            _row.Default = defaultValue;
            DeferPropertyChanged("Default");
        }

        public Isa5Access Access
        {
            get
            {
                if (_row.IsRefAccessNull())
                {
                    return default(Isa5Access);
                }

                return (Isa5Access)_row.RefAccess;
            }

            // Neither this setter nor SetAccess raises a property change notification.
            set
            {
                lock (SyncRoot)
                {
                    SetAccess(value);
                }
            }
        }

        private void SetAccess(Isa5Access access)
        {
            if (access == Access)
            {
                return;
            }

            _row.RefAccess = (int)access;
        }

        #endregion IIsa5ResourceTargetParameter members - Public
    }
}
