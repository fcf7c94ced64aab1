namespace ZalveLia.ObviFen.Control
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.Rights;
    using ZalveLia.Acf.Control;
    using ZalveLia.ObviFen.Control.Iec61131;
    using ZalveLia.ObviFen.Globalization;
    using ZalveLia.ObviFen.Utilities;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Represents a named entity that acts as a container for a data type and related properties.
    /// </summary>
    public abstract class Isa5Variable : AcfVariable, IIsa5Variable
    {
        #region Private Fields

        /// <summary>
        /// Bit mask tested against the numeric value of Status; the variable counts as deleted
        /// whenever this bit is set, whatever other status bits are also set.
        /// </summary>
        private const int DeletedStatusFlag = 16;

        private IAcfValue _initialValue;
        private AcfVariableKind _kind;
        private bool _kindInitialized;
        private IAcfPartialDirectVariable _directVariable;
        private IAcfScope _scope;

        private Isa5VariableProxy _proxy;
        private IAcfField _fieldAdapter;

        private bool _isImporting;

        // For caching
        private bool? _isFor61499Binding;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5Variable"/> class.
        /// </summary>
        protected Isa5Variable()
        {
            this.PropertyChanged += this.OnPropertyChanged;
            this.ListChanged += this.OnListChanged;
        }
        #endregion
        #region Abstract Method

        /// <summary>
        /// Gets the data type.
        /// </summary>
        /// <returns>The data type.</returns>
        protected abstract IAcfDataType GetDataType();

        /// <summary>
        /// Sets the data type.
        /// </summary>
        /// <param name="dataType">The data type.</param>
        protected abstract void SetDataType(IAcfDataType dataType);

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the field adapter.
        /// </summary>
        /// <returns></returns>
        public IAcfField GetFieldAdapter()
        {
            return this._fieldAdapter ?? this.InitializeFieldAdapter();
        }

        /// <summary>
        /// Gets the proxy object.
        /// </summary>
        /// <returns>The proxy object.</returns>
        public Isa5VariableProxy GetProxy()
        {
            return this._proxy ?? this.InitializeProxy();
        }

        /// <summary>
        /// Sets the proxy object.
        /// </summary>
        /// <param name="proxy">The proxy object.</param>
        public void SetProxy(Isa5VariableProxy proxy)
        {
            this._proxy = proxy;
        }

        #endregion

        #region IAcfVariable Members

        /// <summary>
        /// Gets or sets the data type.
        /// </summary>
        public override IAcfDataType DataType
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.GetDataType();
                }
            }

            // Changing the data type does not reset the initial value here; that happens when the
            // resulting property change event reaches OnThisVariablePropertyChanged.
            set
            {
                if (this.DemandFeature(
                    "SetDataType",
                    AcfControlFeatures.EditVariable,
                    AcfFeatureArgs.Empty) == false)
                {
                    return;
                }

                lock (this.SyncRoot)
                {
                    this.SetDataType(value);
                }

                // Raised outside the lock so that handlers which read this variable do not run
                // while SyncRoot is held.
                this.NotifyPropertiesChanged();
            }
        }

        /// <summary>
        /// Initializes the outer collection if applicable.
        /// </summary>
        /// <returns>The outer collection for this element.</returns>
        public virtual IAcfCollection InitializeOuterCollectionIfNecessary()
        {
            throw new InvalidOperationException("Unable to obtain the outer collection.");
        }

        /// <summary>
        /// Notifies the kind changed.
        /// </summary>
        internal void NotifyKindChanged()
        {
            this.NotifyPropertyChanged(PropertyNames.Kind);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Handlers are detached first so that resetting the initial value during disposal does
            // not trigger further change handling.
            if (disposing)
            {
                this.PropertyChanged -= this.OnPropertyChanged;
                this.ListChanged -= this.OnListChanged;

                Isa5Element.DisposePart(this._fieldAdapter);
                this.ResetInitialValue();
            }

            // Cleared on both dispose paths so that a later GetFieldAdapter call creates a new
            // adapter instead of returning a disposed one.
            this._fieldAdapter = null;

            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Processes the security demand.
        /// </summary>
        /// <param name="featureId">The feature identifier.</param>
        /// <param name="args">Context specific arguments associated with the feature.</param>
        /// <returns>A value indicating whether to invoke the target pattern repeatedly against each parent element.</returns>
        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            // An empty argument set is replaced by one naming this element, so the security check
            // always knows which element is being edited.
            return Isa5Element.ProcessDemandFeature(featureId, AcfFeatureArgs.IsNullOrEmpty(args) ? new AcfElementFeatureArg(this) : args);
        }

        /// <summary>
        /// Gets the direct variable core.
        /// </summary>
        /// <returns>Returns an IAcfPartialDirectVariable instance that contains the address for the variable if it exists; otherwise null.</returns>
        protected override IAcfPartialDirectVariable GetDirectVariableCore()
        {
            return this._directVariable;
        }

        /// <summary>
        /// Validates the name.
        /// </summary>
        /// <param name="name">The suggested name.</param>
        protected override void ValidateSuggestedName(string name)
        {
            IAcfSymbolicElementValidator validator = this.Validator as IAcfSymbolicElementValidator;
            if (validator == null)
            {
                return;
            }

            // Volatile variables are validated as themselves; all others are validated through
            // their proxy, which is the object the validator sees elsewhere.
            IAcfSymbolicElement element = this is Isa5VolatileVariable ? this : (IAcfSymbolicElement)this.GetProxy();
            ICollection<IAcfValidationResult> results = validator.Validate(name, element);

            // The first invalid result aborts the rename, so only its message is reported.
            foreach (IAcfValidationResult result in results)
            {
                if (result.IsValid == false)
                {
                    throw new ArgumentException(result.Message, "Name");
                }
            }
        }

        /// <summary>
        /// Sets the direct variable core.
        /// </summary>
        /// <param name="directVariable">The IAcfPartialDirectVariable instance that contains the new address.</param>
        protected override void SetDirectVariableCore(Acf.Control.IAcfPartialDirectVariable directVariable)
        {
            this._directVariable = directVariable;
        }

        /// <summary>
        /// Gets the variable kind core.
        /// </summary>
        /// <returns>The variable kind.</returns>
        protected override AcfVariableKind GetKindCore()
        {
            // The kind is computed lazily from GetInitialKind and cached; ResetKind forces it to
            // be recomputed on the next read.
            if (this._kindInitialized == false)
            {
                return this.InitializeKind();
            }

            return this._kind;
        }

        /// <summary>
        /// Creates the symbolic element table
        /// </summary>
        /// <returns>A new symbolic element table.</returns>
        public override IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            IAcfSymbolicElementTable symbolicElementTable = null;

            // The table is built on the parent when there is one, so that the parent's symbols
            // are also visible to this variable.
            if (this.Parent != null)
            {
                symbolicElementTable = new Isa5SymbolicElementTable(this.Parent);
            }
            else
            {
                symbolicElementTable = new Isa5SymbolicElementTable(this);
            }

            return symbolicElementTable;
        }

        /// <summary>
        /// Initializes the kind.
        /// </summary>
        protected AcfVariableKind InitializeKind()
        {
            this._kind = this.GetInitialKind();
            this._kindInitialized = true;

            return this._kind;
        }

        /// <summary>
        /// Resets the kind.
        /// </summary>
        public void ResetKind()
        {
            // Only the flag is cleared; the cached kind is overwritten on the next read, not here.
            this._kindInitialized = false;
        }

        /// <summary>
        /// Gets the initial scope.
        /// </summary>
        /// <returns>The initial scope.</returns>
        [Obsolete]
        protected virtual IAcfScope GetInitialScope()
        {
            return this.Parent as IAcfScope;
        }

        /// <summary>
        /// Initializes the scope.
        /// </summary>
        protected IAcfScope InitializeScope()
        {
            this._scope = this.GetInitialScope();
            return this._scope;
        }

        /// <summary>
        /// Resets the scope.
        /// </summary>
        protected void ResetScope()
        {
            this._scope = null;
        }

        /// <summary>
        /// Sets the scope.
        /// </summary>
        /// <param name="scope">The scope.</param>
        [Obsolete]
        protected virtual void SetScope(Acf.Control.IAcfScope scope)
        {
            this._scope = scope;
        }

        /// <summary>
        /// Gets the initial kind.
        /// </summary>
        /// <returns>The kind.</returns>
        protected virtual AcfVariableKind GetInitialKind()
        {
            return AcfVariableKind.Var;
        }

        /// <summary>
        /// Creates the validator core.
        /// </summary>
        /// <returns>The validator.</returns>
        protected override IAcfValidator CreateValidatorCore()
        {
            return new Isa5VariableValidator();
        }

        /// <summary>
        /// Indicates whether viewpoints are enabled for the current element instance.
        /// </summary>
        /// <param name="viewpoint">The viewpoint.</param>
        /// <returns><c>true</c> if the viewpoint is enabled for the current element instance; otherwise <c>false</c></returns>
        protected override bool HasViewpointCore(Guid viewpoint)
        {
            return viewpoint == AcfViewpoint.DictionaryEditor || base.HasViewpointCore(viewpoint);
        }

        /// <summary>
        /// Gets the viewpoint.
        /// </summary>
        /// <param name="viewpoint">The viewpoint.</param>
        /// <returns>The viewpoint.</returns>
        protected override object GetViewpointCore(Guid viewpoint)
        {
            return Isa5Utility.GetViewpointFromFactory(this, viewpoint);
        }

        /// <summary>
        /// Validates the hierarchy.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected virtual void ValidateHierarchy(IAcfElement parent)
        {
            // Each container type allows a different set of kinds; any other parent type is
            // rejected outright.
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }

            if (parent is Isa5Program)
            {
                this.ValidateProgramHierarchy((Isa5Program)parent);
            }
            else if (parent is Isa5Function)
            {
                this.ValidateFunctionHierarchy((Isa5Function)parent);
            }
            else if (parent is Isa5FunctionBlock)
            {
                this.ValidateFunctionBlockHierarchy((Isa5FunctionBlock)parent);
            }
            else if (parent is Isa5Resource)
            {
                this.ValidateResourceHierarchy((Isa5Resource)parent);
            }
            else
            {
                throw new ArgumentException("Specified parent is not a valid type.");
            }
        }

        /// <summary>
        /// Subscribe to the data-type and handler for any data-type change notifications.
        /// </summary>
        /// <param name="dataType"></param>
        protected virtual void SubscribeToDataType(IAcfDataType dataType)
        {
            this.SubscribeToComponent(dataType);
        }

        /// <summary>
        /// Unsubscribe from the data-type if not null.
        /// </summary>
        /// <param name="dataType"></param>
        protected virtual void UnsubscribeFromDataTypeIfRequired(IAcfDataType dataType)
        {
            if (dataType == null)
            {
                return;
            }

            this.UnsubscribeFromComponent(dataType);
        }

        /// <summary>
        /// When overriden in a derived class clears the data type reference to allow clean up of the object.
        /// </summary>
        protected virtual void ResetDataType() { }

        /// <summary>
        /// Initialize the data type base on the type.
        /// </summary>
        /// <returns></returns>
        protected virtual IAcfDataType InitializeDataType()
        {
            return null;
        }

        internal void SetDataTypeToInitialValue()
        {
            // Demand that the currently assigned data type may be replaced
            if (this.DemandFeature(
                AcfControlFeatures.EditVariable,
                new AcfElementAndPropertyFeatureArgs(this, PropertyNames.DataType)) == false)
            {
                return;
            }

            // The changing and changed notices surround the reset so listeners see the data type
            // as replaced even when InitializeDataType returns null.
            this.NotifyPropertyChanging(PropertyNames.DataType);
            {
                this.ResetDataType();
                // The return value is discarded; derived classes are expected to store the new
                // data type themselves.
                this.InitializeDataType();
            }
            this.NotifyPropertyChanged(PropertyNames.DataType);
        }

        #endregion

        private IAcfField InitializeFieldAdapter()
        {
            this._fieldAdapter = new Isa5FunctionBlockFieldAdapter(this);
            return this._fieldAdapter;
        }

        /// <summary>
        /// The proxy is created on first use and linked back to this variable; SetProxy can replace
        /// it, after which events from the old proxy are no longer treated as this variable's own.
        /// </summary>
        private Isa5VariableProxy InitializeProxy()
        {
            this._proxy = new Isa5VariableProxy();
            this._proxy.SetVariable(this);

            return this._proxy;
        }

        private void ValidateProgramHierarchy(Isa5Program parent)
        {
            switch (this.Kind)
            {
                case AcfVariableKind.Var:
                case AcfVariableKind.VarExternal:
                case AcfVariableKind.InputVariable:
                    break;

                default:
                    {
                        throw new InvalidOperationException("Invalid variable modifiers");
                    }
            }
        }

        private void ValidateFunctionHierarchy(Isa5Function parent)
        {
            switch (this.Kind)
            {
                case AcfVariableKind.Var:
                case AcfVariableKind.VarExternal:
                case AcfVariableKind.InputVariable:
                case AcfVariableKind.ExternalRetainVariable:
                    break;
                default:
                    {
                        throw new InvalidOperationException("Invalid variable modifiers");
                    }
            }
        }

        private void ValidateFunctionBlockHierarchy(Isa5FunctionBlock parent)
        {
            switch (this.Kind)
            {
                case AcfVariableKind.Var:
                case AcfVariableKind.VarExternal:
                case AcfVariableKind.InputVariable:
                case AcfVariableKind.ExternalRetainVariable:
                case AcfVariableKind.InternalRetainVariable:
                case AcfVariableKind.SavedVariable:
                    break;

                default:
                    {
                        throw new InvalidOperationException("Invalid variable modifiers");
                    }
            }
        }

        private void ValidateResourceHierarchy(Isa5Resource parent)
        {
            switch (this.Kind)
            {
                case AcfVariableKind.Var:
                case (AcfVariableKind)3:
                case (AcfVariableKind)4:
                case AcfVariableKind.VarExternal:
                case AcfVariableKind.InputVariable:
                case (AcfVariableKind)9:
                    break;

                default:
                    {
                        throw new InvalidOperationException("Invalid variable modifiers");
                    }
            }
        }

        #region IIsa5Variable Members

        /// <summary>
        /// Gets or set an object represent the initial value.
        /// </summary>
        public override IAcfValue InitialValue
        {
            get
            {
                lock (base.SyncRoot)
                {
                    // Reading the initial value can create it on first use, so the lazy creation
                    // also runs under the lock.
                    return this.GetInitialValue();
                }
            }

            set
            {
                if (this.DemandFeature(AcfControlFeatures.EditVariable, new AcfElementAndPropertyFeatureArgs(this, PropertyNames.InitialValue)) == false)
                {
                    return;
                }

                lock (this.SyncRoot)
                {
                    // The edit right is demanded before taking the lock, and notices are raised
                    // after releasing it, so handlers never run while SyncRoot is held.
                    this.SetInitialValue(value);
                }

                this.NotifyPropertiesChanged();
            }
        }

        private IAcfValue InitializeInitialValue()
        {
            this._initialValue = this.CreateInitialValue();
            // A newly created value is attached as a child the same way as an assigned one, so
            // lazily created and explicitly set values behave alike.
            this.PostInitializeChild(this._initialValue);

            return this._initialValue;
        }

        /// <summary>
        /// Creates the initial value.
        /// </summary>
        /// <returns>The initial value.</returns>
        protected virtual IAcfValue CreateInitialValue()
        {
            // Reads DataType, which takes the lock; this is called from GetInitialValue, often
            // already inside the lock, which relies on the lock being re-entrant.
            if (this.DataType.IsComplexType)
            {
                // A complex type is expected to also provide its field collection; the cast throws
                // if a complex type does not implement IAcfFieldCollectionProvider.
                return new Isa5ComplexBodyValue(String.Empty, ((IAcfFieldCollectionProvider)this.DataType).Fields, false, null, Isa5Language.None);
            }
            else
            {
                return new Isa5SimpleBodyValue(string.Empty, this.GetDataType());
            }
        }

        /// <summary>
        /// Sets the initial value.
        /// </summary>
        /// <param name="value">The IAcfValue object to assign to the initialValue.</param>
        internal void SetInitialValue(IAcfValue value)
        {
            // NOTE: By default IAcfValue is not IEquatable
            if (value.Equals(this.GetInitialValue()))
            {
                return;
            }

            // A complex value may only go to a complex data type and a simple value only to a
            // simple one; both directions are checked before the current value is discarded, so a
            // rejected value leaves the old one in place.
            if (value is IAcfComplexValue && this.DataType.IsComplexType == false)
            {
                throw new InvalidOperationException(Validation.CannotConvertComplexToSingle);
            }

            if (this.DataType.IsComplexType == true && (value is IAcfComplexValue) == false)
            {
                throw new InvalidCastException(Validation.CannotConvertSingleToComplex);
            }

            // The old value must be unsubscribed before it is replaced, otherwise it would keep
            // raising change events into this variable.
            this.ResetInitialValue();
            this.SetInitialValueCore(value);

            // NOTE: Once the value is set, mark the assigned object as a child of this object.
            this.PostInitializeChild(this._initialValue);

            // The change notice is deferred rather than raised immediately; the public setter then
            // raises the pending notices through NotifyPropertiesChanged after leaving the lock.
            this.DeferPropertyChanged(PropertyNames.InitialValue);
        }

        /// <summary>
        /// When overidden in a derived class sets the initial value.
        /// </summary>
        /// <param name="value">The IAcfValue object to assign to the initialValue.</param>
        protected virtual void SetInitialValueCore(IAcfValue value)
        {
            this._initialValue = value;
        }

        /// <summary>
        /// Gets the initial value.
        /// </summary>
        protected IAcfValue GetInitialValue()
        {
            // Null means "not yet created or reset", so any reset is followed by a rebuild from
            // the current data type on the next read.
            return this._initialValue ?? this.InitializeInitialValue();
        }

        /// <summary>
        /// Resets the initial value to null to allow it to be cleaned up.
        /// </summary>
        protected virtual void ResetInitialValue()
        {
            if (this._initialValue != null)
            {
                this.UnsubscribeFromComponent(this._initialValue);
            }

            this._initialValue = null;
        }

        /// <summary>
        /// Sets the user address.
        /// </summary>
        /// <param name="userAddress">The user address.</param>
        protected virtual void SetUserAddress(string userAddress)
        {
        }

        /// <summary>
        /// Gets the user address.
        /// </summary>
        /// <returns>Returns the user address.</returns>
        protected virtual string GetUserAddress()
        {
            return String.Empty;
        }

        /// <summary>
        /// Sets the alias.
        /// </summary>
        /// <param name="alias">The alias.</param>
        protected virtual void SetAlias(string alias)
        {
        }

        /// <summary>
        /// Gets the alias.
        /// </summary>
        /// <returns></returns>
        protected virtual string GetAlias()
        {
            return String.Empty;
        }

        /// <summary>
        /// Gets the access rights.
        /// </summary>
        /// <returns>The access rights.</returns>
        protected virtual AcfReadWriteAccess GetAccessRights()
        {
            return AcfReadWriteAccess.None;
        }

        /// <summary>
        /// Sets the access rights.
        /// </summary>
        /// <param name="accessRights">The access rights.</param>
        protected virtual void SetAccessRights(AcfReadWriteAccess accessRights)
        {
        }

        /// <summary>
        /// Gets or sets the access rights.
        /// </summary>
        /// <value>The access rights.</value>
        public override AcfReadWriteAccess AccessRights
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.GetAccessRights();
                }
            }
            set
            {
                // The edit right is demanded only for a real change, so assigning the current
                // value never triggers a security check.
                if (value != this.GetAccessRights())
                {
                    if (this.DemandFeature(
                        "SetAccessRights",
                        AcfControlFeatures.EditVariable,
                        AcfFeatureArgs.Empty) == false)
                    {
                        return;
                    }

                    lock (this.SyncRoot)
                    {
                        this.SetAccessRights(value);
                    }

                    this.NotifyPropertiesChanged();
                }
            }
        }

        /// <summary>
        /// Gets the modifier.
        /// </summary>
        /// <returns>The modifier.</returns>
        protected virtual AcfVariableModifier GetModifier()
        {
            return AcfVariableModifier.None;
        }

        /// <summary>
        /// Sets the modifier.
        /// </summary>
        /// <param name="modifier">The modifier.</param>
        protected virtual void SetModifier(AcfVariableModifier modifier)
        {
        }

        /// <summary>
        /// Gets or sets the modifier.
        /// </summary>
        /// <value>The modifier.</value>
        public override AcfVariableModifier Modifier
        {
            get
            {
                // Unlike the other properties, the modifier is read and written without taking
                // SyncRoot.
                return GetModifier();
            }
            set
            {
                if (value != GetModifier())
                {
                    if (this.DemandFeature(
                        "SetModifier",
                        AcfControlFeatures.EditVariable,
                        AcfFeatureArgs.Empty) == false)
                    {
                        return;
                    }

                    SetModifier(value);
                    this.NotifyPropertiesChanged();
                }
            }
        }

        /// <summary>
        /// Gets the category of this variable.
        /// </summary>
        /// <value>The category of this variable.</value>
        public override IAcfCategory Category
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.GetCategory();
                }
            }
        }

        /// <summary>
        /// Gets the category of this variable. 
        /// </summary>
        /// <returns></returns>
        protected virtual IAcfCategory GetCategory()
        {
            return Isa5VariableCategories.Normal;
        }

        internal bool IsImporting
        {
            get
            {
                return this._isImporting;
            }
            set
            {
                this._isImporting = value;
            }
        }

        /// <summary>
        /// Gets or sets the user address.
        /// </summary>
        /// <value>The user address.</value>
        public string UserAddress
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.GetUserAddress();
                }
            }
            set
            {
                if (value != this.GetUserAddress())
                {
                    if (this.DemandFeature(
                        "SetUserAddress",
                        AcfControlFeatures.EditVariable,
                        AcfFeatureArgs.Empty) == false)
                    {
                        return;
                    }

                    lock (this.SyncRoot)
                    {
                        this.SetUserAddress(value);
                    }

                    this.NotifyPropertiesChanged();
                }
            }
        }

        /// <summary>
        /// Gets a flag indicating whether the variable is used explicitly FOR61499 objects.
        /// </summary>
        public bool IsFor61499Binding
        {
            get
            {
                // Computed once and cached for the lifetime of the instance; later changes to the
                // library's bindings are not picked up until a new instance is created.
                return (bool)(this._isFor61499Binding ??
                    (this._isFor61499Binding = Isa5Utility.GetVariablesUsedFor61499Bindings(AcfUtility.SearchInParent<Isa5Library>(this)).Contains(this)));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the variable has been deleted.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return this.GetIsDeletedCore();
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets whether the variable has been deleted.
        /// </summary>
        /// <returns><c>true</c> if the variable has been deleted; otherwise false</returns>
        protected virtual bool GetIsDeletedCore()
        {
            // Example: a Status of 18 (16 + 2) reports deleted, while a Status of 2 does not.
            return ((int)this.Status & DeletedStatusFlag) == DeletedStatusFlag;
        }

        /// <summary>
        /// Gets or sets the variable retain flags.
        /// </summary>
        public IAcfValue RetainFlags
        {
            get
            {
                return this.GetRetainFlags();
            }
            set
            {
                // Compared by reference, and no change notice is raised after setting.
                if (value != this.GetRetainFlags())
                {
                    if (this.DemandFeature(
                        "RetainFlags",
                        AcfControlFeatures.EditVariable,
                        AcfFeatureArgs.Empty) == false)
                    {
                        return;
                    }

                    this.SetRetainFlags(value);
                }
            }
        }

        /// <summary>
        /// Gets the variable retain flag value.
        /// </summary>
        /// <returns></returns>
        protected virtual IAcfValue GetRetainFlags()
        {
            return null;
        }

        /// <summary>
        /// Sets the variable retain flags.
        /// </summary>
        /// <param name="value">The retain flag value.</param>
        protected virtual void SetRetainFlags(IAcfValue value)
        {
            // NOTE: Only derived class with retain flags will support this method.
        }

        /// <summary>
        /// Sets or gets the alias.
        /// </summary>
        /// <value>The alias.</value>
        public string Alias
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.GetAlias();
                }
            }
            set
            {
                if (value != this.GetAlias())
                {
                    if (this.DemandFeature(
                        "SetAlias",
                        AcfControlFeatures.EditVariable,
                        AcfFeatureArgs.Empty) == false)
                    {
                        return;
                    }

                    lock (this.SyncRoot)
                    {
                        this.SetAlias(value);
                    }

                    this.NotifyPropertiesChanged();
                }
            }
        }

        /// <summary>
        /// Property change events from the proxy and from the data type both arrive here; nothing
        /// is done while the variable has no parent.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.Parent == null)
            {
                return;
            }

            IAcfElement element = sender as IAcfElement;
            if (element == null)
            {
                return;
            }

            // Events from this variable's own proxy are handled as changes to this variable; any
            // other sender is treated as a possible part of the data type.
            if (element == this.GetProxy())
            {
                this.OnThisVariablePropertyChanged(e);
            }
            else
            {
                // Only a data type change on the current data type or one of its children
                // invalidates the initial value, since the value's shape depends on that type.
                if (e.PropertyName == PropertyNames.ElementDataType &&
                    ((AcfElement)this.DataType).IsEqualsOrChild(element))
                {
                    this.OnDataTypePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Subscription to data type list change events to allow downstream handling of the change.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            // Any change to a field collection is treated as a change in the data type's
            // structure, so the initial value is discarded and rebuilt on next read.
            if (sender is IAcfCollection<IAcfField>)
            {
                this.OnDataTypeListChanged();
            }
        }

        /// <summary>
        /// Called when [data type property changed].
        /// </summary>
        protected virtual void OnDataTypePropertyChanged()
        {
            // Discarding rather than converting the value means any edited initial value is lost
            // when the data type changes.
            this.ResetInitialValue();
        }

        /// <summary>
        /// Called when [data type list changed].
        /// </summary>
        protected virtual void OnDataTypeListChanged()
        {
            this.ResetInitialValue();
        }

        /// <summary>
        /// Called when [this variable property changed].
        /// </summary>
        /// <param name="e">The e.</param>
        protected virtual void OnThisVariablePropertyChanged(PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyNames.DataType)
            {
                this.ResetInitialValue();
            }
        }

        /// <summary>
        /// Gets or sets the attributes.
        /// </summary>
        public int Attributes
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.GetAttributes();
                }
            }
            set
            {
                // The setter demands no right itself; SetAttributes demands it after its own
                // equality check, and a refused demand still leads to the NotifyPropertiesChanged
                // call below.
                if (value != this.GetAttributes())
                {
                    lock (this.SyncRoot)
                    {
                        this.SetAttributes(value);
                    }

                    this.NotifyPropertiesChanged();
                }
            }
        }

        /// <summary>
        /// Gets the attributes.
        /// </summary>
        /// <returns>The attribuets.</returns>
        private int GetAttributes()
        {
            return this.GetAttributesCore();
        }

        /// <summary>
        /// Sets the attributes.
        /// </summary>
        /// <param name="attributes">The attributes.</param>
        private void SetAttributes(int attributes)
        {
            // Repeats the caller's equality check, so the edit right is only demanded when the
            // value actually differs.
            if (attributes == this.GetAttributes())
            {
                return;
            }


            if (this.DemandFeature(
                        "SetAttributes",
                        AcfControlFeatures.EditVariable,
                        AcfFeatureArgs.Empty) == false)
            {
                return;
            }

            this.SetAttributesCore(attributes);
            this.DeferPropertyChanged(PropertyNames.Attributes);
        }

        /// <summary>
        /// When overriden in a derived class, gets the attributes.
        /// </summary>
        /// <returns></returns>
        protected virtual int GetAttributesCore()
        {
            return 0;
        }

        /// <summary>
        /// When overriden in a derived class, sets the attributes.
        /// </summary>
        /// <param name="attributes">The attributes.</param>
        protected virtual void SetAttributesCore(int attributes)
        {
        }

        #endregion // IIsa5Variable Members
    }
}
