/*
 * Reloads a library's IEC 61499 binding groups and binding variables from its project database,
 * and answers queries about dependency libraries, the project GUID and query-edit dependencies.
 * ReloadIEC61499Bindings runs in a fixed order. It first detaches the existing 61499 groups from
 * every resource. Then, on one database connection, it resyncs the symbols of each IEC 61499
 * application program and refills the four binding tables with rows flagged Is1499 = -1. It
 * attaches each parentless group wrapper to the resource with the matching RefResource, and
 * finally commits row state and clears IsDirty. LibraryDependencies is a lazily built cache that
 * ResetLibraryDependencies clears, and the dependency queries cast its entries to Isa5Library.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Aam;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.DataImport;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Monitor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    /// <summary>
    /// The Isa5Library class.
    /// </summary>
    public partial class Isa5Library : AcfLibrary, IIsa5Library, IAcfSuspendableQueryEditPart, IAcfQueryEditDependenciesProvider
    {
        #region IIsa5Library Memberes

        #region IEC 61499 Bindings

        /// <summary>
        /// Reloads IEC61499 bindings.
        /// </summary>
        public void ReloadIEC61499Bindings()
        {
            // Removing the current 61499 groups first means the reloaded rows replace them instead
            // of sitting beside the previous set in the resource collections.
            RemoveIEC61499Bindings();

            // A single connection serves every application update and all four table fills, and it
            // is disposed when this block ends.
            using (var db = new DataAccess.ProjectDBConnection(this._fileInfo))
            {
                // Visits every program of every Isa5Resource in every configuration and keeps only
                // programs whose Kind is IEC61499Application.
                foreach (var prog in this.Configurations.SelectMany(c => c.Resources).OfType<Isa5Resource>().SelectMany(r => r.Pous).OfType<Isa5Program>().Where(p => p.Kind == AcfPouKind.IEC61499Application))
                {
                    this.UpdateApplication(prog, db);
                }

                var adapter = db.GenerateAdapter(this._project.ExportedBindingGroups);
                // The adapter's generated select is narrowed with a WHERE clause, so only groups
                // that own at least one variable row with Is1499 = -1 are fetched; groups with no
                // such variable are not loaded.
                var cmd = string.Format("{0} WHERE RefExportedBindingGroup IN (SELECT DISTINCT RefExportedBindingGroup FROM ExportedBindingVars WHERE Is1499 = -1)", adapter.SelectCommand.CommandText);
                adapter.SelectCommand.CommandText = cmd;
                // OverwriteChanges makes each fetched row replace the matching in-memory row, both
                // current and original values, so local edits to those rows are lost.
                // AcceptChanges then marks the whole table unchanged, so the reload is not pending
                // as an edit.
                adapter.FillLoadOption = System.Data.LoadOption.OverwriteChanges;
                adapter.Fill(this._project.ExportedBindingGroups);
                this._project.ExportedBindingGroups.AcceptChanges();

                adapter = db.GenerateAdapter(this._project.ExportedBindingVars);
                // Variables need no subquery because the flag sits on their own rows.
                cmd = string.Format("{0} WHERE Is1499 = -1", adapter.SelectCommand.CommandText);
                adapter.SelectCommand.CommandText = cmd;
                adapter.FillLoadOption = System.Data.LoadOption.OverwriteChanges;
                adapter.Fill(this._project.ExportedBindingVars);
                this._project.ExportedBindingVars.AcceptChanges();

                adapter = db.GenerateAdapter(this._project.ImportedBindingGroups);
                // Imported groups and variables follow the same filter, overwrite and accept
                // pattern as the exported tables above.
                cmd = string.Format("{0} WHERE RefImportedBindingGroup IN (SELECT DISTINCT RefImportedBindingGroup FROM ImportedBindingVars WHERE Is1499 = -1)", adapter.SelectCommand.CommandText);
                adapter.SelectCommand.CommandText = cmd;
                adapter.FillLoadOption = System.Data.LoadOption.OverwriteChanges;
                adapter.Fill(this._project.ImportedBindingGroups);
                this._project.ImportedBindingGroups.AcceptChanges();

                adapter = db.GenerateAdapter(this._project.ImportedBindingVars);
                cmd = string.Format("{0} WHERE Is1499 = -1", adapter.SelectCommand.CommandText);
                adapter.SelectCommand.CommandText = cmd;
                adapter.FillLoadOption = System.Data.LoadOption.OverwriteChanges;
                adapter.Fill(this._project.ImportedBindingVars);
                this._project.ImportedBindingVars.AcceptChanges();
            }

            foreach (var resource in this.Configurations.SelectMany(c => c.Resources).OfType<Isa5Resource>())
            {
                // Scans every exported group row for each resource, so the cost grows with
                // resources times rows. The Parent == null test skips wrappers that already have a
                // parent, so a group still attached to a resource is not added a second time.
                foreach (var row in this._project.ExportedBindingGroups.Rows.OfType<ProjectStructure.ExportedBindingGroupsRow>())
                {
                    if (row.RefResource == resource.GetRow().RefResource)
                    {
                        var wrapper = row.GetWrapper();
                        if (wrapper.Parent == null)
                        {
                            resource.ExportedBindingGroups.Add(wrapper);
                        }
                    }
                }
            }
            foreach (var resource in this.Configurations.SelectMany(c => c.Resources).OfType<Isa5Resource>())
            {
                // Same attachment rule for imported groups, matched on RefResource.
                foreach (var row in this._project.ImportedBindingGroups.Rows.OfType<ProjectStructure.ImportedBindingGroupsRow>())
                {
                    if (row.RefResource == resource.GetRow().RefResource)
                    {
                        var wrapper = row.GetWrapper();
                        if (wrapper.Parent == null)
                        {
                            resource.ImportedBindingGroups.Add(wrapper);
                        }
                    }
                }
            }

            // Commits any change state left on each resource row by the collection edits above.
            // IsDirty is then cleared, so the reload itself is not reported as an unsaved change.
            foreach (var resource in this.Configurations.SelectMany(c => c.Resources).OfType<Isa5Resource>())
            {
                var row = resource.GetRow();
                row.AcceptChanges();
            }

            this.IsDirty = false;
        }

        /// <summary>
        /// Only groups whose IsFor61499 is set are removed, and OfType further limits them to the
        /// Isa5 wrapper types. ToArray snapshots each selection, so Remove does not alter a
        /// collection that is still being enumerated.
        /// </summary>
        private void RemoveIEC61499Bindings()
        {
            foreach (var resource in this.Configurations.SelectMany(c => c.Resources).OfType<Isa5Resource>())
            {
                foreach (var wrapper in resource.ImportedBindingGroups.Where(g => g.IsFor61499).ToArray().OfType<Isa5ImportedBindingGroup>())
                {
                    var row = wrapper.GetRow();
                    // The variable rows are captured before Remove, while they are still reachable
                    // through the group row.
                    var vars = row.GetImportedBindingVarsRows().ToArray();
                    resource.ImportedBindingGroups.Remove(wrapper);

                    // Commits whatever state Remove left on the group row and on each of its
                    // variable rows, so the removal is not held as a pending change.
                    row.AcceptChanges();
                    foreach (var v in vars)
                    {
                        v.AcceptChanges();
                    }
                }
                foreach (var wrapper in resource.ExportedBindingGroups.Where(g => g.IsFor61499).ToArray().OfType<Isa5ExportedBindingGroup>())
                {
                    var row = wrapper.GetRow();
                    var vars = row.GetExportedBindingVarsRows().ToArray();
                    resource.ExportedBindingGroups.Remove(wrapper);

                    row.AcceptChanges();
                    foreach (var v in vars)
                    {
                        v.AcceptChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Loads the stored symbol rows whose RefResourcePOU equals the program's RefPOUs into a
        /// scratch table and compares them with the program's current variable proxies. The
        /// variables are rebuilt only when the two differ.
        /// </summary>
        private void UpdateApplication(Isa5Program app, DataAccess.ProjectDBConnection connection)
        {
            var pouRow = app.GetPouRow();

            var dataTable = new ProjectStructure.SymbolsDataTable();
            var adapter = connection.GenerateAdapter(dataTable);
            var cmd = string.Format("{0} WHERE RefResourcePOU = {1}", adapter.SelectCommand.CommandText, pouRow.RefPOUs);
            adapter.SelectCommand.CommandText = cmd;
            adapter.Fill(dataTable);

            var symbols = app.Variables.OfType<Isa5VariableProxy>().ToList();
            // When the stored rows match the current variables, the existing variables are
            // left in place. A count mismatch or a changed variable triggers a rebuild.
            var rebuild = dataTable.Rows.Count != symbols.Count;
            if (!rebuild)
            {
                foreach (var proxy in symbols)
                {
                    var r = ((Isa5Symbol)proxy.GetVariable()).GetRow();
                    // A proxy counts as matched when some stored row has the same RefSymbols,
                    // s_GUID, Name and HasDimension; other columns are not compared. Example: 3
                    // stored rows and 3 proxies, one of them renamed, gives rebuild = true.
                    if (!dataTable.OfType<ProjectStructure.SymbolsRow>().Any(row => row.RefSymbols == r.RefSymbols && row.s_GUID == r.s_GUID && row.Name == r.Name && row.HasDimension == r.HasDimension))
                    {
                        rebuild = true;
                        break;
                    }
                }
            }

            if (rebuild)
            {
                // symbols is a separate list, so removing proxies from app.Variables inside this
                // loop is allowed. Each symbol's dimension rows are deleted before its proxy is
                // dropped.
                foreach (var proxy in symbols)
                {
                    var symbol = (Isa5Symbol)proxy.GetVariable();
                    var row = symbol.GetRow();
                    foreach (var r in row.GetDimensionRows().ToList())
                    {
                        r.Delete();
                    }

                    app.Variables.Remove(proxy);
                }

                // Committing the Dimension and Symbols tables finalises the deletions above,
                // together with any other pending changes in those two tables.
                this._project.Dimension.AcceptChanges();
                this._project.Symbols.AcceptChanges();
                var newRows = new List<ProjectStructure.SymbolsRow>();
                // Each scratch row is copied value by value into the project Symbols table. It is
                // accepted at once, so it is not treated as a pending insert.
                foreach (var fakeRow in dataTable)
                {
                    var r = this._project.Symbols.NewSymbolsRow();
                    r.ItemArray = fakeRow.ItemArray.ToList().ToArray();
                    this._project.Symbols.AddSymbolsRow(r);
                    r.AcceptChanges();
                    newRows.Add(r);
                }

                adapter = connection.GenerateAdapter(this._project.Dimension);
                // Reloads the dimension rows of every symbol stored for this program's POU,
                // overwriting the in-memory copies. This happens before the new wrappers are added
                // as variables.
                cmd = string.Format("{0} WHERE RefSymbols IN (SELECT RefSymbols FROM Symbols WHERE RefResourcePOU = {1})", adapter.SelectCommand.CommandText, pouRow.RefPOUs);
                adapter.SelectCommand.CommandText = cmd;
                adapter.FillLoadOption = System.Data.LoadOption.OverwriteChanges;
                adapter.Fill(this._project.Dimension);

                foreach (var row in newRows)
                {
                    // The wrapper of each copied row becomes a program variable through its proxy,
                    // in the order of the stored rows.
                    var wrapper = (Isa5Symbol)row.GetWrapper();
                    app.Variables.Add(wrapper.GetProxy());
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets the hidden data type symbols.
        /// </summary>
        /// <returns>Symbols.</returns>
        public IEnumerable<IAcfSymbolicElement> GetHiddenDataTypeSymbols()
        {
            // Keeps only data types that implement IAcfAttributes and whose access modifier is
            // Hidden. The query is deferred, so it runs each time the result is enumerated.
            var symbols = this.DataTypes.Where(dataType => dataType is IAcfAttributes && AcfAttributesUtility.GetElementModifier(((IAcfAttributes)dataType).Attributes) == AcfUserAccessModifier.Hidden);
            return symbols;
        }

        /// <summary>
        /// Gets the dependencies symbolic element collections.
        /// </summary>
        /// <returns>Dependencies collections.</returns>
        public IEnumerable<IAcfCollection> GetDependenciesSymbolicElementCollections()
        {
            // Referenced libraries are initialised first so LibraryDependencies is read after they
            // are loaded. The Cast throws if any dependency is not an Isa5Library.
            InitializedReferencedLibrariesIfRequired();

            var dependencies = LibraryDependencies.Cast<Isa5Library>();
            // Combines the data type and POU collections of every resource in each dependency
            // library with each library's own data type collections. The sequence is lazy and
            // reflects the state at enumeration time.
            var result = dependencies.SelectMany(lib => lib.Configurations)
                                     .SelectMany(conf => conf.Resources)
                                     .SelectMany(collectionProvider => collectionProvider.GetCollections().OfType<IAcfCollection<IAcfDataType>>().Concat<IAcfCollection>(collectionProvider.GetCollections().OfType<IAcfCollection<IAcfPou>>()))
                                     .Concat(dependencies.SelectMany(lib => lib.GetCollections().OfType<IAcfCollection<IAcfDataType>>()));

            return result;
        }

        /// <summary>
        /// Gets the unsupported library reference symbols.
        /// </summary>
        /// <returns>Symbols.</returns>
        public IEnumerable<IAcfSymbolicElement> GetUnsupportedLibraryReferenceSymbols()
        {
            // Built eagerly. It collects every data type of each direct dependency that is not an
            // Isa5DefinitionType.
            var result = new List<IAcfSymbolicElement>();
            var dependencies = LibraryDependencies.Cast<Isa5Library>();
            foreach (var lib in dependencies)
            {
                result.AddRange(lib.DataTypes.Where(dataType => !(dataType is Isa5DefinitionType)));
            }

            return result;
        }

        /// <summary>
        /// Resets the library dependencies.
        /// </summary>
        public void ResetLibraryDependencies()
        {
            // Clearing the cache makes the next read of LibraryDependencies rebuild it from
            // _dependencies.
            this._libraryDependencies = null;
        }

        /// <summary>
        /// Gets the library dependencies.
        /// </summary>
        /// <value>
        /// The library dependencies.
        /// </value>
        public IAcfCollection<IAcfLibrary> LibraryDependencies
        {
            get
            {
                if (_libraryDependencies == null)
                {
                    // Each dependency is cast to Isa5LibraryReference, and references whose
                    // Library is null are dropped. The collection is a snapshot, so later changes
                    // to _dependencies are not reflected until ResetLibraryDependencies is called.
                    this._libraryDependencies = new AcfCollection<IAcfLibrary>(this._dependencies.Cast<Isa5LibraryReference>().Select(dep => dep.Library).Where(lib => lib != null));
                }

                return _libraryDependencies;
            }
        }

        /// <summary>
        /// Gets or sets the library owners.
        /// </summary>
        /// <value>
        /// The library owners.
        /// </value>
        public IAcfCollection<IAcfLibrary> LibraryOwners
        {
            get
            {
                return this._libraryOwners;
            }

            private set
            {
                this._libraryOwners = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is dependency library.
        /// </summary>
        public bool IsDependencyLibrary
        {
            // A library counts as a dependency only when it has at least one owner;
            // IsProjectLibrary below is the exact complement, true for null or empty owners.
            get { return this.LibraryOwners != null && LibraryOwners.Any(); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is project library.
        /// </summary>
        public bool IsProjectLibrary
        {
            get
            {
                return this.LibraryOwners == null || !this.LibraryOwners.Any();
            }
        }

        #endregion

        #region IAcfLibrary members

        #region Management methods
        /// <summary>
        /// Creates the symbolic element table.
        /// </summary>
        /// <returns>Element table.</returns>
        public override IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            return new Isa5SymbolicElementTable(this);
        }

        #endregion
        #endregion

        #region IAcfGuid Member

        /// <summary>
        /// Gets or sets the element guid.
        /// </summary>
        /// <value>The element guid.</value>
        public Guid ElementGuid
        {
            get
            {
                // Without a project row the cached _guidId is returned. With a project row, a null
                // or empty Guid is replaced by a new one, so this getter can modify the row, and
                // the value is cached before it is returned.
                ProjectStructure.ProjectRow projectRow = GetProjectRow();

                if (projectRow == null)
                {
                    return this._guidId;
                }
                else
                {
                    if (projectRow.IsGuidNull() || projectRow.Guid == Guid.Empty)
                    {
                        projectRow.Guid = Guid.NewGuid();
                    }
                    this._guidId = projectRow.Guid;

                    return projectRow.Guid;
                }
            }
            set
            {
                // The value is ignored silently, with no exception, when there is no project row
                // or when the validator reports that the GUID is not unique.
                ProjectStructure.ProjectRow projectRow = GetProjectRow();
                if (projectRow != null)
                {
                    if (Isa5SymbolicElementValidator.IsGuidUnique(value, this, this))
                    {
                        this._guidId = value;
                        projectRow.Guid = value;
                    }
                }
            }
        }

        #endregion

        #region IAcfQueryEditPart Members

        /// <summary>
        /// Explicit interface implementation that forwards to the base class suspension and returns
        /// its disposable.
        /// </summary>
        IDisposable IAcfSuspendableQueryEditPart.SuspendQueryEdit(bool value)
        {
            return base.SuspendQueryEdit(value);
        }

        /// <summary>
        /// The part that changes with an edited part of the library: the nearest library reference or
        /// library at or above it, which holds the password and the source-control information.
        /// </summary>
        IEnumerable<IAcfQueryEditPart> IAcfQueryEditDependenciesProvider.GetDependencies(IAcfPart partForWhichToFindDependencies)
        {
            // A part that is not an IAcfElement has no dependencies. Otherwise Take(1) yields at
            // most one password provider that is also a query edit part.
            var element = partForWhichToFindDependencies as IAcfElement;
            return element == null ? Enumerable.Empty<IAcfQueryEditPart>()
                : element.GetThreadElements<IIsa5SuspendablePasswordProvider>().OfType<IAcfQueryEditPart>().Take(1);
        }

        #endregion

        #region ProjectSpecialFilesProvider
        /// <summary>
        /// The ProjectSpecialFilesProvider class.
        /// </summary>
        [Serializable]
        private partial class ProjectSpecialFilesProvider : IAcfVscInfoProvider, IAcfPart
        {
            /// <summary>
            /// Tree node and owning library supplied by the constructor; sync is not assigned
            /// anywhere in this code.
            /// </summary>
            private AcfTreeNode _projectNode;
            private Isa5Library _library;
            /// <summary>
            /// The sync field.
            /// </summary>
            protected object sync;
            
            /// <summary>
            /// Stores both arguments as given, without checking them for null.
            /// </summary>
            public ProjectSpecialFilesProvider(AcfTreeNode projectNode, Isa5Library lib)
            {
                this._projectNode = projectNode;
                this._library = lib;
            }
        }
        #endregion
    }
}
