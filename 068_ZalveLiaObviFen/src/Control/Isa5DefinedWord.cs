using System;
using System.Data;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// Wraps one Defines row of the project database: a defined word of a library, its equivalent
    /// text (column Define), its comment (SingleTextLine) and its order.
    /// </summary>
    public class Isa5DefinedWord : AcfSymbolicElement, IIsa5DefinedWord, IIsa5DatabaseWrapper
    {
        static readonly Isa5DefinedWordValidator _validator = new Isa5DefinedWordValidator();

        private ProjectStructure.DefinesRow _row;
        private AcfElementStatus _status = Isa5Element.DefaultStatus;

        internal void SetRow(ProjectStructure.DefinesRow row)
        {
            lock (SyncRoot)
            {
                _row = row;
            }
        }

        internal ProjectStructure.DefinesRow GetRow()
        {
            return _row;
        }

        protected override void Dispose(bool disposing)
        {
            _row = null;
            base.Dispose(disposing);
        }

        protected override IAcfValidator CreateValidatorCore()
        {
            return _validator;
        }

        protected override AcfElementStatus GetStatusCore()
        {
            Isa5Element.FollowParentDenyAccesses(this, ref _status);
            return Isa5RowWrapper.UpdateStatus(_row, ref _status);
        }

        protected override void SetParentCore(IAcfElement newParent)
        {
            if (newParent == Parent)
                return;

            if (newParent == null)
            {
                _row.Delete();
            }
            else
            {
                var library = newParent as Isa5Library;
                if (library == null)
                    throw new ArgumentException("Invalid hierarchy", "newParent");

                // A row already held by the library's table is not added again.
                var database = ((IIsa5DatabaseWrapper)library).GetDatabase();
                if (!database.Defines.Contains(_row))
                    database.Defines.AddDefinesRow(_row);
            }

            if (Parent != null && newParent == null)
                Isa5RowWrapper.UpdateDeletedStatus(ref _status);

            base.SetParentCore(newParent);
        }

        protected override string GetNameCore()
        {
            return _row != null && _row.RowState != DataRowState.Deleted && _row.RowState != DataRowState.Detached && !_row.IsNameNull()
                ? _row.Name
                : String.Empty;
        }

        protected override void SetNameCore(string newName)
        {
            _row.Name = newName;
        }

        protected override string GetCommentCore()
        {
            return _row.IsSingleTextLineNull() ? String.Empty : _row.SingleTextLine;
        }

        protected override void SetCommentCore(string comment)
        {
            _row.SingleTextLine = comment;
        }

        /// <summary>
        /// Gets or sets the text that the defined word stands for.
        /// </summary>
        public string Equivalent
        {
            get { return _row.IsDefineNull() ? String.Empty : _row.Define; }
            set
            {
                lock (SyncRoot)
                {
                    if (value == Equivalent)
                        return;
                    _row.Define = value;
                    NotifyPropertyChanged("Equivalent");
                }
            }
        }

        public int Order
        {
            get { return _row.IsOrderNull() ? 0 : _row.Order; }
            set { _row.Order = value; }
        }

        /// <summary>
        /// Read only when the row's RefTypeAccess marks the word read only (2, 3), as for data types.
        /// </summary>
        public AcfReadWriteAccess AccessRights
        {
            get
            {
                if (_row.IsRefTypeAccessNull())
                    return AcfReadWriteAccess.ReadWrite;

                switch (_row.RefTypeAccess)
                {
                    case 2:
                    case 3:
                        return AcfReadWriteAccess.ReadOnly;
                    default:
                        return AcfReadWriteAccess.ReadWrite;
                }
            }
        }

        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (SyncRoot)
            {
                return (ProjectStructure)_row.Table.DataSet;
            }
        }
    }
}
