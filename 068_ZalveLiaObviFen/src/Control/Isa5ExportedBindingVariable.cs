/*
 * Wraps one row of the ExportedBindingVars table in a ProjectStructure dataset and exposes it as
 * an element with a parent, a bound variable and a collection of per-instance network parameter
 * values. The row is supplied through SetRow, and most members read it back through GetRow; the
 * database itself is reached through the row's table and its DataSet. The bound symbol is found by
 * RefSymbol in the Symbols table on first use and then cached. The parameter collection is also
 * built on first access. Setting the parent to null deletes the row, while setting any other
 * parent copies that group's key into the row.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ComponentModel;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// Provides a wrap for an IEC exported variable row.
    /// </summary>
    [TypeDescriptionProvider(typeof(TypeDescriptionProviderProxy))]
    [DebuggerDisplay("{Variable.FullName}")]
    public class Isa5ExportedBindingVariable : AcfServiceProviderElement, IIsa5ExportedBindingVariable,
        IIsa5VariableView, IIsa5InstanceExportedVarNetParaCollectionProvider, IIsa5DatabaseWrapper
    {
        /// <summary>
        /// One validator instance is shared by every wrapper, and CreateValidatorCore hands back
        /// this same object.
        /// </summary>
        private static readonly Isa5ExportedBindingVariableValidator _validator = new Isa5ExportedBindingVariableValidator();

        private ProjectStructure.ExportedBindingVarsRow _row;
        /// <summary>
        /// The assignment is guarded by SyncRoot, but GetRow reads the field without taking the
        /// lock.
        /// </summary>
        internal void SetRow(ProjectStructure.ExportedBindingVarsRow exportedBindingVarsRow)
        {
            lock (SyncRoot)
            {
                _row = exportedBindingVarsRow;
            }
        }
        internal ProjectStructure.ExportedBindingVarsRow GetRow()
        {
            return _row;
        }

        public int RefExportedBindingVar
        {
            get { lock (SyncRoot) return GetRow().RefExportedBindingVar; }
        }

        public int RefSymbol
        {
            get { return GetRow().RefSymbol; }
        }

        //save after read
        private Isa5Symbol _symbol;
        /// <summary>
        /// Set once a lookup has run, even when it found nothing, so a missing symbol is cached as
        /// null and is not searched again through Variable.
        /// </summary>
        private bool _symbolInitialized;
        public IAcfVariable Variable
        {
            get
            {
                lock (SyncRoot)
                    return (_symbolInitialized
                                ? (IAcfVariable)_symbol
                                : GetInitialSymbol());
            }
        }

        /// <summary>
        /// Skips the cache: a deleted row yields null, and any other row triggers a fresh lookup,
        /// which also refreshes the cached symbol used by Variable.
        /// </summary>
        public IAcfVariable GetRealVariable()
        {
            if (_row.RowState == DataRowState.Deleted)
            {
                return null;
            }
            return GetInitialSymbol();
        }

        /// <summary>
        /// Looks up the Symbols row whose key equals this row's RefSymbol and stores its wrapper,
        /// or null when no such row exists. Either way it marks the cache as filled.
        /// </summary>
        private Isa5Symbol GetInitialSymbol()
        {
            IIsa5DatabaseWrapper wrapper = (IIsa5DatabaseWrapper)this;
            var database = wrapper.GetDatabase();
            var table = database.Symbols;

            var row = table.FindByRefSymbols(_row.RefSymbol);
            if (row != null)
            {
                _symbol = row.GetWrapper();
            }
            else
            {
                _symbol = null;
            }

            _symbolInitialized = true;

            return _symbol;
        }

        protected override void SetParentCore(IAcfElement newParent)
        {
            // Reassigning the current parent returns early, so the row is neither deleted nor
            // rewritten.
            if (ReferenceEquals(newParent, Parent))
            {
                return;
            }

            if (newParent == null)
            {
                DeleteExportedBindingVar();
            }
            else
            {
                // Only the group's RefExportedBindingGroup key is copied into this row. The base
                // call below runs after the row has been updated.
                AttachToGroup(newParent as Isa5ExportedBindingGroup);
            }

            base.SetParentCore(newParent);
        }

        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            // Null or empty arguments are replaced with an argument that names this element, so
            // the feature check always has an element to test.
            return Isa5Element.ProcessDemandFeature(featureId, AcfFeatureArgs.IsNullOrEmpty(args)
                                                                   ? new AcfElementFeatureArg(this)
                                                                   : args);
        }

        private void DeleteExportedBindingVar()
        {
            // A row that is already deleted is left alone, because ADO.NET throws when a deleted
            // DataRow's values are set.
            if ((GetRow().RowState & DataRowState.Deleted) == DataRowState.Deleted)
            {
                return;
            }
            // Both references are cleared while the row can still be edited, and only then is the
            // row deleted.
            GetRow().SetRefSymbolNull();
            GetRow().SetRefExportedBindingGroupNull();
            GetRow().Delete();
        }

        private void AttachToGroup(Isa5ExportedBindingGroup group)
        {
            _row.RefExportedBindingGroup = group.GetRow().RefExportedBindingGroup;
        }

        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            // The owning DataSet is cast to ProjectStructure; GetInitialSymbol and
            // CreateInstanceExportedVarNetPara reach the tables through this call.
            lock (SyncRoot)
                return (ProjectStructure)_row.Table.DataSet;
        }

        protected override IAcfValidator CreateValidatorCore()
        {
            return _validator;
        }

        #region IIsa5ExportedBindingVariable Members

        /// <summary>
        /// For a symbol whose parent is a POU, the name is qualified with that POU's name: a symbol
        /// Speed in POU Main gives "Speed@Main". A symbol whose parent is a resource gives its bare
        /// name, and any other case gives null.
        /// </summary>
        public string SymbolScopeName
        {
            get
            {
                if (Variable != null)
                {
                    Isa5Symbol symbol = Variable as Isa5Symbol;  // If variable is not a symbol, it should be a complex symbol which have no scope name.
                    if (symbol.Parent is Isa5Pou)
                    {
                        Isa5Pou scopeIsa5Pou = symbol.Parent as Isa5Pou;
                        return symbol.Name + "@" + scopeIsa5Pou.Name;
                    }
                    else if (symbol.Parent is Isa5Resource)
                    {
                        return symbol.Name;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Uses the same formatting as SymbolScopeName, but returns an empty string instead of null
        /// when there is no symbol or the parent is neither a POU nor a resource.
        /// </summary>
        public string GetSymbolScopeName()
        {
            Isa5Symbol symbol = Variable as Isa5Symbol;  // If variable is not a symbol, it should be a complex symbol which have no scope name.
            if (symbol == null)
            {
                return string.Empty;
            }
            if (symbol.Parent is Isa5Pou)
            {
                Isa5Pou scopeIsa5Pou = symbol.Parent as Isa5Pou;
                return symbol.Name + "@" + scopeIsa5Pou.Name;
            }
            else if (symbol.Parent is Isa5Resource)
            {
                return symbol.Name;
            }
            return string.Empty;
        }

        public bool IsFor61499
        {
            get { return GetRow().Is1499; }
        }

        public bool IsComplexMember
        {
            // Reads as false when there is no row, and the setter then does nothing.
            get { return GetRow() != null && GetRow().IsComplexMember; }
            set
            {
                if (GetRow() == null)
                {
                    return;
                }
                GetRow().IsComplexMember = value;
            }
        }

        public string ComplexMemberName
        {
            get
            {
                string memberName;
                lock (SyncRoot)
                {
                    var row = GetRow();
                    // Gives "" both when there is no row and when the column holds a database
                    // null.
                    memberName = (row != null && !row.ComplexMemberNameNull()) ? row.ComplexMemberName : "";
                }
                return memberName;
            }
            set
            {
                lock (SyncRoot)
                {
                    // An equal value returns early, so no write reaches the row.
                    if (ComplexMemberName == value)
                    {
                        return;
                    }

                    GetRow().ComplexMemberName = value;
                }
            }
        }

        #endregion

        public IIsa5InstanceExportedVarNetParaCollection InstanceExportedVarNetParaCollection
        {
            get
            {
                // The collection is created on first access and reused on every later access.
                lock (SyncRoot)
                    return (IIsa5InstanceExportedVarNetParaCollection)GetInstanceExportedVarNetPara();
            }
        }

        private IAcfCollection<IIsa5InstanceExportedVarNetPara> _instanceExportedVarNetPara;
        private IAcfCollection<IIsa5InstanceExportedVarNetPara> GetInstanceExportedVarNetPara()
        {
            return (_instanceExportedVarNetPara ?? InitializeInstanceExportedVarNetPara());
        }
        private IAcfCollection<IIsa5InstanceExportedVarNetPara> InitializeInstanceExportedVarNetPara()
        {
            _instanceExportedVarNetPara = CreateInitialInstanceExportedVarNetPara();
            // The new collection is registered as a child of this element before it is returned.
            PostInitializeChild((IAcfNotifyChange)_instanceExportedVarNetPara);
            return _instanceExportedVarNetPara;
        }
        protected virtual IAcfCollection<IIsa5InstanceExportedVarNetPara> CreateInitialInstanceExportedVarNetPara()
        {
            return new Isa5InstanceExportedVarNetParaCollection(GetInitialInstanceExportedVarNetPara());
        }
        protected IEnumerable<IIsa5InstanceExportedVarNetPara> GetInitialInstanceExportedVarNetPara()
        {
            // Child rows marked deleted are filtered out. The query is lazy, so it runs when the
            // collection enumerates it.
            var items = _row.GetInstance_of_Exported_VarNetParaRows()
                    .Where(row => row.RowState != DataRowState.Deleted)
                    .Select(row => row.GetWrapper());

            return items;
        }

        public IIsa5InstanceExportedVarNetPara CreateInstanceExportedVarNetPara(IIsa5VarNetPara varNetPara, 
                                                                                string paraValue)
        {
            ProjectStructure project = ((IIsa5DatabaseWrapper)this).GetDatabase();
            // The cast gives access to the parameter's row for the typed add method; any other
            // implementation of the interface throws InvalidCastException here.
            var netPara = (Isa5VarNetPara)varNetPara;
            var row = project.Instance_of_Exported_VarNetPara.AddInstance_of_Exported_VarNetParaRow(null,
                                                                                                    netPara.GetRow(),
                                                                                                    paraValue);
            return row.GetWrapper();
        }

        public void ClearInstanceExportedVarNetParaCollection()
        {
            // If the collection was never built, there is nothing to clear and the child rows are
            // left untouched.
            if (_instanceExportedVarNetPara != null)
            {
                _instanceExportedVarNetPara.Clear();
            }
        }
    }
}
