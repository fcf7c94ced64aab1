/*
 * Represents one parameter of a function or function block as a wrapper over a single
 * Functions_and_FB_Parameters row, reading and writing its name, alias, comment, order, direction,
 * string size, initial value and type keys straight from that row. The data type is resolved
 * lazily: the row's RefDefType key is looked up in the project structure supplied by the library
 * referent companion, wrapped in a sized string type for strings and, when HasDimension is true,
 * in an anonymous parameter array type, then cached in _dataType until ResetDataType clears it.
 * Most setters share one pattern: return if the value is unchanged, return if DemandFeature
 * refuses, write the row, then call DeferPropertyChanged. Setting the parent adds the detached row
 * to the POU's dataset or deletes it, while status, kind and the event entries of a parent
 * function block are kept in line with the parent and direction.
 */
#pragma warning disable 0109

using System;
using System.Linq;
using System.ComponentModel;

using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Aam.Util;

using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// Most persistent state lives in the bound row; the fields below only cache values derived
    /// from it or hold the companion and the shared validator.
    /// </summary>
    [TypeDescriptionProvider(typeof(TypeDescriptionProviderProxy))]
    public class Isa5Parameter : Isa5Variable, IIsa5Parameter, IIsa5StringValueSynchronizer, IIsa5DatabaseWrapper
    {
        /// <summary>
        /// The bound data row; SetRow and DetachFromPou can set it to null, after which
        /// GetIsDeletedCore reports true and most getters fall back to empty or default values.
        /// </summary>
        private ZalveLia.ObviFen.ProjectStructure.Functions_and_FB_ParametersRow _row;
        /// <summary>
        /// Cached resolved type; null means the next GetDataType call rebuilds it from the row. It
        /// may be a string or anonymous array wrapper whose Parent is this parameter, which is what
        /// Dispose checks before disposing it.
        /// </summary>
        private ZalveLia.Acf.Control.IAcfDataType _dataType;
        /// <summary>
        /// Null until first read; InitializeHasDimension then fills it from the dimension table,
        /// and the HasDimension setter overwrites it directly.
        /// </summary>
        private bool? _hasDimension;
        /// <summary>
        /// Supplies the effective project structure used to resolve type keys and holds the library
        /// reference of the current type.
        /// </summary>
        private readonly Isa5LibraryReferentCompanion _libraryReferentCompanion;
        /// <summary>
        /// Null reads as 0 through GetDimensionCrc.
        /// </summary>
        private int? _dimensionCRC;

        /// <summary>
        /// One validator instance is shared by every parameter and returned by CreateValidatorCore.
        /// </summary>
        private static readonly Isa5ParameterValidator _validator = new Isa5ParameterValidator();
        

        public Isa5Parameter()
        {
            // The handler only reacts to string type senders and pushes their length back into
            // StringSize.
            PropertyChanged += OnPropertyChanged;
            // The lambdas are evaluated on each use, so the companion always sees the current row
            // and database, including after SetRow replaces the row.
            this._libraryReferentCompanion = new Isa5LibraryReferentCompanion(() => ((IIsa5DatabaseWrapper)this).GetDatabase(), () => GetRow());
        }

        /// <summary>
        /// Cached status bits; GetStatusCore rewrites them on every read, SetParentCore adds the
        /// deleted state on detach and SetStatus overwrites them.
        /// </summary>
        private AcfElementStatus _status = Isa5Element.DefaultStatus;
        #region Internals
        /// <summary>
        /// Modifies the ACF object to use the specified data row.
        /// </summary>
        /// <param name="row">new data row</param>
        internal void SetRow(ZalveLia.ObviFen.ProjectStructure.Functions_and_FB_ParametersRow row)
        {
            // Writes take SyncRoot, but GetRow reads the field without locking.
            lock (SyncRoot)
            {
                _row = row;
            }
        }
        

        /// <summary>
        /// Gets the data row used by this variable.
        /// </summary>
        /// <returns></returns>
        internal ProjectStructure.Functions_and_FB_ParametersRow GetRow()
        {
            // Returns null once the parameter has been detached or disposed.
            return _row;
        }

        #endregion

        #region IIsa5Parameter Members

        /// <summary>
        /// True when the parameter is an array; the array dimensions themselves are kept on the
        /// anonymous array data type.
        /// </summary>
        public bool HasDimension 
        {
            get 
            {
                // The first read queries the dimension table and caches the answer in
                // _hasDimension.
                if (!_hasDimension.HasValue)
                    return InitializeHasDimension();
                return _hasDimension.GetValueOrDefault();
            }
            set
            {
                // Reading HasDimension here may trigger that first lazy lookup, so the comparison
                // always uses a defined old value.
                if (HasDimension != value)
                {
                    // A refused feature leaves the value untouched and skips the CRC update and
                    // notification below.
                    if (!DemandFeature("SetHasDimension", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty)) return;
                    NotifyPropertyChanging("HasDimension");
                    // The old value is true, so the array is being switched off; the current data
                    // type is then an array wrapper and its dimensions are cleared before the flag
                    // changes.
                    if (HasDimension)
                    {
                        ((IIsa5ArrayType)_dataType).ArrayDimensions.Clear();
                    }
                    // The flag is stored before the type is reset so that a later
                    // InitializeDataType wraps, or no longer wraps, the element type according to
                    // the new value.
                    _hasDimension = value;
                    SetDataTypeToInitialValue();

                    ResetInitialValue();

                    DeferPropertyChanged("HasDimension");
                }
                // Runs even when the value is unchanged, keeping DimensionCRC in step with the
                // current DataType; with HasDimension false it becomes InitialArrayDimensionCRC.
                TrySetDimensionCrc(DataType);
                NotifyPropertiesChanged();
            }
        }

        
        /// <summary>
        /// Public view of the CRC of the array dimensions; 0 until a value has been set.
        /// </summary>
        public int DimensionCRC 
        {
            get
            {
                return GetDimensionCrc();
            }
            set 
            {
                // Takes SyncRoot for the write, then notifies outside the lock.
                lock (SyncRoot)
                {
                    SetDimensionCrc(value);
                }
                NotifyPropertiesChanged();
            }
        }

        private int GetDimensionCrc()
        {
            // An unset CRC reads as 0.
            if (!_dimensionCRC.HasValue)
                return 0;
            return _dimensionCRC.Value;
        }
        
        private void SetDimensionCrc(int crc)
        {
            // An unchanged value returns before the feature check, so no notification is queued.
            if (crc == GetDimensionCrc()) return;
            if (!DemandFeature("SetDataTypeCRC", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty)) return;
            _dimensionCRC = crc;
            DeferPropertyChanged("DimensionCRC");

        }

        /// <summary>
        /// Derives the CRC from the data type: a non-array parameter gets the initial CRC of the
        /// anonymous parameter array type, an array of that anonymous type gets its dimension CRC.
        /// </summary>
        private void TrySetDimensionCrc(IAcfDataType dataType)
        {
            if (!HasDimension) 
            {
                SetDimensionCrc(Isa5AnonymousParameterArrayType.InitialArrayDimensionCRC); 
                return; 
            }
            // Any other type on an array parameter leaves the stored CRC as it is.
            if (dataType is Isa5AnonymousParameterArrayType)
                SetDimensionCrc(((Isa5AnonymousParameterArrayType)dataType).GetArrayDimensionsCRC());
        }

        #endregion

        #region Methods
        /// <summary>
        /// Update the input parameter datatype from its anonymous sub type.
        /// </summary>
        /// <param name="arrayType">The anonymous element array type.</param>
        internal void UpdateDataTypeFromAnonymousElementArrayType(Isa5AnonymousArrayType arrayType)
        {
            // SetDataTypeCore unwraps an anonymous parameter array to its element type, stores
            // that type, then the stale initial value is cleared.
            SetDataTypeCore(arrayType);
            ResetInitialValue();
            NotifyPropertiesChanged();
        }

        /// <summary>
        /// Turns a function parameter into a symbol through the proxy; only a function parent and
        /// only the VarExternal kind are accepted, otherwise it throws before anything changes.
        /// </summary>
        private void ChangeFunctionParameterToSymbol(AcfVariableKind kind)
        {
            if (!(Parent is Isa5Function))
                throw new InvalidOperationException(Globalization.Validation.CannotChangeVariableKind);
            if (kind != AcfVariableKind.VarExternal)
                throw new ArgumentException(Globalization.Validation.InvalidVariableKind);


            // The kind is reset and the direction written before the proxy call, so the proxy sees
            // the new direction; clearing Parent afterwards detaches this parameter from the
            // function.
            ResetKind();
            SetDirection(kind);
            GetProxy().ChangeParameterForSymbol((Isa5Function)this.Parent);
            Parent = null;
            ((Isa5Variable)GetProxy().GetVariable()).NotifyKindChanged();
        }

        /// <summary>
        /// Copies a symbol's row into this parameter's row, taking over only the columns that are
        /// not null in the symbol row, then adopts the symbol's parent and array dimensions.
        /// </summary>
        internal void InternalSymbolTransposition(Isa5Symbol origin)
        {
            ProjectStructure.SymbolsRow symbolRow = origin.GetRow();

            // Notifications are suspended until the token is disposed, so the many row writes
            // below do not each raise a change.
            using (CreateNotificationSuspendToken())
            {
                if (!symbolRow.IsNameNull())
                    GetRow().Name = symbolRow.Name;

                if (!symbolRow.IsRefDefTypeNull())
                    GetRow().RefDefType = symbolRow.RefDefType;

                if (!symbolRow.IsRefDirectionNull())
                {
                    // Reverse lookup in the direction map: all codes whose kind equals the
                    // symbol's Kind; the first is taken, and with no match RefParDirection stays
                    // as it was.
                    var filteredDirections = Isa5ToAcfAssociations.ParameterDirections.Keys.Where(code => Isa5ToAcfAssociations.ParameterDirections[code] == origin.Kind);
                    if (filteredDirections.Any())
                        this.GetRow().RefParDirection = filteredDirections.First();
                }

                if (!symbolRow.IsRefVarInstanceNull())
                    GetRow().RefParamInstance = symbolRow.RefVarInstance;
                if (!symbolRow.IsRefLibraryNull())
                    GetRow().RefLibrary = symbolRow.RefLibrary;
                if (!symbolRow.IsInitialValueNull())
                    GetRow().InitValue = symbolRow.InitialValue;
                if (!symbolRow.IsSingleTextLineNull())
                    GetRow().SingleTextLine = symbolRow.SingleTextLine;
                if (!symbolRow.IsStringSizeNull())
                    GetRow().StringSize = symbolRow.StringSize;
                if (!symbolRow.IsOrderNull())
                    GetRow().Order = symbolRow.Order;

                // Parent is set after the row has been filled, so AttachToPou adds an already
                // complete row to the table when the row is still detached.
                Parent = origin.Parent;
                // Only an anonymous array type carries dimensions: HasDimension is switched first
                // so DataType becomes an array wrapper, then the symbol's dimensions are copied
                // into it.
                if (origin.DataType is Isa5AnonymousArrayType)
                {
                    HasDimension = origin.HasDimension;
                    // Cast assumes that after HasDimension was set the DataType is an
                    // IIsa5ArrayType.
                    var arrayType = ((IIsa5ArrayType)this.DataType);
                    arrayType.UpdateDimensions(((IAcfArrayType)origin.DataType).ArrayDimensions.ToArray());
                }
            }
        }

        /// <summary>
        /// Writes the initial value text to the InitValue column; unchanged text and a refused
        /// feature both return early without a notification.
        /// </summary>
        private void SetInitialStringValue(string textValue)
        {
            if (textValue == GetStringInitialValue()) return;
            if (!DemandFeature("SetInitialValue", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty)) return;
            GetRow().InitValue = textValue;
            DeferPropertyChanged("InitialValue");

            // The CRC is refreshed from the current data type after every stored change of the
            // initial value.
            TrySetDimensionCrc(GetDataType());
        }

        private string GetStringInitialValue()
        {
            // A null column reads as an empty string, so resetting a null value to empty is
            // treated as no change.
            if (GetRow().IsInitValueNull()) return String.Empty;
            return GetRow().InitValue;
        }


        /// <summary>
        /// Initializes the outer collection if nessecary.
        /// </summary>
        /// <returns>Initialized instance of a collection in which this element can reside</returns>
        public override IAcfCollection InitializeOuterCollectionIfNecessary()
        {
            // The owning POU row's wrapper supplies the variables collection, creating it if
            // needed.
            var pouRow = GetRow().GetOwner();

            return pouRow.GetWrapper().InitializeVariablesIfNecessary();
        }

        /// <summary>
        /// Releases the data type subscription and the row reference; only a data type whose Parent
        /// is this parameter, such as a string or array wrapper built here, is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnsubscribeFromDataTypeIfRequired(this._dataType);
                if (this._dataType != null && this._dataType.Parent == this)
                {
                    Isa5Element.DisposePart(this._dataType);
                }
                this._dataType = null;
                this._row = null;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// Returns the shared static instance rather than creating a new validator.
        /// </summary>
        protected override IAcfValidator CreateValidatorCore()
        {
            return _validator;
        }

        protected override string GetNameCore()
        {
            // A null row or a null Name column gives an empty name.
            if (_row == null || _row.IsNameNull())
                return String.Empty;
            return _row.Name;
        }

        /// <summary>
        /// Inside a function block whose Kind is FunctionBlock, renaming also renames the local
        /// event input block of an event input and replaces the defined word of an event output;
        /// elsewhere only the Name column is written.
        /// </summary>
        protected override void SetNameCore(string newName)
        {
            var fb = this.Parent as Isa5FunctionBlock;

            if (fb != null && fb.Kind == AcfPouKind.FunctionBlock)
            {
                if (this.Kind == AcfVariableKind.EventInput)
                    fb.RenameLocalEventInputFB(Isa5FunctionBlock.GetLocalEventInputName(this.Name),
                                               Isa5FunctionBlock.GetLocalEventInputName(newName));

                // The old name is read before the column is overwritten, because the defined word
                // to remove is the old one.
                var initialName = string.Empty;
                if (_row.IsNameNull() == false)
                    initialName = _row.Name;

                _row.Name = newName;
                if (this.Kind == AcfVariableKind.EventOutput)
                {
                    fb.RemoveEventOutputDefinedWord(initialName);
                    fb.AddEventOutputDefinedWord(newName);
                }
            }
            else
                _row.Name = newName;
        }

        /// <summary>
        /// Handles reparenting: unsubscribes from the old parent's save events, then either deletes
        /// the row on detach or subscribes, validates and adds the row to the new POU.
        /// </summary>
        protected override void SetParentCore(IAcfElement newParent)
        {
            // Setting the same parent again does nothing.
            if (newParent == this.Parent)
                return;
            if (this.Parent != null)
            {
                UnsubscribeFromParentNotifications(this.Parent);
            }

            if (newParent == null)
            {
                //Being detached from the tree structure.
                DetachFromPou();
            }
            else
            {
                SubscribeToParentNotifications(newParent);
                // Moving between parents of different runtime types is rejected, for example from
                // a function to a function block.
                if (this.Parent != null && this.Parent.GetType() != newParent.GetType())
                    throw new ArgumentException("Cannot change owner type", "newParent");

                ValidateHierarchy(newParent);

                // The new parent is cast to Isa5Pou, so only a POU can take this parameter.
                AttachToPou((Isa5Pou)newParent);
            }

            // Detaching a parameter that had a parent marks the cached status as deleted.
            if (this.Parent != null && newParent == null)
                Isa5RowWrapper.UpdateDeletedStatus(ref _status);

            // The base call comes last, so this.Parent still returns the old parent in every check
            // above.
            base.SetParentCore(newParent);
            
        }

        private void UnsubscribeFromParentNotifications(IAcfElement owner)
        {
            var notifyChanges = owner as IAcfNotifyDocumentChange;
            if (notifyChanges != null)
            {
                notifyChanges.DocumentSaving -= OnParentSaving;
                notifyChanges.DocumentSaved -= OnParentSaved;
            }
        }


        /// <summary>
        /// Unsubscribing first means repeated calls for the same owner leave one handler of each
        /// kind, not two.
        /// </summary>
        private void SubscribeToParentNotifications(IAcfElement owner)
        {
            UnsubscribeFromParentNotifications(owner);

            var notifyChanges = owner as IAcfNotifyDocumentChange;
            if (notifyChanges != null)
            {
                notifyChanges.DocumentSaving += OnParentSaving;
                notifyChanges.DocumentSaved += OnParentSaved;
            }
        }

        /// <summary>
        /// Before the parent document is saved, RefDefType is synced with the key of the type the
        /// parameter currently resolves to.
        /// </summary>
        private void OnParentSaving(object sender, AcfDocumentSavingEventArgs e)
        {
            this.UpdateReferenceToLibrary();
        }

        private void UpdateReferenceToLibrary()
        {
            // Only types that came from a library are synced; a RefLibrary of 0 skips the update.
            if (this.LibraryReference == null || this._row.RefLibrary == 0)
                return;

            // POU types are keyed by RefPOUs, definition types by RefDefType; the column is
            // written only when the key differs.
            if (this.DataType is Isa5Pou)
            {
                var pouRow = ((Isa5Pou)this.DataType).GetPouRow();
                if (pouRow != null && this._row.RefDefType != pouRow.RefPOUs)
                    this._row.RefDefType = pouRow.RefPOUs;
            }
            else if (this.DataType is Isa5DefinitionType)
            {
                var defTypeRow = ((Isa5DefinitionType)this.DataType).GetRow();
                if (defTypeRow != null && this._row.RefDefType != defTypeRow.RefDefType)
                    this._row.RefDefType = defTypeRow.RefDefType;
            }
        }

        private void OnParentSaved(object sender, AcfDocumentSavedEventArgs e)
        {
        }

        /// <summary>
        /// The persistent id comes straight from the row.
        /// </summary>
        protected override AcfPersistId CreateIdCore()
        {
            return _row.PersistId;
        }

        /// <summary>
        /// Starts from the parent's denied accesses, then adjusts the protection bits by direction
        /// before the row decides the deletion state.
        /// </summary>
        protected override AcfElementStatus GetStatusCore()
        {
            // Read-Only status swap
            _status = Isa5Element.FollowParentDenyAccesses(this, ref _status);
            
           
            if ((_status & AcfElementStatus.Deleted) != AcfElementStatus.Deleted)
            {
                // A parameter without a direction is always read only while not deleted.
                if (Direction == Isa5ParameterDirection.None)
                    _status = _status | AcfElementStatus.ReadOnly;

                // Retain parameters of a function drop the Protected bit; for example a status of
                // ReadOnly plus Protected becomes ReadOnly alone.
                if (this.Parent is IAcfFunction && Direction == Isa5ParameterDirection.Retain)
                    _status = _status & ~AcfElementStatus.Protected;
            }

            // Deletion status
            return Isa5RowWrapper.UpdateStatus(_row, ref _status);
        }

        /// <summary>
        /// The value is overwritten again by GetStatusCore on the next status read.
        /// </summary>
        public void SetStatus(AcfElementStatus status)
        {
            _status = status;
        }

        /// <summary>
        /// Links the row to the POU and adds it to the POU's dataset; a row that is no longer
        /// detached is left as it is.
        /// </summary>
        private void AttachToPou(Isa5Pou pou)
        {
            var dataset = ((IIsa5DatabaseWrapper)pou).GetDatabase();

            var parameterRow = this.GetRow();

            if (parameterRow.RowState != System.Data.DataRowState.Detached)
                return; //can't attach this parameter

            // RefPOUs is pointed at the owning POU before the row enters the table.
            if (parameterRow.IsRefPOUsNull() || parameterRow.RefPOUs != pou.GetPouRow().RefPOUs)
                parameterRow.RefPOUs = pou.GetPouRow().RefPOUs;

            dataset.Functions_and_FB_Parameters.AddFunctions_and_FB_ParametersRow(parameterRow);
        }

        /// <summary>
        /// Clears the link to the POU and deletes the row; a row still in the Added state is
        /// removed outright by DataRow.Delete, any other is marked Deleted.
        /// </summary>
        private void DetachFromPou()
        {
            var parameterRow = this.GetRow();

            parameterRow.SetRefPOUsNull();
            parameterRow.Delete();
            // Dropping the row makes GetIsDeletedCore report true from now on.
            SetRow(null);
        }

        protected override bool GetIsDeletedCore()
        {
            // A missing row counts as deleted.
            if (_row == null)
                return true;
            return _row.RowState == System.Data.DataRowState.Deleted;
        }

        protected override string GetAlias()
        {
            // A null row or a null ShortName column gives an empty alias.
            if (_row == null || _row.IsShortNameNull())
                return String.Empty;
            return _row.ShortName;
        }

        /// <summary>
        /// Validates the length against the MaxLength of the ShortName column before writing; an
        /// unchanged alias returns first.
        /// </summary>
        protected override void SetAlias(string alias)
        {
            if (alias == GetAlias()) return;
            Isa5LengthValidator.Validate(this, Globalization.Viewpoints.VariableAlias, alias, 0, this.GetRow().Table.Columns["ShortName"].MaxLength);
            _row.ShortName = alias;

            DeferPropertyChanged("Alias");
        }

        /// <summary>
        /// Accepts only VarInput, VarOutput, EventInput, EventOutput and VarExternal; a POU
        /// instance parameter must also pass the first check. For example POUInstance with VarInOut
        /// passes the first check but the switch returns false, so only VarExternal is valid for a
        /// POU instance.
        /// </summary>
        protected override bool IsValidVariableKind(AcfVariableKind variableKind)
        {
            if (this.TypeModifier == Isa5VariableTypeModifier.POUInstance &&
                (variableKind != AcfVariableKind.VarExternal && variableKind != AcfVariableKind.VarInOut &&
                 variableKind != AcfVariableKind.RetainParameter))
                return false;
            switch (variableKind)
            {
                case AcfVariableKind.VarInput:
                case AcfVariableKind.VarOutput:
                case AcfVariableKind.EventInput:
                case AcfVariableKind.EventOutput:
                case AcfVariableKind.VarExternal:
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Inputs are read only and outputs write only from the parameter's point of view; every
        /// other kind is read and write.
        /// </summary>
        protected override AcfReadWriteAccess GetAccessRights()
        {
            switch (GetKindCore())
            {
                case AcfVariableKind.VarInput:
                case AcfVariableKind.EventInput:
                    return AcfReadWriteAccess.ReadOnly;
                case AcfVariableKind.VarOutput:
                case AcfVariableKind.EventOutput:
                    return AcfReadWriteAccess.WriteOnly;
                default:
                    return AcfReadWriteAccess.ReadWrite;
            }
        }

        /// <summary>
        /// Parameters never carry a modifier.
        /// </summary>
        protected override AcfVariableModifier GetModifier()
        {
            return AcfVariableModifier.None;
        }

        /// <summary>
        /// The parent is the scope when it implements IAcfScope, otherwise null.
        /// </summary>
        [Obsolete]
        protected override IAcfScope GetInitialScope()
        {
            return this.Parent as IAcfScope;
        }

        /// <summary>
        /// Ignored: any scope passed in is discarded.
        /// </summary>
        [Obsolete]
        protected override void SetScope(IAcfScope scope)
        {
            //Scope has been deprecated in Isa5Parameters
        }

        /// <summary>
        /// A null cache triggers a rebuild, which itself returns null when the row is missing or
        /// deleted.
        /// </summary>
        protected override IAcfDataType GetDataType()
        {
            if (_dataType == null)
                return InitializeDataType();
            return _dataType;
        }

        /// <summary>
        /// Stores a new data type: undefined types clear the keys, event kinds require Bool, then
        /// the cache and initial value are reset, the type key is written and the wrappers are
        /// rebuilt.
        /// </summary>
        protected override void SetDataType(IAcfDataType dataType)
        {
            if (dataType == GetDataType())
                return;

            // Null or Undefined clears both type keys and returns before DataType is marked
            // changed and before the CRC update.
            if (dataType == null || dataType.StandardDataType == AcfStandardDataType.Undefined)
            {
                GetRow().SetRefDefTypeNull();
                GetRow().SetRefLibraryNull();
                this.SetDataTypeToInitialValue();
                return;
            }

            // Event parameters accept only Bool; the exception lists the Bool type as the valid
            // choice when the finder supplies it, otherwise it names the rejected type.
            if (this.Kind == AcfVariableKind.EventInput || this.Kind == AcfVariableKind.EventOutput)
            {
                if (dataType.StandardDataType != AcfStandardDataType.Bool)
                {
                    var potentialTypes = new System.Collections.Generic.List<IAcfDataType>();
                    var finder = (IIsa5StandardDataTypeFinder)this.GetService(typeof(IIsa5StandardDataTypeFinder));

                    if (finder != null)
                    {
                        var boolType = finder.FindStandardDataType(AcfStandardDataType.Bool);
                        if (boolType != null)
                        {
                            potentialTypes.Add(boolType);

                            throw Isa5VariableExceptionBuilder.InvalidDataTypeException(potentialTypes);
                        }
                    }
                    throw Isa5VariableExceptionBuilder.InvalidDataTypeException(dataType);

                }
            }

            // Order matters: the old cache is cleared and its reference checked, the old initial
            // value is cleared, then the new key is written and InitializeDataType rebuilds string
            // and array wrappers from the row.
            ResetDataType();
            ResetInitialValue();

            this._libraryReferentCompanion.ResetLibraryReference();

            SetDataTypeCore(dataType);
            InitializeDataType();

            DeferPropertyChanged("DataType");

            // During an import the CRC is left as stored rather than recomputed.
            if (!IsImporting)
            {
                TrySetDimensionCrc(dataType);
            }
        }

        /// <summary>
        /// Unwraps an anonymous parameter array to its element type, since the array shape is
        /// tracked separately through HasDimension, then writes the type by the current
        /// TypeModifier.
        /// </summary>
        private void SetDataTypeCore(IAcfDataType dataType)
        {
            if (dataType is Isa5AnonymousParameterArrayType)
                dataType = ((Isa5AnonymousParameterArrayType)dataType).ElementDataType;

            switch (this.TypeModifier)
            {
                case Isa5VariableTypeModifier.None:
                case Isa5VariableTypeModifier.Variable:
                    SetVariableDataType(dataType);
                    break;
                case Isa5VariableTypeModifier.POUInstance:
                    SetPOUInstanceDataType(dataType);
                    break;
                default:
                    throw Isa5VariableExceptionBuilder.InvalidTypeModifierException();

            }
        }

        /// <summary>
        /// Resolves the type from the row, wraps a string in a sized string type and an array
        /// parameter in an anonymous array type, subscribes to it and caches it.
        /// </summary>
        protected override IAcfDataType InitializeDataType()
        {
            // A missing or deleted row returns null and leaves the cache empty, so the next read
            // tries again.
            if (_row == null || _row.RowState == System.Data.DataRowState.Deleted)
                return null;

            this._dataType = this.GetInitialDataType();
            var dataTypeCollectionProvider = AcfPart.FindSubpart<IAcfDataTypeCollectionProvider>((IAcfPart)_dataType);
            if (dataTypeCollectionProvider != null)
            {
                // The result is discarded; the call only enumerates the provider's DataTypes once.
                dataTypeCollectionProvider.DataTypes.Any();
            }
            // A string is wrapped first, so an array parameter becomes an array of sized strings,
            // not a sized string of arrays.
            if (_dataType.StandardDataType == AcfStandardDataType.String)
            {
                InitializeStringType(_dataType);
            }

            if (HasDimension)
            {
                //Only one array dimension is possible at this moment
                InitializeAnonymousArrayType();
            }

            SubscribeToDataType(this._dataType);
            return _dataType;
        }

        /// <summary>
        /// Before dropping the cache, checks that the stored type key still names an existing row
        /// and clears both keys if it does not; detached or deleted rows skip the check.
        /// </summary>
        protected override void ResetDataType()
        {
            UnsubscribeFromDataTypeIfRequired(this._dataType);

            if (_row != null && _row.RowState != System.Data.DataRowState.Detached && _row.RowState != System.Data.DataRowState.Deleted)
            {
                var effectiveProjectStructure = this._libraryReferentCompanion.GetEffectiveProjectStructure();

                if (effectiveProjectStructure != null && !_row.IsRefDefTypeNull())
                {
                    //make sure referenced type still exists
                    switch (this.TypeModifier)
                    {
                        case Isa5VariableTypeModifier.Variable:
                        case Isa5VariableTypeModifier.None:
                            ProjectStructure.Definition_typeRow defRow = effectiveProjectStructure.Definition_type.FindByRefDefType(_row.RefDefType);
                            if (defRow == null)
                            {
                                _row.SetRefDefTypeNull();
                                _row.SetRefLibraryNull();
                            }
                            break;
                        case Isa5VariableTypeModifier.POUInstance:
                            ProjectStructure.POUsRow refPou = effectiveProjectStructure.POUs.FindByRefPOUs(_row.RefDefType);
                            if (refPou == null)
                            {
                                _row.SetRefDefTypeNull();
                                _row.SetRefLibraryNull();
                            }
                            break;
                        default:
                            throw Isa5VariableExceptionBuilder.InvalidTypeModifierException();


                    }


                }
            }

            _dataType = null;
            this._libraryReferentCompanion.ResetLibraryReference();
        }

        /// <summary>
        /// POU instance parameters resolve to a function block, all others to a definition type.
        /// </summary>
        private IAcfDataType GetInitialDataType()
        {
            switch (this.TypeModifier)
            {
                case Isa5VariableTypeModifier.None:
                case Isa5VariableTypeModifier.Variable:
                    return GetInitialVariableDataType();
                case Isa5VariableTypeModifier.POUInstance:
                    return GetInitialPouInstanceDataType();


            }

            // TypeModifier.Variable is handled like None; any other modifier throws when its type
            // is first built.
            throw new InvalidOperationException("RefParamInstance");
        }

        /// <summary>
        /// A missing project structure, a null key or a key with no matching row all give a new
        /// undefined type instead of null.
        /// </summary>
        private IAcfDataType GetInitialVariableDataType()
        {
            var effectiveProjectStructure = this._libraryReferentCompanion.GetEffectiveProjectStructure();

            if (effectiveProjectStructure == null || _row.IsRefDefTypeNull())
            {
                return new Isa5UndefinedDataType();
            }

            ProjectStructure.Definition_typeRow typeRow = effectiveProjectStructure.Definition_type.FindByRefDefType(_row.RefDefType);

            if (typeRow == null)
                return new Isa5UndefinedDataType();


            return typeRow.GetWrapper();


        }

        /// <summary>
        /// Resolves RefDefType as a POU key; a POU that is not a function block also gives an
        /// undefined type.
        /// </summary>
        private IAcfDataType GetInitialPouInstanceDataType()
        {
            var effectiveProjectStructure = this._libraryReferentCompanion.GetEffectiveProjectStructure();

            if (effectiveProjectStructure == null || _row.IsRefDefTypeNull())
            {
                return new Isa5UndefinedDataType();
            }

            ProjectStructure.POUsRow pouRow = effectiveProjectStructure.POUs.FindByRefPOUs(_row.RefDefType);
            if (pouRow == null)
                return new Isa5UndefinedDataType();
            Isa5FunctionBlock functionBlockDatatype = pouRow.GetWrapper() as ZalveLia.ObviFen.Control.Iec61131.Isa5FunctionBlock;

            if (functionBlockDatatype == null)
                return new Isa5UndefinedDataType();

            return functionBlockDatatype;
        }

        /// <summary>
        /// Writes a plain type: an AnyPouInstance type switches the parameter to a POU instance, a
        /// sized string stores its length, a definition type is stored as a key and any other type
        /// is cached directly.
        /// </summary>
        private void SetVariableDataType(IAcfDataType acfDataType)
        {
            // Only input parameters may take a POU instance type; the keys are cleared before the
            // modifier switches so no stale definition key remains.
            if (acfDataType.StandardDataType == AcfStandardDataType.AnyPouInstance)
            {
                if (this.Direction != Isa5ParameterDirection.Input)
                {
                    throw Isa5VariableExceptionBuilder.InvalidDataTypeException(acfDataType);
                }
                GetRow().SetRefDefTypeNull();
                GetRow().SetRefLibraryNull();
                TypeModifier = Isa5VariableTypeModifier.POUInstance;
                SetPOUInstanceDataType(acfDataType);


                return;
            }

            // Captured before acfDataType is replaced by the equivalent type, since that type is
            // no longer an Isa5StringType.
            bool isSizedString = acfDataType is Isa5StringType;
            if (acfDataType is Isa5StringType)
            {
                StringSize = ((Isa5StringType)acfDataType).Length;
                acfDataType = ((Isa5StringType)acfDataType).EquivalentStringType;
            }

            if (acfDataType is Isa5DefinitionType)
            {
                Isa5DefinitionType defType = acfDataType as Isa5DefinitionType;

                // Only the key is stored; InitializeDataType later builds the wrapper from it.
                _row.RefDefType = defType.GetRow().RefDefType;
                _libraryReferentCompanion.SetLibraryReference(Isa5LibraryReference.FindElementAmongReferencedLibraries(this, defType));

                if (acfDataType.StandardDataType == AcfStandardDataType.String)
                {
                    // A string definition type gets 80 characters by default unless a sized string
                    // supplied its length, and every non-string type gets 0, in line with the
                    // StringSize contract.
                    if (!isSizedString)
                        StringSize = 80;
                }
                else
                {
                    StringSize = 0;
                }
            }
            else
            {
                // A type that is not a definition type is kept only in the cache, not in the row.
                _dataType = acfDataType;
            }

            DeferPropertyChanged("DataType");
        }

        /// <summary>
        /// Writes a POU instance type; any other type switches the modifier back to None and goes
        /// through SetVariableDataType, which then cannot call back here because the type is not
        /// AnyPouInstance.
        /// </summary>
        private void SetPOUInstanceDataType(IAcfDataType acfDataType)
        {
            if (acfDataType.StandardDataType != AcfStandardDataType.AnyPouInstance)
            {
                GetRow().SetRefDefTypeNull();
                GetRow().SetRefLibraryNull();
                TypeModifier = Isa5VariableTypeModifier.None;
                SetVariableDataType(acfDataType);
                return;
            }
            var pouInstanceType = (IAcfPouInstanceType)acfDataType;
            var agoraFB = pouInstanceType.Pou as Isa5FunctionBlock;

            // Only function block instances are accepted as the type.
            if (agoraFB == null)
                throw Isa5VariableExceptionBuilder.InvalidDataTypeException(pouInstanceType);

            var parentFB = this.Parent as Isa5FunctionBlock;

            // A type that reports the parent block among its descendants is rejected, keeping the
            // parent block out of its own parameter's type.
            if (parentFB != null && (acfDataType.HasDescendantOfType(parentFB)))
            {
                throw Isa5VariableExceptionBuilder.InvalidDataTypeException(pouInstanceType);
            }


            // The POU key of the function block is stored as the type key.
            _row.RefDefType = agoraFB.GetPouRow().RefPOUs;
            _libraryReferentCompanion.SetLibraryReference(Isa5LibraryReference.FindElementAmongReferencedLibraries(this, agoraFB));

            DeferPropertyChanged("DataType");
        }

        /// <summary>
        /// The new string type takes its length from the StringSize column.
        /// </summary>
        protected virtual IAcfStringType CreateStringType(IAcfDataType equivalent)
        {
            var stringType = new Isa5StringType();
            stringType.SetInitialLength(this.StringSize);
            stringType.EquivalentStringType = equivalent;
            return stringType;
        }

        private IAcfDataType InitializeStringType(IAcfDataType equivalent)
        {
            _dataType = CreateStringType(equivalent);
            this.PostInitializeChild(_dataType);
            return _dataType;
        }

        protected virtual Isa5AnonymousArrayType CreateAnonymousArrayType(IAcfDataType dataType)
        {
            var arrayType = new Isa5AnonymousParameterArrayType(this);
            //note : do not initialize this type from the current _dataType, IsImporting==true
            //Yet, will call it just in case some developer forgot about the IsImporting override
            arrayType.ElementDataType = dataType;
            return arrayType;
        }

        /// <summary>
        /// Wraps whatever type is cached at this point, which may already be a sized string
        /// wrapper.
        /// </summary>
        private IAcfDataType InitializeAnonymousArrayType()
        {
            _dataType = CreateAnonymousArrayType(_dataType);
            this.PostInitializeChild(_dataType);
            return _dataType;
        }

        /// <summary>
        /// Builds the initial value from the InitValue text, treating a null column as empty;
        /// complex types get a body value over their fields in ST.
        /// </summary>
        protected override IAcfValue CreateInitialValue()
        {
            var cleanValue = _row.IsInitValueNull() ? String.Empty : _row.InitValue;

            if (this.DataType.IsComplexType)
            {
                var bodyValue = new Isa5ComplexBodyValue(cleanValue, ((IAcfFieldCollectionProvider)this.DataType).Fields, false, null,
                                                         Isa5Language.ST);
                return bodyValue;
            }

            return new Isa5SimpleBodyValue(cleanValue, GetDataType());
        }

        /// <summary>
        /// Text that Isa5ElementaryValue counts as empty clears the stored value instead of being
        /// written.
        /// </summary>
        protected override void SetInitialValueCore(IAcfValue value)
        {
            var replyValue = value.ToString();
            if (Isa5ElementaryValue.IsNullOrEmpty(replyValue))
            {
                ResetInitialValue();
                GetInitialValue();
                return;
            }
            // The base call runs before the row write, then the text form is stored in InitValue.
            base.SetInitialValueCore(value);
            SetInitialStringValue(replyValue);
        }

        /// <summary>
        /// A detached parameter has no row, so only the base value is reset.
        /// </summary>
        protected override void ResetInitialValue()
        {
            if (this._row != null)
                SetInitialStringValue(String.Empty);
            base.ResetInitialValue();
        }

        protected override string GetCommentCore()
        {
            // A null SingleTextLine column gives an empty comment.
            if (_row.IsSingleTextLineNull())
                return String.Empty;
            return _row.SingleTextLine;
        }

        protected override void SetCommentCore(string comment)
        {
            if (comment == null)
                throw new ArgumentNullException("comment");

            // Validates the length against the MaxLength of the SingleTextLine column before
            // writing.
            Isa5LengthValidator.Validate(this, Globalization.Viewpoints.Comment, comment, 0, this.GetRow().Table.Columns["SingleTextLine"].MaxLength);
            _row.SingleTextLine = comment;
        }

        protected override AcfVariableKind GetInitialKind()
        {
            // The kind is derived from the row's direction code through the direction map.
            return Isa5ToAcfAssociations.ParameterDirections[_row.RefParDirection];
        }

        /// <summary>
        /// Changes the kind: removes the old event entries from a parent function block, writes the
        /// new direction, forces Bool for event kinds, adds the new event entries and notifies the
        /// parent POU.
        /// </summary>
        protected override void SetKindCore(AcfVariableKind kind)
        {

            if (!this.DemandFeature("SetKind", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty))
                return;
            // The old kind's entries are removed before ResetKind, while Kind and Name still
            // describe the old state.
            if ((this.Parent is Isa5FunctionBlock) && (this.Parent as Isa5FunctionBlock).Kind == AcfPouKind.FunctionBlock)
            {

                switch (this.Kind)
                {
                    case AcfVariableKind.EventInput:
                        (this.Parent as Isa5FunctionBlock).RemoveLocalEventInputFB(Isa5FunctionBlock.GetLocalEventInputName(this.Name));
                        break;

                    case AcfVariableKind.EventOutput:
                        (this.Parent as Isa5FunctionBlock).RemoveEventOutputDefinedWord(this.Name);
                        break;
                }
            }

            ResetKind();

            // Function parents go through the function rules, which may turn an output into a
            // symbol.
            if (this.Parent is IIsa5Function)
                SetFunctionVariableKind(kind);
            else
                SetDirection(kind);


            // Event kinds always get the Bool type when the finder service is available; without
            // it the type is left as it is.
            if (kind == AcfVariableKind.EventInput || kind == AcfVariableKind.EventOutput)
            {
                var boolFinder = this.GetService(typeof(IIsa5StandardDataTypeFinder)) as IIsa5StandardDataTypeFinder;

                if (boolFinder != null)
                {
                    DataType = boolFinder.FindStandardDataType(AcfStandardDataType.Bool);
                }

            }

            // Falls back to the POU service when the parameter has no function block parent yet.
            Isa5FunctionBlock parentFb = this.Parent as Isa5FunctionBlock;

            if (parentFb == null)
                parentFb = this.GetService(typeof(IAcfPou)) as Isa5FunctionBlock;

            if (parentFb != null && parentFb.Kind == AcfPouKind.FunctionBlock)
            {

                // A local event input block needs an attached function block; when it is missing
                // or adding it throws NotSupportedException, an error box is shown and the kind
                // change still stands.
                if (kind == AcfVariableKind.EventInput && this.Parent != null)
                {
                    try
                    {
                        var fb = this.Parent as Isa5FunctionBlock;
                        if (fb != null) fb.AddLocalEventInputFB(Isa5FunctionBlock.GetLocalEventInputName(this.Name), true);
                        else
                            System.Windows.Forms.MessageBox.Show(Globalization.Control.LocalEventInputFunctionBlockMissingError,
                                                                     Globalization.Control.Error,
                                                                     System.Windows.Forms.MessageBoxButtons.OK,
                                                                     System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    catch (System.NotSupportedException)
                    {
                        System.Windows.Forms.MessageBox.Show(Globalization.Control.LocalEventInputFunctionBlockMissingError, Globalization.Control.Error,
                                                                 System.Windows.Forms.MessageBoxButtons.OK,
                                                                 System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
                else if (kind == AcfVariableKind.EventOutput)
                {
                    // Event outputs only register a defined word when the parent is a function
                    // block.
                    var parent = this.Parent as Isa5FunctionBlock;
                    if (parent != null)
                    {
                        parent.AddEventOutputDefinedWord(this.Name);
                    }
                }
            }

            //Variable side effect
            if (this.Parent is Isa5Pou)
            {
                ((Isa5Pou)this.Parent).OnPouVariableKindPropertyChanged();
            }
        }

        /// <summary>
        /// A missing or deleted row gives the default variable attributes; a null column gives
        /// output parameter attributes for function outputs and the fixed value 4096 otherwise.
        /// </summary>
        protected override int GetAttributesCore()
        {
            if (_row == null || _row.RowState == System.Data.DataRowState.Deleted)
                return Isa5AttributesUtility.DefaultVariableAttributes;

            if (_row.IsAttributesNull())
            {
                if ((this.Parent is IAcfFunction) && (this.Kind == AcfVariableKind.VarOutput))
                    return Isa5AttributesUtility.OutputParameterAttributes;
                return 4096;
            }

            return _row.Attributes;
            
        }

        /// <summary>
        /// Writes are ignored for a missing or deleted row; the value is passed through
        /// ValidateAttributes with the current status first.
        /// </summary>
        protected override void SetAttributesCore(int attributes)
        {
            if (_row == null || _row.RowState == System.Data.DataRowState.Deleted) return;
            _row.Attributes = Isa5AttributesUtility.ValidateAttributes(attributes, this.Status);
        }

        protected override void SetAccessRights(AcfReadWriteAccess accessRights)
        {
            base.SetAccessRights(accessRights);
            DeferPropertyChanged("AccessRights");
        }

        /// <summary>
        /// A parameter that is already an output cannot be made VarOutput again; an output set to
        /// VarExternal becomes a symbol of the function; any other kind only changes direction.
        /// </summary>
        private void SetFunctionVariableKind(AcfVariableKind kind)
        {
            if (Direction == Isa5ParameterDirection.Output && kind == AcfVariableKind.VarOutput)
                throw new ArgumentException("A function can only have one output parameter.");
            if (Direction == Isa5ParameterDirection.Output && kind == AcfVariableKind.VarExternal)
            {
                ChangeFunctionParameterToSymbol(kind);
                return;
            }
            SetDirection(kind);
        }

        /// <summary>
        /// Finds the direction code mapped to the kind, taking the first match; a kind with no code
        /// throws ArgumentException.
        /// </summary>
        private void SetDirection(AcfVariableKind kind)
        {
            if (!Isa5ToAcfAssociations.ParameterDirections.ContainsValue(kind))
                throw new ArgumentException("kind");

            int direction = Isa5ToAcfAssociations.ParameterDirections.Keys.First(code => Isa5ToAcfAssociations.ParameterDirections[code] == kind);

            _row.RefParDirection = direction;
        }

        private void UpdateFromStringType(Isa5StringType stringType)
        {
            this.StringSize = stringType.Length;
        }

        /// <summary>
        /// Stores the lookup so later HasDimension reads skip the database.
        /// </summary>
        private bool InitializeHasDimension()
        {
            _hasDimension = GetInitialHasDimension();
            return _hasDimension.Value;
        }

        /// <summary>
        /// True when any non-deleted dimension row refers to this parameter's RefParameter key.
        /// </summary>
        private bool GetInitialHasDimension()
        {

            var dataset = (this as IIsa5DatabaseWrapper).GetDatabase();

            var dimension = dataset.FFB_parameters_dimension.Where(row => row.RowState != System.Data.DataRowState.Deleted
                && row.RefParameter == _row.RefParameter);

            return dimension.Any();
        }

        #endregion
        #region Public Members
        /// <summary>
        /// Gets or sets the type modifier of the declaration.
        /// </summary>
        public Isa5VariableTypeModifier TypeModifier
        {
            // The modifier is stored as an integer in the RefParamInstance column and cast back on
            // each read.
            get { return (Isa5VariableTypeModifier)_row.RefParamInstance; }
            set { _row.RefParamInstance = (int)value; }
        }

        /// <summary>
        /// Gets the reference to the library that contains the type of this variable, if a reference
        /// has been specified.
        /// </summary>
        /// <returns>an object reference to a library, or null if not set.</returns>
        public IIsa5LibraryReference LibraryReference
        {
            // Null when the current type was not taken from a referenced library.
            get
            {
                return this._libraryReferentCompanion.GetLibraryReference();
            }
        }

        /// <summary>
        /// Gets the library referent companion of this parameter.
        /// </summary>
        /// <returns>the companion</returns>
        public Isa5LibraryReferentCompanion GetLibraryReferentCompanion()
        {
            // Exposes the same companion instance the parameter uses internally.
            return this._libraryReferentCompanion;
        }

        /// <summary>
        /// Gets or sets the size of the string when the DataType is a string
        /// </summary>
        /// <returns>This value must be 0 when the declaration is not a string.</returns>
        public int StringSize 
        {
            // A null column reads as 0.
            get
            {
                if (this.GetRow().IsStringSizeNull())
                    return 0;
                return this.GetRow().StringSize;
            }
            // Stores the size, then pushes a non-zero size into a cached string type, or any size
            // into the element string type of a cached array; for example an array of strings set
            // to 20 gives its elements length 20.
            set
            {
                if (this.StringSize == value) return;
                if (!DemandFeature("SetStringSize", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty)) return;
                this.GetRow().StringSize = value;
                var stringType = _dataType as IAcfStringType;
                if (stringType != null && stringType.Length != value && value != 0)
                {
                    stringType.Length = value;

                }
                else if (_dataType is IAcfArrayType)
                {
                    IAcfDataType subType = (_dataType as IAcfArrayType).ElementDataType;
                    if (subType is IAcfStringType)
                    {
                        (subType as IAcfStringType).Length = value;
                    }
                }

            }
        }

        /// <summary>
        /// Gets the Direction of the declaration.
        /// </summary>
        public Isa5ParameterDirection Direction
        {
            // A missing row or null direction column reads as None.
            get
            {
                if (GetRow() == null || GetRow().IsRefParDirectionNull())
                    return Isa5ParameterDirection.None;
                return (Isa5ParameterDirection)GetRow().RefParDirection;
            }

        }

        /// <summary>
        /// Gets or sets the order of the declaration.
        /// </summary>
        public int Order
        {
            // Missing row, deleted status or a null Order column all read as 0.
            get
            {
                lock (SyncRoot)
                {
                    if (_row == null || this.Status == AcfElementStatus.Deleted || _row.IsOrderNull())
                        return 0;
                    return _row.Order;
                }
            }
            // Writes under SyncRoot after the feature check, throwing when the row is missing or
            // deleted; NotifyPropertiesChanged runs after the lock is released.
            set
            {
                lock (SyncRoot)
                {
                    if (this.Order == value)
                        return;

                    if (!DemandFeature("SetStringSize", Isa5ControlFeatures.EditParameterOrder, AcfFeatureArgs.Empty))
                        return;
                    if (_row == null || this.Status == AcfElementStatus.Deleted)
                        throw new InvalidOperationException(Globalization.Control.NoSymbolsRowOrDeleted);

                    if (_row.IsOrderNull() || _row.Order != value)
                    {
                        _row.Order = value;
                        DeferPropertyChanged("Order");
                    }
                    
                }

                NotifyPropertiesChanged();
            }
        }
        #endregion

        #region IIsa5DatabaseWrapper Members

        ZalveLia.ObviFen.ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (SyncRoot)
            {
                // The dataset is reached through the row's table, so it follows whichever row is
                // bound.
                return (ZalveLia.ObviFen.ProjectStructure)_row.Table.DataSet;
            }
        }

        #endregion

        #region Datatype Propagation

        /// <summary>
        /// Reacts only while attached to a parent and only to string type senders.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.Parent == null)
                return;
            var stringType = sender as Isa5StringType;
            if (stringType != null)
                OnStringTypePropertyChanged(stringType, e);
        }

        /// <summary>
        /// Copies the length back into StringSize when the changed string type is the data type
        /// itself or the element type of an array data type.
        /// </summary>
        private void OnStringTypePropertyChanged(Isa5StringType stringType, PropertyChangedEventArgs e)
        {
             if (this.DataType is IAcfArrayType && ((IAcfArrayType)this.DataType).ElementDataType == stringType)
                 UpdateFromStringType(stringType);
            if (this.DataType == stringType)
                UpdateFromStringType(stringType);

        }
        #endregion



        #region IIsa5StringValueSynchronizer Members

        /// <summary>
        /// Reads the current initial value as text; non-empty text that Isa5ElementaryValue still
        /// counts as empty resets the value, and any other text is stored in the InitValue column.
        /// </summary>
        public void SynchronizeStringValue()
        {
            string myValue = this.GetInitialValue().ToString();
            if (string.IsNullOrEmpty(myValue) == false && Isa5ElementaryValue.IsNullOrEmpty(myValue))
            {
                ResetInitialValue();
                return;
            }
            SetInitialStringValue(myValue);
        }

        #endregion
    }
}
