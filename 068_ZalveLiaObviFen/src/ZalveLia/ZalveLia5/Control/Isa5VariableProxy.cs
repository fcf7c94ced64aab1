/*
 * Wraps an IIsa5Variable held in _variable and forwards nearly every property, query, viewpoint
 * and service call to it, so the wrapped object can be replaced without touching whoever holds the
 * proxy. SetVariable swaps the wrapped object and moves the proxy's event subscriptions from the
 * old object to the new one. Change events from the wrapped object are re-raised with the proxy as
 * sender through private backing events, so handlers attached to the proxy survive a swap. When
 * the proxy is first parented to an Isa5Function, SetParent converts the wrapped symbol into a
 * parameter, or back, depending on Kind. Swaps and parenting run under the SyncRoot lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    ///  Proxy used in this frame when need a variable. So when a variable changed it type id doesn't have to use 
    ///  NotifyReferrers() (very heavy...)
    /// </summary>
    [TypeConverter(typeof(Isa5VariableProxyTypeConverter))]
    [TypeDescriptionProvider(typeof(ZalveLia.ObviFen.ComponentModel.TypeDescriptionProviderProxy))]
    [System.Diagnostics.DebuggerDisplay("{Name}")]
    public sealed class Isa5VariableProxy : AcfPart, IIsa5Variable, IAcfDirectVariable, IAcfPartialDirectVariable, IIsa5Proxy
    {
        #region Fields
        /// <summary>
        /// Nearly every member reads from or writes to this object. It is replaced only through
        /// SetVariable, so the event subscriptions follow it. Members other than IsDeleted,
        /// Category and Attributes dereference it without a null check.
        /// </summary>
        private IIsa5Variable _variable;
        #endregion

        #region Constructors
        /// <summary>
        /// Prints the wrapped variable's name, so the proxy shows up the same as the variable it
        /// wraps.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Proxy default constructor
        /// </summary>
        public Isa5VariableProxy()
        {
        }
        #endregion

        #region Primary Methods

        /// <summary>
        /// Adds (or replaces) the embedded variable in this proxy
        /// </summary>
        public void SetVariable(IIsa5Variable variable)
        {
            // Only the identity check runs under the lock. Passing the variable already wrapped
            // returns before anything is unsubscribed or subscribed again.
            lock (SyncRoot)
            {
                if (_variable == variable) return;
            }
            // Must run before the assignment, because it detaches the handlers from whatever
            // _variable still points to, so the replaced variable stops feeding this proxy.
            UnsubscribeFromRealVariable();

            _variable = variable;

            // Attaches to the new value, which is dereferenced there, so callers pass a non-null
            // variable.
            SubscribeToRealVariable();
        }

        /// <summary>
        /// Returns the wrapped object itself, not the proxy. Remote, UserAddress, RetainFlags,
        /// Alias and InitializeOuterCollectionIfNecessary all go through this accessor.
        /// </summary>
        public IIsa5Variable GetVariable()
        {
            return _variable;
        }

        #endregion

        #region IIsa5Proxy Members

        /// <summary>
        /// Replaces the wrapped symbol with a parameter built by the factory and returns the new
        /// wrapped object. The lock is entered again through SetVariable, which C# allows because a
        /// lock is reentrant for the thread that owns it.
        /// </summary>
        public ZalveLia.Acf.Control.IAcfVariable ChangeSymbolForParameter(IAcfPartFactory factory)
        {
            Isa5Parameter parameterForInit;

            lock (SyncRoot)
            {
                // The factory result is cast to the concrete Isa5Parameter, and the current
                // variable to Isa5Symbol below. Any other concrete type raises
                // InvalidCastException before anything is swapped.
                parameterForInit = (Isa5Parameter)factory.CreatePart(typeof(ZalveLia.ObviFen.Control.Iec61131.IIsa5Parameter));
                // The new parameter is linked to this proxy before it takes over the symbol's
                // data.
                parameterForInit.SetProxy(this);

                // Copies the old symbol's data into the parameter while _variable still points at
                // the symbol; after SetVariable that source is gone.
                parameterForInit.InternalSymbolTransposition((Isa5Symbol)_variable);

                // From here on, Kind, Attributes and Name read and write the new parameter rather
                // than the symbol.
                SetVariable(parameterForInit);

                // This applies only to a function output with no attributes set yet. For example,
                // a FunctionOutput proxy with Attributes 0 converted by a function receives the
                // output-parameter attributes and takes the function's name.
                if (factory is IIsa5Function && this.Kind == ZalveLia.Acf.Control.AcfVariableKind.FunctionOutput && this.Attributes == 0)
                {// If User change return function he probably wants to nerver preserve value
                    Attributes = Isa5AttributesUtility.OutputParameterAttributes;
                    var var = factory as IAcfNamedPart;
                    // If the function's name is rejected with an ArgumentException, the parameter
                    // keeps the name it got from the transposition.
                    try
                    {
                        if (!String.IsNullOrEmpty(var.Name))
                            Name = var.Name;
                    }
                    catch (ArgumentException) { }
                }
                return _variable;
            }
        }

        /// <summary>
        /// Reverse of ChangeSymbolForParameter: builds a symbol from the factory, copies the
        /// current parameter's data into it and makes it the wrapped variable under the same
        /// reentrant lock. No attribute or name adjustment is made in this direction.
        /// </summary>
        public ZalveLia.Acf.Control.IAcfVariable ChangeParameterForSymbol(IAcfPartFactory factory)
        {
            Isa5Symbol symbolForInit;

            lock (SyncRoot)
            {
                // The same cast rule holds here: the factory must yield an Isa5Symbol and the
                // current variable must be an Isa5Parameter.
                symbolForInit = (Isa5Symbol)factory.CreatePart(typeof(IIsa5Symbol));
                symbolForInit.SetProxy(this);

                symbolForInit.InternalParameterTransposition((Isa5Parameter)_variable);

                SetVariable(symbolForInit);

                return _variable;
            }
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Overriden Dispose method, when we dispose a Proxy, we have to Dispose it's linked variable also
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only explicit disposal touches the wrapped variable. Handlers are detached first, so
            // the variable's own disposal raises nothing through this proxy.
            if (disposing)
            {
                UnsubscribeFromRealVariable();

                Isa5Element.DisposePart(_variable);
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Sets the parent of this part.
        /// </summary>
        /// <param name="parent">The parent to set.</param>
        private void SetParent(IAcfElement parent)
        {
            // Setting the same parent again does nothing, so no conversion is repeated.
            if (parent == this.Parent)
                return;
            // Parent is read from the wrapped variable, so conversion happens only when a variable
            // with no parent yet is placed under an Isa5Function, which also serves as the factory
            // for the new part.
            if (Parent == null && parent is ZalveLia.ObviFen.Control.Iec61131.Isa5Function)
            {
                // InOut and FunctionOutput variables must be parameters of the function, and every
                // other kind must be a symbol. For example, an InOut proxy wrapping an Isa5Symbol
                // becomes a parameter, while a proxy of another kind wrapping an Isa5Parameter
                // becomes a symbol.
                if (this.Kind == ZalveLia.Acf.Control.AcfVariableKind.InOut || this.Kind == ZalveLia.Acf.Control.AcfVariableKind.FunctionOutput)
                {
                    if (_variable is Isa5Symbol)
                        ChangeSymbolForParameter((IAcfPartFactory)parent);
                }
                else
                {
                    if (_variable is Isa5Parameter)
                        ChangeParameterForSymbol((IAcfPartFactory)parent);
                }
            }
            // Assigned after any conversion, so the parent lands on the variable now wrapped
            // rather than on the discarded one.
            _variable.Parent = parent;
        }

        #endregion

        #region IAcfVariable Members

        /// <summary>
        /// The data members below forward straight to the wrapped variable with no extra logic;
        /// after a symbol-parameter swap they reflect the new object.
        /// </summary>
        public AcfVariableKind Kind
        {
            get { return _variable.Kind; }
            set { _variable.Kind = value; }
        }

        public AcfReadWriteAccess AccessRights
        {
            get { return _variable.AccessRights; }
            set { _variable.AccessRights = value; }
        }
        public AcfVariableModifier Modifier
        {
            get { return _variable.Modifier; }
            set { _variable.Modifier = value; }
        }
        public IAcfPartialDirectVariable Channel
        {
            get { return _variable.Channel; }
            set { _variable.Channel = value; }
        }
        #endregion

        #region IAcfTypedElement Members
        public ZalveLia.Acf.Control.IAcfDataType DataType
        {
            get { return _variable.DataType; }
            set { _variable.DataType = value; }
        }
        #endregion

        #region IAcfElement Members
        public ZalveLia.Acf.AcfElementStatus Status
        {
            get { return _variable.Status; }
        }

        public IAcfId Id
        {
            get { return _variable.Id; }
        }
        /// <summary>
        /// Gets the document containing this part.
        /// </summary>
        public IAcfDocument Document
        {
            get { return _variable.Document; }
        }
        /// <summary>
        /// Gets the root of the tree this part belongs to, if any.
        /// </summary>
        public IAcfElement Root
        {
            get { return _variable.Root; }
        }
        /// <summary>
        /// Gets or sets the parent of this part.
        /// </summary>
        public IAcfElement Parent
        {
            get
            {
                return _variable.Parent;
            }
            set
            {
                // With threaded typing (read !!!)...
                lock (SyncRoot)
                {
                    // Holding the lock keeps a conversion and the parent assignment together as
                    // one step against other threads setting the parent.
                    SetParent(value);
                }
            }
        }
        /// <summary>
        /// Gets the description of the element.
        /// </summary>
        /// <remarks>
        /// The description is either provided when the element is created, or computed when the element is inserted in a tree.
        /// This description remains the same until the element is removed from the tree.
        /// </remarks>
        public string Description
        {
            get { return _variable.Description; }
        }
        /// <summary>
        /// Returns all the elements implementing T in the tree.
        /// </summary>
        /// <typeparam name="T">The type of elements to retrieve.</typeparam>
        public IEnumerable<T> GetThreadElements<T>() where T : IAcfElement
        {
            return _variable.GetThreadElements<T>();
        }
        /// <summary>
        /// Returns all attached collections.
        /// </summary>
        public IEnumerable<IAcfCollection> GetCollections()
        {
            return _variable.GetCollections();
        }
        /// <summary>
        /// Returns all collections items of concrete type T
        /// </summary>
        public IEnumerable<T> GetCollectionsItems<T>() where T : IAcfElement
        {
            return _variable.GetCollectionsItems<T>();
        }

        public IAcfSymbolicElement ParentSymbolicElement
        {
            get { return _variable.ParentSymbolicElement; }
        }
        public IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            return _variable.CreateSymbolicElementTable();
        }

        #endregion

        #region IAcfVerifiablePart Members
        public IAcfValidator Validator
        {
            get { return _variable.Validator; }
        }
        #endregion

        #region IAcfCommentedPart Members
        public string Comment
        {
            get { return _variable.Comment; }
            set { _variable.Comment = value; }
        }
        #endregion

        #region IAcfNotifyChange Members

        /// <summary>
        /// Subscribers are stored on the proxy's own backing event, not on the wrapped variable, so
        /// they survive SetVariable; the relay methods below invoke them.
        /// </summary>
        public event ListChangedEventHandler ListChanged
        {
            add { _listChanged += value; }
            remove { _listChanged -= value; }
        }

        public void PostInitialize(IAcfElement owner, PropertyChangingEventHandler onPropertyChanging, PropertyChangedEventHandler onPropertyChanged, ListChangedEventHandler onListChanged)
        {
            // Passes the handlers straight to the wrapped variable. The proxy keeps no copy of
            // them, so nothing here applies them again after SetVariable.
            _variable.PostInitialize(owner, onPropertyChanging, onPropertyChanged, onListChanged);
        }
        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangingEventHandler PropertyChanging
        {
            add { _propertyChanging += value; }
            remove { _propertyChanging -= value; }
        }
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        #endregion

        #region IAcfViewpointProvider Members

        /// <summary>
        /// Returns the viewpoint object identified by the given GUID
        /// </summary>
        public object GetViewpoint(Guid viewpoint)
        {
            return _variable.GetViewpoint(viewpoint);
        }

        /// <summary>
        /// Is it true that this part has settings saved for the viewpoint identified by the given GUID
        /// </summary>
        public bool HasViewpoint(Guid viewpoint)
        {
            return _variable.HasViewpoint(viewpoint);
        }

        #endregion

        #region IServiceProvider Members
        /// <summary>
        /// Gets a service implemented by this object.
        /// </summary>
        /// <param name="serviceType">The service to retrieve.</param>
        /// <returns>An object implementing the service.</returns>
        public object GetService(Type serviceType)
        {
            // The wrapped object must implement IServiceProvider. Otherwise the cast raises
            // InvalidCastException, as it does for the direct-variable members below.
            return ((IServiceProvider)_variable).GetService(serviceType);
        }
        #endregion

        #region IAcfNamedPart Members
        public string Name
        {
            get { return _variable.Name; }
            set { _variable.Name = value; }
        }
        public string FullName
        {
            get { return _variable.FullName; }
        }
        #endregion

        #region IAcfInitializedData Members
        public IAcfValue InitialValue
        {
            get { return _variable.InitialValue; }
            set { _variable.InitialValue = value; }
        }
        #endregion

        #region IAcfDirectVariable Members
        public AcfDirectVariableSize Size
        {
            get { return ((IAcfDirectVariable)_variable).Size; }
            set { ((IAcfDirectVariable)_variable).Size = value; }
        }
        public IList<uint> GetAddress()
        {
            return ((IAcfDirectVariable)_variable).GetAddress();
        }
        #endregion

        #region IAcfPartialDirectVariable Members
        public AcfDirectVariableLocation Location
        {
            get { return ((IAcfPartialDirectVariable)_variable).Location; }
            set { ((IAcfPartialDirectVariable)_variable).Location = value; }
        }
        #endregion

        #region IAcfAccessPath Members
        /// <summary>
        /// Yields the wrapped variable itself rather than the proxy.
        /// </summary>
        public object Remote
        {
            get { return GetVariable(); }
        }

        public string UserAddress
        {
            get { return GetVariable().UserAddress; }
            set { GetVariable().UserAddress = value; }
        }
        #endregion

        #region IIsa5Variable Members
        public bool IsFor61499Binding
        {
            get { return _variable.IsFor61499Binding; }
        }
        public bool IsDeleted
        {
            // A proxy with nothing wrapped counts as deleted instead of throwing.
            get { return _variable == null || _variable.IsDeleted; }
        }
        public IAcfValue RetainFlags
        {
            get { return GetVariable().RetainFlags; }
            set { GetVariable().RetainFlags = value; }
        }
        #endregion

        #region IAcfAlias Members

        public string Alias
        {
            get { return GetVariable().Alias; }
            set { GetVariable().Alias = value; }
        }

        #endregion

        #region IIsa5CollectionItem Members

        public IAcfCollection InitializeOuterCollectionIfNecessary()
        {
            return GetVariable().InitializeOuterCollectionIfNecessary();
        }

        #endregion

        #region Events Handlers
        private event PropertyChangingEventHandler _propertyChanging;

        private event PropertyChangedEventHandler _propertyChanged;

        private event ListChangedEventHandler _listChanged;

        private void SubscribeToRealVariable()
        {
            // Clearing first keeps a handler from being attached twice when the same variable is
            // already subscribed.
            UnsubscribeFromRealVariable();
            _variable.PropertyChanged += new PropertyChangedEventHandler(OnRealVariablePropertyChanged);
            _variable.PropertyChanging += new PropertyChangingEventHandler(OnRealVariablePropertyChanging);
            _variable.ListChanged += new ListChangedEventHandler(OnRealVariableListChanged);
        }

        private void UnsubscribeFromRealVariable()
        {
            // There is nothing to detach before the first SetVariable call.
            if (_variable == null)
                return;
            // Removing with fresh delegate instances works because delegates compare equal when
            // they share the same target and method.
            _variable.PropertyChanged -= new PropertyChangedEventHandler(OnRealVariablePropertyChanged);
            _variable.PropertyChanging -= new PropertyChangingEventHandler(OnRealVariablePropertyChanging);
            _variable.ListChanged -= new ListChangedEventHandler(OnRealVariableListChanged);
        }

        private void OnRealVariablePropertyChanging(Object sender, PropertyChangingEventArgs e)
        {
            RelayPropertyChangingEvent(sender, e);
        }

        private void OnRealVariablePropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            RelayPropertyChangedEvent(sender, e);
        }

        private void OnRealVariableListChanged(Object sender, ListChangedEventArgs e)
        {
            RelayListChangedEvent(sender, e);
        }

        /// <summary>
        /// Re-raises the wrapped variable's notification with the proxy as sender, so listeners see
        /// the object they subscribed to. Events from any other sender, such as a variable already
        /// swapped out, are not relayed. Nothing runs when the proxy has no subscribers.
        /// </summary>
        private void RelayPropertyChangingEvent(Object sender, PropertyChangingEventArgs e)
        {
            if (_propertyChanging == null) return;

            if (sender == _variable)
            {// We relay the NOTIFICATION
                sender = this;
                _propertyChanging(sender, e);
            }
        }

        /// <summary>
        /// Same sender filtering as RelayPropertyChangingEvent, applied to the after-change
        /// notification.
        /// </summary>
        private void RelayPropertyChangedEvent(Object sender, PropertyChangedEventArgs e)
        {
            if (_propertyChanged == null) return;

            if (sender == _variable)
            {// We relay the NOTIFICATION
                sender = this;
                _propertyChanged(sender, e);
            }
        }

        /// <summary>
        /// Same filtering for list changes; the ListChangedEventArgs instance is passed on
        /// unchanged.
        /// </summary>
        private void RelayListChangedEvent(Object sender, ListChangedEventArgs e)
        {
            if (_listChanged == null) return;

            if (sender == _variable)
            {// We relay the NOTIFICATION
                sender = this;
                _listChanged(sender, e);
            }
        }
        #endregion

        #region IAcfAttributes Members

        public ZalveLia.Acf.Core.Authoring.IAcfCategory Category
        {
            // Unlike most members, this falls back to the Normal category when nothing is wrapped.
            // Otherwise the wrapped variable must implement IAcfCategoryProvider.
            get { return _variable != null ? ((ZalveLia.Acf.Core.Authoring.IAcfCategoryProvider)_variable).Category : Isa5VariableCategories.Normal; }
        }

        public int Attributes
        {
            // Reads 0 and ignores writes while nothing is wrapped. ChangeSymbolForParameter treats
            // 0 as meaning no attributes have been set yet.
            get { return _variable != null ? ((ZalveLia.Acf.Core.Authoring.IAcfAttributes)_variable).Attributes : 0; }
            set { if (_variable != null) ((ZalveLia.Acf.Core.Authoring.IAcfAttributes)_variable).Attributes = value; }
        }
        #endregion
    }
}
