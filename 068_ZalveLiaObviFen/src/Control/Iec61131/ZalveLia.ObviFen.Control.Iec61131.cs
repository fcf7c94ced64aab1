/*
 * Extends the resource class with a backup of downloaded build files into suffixed copies, a
 * parser that turns four-column CSV lines into hidden constant system variables, an
 * interrupt-identity comparer, a lookup of function POU file paths and a GUID that is created on
 * first read. The resource collection checks ownership on insert and then assigns a resource
 * number. On remove or clear it suspends the password, queues the resource's folder in the library
 * tombstone, and empties the element's child collections. Task, sub-program and task collection
 * types fix their item types and feature identifiers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus;
using ZalveLia.Acf.Fieldbus.Aam;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.Globalization;
using ZalveLia.Acf.Grammars.CsvParser;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Globalization;
using static ZalveLia.ObviFen.ProjectStructure;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.Workbench;
using Strings = ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    public partial class Isa5Resource : AcfResource, IIsa5Resource, IAcfSuspendableQueryEditPart
    {
        /// <summary>
        /// One validator instance is shared by every Isa5Resource.
        /// </summary>
        private static readonly Isa5ResourceValidator _validator = new Isa5ResourceValidator();

        /// <summary>
        /// Copies link info, MDF config and report, and the symbol tables from sourcePath,
        /// inserting ".s" before the extension, and also a ".d" copy of the debug xtc. Every call
        /// passes fileList and false to Isa5FileManagement.CopyFile. destinationPath is joined by
        /// plain concatenation for these files, so it must already end with a directory separator.
        /// </summary>
        public void BackupDownloadFiles(string sourcePath, string destinationPath,
            IList<string> fileList)
        {
            // The upper-cased name prefixes each file, e.g. resource "Res1" maps
            // "RES1_SymbolsDebug.xcc" to "RES1_SymbolsDebug.s.xcc".
            string resourceName = Name.ToUpper();

            // Replace touches only the destination name and rewrites every ".mtc" occurrence in
            // ENDING_LINKINFO_FILENAME to ".s.mtc".
            Isa5FileManagement.CopyFile(Path.Combine(sourcePath, resourceName + ENDING_LINKINFO_FILENAME),
                destinationPath + resourceName + ENDING_LINKINFO_FILENAME.Replace(".mtc", ".s.mtc"), false, fileList);
            Isa5FileManagement.CopyFile(Path.Combine(sourcePath, "MdfConf.txt"), destinationPath + "MdfConf.s.txt", false, fileList);
            Isa5FileManagement.CopyFile(Path.Combine(sourcePath, resourceName + "_MdfLinkReport.mtc"),
                destinationPath + resourceName + "_MdfLinkReport.s.mtc", false, fileList);

            Isa5FileManagement.CopyFile(Path.Combine(sourcePath, resourceName + "_SymbolsDebug.xcc"),
                destinationPath + resourceName + "_SymbolsDebug.s.xcc", false, fileList);
            Isa5FileManagement.CopyFile(Path.Combine(sourcePath, resourceName + "_SymbolsDebug.xtc"),
                destinationPath + resourceName + "_SymbolsDebug.s.xtc", false, fileList);
            // The same debug xtc source is copied a second time under a ".d.xtc" name.
            Isa5FileManagement.CopyFile(Path.Combine(sourcePath, resourceName + "_SymbolsDebug.xtc"),
                destinationPath + resourceName + "_SymbolsDebug.d.xtc", false, fileList);

            Isa5FileManagement.CopyFile(Path.Combine(sourcePath, resourceName + "_SymbolsTarget.xcc"),
                destinationPath + resourceName + "_SymbolsTarget.s.xcc", false, fileList);
            Isa5FileManagement.CopyFile(Path.Combine(sourcePath, resourceName + "_SymbolsTarget.xtc"),
                destinationPath + resourceName + "_SymbolsTarget.s.xtc", false, fileList);

            // Only the top directory is searched; each match is copied as name plus ".s.sfc" under
            // destinationPath, e.g. "MAIN.sfc" becomes "MAIN.s.sfc".
            foreach (string filePath in Directory.GetFiles(sourcePath, "*.sfc"))
            {
                string directoryName = Path.GetDirectoryName(filePath);
                string fileName = Path.GetFileNameWithoutExtension(filePath);
                if (directoryName != null && fileName != null)
                {
                    string uploadFileName = Path.Combine(destinationPath, fileName);
                    Isa5FileManagement.CopyFile(filePath, uploadFileName + ".s.sfc", false, fileList);
                }
            }
        }

        /// <summary>
        /// Parse must run before SystemVariables is read, since the collection is null until then.
        /// Each Parse call replaces the previous collection rather than appending.
        /// </summary>
        private sealed class SystemVariableParser : CsvParser
        {
            /// <summary>
            /// Lines with fewer than four fields are skipped, and fields past the fourth are
            /// ignored.
            /// </summary>
            private const int columns = 4;
            private const int nameColumn = 0;
            private const int typeColumn = 1;
            private const int accessColumn = 2;
            private const int commentColumn = 3;

            private IAcfCollection<IAcfVariable> _systemVariables;
            private readonly IAcfSymbolicElementTable _typeTable;
            private readonly bool _isSupportingMicroCycleTime;

            public SystemVariableParser(IAcfSymbolicElementTable typeTable, bool isSupportingMicroCycleTime)
            {
                _typeTable = typeTable;
                _isSupportingMicroCycleTime = isSupportingMicroCycleTime;
            }

            public override bool Parse()
            {
                _systemVariables = new Isa5Collection<IAcfVariable>();
                return base.Parse();
            }

            public IAcfCollection<IAcfVariable> SystemVariables
            {
                get
                {
                    return _systemVariables;
                }
            }

            /// <summary>
            /// Called per CSV line; builds a volatile variable, marks it constant, hidden and in
            /// the system variable category, then stores its proxy.
            /// </summary>
            protected override void OnNewLine(List<FieldStackData> fields)
            {
                if (fields.Count < columns)
                {
                    return;
                }

                var variable = new Isa5VolatileVariable();
                variable.Name = GetValue(fields[nameColumn]);
                var tn = GetValue(fields[typeColumn]);
                variable.Kind = AcfVariableKind.Structure;
                variable.DataType = ResolveDataType(tn);
                variable.AccessRights = ResolveAccess(GetValue(fields[accessColumn]));
                variable.Comment = GetValue(fields[commentColumn]);
                variable.Modifier = AcfVariableModifier.Constant;
                variable.SetStatus(AcfElementStatus.Hidden);
                variable.SetCategory(Isa5VariableCategories.SystemVariable);

                // The "MICRO" check is case-sensitive, so "MICRO_CYCLE" is kept only when micro
                // cycle time is supported, while "micro_x" is always kept.
                if (!variable.Name.Contains("MICRO"))
                {
                    // The proxy, not the volatile variable itself, goes into the collection.
                    _systemVariables.Add(variable.GetProxy());
                    return;
                }

                if (_isSupportingMicroCycleTime)
                {
                    _systemVariables.Add(variable.GetProxy());
                }
            }

            /// <summary>
            /// "Read" and "Write" match ignoring case; any other text, including an empty field,
            /// yields read-write.
            /// </summary>
            private AcfReadWriteAccess ResolveAccess(string name)
            {
                if (name.Equals("Read", StringComparison.OrdinalIgnoreCase))
                {
                    return AcfReadWriteAccess.ReadOnly;
                }
                if (name.Equals("Write", StringComparison.OrdinalIgnoreCase))
                {
                    return AcfReadWriteAccess.WriteOnly;
                }
                return AcfReadWriteAccess.ReadWrite;
            }

            /// <summary>
            /// A name missing from the type table still gets a type: a new undefined data type
            /// instance per variable.
            /// </summary>
            private IAcfDataType ResolveDataType(string name)
            {
                var type = _typeTable.Find<IAcfDataType>(name);
                if (type != null)
                {
                    return type;
                }

                return new Isa5UndefinedDataType();
            }
        }

        /// <summary>
        /// Two variables are equal when both resolve, directly or through a proxy's Remote, to the
        /// same interrupt instance. Two non-interrupts both resolve to null and therefore compare
        /// equal.
        /// </summary>
        private class InterruptEqualityComparer : IEqualityComparer<IAcfVariable>
        {
            public bool Equals(IAcfVariable x, IAcfVariable y)
            {
                var xi = x as IIsa5ResourceInterrupt;
                if (xi == null && x is IIsa5Proxy)
                {
                    xi = ((IIsa5Proxy)x).Remote as IIsa5ResourceInterrupt;
                }
                var yi = y as IIsa5ResourceInterrupt;
                if (yi == null && y is IIsa5Proxy)
                {
                    yi = ((IIsa5Proxy)y).Remote as IIsa5ResourceInterrupt;
                }

                return ReferenceEquals(xi, yi);
            }

            public int GetHashCode(IAcfVariable obj)
            {
                // The hash uses Name and DataType, so items judged equal must report the same
                // values for hashing to agree.
                return obj.Name.GetHashCode() ^ obj.DataType.GetHashCode();
            }
        }

        /// <summary>
        /// Get each fbp file bound to the resource.
        /// </summary>
        private IEnumerable<FileInfo> GetFbpFileSystemPaths()
        {
            // Because this is an iterator, the lock is taken on the first MoveNext and held until
            // enumeration ends or the enumerator is disposed.
            lock (SyncRoot)
            {
                foreach (IIsa5Pou pou in Pous.Cast<IIsa5Pou>())
                {
                    // Only POUs of the Function category yield a path.
                    if (pou.Category != AcfPouCategory.Function)
                    {
                        continue;
                    }
                    // The casts assume each function POU is file-system bound and its primary path
                    // is a FileInfo; otherwise an InvalidCastException is thrown during
                    // enumeration.
                    yield return (FileInfo)((IAcfFileSystemBound)pou).GetFileSystemPath(AcfFileSystemBindingKind.Primary);
                }
            }
        }

        /// <summary>
        /// Without a row the cached _guidId is returned. With a row, a null or empty GUID is
        /// replaced by a new one on read, so reading can change the row, and the cache is
        /// refreshed.
        /// </summary>
        public Guid ElementGuid
        {
            get
            {
                if (_row == null)
                {
                    return _guidId;
                }

                if (_row.IsGUIDNull() || _row.GUID == Guid.Empty)
                {
                    _row.GUID = Guid.NewGuid();
                }
                _guidId = _row.GUID;
                return _row.GUID;
            }
            set
            {
                // The value is silently dropped when there is no row or when it is not unique
                // within the library.
                if (_row == null || !Isa5SymbolicElementValidator.IsGuidUnique(value, this, Library))
                {
                    return;
                }
                _guidId = value;
                _row.GUID = value;
            }
        }

        /// <summary>
        /// Explicit interface implementation that forwards to the base class's SuspendQueryEdit.
        /// </summary>
        IDisposable IAcfSuspendableQueryEditPart.SuspendQueryEdit(bool a)
        {
            return base.SuspendQueryEdit(a);
        }
    }

    public class Isa5ResourceCollection : Isa5Collection<IAcfResource>
    {
        public Isa5ResourceCollection()
            : base(Acf61131Features.AddResource, Acf61131Features.RemoveResource) { }

        public Isa5ResourceCollection(IEnumerable<IAcfResource> resources)
            : base(Acf61131Features.AddResource, Acf61131Features.RemoveResource, resources) { }

        protected override Type GetItemsTypeCore()
        {
            return typeof(Isa5Resource);
        }

        protected override void InsertItemCore(int index, IAcfResource item)
        {
            // Only an item owned by this collection's aggregator and already contained is
            // rejected. A contained item with another parent passes this check.
            if (IsOwnedItem(item) && Contains(item))
            {
                throw new ArgumentException("Duplicate Element", "item");
            }

            base.InsertItemCore(index, item);

            // Runs after insertion; items that are not Isa5Resource arrive as null and are
            // skipped.
            SetResourceNumber(item as Isa5Resource);
        }

        protected override void RemoveItemCore(int index)
        {
            // Dependencies go first so this[index] still refers to the item being removed.
            RemovesDependencies(this[index]);
            base.RemoveItemCore(index);
        }

        protected override void ClearItemsCore()
        {
            foreach (IAcfResource resource in this)
            {
                RemovesDependencies(resource);
            }
            base.ClearItemsCore();
        }

        private void RemovesDependencies(IAcfElement element)
        {
            var resource = element as Isa5Resource;
            if (resource != null)
            {
                // The password is suspended only while the child collections are cleared, and is
                // restored afterwards.
                resource.IsPasswordSuspended = true;
                if (IsOwnedItem(resource))
                {
                    // Only owned resources have their folder queued; foreign ones just get their
                    // collections cleared.
                    TryAddRelatedFolderToTombstoneQueue(resource);
                }
            }
            // Each child collection is emptied through its BindingList.
            foreach (IAcfCollection collection in element.GetCollections())
            {
                collection.BindingList.Clear();
            }
            if (resource != null)
            {
                resource.IsPasswordSuspended = false;
            }
        }

        private static void SetResourceNumber(Isa5Resource resource)
        {
            if (resource == null)
            {
                return;
            }
            // An existing resource number is kept, so only rows without one get a new number.
            if (!resource.GetRow().IsResourceNbNull())
            {
                return;
            }
            resource.GetRow().SetResourceNumber();
        }

        private void TryAddRelatedFolderToTombstoneQueue(Isa5Resource resource)
        {
            if (resource == null)
            {
                return;
            }
            Isa5FileSystemTombstoneQueue tombstone = TryGetLibraryTombstone();
            if (tombstone == null)
            {
                return;
            }
            FileSystemInfo directory = resource.GetFileSystemPath(AcfFileSystemBindingKind.Primary);
            // A folder that does not exist on disk is not queued.
            if (!directory.Exists)
            {
                return;
            }
            tombstone.Enqueue(directory);
        }

        private Isa5FileSystemTombstoneQueue TryGetLibraryTombstone()
        {
            // Returns null when the aggregator is not an element or no library is found, so
            // removal then skips queuing.
            var aggregatedElement = Aggregator as IAcfElement;
            if (aggregatedElement == null)
            {
                return null;
            }
            // The first Isa5Library among the aggregator's thread elements supplies the tombstone
            // queue.
            Isa5Library library = aggregatedElement.GetThreadElements<Isa5Library>().FirstOrDefault();
            if (library == null)
            {
                return null;
            }
            var tombstone = library.FileSystemTombstone;
            return tombstone;
        }

        /// <summary>
        /// An item is owned when its Parent is the same object as the aggregator; a null item
        /// throws.
        /// </summary>
        protected bool IsOwnedItem(IAcfElement item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            return ReferenceEquals(item.Parent, GetAggregator());
        }
    }

    /// <summary>
    /// Sub-program collection whose item type is Isa5Program.
    /// </summary>
    public class Isa5SubProgramCollection : Isa5SubPouCollection
    {
        public Isa5SubProgramCollection() { }

        public Isa5SubProgramCollection(IEnumerable<IAcfPou> pous)
            : base(pous) { }

        protected override Type GetItemsTypeCore()
        {
            return typeof(Isa5Program);
        }
    }

    /// <summary>
    /// A task's name always comes from the localized Isa5Task string, and renaming it throws.
    /// </summary>
    public sealed class Isa5Task : AcfTask
    {
        Isa5Resource _resource;
        public Isa5Task()
        {
        }

        protected override void SetParentCore(IAcfElement newParent)
        {
            base.SetParentCore(newParent);
            // _resource becomes null when the new parent is not an Isa5Resource.
            _resource = newParent as Isa5Resource;
        }
        protected override string GetNameCore()
        {
            return Strings.Isa5Task.Name;
        }

        protected override void SetNameCore(string newName)
        {
            throw new InvalidOperationException("SetNameCore");
        }
    }

    internal class Isa5TaskPersistId
    {
    }

    /// <summary>
    /// Task collection tied to the add and remove task features, with Isa5Task as its item type.
    /// </summary>
    public class Isa5TaskCollection : Isa5Collection<IAcfTask>
    {
        public Isa5TaskCollection()
            : base(Acf61131Features.AddTask, Acf61131Features.RemoveTask) { }

        public Isa5TaskCollection(IEnumerable<IAcfTask> tasks)
            : base(Acf61131Features.AddTask, Acf61131Features.RemoveTask, tasks) { }

        protected override Type GetItemsTypeCore()
        {
            return typeof(Isa5Task);
        }
    }
}
