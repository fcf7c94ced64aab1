using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.ProjectType.Nodes;
using ZalveLia.Acf.VsxBase.Hierarchy;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.ObviFen.DataAccess;
using ZalveLia.ObviFen.Dialogs;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Legacy;
using ZalveLia.ObviFen.Utilities;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Workbench.Wpf.Controls;
using LibrariesRow = ZalveLia.ObviFen.ProjectStructure.LibrariesRow;
using WindowStartupLocation = System.Windows.WindowStartupLocation;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// Represents a reference from a project to one of its library.
    /// </summary>
    [TypeDescriptionProvider(typeof(TypeDescriptionProviderProxy))]
    public class Isa5LibraryReference : AcfServiceProviderElement, IIsa5LibraryReference, IAcfFileSystemDependency,
        IIsa5OrderedElement, IAcfNamedPart, IAcfDocumentedPart, IIsa5DatabaseWrapper, IAcfSuspendableQueryEditPart,
        IIsa5SuspendablePasswordProvider
    {
        #region Private fields

        /// <summary>
        /// The Row of the reference in the ProjectStructure database.
        /// </summary>
        private LibrariesRow _row;

        /// <summary>
        /// The referenced library.
        /// </summary>
        private IIsa5Library _library;

        /// <summary>
        /// If true, '_library' is initialized or assigned.
        /// </summary>
        private bool _libraryInitializedOrSet;

        /// <summary>
        /// If true, '_library' data types and defined word are merged in the types members of the referent.
        /// </summary>
        private bool _isTypesMerged;

        /// <summary>
        /// If true, '_library' data types and defined word are purged from the types members of the referent.
        /// </summary>
        private bool _isTypesPurged;

        private int _tempOrder;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets a Boolean value indicating whether the types (DataType, DefinedWord or function and function blocks
        /// ProgramOrganizationUnits) defined in the library are currently being purged.
        /// </summary>
        /// <value>Value indicating whether the types (DataType, DefinedWord or POU) defined in the library are currently being purged.</value>
        public bool IsTypesPurging
        {
            get;
            private set;
        }

        #endregion

        #region Internal methods

        internal void SetRow(LibrariesRow row)
        {
            lock (SyncRoot)
            {
                _row = row;
            }
        }

        internal LibrariesRow GetRow()
        {
            return _row;
        }

        /// <summary>
        /// Iterates in the library references of the specified element and look for the library reference owning the
        /// specified reference.
        /// </summary>
        /// <param name="origin">The element to use to retrieve the library references.</param>
        /// <param name="element">The element to search in the library references.</param>
        /// <returns>Returns a reference to a library containing the specified element.</returns>
        public static Isa5LibraryReference FindElementAmongReferencedLibraries(IAcfElement origin, IAcfElement element)
        {
            var library = origin.Root as Isa5Library;

            if (library == null)
            {
                return null;
            }

            return library.FindElementAmongReferencedLibraries(element);
        }

        #endregion

        #region Protected methods

        #region IDisposable methods

        /// <summary>
        /// Releases the unmanaged resources used by the element and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; <code>false</code> to release only unmanaged
        /// resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            _row = null;
            base.Dispose(disposing);
        }

        #endregion
        #endregion

        #region Public methods

        /// <summary>
        /// Gets the enumeration of DefinedWords defines in the library.
        /// </summary>
        /// <returns>the enumeration of DefinedWord accepted to be initialized in the parent library during the merge.</returns>
        internal IEnumerable<IAcfDefinedWord> GetDefinedWords()
        {
            if (GetLibrary() == null)
            {
                return Enumerable.Empty<IAcfDefinedWord>();
            }

            return Library.DefinedWords;
        }

        /// <summary>
        /// Gets the collection of DataType defined in the library that are allowed to merge in the parent library.
        /// </summary>
        /// <returns>the collection of DataType accepted to be initialized in the parent library during the merge.</returns>
        /// <remarks>
        /// Only accepts array and structure if in the library.
        /// </remarks>
        internal IEnumerable<IAcfDataType> GetArrayStructureTypes()
        {
            if (GetLibrary() == null)
            {
                return Enumerable.Empty<IAcfDataType>();
            }

            return
                Library.DataTypes.Where(
                    dt =>
                    (dt.StandardDataType == AcfStandardDataType.Array ||
                     dt.StandardDataType == AcfStandardDataType.Structure) &&
                    dt.AccessRights == AcfReadWriteAccess.ReadWrite);
        }

        /// <summary>
        /// Gets the enumeration of DataType found in the shared resources of the library.
        /// </summary>
        /// <returns>The enumeration of DataType accepted to be initialized in the parent library during the merge.</returns>
        internal IEnumerable<IAcfDataType> GetDataTypesFromResources()
        {
            if (GetLibrary() == null)
            {
                return Enumerable.Empty<IAcfDataType>();
            }

            // Only IIsa5Resource resources are included; other resource kinds add no types.
            return GetResources().OfType<IIsa5Resource>().SelectMany(resource => resource.DataTypes);
        }

        internal IEnumerable<IAcfPou> GetFunctionFunctionBlocksFromResources()
        {
            if (GetLibrary() == null)
            {
                return Enumerable.Empty<IAcfPou>();
            }

            // Only user-defined functions, function blocks, processes and programs are shared with
            // the referent.
            return
                GetResources().OfType<IIsa5Resource>().SelectMany(
                    resource => resource.Pous.Where(pou => pou.Category == AcfPouCategory.UserDefined && (pou.Kind == AcfPouKind.Function || pou.Kind == AcfPouKind.FunctionBlock || pou.Kind == AcfPouKind.Program || pou.Kind == AcfPouKind.Program)));
        }

        internal IEnumerable<IAcfCollection> GetPouCollectionsFromResources()
        {
            var collections = GetLibrary() == null
                                  ? Enumerable.Empty<IAcfCollection<IAcfPou>>()
                                  : GetResources().OfType<IIsa5Resource>().Select(resource => resource.Pous);

            return collections;
        }

        /// <summary>
        /// Merge types (DataType, DefinedWord and function and function block ProgramOrganizationalUnit) in this
        /// instance table.
        /// </summary>
        /// <remarks>
        /// Types are added in the referent types collections and this property is set.
        /// </remarks>
        public void MergeTypesIfRequired()
        {
            lock (SyncRoot)
            {
                // Merging needs a loaded library and is done once per assigned library. SetLibrary
                // and ResetLibrary clear the flag so the next library is merged again.
                if (_isTypesMerged || (_library == null))
                {
                    return;
                }

                var referent = GetReferent();

                if (referent == null)
                {
                    return;
                }

                MergeTypes(referent);
                _isTypesMerged = true;
            }
        }

        /// <summary>
        /// Purges types (DataType, DefinedWord and function and function block ProgramOrganizationalUnit) from this
        /// instance table.
        /// </summary>
        /// <remarks>
        /// Types are removed from the referent types collections and this property is unset.
        /// </remarks>
        public void PurgeTypesIfRequired()
        {
            lock (SyncRoot)
            {
                // Purging is done at most once per library; it runs even without a library,
                // because the getters then yield nothing to remove.
                if (_isTypesPurged)
                {
                    return;
                }

                var referent = GetReferent();

                if (referent == null)
                {
                    return;
                }

                PurgeTypes(referent);
                _isTypesPurged = true;
            }
        }

        /// <summary>
        /// Compares the version of the referenced library with the version of the library currently supported.
        /// </summary>
        /// <returns>
        /// Returns "Less than 0" if the version of the current library is newer than the library supported by the
        /// server, "Grater than 0" if the version of the current library is older than the library supported by the
        /// server or "0" if the version of the current library is equal to the version supported by the library.
        /// </returns>
        protected virtual int CompareVersionsCore()
        {
            using (var connection = new ProjectDBConnection((FileInfo)SourceFileSystem))
            {
                var version = Isa5Library.ReadProjectVersion(connection);

                // A missing version becomes InvalidOperationException, which CompareVersions turns
                // into 0 and SafeIsValidCore turns into "not valid".
                if (string.IsNullOrEmpty(version))
                {
                    throw new InvalidOperationException();
                }

                // The version is compared as an ordinal string, so it only orders correctly while
                // every version string has the same zero-padded "NN.NN.NN" layout. Only an exact
                // match gives 0, and SafeIsValidCore needs 0.
                return string.CompareOrdinal(version, "05.30.27");
            }
        }

        /// <summary>
        /// Safely determines if the library referenced is valid.
        /// </summary>
        /// <returns>Returns a Boolean value indicating if it is valid or not.</returns>
        /// <remarks>This method must never throw an exception.</remarks>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected virtual bool SafeIsValidCore()
        {
            try
            {
                // Any failure, including a missing file or an unreadable database, means "not
                // valid"; only an exact version match is valid.
                return CompareVersionsCore() == 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the element parent.
        /// </summary>
        /// <param name="newParent">The new parent of the element.</param>
        protected override void SetParentCore(IAcfElement newParent)
        {
            if (newParent == null)
            {
                Detach();
            }
            else
            {
                Attach();
            }

            // The deleted status is recorded only when an attached reference is removed from its
            // parent.
            if (Parent != null && newParent == null)
            {
                Isa5RowWrapper.UpdateDeletedStatus(ref _status);
            }

            base.SetParentCore(newParent);
        }

        #endregion

        #region Private methods

        #region Getters and helpers

        private string GetFullPath()
        {
            if (_row == null || _row.IsFullPathNull())
            {
                return string.Empty;
            }

            var fullPath = _row.FullPath;

            if (!fullPath.EndsWith("\\"))
            {
                fullPath += Path.DirectorySeparatorChar;
            }

            return fullPath;
        }

        private bool SetFullPath(string fullPath)
        {
            var result = false;

            // The comparison is against the normalized form, which ends with a separator, so a
            // value that only lacks the trailing backslash still goes through the work below.
            if (fullPath == GetFullPath())
            {
                return false;
            }

            if (!fullPath.EndsWith("\\"))
            {
                fullPath += Path.DirectorySeparatorChar;
            }

            var solution =
                (IAcfSolution)AcfShell.Shell.GetService(typeof(IAcfSolution));

            var library = Parent as Isa5Library;

            if (solution != null && library != null)
            {
                var libraryFullPath = library.HintPath == null
                                          ? solution.FullName
                                          : Path.GetDirectoryName(library.HintPath);

                if (!libraryFullPath.EndsWith("\\"))
                {
                    libraryFullPath += Path.DirectorySeparatorChar;
                }

                var directory = new DirectoryInfo(libraryFullPath);

                // Retrieve the parent root folder name.
                if (directory.Parent != null)
                {
                    libraryFullPath = directory.Parent.FullName;

                    if (!libraryFullPath.EndsWith("\\"))
                    {
                        libraryFullPath += Path.DirectorySeparatorChar;
                    }
                }

                var parentFileSystemFullPath = Path.GetDirectoryName(GetParentFileSystemPath());

                if (!parentFileSystemFullPath.EndsWith("\\"))
                {
                    parentFileSystemFullPath += Path.DirectorySeparatorChar;
                }

                // A relative path is stored only when both this project and the target sit under
                // the parent folder of the library or solution folder; otherwise the absolute path
                // is kept. Example: with a root of C:\W\, a project in C:\W\P\ and a target of
                // C:\W\L\, the stored path is "..\L".
                if (parentFileSystemFullPath.StartsWith(libraryFullPath, StringComparison.InvariantCultureIgnoreCase)
                    && fullPath.StartsWith(libraryFullPath, StringComparison.InvariantCultureIgnoreCase))
                {
                    var uri1 = new Uri(fullPath);
                    var uri2 = new Uri(parentFileSystemFullPath);
                    var diffUri = uri2.MakeRelativeUri(uri1);
                    // Uri.MakeRelativeUri returns forward slashes, which are turned back into
                    // Windows separators.
                    fullPath = Uri.UnescapeDataString(diffUri.ToString()).Replace("/", "\\");
                }
            }

            // The stored path never ends with a separator; GetFullPath adds one again when it is
            // read.
            if (fullPath.EndsWith("\\"))
            {
                fullPath = fullPath.TrimEnd(Path.DirectorySeparatorChar);
            }

            if (!FullPath.Equals(fullPath, StringComparison.InvariantCultureIgnoreCase))
            {
                _row.FullPath = fullPath;
                result = true;
                DeferPropertyChanged("FullPath");
            }

            return result;
        }

        #endregion

        #region Merge types methods

        private void MergeTypes(Isa5Library referent)
        {
            MergeDefinedWords(referent);
            MergeDataTypes(referent);
            MergePous(referent);
        }

        private void PurgeTypes(Isa5Library referent)
        {
            try
            {
                IsTypesPurging = true;
                PurgeDefinedWords(referent);
                PurgeDataTypes(referent);
                PurgePous(referent);
            }
            finally
            {
                IsTypesPurging = false;
            }
        }

        /// <summary>
        /// Returns the library owning this reference.
        /// </summary>
        public Isa5Library GetReferent()
        {
            return Parent as Isa5Library;
        }

        private void MergeDefinedWords(Isa5Library referent)
        {
            // Except with the symbolic comparer skips any defined word the referent already has
            // under the same symbol, so a referent's own definition is never duplicated or
            // replaced.
            var filteredDefinedWord = GetDefinedWords().Except(referent.DefinedWords, new Isa5SymbolicElementComparer<IAcfDefinedWord>());

            foreach (var definedWord in filteredDefinedWord)
            {
                referent.DefinedWords.Add(definedWord);
            }
        }

        private void MergeDataTypes(Isa5Library referent)
        {
            var filteredDataTypes = GetArrayStructureTypes()
                .Except(referent.DataTypes, new Isa5SymbolicElementComparer<IAcfDataType>());

            // Array and structure types from the library and types from its resources are filtered
            // apart, each against the referent's current types. A type in both sets is not
            // compared against the other set and could be added twice.
            filteredDataTypes = filteredDataTypes
                .Concat(GetDataTypesFromResources()
                            .Except(referent.DataTypes, new Isa5SymbolicElementComparer<IAcfDataType>()));

            foreach (var dataType in filteredDataTypes)
            {
                referent.DataTypes.Add(dataType);
            }
        }

        private void MergePous(Isa5Library referent)
        {
            var filteredPous =
                GetFunctionFunctionBlocksFromResources().Except(referent.Pous, new Isa5SymbolicElementComparer<IAcfPou>());

            foreach (var pou in filteredPous)
            {
                referent.Pous.Add(pou);
            }
        }

        #endregion

        #region Purge types methods

        private void PurgeDefinedWords(Isa5Library referent)
        {
            RemoveIntersect(referent.DefinedWords, GetDefinedWords());
        }

        private void PurgeDataTypes(Isa5Library referent)
        {
            RemoveIntersect(referent.DataTypes, GetArrayStructureTypes());
            RemoveIntersect(referent.DataTypes, GetDataTypesFromResources());
        }

        private void PurgePous(Isa5Library referent)
        {
            RemoveIntersect(referent.Pous, GetFunctionFunctionBlocksFromResources());
        }

        #endregion

        #region Methods toolbox

        private static void RemoveIntersect<T>(IAcfCollection<T> first, IEnumerable<T> second) where T : class, IAcfElement
        {
            lock (first.SyncRoot)
            {
                var length = first.Count;

                // The list is walked backwards so that RemoveAt never moves an item that has not
                // been visited yet.
                while (length-- > 0)
                {
                    // Matching is by reference identity, not by the symbolic comparer used for
                    // merging. Only the exact instances this reference added are removed, and a
                    // same-named type defined by the referent stays.
                    var item = second.FirstOrDefault(i => ReferenceEquals(i, ((IList<T>)first)[length]));

                    if (item != null)
                    {
                        ((IList<T>)first).RemoveAt(length);
                    }
                }
            }
        }

        #endregion

        #region Attachment methods

        /// <summary>
        /// Attaches this instance to the specified row.
        /// </summary>
        private void Attach()
        {
            var database = ((IIsa5DatabaseWrapper)this).GetDatabase();

            // A row already in a table is not added again; only a detached row is inserted into
            // the Libraries table.
            if (_row.RowState != DataRowState.Detached)
            {
                return;
            }

            database.Libraries.AddLibrariesRow(_row);
        }

        /// <summary>
        /// Detaches this instance from the parent row.
        /// </summary>
        private void Detach()
        {
            // Delete removes an added row outright and only marks other rows as deleted; the row
            // is dropped so later access goes through a new row.
            _row.Delete();
            _row = null;
        }

        #endregion

        #region Library toolbox

        private void ResetLibrary()
        {
            _isTypesMerged = false;
            _isTypesPurged = false;
            _libraryInitializedOrSet = false;
            _library = null;
        }

        private IEnumerable<IAcfResource> GetResources()
        {
            if (GetLibrary() == null)
            {
                return Enumerable.Empty<IAcfResource>();
            }

            return Library.Configurations.SelectMany(configuration => configuration.Resources);
        }

        private string MakeMoniker()
        {
            // A relative FullPath is resolved against the folder of the parent library file or its
            // HintPath. Without a parent file, it is combined as it stands and stays relative to
            // the process's current directory.
            if (!Path.IsPathRooted(FullPath))
            {
                var library = Parent as Isa5Library;

                if (library != null)
                {
                    var parentFileSystem = GetParentFileSystemPath();

                    if (!string.IsNullOrWhiteSpace(parentFileSystem))
                    {
                        var parentDirectory = Path.GetDirectoryName(parentFileSystem);
                        return Path.GetFullPath(Path.Combine(parentDirectory, FullPath, FileName));
                    }
                }
            }

            return Path.Combine(FullPath, FileName);
        }

        /// <summary>
        /// Gets the library designed by the current element.
        /// </summary>
        /// <returns>The library or null if the library is not set.</returns>
        private IIsa5Library GetLibrary()
        {
            return _library;
        }

        /// <summary>
        /// Sets the library designed by the current element.
        /// </summary>
        /// <param name="library">The library or null if the library is not set.</param>
        private void SetLibrary(IIsa5Library library)
        {
            // Do not do NotifypropertyChanging or NotifyPropertyChanged here if the properties haven't changed
            if (_library == library)
            {
                return;
            }

            // The old library's types are purged and its path cleared before the new library is
            // stored, because purging reads the current library to find what to remove.
            if (_library != null)
            {
                PurgeTypesIfRequired();
                SetFullPath(string.Empty);
            }

            _library = library;
            _libraryInitializedOrSet = true;
            _isTypesMerged = false;
            _isTypesPurged = false;

            if (library != null)
            {
                // The merge needs _library already set and _isTypesMerged reset, so it must follow
                // the assignments above.
                MergeTypesIfRequired();
                SetFullPath(Path.GetDirectoryName(((IAcfDocument)library).Moniker));
                NotifyDocumentReload();
            }

            DeferPropertyChanged("Library");
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void NotifyDocumentReload()
        {
            try
            {
                var libraryReferent = GetReferent();
                var solution = GetService(typeof(IAcfSolution)) as IAcfSolution;
                var libraryNode = solution != null ? solution.FindTreeNode(libraryReferent) : null;

                if (libraryNode != null && libraryReferent != null)
                {
                    // Every document open on a POU of the owning library is reloaded once. Several
                    // nodes can share one document data, so each is tracked to avoid reloading it
                    // twice.
                    var pous = ZalveLia.ObviFen.Aam.Util.Selectors.SelectAllResourcesPousInLibrary(libraryReferent).Distinct();

                    var pouNodes = pous.Select(solution.FindTreeNode).ToList();

                    var hierarchyNodes = GetHierarchyNodes(pouNodes).ToList();

                    var itemId = uint.MaxValue;
                    var reloadedPersistData = new List<IVsPersistDocData>();

                    foreach (var htw in hierarchyNodes)
                    {
                        var rdtIdentifier = ZalveLia.Acf.VsxBase.Utility.Utilities.GetVsRdtIdentifier(htw.AcfNode);

                        uint cookie;
                        IVsHierarchy hierarchy;
                        IVsPersistDocData persistDocData;

                        VsShellUtilities.GetRDTDocumentInfo(htw.ManagerNode.Site, rdtIdentifier,
                                                            out hierarchy, out itemId, out persistDocData, out cookie);

                        if (persistDocData != null && !reloadedPersistData.Contains(persistDocData))
                        {
                            reloadedPersistData.Add(persistDocData);
                            persistDocData.ReloadDocData(0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Isa5Logger.Logger.Error(
                    "Unhandled exception during document notification reload on library load", ex);
            }
        }

        private IEnumerable<HierarchyNodeWrapper> GetHierarchyNodes(List<IAcfTreeNode> pouNodes)
        {
            if (pouNodes == null)
            {
                yield break;
            }

            foreach (var acfNode in pouNodes.Where(p => p != null))
            {
                // The node type is reached through reflection; a node type without a HierarchyNode
                // property makes this call fail, and the caller's catch handles that.
                var property = acfNode.GetType().GetProperty("HierarchyNode");

                var hierarchyNode = property.GetValue(acfNode, null) as HierarchyNodeWrapper;

                if (hierarchyNode == null)
                {
                    continue;
                }

                yield return hierarchyNode;
            }
        }

        /// <summary>
        /// Makes sure that references to other libraries are correctly initialized (lazy loading).
        /// </summary>
        /// <returns>The referenced library, or <code>null</code> if it could not be loaded.</returns>
        internal IIsa5Library InitializeLibraryIfRequired()
        {
            // The load is attempted only once. A missing file returns null without setting the
            // flag, so a later call tries again after the file appears.
            if (_libraryInitializedOrSet)
            {
                return _library;
            }

            var moniker = MakeMoniker();

            if (!File.Exists(moniker))
            {
                return null;
            }

            _library = SafeLoadLibrary(moniker);

            // The owning library is registered with the loaded library, which is how it knows who
            // references it.
            if (_library is Isa5Library)
            {
                ((Isa5Library)_library).AddLibraryOwner(GetReferent());
            }

            _libraryInitializedOrSet = true;

            return _library;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal IIsa5Library SafeLoadLibrary(string moniker)
        {
            try
            {
                if (!File.Exists(moniker))
                {
                    return null;
                }

                var documentManager =
                    (IAcfDocumentManager)AcfShell.Shell.GetService(typeof(IAcfMainDocumentManager));

                return (IIsa5Library)documentManager.Bind(moniker);
            }
            catch (Exception ex)
            {
                Isa5Logger.Logger.Error(
                    string.Format("Unhandled exception during the loading of the library {0}.", moniker), ex);
            }

            return null;
        }

        public static bool IsReferringToLibrary(IIsa5LibraryReference libraryReference, IIsa5Library library)
        {
            if (library == null)
            {
                return false;
            }

            if (ReferenceEquals(libraryReference.Library, library))
            {
                return true;
            }

            // When the instances differ, the parent's file path is compared with this reference's
            // resolved target, ignoring case.
            return string.Equals(Path.GetFullPath(((Isa5LibraryReference)libraryReference).GetParentFileSystemPath()),
                Path.GetFullPath(libraryReference.SourceFileSystem.FullName), StringComparison.OrdinalIgnoreCase);
        }

        private string GetParentFileSystemPath()
        {
            var library = Parent as Isa5Library;

            if (library != null)
            {
                var fileInfo = library.GetFileSystemPath(AcfFileSystemBindingKind.Active);
                var filePath = fileInfo != null ? fileInfo.FullName : string.Empty;

                if (library.HintPath != null)
                {
                    filePath = library.HintPath;
                }

                return filePath;
            }

            return string.Empty;
        }

        #endregion

        #endregion

        #region IAcfFileSystemDependency Members

        /// <summary>
        /// Gets the file name of the compiled library to import, relative to the <see cref="FullPath" />.
        /// </summary>
        public string FileName
        {
            get
            {
                lock (SyncRoot)
                {
                    if (_row.IsNameNull())
                    {
                        return string.Empty;
                    }

                    return _row.Name;
                }
            }
        }

        /// <summary>
        /// Gets the full path of the compiled library to import.
        /// </summary>
        public string FullPath
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetFullPath();
                }
            }

            set
            {
                // The comparison ignores case, so a change of letter case alone is not stored and
                // raises no notification.
                if (string.Equals(FullPath, value, StringComparison.InvariantCultureIgnoreCase))
                {
                    return;
                }

                bool changed;

                lock (SyncRoot)
                {
                    changed = SetFullPath(value);
                }

                // Listeners are told and the library is reloaded only when the stored row value
                // changed.
                if (changed)
                {
                    NotifyPropertiesChanged();
                    UpdateReference();
                }
            }
        }

        /// <summary>
        /// Updates the library referenced by this instance.
        /// </summary>
        public void UpdateReference()
        {
            // Nothing is reloaded if the current library still matches the resolved target; an
            // invalid target purges the merged types before the state is cleared.
            if (IsReferringToLibrary(this, Library))
            {
                return;
            }

            if (IsValid())
            {
                Library = SafeLoadLibrary(SourceFileSystem.FullName);
            }
            else
            {
                PurgeTypesIfRequired();
                ResetLibrary();
            }
        }

        #endregion

        #region IIsa5LibraryReference Members

        /// <summary>
        /// Gets the library referenced by this instance.
        /// </summary>
        public IIsa5Library Library
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetLibrary();
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    SetLibrary(value);
                }

                NotifyPropertiesChanged();
            }
        }

        /// <summary>
        /// Compares the version of the referenced library with the version of the library currently supported.
        /// </summary>
        /// <returns>
        /// Returns "Less than 0" if the version of the current library is newer than the library supported by the
        /// server, "Grater than 0" if the version of the current library is older than the library supported by the
        /// server or "0" if the version of the current library is equal to the version supported by the library.
        /// </returns>
        public int CompareVersions()
        {
            lock (SyncRoot)
            {
                try
                {
                    return CompareVersionsCore();
                }
                catch (FileNotFoundException)
                {
                    // A file, database or version failure counts as equal (0), so callers never
                    // get an error from a library they cannot read.
                    return 0;
                }
                catch (OleDbException)
                {
                    return 0;
                }
                catch (InvalidOperationException)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Determines if the library referenced is valid.
        /// </summary>
        /// <returns>Returns a Boolean value indicating if it is valid or not.</returns>
        public bool IsValid()
        {
            lock (SyncRoot)
            {
                if (SourceFileSystem.Exists == false)
                {
                    return false;
                }

                return SafeIsValidCore();
            }
        }

        /// <summary>
        /// Retrieve the fileSystemInfo calculated by the moniker. MakeMoniker has some side effects which is not the
        /// case of this property.
        /// </summary>
        public FileSystemInfo SourceFileSystem
        {
            get
            {
                lock (SyncRoot)
                {
                    // A new FileInfo is built on every call, so Exists and other state reflect the
                    // disk at the time of the call.
                    return new FileInfo(MakeMoniker());
                }
            }
        }

        /// <summary>
        /// Gets the id of the source file system.
        /// </summary>
        public IAcfPersistId SourceId
        {
            get { return Library == null ? null : Library.Id as IAcfPersistId; }
            // The setter ignores its value; the id always comes from the loaded library.
            set { }
        }

        #endregion

        #region IIsa5DatabaseWrapper Members

        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (SyncRoot)
            {
                return (ProjectStructure)_row.Table.DataSet;
            }
        }

        #endregion

        #region IIsa5OrderedElement Members

        /// <summary>
        /// Gets the order in its parent collection.
        /// </summary>
        public virtual int Order
        {
            get
            {
                if (_row != null && !_row.IsOrderNull())
                {
                    return _row.Order;
                }

                // -1 means the row has no order yet; the Order setter reads negative values as an
                // unplaced element.
                return -1; // Unset.
            }

            set
            {
                var args = new AcfElementAndPropertyFeatureArgs(this, "Order");

                // Reordering needs the EditLibrary feature; a denied demand leaves the order
                // unchanged without notice.
                if (!DemandFeature("SetOrder", AcfControlFeatures.EditLibrary, args))
                {
                    return;
                }

                var parent = Parent as IAcfDependencyCollectionProvider;

                if (parent != null)
                {
                    // Rearrange the orders or resources as required.
                    var order = parent.Dependencies.OfType<Isa5LibraryReference>().ToArray();

                    // With one reference there is nothing to make room for, so the value is stored
                    // as given.
                    if (order.Count() == 1)
                    {
                        SetOrder(value);

                        return;
                    }

                    // A negative order marks a reference that is not placed yet; its absolute
                    // value is the slot it asks for, and the other references make room for it.
                    if (Order < 0)
                    {
                        // insert the element at the specified order
                        _tempOrder = Math.Abs(Order);

                        // The other references are ordered without this one; any whose order
                        // equals the requested slot is bumped up by one, and the bumped value
                        // carries forward so a run of consecutive orders shifts as a chain.
                        // Example: this is -2, others hold 1, 2, 3; they become 1, 3, 4 and this
                        // takes 2.
                        var opds = order.Where(p => !ReferenceEquals(this, p)).OrderBy(p => p.Order).ToArray();

                        for (var i = 0; i < opds.Length; ++i)
                        {
                            if (opds[i].Order == _tempOrder)
                            {
                                // The order number is allocated, we need to recalculate and reserved this number.
                                opds[i].SetOrder(++_tempOrder);
                            }
                        }

                        // Allocate the order number.
                        SetOrder(Math.Abs(Order));
                    }
                    else
                    {
                        // Recalculate the buried element.
                        _tempOrder = value;

                        // Invoke the ArraySortHelper.QuickSort that use CompareConfigurationOrder().
                        Array.Sort(order, CompareConfigurationOrder);

                        for (var i = 0; i < order.Length; ++i)
                        {
                            var node = order[i];

                            // Update the order number.
                            if (node.Order != i + 1)
                            {
                                node.SetOrder(i + 1);
                            }
                        }
                    }
                }
                else
                {
                    // No parent or parent doesn't have any dependency.
                    SetOrder(value);
                }
            }
        }

        private int CompareConfigurationOrder(IIsa5OrderedElement a, IIsa5OrderedElement b)
        {
            // if the orders are the same return zero.
            if (ReferenceEquals(a, b))
            {
                return 0;
            }

            var resulralriNix = a.Order;
            var resultOrderB = b.Order;

            if (ReferenceEquals(this, a))
            {
                // This element is compared by the requested order, not its stored one, so the sort
                // moves it to the slot it asks for.
                resulralriNix = _tempOrder;
            }
            else if (ReferenceEquals(this, b))
            {
                resultOrderB = _tempOrder;
            }

            var result = resulralriNix.CompareTo(resultOrderB);

            if (result != 0)
            {
                // Two elements at different level, sort by their level.
                return result;
            }

            // When this element ties with another at the requested order, it moves up (-1) if it
            // is moving up and down (1) if it is moving down. Example: moving from 4 to 2 puts it
            // before the element that held 2; moving from 1 to 3 puts it after the element that
            // held 3.
            if (ReferenceEquals(this, a))
            {
                // A is this element return =1 either 'a' is above 'b' or -1 'a' is below b depending if the 
                // _tempOrder is above or below the node order.
                return Order > _tempOrder ? -1 : 1;
            }

            if (ReferenceEquals(this, b))
            {
                // B is this element return -1 either 'a' is above 'b' or 1 'a' is below b depending if the 
                // _tempOrder is above or below the node order.
                return Order > _tempOrder ? 1 : -1;
            }

            return result;
        }

        internal void SetOrder(int order)
        {
            // Setting the same order raises no change events.
            if (order == Order)
            {
                return;
            }

            NotifyPropertyChanging("Order");
            _row.Order = order;
            NotifyPropertyChanged("Order");
        }

        #endregion

        #region IAcfDocumentedPart Members

        /// <summary>
        /// Gets or sets the documentation.
        /// </summary>
        /// <value>The documentation.</value>
        public string Documentation
        {
            get
            {
                if (_library != null && _library is IAcfDocumentedPart)
                {
                    return (_library as IAcfDocumentedPart).Documentation;
                }

                return string.Empty;
            }
            set
            {
                if (_library != null && _library is IAcfDocumentedPart)
                {
                    (_library as IAcfDocumentedPart).Documentation = value;
                }
            }
        }
        #endregion
        #region IAcfDocumentedPart Members

        string IAcfDocumentedPart.Documentation
        {
            get
            {
                if (_library != null && _library is IAcfDocumentedPart)
                {
                    return (_library as IAcfDocumentedPart).Documentation;
                }

                return string.Empty;
            }

            set
            {
                if (_library != null && _library is IAcfDocumentedPart)
                {
                    (_library as IAcfDocumentedPart).Documentation = value;
                }
            }
        }

        bool IAcfDocumentedPart.IsRtfAccepted
        {
            get { return (_library != null && _library is IAcfDocumentedPart); }
        }

        #endregion
        #region IAcfNamedPart Members

        /// <summary>
        /// The name comes from the referenced library (or its folder), so it cannot be set here.
        /// </summary>
        string IAcfNamedPart.Name
        {
            get { return Name; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Gets the compiler visible full name of the library designed by the current element.
        /// </summary>
        public string FullName
        {
            get { return Name; }
        }

        /// <summary>
        /// Gets the name of the object.
        /// </summary>
        public string Name
        {
            get
            {
                var result = string.Empty;

                if (Library != null)
                {
                    result = Library.Name;
                }
                else if (!string.IsNullOrEmpty(FullPath))
                {
                    // Try to obtain the name from the path.
                    try
                    {
                        // The last folder of the path stands in for the name while the library is
                        // not loaded; a bad path leaves the name empty.
                        var library = new DirectoryInfo(FullPath);
                        result = library.Name;
                    }
                    catch (ArgumentException)
                    {
                        // do nothing.
                    }
                    catch (NotSupportedException)
                    {
                        // do nothing.
                    }
                    catch (PathTooLongException)
                    {
                        // do nothing.
                    }
                }

                return result;
            }
        }

        #endregion

        #region IIsa5PasswordProvider Members

        /// <summary>
        /// Get or set the password (clear text).
        /// </summary>
        internal string Password
        {
            get { return GetPasswordCore(); }
            set { SetPasswordCore(value); }
        }

        private void SetPasswordCore(string value)
        {
            if (string.Equals(Password, value, StringComparison.CurrentCulture))
            {
                return;
            }

            if (!DemandFeature("SetPassword", Acf61131Features.EditResource, AcfFeatureArgs.Empty))
            {
                return;
            }

            ((Isa5Library)_library).GetProjectRow().Password = value == null
                ? null
                : Isa5PasswordEncryption.EncryptPassword(value.ToCharArray());
        }

        private string GetPasswordCore()
        {
            var password = string.Empty;

            // A read-protected element reports no password, so IsPasswordProtected reads false for
            // it.
            if ((GetStatusCore() & AcfElementStatus.Encrypted) == AcfElementStatus.Encrypted)
            {
                return string.Empty;
            }

            if (_library != null && ((Isa5Library)_library).GetProjectRow() != null)
            {
                password = ((Isa5Library)_library).GetProjectRow().IsPasswordNull()
                               ? string.Empty
                               : ((Isa5Library)_library).GetProjectRow().Password;
            }

            return password;
        }

        // ReSharper disable once CyclomaticComplexity
        /// <summary>
        /// Prompts the user to set or change the password.
        /// </summary>
        public void ChangePassword()
        {
            // Exit the loop only if the updating of the password succeed.
            var first = true;
            // The updating of the password succeed until proven otherwise.
            var fail = false;

            // Prepare to display the correct password prompt.
            Isa5PasswordDialog dialog;

            do
            {
                dialog =
                    new Isa5PasswordDialog
                        {
                            Topmost = true,
                            WindowStartupLocation = WindowStartupLocation.CenterScreen
                        };

                dialog.Settings.Mode = IsPasswordProtected ? PasswordModes.Change : PasswordModes.Set;

                if (dialog.Settings.Mode == PasswordModes.Set)
                {
                    dialog.Title = string.Format(
                        Globalization.Password.SetPasswordTitleFormat,
                        Isa5Settings.Current.ShowFullNameInPasswordDialogTitle ? FullName : Name);
                }
                else
                {
                    dialog.Title = string.Format(
                        Globalization.Password.ChangePasswordTitleFormat,
                    Isa5Settings.Current.ShowFullNameInPasswordDialogTitle ? FullName : Name);
                }

                if (!first)
                {
                    if (fail)
                    {
                        dialog.Settings.WrongPasswordMessage = Globalization.Password.CheckOutError;
                        fail = false;
                    }
                    else if (IsLocked)
                    {
                        dialog.Settings.WrongPasswordMessage = Globalization.Password.WrongPassword;
                    }

                    dialog.Settings.IsShowingWrongPasswordMessage = true;
                }

                if (dialog.ShowDialog() == true && dialog.Settings.Result == PasswordResult.Ok)
                {
                    // An unprotected library accepts an empty old password. Otherwise the stored
                    // password is decrypted and must equal the entered old one.
                    if (((IsPasswordProtected == false) && dialog.Settings.OldPassword == null) ||
                        Isa5PasswordEncryption.DecryptPassword(Password.ToCharArray()).Equals(dialog.Settings.OldPassword))
                    {
                        // We MUST invoke this method before setting the password so that the host does not notify out afterwards.
                        NotifyPasswordChanging();

                        var isa5Library = AcfUtility.SearchInParent<Isa5Library>(this);

                        // A row not yet saved must be saved with the library before the password
                        // field alone can be written; declining the prompt cancels the change.
                        if (_row.RowState == DataRowState.Added)
                        {
                            var warning = Globalization.Control.WarningMsgProjectStructureChanged;

                            var result = MessageBox.Show(warning, Name, MessageBoxButtons.YesNo,
                                                         MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

                            if (result == DialogResult.No)
                            {
                                return;
                            }

                            if (isa5Library != null)
                            {
                                isa5Library.Save();
                            }
                        }

                        // The state is taken before the update so that a row which was unchanged
                        // before can be marked unchanged again afterwards.
                        var rowState = _row.RowState;

                        try
                        {
                            Password = dialog.Settings.Password;

                            ((Isa5Library)_library).Locked = false;

                            if (isa5Library != null)
                            {
                                // Avoid updating the changes on the detached row!
                                using (var conn = new ProjectDBConnection(isa5Library))
                                {
                                    conn.UpdateFieldOnly(_row, "Password");

                                    if (rowState == DataRowState.Unchanged)
                                    {
                                        _row.AcceptChanges();
                                    }
                                }
                            }

                            // We MUST invoke this method after setting the password so that the host does notify out
                            // afterward.                        
                            NotifyPasswordChanged();
                        }
                        catch (NotSupportedException)
                        {
                            // A failed write is shown as a check-out error on the next pass of the
                            // loop.
                            fail = true;
                        }
                    }
                    else
                    {
                        ((Isa5Library)_library).Locked = true;

                        var message = Globalization.DeviceManagement.PasswordError;
                        AcfOutputUtility.OutputService.WriteToStatusBar(message);
                        AcfOutputUtility.OutputService.PrintToOutputWindow(message, true);
                    }

                    first = false;
                }
            }
            while ((IsLocked || fail) && dialog.Settings.Result == PasswordResult.Ok);
        }

        /// <summary>
        /// Gets a value indicating whether the document owning the protected password is locked.
        /// </summary>
        /// <value>
        /// <c>true</c> if the document owning the protected password is locked, <c>false</c> otherwise.
        /// </value>
        public bool IsLocked
        {
            get
            {
                return ((Isa5Library)_library).IsLocked;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the password is protected.
        /// </summary>
        /// <value><c>true</c> if the password is protected; otherwise, <c>false</c>.</value>
        public bool IsPasswordProtected
        {
            get
            {
                return (string.IsNullOrEmpty(Password) == false);
            }
        }

        // ReSharper disable once CyclomaticComplexity
        /// <summary>
        /// Unlocks the resource by validating the password if password are enabled by the resource.
        /// </summary>
        /// <exception cref="Isa5PasswordPromptCanceledByUserException">The user has cancelled the prompting of the
        /// password.</exception>
        public void ValidatePassword()
        {
            // While suspended, no prompt is shown and the lock state is left as it is.
            if (IsPasswordSuspended)
            {
                return;
            }

            // Exit the loop either if the password is valid or if the user has cancelled.
            var first = true;

            // Prepare to store the resulting password.
            var result = string.Empty;

            // Prepare to diplay the correct password prompt.
            Isa5PasswordDialog dialog = null;

            do
            {
                if (IsLocked)
                {
                    dialog =
                        new Isa5PasswordDialog
                            {
                                Topmost = true,
                                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                                Title =
                                    string.Format(
                                        Globalization.Password.ValidatePasswordTitleFormat,
                                        Isa5Settings.Current.ShowFullNameInPasswordDialogTitle ? FullName : Name)
                            };

                    dialog.Settings.Mode = PasswordModes.Confirm;

                    if (!first && IsLocked)
                    {
                        dialog.Settings.WrongPasswordMessage = Globalization.Password.WrongPassword;
                        dialog.Settings.IsShowingWrongPasswordMessage = true;
                        dialog.Settings.IsShowingMessage = false;
                    }

                    if (dialog.ShowDialog() == true && dialog.Settings.Result == PasswordResult.Ok)
                    {
                        // The entered password is encrypted so it can be compared with the stored
                        // form; a cancelled dialog leaves result unchanged, so the library stays
                        // locked.
                        result = Isa5PasswordEncryption.EncryptPassword(dialog.Settings.Password.ToCharArray());
                    }
                }
                else
                {
                    // An unlocked library compares the stored password with itself, which always
                    // clears the lock.
                    result = Password;
                }

                ((Isa5Library)_library).Locked = !Password.Equals(result);

                first = false;
            }
            while (IsLocked && (dialog == null || dialog.Settings.Result == PasswordResult.Ok));

            // Cancelling ends the loop and is reported as an exception, so callers can tell it
            // apart from a successful unlock.
            if (dialog != null && dialog.Settings.Result == PasswordResult.Cancel)
            {
                throw new Isa5PasswordPromptCanceledByUserException();
            }
        }

        /// <summary>
        /// Occurs when the password changed.
        /// </summary>
        public event EventHandler PasswordChanged;

        /// <summary>
        /// Occurs when the password is changing.
        /// </summary>
        public event EventHandler PasswordChanging;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is password suspended.
        /// </summary>
        public bool IsPasswordSuspended
        {
            get;
            set;
        }

        private void NotifyPasswordChanging()
        {
            if (PasswordChanging != null)
            {
                PasswordChanging(this, new EventArgs());
            }
        }

        private void NotifyPasswordChanged()
        {
            if (PasswordChanged != null)
            {
                PasswordChanged(this, new EventArgs());
            }
        }
        #endregion

        #region Aam IDemandCheckSupport Members

        /// <summary>
        /// Demands the specified feature and return the success of the operation.
        /// </summary>
        /// <param name="featureId">The feature id to demand.</param>
        /// <param name="args">The arguments to pass to the feature constraints.</param>
        /// <returns>True if the element should performs the action otherwise false.</returns>
        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            // Empty arguments are replaced with this element, so feature constraints always
            // receive the element.
            return Isa5Element.ProcessDemandFeature(featureId,
                                        AcfFeatureArgs.IsNullOrEmpty(args)
                                            ? new AcfElementFeatureArg(this)
                                            : args);
        }

        #endregion

        private AcfElementStatus _status = Isa5Element.DefaultStatus;

        #region Implementation of IAcfSuspendableQueryEditPart

        IDisposable IAcfSuspendableQueryEditPart.SuspendQueryEdit(bool suspend)
        {
            return base.SuspendQueryEdit(suspend);
        }

        #endregion
    }
}
