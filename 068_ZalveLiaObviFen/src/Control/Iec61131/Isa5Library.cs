/*
 * Keeps an in-memory project dataset as the library document's backing data, together with the
 * element collections, managers and event handlers that are built around it. The constructor hooks
 * the document's own list and property change events and leaves it locked. Status is read from the
 * first non-deleted project row, and reading the dataset goes through SyncRoot. Dispose tears
 * everything down in a fixed order: it disposes the element parts, unlocks, releases the managers,
 * raises the closed event once, and then detaches and nulls the fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.XPath;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.VsxBase.Shell;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Core.DistributedComponents;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.Workbench.Aam;
using ZalveLia.Workbench.Aam.Dependencies;


namespace ZalveLia.ObviFen.Control.Iec61131
{
	[System.ComponentModel.TypeDescriptionProvider(typeof (ComponentModel.TypeDescriptionProviderProxy))]
	public partial class Isa5Library
	: AcfLibrary,
	  IIsa5Library
	{
		private const string BREAKPOINTS_FILE_NAME = "Breakpoints.bin";

		private bool supportMonitoring;

		protected ProjectStructure _project;
		private IAcfCollection<IAcfDeviceInfo> _targets;
		private IAcfCollection<IAcfDefinedWord> _definedWords;
		private IAcfCollection<IAcfDeviceInfo> _deviceInfos;
		private IAcfCollection<IAcfDeviceNode> _deviceNodes;
		private IAcfCollection<IAcfConnectionInfo> _connectionInfos;
		private IAcfCollection<IAcfConnection> _connections;
		private IAcfCollection<IAcfNetwork> _networks;
		private IAcfCollection<IAcfNetworkInfo> _networkInfos;
		private IAcfCollection<IAcfDependency> _dependencies;
		private IAcfCollection<IAcfLibrary> _libraryOwners;
		private IAcfCollection<IAcfLibrary> _libraryDependencies;
		
		protected FileInfo _fileInfo;
		protected Isa5OnlineSessionManager onlineSessionManager;
		private IAcfEnvelope _innerEnvelope;
		private string _hintPath;
		/// <summary>
		/// Cached status that GetStatusCore overwrites on each call, either with InModification or
		/// with the value EvaluateStatus updates by reference.
		/// </summary>
		private AcfElementStatus _status = Isa5Element.DefaultStatus;
		protected IIsa5LibraryPortFactory LibraryPortFactory { get; set; }
		private Isa5ExpressionParser _expressionParser;

		private Isa5HelpLinkProvider _helpLinkProvider;
		private Collection<IAcfElement> _elementsToClean;
		private IServiceProvider _serviceProvider;
		AcfAssemblyModuleInfo _moduleInfo = new AcfAssemblyModuleInfo(System.Reflection.Assembly.GetAssembly(typeof(Isa5Library)));
		private readonly AcfCamProjectMenuCommandService _camProjectMenuCommandService = new AcfCamProjectMenuCommandService();
		private readonly Isa5TargetExecution _targetExecutionService = new Isa5TargetExecution();
		private AcfFeaturePermissionAccess _defaultFeaturePermissionAccessForLadderEnEno = AcfFeaturePermissionAccess.AllAccess;
		private Guid _isa5FeatureMatrixPrivateId = new Guid("F4A701D0-760C-4104-BB00-A36DAAA4404F");
		readonly Guid GuidLocalFeatureMatrix = new Guid("5E7BD3F8-6542-4D9D-B089-7E8623CD0B7D");
		IDictionary<string, Type> _linkedDocumentExtensions;
		private bool _anyPropertyOrListChanged;
		private string _lastEncryptedPassword = string.Empty;
		private Guid _guidId = Guid.Empty;
		readonly ZalveLia.ObviFen.ComponentModel.Isa5CollectionSync _deviceNodesAndConfigurationsSync = new ZalveLia.ObviFen.ComponentModel.Isa5CollectionSync();
		public readonly Guid Schema = ZalveLia.ObviFen.ProjectStructure.Schema;
		private FileStream _lockingToken = null;
		private bool _bSaveCalledRecursive = false;

		public Isa5FileSystemTombstoneQueue FileSystemTombstone { get; private set; }
		private AcfPartFactory _factory;
		private AcfSfcBreakpointManager _breakpointManager;
		private bool _isClosed;
		internal bool Locked;
		public bool RunningInUnitTestContext { get; set; }
		ZalveLia.Workbench.Aam.Dependencies.IWbDependencyTreeBuilder _dependencyBuilder;
		/// <summary>
		/// Handler fields for the document events. Dispose nulls only the saving, saved and closed
		/// handlers, so the password, changed and reloaded handlers stay attached after disposal.
		/// </summary>
		private EventHandler<AcfDocumentSavingEventArgs> _onSaving;
		private EventHandler<AcfDocumentSavedEventArgs> _onSaved;
		private EventHandler<EventArgs> _onLibraryClosed;
		private EventHandler _onPasswordChanging;
		private EventHandler _onPasswordChanged;
		private EventHandler _onDocumentChanged;
		private EventHandler _onDocumentReloaded;
		private bool _isPassageByRefMixedMode;
		
		/// <summary>
		/// Determines whether the document is deleting.
		/// </summary>
		/// <value>
		///   <c>true</c> if the document is deleting; otherwise, <c>false</c>.
		/// </value>
		internal bool IsDeleting { get; set; }
		/// <summary>
		/// The parameterless form passes a null host, so a service provider must be supplied later
		/// through SetServiceProvider before any service lookup.
		/// </summary>
		public Isa5Library() : this(null) { Locked = true; }
		/// <summary>
		/// The library subscribes to its own ListChanged and PropertyChanged events, so the
		/// instance keeps both handlers until it is disposed.
		/// </summary>
		public Isa5Library(IServiceProvider host)
		{
			_serviceProvider = host;
			FileSystemTombstone = new Isa5FileSystemTombstoneQueue();
			ListChanged += OnListChanged;
			PropertyChanged += OnPropertyChanged;
			Locked = true;
		}

		public void SetServiceProvider(IServiceProvider host)
		{
			_serviceProvider = host;
		}

		protected virtual void OnBeforeDebugLaunchCore() { }


		/// <summary>
		/// The element collections are disposed first. After that the library unlocks and releases
		/// the breakpoint, online session and project resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Isa5Element.DisposePart(_dataTypes);
				Isa5Element.DisposePart(_configurations);
				Isa5Element.DisposePart(_pous);
				Isa5Element.DisposePart(_targets);
				Isa5Element.DisposePart(_definedWords);
				Isa5Element.DisposePart(_deviceInfos);
				Isa5Element.DisposePart(_deviceNodes);
				Isa5Element.DisposePart(_connectionInfos);
				Isa5Element.DisposePart(_connections);
				Isa5Element.DisposePart(_networks);
				Isa5Element.DisposePart(_networkInfos);
				Isa5Element.DisposePart(_dependencies);
				Isa5Element.DisposePart(_targetExecutionService);
		        Isa5Element.DisposePart(_factory);
                
                this.Unlock();
				ReleaseBreakpointManager();
				ReleaseOnlineSessionManager();
				ReleaseProject();


				// IsClosed guards the closed notification, so a second Dispose call does not raise
				// it again.
				if (!IsClosed)
				{
					IsClosed = true;
					if (_onLibraryClosed != null)
					{
						_onLibraryClosed(this, new EventArgs());
					}
				}
				// Clears the database password held on DataAccess.DBConnection whenever the
				// library is disposed with disposing set to true.
				DataAccess.DBConnection._dataBasePassword = null;
			}

			// The unsubscribe and null steps run for both values of disposing. Each unsubscribe is
			// skipped when its collection is already null, so a repeated call passes through
			// without error.
			if (_configurations != null)
				UnsubscribeFromComponent(_configurations);

			if (_pous != null)
				UnsubscribeFromComponent(_pous);
			
			if (_dataTypes != null)
				UnsubscribeFromComponent(_dataTypes);

			_configurations = null;
			_pous = null;
			_dataTypes = null;
			_targets = null;
			_definedWords = null;
			_deviceInfos = null;
			_deviceNodes = null;
			_connectionInfos = null;
			_connections = null;
			_networks = null;
			_networkInfos = null;
			_dependencies = null;
			_factory = null;
			// The closed event is raised above before these handlers are dropped. Reversing the
			// order would silence every subscriber.
			_onSaved = null;
			_onSaving = null;
			_onLibraryClosed = null;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns null when no dataset is attached. Otherwise it skips rows marked Deleted and
		/// returns the first remaining project row.
		/// </summary>
		public ProjectStructure.ProjectRow GetProjectRow()
		{
			if (_project == null) return null;

			EnumerableRowCollection<ProjectStructure.ProjectRow> rows = from row in _project.Project
			                                                                                where row.RowState != DataRowState.Deleted
			                                                                                select row;

			// First throws InvalidOperationException when every project row is deleted, so callers
			// rely on at least one live row existing.
			ProjectStructure.ProjectRow projectRow = rows.First();
			return projectRow;
		}

		/// <summary>
		/// Reads the dataset reference under SyncRoot and returns it. The returned dataset itself
		/// is used outside the lock.
		/// </summary>
		internal ProjectStructure GetProject()
		{
			ProjectStructure projectStruct;
			lock (SyncRoot)
			{
				projectStruct = _project;
			}

			return projectStruct;
		}

		public void SaveMdbXml(string filePath)
		{
			_project.WriteXml(filePath);
		}

		public string HintPath
		{
			get { return _hintPath; }
			set { _hintPath = value; }
		}

		public IAcfEnvelope InnerEnvelope
		{
			get { return _innerEnvelope; }
			set { _innerEnvelope = value; }
		}

		internal void SetProject(ProjectStructure projectStructure)
		{
			_project = projectStructure;
		}

		protected override AcfElementStatus GetStatusCore()
		{
			// A closed document is treated like a missing project row, so GetProjectRow is never
			// queried after close.
			ProjectStructure.ProjectRow row = !IsClosed ? GetProjectRow() : null;

			if (row == null)
			{
				ZalveLia.ObviFen.Utilities.Isa5Logger.Logger.Info("Document is closed in GetStatusCore()");
				// Every call without a row, whether the document is closed or no project is set,
				// reports InModification and logs the same message.
				_status = AcfElementStatus.InModification;
			}
			else
			{
				// EvaluateStatus receives the live row and the parent and updates _status in place
				// through the ref argument.
				Isa5Element.EvaluateStatus(this, row, Parent, ref _status);
			}

			return _status;
		}

		protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
		{
			// When args is null or empty, it substitutes an argument that wraps this library, so
			// the feature check always has an element to evaluate.
			return Isa5Element.ProcessDemandFeature(featureId, AcfFeatureArgs.IsNullOrEmpty(args) ? new AcfElementFeatureArg(this) : args);
		}
	}
}
