/*
 * Opens an Isa5 project or library database, checks that it belongs to this library and matches
 * the expected schema version, and sets up feature permissions around it. LoadProject(FileInfo)
 * stores the file, then the private LoadProject tries to open the connection in three stages: no
 * password, the automatic password, then a prompt loop. It then checks the CamId and the database
 * version, upgrading an older database if allowed, fills a new ProjectStructure between two
 * virtual hooks, and only then replaces the current project. After that, InitFeatureMatrixStandard
 * and CustomizeFeatureMatrix run in that order. InitTargetInfoFeatureMatrix later writes
 * per-target permissions, using the ladder EN/ENO access cached by InitFeatureMatrixStandard. The
 * breakpoint manager is created on first use and released together with the project, and the
 * database password is held in the static DBConnection._dataBasePassword shared by every
 * connection.
 */
namespace ZalveLia.ObviFen.Control.Iec61131 {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.ComponentModel;
    using System.Linq;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Control.Network;
    using ZalveLia.Acf.Core;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.Authoring.Vsc;
    using ZalveLia.Acf.Core.Rights;
    using ZalveLia.Acf.Core.Rights.FeatureDefinition;
    using ZalveLia.Acf.Core.Shell;
    using ZalveLia.Acf.DeviceManagement;
    using ZalveLia.Acf.Fieldbus.Monitor;
    using ZalveLia.Acf.Internal;
    using ZalveLia.DotNet.Util;
    using ZalveLia.ObviFen.Build;
    using ZalveLia.ObviFen.ComponentModel;
    using ZalveLia.ObviFen.Control;
    using ZalveLia.ObviFen.Core.Authoring;
    using ZalveLia.ObviFen.Core.Rights;
    using ZalveLia.ObviFen.DataAccess;
    using ZalveLia.ObviFen.DeviceManagement;
    using ZalveLia.ObviFen.Dialogs;
    using ZalveLia.ObviFen.Globalization;
    using ZalveLia.ObviFen.Legacy;
    using ZalveLia.ObviFen.Utilities;
    using ZalveLia.Workbench.Wpf.Controls;

