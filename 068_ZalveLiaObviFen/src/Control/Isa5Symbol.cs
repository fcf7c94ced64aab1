/*
 * Wraps one row of a ProjectStructure Symbols table as a PLC variable element, and reads and
 * writes its properties (name, kind, access rights, retain flags, wiring, string size, dimension,
 * CRCs and OPC write access) through that row. SetRow hands the row in. Giving the symbol a
 * Resource or POU parent adds the row to the data set, and clearing the parent deletes it again.
 * The data type, direct variable, retain-flag value and write-access value are built lazily from
 * row columns and cached in fields. Reset methods drop these caches whenever a property they
 * depend on changes. Wiring to I/O channels moves direct variables between this symbol and newly
 * created resource variables. A library-referent companion decides which project structure holds
 * the referenced type and POU rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Linq;

using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.PropertyDescriptors;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.Rights;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;

using ZalveLia.ObviFen.Aam.Util;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control
{
    using Viewpoints = ZalveLia.ObviFen.Globalization.Viewpoints;
    /// *************************************************************************
    /// <summary>
    /// Symbol Implementation. 
    /// 
    /// Variables within a POU or a Resource are named entities that represent 
    /// physical or logical values in a programmable logic controller (PLC). In 
    /// CAM these are called Symbols.
    /// </summary>
    /// *************************************************************************
    [TypeDescriptionProvider(typeof(TypeDescriptionProviderProxy))]
    public class Isa5Symbol : Isa5Variable, IIsa5WireComplexSymbol, IIsa5Symbol, IIsa5DatabaseWrapper
    {
        #region Constructors

        /// *********************************************************************
        /// <summary>
        /// Initializes a new instance of Isa5Symbol. 
        /// </summary>
        /// *********************************************************************
        public Isa5Symbol()
        {
            // The companion gets delegates instead of values, so it reads the database and the row
            // at the moment it needs them. At construction _row is still null, and it only becomes
            // usable once SetRow has been called.
            _libraryReferentCompanion = new Isa5LibraryReferentCompanion(
                () => ((IIsa5DatabaseWrapper)this).GetDatabase(),
                GetRow);
        }

        #endregion

        #region Member Fields

        /// <summary>
        /// Cached data type. Null means GetDataType rebuilds it from the row through
        /// InitializeDataType. It may be a string or anonymous-array wrapper created by this
        /// symbol, and Dispose releases it only when its Parent is this symbol.
        /// </summary>
        private IAcfDataType _dataType;
        /// <summary>
        /// Starts from the element default status and is updated in place by GetStatusCore, and by
        /// SetParentCore when the symbol loses its parent.
        /// </summary>
        private AcfElementStatus _status = Isa5Element.DefaultStatus;
        /// <summary>
        /// Backing row for nearly every property. Many getters and setters dereference it without a
        /// null check, so SetRow must run before they are used. DetachFromPouOrResource and Dispose
        /// set it back to null.
        /// </summary>
        private ProjectStructure.SymbolsRow _row;
        /// <summary>
        /// Cached wrapper of the first I/O symbol row linked to this symbol. GetDirectVariableCore
        /// fills it, and ResetDirectVariable and the unwiring paths clear it.
        /// </summary>
        private Isa5DirectVariable _directVariable = null;
        private readonly Isa5LibraryReferentCompanion _libraryReferentCompanion;
        /// <summary>
        /// A wiring string containing any of these characters is parsed as a complex wiring by
        /// GetComplexWiring. A string without them is returned whole.
        /// </summary>
        private readonly char[] _complexWiringSplitter = new char[] { ',', '(', ')' };
        /// <summary>
        /// Cached retain-flag value built by InitializeRetainFlags from the RetainFlags column.
        /// ResetRetainFlags disposes it and sets it to null.
        /// </summary>
        private Isa5SimpleBodyValue _retainFlagValues;

        private IAcfFeaturePermission _featurePermissionSupportFbInstanceRetain;
        /// <summary>
        /// Looks up the feature permission lazily and caches it only when both the feature-matrix
        /// service and a library thread element are found. If either is missing, the result stays
        /// null and the lookup is tried again on the next access.
        /// </summary>
        private IAcfFeaturePermission FeaturePermissionSupportFbInstanceRetain
        {
            get
            {
                if (_featurePermissionSupportFbInstanceRetain == null)
                {
                    var fmService = GetService(typeof(SAcfFeatureMatrix)) as IAcfFeatureMatrix;

                    if (fmService != null)
                    {
                        var library = GetThreadElements<IIsa5Library>().FirstOrDefault();
                        if (library != null)
                        {
                            var gfm = fmService.GetGlobalFeatureMatrix(library.CamId);
                            // The feature is identified by the package GUID together with its
                            // name, and ReadWrite access is requested on it.
                            var fId = gfm.New(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "Support Retain For FB instances");

                            _featurePermissionSupportFbInstanceRetain = gfm.New(
                                fId, AcfFeaturePermissionAccess.ReadWrite);
                        }
                    }
                }

                return _featurePermissionSupportFbInstanceRetain;
            }
        }

        /// <summary>
        /// Reports false when no permission can be obtained. Otherwise it reports true when the
        /// allowed access is above NoAccess. SetPOUInstanceDataType and GetAttributesCore use it to
        /// decide whether function block instances may be retained.
        /// </summary>
        private bool SupportFbInstanceRetain
        {
            get
            {
                if (FeaturePermissionSupportFbInstanceRetain == null)
                    return false;

                return FeaturePermissionSupportFbInstanceRetain.AllowedPermissionAccess > AcfFeaturePermissionAccess.NoAccess;
            }
        }


        #endregion

        #region Isa5Variable
        /// *********************************************************************
        /// <summary>
        /// Called to initialize the instance.
        /// </summary>
        /// *********************************************************************
        public override void Initialize()
        {
            // Dispose removes this handler again, so Initialize and Dispose must be paired.
            PropertyChanged += OnPropertyChanged;
        }

        #endregion
        #region SymbolsRow

        internal void SetRow(ProjectStructure.SymbolsRow row)
        {
            _row = row;
        }

        internal ProjectStructure.SymbolsRow GetRow()
        {
            return _row;
        }

        #endregion

        #region Function Symbol works As Parameter

        /// <summary>
        /// Turns a symbol whose parent is an Isa5Function into a VarInput parameter of that
        /// function. Any other parent or kind throws before anything is written. The steps run in a
        /// fixed order. The kind is reset and set first, and then the proxy switches to a parameter
        /// while Parent is still the function. Next, clearing Parent goes through SetParentCore,
        /// which deletes this symbol's row. Finally, the kind-changed notification is raised on the
        /// new parameter obtained from the proxy, not on this symbol.
        /// </summary>
        internal void ChangeFunctionSymbolToParameter(AcfVariableKind kind)
        {
            if (!(Parent is Isa5Function))
                throw new InvalidOperationException(Validation.CannotChangeVariableKind);

            if (kind != AcfVariableKind.VarInput)
                throw new ArgumentException(Validation.InvalidVariableKind);

            // Reset current kind.
            ResetKind();

            // Set new kind.
            SetTypeModifierAndDirection(kind);

            // Change the symbol into parameter.
            GetProxy().ChangeSymbolForParameter((Isa5Function)Parent);

            // And detach it from its parent so the parent setter method will see update and insert it in its rightput 
            // collection.
            Parent = null;

            // Get the new parameter.
            var parameter = ((Isa5Variable)GetProxy().GetVariable());

            // Base.OnKindChanged is protected. So we must call our public
            // method.
            parameter.NotifyKindChanged();
        }

        /// <summary>
        /// Copies every non-null column of a parameter row into this symbol's row while
        /// notifications are suspended. It then takes the parameter's parent, which attaches the
        /// row through SetParentCore.
        /// </summary>
        internal void InternalParameterTransposition(Isa5Parameter origin)
        {
            var row = origin.GetRow();

            // Set attributes without any processing.
            using (CreateNotificationSuspendToken())
            {
                if (!row.IsNameNull())
                    GetRow().Name = row.Name;
                if (!row.IsRefDefTypeNull())
                    GetRow().RefDefType = row.RefDefType;

                if (!row.IsRefParDirectionNull())
                {
                    // The association keys are (RefVarInstance, RefDirection) pairs, as
                    // GetInitialKind builds them. The first key that maps to the parameter's kind
                    // supplies only its direction half here. If no key matches, RefDirection is
                    // left unchanged.
                    var keys = Isa5ToAcfAssociations.VariableTypeModifierDirections.Keys;
                    var availableKeys = keys.Where(code => Isa5ToAcfAssociations.VariableTypeModifierDirections[code] == origin.Kind);
                    if (availableKeys.Any())
                        GetRow().RefDirection = availableKeys.First().Value;
                }

                // The parameter's instance column feeds RefVarInstance, which is the column that
                // TypeModifier reads.
                if (!row.IsRefParamInstanceNull())
                    GetRow().RefVarInstance = row.RefParamInstance;

                if (!row.IsRefLibraryNull())
                    GetRow().RefLibrary = row.RefLibrary;

                if (!row.IsInitValueNull())
                    GetRow().InitialValue = row.InitValue;

                if (!row.IsSingleTextLineNull())
                    GetRow().SingleTextLine = row.SingleTextLine;

                if (!row.IsStringSizeNull())
                    GetRow().StringSize = row.StringSize;

                if (!row.IsOrderNull())
                    GetRow().Order = row.Order;

                // ok set parent
                Parent = origin.Parent;
                // HasDimension is set before the cast below. That cast relies on DataType having
                // become an array wrapper, and InitializeDataType only builds that wrapper when
                // HasDimension is true. The parameter's dimensions are then copied into it.
                if (origin.DataType is Isa5AnonymousArrayType)
                {
                    HasDimension = origin.HasDimension;
                    var dataType = (IIsa5ArrayType)DataType;
                    dataType.UpdateDimensions(((IAcfArrayType)origin.DataType).ArrayDimensions.ToArray());
                }
            }
        }

        #endregion

        #region ChildServicesCore Implementation
        /// <summary>
        /// Dispatches on the row's owner. A resource row or a POU row initializes that owner's
        /// variable collection, and any other owner throws InvalidOperationException.
        /// </summary>
        public override IAcfCollection InitializeOuterCollectionIfNecessary()
        {
            var owner = GetRow().GetOwner();
            if (owner is ProjectStructure.ResourcesRow)
                return ((ProjectStructure.ResourcesRow)owner).GetWrapper().InitializeVariablesIfNecessary();
            if (owner is ProjectStructure.POUsRow)
                return ((ProjectStructure.POUsRow)owner).GetWrapper().InitializeVariablesIfNecessary();
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Initializes the collection that directly holds this symbol, then each collection of the
        /// chain of Isa5Pou parents. It stops at the first parent that is not a POU.
        /// </summary>
        private void InitializeOuterCollectionsIfNecessaryUntilResource()
        {
            InitializeOuterCollectionIfNecessary();

            IAcfElement parent = Parent;

            while (parent is Isa5Pou)
            {
                ((Isa5Pou)parent).InitializeOuterCollectionIfNecessary();
                parent = parent.Parent;
            }
        }
        #endregion

        #region Wiring Methods

        public void ChangeToWiredSymbol()
        {
            if (Kind != AcfVariableKind.Unknown)
                throw new InvalidOperationException();
            if (Location != AcfDirectVariableLocation.I &&
                Location != AcfDirectVariableLocation.Output)
                throw new InvalidOperationException();

            // Default type modifier to VAR.
            TypeModifier = Isa5VariableTypeModifier.Variable;
            Kind = Location == AcfDirectVariableLocation.I ? AcfVariableKind.VarInput : AcfVariableKind.VarOutput;
        }

        #endregion

        #region String Type
        /// <summary>
        /// Writes the initial-value text to the row. It does nothing when the text is unchanged or
        /// the EditVariable feature is denied. After writing, it refreshes both CRCs from the
        /// current data type.
        /// </summary>
        private void SetInitialStringValue(string textValue)
        {
            var oldInitialValue = GetStringInitialValue();
            if (textValue == oldInitialValue) return;

            if (!DemandFeature("SetInitialValue", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty)) return;

            _row.InitialValue = textValue;

            DeferPropertyChanged("InitialValue");
            TrySetDataTypeCrc(GetDataType());
            TrySetDimensionCrc(GetDataType());
        }

        /// <summary>
        /// A missing row, a null column and an empty string all read as an empty string.
        /// </summary>
        private string GetStringInitialValue()
        {
            if (_row == null || _row.IsInitialValueNull() || string.IsNullOrEmpty(_row.InitialValue))
            {
                return string.Empty;
            }

            return _row.InitialValue;
        }

        private void UpdateFromStringType(Isa5StringType stringType)
        {
            StringSize = stringType.Length;
        }
        #endregion
        #region UserAddress

        protected override string GetUserAddress()
        {
            if (_row == null || _row.IsUserAddressNull())
            {
                return string.Empty;
            }

            return _row.UserAddress;
        }

        /// <summary>
        /// Validates before writing. A null address nulls the column instead of storing an empty
        /// string.
        /// </summary>
        protected override void SetUserAddress(string userAddress)
        {
            if (userAddress == GetUserAddress()) return;
            Isa5SymbolValidator.ValidateUserAddress(this, userAddress);

            if (userAddress == null)
            {
                _row.SetUserAddressNull();
            }
            else
            {
                _row.UserAddress = userAddress;
            }

            DeferPropertyChanged("UserAddress");
        }

        #endregion

        #region Resource Symbols

        /// <summary>
        /// Dispose the Isa5Symbol(s)
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The data type is disposed only when this symbol created it, meaning its Parent is
            // this symbol. A shared definition type or POU is only unsubscribed.
            if (disposing)
            {
                PropertyChanged -= OnPropertyChanged;

                UnsubscribeFromDataTypeIfRequired(_dataType);
                if (_dataType != null && _dataType.Parent == this)
                {
                    Isa5Element.DisposePart(_dataType);
                }

                DisposeComponent(_retainFlagValues);

            }

            // These fields are cleared whether or not disposing is true, so later getters see no
            // row and no cached data.
            _dataType = null;
            _row = null;
            _retainFlagValues = null;
            base.Dispose(disposing);
        }

        protected override IAcfValidator CreateValidatorCore()
        {
            return new Isa5SymbolValidator();
        }

        /// <summary>
        /// The persistent id comes straight from the row, so the row must exist when the id is
        /// first created.
        /// </summary>
        protected override AcfPersistId CreateIdCore()
        {
            return _row.PersistId;
        }

        /// *********************************************************************
        /// <summary>
        /// Gets the instance's status.
        /// </summary>
        /// *********************************************************************
        protected override AcfElementStatus GetStatusCore()
        {
            // Parent deny-accesses are applied to the cached status first, and the row state then
            // updates it in place.
            this.FollowParentDenyAccesses(ref _status);
            return Isa5RowWrapper.UpdateStatus(_row, ref _status);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Handles both attach and detach. The old parent's save notifications are always dropped.
        /// Clearing the parent runs the remover for the old owner, which deletes the row. Setting a
        /// parent subscribes to it, keeps the owner type unchanged, and finds an attach action for
        /// the type. It then validates the hierarchy and adds the row to the parent's database.
        /// </summary>
        protected override void SetParentCore(IAcfElement newParent)
        {

            if (newParent == Parent) return;

            if (Parent != null)
            {
                UnsubscribeFromParentNotifications(Parent);
            }

            if (newParent == null)
            {
                Action<IAcfElement> oldOwnerRemover = GetOwnerRemovers(Parent);
                oldOwnerRemover(Parent);
            }
            else
            {
                SubscribeToParentNotifications(newParent);

                // Moving between parents of the same type is allowed, but switching owner type,
                // such as from an Isa5Program to an Isa5Resource, throws. A symbol that has no
                // parent yet may take any supported type.
                if (Parent != null && Parent.GetType() != newParent.GetType())
                    throw new ArgumentException("Cannot change owner type", "newParent");

                Action<IAcfElement> newOwnerSetter = GetOwnerSetters(newParent);

                // Only Isa5Resource, Isa5Function, Isa5FunctionBlock and Isa5Program have an
                // attach action. Any other parent type is rejected here.
                if (newOwnerSetter == null)
                    throw new ArgumentException("Invalid hierarchy", "newParent");

                ValidateHierarchy(newParent);
                newOwnerSetter(newParent);
            }

            // Marks the cached status as deleted when an existing parent is removed, which keeps
            // it consistent with the row deleted above.
            if (Parent != null && newParent == null)
            {
                Isa5RowWrapper.UpdateDeletedStatus(ref _status);
            }


            base.SetParentCore(newParent);

            // After a detach the row is already null, so this block only runs once a new parent
            // has been set and the kind is known. A retained symbol is reported to the output
            // window and made non-retained. A non-retained one has any leftover retain-flag text
            // cleared.
            if (GetRow() != null && Kind != AcfVariableKind.Unknown)
            {
                if (IsRetained)
                {
                    Acf.VsxBase.Utility.VsOutput.PrintToOutputWindow(Validation.IsRetainedNotSupported + " " + FullName);
                    IsRetained = false;
                }
                else
                {
                    if (!string.IsNullOrEmpty(TextRetainFlags))
                        ResetRetainFlags();
                }
            }

        }

        protected void UnsubscribeFromParentNotifications(IAcfElement owner)
        {
            var notifier = owner as IAcfNotifyDocumentChange;
            if (notifier != null)
            {
                notifier.DocumentSaving -= OnParentSaving;
                notifier.DocumentSaved -= OnParentSaved;
            }
        }

        private void SubscribeToParentNotifications(IAcfElement owner)
        {
            var notifier = owner as IAcfNotifyDocumentChange;
            if (notifier != null)
            {
                notifier.DocumentSaving += OnParentSaving;
                notifier.DocumentSaved += OnParentSaved;
            }
        }

        /// <summary>
        /// Runs before the parent document saves, so the stored type key matches the current row of
        /// a library-referenced type.
        /// </summary>
        private void OnParentSaving(object sender, AcfDocumentSavingEventArgs e)
        {
            UpdateReferenceToLibrary();
        }

        /// <summary>
        /// Only symbols whose type comes from a referenced library are updated, and a RefLibrary of
        /// 0 also skips the update. RefDefType is rewritten to the current key of the POU row or
        /// definition-type row, and only when that key differs.
        /// </summary>
        private void UpdateReferenceToLibrary()
        {
            if (LibraryReference == null) return;
            if (_row.RefLibrary == 0) return;

            if (DataType is Isa5Pou)
            {
                var pouRow = ((Isa5Pou)DataType).GetPouRow();
                if (pouRow != null && _row.RefDefType != pouRow.RefPOUs)
                {
                    _row.RefDefType = pouRow.RefPOUs;
                }
            }
            else if (DataType is Isa5DefinitionType)
            {
                var definitionTypeRow = ((Isa5DefinitionType)DataType).GetRow();
                if (definitionTypeRow != null && _row.RefDefType != definitionTypeRow.RefDefType)
                {
                    _row.RefDefType = definitionTypeRow.RefDefType;
                }
            }
        }

        private void OnParentSaved(object sender, AcfDocumentSavedEventArgs e)
        {
        }

        /// <summary>
        /// Maps the parent type to the action that adds this row to the parent's database.
        /// Function, function block and program all use AttachToPou. A null result makes
        /// SetParentCore throw "Invalid hierarchy".
        /// </summary>
        private Action<IAcfElement> GetOwnerSetters(IAcfElement owner)
        {
            if (owner is Isa5Resource)
            {
                return element => AttachToResource((Isa5Resource)element);
            }
            if (owner is Isa5Function)
            {
                return element => AttachToPou((Isa5Function)element);
            }
            if (owner is Isa5FunctionBlock)
            {
                return element => AttachToPou((Isa5FunctionBlock)element);
            }
            if (owner is Isa5Program)
            {
                return element => AttachToPou((Isa5Program)element);
            }
            return null;
        }

        /// <summary>
        /// Every supported owner type removes the row the same way, through
        /// DetachFromPouOrResource.
        /// </summary>
        private Action<IAcfElement> GetOwnerRemovers(IAcfElement owner)
        {
            if (owner is Isa5Resource)
            {
                return element => DetachFromPouOrResource();
            }
            if (owner is Isa5Function)
            {
                return element => DetachFromPouOrResource();
            }
            if (owner is Isa5FunctionBlock)
            {
                return element => DetachFromPouOrResource();
            }
            if (owner is Isa5Program)
            {
                return element => DetachFromPouOrResource();
            }
            return null;
        }

        /// <summary>
        /// Adds the row only while it is Detached and the POU has a row, so attaching again never
        /// adds it twice. The row gets the POU's key as RefResourcePOU and a RefScope of 2.
        /// AttachToResource writes 1 instead.
        /// </summary>
        public virtual void AttachToPou(Isa5Pou pou)
        {
            ProjectStructure db = ((IIsa5DatabaseWrapper)pou).GetDatabase();

            ProjectStructure.SymbolsRow row = GetRow();
            if (row.RowState != DataRowState.Detached)
                return;

            if (pou.GetPouRow() == null)
                return;

            row.RefResourcePOU = pou.GetPouRow().RefPOUs;
            row.RefScope = 2;
            db.Symbols.AddSymbolsRow(row);
        }

        /// <summary>
        /// DataRow.Delete removes a row added since the last AcceptChanges outright and otherwise
        /// marks it Deleted. The symbol then drops the row, so later row-based getters see null.
        /// </summary>
        private void DetachFromPouOrResource()
        {
            _row.SetRefResourcePOUNull();
            _row.Delete();
            SetRow(null);
        }

        /// <summary>
        /// Mirrors AttachToPou for a resource. It uses the resource key and a RefScope of 1, and it
        /// also leaves an already attached row untouched.
        /// </summary>
        public virtual void AttachToResource(Isa5Resource resource)
        {
            var db = ((IIsa5DatabaseWrapper)resource).GetDatabase();
            var row = GetRow();
            if (row.RowState != DataRowState.Detached)
                return;

            row.RefResourcePOU = resource.GetRow().RefResource;
            row.RefScope = 1;
            db.Symbols.AddSymbolsRow(row);
        }

        #endregion

        #region Comment
        protected override string GetCommentCore()
        {
            if (!_row.IsSingleTextLineNull())
            {
                return _row.SingleTextLine;
            }
            return string.Empty;
        }

        /// *********************************************************************
        /// <summary>
        /// Set the Comment attribute
        /// </summary>
        /// <param name="comment"></param>
        /// *********************************************************************
        protected override void SetCommentCore(string comment)
        {
            // Null is rejected. The length limit is the MaxLength of the SingleTextLine column.
            if (comment == null)
            {
                throw new ArgumentNullException("comment");
            }

            Isa5LengthValidator.Validate(this, Viewpoints.Comment, comment, 0, GetRow().Table.Columns["SingleTextLine"].MaxLength);

            _row.SingleTextLine = comment;
        }
        #endregion
        #region Name

        /// *********************************************************************
        /// <summary>
        /// Gets the name of the variable.
        /// </summary>
        /// *********************************************************************
        protected override string GetNameCore()
        {
            if (_row == null || _row.IsNameNull())
                return string.Empty;

            return _row.Name;
        }

        /// *********************************************************************
        /// <summary>
        /// Sets the name of the variable.
        /// </summary>
        /// <param name="newName">The new variable name.</param>
        /// *********************************************************************
        protected override void SetNameCore(string newName)
        {
            // Stores the name directly; validation and change notification are left to the base
            // class.
            _row.Name = newName;
        }
        #endregion
        #region Kind
        /// <summary>
        /// The kind is looked up from the pair (RefVarInstance, RefDirection). A pair with no entry
        /// in the association table reads as Unknown.
        /// </summary>
        protected override AcfVariableKind GetInitialKind()
        {
            AcfVariableKind variableKind;
            var found = Isa5ToAcfAssociations.VariableTypeModifierDirections.TryGetValue(
                new KeyValuePair<int, int>(
                    _row.RefVarInstance, _row.RefDirection),
                out variableKind);

            if (!found)
                return AcfVariableKind.Unknown;

            return variableKind;
        }

        /// <summary>
        /// The checks and writes run in a fixed order. A wired simple variable must keep the kind
        /// its channel location dictates. The access rights are adjusted next, and the old kind is
        /// reset. The new kind is then written, either through the function-parameter path or as a
        /// plain type modifier and direction. Finally, a POU parent is notified.
        /// </summary>
        protected override void SetKindCore(AcfVariableKind kind)
        {
            if (Channel != null &&
                DataType != null && !DataType.IsComplexType &&
                Isa5DirectVariable.DirectVariableLocationToVariableKind(Channel.Location) != kind)
            {
                throw new InvalidOperationException(Validation.InvalidTypeOrKind);
            }

            if (kind == AcfVariableKind.VarInput)
            {
                SetAccessRights(AcfReadWriteAccess.Read);
            }

            if (kind == AcfVariableKind.VarOutput &&
                DataType != null && !DataType.IsComplexType)
            {
                // The Write flag is OR-ed into the current rights, so an output that could only
                // read becomes ReadWrite.
                SetAccessRights(GetAccessRights() | AcfReadWriteAccess.Write);
            }

            ResetKind();

            if (Parent is IIsa5Function)
            {
                // Function symbol works as parameter.
                SetFunctionVariableKind(kind);
            }
            else
            {
                // Simple symbol.
                SetTypeModifierAndDirection(kind);
            }

            if (Parent is Isa5Pou)
            {
                ((Isa5Pou)Parent).OnPouVariableKindPropertyChanged();
            }
        }

        /// <summary>
        /// IsValidVariableKind guarantees that at least one key maps to the kind, so First cannot
        /// fail here. When several keys map to the same kind, the first one in the table wins. Both
        /// halves of the key are written.
        /// </summary>
        private void SetTypeModifierAndDirection(AcfVariableKind kind)
        {
            if (!IsValidVariableKind(kind))
                throw new ArgumentException("kind");

            var keyPair = Isa5ToAcfAssociations.VariableTypeModifierDirections.Keys.First(
                key => Isa5ToAcfAssociations.VariableTypeModifierDirections[key] == kind);

            _row.RefVarInstance = keyPair.Key;
            _row.RefDirection = keyPair.Value;

            // If the retain property is read-only for the new kind and parent, retain and any
            // stored retain flags are cleared.
            if (PropertyDescriptorVariableViewPoint.IsRetainedPropertyReadOnly(
                Parent, this, null, null))
            {
                IsRetained = false;
                ResetRetainFlags();
            }
        }

        /// <summary>
        /// VarInput turns the symbol into a parameter of its function. VarOutput is refused when
        /// the parent's category is Function. Any other kind is written as a normal type modifier
        /// and direction.
        /// </summary>
        private void SetFunctionVariableKind(AcfVariableKind kind)
        {
            // Change this symbol into parameter.
            if (kind == AcfVariableKind.VarInput)
            {
                ChangeFunctionSymbolToParameter(kind);
            }
            else
                if (kind == AcfVariableKind.VarOutput)
                {
                    var func = Parent as IIsa5Function;

                    if (func != null && func.Category == AcfPouCategory.Function)
                        throw new ArgumentException(Validation.OneOutputParameterAllowed);
                }
                else
                {
                    SetTypeModifierAndDirection(kind);
                }
        }

        #endregion

        #region AccessRights

        /// <summary>
        /// The RefAttribute column is translated through the Attributes association table. Without
        /// a row the rights read as Read.
        /// </summary>
        protected override AcfReadWriteAccess GetAccessRights()
        {
            if (_row != null)
            {
                return Isa5ToAcfAssociations.Attributes[_row.RefAttribute];
            }

            return AcfReadWriteAccess.Read;
        }

        /// <summary>
        /// For a symbol wired to a channel, an input (currently Read) cannot change its rights, and
        /// an output cannot be narrowed to Read. The attribute code stored is the first key in the
        /// table that maps to the requested rights.
        /// </summary>
        protected override void SetAccessRights(AcfReadWriteAccess accessRights)
        {
            if (accessRights == GetAccessRights())
                return;

            if (Channel != null)
            {
                if (GetAccessRights() == AcfReadWriteAccess.Read)
                {
                    throw new InvalidOperationException(Validation.InvalidInputVarAttribute);
                }

                if (accessRights == AcfReadWriteAccess.Read)
                {
                    throw new InvalidOperationException(Validation.InvalidOutputVarAttribute);
                }
            }

            int attribute = Isa5ToAcfAssociations.Attributes.Keys.First(
                att => Isa5ToAcfAssociations.Attributes[att] == accessRights);

            _row.RefAttribute = attribute;
            DeferPropertyChanged("AccessRights");
        }
        #endregion

        #region Modifier

        /// <summary>
        /// A missing row, a null IsRetain column or false all read as None. Only a stored true
        /// gives Retain.
        /// </summary>
        protected override AcfVariableModifier GetModifier()
        {
            if (_row == null || _row.IsIsRetainNull())
            {
                return AcfVariableModifier.None;
            }

            if (!_row.IsRetain)
            {
                return AcfVariableModifier.None;
            }

            return AcfVariableModifier.Retain;
        }

        /// <summary>
        /// Constant is not supported and throws. Retain writes true, and every other modifier
        /// writes false.
        /// </summary>
        protected override void SetModifier(AcfVariableModifier modifier)
        {
            if (modifier == GetModifier())
                return;

            if (modifier == AcfVariableModifier.Constant)
                throw new NotSupportedException("CAM5 doesn't support that variable modifier sets to Constant");

            _row.IsRetain = (modifier == AcfVariableModifier.Retain) ? true : false;
            DeferPropertyChanged("Modifier");
        }

        #endregion

        #region Scope

        [Obsolete]
        protected override IAcfScope GetInitialScope()
        {
            return this.Parent as IAcfScope;
        }

        [Obsolete]
        protected override void SetScope(IAcfScope scope)
        {
        }

        #endregion

        #region DataType

        /// *********************************************************************
        /// <summary>
        /// DataType property getter.
        /// </summary>
        /// *********************************************************************
        protected override IAcfDataType GetDataType()
        {
            // The data type is rebuilt from the row when no wrapper is cached.
            return _dataType ?? InitializeDataType();
        }

        /// *********************************************************************
        /// <summary>
        /// DataType property setter.
        /// </summary>
        /// *********************************************************************
        protected override void SetDataType(IAcfDataType dataType)
        {
            // A null or Undefined type clears both type references in the row and rebuilds the
            // type from that empty state instead of storing anything.
            if (dataType == GetDataType())
                return;

            if (dataType == null || dataType.StandardDataType == AcfStandardDataType.Undefined)
            {
                GetRow().SetRefDefTypeNull();
                GetRow().SetRefLibraryNull();

                SetDataTypeToInitialValue();
                return;
            }

            // From Isa5DirectVariable
            // -------------------------------
            if (Channel != null &&
                DataType != null && !DataType.IsComplexType &&
                Isa5DirectVariable.DirectVariableSizeToStandardDataType(((IAcfDirectVariable)Channel).Size) != dataType.StandardDataType)
            {
                throw Isa5VariableExceptionBuilder.WiredVariableCannotChangeDataType();
            }
            // ========================================

            // From Isa5Variable
            // -------------------------------
            ResetDataType();
            _libraryReferentCompanion.ResetLibraryReference();

            SetDataTypeCore(dataType);
            InitializeDataType();
            ResetInitialValue();

            ResetRetainFlags();

            DeferPropertyChanged("DataType");
            // ========================================

            if (!IsImporting)
            {
                TrySetDataTypeCrc(dataType);
                TrySetDimensionCrc(dataType);
            }

        }

        /// <summary>
        /// An anonymous array is unwrapped to its element type, because dimensions are carried by
        /// HasDimension and re-applied when the type is initialized. The type modifier then decides
        /// whether a plain type or a POU instance is stored. Any other modifier throws.
        /// </summary>
        private void SetDataTypeCore(IAcfDataType dataType)
        {
            if (dataType is Isa5AnonymousSymbolArrayType)
            {
                dataType = ((Isa5AnonymousSymbolArrayType)dataType).ElementDataType;
            }

            switch (TypeModifier)
            {
                case Isa5VariableTypeModifier.Variable:  // With extend
                case Isa5VariableTypeModifier.SystemVariable:// With initialize layer
                case Isa5VariableTypeModifier.DirectVariable:// A channel's I/O variable: a type of its own
                    SetVariableDataType(dataType);
                    break;

                case Isa5VariableTypeModifier.POUInstance:  // With extend and initialize
                    SetPOUInstanceDataType(dataType);
                    break;
                default:
                    throw Isa5VariableExceptionBuilder.InvalidTypeModifierException();
            }
        }


        /// <summary>
        /// Builds the type in layers. The base type is resolved from the row. A String type is
        /// wrapped in a sized string type, and that result is wrapped in an anonymous array when
        /// HasDimension is set. For a STRING symbol with dimensions, the final type is an array
        /// whose element is the sized string wrapper. Only that outermost wrapper is subscribed to.
        /// </summary>
        protected override IAcfDataType InitializeDataType()
        {
            //Isa5Application store(file) dimension info.
            _dataType = GetInitialDataType();

            // A missing or deleted row gives no type and nothing is cached, so the next
            // GetDataType tries again.
            if (_dataType == null) return null;

            var collectionProvider = _dataType.FindSubpart<IAcfDataTypeCollectionProvider>();
            if (collectionProvider != null)
            {
                bool any = collectionProvider.DataTypes.Any();
            }

            if (_dataType.StandardDataType == AcfStandardDataType.String)
            {
                InitializeStringType(_dataType);
            }

            if (this.HasDimension)
            {
                InitializeAnonymousArrayType();
            }

            SubscribeToDataType(_dataType);

            return _dataType;

        }

        /// <summary>
        /// Unsubscribes from the cached type. For a live attached row, it nulls RefDefType and
        /// RefLibrary when the referenced definition row or POU row no longer exists in the
        /// effective project structure. Both caches are then dropped.
        /// </summary>
        protected override void ResetDataType()
        {
            UnsubscribeFromDataTypeIfRequired(_dataType);

            if (_row != null && _row.RowState != DataRowState.Detached && _row.RowState != DataRowState.Deleted)
            {
                var projectStructure = _libraryReferentCompanion.GetEffectiveProjectStructure();
                if (projectStructure != null && !_row.IsRefDefTypeNull())
                {
                    switch (TypeModifier)
                    {
                        case Isa5VariableTypeModifier.Variable:  // With extend
                        case Isa5VariableTypeModifier.SystemVariable:// With initialize layer
                        case Isa5VariableTypeModifier.DirectVariable:// A channel's I/O variable: a type of its own

                            var typeRow =
                                projectStructure.Definition_type.FindByRefDefType(_row.RefDefType);

                            if (typeRow == null)
                            {
                                _row.SetRefDefTypeNull();
                                _row.SetRefLibraryNull();
                            }
                            break;
                        case Isa5VariableTypeModifier.POUInstance:  // With extend and initialize

                            var pouRow = projectStructure.POUs.FindByRefPOUs(_row.RefDefType);
                            if (pouRow == null)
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

            // Reset
            _dataType = null;
            _libraryReferentCompanion.ResetLibraryReference();
        }

        /// *********************************************************************
        /// <summary>
        /// Create a new variable data based on the VariableTypeModifier property.
        /// 
        /// If VariableTypeModifier is Var - IAcfDataType
        /// If VariableTypeModifier is Pou - IAcfVariableClass
        /// </summary>
        /// <returns></returns>
        /// *********************************************************************
        private IAcfDataType GetInitialDataType()
        {
            // Returns null for a missing or deleted row; otherwise the type modifier chooses the
            // lookup.
            if (_row == null || _row.RowState == DataRowState.Deleted) return null;

            switch (TypeModifier)
            {
                case Isa5VariableTypeModifier.Variable:  // With extend
                case Isa5VariableTypeModifier.SystemVariable:// With initialize layer
                case Isa5VariableTypeModifier.DirectVariable:// A channel's I/O variable: a type of its own
                    return GetInitialVariableDataType();

                case Isa5VariableTypeModifier.POUInstance:  // With extend and initialize

                    return GetInitialPouInstanceDataType();

                default:
                    throw new InvalidOperationException("RefParamInstance");
            }
        }

        /// <summary>
        /// Returns an Isa5UndefinedDataType placeholder, not null, when there is no project
        /// structure, no stored key, or no definition row with that key.
        /// </summary>
        private IAcfDataType GetInitialVariableDataType()
        {
            var projectStructure = _libraryReferentCompanion.GetEffectiveProjectStructure();
            if (projectStructure == null || GetRow().IsRefDefTypeNull())
                return new Isa5UndefinedDataType();

            var typeRow = projectStructure.Definition_type.FindByRefDefType(GetRow().RefDefType);

            if (typeRow == null)
                return new Isa5UndefinedDataType();

            return typeRow.GetWrapper();
        }

        /// <summary>
        /// Same fallback as GetInitialVariableDataType. It also returns the placeholder when the
        /// referenced POU is not a function block.
        /// </summary>
        private IAcfDataType GetInitialPouInstanceDataType()
        {
            var projectStructure = _libraryReferentCompanion.GetEffectiveProjectStructure();
            if (projectStructure == null || GetRow().IsRefDefTypeNull())
                return new Isa5UndefinedDataType();

            var pouRow = projectStructure.POUs.FindByRefPOUs(GetRow().RefDefType);

            if (pouRow == null)
                return new Isa5UndefinedDataType();

            var result = pouRow.GetWrapper() as Isa5FunctionBlock;

            if (result == null)
                return new Isa5UndefinedDataType();

            return result;
        }

        /// <summary>
        /// A POU-instance type is allowed only for an Internal direction. It switches the modifier
        /// to POUInstance and goes on in SetPOUInstanceDataType. A sized string records its length
        /// in StringSize and continues as its equivalent string type. A definition type is stored
        /// by its key along with its library reference. Any other type is only kept in the cached
        /// field.
        /// </summary>
        private void SetVariableDataType(IAcfDataType acfDataType)
        {
            if (acfDataType.StandardDataType == AcfStandardDataType.AnyPouInstance)
            {
                if (Direction != Isa5Direction.Internal)
                {
                    throw Isa5VariableExceptionBuilder.InvalidDataTypeException(acfDataType);
                }

                // Change it to POU.
                GetRow().SetRefDefTypeNull();
                GetRow().SetRefLibraryNull();
                TypeModifier = Isa5VariableTypeModifier.POUInstance;

                SetPOUInstanceDataType(acfDataType);
                return;
            }

            // Checked before the next statements replace the sized string with its equivalent
            // type, so the default size below does not overwrite a length just recorded.
            bool isSizedString = acfDataType is Isa5StringType;
            if (acfDataType is Isa5StringType)
            {
                StringSize = ((Isa5StringType)acfDataType).Length;
                acfDataType = ((Isa5StringType)acfDataType).EquivalentStringType;
            }

            if (acfDataType is Isa5DefinitionType)
            {
                var typeDefinition = acfDataType as Isa5DefinitionType;

                _row.RefDefType = typeDefinition.GetRow().RefDefType;
                _libraryReferentCompanion.SetLibraryReference(
                    Isa5LibraryReference.FindElementAmongReferencedLibraries(this, typeDefinition));

                if (acfDataType.StandardDataType == AcfStandardDataType.String)
                {
                    // Standard string definitions default to size 80 unless a sized string gave
                    // its length; other types use size 0.
                    if (!isSizedString)
                        StringSize = 80;
                }
                else
                {
                    // Non-string definition types carry no string size.
                    StringSize = 0;
                }
            }
            else
            {
                _dataType = acfDataType;
            }

            DeferPropertyChanged("DataType");
        }

        /// <summary>
        /// A type that is not a POU instance is handed back to SetVariableDataType, with the
        /// modifier set to Variable. Only function blocks are accepted. Retain is cleared when the
        /// retain property is read-only or FB-instance retain is not supported.
        /// </summary>
        private void SetPOUInstanceDataType(IAcfDataType acfDataType)
        {
            if (acfDataType.StandardDataType != AcfStandardDataType.AnyPouInstance)
            {
                GetRow().SetRefDefTypeNull();
                GetRow().SetRefLibraryNull();

                TypeModifier = Isa5VariableTypeModifier.Variable;
                SetVariableDataType(acfDataType);
                return;
            }

            var variableClass = (IAcfPouInstanceType)acfDataType;
            var fb = variableClass.Pou as Isa5FunctionBlock;

            if (fb == null)
                throw Isa5VariableExceptionBuilder.InvalidDataTypeException(variableClass);

            if (fb.GetPouRow() != null)
            {
                _row.RefDefType = fb.GetPouRow().RefPOUs;
            }

            _libraryReferentCompanion.SetLibraryReference(
                Isa5LibraryReference.FindElementAmongReferencedLibraries(this, fb));

            if (PropertyDescriptorVariableViewPoint.IsRetainedPropertyReadOnly(
                Parent, (IAcfElement)this, null, null) ||
                !SupportFbInstanceRetain)
            {
                IsRetained = false;
                ResetRetainFlags();
            }

            DeferPropertyChanged("DataType");
        }

        #region String

        /// <summary>
        /// The wrapper's length comes from the StringSize column, so that column must already hold
        /// the size when the type is initialized.
        /// </summary>
        protected virtual IAcfStringType CreateStringType(IAcfDataType equivalent)
        {
            Isa5StringType stringType = new Isa5StringType();
            stringType.SetInitialLength(this.StringSize);
            stringType.EquivalentStringType = equivalent;
            return stringType;
        }

        private IAcfDataType InitializeStringType(IAcfDataType equivalent)
        {
            _dataType = CreateStringType(equivalent);
            // Registers the new wrapper as a child of this symbol, which is why Dispose later
            // treats it as owned.
            PostInitializeChild(_dataType);
            return _dataType;

        }
        #endregion

        #region Array

        protected virtual Isa5AnonymousArrayType CreateAnonymousArrayType(IAcfDataType dataType)
        {
            // The array wrapper is created with this symbol as its owner and wraps whatever type
            // was cached before, possibly a string wrapper.
            Isa5AnonymousArrayType arrayType = new Isa5AnonymousSymbolArrayType(this);
            arrayType.ElementDataType = dataType;
            return arrayType;
        }

        private IAcfDataType InitializeAnonymousArrayType()
        {
            _dataType = CreateAnonymousArrayType(_dataType);
            PostInitializeChild(_dataType);
            return _dataType;
        }
        #endregion

        #endregion

        #region Direct Variable

        /// <summary>
        /// Returns the cached direct variable or looks it up.
        /// </summary>
        protected override IAcfPartialDirectVariable GetDirectVariableCore()
        {
            IAcfPartialDirectVariable result = _directVariable;

            if (result == null)
            {
                result = InitializeDirectVariable();
            }

            return result;
        }

        private IAcfPartialDirectVariable InitializeDirectVariable()
        {
            // An unwired symbol has no direct variable, and nothing is cached, so the lookup is
            // repeated on the next access.
            if (this.Wiring == string.Empty)
                return null;

            _directVariable = GetInitialDirectVariable();

            return _directVariable;
        }

        private void ResetDirectVariable()
        {
            _directVariable = null;
        }

        /// <summary>
        /// The outer collections up to the resource are initialized first, so the I/O symbol rows
        /// can be navigated. Only the first linked I/O row is used.
        /// </summary>
        private Isa5DirectVariable GetInitialDirectVariable()
        {
            InitializeOuterCollectionsIfNecessaryUntilResource();

            ProjectStructure._I_O_SymbolsRow _io_sRow =
                _row._GetI_O_SymbolsRows().FirstOrDefault();

            if (_io_sRow == null)
                return null;

            return _io_sRow.GetWrapper();
        }

        /// <summary>
        /// A new direct variable must be an IIsa5IOSymbol that is not already wired. Any current
        /// wiring is undone first, and only then is the new variable wired.
        /// </summary>
        protected override void SetDirectVariableCore(IAcfPartialDirectVariable directVariable)
        {
            if (directVariable != null)
            {
                IIsa5IOSymbol wrapper = directVariable as IIsa5IOSymbol;
                if (wrapper == null)
                    throw new ArgumentException("The specified direct variable is not recognized.", "directVariable");

                if (wrapper.IsWired)
                    throw new InvalidOperationException("The specified direct variable is already wired.");
            }

            if (Channel != null)
            {
                // A symbol whose channel is a complex member, or whose type is complex or has
                // dimensions, may be linked to several direct variables. When the cached variable
                // has a complex type and either the channel is a complex member or the wiring
                // lists several entries, every linked direct variable is given back to the
                // resource and Wiring is emptied. All other cases use the single-variable Unwire.
                if (((Isa5DirectVariable)Channel).IsComplexMember || DataType.IsComplexType || HasDimension)
                {
                    if (null != _directVariable && _directVariable.SymbolicVariable != null && 
                        _directVariable.DataType != null && _directVariable.DataType.IsComplexType)
                    {
                        if (((Isa5DirectVariable)Channel).IsComplexMember || Wiring.Contains(","))
                        {
                            // untie all remote variable
                            foreach (Isa5DirectVariable remoteVariable in GetWiredDirectVars())
                            {
                                UnWireComplexVar(remoteVariable);
                            }

                            Wiring = "";
                        }
                        else
                            Unwire();
                    }
                    else
                        Unwire();
                }
                else
                    Unwire();
            }

            if (directVariable != null)
            {
                Wire(directVariable);
            }
        }

        /// <summary>
        /// Takes over a free direct variable. Wiring becomes the variable's name, and the previous
        /// symbolic variable loses its channel if that channel is not wired. The channel then
        /// points at this symbol's proxy. Only after that is the previous variable removed from its
        /// container.
        /// </summary>
        private void Wire(IAcfPartialDirectVariable unwiredDirectVariable)
        {
            IIsa5IOSymbol proxy = unwiredDirectVariable as IIsa5IOSymbol;
            if (proxy == null)
                throw new ArgumentException("The specified direct variable is not recognized.", "unwiredDirectVariable");

            Wiring = unwiredDirectVariable.Name;

            IAcfVariable oldVariable = proxy.SymbolicVariable;

            if (oldVariable.Channel != null && !((IIsa5IOSymbol)oldVariable.Channel).IsWired)
                oldVariable.Channel = null;

            proxy.SymbolicVariable = GetProxy();

            var container = (IAcfVariableCollectionProvider)oldVariable.Parent;
            container.Variables.Remove(oldVariable);
        }

        /// <summary>
        /// Hands the channel back to the resource. A new resource variable of kind DirectVariable
        /// is created with this symbol's wiring, direction, access rights and the element type of
        /// an array. The channel's symbolic variable is then set to that new variable. The symbol
        /// ends with an empty wiring and no cached direct variable.
        /// </summary>
        private void Unwire()
        {
            if (Wiring == string.Empty) return;

            // Symbol created.
            if (_directVariable == null) return;

            if (Channel != null && ((IIsa5IOSymbol)Channel).IsWired)
            {
                var dataType = (DataType.StandardDataType == AcfStandardDataType.Array) ?
                   ((IAcfArrayType)DataType).ElementDataType : DataType;

                IIsa5Resource resource = GetThreadElements<IIsa5Resource>().First();
                IIsa5Library library = GetThreadElements<IIsa5Library>().First();

                IIsa5Configuration config = GetThreadElements<IIsa5Configuration>().First();

                // The configuration info is given the library as parent if it has none.
                if (config.Info.Parent == null)
                    config.Info.Parent = library;

                IAcfVariable newVariable = resource.CreateVariable();
                newVariable.Name = library.MakeNameFromWiringProtocol(Wiring);
                newVariable.Kind = AcfVariableKind.DirectVariable;
                newVariable.DataType = dataType;
                newVariable.AccessRights = this.AccessRights;
                resource.Variables.Add(newVariable);

                IIsa5Symbol newSymbol = (IIsa5Symbol)((IIsa5Proxy)newVariable).Remote;
                newSymbol.Wiring = Wiring;
                newSymbol.Direction = Direction;

                IIsa5IOSymbol wiredSymbol = (IIsa5IOSymbol)Channel;
                wiredSymbol.SymbolicVariable = newVariable;
            }

            Wiring = string.Empty;
            ResetDirectVariable();
        }

        #endregion

        #region CRC

        /// <summary>
        /// Without dimensions the initial dimension CRC is stored. With dimensions, the CRC is
        /// computed from the array wrapper. For any other type it is left as it was.
        /// </summary>
        private void TrySetDimensionCrc(IAcfDataType dataType)
        {
            if (!HasDimension)
            {
                SetDimensionCrc(Isa5AnonymousSymbolArrayType.InitialArrayDimensionCRC);
                return;
            }

            if (dataType is Isa5AnonymousSymbolArrayType)
            {
                SetDimensionCrc(((Isa5AnonymousSymbolArrayType)dataType).GetArrayDimensionsCRC());
            }
        }

        /// <summary>
        /// Only types that expose a CRC through IIsa5DataType update the stored value.
        /// </summary>
        private void TrySetDataTypeCrc(IAcfDataType dataType)
        {
            var crcProvider = dataType as IIsa5DataType;
            if (crcProvider == null) return;

            SetDataTypeCrc(crcProvider.CRC);
        }
        #endregion

        #region InitializedData

        /// <summary>
        /// Complex types get a complex value built over the type's fields, using the function
        /// block's language when the type is one. Simple types get a simple value. Both are parsed
        /// from the stored text.
        /// </summary>
        protected override IAcfValue CreateInitialValue()
        {
            var stringInitValue = GetStringInitialValue();
            if (DataType.IsComplexType)
            {
                Isa5Language language = Isa5Language.None;
                if (DataType is Isa5FunctionBlock)
                {
                    language = (DataType as Isa5FunctionBlock).Language;
                }

                var complex = new Isa5ComplexBodyValue(stringInitValue, (DataType as IAcfFieldCollectionProvider)?.Fields, false, null, language);
                return complex;
            }

            return new Isa5SimpleBodyValue(stringInitValue, this.GetDataType());
        }

        /// <summary>
        /// Text that Isa5ElementaryValue treats as empty resets the value and rebuilds it
        /// immediately. Any other value goes to the base class first and is then stored as row
        /// text.
        /// </summary>
        protected override void SetInitialValueCore(IAcfValue value)
        {
            var textValue = value.ToString();
            if (Isa5ElementaryValue.IsNullOrEmpty(textValue))
            {
                ResetInitialValue();
                var tmp = GetInitialValue();
                return;
            }

            base.SetInitialValueCore(value);
            SetInitialStringValue(textValue);
        }

        /// <summary>
        /// Clears the row text only when a row exists, but always resets the base value.
        /// </summary>
        protected override void ResetInitialValue()
        {
            if (_row != null)
                SetInitialStringValue(string.Empty);

            base.ResetInitialValue();
        }

        #endregion

        #region VariableKind Support

        /// <summary>
        /// The kind must appear in the association table. A POU-instance modifier also allows only
        /// Unknown, Var or VarInOut. A POU parent allows only Unknown, VarInput or VarOutput. For
        /// example, VarInOut on a POU instance under an Isa5Pou passes the second check but fails
        /// the third.
        /// </summary>
        protected override bool IsValidVariableKind(AcfVariableKind variableKind)
        {
            if (!Isa5ToAcfAssociations.VariableTypeModifierDirections.Values.Contains(
                variableKind))
                return false;

            if (TypeModifier == Isa5VariableTypeModifier.POUInstance)
            {
                AcfVariableKind[] validKind =
                { AcfVariableKind.Unknown, AcfVariableKind.Var,
                  AcfVariableKind.VarInOut};

                if (!validKind.Contains(variableKind))
                    return false;
            }

            if (Parent is Isa5Pou &&
                variableKind != AcfVariableKind.Unknown &&
                variableKind != AcfVariableKind.VarInput &&
                variableKind != AcfVariableKind.VarOutput)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region AnonymousArray support

        /// <summary>
        /// Called when the anonymous array changes its element type. It stores the unwrapped
        /// element type and resets the value and retain flags. It refreshes only the data type CRC,
        /// then notifies all properties.
        /// </summary>
        internal void UpdateDataTypeFromAnonymousElementArrayType(Isa5AnonymousArrayType arrayType)
        {
            SetDataTypeCore(arrayType);
            ResetInitialValue();

            ResetRetainFlags();

            TrySetDataTypeCrc(arrayType);
            NotifyPropertiesChanged();
        }

        #endregion

        #region Attributes

        /// *********************************************************************
        /// <summary>
        /// Gets variable's attributes.
        /// </summary>
        /// *********************************************************************
        protected override int GetAttributesCore()
        {
            // Checked in order: a missing or deleted row gives the default attributes, and a
            // direct variable takes its channel's attributes. A function block instance without
            // retain support always has the 4096 bit set. It is 4096 alone when the column is null
            // and otherwise the stored value OR 4096, so a stored 1 gives 4097. Otherwise the
            // stored value is used, or the default when it is null.
            if (_row == null || _row.RowState == DataRowState.Deleted)
                return Isa5AttributesUtility.DefaultVariableAttributes;

            if (Kind == AcfVariableKind.DirectVariable && Channel is IAcfAttributes)
            {
                return ((IAcfAttributes)Channel).Attributes;
            }
            
            if (!SupportFbInstanceRetain && DataType.StandardDataType == AcfStandardDataType.AnyPouInstance)
            {
                if (_row.IsAttributesNull())
                    return 4096;

                // Transfer no_retain attribute since we are now supporting retentive symbol and some CAM4 project may contains
                // no_retain attribute. 
                return _row.Attributes | 4096;
            }
            
            if (_row.IsAttributesNull())
                return Isa5AttributesUtility.DefaultVariableAttributes;

            return _row.Attributes;
        }

        /// *********************************************************************
        /// <summary>
        /// Sets variable's attributes.
        /// </summary>
        /// <param name="attributes">Attributes to be set to.</param>
        /// *********************************************************************
        protected override void SetAttributesCore(int attributes)
        {
            // Silently ignored without a live row. The value is passed through ValidateAttributes
            // with the current status before it is stored.
            if (_row == null || _row.RowState == DataRowState.Deleted)
                return;

            _row.Attributes =
                Isa5AttributesUtility.ValidateAttributes(attributes, Status);
        }

        #endregion

        #region IIsa5WireComplexSymbol 成員
        /// <summary>
        /// The setter uses a direct cast, so a value that is not an Isa5ComplexBodyValue throws
        /// InvalidCastException; null is accepted.
        /// </summary>
        public Isa5ComplexBodyValue _wiringComplex;
        public IAcfComplexValue WiringComplex
        {
            get { return _wiringComplex; }
            set { _wiringComplex = (Isa5ComplexBodyValue)value; }
        }

        /// <summary>
        /// Empty input gives an empty string. Input without any splitter character is returned
        /// whole for any index; for example, "X1" comes back for index 0 or 5. Otherwise the string
        /// is parsed over the fields, and the entry at the index is returned without single quotes.
        /// An index out of range gives an empty string.
        /// </summary>
        public string GetComplexWiring(int iIndex, string sWiring, IAcfCollection<IAcfField> fields)
        {
            if (string.IsNullOrEmpty(sWiring)) return string.Empty;
            if (sWiring.IndexOfAny(_complexWiringSplitter) == -1)
                return sWiring;

            Isa5ComplexBodyValue complex = new Isa5ComplexBodyValue(sWiring, fields, true);
            if (iIndex >= 0 && iIndex < complex.Values.Count)
            {
                return complex.Values[iIndex].ToString().Trim(new char[] { '\'' });
            }

            return string.Empty;
        }

        /// <summary>
        /// Replaces one entry by inserting the new value and removing the shifted old one. The
        /// index must be from 0 to Count-1, or the insert or removal throws. The parsed value is
        /// kept in _wiringComplex, and the rebuilt text is returned with single quotes removed.
        /// </summary>
        public string SetComplexWiring(int iIndex, string sWiring, IAcfValue value, IAcfCollection<IAcfField> fields)
        {
            Isa5ComplexBodyValue complex = _wiringComplex = new Isa5ComplexBodyValue(sWiring, fields, true);
            complex.Values.Insert(iIndex, value);
            complex.Values.RemoveAt(iIndex + 1);
            complex.SynchronizeStringValue();
            return complex.ToString().Replace("'", "");
        }

        /// <summary>
        /// Searches the direct variables of every I/O device instance of the first resource thread
        /// element. It matches either the complex wiring or the name, and returns null when nothing
        /// matches. First throws if there is no resource thread element.
        /// </summary>
        public virtual Isa5DirectVariable GetDirectVariable(string sWiring)
        {
            IIsa5Resource resource = GetThreadElements<IIsa5Resource>().First();

            Isa5DirectVariable directVariable = resource.IoDeviceInstances.SelectMany(
                a => a.DirectVariables.Cast<Isa5DirectVariable>()).Where(
                w => w.ComplexWiring == sWiring || w.Name == sWiring).FirstOrDefault();

            return directVariable;
        }

        /// <summary>
        /// Returns a new list of wrappers for every I/O symbol row linked to this symbol's row. The
        /// list is empty when there is no row.
        /// </summary>
        private IEnumerable<Isa5DirectVariable> GetWiredDirectVars()
        {
            InitializeOuterCollectionIfNecessary();

            List<Isa5DirectVariable> wiredDirectVars = new List<Isa5DirectVariable>();

            ProjectStructure.SymbolsRow sRow = GetRow();
            if (sRow == null)
                return wiredDirectVars;

            foreach (ProjectStructure._I_O_SymbolsRow io_sRow in sRow._GetI_O_SymbolsRows())
            {
                wiredDirectVars.Add(io_sRow.GetWrapper());
            }

            return wiredDirectVars;
        }

        /// <summary>
        /// A direct variable that is already wired is first handed back to the resource and then
        /// wired as a complex member of this symbol. An unknown wiring string is ignored.
        /// </summary>
        public void WireComplexVar(string sWiring)
        {
            Isa5DirectVariable remoteVariable = GetDirectVariable(sWiring);

            if (remoteVariable != null)
            {
                // we need to replace old variable
                if (remoteVariable.IsWired)
                {
                    // unassign old variable
                    UnWireComplexVar(remoteVariable);
                }

                // wire remote variable
                WireComplexVar(remoteVariable, sWiring);
            }
        }

        public void NotifyComplexWiring()
        {
            NotifyPropertyChanged("Channel");
        }

        /// <summary>
        /// Works like Wire, but also records the complex wiring string and marks the variable as a
        /// complex member. It does not change this symbol's Wiring.
        /// </summary>
        private void WireComplexVar(Isa5DirectVariable directVar, string sWiring)
        {
            if (null == directVar)
                throw new ArgumentException("The specified direct variable is not recognized.", "unwiredDirectVariable");

            IAcfVariable oldVariable = directVar.SymbolicVariable;

            if (oldVariable.Channel != null && !((IIsa5IOSymbol)oldVariable.Channel).IsWired)
                oldVariable.Channel = null;

            directVar.SymbolicVariable = GetProxy();
            directVar.ComplexWiring = sWiring;
            directVar.IsComplexMember = true;

            var container = (IAcfVariableCollectionProvider)oldVariable.Parent;
            container.Variables.Remove(oldVariable);
        }

        public void UnWireComplexVar(string sWiring)
        {
            Isa5DirectVariable directVar = GetDirectVariable(sWiring);

            if (directVar != null)
            {
                UnWireComplexVar(directVar);
            }
        }

        /// <summary>
        /// Only a concrete Isa5Resource takes variables back. A new DirectVariable-kind resource
        /// variable is created, named from the direct variable's complex wiring or, if that is
        /// empty, from this symbol's Wiring. It takes the I/O device's data type, the direction,
        /// and Read for Input or ReadWrite otherwise. It also takes the physical order. The channel
        /// then points at it and is no longer a complex member.
        /// </summary>
        private void UnWireComplexVar(Isa5DirectVariable directVar)
        {
            IIsa5Resource resource = GetThreadElements<IIsa5Resource>().First();

            if (!(resource is Isa5Resource)) return;

            string complexWiring = directVar.ComplexWiring;
            if (string.IsNullOrEmpty(complexWiring))
            {
                complexWiring = Wiring;
            }

            IIsa5Library library = GetThreadElements<IIsa5Library>().First();
            string name = library.MakeNameFromWiringProtocol(complexWiring);

            IAcfVariable newVariable = ((IAcfVariableCollectionProvider)resource).CreateVariable();
            newVariable.Name = name;
            newVariable.Kind = AcfVariableKind.DirectVariable;
            newVariable.DataType = directVar.IODevice.DataType;
            newVariable.AccessRights = AccessRights;
            ((IAcfVariableCollection)resource.Variables).Add(newVariable);

            IIsa5Symbol newSymbol = (IIsa5Symbol)((IIsa5Proxy)newVariable).Remote;
            newSymbol.Wiring = complexWiring;
            newSymbol.Direction = Direction;
            newSymbol.AccessRights = (newSymbol.Direction == Isa5Direction.Input) ?
                AcfReadWriteAccess.Read : AcfReadWriteAccess.ReadWrite;
            newSymbol.Order = directVar.PhysicalOrder;

            directVar.SymbolicVariable = newVariable;
            directVar.IsComplexMember = false;

            ResetDirectVariable();
        }
        #endregion

        #region AddWiringComplex
        public IAcfValue CreateSimpleWiringBodyValue(string value, IAcfDataType dataType)
        {
            Isa5SimpleBodyValue simple = new Isa5SimpleBodyValue(value, dataType, true);
            return simple;
        }

        public IAcfValue CreateComplexWiringBodyValue(string value, IAcfCollection<IAcfField> fields)
        {
            Isa5ComplexBodyValue complex = new Isa5ComplexBodyValue(value, fields, true);
            return complex;
        }

        #endregion

        #region Wiring

        /// <summary>
        /// Reads an empty string for a missing row or a null column. The setter needs the
        /// EditVariable feature, stores the literal "%000" as an empty string, and raises no change
        /// notification itself.
        /// </summary>
        public string Wiring
        {
            get
            {
                if (_row == null || _row.IsWiringNull())
                    return string.Empty;

                return _row.Wiring;
            }
            set
            {
                if (!DemandFeature("SetWiring", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty)) return;

                // Temporary.
                if (value == "%000")
                    value = string.Empty;

                _row.Wiring = value;
            }
        }

        /// <summary>
        /// Same "%000" mapping as the Wiring setter, but without the feature check.
        /// </summary>
        protected virtual void SetWiringCore(string value)
        {
            if (value == "%000")
                value = string.Empty;

            _row.Wiring = value;
        }

        #endregion

        #region IsRetained


        /// <summary>
        /// The getter needs a row; a null column reads as false. The setter forces false when the
        /// retain property is read-only and does nothing if the value is unchanged or the feature
        /// is denied. Assigning null to RetainFlags resets the stored flags. All properties are
        /// notified after the lock is released.
        /// </summary>
        public bool IsRetained
        {
            get
            {
                if (_row.IsIsRetainNull()) return false;

                return _row.IsRetain;
            }
            set
            {
                lock (base.SyncRoot)
                {
                    if (PropertyDescriptorVariableViewPoint.IsRetainedPropertyReadOnly(
                    Parent, (IAcfElement)this, null, null))
                    {
                        value = false;
                    }

                    if (IsRetained == value) return;

                    if (!DemandFeature("SetIsRetained", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty)) return;

                    _row.IsRetain = value;
                    RetainFlags = null; // Set IAcfValue to null.
                    DeferPropertyChanged("IsRetained");
                }

                this.NotifyPropertiesChanged();
            }
        }

        /// <summary>
        /// Clears the flag text only when a row exists, but always disposes and drops the cached
        /// value.
        /// </summary>
        private void ResetRetainFlags()
        {
            if (GetRow() != null)
            {
                TextRetainFlags = string.Empty;
            }

            DisposeComponent(_retainFlagValues);
            _retainFlagValues = null;
        }

        protected override IAcfValue GetRetainFlags()
        {
            IAcfValue result = this._retainFlagValues;

            if (result == null)
            {
                result = InitializeRetainFlags();
            }

            return result;
        }

        /// <summary>
        /// Both value shapes parse the stored flag text but validate entries as BOOL, not as the
        /// symbol's type. When no text is stored, every entry is set to the current IsRetained, so
        /// uniform flags need not be stored.
        /// </summary>
        IAcfValue InitializeRetainFlags()
        {
            if (DataType.IsComplexType)
            {
                Isa5Language language = Isa5Language.None;
                if (DataType is Isa5FunctionBlock)
                {
                    language = (DataType as Isa5FunctionBlock).Language;
                }

                _retainFlagValues = new Isa5ComplexBodyValue(TextRetainFlags, (DataType as IAcfFieldCollectionProvider)?.Fields, false, null, language)
                {
                    ValidateDataType = false,
                    DataTypeToUseForValidation = AcfUtility.GetAcfSymbol<Isa5DefinitionType>(this, "BOOL"),
                    ApplyStringFormat = false
                };
            }
            else
            {
                _retainFlagValues = new Isa5SimpleBodyValue(TextRetainFlags, this.GetDataType())
                {
                    ValidateDataType = false,
                    DataTypeToUseForValidation = AcfUtility.GetAcfSymbol<Isa5DefinitionType>(this, "BOOL"),
                    ApplyStringFormat = false
                };
            }

            if (string.IsNullOrEmpty(TextRetainFlags))
            {
                AcfComplexBodyValue.ChangeAll(this._retainFlagValues, this.IsRetained);
            }

            this.PostInitializeChild(this._retainFlagValues);
            return this._retainFlagValues;
        }

        /// <summary>
        /// Null resets the flags, and a value equal to the current one is ignored. A complex value
        /// on a simple type, or a simple value on a complex type, throws. The old cache is disposed
        /// before the new value is registered and its text is written.
        /// </summary>
        protected override void SetRetainFlags(IAcfValue value)
        {
            if (value == null)
            {
                ResetRetainFlags();
                return;
            }

            // We will see RetainFlags = this.RetainFlags when wrapper windows constructed.
            // So we have to check it out.
            // It means RetainFlags who set to Symbol changes because of something like ExpandArray Action.
            if (value.Equals(RetainFlags)) return;

            // Check status.
            if (value is IAcfComplexValue && !this.DataType.IsComplexType)
                throw new InvalidOperationException(Validation.CannotConvertComplexToSingle);
            if (this.DataType.IsComplexType && !(value is IAcfComplexValue))
                throw new InvalidCastException(Validation.CannotConvertSingleToComplex);

            // This part is from IAcfValuedPart.SetInitialValue.
            DisposeComponent(_retainFlagValues);
            _retainFlagValues = null;

            _retainFlagValues = (value as Isa5SimpleBodyValue);
            this.PostInitializeChild(_retainFlagValues);

            SetTextRetainFlags(value);

        }

        /// <summary>
        /// Uniform flags (all empty, all TRUE or all FALSE, compared without case) are stored as an
        /// empty string, and InitializeRetainFlags rebuilds them from IsRetained.
        /// </summary>
        private void SetTextRetainFlags(IAcfValue value)
        {
            var text = value.ToString();
            if (string.IsNullOrEmpty(text) || 
                AcfComplexBodyValue.AreAllEqual(value, string.Empty, true, StringComparison.InvariantCultureIgnoreCase) ||
                AcfComplexBodyValue.AreAllEqual(value, true, true, StringComparison.InvariantCultureIgnoreCase) ||
                AcfComplexBodyValue.AreAllEqual(value, false, true, StringComparison.InvariantCultureIgnoreCase))
            {
                text = string.Empty;
            }

            TextRetainFlags = text;
        }

        /// <summary>
        /// Reads the column upper-cased, and as an empty string when absent. The setter stores
        /// empty as null and other text upper-cased, so "true" is stored as "TRUE". It notifies
        /// RetainFlags only when the stored value actually changes.
        /// </summary>
        private string TextRetainFlags
        {
            get
            {
                string returnValue = string.Empty;

                if (_row != null && !_row.IsRetainFlagsNull())
                {
                    returnValue = _row.RetainFlags;
                    if (returnValue == null)
                        returnValue = string.Empty;
                    else
                        returnValue = returnValue.ToUpper();
                }

                return returnValue;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = null;
                }
                else
                {
                    value = value.ToUpper();
                }

                bool changed = false;
                if (_row.IsRetainFlagsNull())
                {
                    changed = (value != null);

                }
                else
                {
                    changed = (_row.RetainFlags != value);
                }

                if (changed)
                {
                    _row.RetainFlags = value;
                    NotifyPropertyChanged("RetainFlags");
                }
            }
        }

        #endregion

        #region Direction

        /// <summary>
        /// A null direction column reads as None; otherwise the integer is cast to Isa5Direction.
        /// The setter needs the feature, ignores unchanged values, and notifies all properties
        /// after the lock.
        /// </summary>
        public Isa5Direction Direction
        {
            get
            {
                if (_row.IsRefDirectionNull())
                {
                    return Isa5Direction.None;
                }

                return (Isa5Direction)_row.RefDirection;
            }
            set
            {
                lock (base.SyncRoot)
                {
                    if (Direction == value) return;

                    if (!DemandFeature("SetDirection", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty)) return;
                    _row.RefDirection = (int)value;
                    DeferPropertyChanged("Direction");
                }

                this.NotifyPropertiesChanged();
            }
        }

        #endregion

        #region HasDimension

        /// <summary>
        /// Switching dimensions off first clears the dimensions of the cached array wrapper. Any
        /// change rebuilds the data type and resets the initial value, the OPC write access default
        /// and the retain flags. The dimension CRC is refreshed and all properties are notified
        /// even when the value is unchanged.
        /// </summary>
        public bool HasDimension
        {
            get
            {
                if (GetRow().IsHasDimensionNull())
                {
                    return false;
                }

                return GetRow().HasDimension;
            }
            set
            {
                if (!DemandFeature("SetHasDimension",
                    AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty)) return;

                if (HasDimension != value)
                {
                    if (HasDimension)
                    {
                        ((IIsa5ArrayType)this._dataType).ArrayDimensions.Clear();
                    }

                    _row.HasDimension = value;

                    SetDataTypeToInitialValue();
                    ResetInitialValue();

                    UpdateAllowOpcWriteAccess();
                    ResetRetainFlags();

                    DeferPropertyChanged("HasDimension");
                }

                TrySetDimensionCrc(DataType);
                this.NotifyPropertiesChanged();
            }
        }

        #endregion

        #region StringSize

        /// <summary>
        /// A null column reads as 0. A new non-zero size is also pushed into the cached string
        /// wrapper when its length differs, while a size of 0 leaves the wrapper's length as it is.
        /// </summary>
        public int StringSize
        {
            get
            {
                if (GetRow().IsStringSizeNull())
                {
                    return 0;
                }

                return GetRow().StringSize;
            }
            set
            {
                if (StringSize == value) return;
                if (!DemandFeature("SetStringSize", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty)) return;

                GetRow().StringSize = value;

                var stringType = _dataType as IAcfStringType;
                if (stringType != null && stringType.Length != value && value != 0)
                {
                    stringType.Length = value;
                }
            }
        }

        #endregion

        #region AllowOPCWriteAccess

        /// <summary>
        /// The value is trimmed before storing. The cached write-access value is dropped so the
        /// next read rebuilds it from the new text.
        /// </summary>
        public string AllowOPCWriteAccess
        {
            get
            {
                string result = "";

                if (GetRow() != null && !GetRow().IsAllowOPCWriteAccessNull())
                {
                    result = GetRow().AllowOPCWriteAccess;
                }

                return result;
            }

            set
            {
                lock (base.SyncRoot)
                {
                    if (!DemandFeature("SetAllowOPCWriteAccess", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty)) return;

                    if (GetRow() != null)
                    {
                        var tmpValue = value;
                        tmpValue = tmpValue.Trim();

                        GetRow().AllowOPCWriteAccess = tmpValue;

                        if (_writeAccessValue != null)
                        {
                            UnsubscribeFromComponent(_writeAccessValue);
                            _writeAccessValue = null;
                        }

                        NotifyPropertyChanged("WriteAccess");
                    }
                }
            }
        }

        #endregion

        #region WriteAccess
        private IAcfValue _writeAccessValue;

        /// <summary>
        /// Builds the cached value lazily from the stored text, either as a complex value over the
        /// type's fields or as a simple value, and registers it as a child.
        /// </summary>
        public IAcfValue WriteAccessValue
        {
            get
            {
                if (_writeAccessValue == null)
                {
                    var writeAccess = AllowOPCWriteAccess;
                    if (DataType.IsComplexType)
                    {
                        _writeAccessValue = new Isa5ComplexBodyValue(writeAccess, (DataType as IAcfFieldCollectionProvider)?.Fields, true);
                    }
                    else
                    {
                        _writeAccessValue = new Isa5SimpleBodyValue(writeAccess, this.GetDataType(), true);
                    }

                    PostInitializeChild(_writeAccessValue);
                }

                return _writeAccessValue;
            }
            set
            {
                // 兩個條件都是 NULL 或是相等時 不重刷      
                if ((_writeAccessValue == null && value == null) ||
                (_writeAccessValue != null && value != null && value.Equals(_writeAccessValue)))
                {
                    // Even an unchanged value rewrites the stored text from the cached value and
                    // notifies WriteAccess.
                    GetRow().AllowOPCWriteAccess = _writeAccessValue == null ? string.Empty : _writeAccessValue.ToString();
                    NotifyPropertyChanged("WriteAccess");

                    return;
                }

                //兩個條件有一個為 NULL 或是 不相等時 重刷
                if (value != null && value is IAcfComplexValue && !this.DataType.IsComplexType)
                    throw new InvalidOperationException(Validation.CannotConvertComplexToSingle);
                // For a complex data type, null is rejected as well, because null is not an
                // IAcfComplexValue.
                if (this.DataType.IsComplexType && !(value is IAcfComplexValue))
                    throw new InvalidCastException(Validation.CannotConvertSingleToComplex);

                if (_writeAccessValue != null)
                {
                    UnsubscribeFromComponent(_writeAccessValue);
                }

                _writeAccessValue = value;

                if (_writeAccessValue != null)
                {
                    PostInitializeChild(_writeAccessValue);
                }

                GetRow().AllowOPCWriteAccess = _writeAccessValue == null ? string.Empty : _writeAccessValue.ToString();
                NotifyPropertyChanged("WriteAccess");
            }
        }

        #endregion

        /// *********************************************************************
        /// <summary>
        /// Gets or sets the type modifier of the variable.
        /// </summary>
        /// <value>
        /// One of the Isa5VariableTypeModifier enumeration values.
        /// When the VariableTypeModifier property is Var, the ownership of
        /// the variable is itself. The DataType property will be initialized
        /// from the row based on UserType or StandardDataType.
        /// When the VariableTypeModifier property is POU, the variable will
        /// share the DataType with the Control set by POU.
        /// When the VariableTypeModifier property is State, the variable will
        /// share the DataType with the remote VariableClass.
        /// </value>
        /// *********************************************************************
        public Isa5VariableTypeModifier TypeModifier
        {
            // Casts RefVarInstance directly, with no null check, validation or notification in
            // either direction.
            get
            {
                return (Isa5VariableTypeModifier)_row.RefVarInstance;
            }
            set
            {
                _row.RefVarInstance = (int)value;
            }
        }

        #region DimensionCRC
        /// <summary>
        /// A null column reads as 0. SetDimensionCrc writes and defers a notification only when the
        /// value differs.
        /// </summary>
        private int GetDimensionCrc()
        {
            if (_row.IsCRCInitValueDimNull())
            {
                return 0;
            }

            return _row.CRCInitValueDim;
        }

        private void SetDimensionCrc(int crc)
        {
            if (crc == GetDimensionCrc()) return;
            _row.CRCInitValueDim = crc;
            DeferPropertyChanged("DimensionCRC");
        }

        /// <summary>
        /// The public setter needs the EditVariable feature, writes under the lock and then
        /// notifies all properties.
        /// </summary>
        public int DimensionCRC
        {
            get
            {
                return GetDimensionCrc();
            }

            set
            {
                if (!DemandFeature("SetDimensionCRC", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty)) return;

                lock (base.SyncRoot)
                {
                    SetDimensionCrc(value);
                }

                this.NotifyPropertiesChanged();
            }
        }
        #endregion

        #region DataTypeCRC
        /// <summary>
        /// Same pattern as the dimension CRC, using the CRCInitValueType column.
        /// </summary>
        private int GetDataTypeCrc()
        {
            if (_row.IsCRCInitValueTypeNull())
            {
                return 0;
            }

            return _row.CRCInitValueType;
        }

        private void SetDataTypeCrc(int crc)
        {
            if (crc == GetDataTypeCrc()) return;
            _row.CRCInitValueType = crc;
            DeferPropertyChanged("DataTypeCRC");
        }

        public int DataTypeCRC
        {
            get
            {
                return GetDataTypeCrc();
            }

            set
            {
                if (!DemandFeature("SetDataTypeCRC", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty)) return;

                lock (base.SyncRoot)
                {
                    SetDataTypeCrc(value);
                }

                this.NotifyPropertiesChanged();
            }
        }
        #endregion

        #region LibraryReference

        /// *********************************************************************
        /// <summary>
        /// Gets library reference.
        /// </summary>
        /// *********************************************************************
        public IIsa5LibraryReference LibraryReference
        {
            get
            {
                return _libraryReferentCompanion.GetLibraryReference();
            }
        }

        /// <summary>
        /// Gives callers direct access to the companion that resolves the library reference and the
        /// effective project structure.
        /// </summary>
        public Isa5LibraryReferentCompanion GetLibraryReferentCompanion()
        {
            return _libraryReferentCompanion;
        }
        #endregion

        #region Alias
        /// <summary>
        /// A null column reads as empty. The setter validates the length against the Alias column's
        /// MaxLength and notifies only on change.
        /// </summary>
        protected override string GetAlias()
        {
            if (_row.IsAliasNull())
                return string.Empty;

            return _row.Alias;
        }

        protected override void SetAlias(string alias)
        {
            if (alias == GetAlias()) return;

            Isa5LengthValidator.Validate(this, Viewpoints.VariableAlias, alias, 0, GetRow().Table.Columns["Alias"].MaxLength);

            _row.Alias = alias;
            DeferPropertyChanged("Alias");
        }
        #endregion

        #region Guid support

        /// <summary>
        /// Access to the OPC Server's GUID of this element.
        /// </summary>
        public Guid Guid
        {
            // Reads and writes the row's GUID column directly, without notification.
            get { return _row.s_GUID; }
            set { _row.s_GUID = value; }
        }

        #endregion

        #region Implementation of IOPOrder

        /// <remarks>
        /// Access to the physical order number of this data type.
        /// </remarks>
        public int Order
        {
            // Reads 0 for a missing row, a deleted status or a null column. The setter throws in
            // those first two cases, writes only on change, and notifies all properties after the
            // lock.
            get
            {
                lock (base.SyncRoot)
                {
                    if (_row == null || Status == AcfElementStatus.Deleted || _row.IsOrderNull())
                        return 0;

                    return _row.Order;
                }
            }
            set
            {
                lock (base.SyncRoot)
                {
                    if (Order == value)
                        return;

                    if (_row == null || Status == AcfElementStatus.Deleted)
                        throw new InvalidOperationException(Globalization.Control.NoSymbolsRowOrDeleted);

                    if (_row.IsOrderNull() || _row.Order != value)
                    {
                        _row.Order = value;

                        DeferPropertyChanged("Order");
                    }
                }

                this.NotifyPropertiesChanged();
            }
        }
        #endregion

        #region IIsa5DatabaseWrapper Members

        /// <summary>
        /// The data set is reached through the row's table, so the row must have been created from
        /// a table of the project structure.
        /// </summary>
        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (base.SyncRoot)
            {
                return (ProjectStructure)_row.Table.DataSet;
            }
        }

        #endregion

        #region IIsa5IOWiredSymbol Members

        /// <summary>
        /// The size is parsed from Wiring, and Any is returned when Wiring is not a valid wiring
        /// protocol string. Setting it rebuilds Wiring from the current location, the new size and
        /// the current address.
        /// </summary>
        public AcfDirectVariableSize Size
        {
            get
            {
                lock (base.SyncRoot)
                {
                    return GetDirectVariableSize();
                }
            }
            set
            {
                if (!DemandFeature("SetSize", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty)) return;

                lock (base.SyncRoot)
                {
                    SetDirectVariableSize(value);
                }

                this.NotifyPropertiesChanged();
            }
        }

        AcfDirectVariableSize GetDirectVariableSize()
        {
            if (!Isa5DirectVariable.IsValidWiringProtocol(Wiring))
                return AcfDirectVariableSize.Any;

            return Isa5DirectVariable.ParseDirectVariableSize(Wiring);
        }

        void SetDirectVariableSize(AcfDirectVariableSize size)
        {
            if (size == GetDirectVariableSize()) return;

            Wiring = Isa5DirectVariable.MakeWiringProtocol(Location, size, GetAddress());
            DeferPropertyChanged("Size");
        }

        /// <summary>
        /// An invalid wiring protocol gives a single-element address of 0.
        /// </summary>
        public IList<uint> GetAddress()
        {
            lock (base.SyncRoot)
            {
                if (!Isa5DirectVariable.IsValidWiringProtocol(Wiring))
                    return new uint[1];

                return Isa5DirectVariable.ParseDirectVariableAddress(Wiring);
            }
        }

        /// <summary>
        /// Rebuilds Wiring from the current location and size with the new address, and notifies
        /// Address after the lock.
        /// </summary>
        public void SetAddress(IList<uint> address)
        {
            lock (base.SyncRoot)
            {
                if (GetAddress() == address)
                    return;
                Wiring = Isa5DirectVariable.MakeWiringProtocol(Location, Size, address);
            }
            NotifyPropertyChanged("Address");
        }

        /// <summary>
        /// Unspecified is returned when Wiring is not a valid protocol string. Setting a new
        /// location rebuilds Wiring and also derives Direction from the location.
        /// </summary>
        public AcfDirectVariableLocation Location
        {
            get
            {
                lock (base.SyncRoot)
                {
                    return GetDirectVariableLocation();
                }
            }
            set
            {
                if (!DemandFeature("SetLocation", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty)) return;

                lock (base.SyncRoot)
                {
                    SetDirectVariableLocation(value);
                }

                this.NotifyPropertiesChanged();
            }
        }

        AcfDirectVariableLocation GetDirectVariableLocation()
        {
            if (!Isa5DirectVariable.IsValidWiringProtocol(Wiring))
                return AcfDirectVariableLocation.Unspecified;

            return Isa5DirectVariable.ParseDirectVariableLocation(Wiring);
        }

        void SetDirectVariableLocation(AcfDirectVariableLocation location)
        {
            if (location == GetDirectVariableLocation()) return;

            Wiring = Isa5DirectVariable.MakeWiringProtocol(location, Size, GetAddress());
            Direction = Isa5DirectVariable.DirectVariableLocationToDirection(location);
            DeferPropertyChanged("Location");
        }

        #endregion

        #region SynchronizeStringValue

        /// <summary>
        /// Writes the current initial value back to the row as text, resetting it instead when its
        /// text is non-empty but counts as empty for Isa5ElementaryValue. The retain flags are
        /// written back the same way.
        /// </summary>
        public void SynchronizeStringValue()
        {
            var oldValue = GetInitialValue();

            var stringValue = oldValue.ToString();

            if (!string.IsNullOrEmpty(stringValue) && Isa5ElementaryValue.IsNullOrEmpty(stringValue))
            {
                ResetInitialValue();
            }
            else
            {
                SetInitialStringValue(stringValue);
            }

            SetTextRetainFlags(this.RetainFlags);
        }
        #endregion

        /// <summary>
        /// Notifications raised by other senders are dropped here. A DataType change raised by this
        /// symbol also refreshes the OPC write access default before the base class runs.
        /// </summary>
        protected override void NotifyPropertyChangedCore(object sender, string propertyName)
        {
            if (sender != this) return;

            if (ReferenceEquals(sender, this) &&
                        propertyName == "DataType")
            {
                OnDataTypeChanged();
            }

            base.NotifyPropertyChangedCore(sender, propertyName);
        }

        /// <summary>
        /// Ignored while the symbol has no parent. A string type change updates StringSize. A
        /// DataType change from another sender, or a Dimension change from any sender, is re-raised
        /// as this symbol's DataType change when it comes from one of three sources: the cached
        /// type, the array's element type, or a string wrapper's equivalent type. For example, an
        /// edit to the STRING definition behind an array of sized strings is re-raised.
        /// </summary>
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Parent == null) return;

            var stringType = sender as Isa5StringType;
            if (stringType != (Isa5DataType)null)
            {
                OnStringTypePropertyChanged(stringType, e);
            }

            if ((!ReferenceEquals(sender, this) && e.PropertyName == "DataType") ||
                e.PropertyName == "Dimension")
            {
                var dataType = GetDataType();
                var changed = ReferenceEquals(dataType, sender);

                if (!changed)
                {
                    if (dataType is Isa5AnonymousArrayType)
                    {
                        var elementDataType = ((Isa5AnonymousArrayType)dataType).ElementDataType;

                        changed = ReferenceEquals(sender, elementDataType);

                        if (!changed && elementDataType is Isa5StringType)
                        {
                            var equivalentDataType = ((Isa5StringType)elementDataType).EquivalentStringType;
                            changed = ReferenceEquals(sender, equivalentDataType);
                        }
                    }
                    else if (dataType is Isa5StringType)
                    {
                        var equivalentDataType = ((Isa5StringType)dataType).EquivalentStringType;
                        changed = ReferenceEquals(sender, equivalentDataType);
                    }
                }

                if (changed)
                {
                    NotifyPropertyChanged("DataType");
                }
            }
        }

        /// <summary>
        /// A change inside the data type invalidates the stored retain flags.
        /// </summary>
        protected override void OnDataTypePropertyChanged()
        {
            base.OnDataTypePropertyChanged();

            ResetRetainFlags();
        }

        /// <summary>
        /// A change in the data type list resets the OPC write access default and the retain flags.
        /// </summary>
        protected override void OnDataTypeListChanged()
        {
            base.OnDataTypeListChanged();

            UpdateAllowOpcWriteAccess();
            ResetRetainFlags();
        }

        protected override void OnThisVariablePropertyChanged(PropertyChangedEventArgs e)
        {
            base.OnThisVariablePropertyChanged(e);

            if (e.PropertyName == "DataType")
            {
                // Any DataType change on this variable clears the initial value, because its text
                // was shaped for the old type.
                ResetInitialValue();
            }
        }

        protected virtual void OnDataTypeChanged()
        {
            UpdateAllowOpcWriteAccess();
        }

        /// <summary>
        /// When the write-access feature is enabled, it overwrites AllowOPCWriteAccess with the
        /// default complex string of the data type, using "False" as the value.
        /// </summary>
        void UpdateAllowOpcWriteAccess()
        {
            if (!IsAllowOpcWriteAccessFeatureEnabled())
                return;

            AllowOPCWriteAccess = Isa5ComplexBodyValue.GetDefaultComplexString(DataType, "False");
        }

        /// <summary>
        /// The permission is requested with NoAccess, and the feature counts as enabled only when
        /// the matrix reports it as allowed. Without the feature-matrix service it is off.
        /// </summary>
        bool IsAllowOpcWriteAccessFeatureEnabled()
        {
            var fmService = GetService(typeof(SAcfFeatureMatrix)) as IAcfFeatureMatrix;
            if (fmService == null)
                return false;

            var gfm = fmService.GetGlobalFeatureMatrix();
            var fp = gfm.New(
                gfm.New(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "WriteAccess Enabled"),
                AcfFeaturePermissionAccess.NoAccess);

            return fp != null && fp.IsAllowed();
        }

        /// <summary>
        /// StringSize follows the string type only when that type is the symbol's data type or the
        /// element type of its array.
        /// </summary>
        private void OnStringTypePropertyChanged(Isa5StringType stringType, PropertyChangedEventArgs e)
        {
            if (DataType is IAcfArrayType &&
                ((IAcfArrayType)DataType).ElementDataType == stringType)
            {
                UpdateFromStringType(stringType);
            }

            if (DataType == stringType)
            {
                UpdateFromStringType(stringType);
            }
        }
        #region OPCUA support

        /// <summary>
        /// Get the value indicating the status of update.
        /// </summary>
        protected override bool GetIsDeletedCore()
        {
            // A symbol without a row counts as deleted, as does one whose row state is Deleted.
            if (_row == null)
                return true;
            return _row.RowState == DataRowState.Deleted;
        }
        #endregion
    }
}
