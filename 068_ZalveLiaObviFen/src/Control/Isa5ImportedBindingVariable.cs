/*
 * Wraps one row of the imported binding variables table as an element that binds a source symbol
 * name to a local symbol, reading and writing the row's columns directly. The local symbol, the
 * source name and the last-value flag are cached in fields and refreshed from the row while it is
 * live. Edits pass feature demands and throw for rows flagged Is1499. Setting a parent adds the
 * row to the group's table, clearing it deletes the row, and the exported counterpart is found by
 * source name in the parent group's exported group.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix;


namespace ZalveLia.ObviFen.Control
{
    [TypeDescriptionProvider(typeof(TypeDescriptionProviderProxy))]
    [DebuggerDisplay("{Variable.FullName}")]
    public class Isa5ImportedBindingVariable : AcfServiceProviderElement, IIsa5ImportedBindingVariable, IIsa5VariableView, IIsa5DatabaseWrapper
    {
        #region private attributes

        /// <summary>
        /// The single row this element wraps; SetRow can swap it under the lock, and most members
        /// read it without a null check, so it must be set before use.
        /// </summary>
        ProjectStructure.ImportedBindingVarsRow _row;

        private AcfValue _defaultValue = null;
        /// <summary>
        /// Last value read from the row's LastValue column, returned unchanged once the row is
        /// deleted or detached; false until first read.
        /// </summary>
        private bool _isLastValue = false; // retentive variable

        /// <summary>
        /// Wrapper of the local symbol row, reused while its status lacks the Deleted flag.
        /// </summary>
        private Isa5Symbol _symbol;
        private string _sourceSymbol = null;

        #region common methods made internal



        /// <summary>
        /// Only the row is replaced; the cached symbol, source name and last-value flag stay as
        /// they were.
        /// </summary>
        internal void SetRow(ProjectStructure.ImportedBindingVarsRow importedBindingVarsRow)
        {
            lock (SyncRoot)
            {
                _row = importedBindingVarsRow;
            }
        }

        internal ProjectStructure.ImportedBindingVarsRow GetRow()
        {
            return _row;
        }

        #endregion
        #endregion

        #region ImportedBindingVariable implementation

        /// <summary>
        /// Default value must be changed to LastValue if it is an empty string.
        /// LastValue is boolean not nullable, 
        /// so it is not possible to differenciate between empty LastValue and set to false
        /// For that reason, there is an extra validation in any of the two properties.
        /// See Isa5ImportedBindingVariableValidator.
        /// </summary>
        public IAcfValue DefaultValue
        {
            get
            {
                // Starts empty so that a deleted, detached or null-valued row yields an empty
                // value rather than a stale one.
                _defaultValue = new AcfValue(String.Empty);

                // Zero when neither the Deleted nor the Detached flag is set, that is while the
                // row is still live in its table.
                if ((_row.RowState & (DataRowState.Deleted | DataRowState.Detached)) == 0)
                {
                    if (!_row.IsDefaultValueNull())
                    {
                        string temp = string.Empty;
                        // A StrongTypingException from the typed accessor is swallowed, leaving
                        // temp empty.
                        try
                        {
                            temp = _row.DefaultValue;
                        }
                        catch(StrongTypingException)
                        {
                            // Workaround
                        }
                        _defaultValue = new AcfValue(temp);
                    }
                }
                return _defaultValue;
            }

            set
            {
                if (GetRow().RowState != DataRowState.Deleted)
                {
                    // Checked before the feature demand, so an auto generated group throws even
                    // when the feature would be refused; a refused demand returns without an
                    // error.
                    if (_row.Is1499) throw new InvalidOperationException("It is not possible to change this property when the binding groups is auto generated ");
					
                    if(false == DemandFeature("DefaultValue", Isa5ControlFeatures.EditBindingVariable, AcfFeatureArgs.Empty))
                    {
                        return;
                    }
					
                    String defaultString = value.ToString(null, null);
                    // Non-empty text is stored and clears the last-value flag; empty text switches
                    // to last value only when a default was present, e.g. "5" then "" stores ""
                    // and sets IsLastValue true, while "" then "" changes nothing.
                    if (defaultString != string.Empty)
                    {
                        _row.DefaultValue = value.ToString(null, null);
                        // Goes through the IsLastValue setter, which repeats the Is1499 check and
                        // the feature demand.
                        IsLastValue = false;
                    }
                    else
                    {
                        if ((DefaultValue != null) && (DefaultValue.ToString(null, null) != string.Empty))
                        {
                            _row.DefaultValue = String.Empty;
                            IsLastValue = true;
                        }
                    }
					
                    _defaultValue = new AcfValue(_row.IsDefaultValueNull() ? String.Empty : _row.DefaultValue);
                }
            }
        }

        public bool IsLastValue
        {
            get
            {
                bool result;
                lock (SyncRoot)
                {
                    result = GetInitialLastValue();
                }
                return result;
            }
            set
            {
                lock (SyncRoot)
                {
                    if (_row.Is1499)
                    {
                        throw new InvalidOperationException(
                            "It is not possible to change this property when the binding groups is auto generated ");
                    }

                    if(false == DemandFeature("DefaultValue", Isa5ControlFeatures.EditBindingVariable, AcfFeatureArgs.Empty))
                    {
                        return;
                    }
                    
                    _row.LastValue = value;
                }
            }
        }

        /// <summary>
        /// Reads the column only for a live row; otherwise the value cached from the last live read
        /// is returned.
        /// </summary>
        private bool GetInitialLastValue()
        {
            if ((_row.RowState & (DataRowState.Deleted | DataRowState.Detached)) == 0)
            {
                _isLastValue = _row.LastValue;
            }

            return _isLastValue;
        }


        public IAcfVariable Variable
        {
            get
            {
                IAcfVariable result;
                lock (SyncRoot)
                {
                    result = this.GetInitialSymbol();
                }
                return result;
            }
        }

        /// <summary>
        /// Unlike Variable, this rejects a deleted row first, so a cached symbol that is still
        /// alive is not returned for a deleted binding.
        /// </summary>
        public IAcfVariable GetRealVariable()
        {
            if (_row.RowState == DataRowState.Deleted)
            {
                return null;
            }
            return this.GetInitialSymbol();
        }

        /// <summary>
        /// Gets the ini tial symbol.
        /// </summary>
        /// <returns></returns>
        private Isa5Symbol GetInitialSymbol()
        {
            // The cache is checked before the row, so a live cached symbol is returned even when
            // the row is detached.
            if (_symbol != null)
            {
                if (((_symbol.Status & AcfElementStatus.Deleted) != AcfElementStatus.Deleted))
                {
                    return _symbol;
                }
            }
            // An unusable row returns null but leaves _symbol in place.
            if ((_row == null) || (_row.RowState == DataRowState.Detached) || (_row.RowState == DataRowState.Deleted))
            {
                return null;
            }

            IIsa5DatabaseWrapper db = this;
            ProjectStructure ps = db.GetDatabase();
            ProjectStructure.SymbolsDataTable symbols = ps.Symbols;
            ProjectStructure.SymbolsRow symbol = null;

            // A null RefSymbolVarTo column makes the typed accessor throw StrongTypingException,
            // which is treated as no symbol.
            try
            {
                symbol = symbols.FindByRefSymbols(_row.RefSymbolVarTo);
            }
            catch(StrongTypingException)
            {
                return null;
            }

            if (symbol != null)
            {
                _symbol = symbols.FindByRefSymbols(_row.RefSymbolVarTo).GetWrapper();
                return _symbol;
            }
            {
                // No symbol row has that key, so the cache is cleared and a stale wrapper is not
                // reused.
                _symbol = null;
                return null;
            }
        }
        #endregion

        #region overrided properties - static parent / children

        /// <summary>
        /// Setting the same parent again does nothing, so the row is not added or deleted twice.
        /// </summary>
        protected override void SetParentCore(IAcfElement newParent)
        {
            if (newParent == Parent)
            {
                return;
            }

            if (newParent == null)
            {
                DetachFromGroup();
            }
            else
            {
                AttachToGroup(newParent as Isa5ImportedBindingGroup);
            }
            base.SetParentCore(newParent);
        }

        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            // Empty args are replaced with an argument naming this element, so the feature check
            // knows which element is concerned.
            return Isa5Element.ProcessDemandFeature(featureId, AcfFeatureArgs.IsNullOrEmpty(args) ? new AcfElementFeatureArg(this) : args);
        }

        /// <summary>
        /// Links the row to the group's row first; if the table already holds the row the method
        /// stops there, otherwise the row is added and the group key copied.
        /// </summary>
        private void AttachToGroup(Isa5ImportedBindingGroup group)
        {
            ProjectStructure db = ((IIsa5DatabaseWrapper)group).GetDatabase();
            _row.ImportedBindingGroupsRow = group.GetRow();
            if (db.ImportedBindingVars.Contains(_row)) return;
            db.ImportedBindingVars.AddImportedBindingVarsRow(_row);
            _row.RefImportedBindingGroup = group.GetRow().RefImportedBindingGroup;
        }

        /// <summary>
        /// A row already deleted is left alone; otherwise the source name, symbol key and group key
        /// are nulled before Delete, which turns an added row into a detached one and any other row
        /// into a deleted one.
        /// </summary>
        private void DetachFromGroup()
        {
            if ((GetRow().RowState & DataRowState.Deleted) == DataRowState.Deleted) return;
            GetRow().SetSymbolFromNull();
            GetRow().SetRefSymbolVarToNull();
            GetRow().SetRefImportedBindingGroupNull();
            GetRow().Delete();
        }
        #endregion


        #region acfRegion

        /// <summary>
        /// Requires the parent to be an Isa5ImportedBindingGroup; returns the first exported
        /// variable whose scope name equals SourceSymbol ignoring case, e.g. "Res1.Speed" matches
        /// "res1.speed", or null when there is no exported group or no match.
        /// </summary>
        public Isa5ExportedBindingVariable GetExportedBindingVariable()
        {
            Isa5ImportedBindingGroup groupI5 = Parent as Isa5ImportedBindingGroup;
            Isa5ExportedBindingGroup groupE5 = groupI5.GetExportedGroup();
            if (groupE5 != null)
            {
                foreach (Isa5ExportedBindingVariable bindingVariableE5 in groupE5.BindingVariables.OfType<Isa5ExportedBindingVariable>())
                {
                    if (String.Compare(SourceSymbol, bindingVariableE5.GetSymbolScopeName(),StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return bindingVariableE5;
                    }
                }
            }
            return null;
        }

        public string SourceSymbol
        {
            get
            {
                string result;
                lock (SyncRoot)
                {
                    result = GetInitialSourceSymbol();
                }
                return result;
            }
            set
            {
                lock (SyncRoot)
                {
                    // Both the binding-variable edit feature and the resource edit feature must be
                    // granted; a refusal returns silently.
                    if(false == DemandFeature("SourceSymbol", Isa5ControlFeatures.EditBindingVariable, AcfFeatureArgs.Empty))
                    {
                        return;
                    }
                    
                    if(false == DemandFeature("SourceSymbol", Acf61131Features.EditResource, AcfFeatureArgs.Empty))
                    {
                        return;
                    }
                    
                    // Notifications are raised for Name around the write, which stores the value
                    // in both the row and the cache.
                    NotifyPropertyChanging("Name");
                    _sourceSymbol = _row.SymbolFrom = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// The cache wins; a deleted row or a null column leaves it null, so the row is read again
        /// next time.
        /// </summary>
        private string GetInitialSourceSymbol()
        {
            if (_sourceSymbol != null)
            {
                return _sourceSymbol;
            }
            if ((_row.RowState != DataRowState.Deleted) && (!_row.IsSymbolFromNull()))
            {
                _sourceSymbol = _row.SymbolFrom;
            }
            return _sourceSymbol;
        }

        public IAcfPersistId SourceId
        {
            get { return null; }
            set { }
        }

        #endregion

        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            ProjectStructure result;
            lock (SyncRoot)
            {
                result = (ProjectStructure)_row.Table.DataSet;
            }
            return result;
        }

        /// <summary>
        /// Ture if the Binding Variable is for 61499
        /// </summary>
        public bool IsFor61499
        {
            get {
                return GetRow().Is1499;
            }
        }

        /// <summary>
        /// Indicates if the variable is a complex member (member of an array or a structure)
        /// </summary>
        public bool IsComplexMember
        {
            get
            {
                // False when there is no row; the setter below likewise writes only when a row
                // exists, after the feature demand.
                return GetRow() != null && GetRow().IsComplexMember;
            }

            set
            {
                if(false == DemandFeature("DefaultValue", Isa5ControlFeatures.EditBindingVariable, AcfFeatureArgs.Empty))
                {
                    return;
                }

                if (GetRow() != null)
                {
                    GetRow().IsComplexMember = value;
                }
            }
        }

        /// <summary>
        /// Complex member name (index of an array or field name of a structure member). Only valid if IsComplexMember is true
        /// </summary>
        public string ComplexMemberName
        {
            get
            {
                lock (SyncRoot)
                {
                    ProjectStructure.ImportedBindingVarsRow row = GetRow();
                    // An empty string stands for a missing row or a null column.
                    return row != null && !row.ComplexMemberNameNull() ? row.ComplexMemberName : "";
                }
            }

            set
            {
                lock (SyncRoot)
                {
                    // An unchanged value returns before the feature demand, so no check is made
                    // for a no-op.
                    if (ComplexMemberName == value) return;

                    if(false == DemandFeature("ComplexMemberName", Isa5ControlFeatures.EditBindingVariable, AcfFeatureArgs.Empty))
                    {
                        return;
                    }

                    GetRow().ComplexMemberName = value;
                }
            }
        }

        #region AcfValidationSupport

        private static readonly Isa5ImportedBindingVariableValidator _validator = new Isa5ImportedBindingVariableValidator();

        protected override IAcfValidator CreateValidatorCore()
        {
            return _validator;
        }
        #endregion


        public int RefSymboTo
        {
            // Reads the key column directly, without the StrongTypingException handling used in
            // GetInitialSymbol.
            get { return GetRow().RefSymbolVarTo; }
        }
    }
}