    /// <summary>
    /// Base class for Isa5 sources and libraries.
    /// </summary>
    /// <threadsafety static="false" instance="false"/>
    public partial class Isa5Library
        : AcfLibrary
        , IIsa5Library
        , IAcfConfigurationCollectionProvider
    {
        #region Feature matrix

        /// <summary>
        /// Sets machine-level defaults. It creates local WriteAccess and EnableCVT permissions when
        /// the machine-wide option does not allow them, caches the ladder EN/ENO access, and
        /// registers the retain-for-FB-instances feature as ReadOnly in the project matrix. When
        /// the feature matrix service is absent, it returns without changing anything, and the
        /// cached EN/ENO field keeps its earlier value.
        /// </summary>
        private void InitFeatureMatrixStandard() {
            IAcfFeatureMatrix featureMatrix = GetService(typeof (SAcfFeatureMatrix)) as IAcfFeatureMatrix;
            if (featureMatrix == null)
                return;

            IAcfGlobalFeatureMatrix globalFeatureMatrix = featureMatrix.GetGlobalFeatureMatrix();

            // Retro-compatibilité.
            // Ancienne option ReadWriteAccess permettait d'activer l'accès en écriture sur toutes les options de la machine. Elle est désormais remplacée par des options sur chaque target.
            // Les VSX utilisent encore cette option donc on s'assure de la conserver ici :
            IAcfFeaturePermission readWriteAccess = globalFeatureMatrix.New(globalFeatureMatrix.New(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "WriteAccess Enabled"), AcfFeaturePermissionAccess.ReadOnly);
            // The local permission is written only when the global option is missing or not
            // allowed. The FeatureWriteAccess setting then picks ReadWrite (true) or NoAccess
            // (false) on the local matrix identified by GuidLocalFeatureMatrix. When the global
            // option is allowed, the local matrix is left as it is.
            if (readWriteAccess == null || !readWriteAccess.IsAllowed()) {
                IAcfLocalFeatureMatrix iec3rdLocalFeatureMatrix = globalFeatureMatrix.GetLocalFeatureMatrix(globalFeatureMatrix.New(GuidLocalFeatureMatrix));
                IAcfId idEnableWriteAccess = iec3rdLocalFeatureMatrix.New(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "WriteAccess Enabled");
                IAcfFeaturePermission enableWriteAccess = iec3rdLocalFeatureMatrix.New(idEnableWriteAccess);
                enableWriteAccess.FeaturePermissionAccess = Isa5Settings.Current.FeatureWriteAccess ? AcfFeaturePermissionAccess.ReadWrite : AcfFeaturePermissionAccess.NoAccess;
            }

            IAcfFeaturePermission enableCVT = globalFeatureMatrix.New(globalFeatureMatrix.New(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "EnableCVT"), AcfFeaturePermissionAccess.ReadOnly);
            // Same pattern as the write access block, keyed by "EnableCVT" and driven by
            // FeatureEnableCVT; the local variable named enableWriteAccess here holds the CVT
            // permission.
            if (enableCVT == null || !enableCVT.IsAllowed()) {
                IAcfLocalFeatureMatrix iec3rdLocalFeatureMatrix = globalFeatureMatrix.GetLocalFeatureMatrix(globalFeatureMatrix.New(GuidLocalFeatureMatrix));
                IAcfId idEnableCVT = iec3rdLocalFeatureMatrix.New(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "EnableCVT");
                IAcfFeaturePermission enableWriteAccess = iec3rdLocalFeatureMatrix.New(idEnableCVT);
                enableWriteAccess.FeaturePermissionAccess = Isa5Settings.Current.FeatureEnableCVT ? AcfFeaturePermissionAccess.ReadWrite : AcfFeaturePermissionAccess.NoAccess;
            }

            // The nullable setting gives three outcomes: unset gives AllAccess, true gives
            // ReadWrite, false gives NoAccess. InitTargetInfoFeatureMatrix applies this field to
            // every Isa5 target, so the value it writes is whatever the last run of this method
            // left here.
            if (!Isa5Settings.Current.FeatureShowLadderUserEnableInputEnableOutput.HasValue) {
                _defaultFeaturePermissionAccessForLadderEnEno = AcfFeaturePermissionAccess.AllAccess;
            } else {
                if (Isa5Settings.Current.FeatureShowLadderUserEnableInputEnableOutput.Value) {
                    _defaultFeaturePermissionAccessForLadderEnEno = AcfFeaturePermissionAccess.ReadWrite;
                } else {
                    _defaultFeaturePermissionAccessForLadderEnEno = AcfFeaturePermissionAccess.NoAccess;
                }
            }

            // The project matrix is keyed by this library's CamId, and its private local matrix is
            // identified by _isa5FeatureMatrixPrivateId; CustomizeFeatureMatrix looks up the same
            // pair.
            IAcfGlobalFeatureMatrix projectFeatureMatrix = featureMatrix.GetGlobalFeatureMatrix(CamId);
            IAcfLocalFeatureMatrix localFeatureMatrix = projectFeatureMatrix.GetLocalFeatureMatrix(projectFeatureMatrix.New(_isa5FeatureMatrixPrivateId));
            IAcfId featureId = localFeatureMatrix.New(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "Support Retain For FB instances");
            // Registers the feature as ReadOnly. LoadProject calls CustomizeFeatureMatrix right
            // after this, and its base implementation calls New on the same id with ReadWrite.
            localFeatureMatrix.New(featureId, AcfFeaturePermissionAccess.ReadOnly);
        }

        /// <summary>
        /// Gets called to perform project specific customize of feature matrix.
        /// </summary>
        protected virtual void CustomizeFeatureMatrix() {
            // Virtual hook, run by LoadProject after InitFeatureMatrixStandard. An override that
            // does not call the base skips the ReadWrite registration below and keeps the ReadOnly
            // one made by the standard step.
            IAcfFeatureMatrix featureMatrix = GetService(typeof (SAcfFeatureMatrix)) as IAcfFeatureMatrix;
            if (featureMatrix == null)
                return;

            // WARNING: I can't find the SupportRetainForFbInstances anywhere else in the code, that is why I am setting it Allowed here.
            IAcfGlobalFeatureMatrix projectFeatureMatrix = featureMatrix.GetGlobalFeatureMatrix(CamId);
            IAcfLocalFeatureMatrix localFeatureMatrix = projectFeatureMatrix.GetLocalFeatureMatrix(projectFeatureMatrix.New(_isa5FeatureMatrixPrivateId));
            IAcfId featureId = localFeatureMatrix.New(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "Support Retain For FB instances");
            localFeatureMatrix.New(featureId, AcfFeaturePermissionAccess.ReadWrite);
        }

        /// <summary>
        /// Called to init the feature matrix depending on the target capabilities.
        /// </summary>
        /// <param name="deviceInfos">Device infos of the targets in the workspace.</param>
        protected void InitTargetInfoFeatureMatrix(IEnumerable<IAcfDeviceInfo> deviceInfos) {
            // Applies target capabilities to each Isa5 target's own feature matrix. Machine and
            // project options are read once before the loop, and the resulting access values are
            // then combined with each target's supported features. It does nothing when the
            // feature matrix service is absent.
            IAcfFeatureMatrix featureMatrix = GetService(typeof (SAcfFeatureMatrix)) as IAcfFeatureMatrix;
            if (featureMatrix == null)
                return;

            // Both start at ReadWrite and are only lowered by the machine option and the project
            // option checked below. ReadWrite in either one means no restriction entry is written
            // for that column.
            AcfFeaturePermissionAccess columnAccess = AcfFeaturePermissionAccess.ReadWrite;
            AcfFeaturePermissionAccess transitionPriorityEditAccess = AcfFeaturePermissionAccess.ReadWrite;
            IAcfGlobalFeatureMatrix machineFeatureMatrix = featureMatrix.GetGlobalFeatureMatrix();
            IAcfGlobalFeatureMatrix projectFeatureMatrix = featureMatrix.GetGlobalFeatureMatrix(CamId);
            {
                // These produce the feature names "IsRetained Column" and "TextRetainFlags
                // Column"; the ids built from them are registered under CamId, not under the VSX
                // package guid.
                string columnFeatureName = string.Format("{0} Column", "IsRetained");
                string textTextRetainFlags  = string.Format("{0} Column", "TextRetainFlags");
                IAcfId idColumnFeature = machineFeatureMatrix.New(CamId, columnFeatureName);
                IAcfId idUserAddressColumnFeature = machineFeatureMatrix.New(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "UserAddress Column");
                IAcfId idSupportRetainForFbInstances = machineFeatureMatrix.New(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "Support Retain For FB instances");

                IAcfId idShowSfcTransitionPriorityFeature = machineFeatureMatrix.New(FeatureDefinitionIec61131.guidFeatureDefinitionIec61131, "Show Sfc Transition Priority");
                // columnAccess takes the machine permission's AllowedPermissionAccess only when
                // the machine matrix already holds the UserAddress option. Otherwise it stays
                // ReadWrite, and no UserAddress entry is written for any target.
                if (machineFeatureMatrix.ContainsKey(idUserAddressColumnFeature)) {
                    // When machine has the 'UserAddress Column' option, we respect the 'UserAddress' software option.
                    IAcfFeaturePermission permissionUserAdress = machineFeatureMatrix.New(idUserAddressColumnFeature, AcfFeaturePermissionAccess.AllAccess);
                    if (permissionUserAdress != null) {
                        columnAccess = permissionUserAdress.AllowedPermissionAccess;
                    }
                }

                // When the project matrix holds the retain-for-FB-instances feature and it is not
                // allowed, transitionPriorityEditAccess drops to NoAccess. Despite its name, this
                // variable controls the TextRetainFlags column below.
                if (projectFeatureMatrix.ContainsKey(idSupportRetainForFbInstances)) {
                    IAcfFeaturePermission permissionSupportRetain = projectFeatureMatrix.New(idSupportRetainForFbInstances, AcfFeaturePermissionAccess.AllAccess);
                    if (permissionSupportRetain != null && !permissionSupportRetain.IsAllowed()) {
                        transitionPriorityEditAccess = AcfFeaturePermissionAccess.NoAccess;
                    }
                }

                // Device infos that are not IIsa5Target are skipped. Each target gets its own
                // global matrix, keyed by this library's Id and the device Id, with the same
                // private local matrix id.
                foreach (IAcfDeviceInfo deviceInfo in deviceInfos) {
                    IIsa5Target isa5Target = deviceInfo as IIsa5Target;
                    if (isa5Target != null) {
                        IAcfGlobalFeatureMatrix featureMatrixTarget = featureMatrix.GetGlobalFeatureMatrix(Id, deviceInfo.Id);
                        IAcfLocalFeatureMatrix localFeatureMatrix = featureMatrixTarget.GetLocalFeatureMatrix(featureMatrixTarget.New(_isa5FeatureMatrixPrivateId));

                        // Targets that support Retentive get AllAccess on the IsRetained column;
                        // others get NoAccess. This value also feeds the TextRetainFlags decision
                        // below.
                        AcfFeaturePermissionAccess targetAccess = isa5Target.IsFeatureSupported(Isa5TargetFeatureDefinition.Retentive) ? AcfFeaturePermissionAccess.AllAccess : AcfFeaturePermissionAccess.NoAccess;
                        AddFeature(localFeatureMatrix, idColumnFeature, targetAccess);
                        {
                            // Not allowed by sotware feature.
                            if (columnAccess != AcfFeaturePermissionAccess.ReadWrite) {
                                // Runs only when the machine option restricts the column. The id
                                // is rebuilt under CamId and stored back into the variable used on
                                // later iterations, then written with columnAccess; for example, a
                                // ReadOnly machine option gives each target a ReadOnly
                                // "UserAddress Column" entry.
                                idUserAddressColumnFeature = machineFeatureMatrix.New(CamId, "UserAddress Column");
                                AddFeature(localFeatureMatrix, idUserAddressColumnFeature, columnAccess);
                            }
                        }

                        // TextRetainFlags is restricted when the retain option is off or the
                        // target lacks Retentive. If both allow it, no entry is written.
                        if ((transitionPriorityEditAccess != AcfFeaturePermissionAccess.ReadWrite) || (targetAccess == AcfFeaturePermissionAccess.NoAccess)) {
                            // Not supported by sotware feature or target.
                            AcfFeaturePermissionAccess minAccess = (AcfFeaturePermissionAccess) Math.Min((int) transitionPriorityEditAccess, (int) targetAccess);
                            IAcfId idTextRetainFlagsFeature = machineFeatureMatrix.New(CamId, textTextRetainFlags);
                            AddFeature(localFeatureMatrix, idTextRetainFlagsFeature, minAccess);
                        }

                        // SFC transition priority visibility follows the target alone: AllAccess
                        // when the target supports SfcTransitionPriorities, otherwise NoAccess.
                        AcfFeaturePermissionAccess transitionPriorityAccess = isa5Target.IsFeatureSupported(Isa5TargetFeatureDefinition.SfcTransitionPriorities) ? AcfFeaturePermissionAccess.AllAccess : AcfFeaturePermissionAccess.NoAccess;
                        AddFeature(localFeatureMatrix, idShowSfcTransitionPriorityFeature, transitionPriorityAccess);

                        // Every Isa5 target gets the same EN/ENO access, taken from the field
                        // cached by InitFeatureMatrixStandard.
                        IAcfId idUserInputUserOutput = machineFeatureMatrix.New(FeatureDefinitionIec61131.guidFeatureDefinitionIec61131, "Show Ladder User EN ENO");
                        AddFeature(localFeatureMatrix, idUserInputUserOutput, _defaultFeaturePermissionAccessForLadderEnEno);
                    }
                }
            }
        }

        /// <summary>
        /// Reuses an existing entry when the local matrix already holds the id, otherwise creates
        /// one, then overwrites its access. Returns whether an entry was obtained; the callers here
        /// ignore the result.
        /// </summary>
        private static bool AddFeature(IAcfLocalFeatureMatrix localFeatureMatrix, IAcfId id, AcfFeaturePermissionAccess access) {
            IAcfFeaturePermission feature = localFeatureMatrix.ContainsKey(id) ? localFeatureMatrix[id] : localFeatureMatrix.New(id);
            if (feature != null) {
                feature.FeaturePermissionAccess = access;
            }

            return feature != null;
        }
        #endregion Feature matrix

        #region Private methods

        /// <summary>
        /// The breakpoint manager is released first; then the project's wrapper is reset, the
        /// project cleared and disposed, and the field nulled. LoadProject calls this only after
        /// the new project has been filled, so a failed load leaves the current project loaded.
        /// </summary>
        private void ReleaseProject() {
            ReleaseBreakpointManager();

            if (_project != null) {
                _project.ResetWrapper();
                _project.Clear();
                _project.Dispose();
                _project = null;
            }
        }

        /// <summary>
        /// Calls saveBreakpoints before disposing, then nulls the field, so calling it again does
        /// nothing.
        /// </summary>
        private void ReleaseBreakpointManager() {
            if (_breakpointManager != null) {
                saveBreakpoints();
                _breakpointManager.Dispose();
                _breakpointManager = null;
            }
        }

        /// <summary>
        /// Disposes and nulls the online session manager; with a null field it does nothing.
        /// </summary>
        private void ReleaseOnlineSessionManager() {
            if (onlineSessionManager != null) {
                onlineSessionManager.Dispose();
                onlineSessionManager = null;
            }
        }

        /// <summary>
        /// Returns the existing manager, or creates and loads one through initBreakpointManager on
        /// first use. ReleaseBreakpointManager nulls the field, so the next call creates a fresh
        /// manager.
        /// </summary>
        private AcfBreakpointManager getBreakpointManager() {
            AcfBreakpointManager breakpointManager = _breakpointManager;
            if (breakpointManager == null) {
                breakpointManager = initBreakpointManager();
            }

            return breakpointManager;
        }

        /// <summary>
        /// The breakpoint file sits in the project file's directory under BREAKPOINTS_FILE_NAME.
        /// The result is null when no project file is set or it has no directory; otherwise a
        /// FileInfo is returned whether or not the file exists.
        /// </summary>
        private FileInfo makeBreakpointFile() {
            FileInfo file = null;
            if (_fileInfo != null && _fileInfo.Directory != null) {
                file = new FileInfo(Path.Combine(_fileInfo.Directory.FullName, BREAKPOINTS_FILE_NAME));
            }

            return file;
        }

        private void saveBreakpoints() {
        }

        /// <summary>
        /// Creates an AcfSfcBreakpointManager bound to this library and loads breakpoints when a
        /// file path can be built. An existing manager is returned as it is, without reloading.
        /// </summary>
        private AcfBreakpointManager initBreakpointManager() {
            if (_breakpointManager == null) {
                _breakpointManager = new  AcfSfcBreakpointManager(this);
                FileInfo file = makeBreakpointFile();
                if (file != null) {
                    _breakpointManager.Load(file);
                }
            }

            return _breakpointManager;
        }
        #endregion Private methods

        #region Public methods

        /// <summary>
        /// Gets a value determining whether a project has been loaded.
        /// </summary>
        public bool IsProjectLoaded { get { return GetProject() != null; } }

        /// <summary>
        /// Loads a project with its file name.
        /// </summary>
        /// <param name="projectFile">File that specifies a project.</param>
        protected void LoadProject(FileInfo projectFile) {
            // _fileInfo must be set before the private LoadProject runs, because that method reads
            // it to open the connection, title the password dialog, check read-only status and
            // reopen after an upgrade.
            _fileInfo = projectFile;

            LoadProject();
            // Any exception from the private LoadProject, such as a canceled password prompt or a
            // version mismatch, propagates from here before either feature matrix step runs.
            InitFeatureMatrixStandard(); // Standard customization for feature matrix is made first.
            CustomizeFeatureMatrix(); // Then project specific customization for feature matrix.

            // Captured after loading, because SetAutomaticPasswordIfRequired may have just changed
            // Password to an empty string.
            _lastEncryptedPassword = Password;
        }

        /// <summary>
        /// Allows subclasses to patch the dataset before it gets filled by ProjectConnection.Fill.
        /// </summary>
        /// <param name="conn">Connection that will be used to fill the object.</param>
        protected virtual void PatchBeforeFilling(DBConnection conn) { }

        /// <summary>
        /// Allows subclasses to patch the dataset after it gets filled by ProjectConnection.Fill.
        /// </summary>
        /// <param name="conn">Connection that was used to fill the object.</param>
        /// <param name="project">Object that was filled with connection's <see cref="DBConnection.Fill"/> method.</param>
        protected virtual void PatchAfterFilling(DBConnection conn, ProjectStructure project) { }

        /// <summary>
        /// Builds and fills a fresh ProjectStructure and installs it only once every check has
        /// passed. hasToIncrement records whether the database was upgraded, so the project can be
        /// cleaned after installation.
        /// </summary>
        private void LoadProject() {
            bool hasToIncrement = false;
            ProjectStructure project = new ProjectStructure();
            project.AddCustomColumns();

            ProjectDBConnection connection = null;
            try {
                // The password is static and shared by every DBConnection, so it is reset to null
                // before the first attempt, and each later attempt sets it before constructing a
                // connection.
                DBConnection._dataBasePassword = null;
                connection = new ProjectDBConnection(_fileInfo);
            } catch (System.Data.OleDb.OleDbException) {
                // Specific case for migrated v1.0 libraries or projects
                // Password received in argument doesn't match the one in the database
                // Check if there's an automatic password
                if (!string.IsNullOrEmpty(Isa5PasswordEncryption.AutomaticPassword)) {
                    // Second attempt, with the automatic password. If it also fails, both the
                    // connection and the shared password are reset to null, so the prompt loop
                    // below takes over.
                    try {
                        DBConnection._dataBasePassword = Isa5PasswordEncryption.AutomaticPassword; // If the automatic password is decrypted
                        connection = new ProjectDBConnection(_fileInfo);
                    } catch (System.Data.OleDb.OleDbException) {
                        connection = null;
                        DBConnection._dataBasePassword = null;
                    }
                }

                if (connection == null) {
                    Isa5PasswordDialog dialog;
                    var isFirstCall = true;
                    do {
                        // Display the Enter-Password dialog
                        dialog = new Isa5PasswordDialog() {
                            Topmost = true, 
                            WindowStartupLocation = WindowStartupLocation.CenterScreen, 
                            Title = string.Format(ZalveLia.ObviFen.Globalization.Password.ValidatePasswordTitleFormat, _fileInfo.Directory == null ? _fileInfo.Name : _fileInfo.Directory.Name)
                        };
                        dialog.Settings.Mode = PasswordModes.OpeningProject;
                        // The wrong-password message appears from the second pass onward, when the
                        // previous attempt left Locked set to true.
                        if (!isFirstCall && Locked) {
                            dialog.Settings.WrongPasswordMessage = ZalveLia.ObviFen.Globalization.Password.WrongPassword;
                            dialog.Settings.IsShowingWrongPasswordMessage = true;
                            dialog.Settings.IsShowingMessage = false;
                        }

                        // Check dialog result
                        if (dialog.ShowDialog() == true && dialog.Settings.Result == PasswordResult.Ok) {
                            try {
                                DBConnection._dataBasePassword = dialog.Settings.Password;
                                connection = new ProjectDBConnection(_fileInfo);
                                Locked = false;
                            } catch (System.Data.OleDb.OleDbException) {
                                Locked = true;
                            }
                        }

                        // The loop repeats while Locked is set and the user chose Ok. It ends when
                        // a connection opens (Locked becomes false) or when the dialog returns any
                        // other result.
                        isFirstCall = false;
                    } while (Locked && dialog.Settings.Result == PasswordResult.Ok);

                    // A Cancel result becomes Isa5PasswordPromptCanceledByUserException, which
                    // leaves LoadProject before the project or feature matrix is touched.
                    if (dialog.Settings.Result == PasswordResult.Cancel) {
                        throw new Isa5PasswordPromptCanceledByUserException();
                    }
                }
            }

            // The stored CamId must equal this library's CamId, ignoring case. When no CamId is
            // stored, the file is accepted only if this library's CamId serializes the same as
            // Isa5Info.Cam5Id. Any mismatch throws a plain Exception before filling.
            var camIdString = TryReadProjectCamId(project, connection);
            if (!string.IsNullOrEmpty(camIdString)) {
                if (!camIdString.Equals(CamId.Serialize(), StringComparison.OrdinalIgnoreCase)) {
                    throw new Exception();
                }
            } else {
                // We are reading a 3.1 library, which didn't use to store the CamId in the database.
                if(!CamId.Serialize().Equals(Isa5Info.Cam5Id.Serialize(), StringComparison.OrdinalIgnoreCase)) {
                    throw new Exception();
                }
            }

            // This may close, upgrade and reopen the database. It returns true only after an
            // upgrade, which later triggers Clean.
            hasToIncrement = VerifyProjectDatabaseVersion(connection, project, true);
            try {
                // Any exception from the hook or from Fill is logged at Info level and rethrown as
                // a non-recoverable AcfInvalidDataException with CurrentVersion "0".
                PatchBeforeFilling(connection);
                if (connection != null) connection.Fill(project);
            } catch(Exception ex) {
                Isa5Logger.Logger.Info("Unhandled exception occurred during the filling of the dataset.", ex);
                throw new AcfInvalidDataException(ZalveLia.ObviFen.Globalization.Authoring.ProjectDataCorrupted, ex) {
                    CanRecover = false,
                    CurrentVersion = "0",
                    ExpectedVersion = "05.30.27",
                };
            }
            // PatchAfterFilling is outside the try block, so its exceptions propagate unwrapped,
            // and the connection is closed only after it returns.
            PatchAfterFilling(connection, project);
            if (connection != null) connection.Close();

            // Releasing the old project here, after the new one is filled, means every failure
            // above leaves the previously loaded project untouched.
            ReleaseProject();

            SetProject(project);
            project.Site = GetService(typeof(IAcfShell)) as ISite;
            project.SetWrapper(this);

            _isClosed = false;
            // The handler is attached after the new project is installed and marked open.
            Dependencies.CollectionChanged += DependenciesCollectionChanged;

            // If needed, open the project and change its version.
            if (hasToIncrement) {
                // After a schema upgrade, the project is cleaned with CleanFiles set.
                Clean(new Isa5CleanOptions() { CleanFiles = true }, null);
            }

            // The password is written into the MDB file only when there is no automatic password,
            // the library type is Library, and a password is known. Given the first condition,
            // that password can only have come from the prompt.
            if (string.IsNullOrEmpty(Isa5PasswordEncryption.AutomaticPassword) && LibraryType == (int)ZalveLia.ObviFen.DataImport.Xml.XProject.ProjectType.Library && DBConnection._dataBasePassword != null) {
                // Update the MDB file with the password
                Isa5Mdb.SetPasswordOnMdb(GetFileSystemPath(AcfFileSystemBindingKind.Native).ToString(), DBConnection._dataBasePassword, string.Empty);
            }

            // Runs last, so the password on the MDB has already been written before Password is
            // adjusted.
            SetAutomaticPasswordIfRequired();

        }

        /// <summary>
        /// Turns a null or empty Password into string.Empty only when an automatic password exists;
        /// otherwise Password is left unchanged.
        /// </summary>
        private void SetAutomaticPasswordIfRequired()
        {
            if (string.IsNullOrEmpty(Password) && !string.IsNullOrEmpty(Isa5PasswordEncryption.AutomaticPassword))
            {
                // The name must be the same, but the content is empty
                Password = string.Empty;
            }
        }

        /// <summary>
        /// Compares the stored version ordinally with "05.30.27". Equal versions return false,
        /// newer ones throw, and older ones are upgraded when allowed. With fixed-width zero-padded
        /// fields, ordinal order matches numeric order: "05.30.26" sorts lower and "05.31.00" sorts
        /// higher.
        /// </summary>
        private bool VerifyProjectDatabaseVersion(DBConnection databaseConnection, ProjectStructure projectStructure, bool updateIfNeeded) {
            bool incrementRequired = false;

            var sVersion = TryReadProjectVersion(projectStructure, databaseConnection);
            // A null version, meaning there is no Project row or the DBVersion column is null, is
            // treated as corrupted data.
            if (sVersion == null) {
                throw new AcfInvalidDataException(ZalveLia.ObviFen.Globalization.Authoring.ProjectDataCorrupted) {
                    CanRecover = false,
                    CurrentVersion = "0",
                    ExpectedVersion = "05.30.27",
                };
            }
            int versionResult = string.CompareOrdinal(sVersion, "05.30.27");
            // A newer database cannot be opened. The message is formatted with the found version
            // and the expected version "05.30.27".
            if (versionResult > 0) {
                // The library version is too advanced, you can't open it.
                string messageFormat = ZalveLia.ObviFen.Globalization.Authoring.ProjectDataTooEarly + Environment.NewLine + Environment.NewLine + 
                                       ZalveLia.ObviFen.Globalization.Authoring.ProjectDatabaseVersion + Environment.NewLine + 
                                       ZalveLia.ObviFen.Globalization.Authoring.ProjectDatabaseManager;
                var message = string.Format(messageFormat, sVersion, "05.30.27");
                throw new AcfInvalidDataException(message) {
                    CanRecover = false,
                    CurrentVersion = sVersion,
                    ExpectedVersion = "05.30.27",
                };
            } else 
            if (versionResult < 0) {
                // No upgrade is possible when the file is read-only, VBPatch is not valid, or this
                // is the re-check after an upgrade (updateIfNeeded false). That last case makes an
                // upgrade that stops short of "05.30.27" throw instead of looping.
                if (_fileInfo.IsReadOnly || !VBPatch.IsValid || !updateIfNeeded) {
                    // This library is too old, and you can't update it.
                    throw new AcfInvalidDataException(ZalveLia.ObviFen.Globalization.Authoring.ProjectDataTooOld) {
                        CanRecover = false,
                        CurrentVersion = sVersion,
                        ExpectedVersion = "05.30.27",
                    };
                }

                // This library is too old, we ask the user if he wants to update it.
                var messageBoxAnswer = System.Windows.Forms.DialogResult.OK;
                // The answer defaults to OK, so in unit tests, or with the prompt setting off, the
                // upgrade goes ahead without asking.
                if (!RunningInUnitTestContext && Isa5Settings.Current.PromptToUpdateProjectDatabase) {
                    // The user can chose to remember his choice.
                    var messageBoxMessage = string.Format(ZalveLia.ObviFen.Globalization.Control.MsgBoxMessageDatabaseVersionOlderThanExpected, sVersion, "05.30.27");
                    var messageBoxTitle = ZalveLia.ObviFen.Globalization.Control.MsgBoxTitleDatabaseVersionOlderThanExpected;
                    messageBoxAnswer = System.Windows.Forms.MessageBox.Show(messageBoxMessage, messageBoxTitle, System.Windows.Forms.MessageBoxButtons.OKCancel);
                }
               
                // The connection is closed before UpdateProject patches the database file,
                // reopened on _fileInfo, and re-verified once with updateIfNeeded false.
                if (messageBoxAnswer == System.Windows.Forms.DialogResult.OK) {
                    // We close the DB to patch it with VB.
                    databaseConnection.Close();
                    UpdateProject();
                    // We reopen the DB.
                    databaseConnection.Open(_fileInfo);
                    VerifyProjectDatabaseVersion(databaseConnection, projectStructure, false);
                    incrementRequired = true;
                } else { // The user cancelled the update of the project.
                    throw new AcfInvalidDataException(ZalveLia.ObviFen.Globalization.Authoring.ProjectDataTooOld) {
                        CanRecover = false,
                        CurrentVersion = sVersion,
                        ExpectedVersion = "05.30.27",
                    };
                }
            }

            return incrementRequired;
        }

        /// <summary>
        /// Before Fill, the dataset has no Project rows, so the CamId is read straight from the
        /// database. After Fill, it comes from the first row, with null when that column is null.
        /// </summary>
        private static String TryReadProjectCamId(ProjectStructure project, DBConnection connection) {
            if (project.Project.Count == 0) {
                return ReadProjectCamId(connection);
            } else {
                if (project.Project[0].IsCamIdNull()) {
                    return null;
                } else {
                    return project.Project[0].CamId;
                }
            }
        }

        /// <summary>
        /// An OleDbException from the query is swallowed and gives null, which LoadProject treats
        /// as a database without a stored CamId. A DBNull result becomes an empty string through
        /// ToString, which is handled the same way.
        /// </summary>
        private static String ReadProjectCamId(DBConnection connection) {
            using (var command = new System.Data.OleDb.OleDbCommand("SELECT CamId FROM Project", connection.Mdb)) {
                object result = null;
                try {
                    result = command.ExecuteScalar();
                } catch (System.Data.OleDb.OleDbException) {
                    // Old Schemas where DBVersion was written in a 1 column table called CamProjectKey.
                }

                return result == null ? null : result.ToString();
            }
        }
        /// <summary>
        /// Same two-step lookup as TryReadProjectCamId, for DBVersion. With no rows filled, the
        /// value is read directly from the database.
        /// </summary>
        private static String TryReadProjectVersion(ProjectStructure project, DBConnection connection) {
            if (project.Project.Count == 0) {
                return ReadProjectVersion(connection);
            } else {
                if (project.Project[0].IsDBVersionNull()) {
                    return null;
                } else {
                    return project.Project[0].DBVersion;
                }
            }
        }

        /// <summary>
        /// Unlike ReadProjectCamId, OleDbException is not caught here, so a failing query
        /// propagates to the caller. A DBNull value comes back as an empty string rather than null,
        /// so it passes the null check in VerifyProjectDatabaseVersion.
        /// </summary>
        internal static string ReadProjectVersion(DBConnection connection) {
            using (var command = new System.Data.OleDb.OleDbCommand("SELECT DBVersion FROM Project", connection.Mdb)) {
                object result = command.ExecuteScalar();
                return result == null ? null : result.ToString();
            }
        }
        #endregion Public methods
    }
}
