using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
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
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.ObviFen.DataImport.Xml;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Dialogs;
using ZalveLia.ObviFen.Legacy;
using ZalveLia.Workbench.Wpf.Controls;
using static ZalveLia.ObviFen.ProjectStructure;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    /// <summary>
    /// Wraps one ConfigurationsRow of the project DataSet: a device (controller) of the project,
    /// with its target (Info), its resources and its connections to the networks. Its folder is
    /// the configuration's name under the library's folder. Attaching to a library adds the row
    /// to the Configurations table, detaching deletes it.
    /// </summary>
    [TypeDescriptionProvider(typeof(TypeDescriptionProviderProxy))]
    [TypeConverter(typeof(ZalveLia.ObviFen.ComponentModel.TypeConverters.ConcreteElementTypeConverter))]
    public class Isa5Configuration : AcfConfiguration, IIsa5Configuration, IAcfConnectionCollectionProvider,
        IAcfFileSystemBound, IAcfOnlineInfo, IIsa5DatabaseWrapper, IIsa5SuspendablePasswordProvider, IIsa5Cleanable
    {
        /// <summary>
        /// The online behaviours a configuration row stores (Configurations.OnlineBehavior); the
        /// values are those of <see cref="AcfOnlineBehavior"/>.
        /// </summary>
        public enum Isa5OnlineBehavior
        {
            Always = AcfOnlineBehavior.Always,
            SetupOnly = AcfOnlineBehavior.Design,
            DebugOnly = AcfOnlineBehavior.DebugOnly,
            SimulateOnly = AcfOnlineBehavior.SimulateOnly,
        }

        private ConfigurationsRow _row;
        private AcfElementStatus _status = Isa5Element.DefaultStatus;
        private IAcfCollection<IAcfConnection> _connections;
        private IIsa5FailoverVariables _failover;
        private Guid _guidId = Guid.Empty;
        private string _originalName;
        private AcfOnlineStatus _onlineStatus = AcfOnlineStatus.Unknown;
        private bool _locked = true;
        private bool _targetLocked = true;
        private EventHandler _targetPasswordChanging;
        private EventHandler _targetPasswordChanged;
        private EventHandler _passwordChanging;
        private EventHandler _passwordChanged;

        #region Row

        internal void SetRow(ConfigurationsRow row)
        {
            lock (SyncRoot)
            {
                _row = row;
                _originalName = row == null || row.IsNameNull() ? null : row.Name;
            }
        }

        internal ConfigurationsRow GetRow()
        {
            return _row;
        }

        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (SyncRoot)
            {
                return (ProjectStructure)_row.Table.DataSet;
            }
        }

        #endregion

        #region Element

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Isa5Element.DisposePart(_connections);
                _connections = null;
            }
            base.Dispose(disposing);
        }

        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            return Isa5Element.ProcessDemandFeature(featureId, AcfFeatureArgs.IsNullOrEmpty(args) ? new AcfElementFeatureArg(this) : args);
        }

        protected override AcfElementStatus GetStatusCore()
        {
            _status = Isa5Element.FollowParentDenyAccesses(this, ref _status);
            return Isa5RowWrapper.UpdateStatus(_row, ref _status);
        }

        protected override AcfPersistId CreateIdCore()
        {
            return _row.PersistId;
        }

        protected override string GetNameCore()
        {
            return _row == null || _row.IsNameNull() ? string.Empty : _row.Name;
        }

        protected override void SetNameCore(string newName)
        {
            _row.Name = newName;
        }

        /// <summary>
        /// The name the configuration's folder has on disk: the name when it was loaded.
        /// </summary>
        public string OriginalName
        {
            get { return _originalName ?? Name; }
        }

        protected override string GetCommentCore()
        {
            return _row == null || _row.IsSingleTextLineNull() ? string.Empty : _row.SingleTextLine;
        }

        protected override void SetCommentCore(string comment)
        {
            _row.SingleTextLine = comment;
        }

        public string Documentation
        {
            get { return _row == null || _row.IsCommentNull() ? string.Empty : _row.Comment; }
            set
            {
                if (Documentation == value) return;
                if (!DemandFeature("SetDocumentation", AcfFeatures.EditDevice, AcfFeatureArgs.Empty)) return;
                NotifyPropertyChanging("Documentation");
                _row.Comment = value;
                NotifyPropertyChanged("Documentation");
            }
        }

        /// <summary>
        /// Attaching adds the row (still detached after its creation) to the library's
        /// Configurations table; detaching deletes it.
        /// </summary>
        protected override void SetParentCore(IAcfElement newParent)
        {
            if (newParent == Parent)
                return;

            if (newParent == null)
            {
                if (_row.RowState != DataRowState.Detached && _row.RowState != DataRowState.Deleted)
                    _row.Delete();
                if (Parent != null)
                    Isa5RowWrapper.UpdateDeletedStatus(ref _status);
            }
            else
            {
                if (_row.RowState == DataRowState.Detached)
                {
                    var library = newParent.GetThreadElements<Isa5Library>().FirstOrDefault();
                    if (library != null && _row.ProjectRow == null)
                        _row.ProjectRow = library.GetProjectRow();
                    ((IIsa5DatabaseWrapper)this).GetDatabase().Configurations.AddConfigurationsRow(_row);
                }

                // A configuration pasted with a GUID already used in the library gets a new one.
                if (_guidId != Guid.Empty && !Isa5SymbolicElementValidator.IsGuidUnique(_guidId, this, newParent.GetThreadElements<Isa5Library>().FirstOrDefault()))
                    ElementGuid = Guid.NewGuid();
            }

            base.SetParentCore(newParent);
        }

        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            return base.GetCollectionsCore().Concat(new IAcfCollection[] { GetConnections() });
        }

        public override IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            return new Isa5SymbolicElementTable(this);
        }

        protected override IAcfValidator CreateValidatorCore()
        {
            return new Isa5ConfigurationValidator();
        }

        public IIsa5Library Library
        {
            get { return this.GetThreadElements<IIsa5Library>().FirstOrDefault(); }
        }

        public IAcfCollection InitializeOuterCollectionIfNecessary()
        {
            lock (SyncRoot)
            {
                return ((Isa5Library)_row.GetOwner().GetWrapper()).InitializeConfigurationsIfNecessary();
            }
        }

        /// <summary>
        /// Lets the resources point again to the data types that match predicate.
        /// </summary>
        public void UpdateDataTypeReferences(Predicate<IAcfDataType> predicate)
        {
            foreach (var resource in Resources.OfType<IIsa5TypedElementCollectionProvider>())
                resource.UpdateDataTypeReferences(predicate);
        }

        public Guid ElementGuid
        {
            get
            {
                if (_row == null)
                    return _guidId;
                // Reading gives the row a GUID when it has none yet, so later reads agree.
                if (_row.IsGUIDNull() || _row.GUID == Guid.Empty)
                    _row.GUID = Guid.NewGuid();
                _guidId = _row.GUID;
                return _row.GUID;
            }
            set
            {
                // Ignored when detached or when another element of the library has the GUID.
                if (_row == null || !Isa5SymbolicElementValidator.IsGuidUnique(value, this, Library))
                    return;
                _guidId = value;
                _row.GUID = value;
            }
        }

        /// <summary>
        /// The position among the library's configurations.
        /// </summary>
        public int Order
        {
            get { return _row.Order; }
            set { _row.Order = value; }
        }

        #endregion

        #region Resources

        protected override IAcfCollection<IAcfResource> CreateInitialResources()
        {
            return new Isa5ResourceCollection(GetInitialResources());
        }

        private IEnumerable<IAcfResource> GetInitialResources()
        {
            if (_row == null || _row.RowState == DataRowState.Detached)
                return Enumerable.Empty<IAcfResource>();

            return ((IIsa5DatabaseWrapper)this).GetDatabase().Resources
                .Where(row => row.RowState != DataRowState.Deleted && row.ConfigurationsRow == _row)
                .Select(row => (IAcfResource)row.GetWrapper());
        }

        /// <summary>
        /// A configuration holds no variables of its own; those of a device are in its resources.
        /// </summary>
        protected override IAcfCollection<IAcfVariable> CreateInitialVariables()
        {
            return new Isa5VariableCollection(Enumerable.Empty<IAcfVariable>());
        }

        public IAcfCollection<IAcfResource> InitializeResourcesIfNecessary()
        {
            return Resources;
        }

        #endregion

        #region Target

        /// <summary>
        /// The target (device type) of this configuration. A new target makes the resources check
        /// their target parameter values, unless SkipTargetValidation is set.
        /// </summary>
        public IAcfDeviceInfo Info
        {
            get
            {
                lock (SyncRoot)
                {
                    return _row == null || _row.TargetRow == null ? null : _row.TargetRow.GetWrapper();
                }
            }
            set
            {
                var target = value as Isa5Target;
                if (target == null || ReferenceEquals(Info, target))
                    return;
                if (!DemandFeature("SetInfo", AcfFeatures.EditDevice, AcfFeatureArgs.Empty))
                    return;

                NotifyPropertyChanging("Info");
                _row.TargetRow = target.GetRow();
                NotifyPropertyChanged("Info");

                if (SkipTargetValidation)
                    return;
                foreach (var resource in Resources.OfType<Isa5Resource>())
                    resource.ValidateResourceTargetParameterValues(target, null);
            }
        }

        /// <summary>
        /// While set, a new target does not make the resources check their parameter values (an
        /// import sets them itself).
        /// </summary>
        public bool SkipTargetValidation { get; set; }

        public bool IsEnhancedTarget
        {
            get { return _row != null && !_row.IsIsEnhancedTargetNull() && _row.IsEnhancedTarget; }
            set { _row.IsEnhancedTarget = value; }
        }

        public bool IsEnhanced
        {
            get { return _row != null && !_row.IsIsEnhancedNull() && _row.IsEnhanced; }
            set { _row.IsEnhanced = value; }
        }

        public bool SupportIEC61850
        {
            get { return _row != null && !_row.IsSupportIEC61850Null() && _row.SupportIEC61850; }
            set
            {
                if (SupportIEC61850 == value) return;
                if (!DemandFeature("SetSupportIEC61850", AcfFeatures.EditDevice, AcfFeatureArgs.Empty)) return;
                NotifyPropertyChanging("SupportIEC61850");
                _row.SupportIEC61850 = value;
                NotifyPropertyChanged("SupportIEC61850");
            }
        }

        public IIsa5FailoverVariables Failover
        {
            get { return _failover ?? (_failover = new Isa5FailoverVariables(this)); }
        }

        public FileSystemInfo GetFileSystemPath(AcfFileSystemBindingKind bindingKind)
        {
            var library = Parent as IAcfFileSystemBound ?? this.GetThreadElements<Isa5Library>().FirstOrDefault();
            if (library == null)
                return null;
            // Sources are still on disk under the name the configuration was loaded with.
            var name = bindingKind == AcfFileSystemBindingKind.Source || bindingKind == AcfFileSystemBindingKind.Sources
                ? OriginalName : Name;
            var libraryPath = library.GetFileSystemPath(bindingKind);
            var directory = libraryPath is DirectoryInfo || libraryPath == null
                ? (libraryPath == null ? null : libraryPath.FullName)
                : Path.GetDirectoryName(libraryPath.FullName);
            return new DirectoryInfo(directory == null ? name : Path.Combine(directory, name));
        }

        #endregion

        #region Online

        public AcfOnlineBehavior OnlineBehavior
        {
            get { return _row == null || _row.IsOnlineBehaviorNull() ? (AcfOnlineBehavior)Isa5OnlineBehavior.SetupOnly : (AcfOnlineBehavior)_row.OnlineBehavior; }
            set
            {
                if (OnlineBehavior == value) return;
                if (!DemandFeature("SetOnlineBehavior", AcfFeatures.EditDevice, AcfFeatureArgs.Empty)) return;
                NotifyPropertyChanging("OnlineBehavior");
                _row.OnlineBehavior = (int)value;
                NotifyPropertyChanged("OnlineBehavior");
            }
        }

        /// <summary>
        /// The online state of the controller, as the session manager last saw it.
        /// </summary>
        public new AcfOnlineStatus Status
        {
            get { return _onlineStatus; }
            set
            {
                if (_onlineStatus == value) return;
                NotifyPropertyChanging("Status");
                _onlineStatus = value;
                NotifyPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Set once the routing table went to the controller in this session.
        /// </summary>
        public bool IsRoutingTableDownloaded { get; set; }

        private Isa5OnlineSessionManager OnlineSessionManager
        {
            get
            {
                var library = Library;
                return library == null ? null : library.OnlineSessionManager as Isa5OnlineSessionManager;
            }
        }

        #endregion

        #region Connections

        public IAcfCollection<IAcfConnection> Connections
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetConnections();
                }
            }
        }

        private IAcfCollection<IAcfConnection> GetConnections()
        {
            if (_connections == null)
            {
                _connections = new Isa5ConnectionCollection(GetInitialConnections());
                PostInitializeChild(_connections);
            }
            return _connections;
        }

        private IEnumerable<IAcfConnection> GetInitialConnections()
        {
            if (_row == null || _row.RowState == DataRowState.Detached)
                return Enumerable.Empty<IAcfConnection>();

            return ((IIsa5DatabaseWrapper)this).GetDatabase().Connections
                .Where(row => row.RowState != DataRowState.Deleted && row.RefConfiguration == _row.RefConfiguration)
                .Select(row => (IAcfConnection)row.GetWrapper());
        }

        public IAcfConnection CreateConnection(IAcfDeviceNode deviceNode)
        {
            var connection = (Isa5Connection)CreatePart(typeof(IAcfConnection));
            connection.SetConfigurationSilence(this);
            return connection;
        }

        /// <summary>
        /// Brings Connections in line with the Connections rows of this configuration.
        /// </summary>
        public void UpdateConnections()
        {
            lock (((IAcfPart)Connections).SyncRoot)
            {
                foreach (var connection in GetInitialConnections().Except(GetConnections()).ToList())
                    Connections.Add(connection);
                foreach (var connection in GetConnections().Except(GetInitialConnections()).ToList())
                    Connections.Remove(connection);
            }
        }

        #endregion

        #region Configuration password

        /// <summary>
        /// The stored (encrypted) password; setting takes the plain one.
        /// </summary>
        public string Password
        {
            get { return _row == null || _row.IsPasswordNull() ? string.Empty : _row.Password; }
            set
            {
                var encrypted = Isa5PasswordEncryption.EncryptPassword((value ?? string.Empty).ToCharArray());
                if (Password.Equals(encrypted)) return;
                if (!DemandFeature("SetPassword", AcfFeatures.EditDevice, AcfFeatureArgs.Empty)) return;
                _row.Password = encrypted;
            }
        }

        public bool IsPasswordProtected
        {
            get
            {
                if (string.IsNullOrEmpty(Password))
                    return false;
                return string.IsNullOrEmpty(Isa5PasswordEncryption.AutomaticPassword)
                       || Password != Isa5PasswordEncryption.EncryptPassword(Isa5PasswordEncryption.AutomaticPassword.ToCharArray());
            }
        }

        public bool IsLocked
        {
            get { return IsPasswordProtected && _locked; }
            internal set { _locked = value; }
        }

        public bool IsPasswordSuspended { get; set; }

        /// <summary>
        /// Sets or changes the configuration's password through the dialog; a wrong old password
        /// asks again.
        /// </summary>
        public void ChangePassword()
        {
            Isa5PasswordDialog dialog;
            bool firstRun = true;
            bool wrongOldPassword;
            do
            {
                wrongOldPassword = false;
                dialog = new Isa5PasswordDialog
                {
                    Topmost = true,
                    WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen,
                };
                dialog.Settings.Mode = IsPasswordProtected ? PasswordModes.Change : PasswordModes.Set;
                dialog.Title = string.Format(IsPasswordProtected ? ZalveLia.ObviFen.Globalization.Password.ChangePasswordTitleFormat : ZalveLia.ObviFen.Globalization.Password.SetPasswordTitleFormat,
                    Isa5Settings.Current.ShowFullNameInPasswordDialogTitle ? FullName : Name);
                if (!firstRun)
                {
                    dialog.Settings.WrongPasswordMessage = ZalveLia.ObviFen.Globalization.Password.WrongPassword;
                    dialog.Settings.IsShowingWrongPasswordMessage = true;
                }
                if (dialog.ShowDialog() == true && dialog.Settings.Result == PasswordResult.OK)
                {
                    if (!IsPasswordProtected || Isa5PasswordEncryption.DecryptPassword(Password.ToCharArray()).Equals(dialog.Settings.OldPassword))
                    {
                        if (_passwordChanging != null)
                            _passwordChanging(this, EventArgs.Empty);
                        _locked = false;
                        Password = dialog.Settings.Password;
                        if (_passwordChanged != null)
                            _passwordChanged(this, EventArgs.Empty);
                    }
                    else
                    {
                        _locked = true;
                        wrongOldPassword = true;
                    }
                }
                firstRun = false;
            } while (wrongOldPassword && dialog.Settings.Result == PasswordResult.OK);
        }

        /// <summary>
        /// Asks for the configuration's password until it is right or the dialog is cancelled
        /// (which throws <see cref="Isa5PasswordPromptCanceledByUserException"/>).
        /// </summary>
        public void ValidatePassword()
        {
            if (IsPasswordSuspended || !IsLocked)
                return;

            Isa5PasswordDialog dialog;
            bool firstRun = true;
            do
            {
                dialog = new Isa5PasswordDialog
                {
                    Topmost = true,
                    WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen,
                    Title = string.Format(ZalveLia.ObviFen.Globalization.Password.ValidatePasswordTitleFormat, Isa5Settings.Current.ShowFullNameInPasswordDialogTitle ? FullName : Name),
                };
                dialog.Settings.Mode = PasswordModes.Validate;
                if (!firstRun)
                {
                    dialog.Settings.WrongPasswordMessage = ZalveLia.ObviFen.Globalization.Password.WrongPassword;
                    dialog.Settings.IsShowingWrongPasswordMessage = true;
                    dialog.Settings.IsShowingMessage = false;
                }
                if (dialog.ShowDialog() == true && dialog.Settings.Result == PasswordResult.OK)
                    _locked = !Password.Equals(Isa5PasswordEncryption.EncryptPassword(dialog.Settings.Password.ToCharArray()));
                firstRun = false;
            } while (IsLocked && dialog.Settings.Result == PasswordResult.OK);

            if (dialog.Settings.Result == PasswordResult.Cancel)
                throw new Isa5PasswordPromptCanceledByUserException();
        }

        public event EventHandler PasswordChanging
        {
            add { _passwordChanging += value; }
            remove { _passwordChanging -= value; }
        }

        public event EventHandler PasswordChanged
        {
            add { _passwordChanged += value; }
            remove { _passwordChanged -= value; }
        }

        #endregion

        #region Target password

        /// <summary>
        /// Asks the controller (through the library's online session manager).
        /// </summary>
        public bool IsTargetPasswordProtected
        {
            get
            {
                var manager = OnlineSessionManager;
                return manager != null && manager.IsPasswordProtected(this);
            }
        }

        public bool IsTargetLocked
        {
            get { return _targetLocked && IsTargetPasswordProtected; }
        }

        /// <summary>
        /// Asks for the controller's password until it is right or the dialog is cancelled
        /// (which throws <see cref="Isa5PasswordPromptCanceledByUserException"/>).
        /// </summary>
        public void ValidateTargetPassword()
        {
            if (IsPasswordSuspended || !IsTargetLocked)
                return;

            var manager = OnlineSessionManager;
            Isa5PasswordDialog dialog;
            bool firstRun = true;
            do
            {
                dialog = new Isa5PasswordDialog
                {
                    Topmost = true,
                    WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen,
                    Title = string.Format(ZalveLia.ObviFen.Globalization.Password.ValidatePasswordTitleFormat, Isa5Settings.Current.ShowFullNameInPasswordDialogTitle ? FullName : Name),
                };
                dialog.Settings.Mode = PasswordModes.Validate;
                if (!firstRun)
                {
                    dialog.Settings.WrongPasswordMessage = ZalveLia.ObviFen.Globalization.Password.WrongPassword;
                    dialog.Settings.IsShowingWrongPasswordMessage = true;
                    dialog.Settings.IsShowingMessage = false;
                }
                if (dialog.ShowDialog() == true && dialog.Settings.Result == PasswordResult.OK)
                    _targetLocked = !manager.ValidateTargetPassword(this, dialog.Settings.Password);
                firstRun = false;
            } while (_targetLocked && dialog.Settings.Result == PasswordResult.OK);

            if (dialog.Settings.Result == PasswordResult.Cancel)
                throw new Isa5PasswordPromptCanceledByUserException();
        }

        /// <summary>
        /// Sets or changes the controller's password through the dialog; a wrong old password
        /// asks again.
        /// </summary>
        public void ChangeTargetPassword()
        {
            var manager = OnlineSessionManager;
            if (manager == null)
                return;

            Isa5PasswordDialog dialog;
            bool changed = false;
            bool firstRun = true;
            do
            {
                bool isProtected = IsTargetPasswordProtected;
                dialog = new Isa5PasswordDialog
                {
                    Topmost = true,
                    WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen,
                };
                dialog.Settings.Mode = isProtected ? PasswordModes.Change : PasswordModes.Set;
                dialog.Title = string.Format(isProtected ? ZalveLia.ObviFen.Globalization.Password.ChangePasswordTitleFormat : ZalveLia.ObviFen.Globalization.Password.SetPasswordTitleFormat,
                    Isa5Settings.Current.ShowFullNameInPasswordDialogTitle ? FullName : Name);
                if (!firstRun)
                {
                    dialog.Settings.WrongPasswordMessage = ZalveLia.ObviFen.Globalization.Password.WrongPassword;
                    dialog.Settings.IsShowingWrongPasswordMessage = true;
                }
                if (dialog.ShowDialog() == true && dialog.Settings.Result == PasswordResult.OK)
                {
                    if (_targetPasswordChanging != null)
                        _targetPasswordChanging(this, EventArgs.Empty);
                    changed = manager.ChangePassword(this, dialog.Settings.OldPassword ?? string.Empty, dialog.Settings.Password);
                    if (changed)
                    {
                        _targetLocked = false;
                        if (_targetPasswordChanged != null)
                            _targetPasswordChanged(this, EventArgs.Empty);
                    }
                }
                firstRun = false;
            } while (!changed && dialog.Settings.Result == PasswordResult.OK);
        }

        public event EventHandler TargetPasswordChanging
        {
            add { _targetPasswordChanging += value; }
            remove { _targetPasswordChanging -= value; }
        }

        public event EventHandler TargetPasswordChanged
        {
            add { _targetPasswordChanged += value; }
            remove { _targetPasswordChanged -= value; }
        }

        #endregion

        #region Clean

        /// <summary>
        /// Cleans the outputs of the configuration's resources, each reporting its own result.
        /// </summary>
        public void Clean(Isa5CleanOptions cleanOptions, ICollection<Isa5CleanResult> cleanResults = null)
        {
            if (!this.IsInProjectHierarchy() || string.IsNullOrEmpty(Name))
                return;

            if (cleanResults != null)
                cleanResults.Add(new Isa5CleanResult(FullName));

            foreach (var resource in Resources.OfType<IIsa5Cleanable>())
                resource.Clean(cleanOptions, cleanResults);
        }

        #endregion

        #region Serialization

        public override string FileDefaultExtension
        {
            get { return ".isaxml"; }
        }

        public override string FileDefaultName
        {
            get { return Name; }
        }

        /// <summary>
        /// Writes the configuration as XML to options.FilePath (a folder gets Name.isaxml).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031")]
        public override void Serialize(IAcfCorePortArguments options)
        {
            string filePath = options.FilePath;
            if (string.IsNullOrEmpty(filePath))
                filePath = Path.Combine(GetFileSystemPath(AcfFileSystemBindingKind.Active).FullName, FileDefaultName + FileDefaultExtension);
            else if (string.IsNullOrEmpty(Path.GetExtension(filePath)))
                filePath = Path.Combine(filePath, FileDefaultName + FileDefaultExtension);

            var directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            var exportOptions = new ExportOptions(filePath, options);
            try
            {
                var xConfiguration = new XConfiguration();
                xConfiguration.Export(this, exportOptions);
                var xmlDoc = new XDocument();
                xmlDoc.Add(xConfiguration.Element);
                xmlDoc.Save(filePath);
            }
            catch (Exception e)
            {
                var shell = (IAcfUIShell)GetService(typeof(SAcfUIShell));
                shell.ReportError(string.Empty, e, GetType(), string.Empty);
                exportOptions.WriteException(e);
            }
        }

        /// <summary>
        /// Reads the configuration from the XML file options.FilePath; a missing or empty file is
        /// reported in the messages.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031")]
        public override void Deserialize(IAcfCorePortArguments options)
        {
            var importOptions = new ImportOptions(options.FilePath, options);
            try
            {
                if (!File.Exists(options.FilePath) || new FileInfo(options.FilePath).Length == 0)
                {
                    importOptions.MissingFiles.Add(options.FilePath);
                    importOptions.Messages.Add(string.Format("Missing File : {0}", options.FilePath));
                    return;
                }
                var xConfiguration = new XConfiguration { Element = XDocument.Load(options.FilePath).Root };
                xConfiguration.Import(this, importOptions);
            }
            catch (Exception e)
            {
                var shell = (IAcfUIShell)((IServiceProvider)AcfShell.Shell).GetService(typeof(SAcfUIShell));
                shell.ReportError(string.Empty, e, GetType(), string.Empty);
                importOptions.WriteException(e);
            }
        }

        #endregion
    }
}
