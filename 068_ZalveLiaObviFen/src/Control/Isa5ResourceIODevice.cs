/*
 * Presents one row of the project database's device-instance table as an I/O device instance
 * attached to a resource, and keeps that row, its channel symbols, its OEM parameter values and
 * its member-device references in step. Child collections are built lazily from the typed dataset
 * that owns the row. The row itself is added to that dataset or deleted from it as the element
 * gains or loses a parent. Init instances a library device: it sets the device, index and channel
 * count, joins the parent collection, then creates channels, OEM values and, for composite
 * devices, one member instance per board list. InitChannelName builds channel addresses, and
 * ChangeDeviceIndex rebuilds them when the index moves.
 */
namespace ZalveLia.ObviFen.Control
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;

	using ZalveLia.Acf;
	using ZalveLia.Acf.Control;
	using ZalveLia.Acf.Control.Network;
	using ZalveLia.Acf.Core.Authoring;
	using ZalveLia.Acf.Core.Rights;
    using ZalveLia.ObviFen.Control.Iec61131;
    using ZalveLia.ObviFen.FeatureMatrix;
	using ZalveLia.ObviFen.Utilities;
	
	using ZalveLia.Workbench.Globalization;

    public class Isa5ResourceIODevice
        : AcfServiceProviderElement
        , IIsa5IODeviceInstance
        , IIsa5DirectVariableCollectionProvider
        , IIsa5OemParameterValueCollectionProvider
        , IIsa5ComplexInstanceListCollectionProvider
        , IIsa5DatabaseWrapper
        , IAcfIoDeviceNode
        , IAcfAlias
    {
        #region private members
        /// <summary>
        /// The device-instance row this element wraps. Its RefInstance keys the I/O symbol and
        /// member-reference lookups, and the row is attached to or deleted from its table as the
        /// parent changes.
        /// </summary>
        private ProjectStructure.Instance_of_deviceRow _row;
        /// <summary>
        /// Cached wrapper of the library device row whose RefDevice matches the instance row. It is
        /// filled on the first read of IODevice and refreshed on every set.
        /// </summary>
        private IIsa5IODevice _ioDevice;
        private ProjectStructure._I_O_deviceRow _ioDeviceRow;

		/// <summary>
		/// Lazily built channel collection. Null means it is not loaded yet, which also tells
		/// resource notifications there is nothing to prune.
		/// </summary>
		private IAcfCollection<IAcfPartialDirectVariable> _directVariables;
		/// <summary>
		/// Lazily built OEM parameter value collection, filled from the parameter rows whose parent
		/// is this instance's row.
		/// </summary>
		private IAcfCollection<IIsa5OemParameterValue> _oemParameterValues;
        /// <summary>
        /// Lazily built references from this composite instance to its member instances, taken from
        /// reference rows whose RefCpxInstance equals this row's RefInstance.
        /// </summary>
        private IAcfCollection<IIsa5ComplexInstanceList> _simpleIoDeviceInstanceReferences;
        /// <summary>
        /// Optional cached sequence for ComplexInstanceList; while it is null, every read queries
        /// the reference table again.
        /// </summary>
        private IEnumerable<IIsa5ComplexInstanceList> _complexInstanceList;
        #endregion
        #region protected member
        /// <summary>
        /// Factory made by CreateFactoryCore; the previous one is disposed whenever a new one is
        /// created, and again on Dispose.
        /// </summary>
        protected AcfPartFactory _factory;
		#endregion

        /// <summary>
        /// Copy of the row's Index, kept by SetRow and the Index setter so that reading Index does
        /// not touch the row. It is 0 when there is no row or the row's Index is null.
        /// </summary>
        private int _index;

        /// <summary>
        /// Element status, updated in place by the status helpers and marked deleted when the
        /// parent is removed.
        /// </summary>
        private AcfElementStatus _status = Isa5Element.DefaultStatus;
		
		#region private methods
		/// <summary>
		/// Writes the order into the row and defers a change notification, and returns early when
		/// the value is unchanged. A null stored order compares unequal to every int, so the first
		/// set always writes.
		/// </summary>
		private void SetOrder(int order)
        {
            if (order == OrderCore)
            {
                return;
            }

            GetRow().Order = order;
            DeferPropertyChanged("Order");
		}
		
		/// <summary>
		/// Order stored in the row, or null when the column is null; the public Order maps null to
		/// 0.
		/// </summary>
		private int? OrderCore
        {
            get
            {
                if (GetRow().IsOrderNull())
                {
                    return null;
                }

                return GetRow().Order;
            }
		}
		
		/// <summary>
		/// Creates the resource-level variable paired with a new channel, with module kind and the
		/// device's data type. An input device gives the variable Write access; every other
		/// direction gives Read. Adding it to Resource.Variables needs the parent to be a resource.
		/// </summary>
		private IAcfVariable AddNewSymbolicDirectVariable(string symbolicName)
        {
            IAcfVariable result = Resource.CreateVariable();

            // name of symbolic variable is calculated from clearFilteredText
            result.Name = symbolicName;
            result.Kind = AcfVariableKind.Module;
            result.DataType = IODevice.DataType;
            result.AccessRights = IODevice.Direction == Isa5Direction.Input
                                      ? AcfReadWriteAccess.Write
                                      : AcfReadWriteAccess.Read;

            // will create the new row in DataBase too, due to Variables notifications.
            Resource.Variables.Add(result);

            return result;
        }

        /// <summary>
        /// The parent cast to a resource. The cast throws when the parent is of another type and
        /// yields null when there is no parent.
        /// </summary>
        private IIsa5Resource Resource
        {
            get
            {
                return (IIsa5Resource)this.Parent;
            }
        }

        #endregion

        #region constructors
        /// <summary>
        /// Sets the feature that guards edits made through this element.
        /// </summary>
        public Isa5ResourceIODevice()
        {
			this._editFeature = Isa5ControlFeatures.EditResourceIODevice;
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Binds the element to its row under the sync root and refreshes the cached index. A null
        /// row or a null Index gives index 0.
        /// </summary>
        internal void SetRow(ProjectStructure.Instance_of_deviceRow instance_of_deviceRow)
        {
            lock (this.SyncRoot)
            {
                this._row = instance_of_deviceRow;
                if(this._row == null || this._row.IsIndexNull())
                {
                    this._index = 0;
                }
                else
                {
                    this._index = this._row.Index;
                }
            }
        }

        /// <summary>
        /// Returns the bound row without locking; it may be null before SetRow is called.
        /// </summary>
        internal ProjectStructure.Instance_of_deviceRow GetRow()
        {
            return this._row;
        }

        #endregion

		/// <summary>
		/// the direct variables of the simple i/o device instance will be always available and synchronized
		/// inside the complex i/o device instance
		/// </summary>
		/// <returns>
		/// the direct variables of the simple io device (if any)
		/// otherwize an empty collection.
		/// </returns>
		public IAcfCollection<IAcfPartialDirectVariable> InitializeDirectVariablesIfNecessary()
		{
			// will ensure the initialization is done.
			return this.DirectVariables;
		}
		
		#region Accition Control Framework members

        /// <summary>
        /// Disposes the child collections and the factory only when called with disposing set. It
        /// always drops those references, the row and the cached index before the base disposal
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Isa5Element.DisposePart(this._directVariables);
                Isa5Element.DisposePart(this._oemParameterValues);
                Isa5Element.DisposePart(this._simpleIoDeviceInstanceReferences);
                Isa5Element.DisposePart(this._factory);
            }

			this._directVariables = null;
			this._oemParameterValues = null;
			this._simpleIoDeviceInstanceReferences = null;
			this._factory = null;
			this._row = null;
			this._index = 0;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Checks a feature through the shared helper. When no arguments are given, this element is
        /// wrapped as the argument so the check has a target.
        /// </summary>
        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            return
                Isa5Element.ProcessDemandFeature(
                    featureId, AcfFeatureArgs.IsNullOrEmpty(args) ? new AcfElementFeatureArg(this) : args);
        }

        /// <summary>
        /// Moves the element between resources, and the order of steps matters. The old resource is
        /// unsubscribed while Parent still points to it. Then the row is attached or deleted, and
        /// on removal the status is marked deleted while Parent is still the old value. Only after
        /// the base sets the new parent can the new resource be subscribed through Resource.
        /// Setting the same parent does nothing.
        /// </summary>
        protected override void SetParentCore(IAcfElement newParent)
        {
            if (ReferenceEquals(newParent, this.Parent))
            {
                return;
            }

            // if we're already (at least partially) attached to a resource
            // unsubscribe events from the resource
            if (this.Parent != null)
            {
                this.UnsubscribeFromResourceNotifications();
            }

            // case being removed from having a parent
            if (newParent == null)
            {
                this.DetachFromResourceIfRequired();
            }
            else
            {
                // The cast requires the new parent to be an Isa5Resource.
                this.AttachToResourceIfRequired((Isa5Resource)newParent); 
            }

            if (this.Parent != null && newParent == null)
            {
                Isa5RowWrapper.UpdateDeletedStatus(ref this._status);
            }

            // subscribe the notifications from the real resource
            base.SetParentCore(newParent);

            if (this.Parent != null)
            {
                this.SubscribeToResourceNotifications();
            }
        }

        /// <summary>
        /// Clears the resource reference and deletes the row, unless the row is already deleted. In
        /// ADO.NET, deleting a row that was only added and never accepted takes it out of the
        /// table, leaving it Detached.
        /// </summary>
        private void DetachFromResourceIfRequired()
        {
            if (this._row.RowState == DataRowState.Deleted)
            {
                return;
            }

            this._row.SetRefResourceNull();
            this._row.Delete();
        }

        /// <summary>
        /// Adds a detached row to the new resource's database; a row already in a table is left as
        /// it is. Before it is added, the row takes the RefResource of the resource's row.
        /// </summary>
        private void AttachToResourceIfRequired(Isa5Resource res)
        {
            if (this._row.RowState != DataRowState.Detached)
            {
                return;
            }

            // Index and RefDevice must be set before the first parent, so IODevice and Index have
            // to be assigned before the instance joins a resource collection.
            this.ValidateIntegrity();

            var db = ((IIsa5DatabaseWrapper)res).GetDatabase();

            this._row.RefResource = res.GetRow().RefResource;
            db.Instance_of_device.AddInstance_of_deviceRow(this._row);
        }

        /// <summary>
        /// Throws ConstraintException when the row lacks either Index or RefDevice.
        /// </summary>
        private void ValidateIntegrity()
        {
            if (this._row.IsIndexNull() || this._row.IsRefDeviceNull())
            {
                throw new ConstraintException("Index and device must prior be set.");
            }
        }

        /// <summary>
        /// Removes any earlier handler first, which does nothing if none is attached, so the
        /// handler is never attached twice to the same resource.
        /// </summary>
        private void SubscribeToResourceNotifications()
        {
            // will clean-up some of our subscriptions if required
            this.UnsubscribeFromResourceNotifications();

            this.Resource.PropertyChanged += this.OnResourcePropertyChanged;
        }

        private void UnsubscribeFromResourceNotifications()
        {
            this.Resource.PropertyChanged -= this.OnResourcePropertyChanged;
        }

        /// <summary>
        /// The persistent id comes straight from the row.
        /// </summary>
        protected override AcfPersistId CreateIdCore()
        {
            return _row.PersistId;
        }

        /// <summary>
        /// The status first inherits access denials from the parent, then is refreshed from the
        /// row's state.
        /// </summary>
        protected override AcfElementStatus GetStatusCore()
        {
            Isa5Element.FollowParentDenyAccesses(this, ref this._status);
            return Isa5RowWrapper.UpdateStatus(this._row, ref this._status);
        }

        /// <summary>
        /// Disposes the previous factory before creating a new one bound to this element.
        /// </summary>
        protected override IAcfPartFactory CreateFactoryCore()
        {
            Isa5Element.DisposePart(this._factory);
            return this._factory = new Isa5LibraryFactory(this);
        }

        /// <summary>
        /// Appends the three lazily built child collections to the base collections. Enumerating
        /// the result forces each one to load, in the order references, channels, OEM values.
        /// </summary>
        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            return base.GetCollectionsCore().Concat(this.GetInnerCollections());
        }

		private IEnumerable<IAcfCollection> GetInnerCollections()
        {
            yield return this.SimpleIoDeviceInstanceReferences;
            yield return this.DirectVariables;
            yield return this.OemParameterValues;
        }


        #endregion

        #region IIsa5IODeviceInstance Members

		#region public methods
		/// <summary>
		/// find in the parent if any the IOdeviceInstance
		/// </summary>
		/// <returns>
		/// an IIsa5IODeviceInstance (can be a complex or a simple) otherwise null
		/// </returns>
		internal IIsa5IODeviceInstance GetParentIoDeviceInstance()
		{
			// Without a library device the instance cannot be matched, so no parent is reported.
			if (this.IODevice == null)
			{
				return null;
			}

			// Composite and member instances are siblings in the same parent collection, so the
			// search runs over the parent's instances; a parent of another kind gives null.
			var completeIoDevice = this.Parent as IIsa5IODeviceInstanceCollectionProvider;
			if (completeIoDevice == null)
			{
				return null;
			}

			// Only composite (non-simple) siblings can own member references.
			var complexDevices = completeIoDevice.IoDeviceInstances.Where(ioDeviceInstance => ioDeviceInstance.IODevice != null && !ioDeviceInstance.IODevice.IsSimple);

			// Returns the first composite whose references point at this exact object, or null
			// when no composite lists it, as for a standalone instance.
			var softwareInstance = complexDevices.FirstOrDefault(complexIoDevice => ((IIsa5ComplexInstanceListCollectionProvider)complexIoDevice).SimpleIoDeviceInstanceReferences.Any(reference => reference.SimpleIoDeviceInstance == this));

			return softwareInstance;
		}
		#endregion
		
		/// <summary>
		/// Returns the typed dataset that owns the row; every table lookup in this class goes
		/// through it.
		/// </summary>
		ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (this.SyncRoot)
            {
                return (ProjectStructure)this._row.Table.DataSet;
            }
        }

        #endregion

        #region IIsa5Link2Symbol Members

        #endregion

		#region IAcfRtfEditableElement Members
		
		/// <summary>
		/// A null comment reads as empty. The setter writes only when the edit feature is granted;
		/// otherwise the value is ignored without an error.
		/// </summary>
		public string Documentation
        {
			get	
			{
				if (!this._row.IsCommentNull())
				{
					return this._row.Comment;
				}
				return string.Empty;
			}
			set
			{
				if (!DemandFeature("SetDocumentation", Isa5ControlFeatures.EditResourceIODevice, AcfFeatureArgs.Empty))
				{
					return;
				}
                this._row.Comment = value;
			}
        }
		
		#endregion

        #region IAcfRtfEditableElement-IAcfRtfEditableElement Members
        public Boolean IsRtfAccepted
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region IIsa4IoDevice Members

        /// <summary>
        /// Gets or sets the reference to the library io devices
        /// </summary>
        /// <value>The IIsa5IODevice.</value>
        public IIsa5IODevice IODevice
        {
            // Resolves the library device lazily from the first non-deleted library row with the
            // same RefDevice and caches its wrapper; First throws if no such row exists. Returns
            // null when the instance has no device reference.
            get
            {
                if (this._row.IsRefDeviceNull())
                {
                    return null;
                }

                if (this._ioDevice == null)
                {
                    var database = ((IIsa5DatabaseWrapper)this).GetDatabase();
                    var ioDeviceRow = database._I_O_device.First(row => row.RowState != DataRowState.Deleted && row.RefDevice == this._row.RefDevice);
                    this._ioDevice = ioDeviceRow.GetWrapper();
                }

                return this._ioDevice;
            }

            set
            {
                // The value must be an Isa5IODevice, and only its RefDevice is copied into the
                // row.
                this._row.RefDevice = ((Isa5IODevice)value).GetRow().RefDevice;

                // to be sure we will always store _ioDevice (~memory representation to the library io device)
                var database = ((IIsa5DatabaseWrapper)this).GetDatabase();
                // The cache holds the wrapper obtained from this database's library row rather
                // than the object passed in.
                var ioDeviceRow = database._I_O_device.First(row => row.RowState != DataRowState.Deleted && row.RefDevice == this._row.RefDevice);
                this._ioDevice = ioDeviceRow.GetWrapper();
            }
        }

		/// <summary>
		/// Indicates whether this instance of device must be instanced now or whether this is to be done later just before 
		/// generation of code for a C/ST program. The instance is created automatically if the IO device has no equation file.
		/// </summary>
		public bool IsMemberDevice
        {
            get
            {
                // An instance is a member when any reference row lists its RefInstance as the
                // simple instance; for example, a row with RefSpleInstance 12 makes the instance
                // with RefInstance 12 a member. Members take their addresses from the composite,
                // so ChangeDeviceIndex refuses them.
                if (this.ComplexInstanceList.Where(r => r.RefSpleInstance == GetRow().RefInstance).FirstOrDefault() == null)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Gets or sets the index of the device within the project.
        /// </summary>
        /// <value>The index of the device within the project.</value>
        public int Index
        {
            get
            {
				return this._index;
            }

            set
            {
                // Without the edit feature the value is dropped silently. With no row bound
                // nothing changes, so the cache and the row stay equal. Setting Index does not
                // readdress channels; ChangeDeviceIndex does that.
                if (!DemandFeature("SetIndex", Isa5ControlFeatures.EditResourceIODevice, AcfFeatureArgs.Empty))
                {
                    return;
                }

                lock (this.SyncRoot)
                {
                    if (this._row != null)
                    {
                        this._row.Index = value;
						this._index = value;
                    }
                }
            }
        }

		/// <summary>
		/// Indicates the number of channels you have requested during the instancing of the device. 
		/// </summary>
		/// <value>the number of channels.</value>
		/// <remarks>
		/// The property allows the user to modify the default number of channels for the instance. 
		/// </remarks>
		public int NbOfChannels
        {
			// A null value reads as 0, which makes the channel creation loops add nothing.
			get
			{
				lock(this.SyncRoot)
				{
					if (this.GetRow().IsNbOfChannelsNull())
					{
						return 0;
					}
					
					return this.GetRow().NbOfChannels;
				}
			}
            set
            {
                // Only the stored count changes. AddDeviceChannels and RemoveDeviceChannels add or
                // remove the channels themselves and then reset this count to the real number.
                if (!DemandFeature("SetNbOfChannels", Isa5ControlFeatures.EditResourceIODevice, AcfFeatureArgs.Empty))
                {
                    return;
                }

                lock (this.SyncRoot)
                {
                    this.GetRow().NbOfChannels = value;
                }
            }
        }

		/// <summary>
		/// Indicates if the i/o device instance must be spiced (generation of simulation code) by the coordinator.
		/// 
		/// The true value means the i/o device instance is spiced but not compiled. 
		/// The false value means that the i/o device instance will be compiled.
		/// </summary>
		/// <value>true if the i/o device instance must be spiced by the coordinator.</value>
		public bool Virtual
        {
			get
			{
				lock(this.SyncRoot)
				{
					// A null value reads as false.
					if (this.GetRow().IsVirtualNull())
					{
						return false;
					}
					
					return this.GetRow().Virtual;
				}
			}
            set
            {
                if (!DemandFeature("SetVirtual", Isa5ControlFeatures.EditResourceIODevice, AcfFeatureArgs.Empty))
                {
                    return;
                }

                lock (this.SyncRoot)
                {
                    this.GetRow().Virtual = value;
                }
            }
        }

		/// <summary>
		/// The name of the device created in the project.
		/// 
		/// This name is passed in the program generation so that the functions issued from the io device instance 
		/// can be call from ST or C code using it as a prefix 
		/// (".", "-" and "/" automatically replaced with "_"). 
		/// </summary>
		/// <value>The name of the i/o device instance.</value>
		/// <remarks>
		/// The name is used as a prefix to access C/ST code functions or when using generation of code
		/// for Structured Text.
		/// </remarks>
		public string Alias
        {
			// A null value reads as an empty string.
			get
			{
				lock(this.SyncRoot)
				{
					if (this.GetRow().IsAliasNull())
					{
						return string.Empty;
					}
					
					return this.GetRow().Alias;
				}
			}
            set
            {
                // Unlike the other row-backed setters, this one raises a change notification for
                // Alias, still under the lock.
                if (!DemandFeature("SetAlias", Isa5ControlFeatures.EditResourceIODevice, AcfFeatureArgs.Empty))
                {
                    return;
                }

                lock (this.SyncRoot)
                {
                    this.GetRow().Alias = value;
                    NotifyPropertyChanged("Alias");
                }
            }
        }

        #endregion

        #region IAcfIoDeviceNode Members

        /// <summary>
        /// The device node's order is the instance's index; a new order moves the device and its channels.
        /// </summary>
        int IAcfIoDeviceNode.Order
        {
            // Reading gives the index. Setting goes through ChangeDeviceIndex, whose result is
            // discarded, so a refused move leaves the index unchanged without an error.
            get { return this.Index; }
            set { this.ChangeDeviceIndex(value); }
        }

        public bool IsVirtual
        {
            // Forwards to Virtual, including its feature check on set.
            get { return this.Virtual; }
            set { this.Virtual = value; }
        }

        public IAcfDeviceInfo Info
        {
            // Casts between the library device and the node's device info, so the device wrapper
            // has to implement both interfaces.
            get { return (IAcfDeviceInfo)this.IODevice; }
            set { this.IODevice = (IIsa5IODevice)value; }
        }

        /// <summary>
        /// An instance is named after its device; it has no name of its own to set.
        /// </summary>
        public string Name
        {
            // Empty when there is no library device.
            get { return this.IODevice == null ? string.Empty : this.IODevice.Name; }
            set { throw new NotSupportedException(); }
        }

        public string FullName
        {
            // Empty when there is no library device.
            get { return this.IODevice == null ? string.Empty : this.IODevice.FullName; }
        }

        #endregion

        #region public override methods
		/// <summary>
		/// Uses the same null-to-empty rule as Documentation, read under the sync root.
		/// </summary>
		protected override string GetCommentCore()
		{
			lock(this.SyncRoot)
			{
				if (this.GetRow().IsCommentNull())
				{
					return string.Empty;
				}
			
				return this.GetRow().Comment;
			}
		}

        /// <summary>
        /// Writes without a feature check and without locking, unlike the Documentation setter.
        /// </summary>
        protected override void SetCommentCore(string comment)
        {
            this.GetRow().Comment = comment;
        }

        #endregion public override methods

		#region IIsa5DirectVariableCollectionProvider Members

		/// <summary>
		/// The collection of IO-channels that will be managed by the instance.
		/// </summary>
		/// <value>a non null collection of IIsa5IOSymbol items.</value>
		/// <remarks>
		/// For each channel, two symbols are created: an I/O symbol in order to describe the connection
		/// between the channel and the project at wiring time and a Variable that will be used in program
		/// writing
		/// </remarks>
		public IAcfCollection<IAcfPartialDirectVariable> DirectVariables
        {
            // The first read builds the collection from the database and attaches its ordering
            // handler.
            get { return this._directVariables ?? this.InitializeDirectVariables(); }
        }

		/// <summary>
		/// Create a new direct variable for this i/o device
		/// </summary>
		/// <returns>return a new IIsa5IOSymbol (a specialization of IAcfPartialDirectVariable)</returns>
		public IAcfPartialDirectVariable CreateDirectVariable()
        {
            // The factory creates an I/O symbol part that is not yet in DirectVariables.
            return (IAcfPartialDirectVariable)this.CreatePart(typeof(IIsa5IOSymbol));
        }

		#region private methods
		/// <summary>
		/// This method will create all database wrappers
		/// It will return always a non null enumeration of IAcfDirectVariable.
		/// </summary>
		/// <returns>
		/// an enumeration of IAcfDirectVariable
		/// </returns>
		private IEnumerable<IAcfPartialDirectVariable> GetInitialDirectVariables()
        {
            // A deleted or detached row has no symbols in the database to load, so the collection
            // starts empty.
            if (this._row.RowState == DataRowState.Deleted || this._row.RowState == DataRowState.Detached)
            {
                return Enumerable.Empty<IAcfPartialDirectVariable>();
            }

            var database = ((IIsa5DatabaseWrapper)this).GetDatabase();
            // The symbols are the non-deleted I/O symbol rows with this instance's RefInstance,
            // sorted by PhysicalOrder. SetChannelParameters sets PhysicalOrder to the channel
            // index, so channels reload in address order.
            return
                database._I_O_Symbols
                    .Where(ioSymbol => ioSymbol.RowState != DataRowState.Deleted)
                    .Where(ioSymbol => ioSymbol.RefInstance == this._row.RefInstance)
                    .OrderBy(ioSymbol => ioSymbol.PhysicalOrder)
                    .Select(ioSymbol => ioSymbol.GetWrapper());
        }

        private IAcfCollection<IAcfPartialDirectVariable> InitializeDirectVariables()
        {
            // The handler is attached only after the collection has been built from the initial
            // items, so loading does not renumber them.
            this._directVariables = new Isa5DirectVariableCollection(this.GetInitialDirectVariables());
            this.PostInitializeChild(this._directVariables);
            this._directVariables.ListChanged += this._directVariables_ListChanged;
            return this._directVariables;
        }

        private bool IsDirectVariablesInitialized()
        {
            return this._directVariables != null;
        }

        /// <summary>
        /// On each add or change, passes the binding list and the affected index to the shared
        /// order helper under the collection's own sync root. Removals and moves are not handled
        /// here.
        /// </summary>
        private void _directVariables_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded ||
                e.ListChangedType == System.ComponentModel.ListChangedType.ItemChanged)
            {
                object syncRoot = ((IAcfPart)this._directVariables).SyncRoot;
                Isa5OrderedElement.SetOrder(this._directVariables.BindingList, e.NewIndex, syncRoot);
            }
        }

		#endregion

        /// <summary>
        /// The only places that became responsible of 
        /// direct variables have to be valid wiring is here.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public IAcfPartialDirectVariable AddNewDirectVariable(string text)
        {
            //check and make sure this is a valid wiring protocol (correct format)
            if (!Isa5DirectVariable.IsValidWiringProtocol(text))
            {
                // Text that is not a valid wiring protocol is rejected before any lookup or edit.
                throw new ArgumentException();
            }

            // The symbolic name is derived by the first library found among the thread elements;
            // First throws when there is none.
            IIsa5Library library = this.GetThreadElements<IIsa5Library>().First();
                
            //the user can type a input name
            string symbolicDirectVariableName = library.MakeNameFromWiringProtocol(text);

            // An existing channel with the same address text or the same symbolic name is returned
            // as it is, so repeated calls with one address create only one channel.
            var result =
                this.DirectVariables.Cast<IIsa5IOSymbol>()
                    .FirstOrDefault(
                        dv => dv.Name == text || dv.SymbolicVariable.Name == symbolicDirectVariableName);

            if (result == null)
            {
                // Queries the edit and suspends notifications for the block. A null token means
                // the edit was refused, and the method returns null without creating anything.
                using (IDisposable suspendToken = Isa5Utility.QueryEditAndSuspend(this))
                {
                    if (suspendToken == null)
                    {
                        return null;
                    }

                    // The resource variable is created first, so the new symbol can point at it
                    // before it is added to the channel collection; that add raises the ordering
                    // handler.
                    IAcfVariable variable = this.AddNewSymbolicDirectVariable(symbolicDirectVariableName);
                    result = (IIsa5IOSymbol)this.CreateDirectVariable();
                    result.SymbolicVariable = variable;
                    result.Name = text;
                    this.DirectVariables.Add(result);
                }
            }

            return result;
        }

		/// <summary>
		/// Add a new direct variable from the collection of this i/o device.
		/// </summary>
		/// <param name="address">an array of 2 or 4 unsigned 32 items.</param>
		/// <param name="location">an AcfDirectVariableLocation value.</param>
		/// <param name="size">an AcfDirectVariableSize value, available sized are bit, byte, word and double.</param>
		/// <returns>an initialized direct variable</returns>
		/// <remarks>
		/// This operation will throw expcetions. Check each parameter nullity and values.
		/// </remarks>
		public IAcfPartialDirectVariable AddNewDirectVariable(uint[] address, AcfDirectVariableLocation location, AcfDirectVariableSize size)
        {
            // The argument checks run inside the lock. An address shorter than two items is
            // rejected before the wiring text is built, and the text overload then validates the
            // result again.
            lock (this.SyncRoot)
            {
                if (address == null)
                {
                    throw new ArgumentNullException("address");
                }

                if (address.Length < 2)
                {
                    throw new ArgumentException("Invalid address.");
                }

                // Builds the text form from the location, size and address parts, then goes
                // through the same validation, lookup and creation as a text address.
                string wiringProtocol = Isa5DirectVariable.MakeWiringProtocol(location, size, address);
                return this.AddNewDirectVariable(wiringProtocol);
            }
        }
		
		/// <summary>
		/// Remove a direct variable from the collection of this i/o device.
		/// </summary>
		/// <param name="directVariable">
		/// the direct variable to remove
		/// </param>
		public void RemoveDirectVariable(IAcfPartialDirectVariable directVariable)
        {
            // Throws when the item is not in the collection. A wired symbol first has its symbolic
            // variable's channel cleared. The symbol then leaves the collection, and last its
            // symbolic variable is removed from the variable collection that holds it.
            lock (this.SyncRoot)
            {
                int index = this.DirectVariables.IndexOf(directVariable);
                if (index == -1)
                {
                    throw new ArgumentException();
                }

                var ioSymbol = (IIsa5IOSymbol)directVariable;
                if (ioSymbol.IsWired)
                {
                    ioSymbol.SymbolicVariable.Channel = null;
                }

                // The variable is captured before the symbol is removed, so it can still be
                // reached afterwards.
                var variable = ioSymbol.SymbolicVariable;
                this.DirectVariables.RemoveAt(index);

                if (variable != null)
                {
                    // The owning collection is found through the variable's parent, which has to
                    // expose Variables.
                    var parent = (IAcfVariableCollectionProvider)variable.Parent;
                    parent.Variables.Remove(variable);
                }
            }
        }

        #endregion

		#region IIsa5OemParameterValueCollectionProvider Members

		/// <summary>
		/// the oem parameter value collection
		/// </summary>
		/// <value>the collection of oem parameter proxies</value>
		/// <remarks>Do not use this collection to set the OEM parameter values</remarks>
		public IAcfCollection<IIsa5OemParameterValue> OemParameterValues
        {
            get
            {
                lock (this.SyncRoot)
                {
                    // A locked lazy load: the first read builds the collection from the database.
                    return this._oemParameterValues ?? this.InitializeOemParameterValues();
                }
            }
        }

		/// <summary>
		/// Makes a new OEM value row with initial values and returns its wrapper. The row is not
		/// yet in its table or in OemParameterValues.
		/// </summary>
		public IIsa5OemParameterValue CreateOemParameterValue()
        {
            ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();

            ProjectStructure.Instance_of_Oem_parametersRow row = database.Instance_of_Oem_parameters.NewInstance_of_Oem_parametersRow();
            row.SetInitialValues();
            return row.GetWrapper();
        }

        /// <summary>
        /// When defaultValue is set, the parameter's default is copied and value is ignored;
        /// otherwise value is stored as given. The new entry is then added to OemParameterValues.
        /// </summary>
        public IIsa5OemParameterValue AddNewOemParameterValue(
            IIsa5OemParameter parameter, bool defaultValue, string value)
        {
            IIsa5OemParameterValue result = this.CreateOemParameterValue();
            result.OemParameter = parameter;
            if (defaultValue)
            {
                if (parameter.Default == string.Empty)
                {
                    result.Value = string.Empty;
                }
                else
                {
                    result.Value = parameter.Default;
                }
            }
            else
            {
                result.Value = value;
            }

            this.OemParameterValues.Add(result);

            return result;
        }

        /// <summary>
        /// Forwards unchanged to AddNewOemParameterValue.
        /// </summary>
        [Obsolete("Redundant with AddNewOemParameterValue()")]
        public IIsa5OemParameterValue CreateOemParameterValue(IIsa5OemParameter parameter, bool defaultValue, string value)
        {
            return this.AddNewOemParameterValue(parameter, defaultValue, value);
        }

        /// <summary>
        /// Adds a default-valued entry for each library parameter that has no value yet, matching
        /// by reference, so a second call adds nothing. It throws if there is no library device.
        /// </summary>
        public void CreateAllOemParameters()
        {
            foreach (var oemParam in this.IODevice.OemParameters)
            {
                if (!this.OemParameterValues.Any(v => v.OemParameter == oemParam))
                {
                    this.AddNewOemParameterValue(oemParam, true, string.Empty);
                }
            }
        }

        public void RemoveAllOemParameters()
        {
            // Takes a snapshot first, because removing from the collection while enumerating it
            // would invalidate the enumeration.
            IList<IIsa5OemParameterValue> parameters = this.OemParameterValues.ToList();

            foreach (IIsa5OemParameterValue parameter in parameters)
            {
                this.OemParameterValues.Remove(parameter);
            }
        }
        #endregion

		#region IIsa5IODeviceInstance methods
		/// <summary>
		/// method allowing to create a simple i/o device instance
		/// </summary>
		public void CreateAllDirectVariables()
        {
            // Only simple devices get channels here; a composite gets them through its member
            // instances.
            if (!this.IODevice.IsSimple)
            {
                return;
            }

            // A member instance is addressed under its composite: the composite's Index is the
            // complex part, and the reference's Order is the device part. A standalone instance
            // uses its own Index. For example, composite 4, order 2, input Bool gives %IX4.2.0 for
            // channel 0.
            var complexDevice = this.GetParentIoDeviceInstance();
            if (complexDevice != null)
            {
                var complexDeviceInstanceReference = ((IIsa5ComplexInstanceListCollectionProvider)complexDevice).SimpleIoDeviceInstanceReferences
                    .FirstOrDefault(i => i.SimpleIoDeviceInstance == this);

                if (complexDeviceInstanceReference == null)
                {
                    throw new InvalidOperationException("SimpleIoDeviceInstanceReferences should contain current Simple I/O Device instance.");
                }

                this.CreateAllDirectVariables(complexDevice.Index, complexDeviceInstanceReference.Order);
            }
            else
            {
                this.CreateAllDirectVariables(this.Index);
            }
        }

		/// <summary>
		/// method allowing to create the direct variables of a standalone i/o device instance
		/// </summary>
		public void CreateAllDirectVariables(int simpleDeviceIndex)
        {
            // NB: this method is used to instantiate a simple(Sub) i/o device instance
            using (IDisposable suspendToken = Isa5Utility.QueryEditAndSuspend(this))
            {
                if (suspendToken == null)
                {
                    return;
                }

                // Starts at the current channel count, so existing channels are kept and only the
                // missing ones up to NbOfChannels are added. For example, 3 existing channels and
                // NbOfChannels 8 adds channels 3 to 7. Standalone addresses have no complex part:
                // input Bool at index 2 gives %IX2.3 for channel 3.
                for (int channelIndex = this.DirectVariables.Count; channelIndex < this.NbOfChannels; channelIndex++)
                {
                    string channelAddress;
                    string DRV_Name;
                    this.InitChannelName(this.IODevice.Direction, this.IODevice.DataType.StandardDataType, -1,
                                         simpleDeviceIndex, channelIndex, out channelAddress, out DRV_Name);
                    IAcfPartialDirectVariable varDrv = this.AddNewDirectVariable(channelAddress);
                    // Stores the channel index as both order and physical order, so reloads sort
                    // the channels the same way.
                    this.SetChannelParameters(varDrv, channelIndex);
                }
            }
        }

        // called when creating a complex i/o device instance
        public void CreateAllDirectVariables(int complexDeviceIndex, int simpleDeviceOrder)
        {
            using (IDisposable suspendToken = Isa5Utility.QueryEditAndSuspend(this))
            {
                if (suspendToken == null)
                {
                    return;
                }

                // Fills channels the same way as the standalone overload, but the addresses carry
                // the composite index. For example, output Word, composite 1, order 0, channel 2
                // gives %QW1.0.2.
                for (int channelIndex = this.DirectVariables.Count; channelIndex < this.NbOfChannels; channelIndex++)
                {
                    string channelAddress;
                    string DRV_Name;
                    this.InitChannelName(this.IODevice.Direction, this.IODevice.DataType.StandardDataType,
                                         complexDeviceIndex, simpleDeviceOrder, channelIndex,
                                         out channelAddress, out DRV_Name);
                    IAcfPartialDirectVariable varDrv = this.AddNewDirectVariable(channelAddress);
                    this.SetChannelParameters(varDrv, channelIndex);
                }
            }
        }

        /// <summary>
        /// Instances a library device. The device and index must be set before the instance joins
        /// the collection, because attaching the row to the resource validates both. Channels and
        /// OEM values are created after the Add, because variable creation goes through the parent
        /// resource. The add and both creations run while the collection's notification delay token
        /// is held.
        /// </summary>
        public void Init(Isa5ResourceIODeviceCollection ioDeviceInstances, IIsa5IODevice ioDevice, int index, int numberOfChannels)
        {
            IODevice = ioDevice;
            Index = index;
            NbOfChannels = numberOfChannels;

            // This generates I/O symbol variables
            Isa5ResourceIODeviceCollection @switch = (Isa5ResourceIODeviceCollection)ioDeviceInstances;
            using (@switch.CreateNotificationDelayToken())
            {
                ioDeviceInstances.Add(this);
                this.CreateAllDirectVariables();
                this.CreateAllOemParameters();
            }

            // Generates I/O devices
            this.CreateAllSubIoDeviceInstances();
        }

        /// <summary>
        /// Creates one member instance per board list of the device, in the same parent collection.
        /// Each member takes the composite's Index and the board's maximum channel count. The
        /// reference is added before the member creates its channels, so its
        /// GetParentIoDeviceInstance finds this composite and addresses its channels under it. Does
        /// nothing when the parent is not an instance collection provider.
        /// </summary>
        public void CreateAllSubIoDeviceInstances()
        {
            // the subioDevice is only in a compsite device (where physical is not null)
            //   and where it had been added to the list containing all physical devices
            var ioDeviceInstanceProvider = this.Parent as IIsa5IODeviceInstanceCollectionProvider;
            if (ioDeviceInstanceProvider == null)
            {
                return;
            }

            // this is correct that the simpleDevice is in the parent
            foreach (var boardList in this.IODevice.BoardLists)
            {
                // NB: The labels in this code refer to the old ZalveLia implementation
                // which instantiate first the io devices (I/O Symbols) and then the associated 
                // variables (DRV Symbols). Now, the standard is just the opposite and this code
                // is working in this latest state.

                // First create a physical instance
                var subDevice = (Isa5ResourceIODevice)ioDeviceInstanceProvider.CreateIoDeviceInstance();
                subDevice.IODevice = boardList.SimpleIODevice;
                subDevice.Index = this.Index;
                subDevice.NbOfChannels = boardList.SimpleIODevice.NbMaxChannel;

                // create the physical digital device and add reference into the composite digital device
                IIsa5ComplexInstanceList complexList = this.CreateSimpleIoDeviceInstanceReference();
                complexList.SimpleIoDeviceInstance = subDevice;
                this.SimpleIoDeviceInstanceReferences.Add(complexList);

                var colInstances = ioDeviceInstanceProvider.IoDeviceInstances as Isa5ResourceIODeviceCollection;
                Isa5ResourceIODeviceCollection @switch = (Isa5ResourceIODeviceCollection)colInstances;
                using (@switch.CreateNotificationDelayToken())
                {
                    // The member joins the parent collection before its channels are created,
                    // since its variables are created through that parent resource.
                    ioDeviceInstanceProvider.IoDeviceInstances.Add(subDevice);

                    // and virtual variables for this physical device
                    subDevice.CreateAllDirectVariables();
                    subDevice.CreateAllOemParameters();
                }
            }
        }

		public void RemoveAllDirectVariables()
        {
            // Takes a snapshot because RemoveDirectVariable changes the collection; each removal
            // also deletes the paired symbolic variable.
            IList<IAcfPartialDirectVariable> varDrvs = this.DirectVariables.ToList();

            foreach (IAcfPartialDirectVariable varDrv in varDrvs)
            {
                this.RemoveDirectVariable(varDrv);
            }
        }

        /// <summary>
        /// Moves the instance to a new index and readdresses its channels. Member instances are
        /// refused because their addresses follow the composite, and so are indexes outside 0 to
        /// 65535. The same index succeeds without edits, and a refused edit query returns false.
        /// </summary>
        public bool ChangeDeviceIndex(int newIndex)
        {
            /*
             * Checking input Parameters
             */
            if (this.IsMemberDevice)
            {
                return false;
            }

            if (newIndex < 0 || newIndex >  0xFFFF)
            {
                return false;
            }

            if (this.Index == newIndex)
            {
                return true;
            }

            /*
             * Process the change of index
             */
            using (IDisposable suspendToken = Isa5Utility.QueryEditAndSuspend(this))
            {
                if (suspendToken == null)
                {
                    return false;
                }

                // For a composite, each member's channels are readdressed under the new composite
                // index, using the member's position in the reference enumeration as the device
                // part. A simple device uses -1 and the new index.
                if (!this.IODevice.IsSimple)
                {
                    var simpleDevices =
                        this.SimpleIoDeviceInstanceReferences
                            .Select(reference => reference.SimpleIoDeviceInstance);

                    int subDeviceNumber = 0;
                    foreach (IIsa5IODeviceInstance simpleDevice in simpleDevices)
                    {
                        this.ChangeDeviceIndex(
                            newIndex,
                            subDeviceNumber++,
                            simpleDevice.IODevice.Direction,
                            simpleDevice.IODevice.DataType.StandardDataType,
                            ((IIsa5DirectVariableCollectionProvider)simpleDevice).DirectVariables);
                    }
                }
                else
                {
                    this.ChangeDeviceIndex(
                        -1,
                        newIndex,
                        this.IODevice.Direction,
                        this.IODevice.DataType.StandardDataType,
                        this.DirectVariables);
                }
                // Index is set only after readdressing, because the private overload rebuilds the
                // old addresses from the current Index.
                this.Index = newIndex;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds each channel's address in collection order, counting channels from 0. An
        /// unwired symbol gets the new address and the matching variable name directly. A wired
        /// complex member has the old address replaced inside its wiring text, and any other wired
        /// symbol has its wiring overwritten. Every Isa5DirectVariable also receives the new
        /// address as its complex wiring.
        /// </summary>
        private void ChangeDeviceIndex(
            int complexIndex,
            int newIndex,
            Isa5Direction direction,
            AcfStandardDataType dataType,
            IEnumerable<IAcfPartialDirectVariable> directVariables)
        {
            int channelIndex = 0;

            foreach (var directVariable in directVariables)
            {
                var ioSymbol = directVariable as IIsa5IOSymbol;

                string channelAddress;
                string variableName;
                // For example, input Bool, complexIndex -1, newIndex 7 and channel 2 give the
                // address %IX7.2 and the variable name _IO_IX7_2.
                this.InitChannelName(direction, dataType, complexIndex, newIndex, channelIndex, out channelAddress, out variableName);

                if (ioSymbol != null)
                {
                    var symVariable = ioSymbol.SymbolicVariable;
                    // The symbolic variable has to be a proxy whose remote object is a symbol,
                    // because the wiring lives on that remote symbol.
                    var remoteSymbol = (IIsa5Symbol)((IIsa5Proxy)symVariable).Remote;

                    if (!ioSymbol.IsWired)
                    {
                        // remote wiring has been lost, restore name in local variable
                        symVariable.Name = variableName;
                        remoteSymbol.Wiring = channelAddress;
                    }
                    else
                    {
                        #region calculate symbol old Virtual Address
                        if (ioSymbol.IsComplexMember)
                        {
                            // complex member of I/O device
                            if (complexIndex == -1)
                            {
                                // in this case "this" device is simple device
                                string oldchannelAddress;
                                string oldVariableName;
                                this.InitChannelName(
                                    direction, dataType, -1, this.Index, channelIndex, 
                                    out oldchannelAddress, out oldVariableName);
                                // The old address comes from the still-unchanged Index. For
                                // example, moving from 3 to 7 turns %IX3.0 into %IX7.0 within the
                                // wiring text for channel 0 of an input Bool.
                                remoteSymbol.Wiring = remoteSymbol.Wiring.Replace(oldchannelAddress, channelAddress);
                            }
                            else
                            {
                                string oldchannelAddress;
                                string oldVariableName;
                                this.InitChannelName(
                                    direction, dataType, this.Index, newIndex, channelIndex, 
                                    out oldchannelAddress, out oldVariableName);
                                // Here the old and new addresses differ only in the composite
                                // part. For example, %QW2.1.0 becomes %QW5.1.0 when the composite
                                // moves from 2 to 5.
                                remoteSymbol.Wiring = remoteSymbol.Wiring.Replace(oldchannelAddress, channelAddress);
                            }
                        }
                        else
                        {
                            remoteSymbol.Wiring = channelAddress;
                        }
                        #endregion
                    }
                }

                // update complex wiring
                if (directVariable is Isa5DirectVariable)
                {
                    ((Isa5DirectVariable)directVariable).ComplexWiring = channelAddress;
                }

                ++channelIndex;
            }
        }

        /// <summary>
        /// Removes channels from startChannelIndex to the end, only for simple devices and only
        /// when the start lies between 0 and NbOfChannels - 1. For example, 8 channels and a start
        /// of 5 removes channels 5, 6 and 7 and leaves NbOfChannels at 5. Each removal also deletes
        /// its symbolic variable.
        /// </summary>
        public bool RemoveDeviceChannels(int startChannelIndex)
        {
            if (!this.IODevice.IsSimple)
            {
                return false;
            }

            if (startChannelIndex < 0 || startChannelIndex > this.NbOfChannels-1)
            {
                return false;
            }

            using (IDisposable suspendToken = Isa5Utility.QueryEditAndSuspend(this))
            {
                if (suspendToken == null)
                {
                    return false;
                }

                // The snapshot keeps the positions stable while channels are removed.
                IAcfPartialDirectVariable[] variables = this.DirectVariables.ToArray();
                for (int index = startChannelIndex; index < variables.Length; index++)
                {
                    this.RemoveDirectVariable(variables[index]);
                }
                this.NbOfChannels = this.DirectVariables.Count;
            }
            return true;
        }

        /// <summary>
        /// Appends channels to a simple device. The start must equal the current channel count, and
        /// the total must not exceed the device maximum. For example, with 4 channels and a maximum
        /// of 8, start 4 with 2 channels adds channels 4 and 5, while start 3, or adding 5
        /// channels, returns false.
        /// </summary>
        public bool AddDeviceChannels(int startChannelIndex, int channelNumbers)
        {
            if (!this.IODevice.IsSimple)
            {
                return false;
            }

            // complexIndex and complexChildIndex indicate Complex IO Device
            //   Composite Device has not index
            //   Member Device has complexIndex = Composite Device index and complexChildIndex = its order
            //   Standalone Device has complexIndex = -1 and complexChildIndex = its Index
            int complexIndex = -1;
            int complexChildIndex = this.Index;

            // A member instance takes the composite's Index and its own reference Order as address
            // parts; a member whose composite cannot be found is refused.
            if (this.IsMemberDevice )
            {
                var parentInstance = this.GetParentIoDeviceInstance();
                if (parentInstance == null)
                {
                    return false;
                }

                complexIndex = parentInstance.Index;
                // FirstOrDefault gives 0 when no reference names this instance.
                int complexChildOrder = this.ComplexInstanceList.Where(inst => inst.SimpleIoDeviceInstance == this).Select(inst => inst.Order).FirstOrDefault();

                complexChildIndex = complexChildOrder;
            }

            if (startChannelIndex < 0 || this.NbOfChannels != startChannelIndex || this.IODevice.NbMaxChannel < (this.NbOfChannels + channelNumbers))
            {
                return false;
            }

            using (IDisposable suspendToken = Isa5Utility.QueryEditAndSuspend(this))
            {
                if (suspendToken == null)
                {
                    return false;
                }

                for (int channelIndex = startChannelIndex; channelIndex < startChannelIndex + channelNumbers; ++channelIndex)
                {
                    string channelAddress;
                    string DRV_Name;
                    this.InitChannelName(this.IODevice.Direction, this.IODevice.DataType.StandardDataType,
                                         complexIndex, complexChildIndex, channelIndex,
                                         out channelAddress, out DRV_Name);
                    IAcfPartialDirectVariable varDrv = this.AddNewDirectVariable(channelAddress);
                    this.SetChannelParameters(varDrv, channelIndex);
                }
                // The count is reset from the actual collection after the additions.
                this.NbOfChannels = this.DirectVariables.Count;
            }
            return true;
        }


        /// <summary>
        /// The channel index becomes both Order and PhysicalOrder; parts that are not I/O symbols
        /// are left as they are.
        /// </summary>
        private void SetChannelParameters(IAcfPartialDirectVariable varDrv, int channelIndex)
        {
            var varDrvVar = varDrv as IIsa5IOSymbol;
            if (varDrvVar != null)
            {
                varDrvVar.Order = channelIndex;
                varDrvVar.PhysicalOrder = channelIndex;
            }
        }

        /// <summary>
        /// This method will not be needed anymore if automatic code generation are added
        /// to the i/o device instance.
        /// </summary>
        internal void InitChannelName(
            Isa5Direction RefDirection, AcfStandardDataType DataType, 
            int ComplexDeviceIndex, int DeviceIndex, int ChannelIndex,
            out string channelAddress, out string DRV_Name)
        {
            channelAddress = "%";
            DRV_Name = "_IO_";

            switch (RefDirection)
            {
                case Isa5Direction.Input:
                    channelAddress += "I";
                    DRV_Name += "I";
                    break;
                case Isa5Direction.Output:
                    channelAddress += "Q";
                    DRV_Name += "Q";
                    break;
                default:
                    break;
            }

            // X for Bool; B for Byte, SInt, USInt; W for Word, Int, UInt; D for DWord, Dint,
            // UDInt, Time; L for LWord, Lint, ULInt, LTime; R, T, S and U for Real, T10Msec,
            // String and AnyEnum. Any other type adds no letter.
            switch (DataType) 
            {
                case AcfStandardDataType.Bool: //is a boolean
                    channelAddress += "X";
                    DRV_Name += "X";
                    break;
                case AcfStandardDataType.Byte: //is a byte
                    channelAddress += "B";
                    DRV_Name += "B";
                    break;
                case AcfStandardDataType.SInt: // Sint
                    channelAddress += "B";
                    DRV_Name += "B";
                    break;
                case AcfStandardDataType.USInt: // Usint
                    channelAddress += "B";
                    DRV_Name += "B";
                    break;
                case AcfStandardDataType.Word:
                    channelAddress += "W";
                    DRV_Name += "W";
                    break;
                case AcfStandardDataType.Int: // int is a word
                    channelAddress += "W";
                    DRV_Name += "W";
                    break;
                case AcfStandardDataType.UInt:
                    channelAddress += "W";
                    DRV_Name += "W";
                    break;
                case AcfStandardDataType.DWord:
                    channelAddress += "D";
                    DRV_Name += "D";
                    break;
                case AcfStandardDataType.Dint:
                    channelAddress += "D";
                    DRV_Name += "D";
                    break;
                case AcfStandardDataType.UDInt: 
                    channelAddress += "D";
                    DRV_Name += "D";
                    break;
                case AcfStandardDataType.Time:
                    channelAddress += "D";
                    DRV_Name += "D";
                    break;
                case AcfStandardDataType.LWord:
                    channelAddress += "L";
                    DRV_Name += "L";
                    break;
                case AcfStandardDataType.Lint:
                    channelAddress += "L";
                    DRV_Name += "L";
                    break;
                case AcfStandardDataType.ULInt:
                    channelAddress += "L";
                    DRV_Name += "L";
                    break;
                case AcfStandardDataType.LTime:
                    channelAddress += "L";
                    DRV_Name += "L";
                    break;
                case AcfStandardDataType.Real:
                    channelAddress += "R";
                    DRV_Name += "R";
                    break;
                case AcfStandardDataType.T10Msec:
                    channelAddress += "T";
                    DRV_Name += "T";
                    break;
                case AcfStandardDataType.String:
                    channelAddress += "S";
                    DRV_Name += "S";
                    break;
                case AcfStandardDataType.AnyEnum:
                    channelAddress += "U";
                    DRV_Name += "U";
                    break;
            }

            // A complex index of -1 marks a standalone device and leaves out the composite part.
            if (ComplexDeviceIndex != -1)
            {
                channelAddress += ComplexDeviceIndex;
                DRV_Name += ComplexDeviceIndex;
                channelAddress += ".";
                DRV_Name += "_";
            }
            channelAddress += DeviceIndex;
            DRV_Name += DeviceIndex.ToString().Replace(".", "_");
            channelAddress += ".";
            DRV_Name += "_";
            channelAddress += ChannelIndex;
            DRV_Name += ChannelIndex;
        }

        private IAcfCollection<IIsa5OemParameterValue> InitializeOemParameterValues()
        {
            // Built from the rows, then registered as a child element.
            this._oemParameterValues = new Isa5OemParameterValueCollection(this.GetInitialOemParameterValues());
            this.PostInitializeChild(this._oemParameterValues);
            return this._oemParameterValues;
        }

        private IEnumerable<IIsa5OemParameterValue> GetInitialOemParameterValues()
        {
            // A deleted or detached row has no parameter rows to load.
            if (this._row.RowState == DataRowState.Deleted || this._row.RowState == DataRowState.Detached)
            {
                return Enumerable.Empty<IIsa5OemParameterValue>();
            }

            var database = ((IIsa5DatabaseWrapper)this).GetDatabase();
            // The values are the non-deleted parameter rows whose parent row is this instance's
            // row, in table order.
            return database.Instance_of_Oem_parameters
                .Where(parameterRow => parameterRow.RowState != DataRowState.Deleted && parameterRow.Instance_of_deviceRow == this._row)
                .Select(parameterRow => parameterRow.GetWrapper());
        }

        #endregion

        #region IIsa5Ordered Members

        public int Order
        {
            get
            {
                lock (this.SyncRoot)
                {
                    // A null stored order reads as 0.
                    return this.OrderCore.GetValueOrDefault();
                }
            }

            set
            {
                // Guarded by the order edit feature rather than the general edit feature, and a
                // refusal drops the value silently. The row write and the deferred notice happen
                // under the lock; the wider property notification follows after it.
                if (!DemandFeature("SetAlias", Isa5ControlFeatures.EditResourceIODeviceOrder, AcfFeatureArgs.Empty))
                {
                    return;
                }

                lock (this.SyncRoot)
                {
                    this.SetOrder(value);
                }
                NotifyPropertiesChanged();
            }
        }

        #endregion

		#region IIsa5ComplexInstanceListCollectionProvider Members
		
		/// <summary>
		/// Extracts ComplexInstanceList from the database and puts in the collection
		/// </summary>
		/// <returns></returns>
		private IEnumerable<IIsa5ComplexInstanceList> GetComplexInstanceList()
        {
            // A deleted or detached row sees no references.
            if (this._row.RowState == DataRowState.Deleted || this._row.RowState == DataRowState.Detached)
            {
                return Enumerable.Empty<IIsa5ComplexInstanceList>();
            }

            ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();
            // Reads every non-deleted reference row in the database, not only this instance's,
            // sorted by Order; the callers filter the result.
            IEnumerable<IIsa5ComplexInstanceList> result =
            database.ComplexInstanceList
                .Where(row => row.RowState != DataRowState.Deleted)
                .OrderBy(row => row.GetWrapper().Order)
                .Select(row => row.GetWrapper());
            return result;
        }

        private IEnumerable<IIsa5ComplexInstanceList> ComplexInstanceList
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this._complexInstanceList ?? this.GetComplexInstanceList();
                }
            }
        }

        public IAcfCollection<IIsa5ComplexInstanceList> SimpleIoDeviceInstanceReferences
        {
            get
            {
                lock (this.SyncRoot)
                {
                    // Built once and kept for later reads.
                    return this.GetSimpleIoDeviceInstanceReferences();
                }
            }
        }

        public IIsa5ComplexInstanceList CreateSimpleIoDeviceInstanceReference()
        {
            // Creates a reference part; the caller sets its simple instance and adds it to
            // SimpleIoDeviceInstanceReferences.
            return (IIsa5ComplexInstanceList) this.CreatePart(typeof (IIsa5ComplexInstanceList));
        }

        private IAcfCollection<IIsa5ComplexInstanceList> InitializeSimpleIoDeviceInstanceReferences()
        {
            _simpleIoDeviceInstanceReferences = new Isa5IoDeviceInstanceReferenceCollection(GetInitialSimpleIoDeviceInstanceReferences());
            PostInitializeChild(_simpleIoDeviceInstanceReferences);

            return _simpleIoDeviceInstanceReferences;
        }

        private IAcfCollection<IIsa5ComplexInstanceList> GetSimpleIoDeviceInstanceReferences()
        {
            return _simpleIoDeviceInstanceReferences ?? InitializeSimpleIoDeviceInstanceReferences();
        }

        private IEnumerable<IIsa5ComplexInstanceList> GetInitialSimpleIoDeviceInstanceReferences()
        {
            // Keeps the reference rows whose composite reference equals this row's RefInstance.
            return this.ComplexInstanceList.Where(row => row.RefCpxInstance == _row.RefInstance);
        }

        /// <summary>
        /// Returns null and changes nothing; references are handled through
        /// SimpleIoDeviceInstanceReferences.
        /// </summary>
        [Obsolete]
        public IIsa5ComplexInstanceList CreateComplexInstanceList()
        {
            // This member has been replaced by 'SimpleIoDeviceInstanceReferences'
            return null;
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        [Obsolete]
        public void AddComplexInstanceList(IIsa5ComplexInstanceList isa5ComplexInstanceList)
        {
            // This member has been replaced by 'SimpleIoDeviceInstanceReferences'
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        [Obsolete]
        public void DeleteComplexInstanceList(int RefSpleInstance)
        {
            // This member has been replaced by 'SimpleIoDeviceInstanceReferences'
        }

        #endregion

        #region Event-Handling

        private void OnResourcePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only notifications whose sender is a variable are handled; other notifications from
            // the resource are ignored.
            if (sender is IIsa5Variable)
            {
                OnResourceVariablePropertyChanged((IIsa5Variable)sender, e);
            }
        }

        private void OnResourceVariablePropertyChanged(
            IIsa5Variable sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // If the channels were never loaded there is nothing to prune, and loading them just
            // for this is avoided.
            if (!this.IsDirectVariablesInitialized())
            {
                return;
            }

            // A variable losing its parent triggers removal of every channel that is a deleted
            // variable. The query is lazy, so each Any call re-evaluates the collection after the
            // previous removal, and the loop ends when no deleted channel is left.
            if (sender.Parent == null && e.PropertyName == "Parent")
            {
                IEnumerable<IAcfPartialDirectVariable> deletedVariables =
                    this.DirectVariables.Where(var => var is IIsa5Variable && ((IIsa5Variable)var).IsDeleted);
                while (deletedVariables.Any())
                {
                    this.DirectVariables.Remove(deletedVariables.Last());
                }
            }
        }
        #endregion

        public override string ToString()
        {
            // For example, a device whose full name is X at index 3 prints X:3.
            string text = this.IODevice.FullName + ":" + this.Index;
            return text;
        }
    }
}
