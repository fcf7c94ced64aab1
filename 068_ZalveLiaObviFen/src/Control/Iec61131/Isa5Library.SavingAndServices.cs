/*
 * Reads project metadata from the project database, saves the project and its password, and
 * answers service lookups for the library. The static readers run single-column queries against
 * the Project table and turn database or connection-state errors into null. Saving commits
 * tombstones, raises the saving event, re-keys the database file when the encrypted password
 * differs from the one last applied, writes pending dataset changes, then saves breakpoints and
 * raises the saved event. The password lives encrypted in the single project row, and setting it
 * also re-keys the file for LibraryType 0. Service requests are matched by type, with several
 * services created on first use and cached in fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.DataImport;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.VsxBase.Project;
using ZalveLia.Acf.VsxBase.Shell;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.ObviFen.CrossReference;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Core.DistributedComponents;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.ObviFen.DataAccess;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Legacy;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.ObviFen.Viewpoints;
using ZalveLia.Workbench.Aam.Dependencies;
using Microsoft.VisualStudio.Shell.Interop;
using FieldbusOnlineSessionManagerManager = ZalveLia.Acf.Fieldbus.Monitor.IAcfOnlineSessionManager;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    /// <summary>
    /// Represents a library to contain collection
    /// </summary>
    public partial class Isa5Library : AcfLibrary, IIsa5Library, IAcfDefinedWordCollectionProvider,
        IAcfDeviceManagementLibrary, IAcfNetworkInfoCollectionProvider, IAcfNetworkCollectionProvider,
        IAcfConnectionInfoCollectionProvider, IAcfConnectionCollectionProvider,
        IAcfDeviceInfoCollectionProvider, IAcfDeviceNodeCollectionProvider,
        IAcfOnlineInfo, IAcfDependencyCollectionProvider,
        IIsa5ReservedWordFinder,
        IIsa5Cleanable, IIsa5TypedElementCollectionProvider, IAcfSharedLibraryIndicator, IAcfVscInfo, IAcfVscInfoProvider, IAcfQueryEditPart,
        IAcfLibraryReferenceInfoProvider,
        IIsa5SuspendablePasswordProvider
    {
        /// <summary>
        /// Reads the project version.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns>System.String.</returns>
        public static string TryReadProjectVersion(DBConnection connection)
        {
            // OleDbException (for example a missing table or column) and InvalidOperationException
            // (for example a connection that is not open) both become null, so callers only need a
            // null test.
            try
            {
                using (OleDbCommand cmd = new OleDbCommand(@"SELECT DBVersion FROM Project", connection.Mdb))
                {
                    object dbVersion = cmd.ExecuteScalar();
                    // ExecuteScalar gives the first column of the first row, or null when there is
                    // no row; a DBNull value goes through ToString and yields an empty string, not
                    // null.
                    return dbVersion != null ? dbVersion.ToString() : null;
                }
            }
            catch (OleDbException)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }

        }

        /// <summary>
        /// Reads the project status.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns>System.Nullable&lt;System.Int32&gt;.</returns>
        public static int? TryReadProjectStatus(DBConnection connection)
        {
            // The -1 start value means any caught failure leaves count different from 1, so the
            // method falls through to return null.
            int count = -1;
            try
            {
                using (OleDbCommand counter = new OleDbCommand(@"SELECT count(*) FROM Project", connection.Mdb))
                {
                    object result = counter.ExecuteScalar();
                    // The cast expects the provider to box count(*) as an int.
                    count = (int)result;
                }
            }
            catch (OleDbException)
            {
            }
            catch (InvalidOperationException)
            {
            }

            // Only a Project table with exactly one row is read further; for example an empty
            // table (count 0), two rows (count 2) or a failed query (count -1) all give null.
            if (count == 1)
            {
                return ReadProjectStatus(connection);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike TryReadProjectStatus, this does not check the row count and reads Status from
        /// whichever row ExecuteScalar returns first.
        /// </summary>
        internal static int? ReadProjectStatus(DBConnection connection)
        {
            try
            {
                using (OleDbCommand cmd = new OleDbCommand(@"SELECT Status FROM Project", connection.Mdb))
                {
                    object status = cmd.ExecuteScalar();
                    // Non-int values such as DBNull fall through to the final return null instead
                    // of throwing on the cast.
                    if (status != null && status is int)
                    {
                        return (int)status;
                    }
                }
            }
            catch (OleDbException)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }


            return null;
        }

        /// <summary>
        /// Reads the project name.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns>System.String.</returns>
        public static string TryReadProjectName(DBConnection connection)
        {
            try
            {
                using (OleDbCommand cmd = new OleDbCommand(@"SELECT Name FROM Project", connection.Mdb))
                {
                    // The as cast turns a DBNull or any non-string Name into null rather than
                    // throwing.
                    return cmd.ExecuteScalar() as string;
                }
            }
            catch (OleDbException)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        private void UpdateProject()
        {
            VBPatch.Execute(_fileInfo);
        }

        /// <summary>
        /// Saves the project.
        /// </summary>
        /// <param name="projectFile">The project file.</param>
        /// <param name="isChangeFile">if set to <c>true</c> [is change file].</param>
        /// <exception cref="System.InvalidOperationException">Save Project (" + projectFile + ")"</exception>
        protected virtual void SaveProject(FileInfo projectFile, bool isChangeFile)
        {
            // Both the loaded dataset and a target file are required; a null projectFile shows as
            // an empty path in the message.
            if (_project == null || projectFile == null)
            {
                throw new InvalidOperationException("Save Project (" + projectFile + ")");
            }

            // Pending tombstones are committed first, before subscribers are notified and before
            // any database write.
            FileSystemTombstone.Commit();

            // With isChangeFile the library is rebound to the new file before the saving event, so
            // _fileInfo already points at projectFile while subscribers run; otherwise projectFile
            // is only reported in the event.
            if (isChangeFile)
            {
                _fileInfo = projectFile;
            }

            NotifyLibrarySaving(projectFile);

            // When no password is stored but an automatic password is configured, its encrypted
            // form is written into the project row, so the Password getter below returns it and
            // the comparison that follows sees a change.
            if (string.IsNullOrEmpty(Password) && !string.IsNullOrEmpty(Isa5PasswordEncryption.AutomaticPassword))
            {
                ProjectStructure.ProjectRow projectRow = GetProjectRow();
                projectRow.Password = Isa5PasswordEncryption.EncryptPassword(Isa5PasswordEncryption.AutomaticPassword.ToCharArray());
            }
            // _lastEncryptedPassword holds the encrypted value last applied to the database file;
            // the file is re-keyed only when the row's password differs from it, for example right
            // after the automatic-password step above.
            if (_lastEncryptedPassword != Password)
            {
                SetPasswordOnMdb(this);
                _lastEncryptedPassword = Password;
            }

            // A database connection is opened only when the dataset has pending changes;
            // AcceptChanges then marks the rows unchanged so the next save does not write them
            // again, and it runs only if Update did not throw.
            if (_project.HasChanges())
            {
                using (var edbc = new ProjectDBConnection(this))
                {
                    edbc.Update(_project);
                    _project.AcceptChanges();
                }
            }

            // Breakpoints and the saved event come after the database write, and IsDirty is
            // cleared last, so an exception in any earlier step leaves the library dirty.
            saveBreakpoints();
            NotifyLibrarySaved();
            IsDirty = false;
        }

        /// <summary>
        /// Cleans the files of elements queued by AddToElementToCleanIfRequired and empties the
        /// queue; a null or empty queue is a no-op.
        /// </summary>
        private void CleanIntermediateFilesIfPossible()
        {
            if (_elementsToClean == null)
            {
                return;
            }
            if (!_elementsToClean.Any())
            {
                return;
            }
            Collection<IAcfElement> elements;
            // If any queued element is a library, only the first such library is cleaned and every
            // other queued element is dropped from this pass.
            IAcfElement libraryReference = _elementsToClean.FirstOrDefault(element => element is IAcfLibrary);
            if (libraryReference != null)
            {
                elements = new Collection<IAcfElement> { libraryReference };
            }
            else
            {
                elements = new Collection<IAcfElement>(_elementsToClean);
            }
            // The Collection constructor wraps the queued list instead of copying it, so clearing
            // the field first makes any element queued during Clean go into a new collection
            // rather than into the one being enumerated.
            _elementsToClean = null;
            foreach (IAcfElement cleanable in elements)
            {
                // Read-only elements are skipped; every other element is cast to IIsa5Cleanable
                // and cleaned with CleanFiles set and a null second argument, so queued elements
                // must implement that interface.
                if ((cleanable.Status & AcfElementStatus.ReadOnly) != AcfElementStatus.ReadOnly)
                {
                    ((IIsa5Cleanable)cleanable).Clean(new Isa5CleanOptions { CleanFiles = true }, null);
                }
            }
        }

        /// <summary>
        /// Gets the original name.
        /// </summary>
        /// <value>The original name.</value>
        public string OriginalName
        {
            // Returns the project name as it was when the row was last loaded or accepted, so an
            // unsaved rename still reports the old name until SaveProject calls AcceptChanges.
            get
            {
                if (_project == null)
                {
                    return string.Empty;
                }
                // Zero project rows or several rows both yield an empty string rather than picking
                // one.
                if (_project.Project.Count != 1)
                {
                    return string.Empty;
                }
                ProjectStructure.ProjectRow projectRow = _project.Project[0];
                // A row without an Original version, such as one added and never accepted, has no
                // earlier name, so the current Name is used.
                if (!projectRow.HasVersion(DataRowVersion.Original))
                {
                    return Name;
                }

                DataColumn nameColumn = ((ProjectStructure.ProjectDataTable)projectRow.Table).NameColumn;
                // The indexer with DataRowVersion.Original reads the stored value, not the edited
                // one; a stored null becomes an empty string below.
                object value = projectRow[nameColumn, DataRowVersion.Original];
                if (value is DBNull)
                {
                    return string.Empty;
                }
                return value.ToString();
            }
        }

        /// <summary>
        /// Re-keys the database file at the primary path from the old password, taken from
        /// ReadDbIni and decrypted, to the library's current password, decrypted; it returns
        /// whatever Isa5Mdb.SetPasswordOnMdb reports.
        /// </summary>
        private static bool SetPasswordOnMdb(Isa5Library isa5Library)
        {
            bool passwordSettingSucceeded = false;
            if (isa5Library == null)
            {
                throw new ArgumentNullException("isa5Library");
            }

            string filePath = isa5Library.GetFileSystemPath(AcfFileSystemBindingKind.Primary).ToString();
            passwordSettingSucceeded = Isa5Mdb.SetPasswordOnMdb(
                filePath,
                Isa5PasswordEncryption.DecryptPassword(
                    Isa5Mdb.ReadDbIni(filePath).ToCharArray()),
                Isa5PasswordEncryption.DecryptPassword(
                    isa5Library.Password.ToCharArray()));

            return passwordSettingSucceeded;
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        internal string Password
        {
            // Returns the encrypted password string from the project row, or an empty string when
            // there is no row or the column is null.
            get
            {
                return GetPasswordCore();
            }
            set
            {
                // Null is treated as empty, and empty is replaced by the automatic password when
                // one is configured, so clearing the password in that case sets the automatic one
                // instead.
                if (value == null)
                {
                    value = string.Empty;
                }
                if (string.IsNullOrEmpty(value)
                    && !string.IsNullOrEmpty(Isa5PasswordEncryption.AutomaticPassword))
                {
                    value = Isa5PasswordEncryption.AutomaticPassword;
                }

                // The editioLibrary Right is not necessary to set the password when it was empty,
                //  for example in migration.
                // We don't care of setting the same password.
                if (Password.Equals(Isa5PasswordEncryption.EncryptPassword(value.ToCharArray())))
                {
                    return;
                }

                // When the EditLibrary feature is refused, the setter returns silently and the
                // password stays unchanged.
                if (!DemandFeature("SetPassword", AcfControlFeatures.EditLibrary, AcfFeatureArgs.Empty))
                {
                    return;
                }

                SetPasswordCore(value);
            }
        }

        /// <summary>
        /// Takes the plain password and performs no rights check, so callers must do it, as the
        /// Password setter does; the old value is decrypted before the row is overwritten because
        /// the file re-key below needs it.
        /// </summary>
        internal void SetPasswordCore(string value)
        {
            NotifyPasswordChanging();
            ProjectStructure.ProjectRow projectRow = GetProjectRow();
            string oldPassword = Isa5PasswordEncryption.DecryptPassword(Password.ToCharArray());

            // _dataBasePassword is static, so this plain value is shared by all DBConnection
            // instances from here on, and it is set before the connection below is opened.
            DBConnection._dataBasePassword = value;
            using (var edbc = new ProjectDBConnection(this))
            {
                projectRow.Password = Isa5PasswordEncryption.EncryptPassword(value.ToCharArray());

                // Only the Password column is written, and AcceptChanges then clears the row's
                // pending state so SaveProject's HasChanges does not report this row as modified.
                edbc.UpdateFieldOnly(projectRow, "Password");
                projectRow.AcceptChanges();
            }
            // Only LibraryType 0 also re-keys the database file, using the old and new plain
            // passwords.
            if (LibraryType == 0)
            {
                Isa5Mdb.SetPasswordOnMdb(
                    GetFileSystemPath(AcfFileSystemBindingKind.Primary).ToString(),
                    oldPassword,
                    value);
            }
            // Recording the encrypted value here makes SaveProject's comparison see no change, so
            // the file is not re-keyed again on the next save.
            _lastEncryptedPassword = projectRow.Password;
            NotifyPasswordChanged();
        }

        private string GetPasswordCore()
        {
            string password = string.Empty;
            var projectRow = GetProjectRow();
            if (projectRow == null)
            {
                return string.Empty;
            }
            if (!projectRow.IsPasswordNull())
            {
                password = projectRow.Password;
            }
            return password;
        }

        private void NotifyLibrarySaving(FileInfo fileInfo)
        {
            // Each event is raised only when it has subscribers; the saving arguments carry the
            // full path of the file being saved.
            if (_onSaving != null)
            {
                _onSaving(this, new AcfDocumentSavingEventArgs(fileInfo.FullName));
            }
        }

        private void NotifyLibrarySaved()
        {
            if (_onSaved != null)
            {
                _onSaved(this, new AcfDocumentSavedEventArgs());
            }
        }

        private IIsa5StandardDataTypeFinder GetStandardDataTypeFinder()
        {
            // The cast assumes DataTypes is an Isa5DataTypeCollection; any other implementation
            // throws InvalidCastException here.
            return (Isa5DataTypeCollection)DataTypes;
        }

        /// <summary>
        /// Gets the document core.
        /// </summary>
        /// <returns>IAcfDocument.</returns>
        protected override IAcfDocument GetDocumentCore()
        {
            return this;
        }

        /// <summary>
        /// Gets the collections core.
        /// </summary>
        /// <returns>System.Collections.Generic.IEnumerable{ZalveLia.Acf.IAcfCollection}.</returns>
        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            // Base collections come first, followed by the library's own ones.
            IEnumerable<IAcfCollection> colequals = base.GetCollectionsCore();
            IEnumerable<IAcfCollection> innercolle = GetInnerCollections();
            return colequals.Concat(innercolle);
        }

        private IEnumerable<IAcfCollection> GetInnerCollections()
        {
            // Because this is an iterator, each getter runs only when the sequence is enumerated,
            // in this order, and again on every enumeration.
            yield return GetTargets();
            yield return GetDefinedWords();
            yield return GetNetworkInfos();
            yield return GetNetworks();
            yield return GetConnectionInfos();
            yield return GetConnections();
            yield return GetDependencies();
        }

        /// <summary>
        /// Creates the factory core.
        /// </summary>
        /// <returns>IAcfPartFactory.</returns>
        protected override IAcfPartFactory CreateFactoryCore()
        {
            // The cached factory is disposed and cleared before the null check, so a new factory
            // is the one returned.
            Isa5Element.DisposePart(_factory);
            _factory = null;
            return _factory ?? new Isa5LibraryFactory(this);
        }

        /// <summary>
        /// Gets the viewpoint core.
        /// </summary>
        /// <param name="viewpoint">The viewpoint.</param>
        /// <returns>System.Object.</returns>
        protected override object GetViewpointCore(Guid viewpoint)
        {
            return Isa5Utility.GetViewpointFromFactory(this, viewpoint);
        }

        /// <summary>
        /// Determines whether the specified viewpoint has viewpoint core.
        /// </summary>
        /// <param name="viewpoint">The viewpoint.</param>
        /// <returns><c>true</c> if the specified viewpoint has viewpoint core; otherwise, <c>false</c>.</returns>
        protected override bool HasViewpointCore(Guid viewpoint)
        {
            // The dictionary editor viewpoint is always reported as supported; anything else is up
            // to the base class.
            return viewpoint == AcfViewpoint.DictionaryEditor || base.HasViewpointCore(viewpoint);
        }

        /// <summary>
        /// Creates the validator core.
        /// </summary>
        /// <returns>IAcfValidator.</returns>
        protected override IAcfValidator CreateValidatorCore()
        {
            // Without any child element.
            return new Isa5LibraryValidator();
        }

        /// <summary>
        /// Override GetService
        /// </summary>
        /// <param name="serviceType"></param>
        /// <returns></returns>
        protected override object GetServiceCustomCore(Type serviceType)
        {
            // The first matching type wins. Port factory, expression parser, help link provider
            // and online session manager are cached in fields after first creation, while the
            // viewpoint factory, dependency builder and part factory are new on every request.
            // Types matched nowhere go to _serviceProvider when one is set, and the base lookup is
            // reached only when it is not.
            if (serviceType == typeof(IAcfPortFactory))
            {
                return LibraryPortFactory ?? InitializePortFactory();
            }
            if (serviceType == typeof(IIsa5StandardDataTypeFinder))
            {
                return GetStandardDataTypeFinder();
            }
            if (serviceType == typeof(IAcfExpressionParser))
            {
                return _expressionParser ?? InitializeExpressionParser();
            }
            if (serviceType == typeof(IIsa5ViewpointFactory))
            {
                return new Isa5ViewpointFactory();
            }
            if (serviceType == typeof(IAcfHelpLinkProvider))
            {
                return _helpLinkProvider ?? InitializeHelpLinkProvider();
            }
            if (serviceType == typeof(IAcfHelpLinkProvider))
            {
                return _helpLinkProvider ?? InitializeHelpLinkProvider();
            }
            if (serviceType == typeof(IAcfCamProject) || serviceType == typeof(IAcfQueryEditDependenciesProvider))
            {
                return this;
            }
            if (serviceType == typeof(AcfCamProjectMenuCommandService))
            {
                // These two fields are returned as they are, so the result can be null if they
                // were never assigned.
                return _camProjectMenuCommandService;
            }
            if (serviceType == typeof(IWbDependencyTreeBuilder))
            {
                // InitDependencyBuilder does not store what it creates, so each request builds a
                // new Isa5DependencyTreeBuilder while _dependencyBuilder remains unset.
                return _dependencyBuilder ?? InitDependencyBuilder();
            }
            if (serviceType == typeof(IIsa5TargetExecution))
            {
                return _targetExecutionService;
            }
            if (serviceType == typeof(FieldbusOnlineSessionManagerManager))
            {
                // When no solution is found the initializer returns null without caching anything,
                // so the next request tries again.
                return onlineSessionManager ?? InitializeOnlineSessionManager();

            }
            if (serviceType == typeof(IAcfFactory<ProjectConfiguration, BuildableProjectConfiguration>))
            {
                // Each request disposes the previously cached factory and returns a new one.
                return CreateFactoryCore();
            }

            if (_serviceProvider != null)
            {
                return _serviceProvider.GetService(serviceType);
            }
            return base.GetServiceCustomCore(serviceType);
        }

        private IWbDependencyTreeBuilder InitDependencyBuilder()
        {
            return new Isa5DependencyTreeBuilder();
        }

        private Isa5HelpLinkProvider InitializeHelpLinkProvider()
        {
            _helpLinkProvider = new Isa5HelpLinkProvider();
            return _helpLinkProvider;
        }

        /// <summary>
        /// Gets the comment core.
        /// </summary>
        /// <returns>System.String.</returns>
        protected override string GetCommentCore()
        {
            // The project row is looked up again for each test and for the value; a missing row or
            // a null column both give an empty string.
            if (GetProjectRow() == null || GetProjectRow().IsSingleTextLineNull())
            {
                return string.Empty;
            }
            return GetProjectRow().SingleTextLine;
        }

        /// <summary>
        /// Sets the comment core.
        /// </summary>
        /// <param name="comment">The comment.</param>
        protected override void SetCommentCore(string comment)
        {
            // This only changes the dataset row; it reaches the database on the next SaveProject
            // through HasChanges and Update.
            GetProjectRow().SingleTextLine = comment;
        }

        /// <summary>
        /// Gets the linked document extensions.
        /// </summary>
        /// <returns>System.Collections.Generic.IDictionary{System.String, System.Type}.</returns>
        private IDictionary<string, Type> GetLinkedDocumentExtensions()
        {
            // The map is built on first use and then reused; both .stf and .ast map to IAcfPou.
            return _linkedDocumentExtensions ?? InitializeLinkedDocumentExtensions();
        }

        private IDictionary<string, Type> InitializeLinkedDocumentExtensions()
        {
            _linkedDocumentExtensions = new Dictionary<string, Type>();
            _linkedDocumentExtensions.Add(".stf", typeof(IAcfPou));
            _linkedDocumentExtensions.Add(".ast", typeof(IAcfPou));
            return _linkedDocumentExtensions;
        }

        /// <summary>
        /// Initializes the port factory.
        /// </summary>
        protected virtual IAcfPortFactory InitializePortFactory()
        {
            // The factory is stored before PostInitializeChild, so later requests return this same
            // instance.
            LibraryPortFactory = new Isa5LibraryPortFactory();
            this.PostInitializeChild(LibraryPortFactory);
            return LibraryPortFactory;
        }

        /// <summary>
        ///  Initializes the expression parser.
        /// </summary>
        private Isa5ExpressionParser InitializeExpressionParser()
        {
            _expressionParser = new Isa5ExpressionParser();
            this.PostInitializeChild(_expressionParser);
            return _expressionParser;
        }

        /// <summary>
        ///  Initializes the online session manager.
        /// </summary>
        protected virtual Isa5OnlineSessionManager InitializeOnlineSessionManager()
        {
            // Without an enclosing solution no manager is created and nothing is cached.
            var solution = FindSubpart<IAcfSolution>(this);
            if (solution == null)
            {
                return null;
            }
            onlineSessionManager = new Isa5OnlineSessionManager();
            onlineSessionManager.Initialize(this);
            return onlineSessionManager;
        }

        /// <summary>
        /// Lets derived classes supply their own manager, which GetServiceCustomCore then returns
        /// instead of creating one.
        /// </summary>
        protected void SetOnlineSessionManager(Isa5OnlineSessionManager value)
        {
            onlineSessionManager = value;
        }

        /// <summary>
        /// Initializes the configurations if necessary.
        /// </summary>
        /// <returns>IAcfCollection</returns>
        public IAcfCollection<IAcfConfiguration> InitializeConfigurationsIfNecessary()
        {
            return Configurations;
        }

        /// <summary>
        /// Initializes the pous if necessary.
        /// </summary>
        /// <returns>IAcfCollection</returns>
        public IAcfCollection<IAcfPou> InitializePousIfNecessary()
        {
            return Pous;
        }

        /// <summary>
        ///Adds the element to element to clean if required.
        /// </summary>
        public void AddToElementToCleanIfRequired(IAcfElement elementToClean)
        {
            // Null is ignored, the queue is created on first use, and an element already queued is
            // not added twice.
            if (elementToClean == null)
            {
                return;
            }
            if (_elementsToClean == null)
            {
                _elementsToClean = new Collection<IAcfElement>();
            }
            if (_elementsToClean.Contains(elementToClean))
            {
                return;
            }
            _elementsToClean.Add(elementToClean);
        }

        private static IIsa5Resource GetResourceFromInnerCollectionItem(IAcfCollection collection)
        {
            // A collection whose aggregator is not an element yields null; otherwise the first
            // IIsa5Resource found by GetThreadElements is returned, or null when there is none.
            IAcfElement opaquePart = collection.Aggregator as IAcfElement;
            if (opaquePart == null)
            {
                return null;
            }
            IEnumerable<IIsa5Resource> descendantResources = opaquePart.GetThreadElements<IIsa5Resource>();
            return descendantResources.FirstOrDefault();
        }

        /// <summary>
        /// Finds the element among referenced libraries.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>Isa5LibraryReference.</returns>
        public Isa5LibraryReference FindElementAmongReferencedLibraries(IAcfElement element)
        {
            // An element whose root is not an Isa5Library yields null; otherwise the result is the
            // first library reference in Dependencies whose Library equals that root under ==.
            Isa5Library library = element.Root as Isa5Library;
            if (library == null)
            {
                return null;
            }
            IEnumerable<Isa5LibraryReference> references = Dependencies.OfType<Isa5LibraryReference>();
            return references.FirstOrDefault(browsingReference => browsingReference.Library == library);
        }

        /// <summary>
        /// Locks the exclusive.
        /// </summary>
        /// <param name="fileInfo">The file info.</param>
        /// <exception cref="System.IO.IOException"></exception>
        protected void LockExclusive(FileInfo fileInfo)
        {
            // The lock is a file named LibraryToken in the project's folder. FileMode.Create
            // creates or truncates it, and sharing only Read and Delete means no other opener can
            // get write access while the stream is held, so a second lock attempt fails with
            // IOException and is rethrown with a localized message.
            string tokenFileName = Path.Combine(fileInfo.Directory.FullName, "LibraryToken");
            try
            {
                // The open stream is kept in _lockingToken for as long as the lock is held.
                _lockingToken = new FileStream(tokenFileName, FileMode.Create, FileAccess.Write, FileShare.Read | FileShare.Delete);
            }
            catch (IOException exception)
            {
                throw new IOException(Globalization.Control.ErrorCannotAquireExclusiveLockOnProject, exception);
            }
        }

        /// <summary>
        /// Unlocks this instance.
        /// </summary>
        protected void Unlock()
        {
            // Not locked is a no-op. The stream is closed before the delete so the file is no
            // longer held, and delete failures are swallowed, which can leave the token file on
            // disk.
            if (_lockingToken == null)
            {
                return;
            }
            string fileName = _lockingToken.Name;
            _lockingToken.Dispose();
            _lockingToken = null;
            try
            {
                System.IO.File.Delete(fileName);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        private IEnumerable<IAcfPou> GetInitialPous()
        {
            if (_project == null)
            {
                return Enumerable.Empty<IAcfPou>();
            }

            // A POU row is kept only if it is not deleted, has no non-zero RefResource, and is not
            // listed in any non-deleted TargetPOUList row. For example, a row with RefResource 3
            // is dropped, and so is one with RefPOUs 7 while a live TargetPOUList row has RefPOU
            // 7. The query is lazy and runs when enumerated.
            EnumerableRowCollection<IAcfPou> pous = _project.POUs.Where(delegate(ProjectStructure.POUsRow pouRow)
            {
                if (pouRow.RowState == DataRowState.Deleted)
                    return false;
                if (!pouRow.IsRefResourceNull() && pouRow.RefResource != 0)
                    return false;
                return !_project.TargetPOUList.Where(targetPouRow => (targetPouRow.RowState != DataRowState.Deleted) && (targetPouRow.RefPOU == pouRow.RefPOUs)).Select(targetPouRow => targetPouRow.RefPOU).Contains(pouRow.RefPOUs);
            })
            .Select(pouRow => (IAcfPou)pouRow.GetWrapper());

            return pous;
        }

        private IAcfCollection<IAcfPou> CreateInitialOperators()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The whole embedded operator resource is read as text and handed to ParseOperators.
            Stream stream = assembly.GetManifestResourceStream("ZalveLia.ObviFen.Resources.DiaOperators.txt");
            string operators;
            using (TextReader reader = new StreamReader(stream))
            {
                operators = reader.ReadToEnd();
            }
            IAcfCollection<IAcfPou> initialOperators = ParseOperators(operators);
            return initialOperators;
        }

        /// <summary>
        /// Creates the initial pous.
        /// </summary>
        protected override IAcfCollection<IAcfPou> CreateInitialPous()
        {
            // Operators come before the project's own POUs, and the combined sequence passes
            // through AggregateExternalFunctionFunctionBlocks before it is wrapped in the
            // collection.
            IEnumerable<IAcfPou> pouss = CreateInitialOperators().Concat(GetInitialPous());
            pouss = AggregateExternalFunctionFunctionBlocks(pouss);
            return new Isa5PouCollection(pouss);
        }

        private IEnumerable<IAcfDataType> GetInitialDataTypes()
        {
            if (_project == null)
            {
                return Enumerable.Empty<IAcfDataType>();
            }

            // Deleted rows are skipped and the rest are sorted by their Order column, so data
            // types keep their stored sequence; like the POU query, this is lazy.
            EnumerableRowCollection<IAcfDataType> datatypes = _project.Definition_type
                .Where(row => !(row.RowState == DataRowState.Deleted))       // not deleted
                .OrderBy(row => row.Order)                                   // keep the order
                .Select(row => (IAcfDataType)row.GetWrapper());

            return datatypes;
        }
    }
}
