/*
 * Builds the library's starting collections (data types, configurations, defined words and device
 * targets) from the loaded project data set and merges in elements from referenced libraries. Rows
 * in the DataRowState.Deleted state are skipped, and external elements are combined with Union and
 * Isa5SymbolicElementComparer, so an external element equal to one already collected is dropped.
 * Defined words and targets are built lazily on first access and passed to PostInitializeChild.
 * The same class also reads and writes the library name, tracks the dirty state, and loads and
 * saves the library file under SyncRoot, releasing the file lock around a save and locking the
 * file exclusively again afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data;
using System.Diagnostics;
using System.Text;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.Globalization;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.DotNet.Util;

using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.ObviFen.FeatureMatrix.Features.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Legacy;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Aam;
using ZalveLia.ObviFen.Viewpoints;


#region Using TYPE


#endregion


namespace ZalveLia.ObviFen.Control.Iec61131
{
    /// <summary>
    /// Represents a library of IEC 61131 POUs, data types and configurations.
    /// </summary>
    public partial class Isa5Library : AcfLibrary,  IIsa5Library
    {

        #region -- GetInitialXXXX() --

        /// <summary>
        /// Folds each reference that has a loaded Library into the running sequence. Union keeps
        /// the first of any comparer-equal elements, so local types win over external ones with the
        /// same symbol. The reference getters run eagerly inside Aggregate, but the unions are only
        /// enumerated when the result is read.
        /// </summary>
        private IEnumerable<IAcfDataType> AggregateExternalDataTypes(IEnumerable<IAcfDataType> dataTypes)
        {
            // References must have their libraries initialized before their resource getters are
            // called below.
            InitializedReferencedLibrariesIfRequired();

            return Dependencies.OfType<Isa5LibraryReference>().Where(reference => reference.Library != null).Aggregate(dataTypes, 
                (current, libraryReference) => current.Union(
                    libraryReference.GetArrayStructureTypes().Concat(libraryReference.GetDataTypesFromResources()), 
                    new Isa5SymbolicElementComparer<IAcfDataType>()));
        }

        /// <summary>
        /// Works like the data type aggregation: pous from referenced libraries are appended, and
        /// any that the comparer matches to one already present are dropped.
        /// </summary>
        private IEnumerable<IAcfPou> AggregateExternalFunctionFunctionBlocks( IEnumerable<IAcfPou> pous)
        {
            InitializedReferencedLibrariesIfRequired();

            return Dependencies.OfType<Isa5LibraryReference>().Aggregate(pous,
                (current, libraryReference) => current.Union(
                    libraryReference.GetFunctionFunctionBlocksFromResources(), 
                    new Isa5SymbolicElementComparer<IAcfPou>()));
        }

        /// <summary>
        /// Local defined words come first, so a same-named external word does not replace a local
        /// one.
        /// </summary>
        private IEnumerable<IAcfDefinedWord> AggregateExternalDefinedWords( IEnumerable<IAcfDefinedWord> definedWords)
        {
            InitializedReferencedLibrariesIfRequired();

            return Dependencies.OfType<Isa5LibraryReference>().Aggregate(definedWords,
                (current, reference) => current.Union(
                    reference.GetDefinedWords(), 
                    new Isa5SymbolicElementComparer<IAcfDefinedWord>()));
        }

        /// <summary>
        /// Called at the start of every aggregation so each external lookup sees an initialized
        /// library.
        /// </summary>
        private void InitializedReferencedLibrariesIfRequired()
        {
            foreach( Isa5LibraryReference reference in Dependencies.OfType<Isa5LibraryReference>())
            {
                reference.InitializeLibraryIfRequired();
            }
        }

        private IEnumerable<IAcfFunctionBlock> GetInitialFunctionBlocks()
        {
            if (_project == null)
            {
                return Enumerable.Empty<IAcfFunctionBlock>();
            }

            // Function blocks, service interfaces and properties are all treated as function
            // blocks. The cast is deferred, so a pou of these kinds that does not implement
            // IAcfFunctionBlock only throws when the sequence is enumerated.
            IEnumerable<IAcfFunctionBlock> fbs = GetInitialPous().Where(pou => pou.Kind == AcfPouKind.FunctionBlock || pou.Kind == AcfPouKind.ServiceInterface || pou.Kind == AcfPouKind.Property).Select(pou => (IAcfFunctionBlock)pou);
            return fbs;
        }

        private IEnumerable<IAcfDataType> GetInitialFunctionBlockTypes()
        {
            // Function blocks are exposed as data types so they can appear in the data type
            // collection alongside ordinary types.
            return GetInitialFunctionBlocks().Cast<IAcfDataType>();
        }

        protected override IAcfCollection<IAcfDataType> CreateInitialDataTypes()
        {
            // The order sets precedence for the later Union: function block types first, then
            // local data types, then external ones.
            IEnumerable<IAcfDataType> dataTypes = GetInitialFunctionBlockTypes().Concat(GetInitialDataTypes());
            dataTypes = AggregateExternalDataTypes(dataTypes);
            return new Isa5DataTypeCollection(dataTypes);
        }

        protected IEnumerable<IAcfConfiguration> GetInitialConfigurations()
        {
            if (_project == null)
            {
                return Enumerable.Empty<IAcfConfiguration>();
            }



            // Deleted rows are filtered out because reading fields of a deleted DataRow throws
            // DeletedRowInaccessibleException.
            var configurations = _project.Configurations.Where(row => row.RowState != DataRowState.Deleted).Select(row => row.GetWrapper());
            return configurations;
        }

        protected override IAcfCollection<IAcfConfiguration> CreateInitialConfigurations()
        {

            Isa5ConfigurationCollection<IAcfConfiguration> acc = new Isa5ConfigurationCollection<IAcfConfiguration>(GetInitialConfigurations());

            // tell configuration how to show target feature matrix
            InitTargetInfoFeatureMatrix(GetDeviceInfos());

            return acc;
        }


        private IEnumerable<IAcfDefinedWord> GetInitialDefinedWords()
        {
            if (_project == null)
            {
                return Enumerable.Empty<IAcfDefinedWord>();
            }
            // Defined words are sorted by their wrapper's Order value, so local words keep a
            // stable order before external ones are appended.
            var definedWords = _project.Defines.Where(row => row.RowState != DataRowState.Deleted).OrderBy(row => row.GetWrapper().Order).Select(row => row.GetWrapper());
            return definedWords;
        }

        private IAcfCollection<IAcfDefinedWord> CreateInitialDefinedWords()
        {
            var definedWords = GetInitialDefinedWords();
            definedWords = AggregateExternalDefinedWords(definedWords);
            // The collection receives the feature-matrix entries for adding and removing defined
            // words, the merged items and a globalized text for new identifiers.
            return new Isa5NamedPartCollection<IAcfDefinedWord>(
                Isa5Iec61131Features.AddDefinedWord,
                Isa5Iec61131Features.RemoveDefinedWord,
                definedWords,
                ObviFen.Globalization.Control.NewDefinedIdentifier);
        }

        protected virtual IAcfCollection<IAcfPou> ParseOperators(string body)
        {
            Isa5PouCollection pous = new Isa5PouCollection();

            // Splitting on '\r' alone leaves any '\n' at the start of each following piece. The
            // first piece is skipped, and the rest are read in groups of four lines per operator.
            string[] bodySplit = body.Split('\r');
            // A group is read only while at least one piece follows it. With 10 pieces, groups
            // start at 1 and 5 (pieces 1..8) and piece 9 is not read. With 9 pieces, only the
            // group at 1 is read.
            for (int i = 1; i < bodySplit.Length - 4; i += 4)
            {
                string[] line = new string[4];
                Array.Copy(bodySplit, i, line, 0, 4);
                IAcfOperator op = new Isa5Operator(line);
                pous.Add(op);
                // The operator named OneGainName is also added a second time as an Isa5Corner
                // built from the same four lines.
                if (op.Name.Equals(Isa5Operator.OneGainName))
                {
                    string[] cornerLine = new string[4];
                    Array.Copy(bodySplit, i, cornerLine, 0, 4);
                    Isa5Corner co = new Isa5Corner(cornerLine);
                    pous.Add(co);
                }
            }
            return pous;
        }

        private IAcfCollection<IAcfDefinedWord> InitializeDefinedWords()
        {
            // The field is assigned before PostInitializeChild and before the handler is
            // subscribed. Because GetDefinedWords only calls this while the field is null,
            // OnListChanged is subscribed once per created collection.
            _definedWords = CreateInitialDefinedWords();
            PostInitializeChild(_definedWords);
            ListChanged += OnListChanged;
            return _definedWords;
        }

        /// <summary>
        /// Lazy accessor: the first call builds and caches the collection, and later calls return
        /// the same instance.
        /// </summary>
        private IAcfCollection<IAcfDefinedWord> GetDefinedWords()
        {
            if (_definedWords == null)
            {
                return InitializeDefinedWords();
            }
            return _definedWords;
        }
        private IEnumerable<IAcfDeviceInfo> GetInitialTargets()
        {
            if (_project == null)
            {
                return Enumerable.Empty<IAcfDeviceInfo>();
            }
            var targets = _project.Target.Where(row => row.RowState != DataRowState.Deleted).Select(row => row.GetWrapper());
            return targets;
        }

        /// <summary>
        /// An empty collection is created when no project is loaded. Relayed events are switched
        /// off on the new collection in both cases.
        /// </summary>
        private IAcfCollection<IAcfDeviceInfo> CreateInitialTargets()
        {
            Isa5TargetCollection targets;
            if (_project == null)
            {
                targets = new Isa5TargetCollection();
            }
            else
            {
                targets = new Isa5TargetCollection( GetInitialTargets());
            }
            targets.RaiseRelayedEvents = false;
            return targets;
        }

        private IAcfCollection<IAcfDeviceInfo> InitializeTargets()
        {
            _targets = CreateInitialTargets();
            PostInitializeChild( _targets );
            return _targets;
        }

        /// <summary>
        /// Lazy accessor mirroring GetDefinedWords, without a list-changed subscription.
        /// </summary>
        private IAcfCollection<IAcfDeviceInfo> GetTargets()
        {
            if (_targets == null)
            {
                return InitializeTargets();
            }
            return _targets;
        }
        #endregion

        #region -- AcfElement members --

        protected override AcfPersistId CreateIdCore()
        {
            // The persistent id is derived from the element GUID's string form, so it stays stable
            // as long as ElementGuid does.
            return new Isa5LibraryPersistId(this.ElementGuid.ToString());
        }

        protected override string GetNameCore()
        {
            if (_project == null)
            {
                return string.Empty;
            }
            // The name comes from the first non-deleted row of the Project table. First throws
            // InvalidOperationException when no such row exists.
            var configuration = _project.Project.Where(row => row != null && row.RowState != DataRowState.Deleted).First();
            // IsNameNull covers a DBNull Name column, which would otherwise throw on read.
            if (configuration == null || configuration.IsNameNull())
            {
                return string.Empty;
            }
            return configuration.Name;
        }

        protected override void SetNameCore(string newName)
        {
            // The name-changing notification is raised before the row is modified.
            OnNameChanging();



            var configuration = _project.Project.Where(row => row.RowState != DataRowState.Deleted).First();
            configuration.Name = newName;
        }
        #endregion

        #region -- IAcfFileSystemBound members --
        public string Moniker
        {
            get
            {
                // Returns the full path of the bound file, or an empty string when no file is
                // bound.
                lock (base.SyncRoot)
                {
                    if (_fileInfo != null)
                    {
                        return _fileInfo.FullName;
                    }
                    return string.Empty;
                }
            }
            set
            {
                lock (base.SyncRoot)
                {
                    // The notification is raised after the lock is released.
                    _fileInfo = new FileInfo(value);
                }
                base.NotifyPropertyChanged("moniker");
            }
        }
        #endregion

        #region -- IAcfSharedLibraryIndicator members --

        public bool IsDirty
        {
            get
            {
                lock (base.SyncRoot)
                {
                    // The library counts as dirty if the flag was set or the data set holds
                    // uncommitted changes. Setting IsDirty to false clears only the flag, so
                    // pending data set changes still report true.
                    return _anyPropertyOrListChanged ||
                        _project != null && _project.HasChanges();
                }
            }
            set
            {
                lock (base.SyncRoot)
                {
                    // An unchanged value returns early, with no logging and no IsDirty
                    // notification.
                    if (_anyPropertyOrListChanged == value)
                    {
                        return;
                    }
                    _anyPropertyOrListChanged = value;
                }
                if (Isa5Logger.Logger.IsInfoEnabled)
                {
                    if (value)
                    {
              
                            // Skips this setter's own frame, so the trace starts at the caller.
                            StackTrace st = new StackTrace(1);
                            // Deep stacks are cut to their five innermost frames followed by
                            // "...". The builder capacity assumes about 250 characters per frame.
                            // Shallow stacks are logged whole.
                            if (st.FrameCount > 5)
                            {
                                StringBuilder sb = new StringBuilder("Library.IsDirty StackTrace:" + Environment.NewLine, 250 * 5 + 25);
                                for (int i = 0; i < 5; i++)
                                {
                                    System.Diagnostics.StackFrame[] frames = st.GetFrames();
                                    if (frames != null)
                                    {
                                        sb.AppendLine(frames[i].GetMethod().ToString());
                                    }
                                }
                                sb.Append("...");
                                Isa5Logger.Logger.Info(sb);
                            }
                            else
                            {
                                Isa5Logger.Logger.Info("Library.IsDirty StackTrace:" + Environment.NewLine + st);
                            }
                    }
                }
                NotifyPropertyChanged("IsDirty");
            }
        }
        #endregion

        #region -- internal methods --

        #endregion

        #region -- IAcfFileSystemBound members --
        public void Load()
        {
            Isa5Logger.Logger.Info("Entering Load()");
            lock (base.SyncRoot)
            {
                // Loads from the currently bound file. The exclusive file lock is taken only when
                // the project actually loaded.
                LoadProject( _fileInfo );

                if (IsProjectLoaded)
                {
                    LockExclusive(_fileInfo);
                }
            }
        }
        #endregion

        #region -- IAcfFileSystemBound members --
        public void LoadAsReadOnly()
        {
            Isa5Logger.Logger.Info("Entering LoadAsReadOnly()");
            lock (base.SyncRoot)
            {
                try
                {
                    LoadProject(_fileInfo);
                }
                finally
                {
                    // The multi-user status flag is cleared even if loading throws, and no
                    // exclusive lock is taken in read-only mode.
                    _status &= ~AcfElementStatus.MultiUser;
                }
            }
        }
        #endregion

        #region -- IAcfFileSystemBound members --
        public virtual void Load(string moniker)
        {
            Isa5Logger.Logger.Info("Entering Load(string)");
            // An empty moniker is rejected the same way as null.
            if (string.IsNullOrEmpty(moniker))
            {
                throw new ArgumentNullException("moniker");
            }

            var fileInfo = new FileInfo(moniker);
            lock (base.SyncRoot)
            {
                LoadProject(fileInfo);

                if (IsProjectLoaded)
                {
                    LockExclusive(fileInfo);
                }
            }
        }
        #endregion

        #region -- IAcfFileSystemBound members --

        public virtual void Save()
        {
            Isa5Logger.Logger.Info("Entering Save()");
            // File watching is suspended during the save, presumably so the library's own writes
            // are not seen as external changes.
            var fileWatcherSvc = this.GetService(typeof(SAcfFileWatcher)) as IAcfFileWatcher;
            lock (base.SyncRoot)
            {
                // Only the outermost Save call unlocks the file and relocks it in the finally
                // block, so a nested Save does not release the lock early.
                var recursiveCall = _bSaveCalledRecursive;
                try
                {
                    if (fileWatcherSvc != null)
                    {
                        fileWatcherSvc.SuspendFileToWatch(null);
                    }

                    if (!recursiveCall)
                    {
                        _bSaveCalledRecursive = true;
                        Unlock();
                    }
                    // When the definition file's parent directory still exists but the project
                    // file is missing, the library directory is moved to the project file's
                    // directory before saving there.
                    var currentLibraryDirectoryExistUptoParentDirectory = System.IO.Directory.GetParent(GetFileSystemPath(AcfFileSystemBindingKind.AcfDefinition).FullName).FullName;
                    if (System.IO.Directory.Exists(currentLibraryDirectoryExistUptoParentDirectory) && !(GetFileSystemPath(AcfFileSystemBindingKind.AcfProject)).Exists)
                    {
                        var newLibraryDirectoryNameWithoutAcfFileSystemPath = System.IO.Directory.GetParent(GetFileSystemPath(AcfFileSystemBindingKind.AcfProject).FullName).FullName;
                        // For a project file at C:\Libs\New\f, the new directory is C:\Libs\New
                        // and its parent C:\Libs is created if missing, because Directory.Move
                        // needs an existing destination parent.
                        string parentDirectoryName = System.IO.Path.GetDirectoryName(newLibraryDirectoryNameWithoutAcfFileSystemPath.TrimEnd(System.IO.Path.DirectorySeparatorChar));
                        if (!string.IsNullOrEmpty(parentDirectoryName) && !System.IO.Directory.Exists(parentDirectoryName))
                        {
                            System.IO.Directory.CreateDirectory(parentDirectoryName);
                        }
                        System.IO.Directory.Move(currentLibraryDirectoryExistUptoParentDirectory, newLibraryDirectoryNameWithoutAcfFileSystemPath);
                        var newFileInfo = new System.IO.FileInfo(System.IO.Path.Combine(newLibraryDirectoryNameWithoutAcfFileSystemPath, _fileInfo.Name));
                        SaveProject(newFileInfo, true);
                    }
                    else
                    {
                        // Normal case: save in place to the bound file.
                        SaveProject(_fileInfo, false);
                    }
                }
                finally
                {
                    if (!recursiveCall)
                    {
                        _bSaveCalledRecursive = false;
                        // Relocks the bound file and resumes watching even when saving throws.
                        LockExclusive(_fileInfo);
                    }
                    if (fileWatcherSvc != null)
                    {
                        fileWatcherSvc.ResumeFileToWatch(null);
                    }
                }
            }
        }
        #endregion

        #region -- IAcfFileSystemBound members --
        public void Save(string moniker)
        {
            Isa5Logger.Logger.Info("Entering Save(string)");
            var newFile = new FileInfo(moniker);
            lock (base.SyncRoot)
            {
                try
                {
                    Unlock();
                    var directoryInfo = System.IO.Directory.GetParent(newFile.FullName);
                    // The library is renamed to the target folder's name when they differ,
                    // ignoring case. For example, saving to C:\Libs\Pump\f renames it to "Pump".
                    if (!directoryInfo.Name.Equals(base.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        base.Name = directoryInfo.Name;
                    }
                    if (this.Moniker != newFile.FullName)
                    {
                        // When saving to a different path, the whole current library directory is
                        // copied next to the new file before saving, so files other than the
                        // project file come along.
                        string currentLibraryDirectoryExistUptoParentDirectory = System.IO.Path.GetDirectoryName( this.Moniker);

                        FileSystem.DirectoryCopy(currentLibraryDirectoryExistUptoParentDirectory,
                             System.IO.Path.GetDirectoryName(newFile.FullName));
                    }
                    SaveProject(newFile, true);
                }
                finally
                {
                    // After the save, the lock is taken on the new file rather than the previously
                    // bound one.
                    LockExclusive(newFile);
                }
            }
        }
        #endregion
  
    }
}
