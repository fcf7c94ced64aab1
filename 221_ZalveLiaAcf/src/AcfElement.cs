namespace ZalveLia.Acf
{
    using ZalveLia.Acf.Aam.Util;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.Authoring.Vsc;
    using ZalveLia.Acf.Core.Rights;
    using ZalveLia.Acf.Globalization;
    using ZalveLia.Acf.Vsc;
    using ZalveLia.Acf.VsxBase.Vsc;
    using log4net;
    using Microsoft.VisualStudio.Shell;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;

    /// <summary> The AAM element. Defined as element of an AAM solution.
    /// </summary>
    [Serializable]
    public partial class AcfElement : AcfNotifyChange, IAcfElement, IAcfVerifiablePart, IAcfCommentedPart,
        IAcfNotifyChange, INotifyPropertyChanging, INotifyPropertyChanged, IAcfViewpointProvider, IAcfDocumentProvider,
        IAcfPartFactory, IAcfFactory, IAcfPart
    {
        #region Static and readonly fields and features.

        /// <summary>
        /// Feature ids that count as edits. IsAllowFeature lets any feature outside this set
        /// through, while one inside it is allowed only when EditUtils.MakeModifiable succeeds for
        /// this element.
        /// </summary>
        private static readonly HashSet<Guid> EditFeatures = new HashSet<Guid>() {
            Acf61131Features.EditConfiguration,
            Acf61131Features.EditResource,
            Acf61131Features.EditResourceProgram,
            Acf61131Features.AddResourceProgram,
            Acf61131Features.RemoveResourceProgram,
            Acf61131Features.EditTask,
            AcfControlFeatures.EditConfiguration,
            AcfControlFeatures.EditDataType,
            AcfControlFeatures.EditLanguageContainer,
            AcfControlFeatures.EditLibrary,
            AcfControlFeatures.EditPou,
            AcfControlFeatures.EditVariable,
            ZalveLia.Acf.DeviceManagement.AcfFeatures.EditNetwork,
            ZalveLia.Acf.DeviceManagement.AcfFeatures.EditDevice,
            ZalveLia.Acf.DeviceManagement.AcfFeatures.AddDevice,
            ZalveLia.Acf.DeviceManagement.AcfFeatures.RemoveDevice,
            ZalveLia.Acf.DeviceManagement.AcfFeatures.EditDeviceNode,
            ZalveLia.Acf.DeviceManagement.AcfFeatures.AddDeviceNode,
            ZalveLia.Acf.DeviceManagement.AcfFeatures.RemoveDeviceNode,
            ZalveLia.Acf.Core.Graphical.AcfGraphicalFeatures.EditPoint,
            ZalveLia.Acf.Control.Iec61499.AcfFeatures.EditDistributedPou,
            ZalveLia.Acf.Control.Iec61499.AcfFeatures.AddDistributedPou,
            ZalveLia.Acf.Control.Iec61499.AcfFeatures.RemoveDistributedPou
        };

        /// <summary>
        /// One logger is shared by all instances. It records refused feature demands at Info level.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(AcfElement));

        /// <summary> Default provider of version control information.
        /// </summary>
        protected static readonly IAcfVscInfoProvider DefaultVscInfoProvider = new ImmutableVscInfoProvider();

        /// <summary> Sealed internal disposable implementation of query edit suspension.
        /// </summary>
        protected sealed class AcfElementQueryEditSuspend : AcfDisposableObject
        {
            #region Private fields.

            /// <summary>
            /// The element whose suspension counter this scope raised, and which it lowers again on
            /// dispose.
            /// </summary>
            private readonly AcfElement _element;
            /// <summary>
            /// Chooses the counter to decrement on dispose. It must match the one incremented in
            /// the constructor, or the counts drift apart.
            /// </summary>
            private readonly bool _isDescendantsSuspended;

            #endregion Private fields.

            /// <summary> The internal constructor.
            /// </summary>
            /// <param name="element"> The <see cref="AcfElement"/> implementation to suspend query-edit for.
            /// </param>
            /// <param name="isSuspendingDescendants">Indicate whether to suspend this instance query edit or its
            /// descendants.</param>
            public AcfElementQueryEditSuspend(AcfElement element, bool isSuspendingDescendants)
            {
                this._element = element;
                this._isDescendantsSuspended = isSuspendingDescendants;

                // Descendant suspension raises the hierarchy counter, which
                // IsQueryEditSuspendedForThisAndDescendants also reads on every descendant through
                // its parent chain. Plain suspension raises only this element's own counter.
                if (isSuspendingDescendants)
                {
                    // The checked arithmetic throws OverflowException instead of wrapping past
                    // int.MaxValue, which would otherwise leave the element wrongly reported as
                    // not suspended.
                    this._element.QueryEditSuspendHierarchyCount = checked(
                        this._element.QueryEditSuspendHierarchyCount + 1);
                }
                else
                {
                    // The caller, SuspendQueryEdit, already holds the element's SyncRoot here, so
                    // this increment and the decrement in Dispose are serialized on the same lock.
                    this._element.QueryEditSuspendCount = checked(this._element.QueryEditSuspendCount + 1);
                }
            }

            /// <see cref="Disposable.Dispose(Boolean)">Disposable.Dispose(Boolean)</see>.
            protected override void Dispose(bool disposing)
            {
                // This takes the same lock as SuspendQueryEdit, so a decrement cannot interleave
                // with a concurrent increment on the same counter.
                lock (this._element.SyncRoot)
                {
                    base.Dispose(disposing);

                    // This decrements the counter that the constructor raised. Each scope is
                    // expected to be disposed once; a second decrement would take the count below
                    // what is really in effect.
                    if (this._isDescendantsSuspended)
                    {
                        this._element.QueryEditSuspendHierarchyCount = checked(
                            this._element.QueryEditSuspendHierarchyCount - 1);
                    }
                    else
                    {
                        // The checked arithmetic throws on underflow past int.MinValue. A count
                        // that only goes negative still reads as not suspended, because the tests
                        // are "> 0".
                        this._element.QueryEditSuspendCount = checked(this._element.QueryEditSuspendCount - 1);
                    }
                }
            }
        }

        /// <summary> Hidden immutable implementation for VSC information provider.
        /// </summary>
        [Serializable]
        private class ImmutableVscInfoProvider : IAcfVscInfoProvider, IAcfPart
        {
            #region Private fields.

            /// <summary>
            /// This is a shared, read-only, empty list. Callers can read VscInfo but cannot add to
            /// it, because the ReadOnlyCollection wrapper throws NotSupportedException on writes.
            /// </summary>
            private readonly IList<IAcfVscInfo> _vscInfo = Enumerable.Empty<IAcfVscInfo>().ToList().AsReadOnly();

            #endregion Private fields.

            #region Implementation of IAcfVscInfoProvider.

            /// <see cref="IAcfVscInfoProvider.VscInfo"/>
            public IList<IAcfVscInfo> VscInfo
            {
                // Every element that does not override VscInfo receives this same empty instance.
                get { return this._vscInfo; }
            }

            /// <summary> A dummy synchronization root for suffice the <see cref="IAcfSyncRoot"/> interface.
            /// </summary>
            public Object SyncRoot
            {
                // The list doubles as the lock object. Because DefaultVscInfoProvider is static,
                // every user of this provider locks on one shared object.
                get { return this._vscInfo; }
            }

            #endregion Implementation of IAcfVscInfoProvider.
        }

        #endregion Static and readonly fields and features.

        #region Protected fields.

        /// <summary> The <see cref="Guid"/> of the feature for editing of this element.
        /// </summary>
        protected Guid _editFeature;

        #endregion Protected fields.

        #region Private fields.

        /// <summary> The parent AAM element of this <see cref="IAcfPart"/>.
        /// </summary>
        /// <remarks>While the interface say "set" is allowed, it is actually read-only because it is used internally
        /// and is not part of the commands. The actual parent element is set by the collection it is added to.
        /// </remarks>
        private IAcfElement _parent;

        /// <summary> The owned AAM element factory.
        /// </summary>
        private IAcfPartFactory _factory;
#pragma warning disable 169
        /// <summary> The query-edit suspension counting.
        /// </summary>
        [NonSerialized]
        private int _queryEditSuspendCount;

        /// <summary> The query-edit hierarchy suspension counting.
        /// </summary>
        [NonSerialized]
        private int _queryEditSuspendHierarchyCount;

        /// <summary> The obsolete <see cref="IAcfPersistId">persistency identifier</see> instance.
        /// </summary>
        [Obsolete]
        private AcfPersistId _id;

        /// <summary> The owned AAM element validator.
        /// </summary>
        private IAcfValidator _validator;
#pragma warning restore 169
        /// <summary> A value indicating whether it is exporting the file as XML.
        /// </summary>
        [NonSerialized]
        private bool _isExportingXml;
        #endregion Private fields.

        /// <summary> Initializes a new instance of the <see cref="AcfElement"/> class.
        /// It doesn't support 'edit' feature.
        /// </summary>
        public AcfElement()
        {
        }

        /// <summary> Initializes a new instance of the <see cref="AcfElement"/> class.
        /// </summary>
        /// <param name="editFeature">The edit feature to support.</param>
        protected AcfElement(Guid editFeature)
        {
            // Elements built with the parameterless constructor keep Guid.Empty here. Comment
            // edits then demand Guid.Empty, which is not in EditFeatures, so IsAllowFeature grants
            // it without a modifiability check.
            this._editFeature = editFeature;
        }

        #region Implementation of AcfPart

        /// <summary> Called for surfacing the effective status of this element.
        /// </summary>
        /// <remarks>If query edit is suspended, the status is limited to readonly. If the element has no parent, no
        /// modifications are allowed.</remarks>
        protected virtual AcfElementStatus GetStatusCore()
        {
            // A global query-edit suspension overrides everything, so no element reports a
            // writable status while it is in effect.
            if (AcfQueryEdit.IsSuspended)
            {
                return AcfElementStatus.Readable;
            }

            // Status is inherited from the parent. An element with no parent, for example one
            // detached from the tree, is always Readonly.
            IAcfElement parent = this.GetParent();
            // This recurses up the chain. The root of a tree must override GetStatusCore, or the
            // whole tree ends up Readonly.
            return (parent != null) ? parent.Status : AcfElementStatus.Readable;
        }

        /// <summary> Sets the <see cref="IAcfElement"/> element status.
        /// </summary>
        protected virtual void SetStatusCore(AcfElementStatus status)
        {
            // Default implementation. No special value.
        }
        #endregion Implementation of AcfPart

        #region Implementation of IAcfSuspendableQueryEditPart

        /// <summary> Represents the current suspension count for the <see cref="AcfQueryEdit"/> operation.
        /// </summary>
        protected int QueryEditSuspendCount
        {
            // This counter is NonSerialized, so a deserialized element starts back at 0, meaning
            // not suspended.
            get { return this._queryEditSuspendCount; }
            set { this._queryEditSuspendCount = value; }
        }

        /// <summary> Represents the current suspension count for the <see cref="AcfQueryEdit"/> operation for this
        /// and all of the descendants.
        /// </summary>
        protected int QueryEditSuspendHierarchyCount
        {
            // This counter is NonSerialized as well. Every element in the ancestor chain reads it
            // when it checks for suspension.
            get { return this._queryEditSuspendHierarchyCount; }
            set { this._queryEditSuspendHierarchyCount = value; }
        }

        /// <summary> Suspends the <see cref="AcfQueryEdit"/> operation for this
        /// specific instance. <see cref="AcfLifetimeManager.GetLifetimeManager(IAcfElement)">Acf lifetime manager the
        /// manages this element</see> may not query for edit events for the sub-tree.
        /// The count incremented while it remains a processing scope.
        /// </summary>
        /// <param name="isSuspendingDescendants">Indicate whether to suspend this instance query edit or its
        /// descendants.</param>
        public IDisposable SuspendQueryEdit(bool isSuspendingDescendants)
        {
            // Suspension is refused unless the concrete type opts in by implementing
            // IAcfSuspendableQueryEditPart; for any other type the call throws
            // InvalidOperationException.
            if (!(this is IAcfSuspendableQueryEditPart))
            {
                throw new InvalidOperationException(Acf.CannotSuspendNonSuspendablePart);
            }

            // The lock makes the counter increment performed in the constructor atomic with
            // respect to Dispose on other threads.
            lock (this.SyncRoot)
            {
                // The caller must dispose the returned scope, usually with a using block.
                // Otherwise the counter stays raised and the element remains suspended.
                return new AcfElementQueryEditSuspend(this, isSuspendingDescendants);
            }
        }

        /// <summary> Indicate whether query edit process has been suspended using the
        /// <see cref="SuspendQueryEdit"/> for this part or this part ancestors.
        /// </summary>
        /// <param name="isQueryingDescendants">Indicate whether to query this instance query edit or its
        /// descendants.</param>
        /// <returns>Value indicating whether the query has been globally suspended.</returns>
        public virtual bool IsQueryEditSuspended(bool isQueryingDescendants)
        {
            // Descendant mode looks only at hierarchy counters on this element and its ancestors.
            // Instance mode also counts a plain suspension on this element itself.
            return (isQueryingDescendants) ? this.IsQueryEditSuspendedForThisAndDescendants() :
                this.IsQueryEditSuspendedForThis();
        }

        /// <summary> The internal implementation of the <see cref="IAcfElement"/> to query whether any of the hierarchy
        /// elements suspended the query.
        /// </summary>
        /// <returns>True if any of the hierarchy elements suspended the query.</returns>
        protected virtual bool IsQueryEditSuspendedForThisAndDescendants()
        {
            // A hierarchy suspension on this element covers the element itself as well as every
            // descendant.
            if (this.QueryEditSuspendHierarchyCount > 0)
            {
                return true;
            }

            // The walk skips any non-AcfElement parents and continues upward from the nearest
            // AcfElement ancestor. It stops, returning false, when it runs out of such ancestors.
            AcfElement parentAsAcfElement = Selectors.GetFirstObjectSearchingUpHierarchy<AcfElement>(this.Parent);
            // This is recursive, so the cost grows with tree depth. Example: a suspension placed
            // on the grandparent is seen from the grandchild after two hops.
            return (parentAsAcfElement != null) && parentAsAcfElement.IsQueryEditSuspendedForThisAndDescendants();
        }

        /// <summary> The internal implementation of the <see cref="IAcfElement"/> to query whether this instance
        /// suspended the query.
        /// </summary>
        /// <returns>True if any of the hierarchy elements suspended the query.</returns>
        protected virtual bool IsQueryEditSuspendedForThis()
        {
            // Plain suspensions on ancestors are deliberately ignored. Only this element's own
            // count and hierarchy suspensions anywhere up the chain are considered.
            return (this.QueryEditSuspendCount > 0) || this.IsQueryEditSuspendedForThisAndDescendants();
        }
        #endregion Implementation of IAcfSuspendableQueryEditPart

        #region Implementation of IAcfElement

        /// <see cref="IAcfElement.Status"/>
        public AcfElementStatus Status
        {
            // Status is recomputed on every read and never cached, so it follows changes to the
            // parent or to the global suspension immediately.
            get { return this.GetStatusCore(); }
        }

        /// <see cref="IAcfElement.IsEqualsOrChild(Object)">IAcfElement.IsEqualsOrChild(Object)</see>.
        public bool IsEqualsOrChild(object item)
        {
            // Any non-element, null included, yields false. This also ends the recursion once the
            // walk climbs past the root, whose Parent is null.
            IAcfElement itemAsElement = item as IAcfElement;
            if (itemAsElement == null)
            {
                return false;
            }
            // Comparison is by reference. An equal but distinct element does not match.
            if (itemAsElement == this)
            {
                return true;
            }
            else
            {
                // The item's ancestor chain is walked, not this element's. The result is true when
                // this element is the item itself or one of the item's ancestors.
                return this.IsEqualsOrChild(itemAsElement.Parent);
            }
        }
        #endregion Implementation of IAcfElement

        #region Derived interface.

        #region Implementation of AcfPart

        /// <see cref="IDisposable.Dispose(System.Boolean)">'Dispose' design patten implementation.</see>.
        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only on an explicit Dispose, not on finalization.
            if (disposing)
            {
                // Remove validators. *DO NOT* free any validator. It might be used for other scopes.
                this._validator = null;

                // Remove created factory.
                IDisposable factoryAsDispoable = this._factory as IDisposable;
                // The factory is disposed because it is owned, having been created lazily by this
                // element. The validator, by contrast, is only dropped.
                if (factoryAsDispoable != null)
                {
                    factoryAsDispoable.Dispose();
                }
                // After the reset, a later access to GetFactory builds a fresh factory instead of
                // reusing the disposed one.
                this._factory = null;

                // Remove cached ID.
                this._id = null;
            }

            // The base class runs last, after this element has released its own references.
            base.Dispose(disposing);
        }

        #endregion Implementation of AcfPart

        #region Document related.

        /// <summary> Implements the IAcfElement.Document accessor.
        /// </summary>
        /// <remarks>Default implementation causes the call recursion to execute on ascending hierarchy chain, if
        /// parent exists. If not, returns null;</remarks>
        protected virtual IAcfDocument GetDocumentCore()
        {
            // The call is forwarded to the parent's Document. A detached element, or a root that
            // does not override this method, returns null.
            IAcfElement parent = this.GetParent();
            return (parent != null) ? parent.Document : null;
        }

        /// <summary> Returns the document managing element.
        /// </summary>
        /// <returns>The document containing or null if the element is not contained in any document.</returns>
        private IAcfDocument GetDocument()
        {
            // This wrapper keeps a single entry point in front of the overridable core method.
            return this.GetDocumentCore();
        }

        #endregion Document related.

        #region Hierarchy related.

        /// <summary> Implements the root element getter. Default implementation executes a recursive check from this
        /// instance to the topmost parent.
        /// </summary>
        private IAcfElement GetRootComponent()
        {
            // Each level delegates to its parent's Root. The element with no parent returns
            // itself, so the result is never null.
            IAcfElement parent = this.GetParent();
            return (parent != null) ? parent.Root : this;
        }

        /// <summary> Gets the parent of this <see cref="IAcfElement"/>.
        /// </summary>
        /// <remarks>While the interface say "set" is allowed, it is actually read-only because it is used internally
        /// and is not part of the commands. The actual parent element is set by the collection it is added to.
        /// </remarks>
        private IAcfElement GetParent()
        {
            // This reads the raw field. The public Parent property is virtual, but this method
            // bypasses any override of it.
            return this._parent;
        }

        /// <summary> Sets the parent of this <see cref="IAcfElement"/>.
        /// </summary>
        /// <remarks>While the interface say "set" is allowed, it is actually read-only because it is used internally
        /// and is not part of the commands. The actual parent element is set by the collection it is added to.
        /// </remarks>
        private void SetParent(IAcfElement newParent)
        {
            // Do nothing if there is no change.
            if (this._parent == newParent)
            {
                // Setting the same reference again returns here, so no Parent change notification
                // is raised.
                return;
            }

            // Replace current.
            this.SetParentCore(newParent);

            // Notify new value.
            this.DeferPropertyChanged("Parent");
        }

        #endregion Hierarchy related.

        #region Implementation of IAcfNotifyChange

        /// <summary> Sets the <see cref="IAcfPart.Parent"/> of this element. Called by
        /// <see cref="IAcfElement.Parent">the parent getter</see> and setter. Default implementation actually set
        /// the value.
        /// </summary>
        /// <param name="newParent">The owning AAM element.</param>
        protected override void SetParentCore(IAcfElement newParent)
        {
            // This assigns the field only. Raising change events is left to SetParent and the
            // Parent setter.
            this._parent = newParent;
        }
        #endregion Implementation of IAcfNotifyChange

        #region Initialization.

        /// <summary> Called by the factory for creation of new objects after its creation. Explicitly call this method
        /// to initialize the element after having it created by its parent <see cref="IAcfPartFactory"/> if you want
        /// to avoid the cost of initialization.
        /// </summary>
        public virtual void Initialize()
        {
            // Default implementation. Nothing to implement for base objects.
        }

        /// <summary> Called to post initialize a specific child <see cref="IAcfNotifyChange"/>. Derived implementation
        /// can call this virtual in order to lazy-subscribe to the child events or to modify such child before being
        /// accessed in order to improve performance.
        /// </summary>
        /// <param name="child">The child <see cref="IAcfNotifyChange">notifier</see> to initialize.</param>
        protected virtual void PostInitializeChild(IAcfNotifyChange child)
        {
            #region Defensive code.

            // Nothing to defend, might be called at any stage.
            #endregion Defensive code.

            child.PostInitialize(this, this.OnPropertyChanging, this.OnPropertyChanged, this.OnListChanged);
        }
        #endregion Initialization.

        #region Persistence related.

        /// <summary> Called from the <see cref="GetId"/> accessor. The default implementation returns null.
        /// </summary>
        protected virtual AcfPersistId CreateIdCore()
        {
            // A null id means the element is not persistently identified. Id then returns null.
            return null;
        }

        /// <summary> Returns an <see cref="AcfPersistId"/> instance which uniquely identifies this instance.
        /// </summary>
        /// <returns> Id or null if not found.</returns>
        private AcfPersistId CreateId()
        {
            // This runs on every call. The result is not cached in _id.
            return this.CreateIdCore();
        }

        /// <summary> Upon request to create the <see cref="IAcfPersistId">persistency identifier</see>, this method
        /// should be overridden to return a new <see cref="IAcfPersistId">id</see>. Return null if not applicable.
        /// </summary>
        /// <returns> Id or null if not found.</returns>
        [Obsolete]
        private AcfPersistId InitializeId()
        {
            // *USE* to initialize the backing store if persisted object - do not use stub.
            this._id = this.CreateIdCore();
            // This is the only path that fills the obsolete _id field. Dispose clears it again.
            return this._id;
        }

        /// <summary> Returns an <see cref="AcfPersistId"/> instance which uniquely identifies this instance.
        /// </summary>
        /// <returns> Id or null if not found.</returns>
        private AcfPersistId GetId()
        {
            // The id is rebuilt on every read of Id, so each read may return a different instance.
            return this.CreateId();
        }
        #endregion Persistence related.

        #region Element related.

        /// <summary> Gets a descriptive text about this element. Called by property 'Description'
        /// Derived instances should override this method to provide non-empty description.</summary>
        /// <remarks>It is discouraged to remove this method. It is used as event sender object after the AAM object
        /// is being removed from the AAM object tree. Any addition to the base object shall be guarded.
        /// </remarks>
        protected virtual string GetDescriptionCore()
        {
            // The description is never null by default, which keeps it usable as an event sender
            // after the element has left the tree.
            return string.Empty;
        }

        /// <summary> Returns a list of all <see cref="IEnumerable">collections</see> of this element. This function is
        /// used for traversing the AAM project tree.
        /// </summary>
        protected virtual IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            // A fresh empty array means a leaf element gives tree traversals nothing to descend
            // into.
            return new IAcfCollection[0];
        }

        /// <summary> The internal generics based implementation of the <see cref="IAcfCollectionProvider"/>.
        /// <see cref="AcfElement"/> implemented elements are returned. Only inherited <see cref="AcfElement"/>
        /// are supported.
        /// </summary>
        /// <returns> A new collection of all distinct elements of the given type.</returns>
        protected virtual IEnumerable<T> GetCollectionsItemsCore<T>() where T : IAcfElement
        {
            // Distinct uses default equality, so one instance held by several collections is
            // yielded once. The query is deferred and is evaluated each time it is enumerated.
            return (from collection in this.GetCollections()
                    from item in collection.BindingList.OfType<T>()
                    select item).Distinct();
        }

        /// <summary> Returns the symbol of the given parent. This symbol can be used in the
        /// <see cref="IAcfElement.CreateSymbolicElementTable">symbol table</see>. If the given parent is no symbol,
        /// searches up the hierarchy until a symbol found.</summary>
        /// <returns> The parent symbolic AAM object or null if not found. This means that this element
        /// is the root.</returns>
        protected IAcfSymbolicElement GetParentSymbolicElement()
        {
            // The search starts at the parent, so this element is never returned even when it is
            // itself symbolic.
            for (IAcfElement parent = this.Parent; parent != null; parent = parent.Parent)
            {
                var symbolicElement = parent as IAcfSymbolicElement;
                if (symbolicElement != null)
                {
                    return symbolicElement;
                }
            }
            // Null means no ancestor is symbolic.
            return null;
        }

        /// <summary> Indicates that this element is editable.</summary>
        /// <remarks>Default implementation always return False (protective)</remarks>
        protected virtual bool GetIsAllowEditCore()
        {
            // The default is false, so derived elements must opt in to editing.
            return false;
        }

        /// <summary> Indicates that this element may be destroyed.</summary>
        /// <remarks>Default implementation always return False (protective)</remarks>
        protected virtual bool GetIsAllowDestroyCore()
        {
            // The default is false, so derived elements must opt in to being destroyed.
            return false;
        }

        /// <summary> Get implementation of the ACF element comment. No pre- or post-processing allowed.</summary>
        protected virtual string GetCommentCore()
        {
            // The default comment is empty, never null.
            return string.Empty;
        }

        /// <summary> Set implementation of the ACF element comment. No pre- or post-processing allowed.</summary>
        protected virtual void SetCommentCore(string comment)
        {
            // Default implementation. No special value.
        }

        /// <summary> Gets the ACF element comment. This method has no preprocessing implementation.</summary>
        /// <remarks>See <see cref="GetCommentCore"/>.</remarks>
        private string GetComment()
        {
            // The comment is read straight from the core method with no caching.
            return this.GetCommentCore();
        }

        /// <summary> Sets the ACF element comment.</summary>
        /// <remarks>See <see cref="SetCommentCore"/>.</remarks>
        private void SetComment(string comment)
        {
            // Null is normalized to empty, so setting null and setting "" are treated as the same
            // value.
            if (comment == null)
            {
                comment = string.Empty;
            }

            // Do nothing if asked to set same value.
            if (comment == this.GetComment())
            {
                // An unchanged value returns here, so neither the core setter nor a notification
                // runs.
                return;
            }

            // Set the value.
            this.SetCommentCore(comment);

            // Notify.
            this.DeferPropertyChanged("Comment");
        }
        #endregion Element related.

        #region Validation.

        /// <summary> Called whenever validation is requested. Default instantiate a validator. Nested objects
        /// overriding this function might add to the validator.</summary>
        protected virtual IAcfValidator CreateValidatorCore()
        {
            // Each call builds a new validator. Overrides may extend this one before it is
            // returned.
            return new AcfValidator();
        }

        /// <summary> Creates a new validator to be used for validating this element. Call this method for lazy
        /// validation purposes. The <see cref="Validator"/> property creates a validator in any case.
        /// </summary>
        /// <returns>A new validator</returns>
        private IAcfValidator CreateValidator()
        {
            // This has no caching of its own. GetValidator handles reuse.
            return this.CreateValidatorCore();
        }

        /// <summary> Initializes the <see cref="_validator"/> backing field with new instance.
        /// </summary>
        /// <returns>The value for <see cref="_validator"/>.</returns>
        private IAcfValidator InitializeValidator()
        {
            // The cache is overwritten, so a call here replaces any validator held before.
            this._validator = this.CreateValidator();
            return this._validator;
        }

        /// <summary> Getter implementation for the AAM element validator.
        /// </summary>
        /// <remarks>Notes that if validator already instantiated, cache is used.</remarks>
        private IAcfValidator GetValidator()
        {
            // The validator is lazy and cached. After Dispose sets the field to null, the next
            // access creates a new one.
            return this._validator ?? this.InitializeValidator();
        }
        #endregion Validation.

        #region Factory and related.

        /// <summary> Creates the <see cref="IAcfPartFactory">AAM element factory</see>.
        /// </summary>
        protected virtual IAcfPartFactory CreateFactoryCore()
        {
            // The base element creates a generic AcfPartFactory.
            return new AcfPartFactory();
        }

        /// <summary> Creates and effectively initializes the AAM element factory.
        /// </summary>
        private IAcfPartFactory InitializeFactory()
        {
            // The result is stored so the element owns it, and Dispose will dispose it.
            this._factory = this.CreateFactoryCore();
            // The instance just cached is returned.
            return this._factory;
        }

        /// <summary> Getter implementation for the AAM element factory. If the factory not initialized, creates it.
        /// </summary>
        private IAcfPartFactory GetFactory()
        {
            // The factory is lazy. It is created on first use and again after Dispose.
            return this._factory ?? this.InitializeFactory();
        }

        /// <summary> Get the parent factory.
        /// </summary>
        /// <returns>Null if no parent with factory.</returns>
        private IAcfPartFactory GetParentFactory()
        {
            // The search starts at the parent, so this element's own factory is never returned
            // here.
            for (IAcfElement parent = this.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is IAcfPartFactory)
                {
                    // This is the nearest ancestor that is itself an IAcfPartFactory.
                    return (IAcfPartFactory)parent;
                }
            }
            // Null means no ancestor can create parts.
            return null;
        }

        /// <summary> Creates a new <see cref="IAcfPart">element</see> using this or any of its ancestors factory.
        /// </summary>
        private IAcfPart CreatePartCore(Type objectType)
        {
            // Check this element factory.
            IAcfPartFactory factory = this.GetFactory();
            // The local factory is used first whenever it accepts the type.
            if (factory.IsAllowCreatePart(objectType))
            {
                // A type the local factory accepts never reaches the ancestors.
                return factory.CreatePart(objectType);
            }

            // Create using ancestor factory.
            IAcfPartFactory parentFactory = this.GetParentFactory();
            // With no ancestor factory, the local factory is asked anyway even though it declined,
            // so its own refusal behaviour applies. Otherwise the nearest ancestor decides.
            return (parentFactory == null) ? factory.CreatePart(objectType) : parentFactory.CreatePart(objectType);
        }

        /// <summary> Checks whether it is possible to create a new <see cref="IAcfPart"/> of this type using this or
        /// any of its parents factory.
        /// </summary>
        private bool IsAllowCreatePartCore(Type objectType)
        {
            // Check this element factory.
            IAcfPartFactory factory = this.GetFactory();
            // This mirrors CreatePartCore: the local factory is checked first.
            if (factory.IsAllowCreatePart(objectType))
            {
                // The local factory accepts the type, so no ancestor is consulted.
                return true;
            }

            // Check using ancestor factory.
            IAcfPartFactory parentFactory = this.GetParentFactory();
            // Only the nearest factory ancestor is asked, not every ancestor.
            return (parentFactory != null) && parentFactory.IsAllowCreatePart(objectType);
        }
        #endregion Factory and related.

        #region Viewpoint.

        /// <summary> Returns the implementation of the provided viewpoint.
        /// </summary>
        /// <exception cref="ArgumentException">If the specified viewpoint is not supported.</exception>
        protected virtual object GetViewpointCore(Guid viewpoint)
        {
            // The element itself is returned as the implementation of every viewpoint it reports.
            if (this.HasViewpoint(viewpoint))
            {
                return this;
            }
            // An unsupported viewpoint is an error here rather than a null result.
            throw new ArgumentException("Specified viewpoint not supported.");
        }

        /// <summary> Called to check whether this element implements the specified viewpoint. In the <see cref="AcfElement"/>
        /// this method always returns an AAM element indication.
        /// </summary>
        /// <param name="viewpoint">The <see cref="Guid"/> of the viewpoint to corollary.</param>
        /// <returns>True if the viewpoint is the AAM element viewpoint identifier. False otherwise.</returns>
        protected virtual bool HasViewpointCore(Guid viewpoint)
        {
            // The base element supports only the Aam viewpoint.
            return viewpoint == AcfViewpoint.Aam;
        }
        #endregion Viewpoint.

        #region <see cref="IEnumerator{T}">elements enumerator</see> related.

        /// <see cref="IAcfElement.GetThreadElements{T}">IAcfElement.GetThreadElements&lt;T&gt;()</see>.
        /// <remarks>This method first call the <see cref="GetThreadElementsCore{T}"/>. The method is not made virtual
        /// in order to allow calling recursion by concrete implementation.</remarks>
        public IEnumerable<T> GetThreadElements<T>() where T : IAcfElement
        {
            // IMPORTANT! This method body *MUST* remain as is. No code allowed!
            return this.GetThreadElementsCore<T>();
        }

        /// <summary> Enumerates elements in the current thread element and all its parents.
        /// </summary>
        /// <remarks>The original purpose is to implement the IAcfElement.GetThreadElements{T} method.
        /// Return empty enumerator if no thread elements found.</remarks>
        protected virtual IEnumerable<T> GetThreadElementsCore<T>() where T : IAcfElement
        {
            // Return this element first if it matches.
            if (this is T)
            {
                // The cast through object is needed because C# cannot convert this to T directly.
                yield return (T)(object)this;
            }

            // Return base implementation if any.
            if (this.Parent != null)
            {
                // This goes through the parent's public GetThreadElements, so parents override the
                // core method and still take part in the recursion. Results come nearest first.
                foreach (var item in this.Parent.GetThreadElements<T>())
                {
                    // Results from the parent are yielded lazily, with no buffering.
                    yield return item;
                }
            }
        }
        #endregion <see cref="IEnumerator{T}">elements enumerator</see> related.

        #region Property changed related - OLD API.
        /// <summary> PropertyChangingEventHandler implementation for handling events which are reflected out of the
        /// encapsulated inner AAM elements.
        /// </summary>
        protected PropertyChangingEventHandler GetPropertyChangingEventHandler()
        {
            // The handler forwards child changing events to NotifyPropertyChangingCore.
            return this.OnPropertyChanging;
        }

        /// <summary> PropertyChangedEventHandler implementation for handling events which are reflected out of the
        /// encapsulated inner AAM elements.
        /// </summary>
        protected PropertyChangedEventHandler GetPropertyChangedEventHandler()
        {
            // The handler forwards child changed events to NotifyPropertyChangedCore.
            return this.OnPropertyChanged;
        }
        #endregion Property changed related - OLD API.

        #region Features related.
        /// <summary> Indicate whether the specified feature is allowed on this element and the source-safe state of the
        /// element.
        /// </summary>
        /// <param name="feature">The <see cref="Guid"/> of the feature to check.</param>
        /// <param name="callerMethodName">The name of the calling method.</param>
        /// <param name="args">The <see cref="IAcfFeatureArgs">features arguments</see> to supply.</param>
        /// <returns>True if supported, false otherwise.</returns>
        protected virtual bool IsAllowFeature(string callerMethodName, Guid feature, IAcfFeatureArgs args)
        {
            // MakeModifiable runs only for edit features, so it can be skipped for all other
            // features.
            return (!EditFeatures.Contains(feature)) || EditUtils.MakeModifiable(this, false);
        }

        /// <summary> Indicate whether the specified feature is allowed on this element and the source-safe state of the
        /// element.
        /// </summary>
        /// <param name="feature">The <see cref="Guid"/> of the feature to check.</param>
        /// <param name="args">The <see cref="IAcfFeatureArgs">features arguments</see> to supply.</param>
        /// <returns>True if supported, false otherwise.</returns>
        protected virtual bool IsAllowFeature(Guid feature, IAcfFeatureArgs args)
        {
            // Call the default overload for calling and do default processing.
            // *DO NOT* make a processing on this method, it is called also from other instances (e.g. List).
            return this.IsAllowFeature(String.Empty, feature, args);
        }

        /// <summary> Exercise the specified <see cref="AcfFeature"/> on this instance. Calls
        /// <see cref="DemandFeature(Guid, IAcfFeatureArgs)"/> and logs the refusal if the feature may not be
        /// exercised.
        /// </summary>
        /// <param name="callerMethodName">The name of the calling method, used for logging.</param>
        /// <param name="featureId">Id of the AcfFeature that shall be executed.</param>
        /// <param name="args">The <see cref="IAcfFeatureArgs">features arguments</see> to supply.</param>
        /// <returns>Boolean-flag indicating, if the specified AcfFeature may be exercised.</returns>
        protected bool DemandFeature(string callerMethodName, Guid featureId, IAcfFeatureArgs args)
        {
            // The virtual overload decides. This overload only adds logging when the demand is
            // refused.
            if (this.DemandFeature(featureId, args))
            {
                // Success is not logged.
                return true;
            }

            // When no caller name is given, the message shows "(Unknown)" in its place.
            string message = string.Format(
                    "The specified feature requested by the method '{0}' is not supported in the current state.",
                    (String.IsNullOrEmpty(callerMethodName)) ? "(Unknown)" : callerMethodName);
            // A refusal is logged rather than thrown. The exception object is only attached to the
            // log entry.
            Log.Info(message, new NotSupportedException(message));
            // The caller must check this result, because nothing is thrown on refusal.
            return false;
        }

        /// <summary> See <see cref="IAcfElement.IsAllowFeature"/>. For performance-reasons calls an overloaded version
        /// of this method without passing a baseName-parameter.
        /// </summary>
        /// <param name="featureId">See <see cref="IAcfElement.IsAllowFeature"/>.</param>
        /// <param name="args">The <see cref="IAcfFeatureArgs">features arguments</see> to supply.</param>
        /// <returns>See <see cref="IAcfElement.IsAllowFeature"/>.</returns>
        protected virtual bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            // This is the per-element hook between a demand and the rights check.
            return this.IsAllowFeature(featureId, args);
        }

        /// <summary> Calls the <see cref="IsAllowFeature(String, Guid, IAcfFeatureArgs)"/> method and does all
        /// synchronization things.
        /// </summary>
        /// <remarks>See <see cref="IsAllowFeature(String, Guid, IAcfFeatureArgs)"/> for more information.</remarks>
        internal bool InternalIsAllowFeature(string callerMethodName, Guid feature, IAcfFeatureArgs args)
        {
            // Unlike the public path, this one serializes the check on SyncRoot.
            lock (this.SyncRoot)
            {
                // The caller name is forwarded to the rights check.
                return this.IsAllowFeature(callerMethodName, feature, args);
            }
        }

        /// <summary> Publicly exercises the specified feature on this instance. See
        /// <see cref="DemandFeature(string, Guid, IAcfFeatureArgs)"/>.
        /// </summary>
        public void PublicDemandFeature(string callerMethodName, Guid feature, IAcfFeatureArgs args)
        {
            // The result is discarded. Callers learn of a refusal only through the log.
            this.DemandFeature(callerMethodName, feature, args);
        }
        #endregion Features related.

        #region Event related - OLD APIs.

        /// <summary> Subscribe to a specific data events.
        /// </summary>
        protected void SubscribeToComponent(IAcfNotifyChange child)
        {
            // A null child throws ArgumentNullException before any handler is attached.
            if (child == null)
            {
                throw new ArgumentNullException("child");
            }

            // Just subscribe.
            child.PropertyChanging += this.OnPropertyChanging;
            // Subscribing the same child twice attaches each handler twice, so its events would be
            // forwarded twice.
            child.PropertyChanged += this.OnPropertyChanged;
            // List changes from the child are forwarded along with the property events.
            child.ListChanged += this.OnListChanged;
        }

        /// <summary> Removes a specific subscriber from event subscription list. This method should be called prior to
        /// freeing any <see cref="AcfElement"/> instance. This effectively lets the object be removed by the garbage
        /// collector.
        /// </summary>
        protected void UnsubscribeFromComponent(IAcfNotifyChange child)
        {
            // A null child throws ArgumentNullException before any handler is removed.
            if (child == null)
            {
                throw new ArgumentNullException("child");
            }

            // Just Unsubscribe.
            child.PropertyChanging -= this.OnPropertyChanging;
            // Removing a handler that was never added has no effect.
            child.PropertyChanged -= this.OnPropertyChanged;
            // Leaving the subscription in place would keep this element reachable from the child's
            // events.
            child.ListChanged -= this.OnListChanged;
        }

        /// <summary> Disposes a part that is disposable.
        /// </summary>
        protected static void DisposePart(IAcfPart part)
        {
            IDisposable disposable = part as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <summary> Removes the subscriber from the events queue and disposes the element.
        /// </summary>
        /// <param name="acfElement">Acf element event receiver.</param>
        protected void DisposeComponent(AcfElement acfElement)
        {
            // A null element is ignored quietly, unlike the null checks in Subscribe and
            // Unsubscribe.
            if (acfElement != null)
            {
                // Remove any subscribers out of it.
                this.UnsubscribeFromComponent(acfElement);

                // Free any resource it might uses.
                acfElement.Dispose();
            }
        }

        /// <summary> Handles the change event of a child element about to change.
        /// </summary>
        private void OnPropertyChanging(Object sender, PropertyChangingEventArgs e)
        {
            // The original sender is passed on, so listeners see which child changed.
            this.NotifyPropertyChangingCore(sender, e);
        }

        /// <summary> Handles the changed event of a child element.
        /// </summary>
        private void OnPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // The original sender is passed on, so listeners see which child changed.
            this.NotifyPropertyChangedCore(sender, e);
        }

        /// <summary> Handles the list changed notification event from a child collection.
        /// </summary>
        private void OnListChanged(Object sender, ListChangedEventArgs e)
        {
            // The original sender is passed on, so listeners see which collection changed.
            this.NotifyListChangedCore(sender, e);
        }
        #endregion Event related - OLD APIs.
        
        #endregion Derived interface.

        #region Implementation of IAcfElement

        #region Mirroring other 'this' properties and methods.

        /// <see cref="IAcfElement.Validator"/>
        public IAcfValidator Validator
        {
            // The validator is created lazily under the lock, so two threads cannot both create
            // one.
            get
            {
                // This lock guards the lazy creation of _validator.
                lock (this.SyncRoot)
                {
                    // The cached validator is returned, or one is created on first access.
                    return this.GetValidator();
                }
            }
        }

        /// <see cref="IAcfElement.Comment"/>
        public virtual string Comment
        {
            // The comment is read under SyncRoot.
            get
            {
                // This lock matches the one the setter takes around SetComment.
                lock (this.SyncRoot)
                {
                    // The core value is returned. The default is empty, not null.
                    return this.GetComment();
                }
            }
            // The equality pre-check and the feature check both run outside the lock.
            set
            {
                // Ignore if not modified.
                if (value == this.GetComment())
                {
                    // Because null and "" differ at this check, a null value on an empty comment
                    // passes it. SetComment then normalizes the null and drops the write.
                    return;
                }

                // Commands' operations will be fired only to source safe files
                if (!this.DemandFeature("SetComment", this._editFeature, AcfFeatureArgs.Empty))
                {
                    // When the rights check refuses the edit, the call returns silently. Nothing
                    // is thrown and the value is left unchanged.
                    return;
                }

                // The lock keeps the compare-and-set inside SetComment atomic.
                lock (this.SyncRoot)
                {
                    // Notify property changing and process inherited instance.
                    this.SetComment(value);
                }

                // Notify changes (normally outside the lock).
                this.NotifyPropertiesChanged();
            }
        }

        /// <see cref="IAcfPersistent.Id"/>
        public IAcfId Id
        {
            // Each read rebuilds the id through CreateIdCore.
            get { return this.GetId(); }
        }

        /// <see cref="IAcfElement.Document"/>
        public IAcfDocument Document
        {
            // The document is resolved through the parent chain on every read.
            get { return this.GetDocument(); }
        }

        /// <see cref="IAcfElement.Root"/>
        public IAcfElement Root
        {
            // The root is found by walking up the tree, and is never null.
            get { return this.GetRootComponent(); }
        }

        /// <see cref="IAcfPart.Parent"/>
        public virtual IAcfElement Parent
        {
            // This read takes no lock.
            get { return this.GetParent(); }
            // This setter skips DemandFeature, so assigning a parent is not subject to the rights
            // check.
            set
            {
                // The parent is replaced under the lock. Notifications are released after the lock
                // is left.
                lock (this.SyncRoot)
                {
                    // Notify property changing and process inherited instance.
                    this.SetParent(value);
                }

                // Notify changes (normally outside the lock).
                this.NotifyPropertiesChanged();
            }
        }

        #region Realize IAcfCollectionProvider interface.

        /// <see cref="IAcfElement.Description"/>
        public string Description
        {
            // The default is empty, not null.
            get { return this.GetDescriptionCore(); }
        }

        /// <see cref="IAcfCollectionProvider.GetCollections"/>>
        public IEnumerable<IAcfCollection> GetCollections()
        {
            // Overrides determine which collections tree traversal visits.
            return this.GetCollectionsCore();
        }

        /// <see cref="IAcfCollectionProvider.GetCollectionsItems{T}"/>
        public IEnumerable<T> GetCollectionsItems<T>() where T : IAcfElement
        {
            // This is a deferred, distinct query over all of the element's collections.
            return this.GetCollectionsItemsCore<T>();
        }

        /// <see cref="IAcfSymbolicElement"/>
        public IAcfSymbolicElement ParentSymbolicElement
        {
            // This excludes this element itself. Null means no ancestor is symbolic.
            get { return this.GetParentSymbolicElement(); }
        }
        #endregion Realize IAcfCollectionProvider interface.
        #endregion Mirroring other 'this' properties and methods.

        #region Implementation of IAcfElement - new API.

        /// <see cref="IAcfElement.CreateSymbolicElementTable"/>.
        public virtual IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            // Use default implementation.
            return new AcfSymbolicElementTable(this);
        }

        /// <see cref="IAcfElement.DocumentFactory"/>.
        public IAcfDocumentFactory DocumentFactory
        {
            // The base class returns null, so no document can be created from it.
            get { return this.GetDocumentFactoryCore(); }
        }

        /// <see cref="IAcfElement.GetDocumentFactoryCore"/>.
        protected virtual IAcfDocumentFactory GetDocumentFactoryCore()
        {
            // There is no document that can be created using the base class.
            return null;
        }
        #endregion Implementation of IAcfElement - new API.
        #endregion Implementation of IAcfElement

        #region Implementation of IAcfPartFactory and IAcfViewpointProvider

        /// <see cref="IAcfPartFactory.CreatePart"/>.
        public IAcfPart CreatePart(Type objectType)
        {
            // The local factory is tried first, then the nearest ancestor factory.
            return this.CreatePartCore(objectType);
        }

        /// <see cref="IAcfFactory.IsAllowCreatePart"/>.
        public bool IsAllowCreatePart(Type objectType)
        {
            // This returns true when either the local factory or the nearest ancestor factory
            // accepts the type.
            return this.IsAllowCreatePartCore(objectType);
        }

        /// <see cref="IAcfViewpointProvider.GetViewpoint"/>.
        public object GetViewpoint(Guid viewpoint)
        {
            // This throws ArgumentException for viewpoints that are not supported.
            return this.GetViewpointCore(viewpoint);
        }

        /// <see cref="IAcfViewpointProvider.HasViewpoint"/>.
        public bool HasViewpoint(Guid viewpoint)
        {
            // This is the check GetViewpointCore relies on.
            return this.HasViewpointCore(viewpoint);
        }
        #endregion Implementation of IAcfPartFactory and IAcfViewpointProvider

        #region Implementation of IAcfPersistable

        /// <summary> Cascades delete of a all childs if the <see cref="T:AcfElement"/>.
        /// </summary>
        /// <remarks>
        /// Typically used as a part of a <see cref="AcfDeleteCommand">Delete command</see> if this child is being
        /// removed from the tree. This function is responsible to remove any child object created because this
        /// instance was created.
        /// </remarks>
        [Obsolete]
        protected internal virtual void DeleteCascade()
        {
            // Only the direct collections are emptied here. Children are not cascaded into
            // recursively.
            foreach (IAcfCollection elementArray in this.GetCollections())
            {
                // The lock is taken on the collection's own SyncRoot, not on this element's.
                lock (((IAcfPart)elementArray).SyncRoot)
                {
                    // Items are removed from the end backwards, so earlier indexes stay valid
                    // while removing.
                    for (int i = elementArray.BindingList.Count - 1; i >= 0; i--)
                    {
                        // The item is not disposed and the binding is in charge of this. If disposing needed,
                        // consider to do this in the binding, not here.
                        elementArray.BindingList.RemoveAt(i);
                    }
                }
            }
        }
        #endregion Implementation of IAcfPersistable
        
        #region Source Control system

        /// <see cref="IAcfElement.VscInfo"/>.
        public virtual IList<IAcfVscInfo> VscInfo
        {
            // The default is the shared empty read-only list.
            get { return DefaultVscInfoProvider.VscInfo; }
        }

        /// <summary> Get the physical file system access rights for this element's document.
        /// </summary>
        protected virtual FileInfo GetSourceControlFileInfo()
        {
            // Indicate file-system rights for SCC purposes.
            if (AcfVscOptions.SupportSourceControl)
            {
                // Return real data.
                string exportXmlPath = this.GetExportXmlPath();
                // An element with no export path, the default, gets no file info.
                if (string.IsNullOrEmpty(exportXmlPath))
                {
                    // Null is also returned when source control is off.
                    return null;
                }

                // A missing file is exported on demand. The check on IsExportingXml keeps an
                // export already under way from starting another.
                if (!this.IsExportingXml && !File.Exists(exportXmlPath))
                {
                    // ExportXml is expected to create the file at exportXmlPath, which the next
                    // check then tests for.
                    this.ExportXml();
                }

                // Add to external files watching
                if (!this.IsExportingXml && File.Exists(exportXmlPath))
                {
                    // Get the solution and the file watcher from the global services.
                    IAcfSolution solution =
                        Package.GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;

                    // Both services come from the global service provider and may be null, for
                    // example before the package has loaded.
                    IAcfFileWatcher fileWatcher =
                        Package.GetGlobalService(typeof(SAcfFileWatcher)) as IAcfFileWatcher;

                    // Only add to external file watching if the necessary services are ok
                    if (solution != null && fileWatcher != null)
                    {
                        // Only elements shown in the solution tree are watched.
                        IAcfTreeNode treeViewNode = solution.FindTreeNode(this);

                        // An element with no tree node is skipped without logging.
                        if (treeViewNode != null)
                        {
                            // add this element-generated file to watch, so that external edits can be captured
                            fileWatcher.AddFileToWatch(exportXmlPath, treeViewNode);
                        }
                    }
                    else
                    {
                        // This warning is logged only when a service is missing, not when the tree
                        // node is missing.
                        AcfVscLogger.Log("File \"" + exportXmlPath + "\" not added to file watcher. External modification not monitored", AcfVscLogger.LogLevel.Warning);
                    }
                }

                // A FileInfo is returned even if the file still does not exist, for example while
                // an export is in progress.
                return new FileInfo(exportXmlPath);
            }
            // With source control off, no file info is returned.
            return null;
        }

        /// <summary> Creates an empty file, creating its directory if needed.
        /// </summary>
        /// <param name="filePath">The path of the file to create.</param>
        public virtual void CreateFile(string filePath)
        {
            // This is a trace of every file created for source control.
            AcfVscLogger.Log("AcfElement, CreateFile:" + filePath, AcfVscLogger.LogLevel.Debug);
            // Path.GetDirectoryName returns null for a root path. In that case nothing is created.
            string directoryName = Path.GetDirectoryName(filePath);
            if (directoryName != null)
            {
                // Creating the directory first lets File.Create succeed on a new folder tree.
                var directory = new DirectoryInfo(directoryName);
                if (!directory.Exists)
                {
                    // This also creates any missing parent directories.
                    directory.Create();
                }

                // An existing file is truncated to zero length.
                FileStream file = File.Create(filePath);
                // The stream is closed at once, so the file is not left locked and ends up empty.
                file.Close();
            }
        }

        /// <summary> Gets the path to the XML file representing this project element.
        /// </summary>
        /// <returns>The path, or an empty string if there is none.</returns>
        public virtual string GetExportXmlPath()
        {
            // The base element has no export file, which turns off the source-control tracking
            // above.
            return "";
        }

        /// <summary> Indicates whether this element or child element is exporting to XML.
        /// </summary>
        public bool IsExportingXml
        {
            // This field is NonSerialized, so a deserialized element reports false.
            get { return this._isExportingXml; }
        }

        #endregion Source Control system

        /// <summary> Returns the first ancestor of the given element type.
        /// </summary>
        /// <returns>parent elementType or null.</returns>
        protected IAcfElement GetParentElement<TElementType>() where TElementType : IAcfElement
        {
            // The search starts at the parent, so this element is never returned.
            for (IAcfElement currentParent = this.Parent; currentParent != null; currentParent = currentParent.Parent)
            {
                if (currentParent is TElementType)
                {
                    // The ancestor is returned typed as IAcfElement. Callers must cast it to
                    // TElementType themselves.
                    return currentParent;
                }
            }
            // Null means no ancestor of that type.
            return null;
        }
    }
}
