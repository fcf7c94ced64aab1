/*
 * Wraps one Instance_of_Exported_VarNetPara row of the ProjectStructure typed DataSet as an ACF
 * element and exposes its columns as properties. SetRow must supply the row first. The column
 * properties, SetRow and GetDatabase take SyncRoot through Monitor before they touch it. Giving
 * the element a new parent copies that parent's RefExportedBindingVar into the row, and removing
 * the parent clears the row's references and deletes it. VarNetParaName follows the row's
 * VarNetParaRow relation to read the linked name and cache it.
 */
using System;

using ZalveLia.Acf;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5InstanceExportedVarNetPara : AcfElement, IIsa5InstanceExportedVarNetPara, IIsa5DatabaseWrapper
    {
        #region Members

        /// <summary>
        /// Cache for VarNetParaName, filled on the first read that finds a non-empty linked name
        /// and returned unchanged after that.
        /// </summary>
        private string _varNetParaName;

        /// <summary>
        /// Backing DataSet row, null until SetRow is called; every member except GetRow
        /// dereferences it, so using the element before SetRow throws NullReferenceException.
        /// </summary>
        private ProjectStructure.Instance_of_Exported_VarNetParaRow _row;

        #endregion //Members

        #region Properties

        public int RefInstance
        {
            get
            {
                // lockTaken tells the finally block whether Enter really acquired the lock, so
                // Exit is never called on a monitor this thread does not hold.
                bool lockTaken = false;
                int result;
                try
                {
                    System.Threading.Monitor.Enter(this.SyncRoot, ref lockTaken);
                    result = this._row.RefInstance;
                }
                finally
                {
                    if (lockTaken)
                        System.Threading.Monitor.Exit(this.SyncRoot);
                }
                return result;
            }
            set
            {
                bool lockTaken = false;
                try
                {
                    System.Threading.Monitor.Enter(this.SyncRoot, ref lockTaken);
                    this._row.RefInstance = value;
                }
                finally
                {
                    if (lockTaken) System.Threading.Monitor.Exit(this.SyncRoot);
                }
            }
        }

        public string Value
        {
            get
            {
                // IsValueNull is checked first, so a null column yields String.Empty instead of
                // reaching the typed accessor.
                lock (this.SyncRoot)
                    return this._row.IsValueNull() ? String.Empty : this._row.Value;
            }
            set
            {
                bool lockTaken = false;
                try
                {
                    System.Threading.Monitor.Enter(this.SyncRoot, ref lockTaken);
                    this._row.Value = value;
                }
                finally
                {
                    if (lockTaken) System.Threading.Monitor.Exit(this.SyncRoot);
                }
            }
        }

        public int RefVarNetPara
        {
            get
            {
                bool lockTaken = false;
                int result;
                try
                {
                    System.Threading.Monitor.Enter(this.SyncRoot, ref lockTaken);
                    result = this._row.RefVarNetPara;
                }
                finally
                {
                    if (lockTaken) System.Threading.Monitor.Exit(this.SyncRoot);
                }
                return result;
            }
            set
            {
                bool lockTaken = false;
                try
                {
                    System.Threading.Monitor.Enter(this.SyncRoot, ref lockTaken);
                    this._row.RefVarNetPara = value;
                }
                finally
                {
                    if (lockTaken) System.Threading.Monitor.Exit(this.SyncRoot);
                }
            }
        }

        public int RefExportedBindingVar
        {
            get
            {
                bool lockTaken = false;
                int result;
                try
                {
                    System.Threading.Monitor.Enter(this.SyncRoot, ref lockTaken);
                    result = this._row.RefExportedBindingVar;
                }
                finally
                {
                    if (lockTaken) System.Threading.Monitor.Exit(this.SyncRoot);
                }
                return result;
            }
            set
            {
                bool lockTaken = false;
                try
                {
                    System.Threading.Monitor.Enter(this.SyncRoot, ref lockTaken);
                    this._row.RefExportedBindingVar = value;
                }
                finally
                {
                    if (lockTaken) System.Threading.Monitor.Exit(this.SyncRoot);
                }
            }
        }

        public String VarNetParaName
        {
            get
            {
                // The columns of a deleted DataRow cannot be read, so a deleted row, or a linked
                // VarNetPara row that is missing or deleted, yields an empty string before
                // anything is read or cached.
                if (this._row.RowState == System.Data.DataRowState.Deleted)
                    return String.Empty;

                if (_row.VarNetParaRow == null || _row.VarNetParaRow.RowState == System.Data.DataRowState.Deleted)
                    return String.Empty;

                // This runs without SyncRoot; an empty linked name is never cached, so it is read
                // again from the linked row on every call.
                if (String.IsNullOrEmpty(this._varNetParaName))
                    this._varNetParaName = this._row.VarNetParaRow.Name;
                return this._varNetParaName;
            }
        }

        #endregion //Properties

        #region Methods

        internal void SetRow(ProjectStructure.Instance_of_Exported_VarNetParaRow Row)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this.SyncRoot, ref lockTaken);
                this._row = Row;
            }
            finally
            {
                if (lockTaken) System.Threading.Monitor.Exit(this.SyncRoot);
            }
        }

        internal ProjectStructure.Instance_of_Exported_VarNetParaRow GetRow()
        {
            return this._row;
        }

        private void DeleteInstanceVarNetPara()
        {
            // RowState is tested as a flag, and an already deleted row returns at once because its
            // columns could not be written again.
            if ((this._row.RowState & System.Data.DataRowState.Deleted) == System.Data.DataRowState.Deleted) return;

            // Both references are nulled before Delete while the row is still writable; a row
            // still in the Added state is detached from its table entirely by Delete.
            this._row.SetRefExportedBindingVarNull();
            this._row.SetRefVarNetParaNull();
            this._row.Delete();
        }

        private void AttachToBindingVar(Isa5ExportedBindingVariable bindingVariable)
        {
            // The parent passed in by SetParentCore arrives through an as cast to
            // Isa5ExportedBindingVariable, and its RefExportedBindingVar becomes this row's
            // reference.
            this._row.RefExportedBindingVar = bindingVariable.RefExportedBindingVar;
        }

        protected override void SetParentCore(IAcfElement newParent)
        {
            // Re-parenting to the same parent does nothing; otherwise the row is updated first,
            // and only then does the base class record the new parent.
            if (ReferenceEquals(newParent, this.Parent)) return;

            if (newParent == null)
                this.DeleteInstanceVarNetPara();
            else
                AttachToBindingVar(newParent as Isa5ExportedBindingVariable);

            base.SetParentCore(newParent);
        }

        #endregion //Methods

        #region IIsa5DatabaseWrapper Members

        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            bool lockTaken = false;
            ProjectStructure result;
            try
            {
                System.Threading.Monitor.Enter(this.SyncRoot, ref lockTaken);
                // The owning database is reached through the row's table, and the cast requires
                // that table to belong to a ProjectStructure DataSet.
                result = (ProjectStructure)this._row.Table.DataSet;
            }
            finally
            {
                if (lockTaken) System.Threading.Monitor.Exit(this.SyncRoot);
            }
            return result;
        }

        #endregion
    }
}
