/*
 * Wraps one row of the ImportedBindingGroups table of a ProjectStructure data set as a group
 * element under an Isa5Resource. Its properties read and write the row's columns under SyncRoot,
 * and setters first pass an edit-feature check. To find what it imports, it joins the owning
 * library's directory with ProjectRelPath and PrjLibrary.mdb, binds that file through the main
 * document manager, then walks the bound library for the exported group whose resource number,
 * file and group id match. Binding variables are built lazily from child rows, and the error
 * variable lives in the parent resource's error collection. Setting the parent adds the row to the
 * resource's database, or deletes it when the parent becomes null.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.ObviFen.DeviceManagement;
using IO = System.IO;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.Core.Authoring;

namespace ZalveLia.ObviFen.Control
{
	/// <summary>
	/// Besides the group contract, the class provides its binding variable collection and exposes
	/// the data set that owns its row.
	/// </summary>
	[TypeDescriptionProvider(typeof(TypeDescriptionProviderProxy))]
    public class Isa5ImportedBindingGroup : AcfGroup,
        IIsa5ImportedBindingGroup,
        IIsa5BindingVariableCollectionProvider,
        IIsa5DatabaseWrapper
	{
        #region Private fields

        /// <summary>
        /// Cached error variable. It stays null until GetInitialErrorVariable finds one or
        /// SetErrorVariable creates one, and ResetErrorVariable clears it so the next read searches
        /// again.
        /// </summary>
        private Isa5BindingVariableError _errorVariable;
        /// <summary>
        /// Cached exported library. It is filled by the setter or by the first successful bind in
        /// GetExportedProject.
        /// </summary>
        private Isa5Library _exportedProject;
        /// <summary>
        /// Last GroupId read from a live row. It is returned unchanged once the row is deleted or
        /// detached.
        /// </summary>
        private long _groupId;
        /// <summary>
        /// Last ResourceNumber read from a live row. It is kept for reads after the row is deleted
        /// or detached, and is 0 if the row was never read while live.
        /// </summary>
        private int _number;
        /// <summary>
        /// Held only in memory. Nothing in this class writes it to the row or reads it back from
        /// the row.
        /// </summary>
        private Isa5DPMNetwork _refNetworkInstance;
        /// <summary>
        /// Cached ProjectRelPath. Once it is non-null, GetInitialRelPath returns it without
        /// consulting the row again.
        /// </summary>
        private string _relPath;
        /// <summary>
        /// Backing data row. ResourceNumber, GroupId, ProjectRelPath and the binding variables
        /// dereference it directly, so SetRow must run before they are used. RefsDPMNetwork and
        /// RefNet check it for null instead.
        /// </summary>
        private ProjectStructure.ImportedBindingGroupsRow _row;
        /// <summary>
        /// Created on first access by InitializeBindingVariables and reused afterwards.
        /// </summary>
        private IAcfCollection<IIsa5VariableView> _bindingVariables;
        #endregion

        #region Internal methods

        /// <summary>
        /// Returns the row without taking SyncRoot. Only SetRow locks.
        /// </summary>
        internal ProjectStructure.ImportedBindingGroupsRow GetRow()
        {
            return _row;
        }

        internal void SetRow(ProjectStructure.ImportedBindingGroupsRow importedBindingGroupsRow)
        {
            lock (SyncRoot)
            {
                _row = importedBindingGroupsRow;
            }
        }

        #endregion

        #region IIsa5ImportedBindingGroup Members

        /// <summary>
        /// additional number to the binding group name
        /// </summary>
        public int ResourceNumber
        {
            get 
            { 
                lock (SyncRoot) 
                { 
                    // Returns the row's value while the row is live, and otherwise the value
                    // cached by an earlier read.
                    return GetInitialResourceNumber();
                }
            }

            set
            {
                // When the feature is refused, the setter returns without changing anything and
                // without signalling the caller.
                if (!DemandFeature("SetCommentCore", AcfControlFeatures.EditBindingGroup, AcfFeatureArgs.Empty))
                {
                    return;
                }
                lock (SyncRoot)
                {
                    _row.ResourceNumber = value;
                }
            }
        }

        /// <summary>
        /// The name of the external network you relate to
        /// </summary>
        public string RefsDPMNetwork
        {
            get
            {
                lock (SyncRoot)
                {
                    // A missing row and a null column both read as an empty string.
                    if (GetRow() == null)
                    {
                        return string.Empty;
                    }
                    if (GetRow().IsRefsDPMNetworkNull())
                    {
                        return string.Empty;
                    }
                    return GetRow().RefsDPMNetwork;
                }            
            }
            set 
            {
                lock (SyncRoot) 
                { 
                    if (GetRow() != null)
                    {
                        // Comparing through the getter means an unchanged value is never written
                        // to the row. The getter re-enters SyncRoot, which the same thread already
                        // holds.
                        if(this.RefsDPMNetwork == value)
                        {
                            return;
                        }
                        GetRow().RefsDPMNetwork = value;
                    }
                }
            }
        }

        /// <summary>
        /// External Network instance
        /// </summary>
        public Isa5DPMNetwork RefNetworkInstance
        {
            get
            {
                return this._refNetworkInstance;
            }
            set
            {
                this._refNetworkInstance = value;
            }
        }

        /// <summary>
        /// Set a reference to an external network
        /// </summary>
        /// <param name="dpmNetwork">ZalveLia Network Communication device</param>
        public void SetRefsDPMNetwork(Isa5DPMNetwork dpmNetwork)
        {
            // Does nothing when either the network or this group's row is null. A deleted or
            // detached network row clears the reference to an empty string. Otherwise the
            // network's RefDPMNetwork key is stored as text, so key 7 becomes "7".
            if ((dpmNetwork != null) && (GetRow() != null))
            {
                if ((dpmNetwork.GetRow().RowState != DataRowState.Deleted) && (dpmNetwork.GetRow().RowState != DataRowState.Detached))
                {
                    GetRow().RefsDPMNetwork = dpmNetwork.GetRow().RefDPMNetwork.ToString();
                }
                else
                {
                    GetRow().RefsDPMNetwork = "";
                }
            }
        }

        public int RefNet
        {
            get
            {
                // RefNet takes no lock. Without a row it reads 0, and a write is ignored.
                if (GetRow() == null)
                {
                    return 0;
                }
                return GetRow().RefNet;
            }

            set
            {
                if (GetRow() == null)
                {
                    return;
                }
                GetRow().RefNet = value;
            }
        }

        #endregion

        #region AcfGroup overridden methods


        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            // Appends the binding variable collection to the base collections. Enumerating the
            // result therefore creates that collection if it does not exist yet.
            return base.GetCollectionsCore().Concat(GetInnerCollections());
        }

        #endregion

          #region Group Members
        /// <summary>
        /// return all group collections
        /// </summary>
        private IEnumerable<IAcfCollection> GetInnerCollections()
        {
            // Yields exactly one collection.
            yield return GetBindingVariables();
        }
        #endregion

        #region Private methods

        #region getter

        private int GetInitialResourceNumber()
        {
            // RowState is a flags enum with Detached = 1 and Deleted = 8, so the mask is 9. An
            // Added row (4) gives 4 & 9 = 0 and its value is read. A Deleted row gives 8 & 9 = 8,
            // and the cached _number is returned instead, because a deleted row's current values
            // cannot be read.
            if ((_row.RowState & (DataRowState.Detached | DataRowState.Deleted)) == 0)
            {
                _number = _row.ResourceNumber;
            }

            return _number;
        }

        #endregion

        #endregion

        #region Error Variable

        /// <summary>
        /// gets/sets the Error Variable of this Binding Group 
        /// which is used to check the value of a variable to trace error
        /// </summary>
        public Isa5BindingVariableError ErrorVariable
        {
            get
            {
                lock (SyncRoot)
                {
                    // When no error variable is cached, the resource is searched. If nothing
                    // matches, the cache stays null and the next read searches again.
                    return _errorVariable ?? GetInitialErrorVariable();
                }
            }

            set
            {
                if (ErrorVariable == value)
                {
                    return;
                }

                // IsFor61499 is true only when the group has variables and every one of them is a
                // 61499 variable.
                if(this.IsFor61499)
                {
                    throw new InvalidOperationException("It is not possible to change this property when the binding groups is auto generated");
                }

                if (!DemandFeature("SetCommentCore", AcfControlFeatures.EditBindingGroup, AcfFeatureArgs.Empty))
                {
                    return;
                }

                lock (SyncRoot)
                {
                    try
                    {
                        // A ConstraintException raised while swapping the variable is reported
                        // through the UI shell found as a global service. If no shell is
                        // available, the exception is dropped silently.
                        SetErrorVariable(value);
                    }
                    catch (ConstraintException ex)
                    {
                        var shell = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SAcfUIShell)) as IAcfUIShell;

                        if (shell != null)
                        {
                            shell.ReportError(
                                GetType().Assembly.FullName,
                                ex,
                                GetType(),
                                string.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reset the Error Variable
        /// </summary>
        public void ResetErrorVariable()
        {
            // Only the cache is cleared. The entry stays in the resource's BindingVariableErrors
            // list, and the next read of ErrorVariable finds it there again.
            _errorVariable = null;
        }

        private void SetErrorVariable(Isa5BindingVariableError value)
        {
            // The old variable is removed from the resource's list before the new one is added.
            // The passed value is not stored itself: a new error object is built from its
            // Variable, the exported group's network info (null when there is no exported group)
            // and this group.
            Isa5Resource resource = Parent as Isa5Resource;

            if (ErrorVariable != null)
            {
                resource.BindingVariableErrors.BindingList.Remove(ErrorVariable);
            }

            if (value != null)
            {
                Isa5NetworkInfo networkInfo = ExportedGroup != null
                    ? ExportedGroup.NetworkInfo as Isa5NetworkInfo
                    : default(Isa5NetworkInfo);

                _errorVariable = resource.CreateBindingVariableError(value.Variable as Isa5Symbol, networkInfo, this);

                resource.BindingVariableErrors.BindingList.Add(_errorVariable);
            }
            else
            {
                _errorVariable = null;
            }

            if (_errorVariable != null)
            {
                // The variable's name is used as the changed property name. Clearing to null
                // raises no notification.
                NotifyPropertyChanged(_errorVariable.Variable.Name);
            }
        }

        private Isa5BindingVariableError GetInitialErrorVariable()
        {
            Isa5Resource resource = Parent as Isa5Resource;

            if (resource != null)
            {
                // The loop has no break, so when several entries match, the last one wins. A match
                // needs a non-null RefImportedBindingGroup equal to this row's key and the same
                // resource key.
                foreach (IIsa5BindingVariableError bindingError in resource.BindingVariableErrors)
                {
                    var bindingVariableError = bindingError as Isa5BindingVariableError;

                    if (bindingVariableError != null 
                        && !bindingVariableError.GetRow().IsRefImportedBindingGroupNull()
                        && bindingVariableError.RefGroup == GetRow().RefImportedBindingGroup
                        && bindingVariableError.RefResource == resource.GetRow().RefResource)
                    {
                        _errorVariable = bindingVariableError;
                    }
                }
            }

            // Returns null when the parent is not a resource or no entry matches, since this is
            // only reached while the cache is null.
            return _errorVariable;
        }

        #endregion

		#region Isa5BindingBaseGroup

        public long GroupId
        {
            get
            {
                lock(SyncRoot)
				{
					// Row value while live, otherwise the cached _groupId, using the same mask as
					// GetInitialResourceNumber.
					return GetInitialGroupId();
				}

			}

			set
			{
				if(!DemandFeature("SetCommentCore", AcfControlFeatures.EditBindingGroup, AcfFeatureArgs.Empty))
				{
					return;
				}

				lock(SyncRoot)
				{
					// The checked cast makes values outside the int range throw OverflowException
					// instead of wrapping. For example, 3000000000 throws.
					_row.GroupId = checked((int) value);
				}
			}
        }

        #region private methods

        private long GetInitialGroupId()
        {
            if ((_row.RowState & (DataRowState.Detached | DataRowState.Deleted)) == 0)
            {
				_groupId = _row.GroupId;	
            }

            return _groupId;
        }
        #endregion

        #endregion

        #region IIsa5ImportedBindingGroup members

        public Isa5Library ExportedProject
        {
            get
            {
                // A value assigned through the setter bypasses binding. Otherwise every read
                // retries the bind until it yields an Isa5Library.
                return _exportedProject ?? GetExportedProject();
            }

            set
            {
                _exportedProject = value;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private Isa5Library GetExportedProject()
        {
            try
            {
                // The service is requested under IAcfMainDocumentManager and used as
                // IAcfDocumentManager. When it is missing, nothing is bound and the cache is
                // returned as it is.
                var documentManager = GetService(typeof(IAcfMainDocumentManager)) as IAcfDocumentManager;
                if (documentManager != null)
                {
                    var doc = documentManager.Bind(SourceFileSystem.FullName);
                    // A bound document that is not an Isa5Library leaves the cache null.
                    _exportedProject = doc as Isa5Library;
                }
            }
            catch (IO.FileNotFoundException)
            {
                Utilities.Isa5Logger.Logger.Info(SourceFileSystem.FullName + "not found");
            }
            catch (ArgumentNullException ex)
            {
                Utilities.Isa5Logger.Logger.Warn(ex.Message);
            }
            catch(Exception ex)
            {
                Utilities.Isa5Logger.Logger.Warn(ex.Message);
                AcfOutputUtility.OutputService.PrintToOutputWindow("Error in GetExportedProject(): " + ex.Message, true);
            }
            return _exportedProject;
        }

        public Isa5ExportedBindingGroup ExportedGroup
        {
            get { return GetExportedGroup(); }
        }

        /// <summary>
        /// gets the exported binding group corresponding to the current binding group
        /// </summary>
        /// <returns> Isa5ExportedBindingGroup object</returns>
        internal Isa5ExportedBindingGroup GetExportedGroup()
        {
            // Walks configurations, then resources, then exported groups, and returns the first
            // group that IsCorrespondingTo accepts. Nothing is cached, so every call walks the
            // tree again.
            if (ExportedProject != null)
            {
                foreach (Isa5Configuration conf in ExportedProject.Configurations)
                {
                    foreach (Isa5Resource res in conf.Resources)
                    {
                        foreach (Isa5ExportedBindingGroup exRes in res.ExportedBindingGroups)
                        {
                            if (exRes.IsCorrespondingTo(this))
                            {
                                return exRes;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Property name passed to the change notifications raised by the ProjectRelPath setter.
        /// </summary>
        public static readonly string RelPathProperty = "ProjectRelPath";

		/// <summary> 
		/// the relative path of the located project.</summary>
		public virtual string ProjectRelPath
		{
			get 
            {
				lock(SyncRoot)
				{
					return GetInitialRelPath();
				}
			}

			set 
			{
                if (IsFor61499)
                {
                    throw new InvalidOperationException("It is not possible to change this property when the binding groups is auto generated");
                }
                if (!DemandFeature("SetCommentCore", AcfControlFeatures.EditBindingGroup, AcfFeatureArgs.Empty))
				{
					return;
				}
				lock(SyncRoot)
				{
					if(value == null)
					{
						return;
					}

					if(value.Length == 0)
					{
						value = ".\\";
					}

					// The row is written only when its column is null or different. The cache is
					// updated first, and the changing and changed notifications surround the
					// write.
					if(_row.IsProjectRelPathNull() || _row.ProjectRelPath != value)
					{
						_relPath = value;
						NotifyPropertyChanging(RelPathProperty);
						_row.ProjectRelPath = value;
						NotifyPropertyChanged(RelPathProperty);
					}
				}
			}
		}

		private string GetInitialRelPath()
		{
            // After the first read, row changes made outside the setter are not seen. A null
            // column is cached as an empty string.
            if(_relPath != null)
            {
                return _relPath;
            }

            if (!_row.IsProjectRelPathNull())
            {
                _relPath = _row.ProjectRelPath;
            }
            else
            {
                _relPath = string.Empty;
            }
		    return _relPath;
		}

        /// <summary>
        /// Upper-cases both paths, so the comparison ignores case and the result is upper case.
        /// Only backslashes separate segments. Example: "C:\A\B" against "C:\A\C\D.mdb" splits into
        /// [C:, A, B] and [C:, A, C, D.MDB]. The last common index is 1, "B" adds "..\", "C" adds
        /// "C\", and the last segment completes "..\C\D.MDB".
        /// </summary>
        public static string RelativePath(string absolutePath, string relativeTo)
        {
            absolutePath = absolutePath.ToUpper();
            relativeTo = relativeTo.ToUpper();

            StringBuilder sb = new StringBuilder(); 
            // Identical paths, ignoring case, give ".".
            if (absolutePath.ToString() == relativeTo.ToString())
            {
                sb.Append(@".");
            }
            else
            {
                string[] absoluteDirectories = absolutePath.Split(new char[]{'\\'});
                string[] relativeDirectories = relativeTo.Split(new char[]{'\\'});

                //Get the shortest of the two paths 
                int len = absoluteDirectories.Length < relativeDirectories.Length ? absoluteDirectories.Length : relativeDirectories.Length;

                //Use to determine where in the loop we exited
                int lastCommonRoot = -1;
                int index;

                //Find common root
                for (index = 0; index < len; index++)
                {
                    if (absoluteDirectories[index] == relativeDirectories[index])
                    {
                        lastCommonRoot = index;
                    }
                    else
                    {
                        break;
                    }
                }

                //If we didn't find a common prefix then throw
                if (lastCommonRoot == -1)
                {
                    // Thrown when even the first segments differ, for example "C:\X" against
                    // "D:\Y".
                    throw new ArgumentException("Paths do not have a common base");
                }
                
                //Build up the relative path
                for (index = lastCommonRoot + 1; index < absoluteDirectories.Length; index++)
                {
                    // The empty segment left by a trailing backslash adds no "..\". For example,
                    // "C:\A\" against "C:\A\X" gives just "X".
                    if (absoluteDirectories[index].Length > 0)
                    {
                        sb.Append(@"..\");
                    }
                }

                //Add on the folders
                for (index = lastCommonRoot + 1; index < relativeDirectories.Length - 1; index++)
                {
                    sb.Append(relativeDirectories[index] + @"\");
                }

                // False when relativeTo is a prefix of absolutePath. For example, "C:\A\B" against
                // "C:\A" gives only "..\".
                if (lastCommonRoot < relativeDirectories.Length - 1)
                {
                    sb.Append(relativeDirectories[relativeDirectories.Length - 1]);
                }
            }

            return sb.ToString();
        }

        /// <summary> 
        /// the FileSystemInfo object of the located project the binding group refers to.
        /// The FileSystemInfo object can be used to determine the name or existence of a file or a directory.</summary>
        public virtual IO.FileSystemInfo SourceFileSystem
        {
            get
            {
                lock (SyncRoot)
                {
                    // The element three levels up must be an Isa5Library, otherwise the result is
                    // null.
                    Isa5Library project = this.Parent.Parent.Parent as Isa5Library;

                    if (project == null)
                    {
                        return null;
                    }
                    var fileInfo = new IO.FileInfo(project.Moniker);
                    var projDirectoryName = fileInfo.DirectoryName;
                    // Path.Combine returns ProjectRelPath alone when it is absolute. FullName
                    // normalizes ".." segments, so a moniker in "C:\P\Main" with "..\Lib" yields
                    // "C:\P\Lib\PrjLibrary.mdb".
                    var path = IO.Path.Combine(projDirectoryName, ProjectRelPath);
                    var pathInfo = new IO.FileInfo(path);
                    path = pathInfo.FullName + "\\PrjLibrary.mdb";
                    return new IO.FileInfo(path);
                }
            }
        }

        public IAcfPersistId SourceId
        {
            get
            {
                // Always null, and the setter discards its value.
                return null;
            }

            set
            {}
        }

        /// <summary> 
        /// the symbol of the resource this collection refers to.</summary>
        public string SourceSymbol
        {
            get
            {
                lock (SyncRoot)
                {
                    // The parent resource's name, or an empty string when the parent is not a
                    // resource.
                    Isa5Resource res = Parent as Isa5Resource;
                    if(res != null)
                    {
                        return res.Name;
                    }

                    return string.Empty;
                }
            }
        }

        #endregion

        #region Isa5ImportedBindingGroup

        public IAcfCollection<IIsa5VariableView> BindingVariables
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetBindingVariables();
                }
            }
        }

        private IAcfCollection<IIsa5VariableView> GetBindingVariables()
        {
            return _bindingVariables ?? InitializeBindingVariables();
        }

        private IAcfCollection<IIsa5VariableView> InitializeBindingVariables()
        {
            // The new collection is passed to PostInitializeChild before being cached and
            // returned. Later reads reuse it.
            _bindingVariables = this.CreateInitialBindingVariables();
            this.PostInitializeChild(this._bindingVariables);
            return _bindingVariables;
        }

        /// <summary>
        /// Create the initial list of binding variables.
        /// </summary>
        /// <returns>A collection of binding variables.</returns>
        protected virtual IAcfCollection<IIsa5VariableView> CreateInitialBindingVariables()
        {
            return new Isa5BindingVariableCollection(this.GetInitialBindingVariables());
        }

        protected IEnumerable<IIsa5VariableView> GetInitialBindingVariables()
        {
            // A deferred query: rows are filtered and wrapped when the collection enumerates it,
            // not here. Deleted child rows are skipped.
            IEnumerable<IIsa5VariableView> variables =
                from row in this._row.GetImportedBindingVarsRows()
                where row.RowState != DataRowState.Deleted
                select row.GetWrapper();

            return variables;
        }

        #endregion

        #region AcfElement overrides

        /// <summary>
        /// The group has no name column; it bears the name of the exported group it imports (empty while that
        /// group is not found).
        /// </summary>
        protected override string GetNameCore()
        {
            // Each read walks the exported library again, and the first read may also bind the
            // library file.
            var exportedGroup = GetExportedGroup();
            return exportedGroup == null ? string.Empty : exportedGroup.Name;
        }

        protected override void SetNameCore(string newName)
        {
            // The name always comes from the exported group, so renaming is rejected.
            throw new NotSupportedException();
        }

        protected override void SetParentCore(ZalveLia.Acf.IAcfElement newParent)
        {
            // Re-assigning the current parent returns before the base call. A null parent deletes
            // the row. Any other parent attaches the row to the resource's database before the
            // base records the new parent.
            if (newParent == this.Parent)
            {
                return;
            }
            else if (newParent == null)
            {
                DetachFromResource();
            }
            else
            {
                AttachToResource(newParent as Isa5Resource);
            }

            base.SetParentCore(newParent);
        }

        protected override bool DemandFeature(
            System.Guid featureId,
            IAcfFeatureArgs args)
        {
            // Null or empty arguments are replaced by an argument that names this element.
            return Isa5Element.ProcessDemandFeature(featureId, AcfFeatureArgs.IsNullOrEmpty(args) ?
                new AcfElementFeatureArg(this) :
                args);
        }

        #endregion

        #region Attach/Detach to/from Resource parent methods

        private void DetachFromResource()
        {
            // A row that is already deleted is left alone. Otherwise four columns are cleared,
            // then the row is deleted. In ADO.NET, deleting an Added row detaches it rather than
            // marking it Deleted.
            if ((GetRow().RowState & DataRowState.Deleted) == DataRowState.Deleted)
            {
                return;
            }

            GetRow().SetRefResourceNull();
            GetRow().SetResourceNumberNull();
            GetRow().SetProjectRelPathNull();
            GetRow().SetGroupIdNull();
            GetRow().Delete();
        }

        private void AttachToResource(Isa5Resource isa5Resource)
        {
            // The parent relation is set before the containment test. If the row is already in the
            // table, the method returns without re-copying RefResource.
            var database = ((IIsa5DatabaseWrapper)isa5Resource).GetDatabase();

            this._row.ResourcesRow = isa5Resource.GetRow();

            if(database.ImportedBindingGroups.Contains(this._row))
            {
                return;
            }

            database.ImportedBindingGroups.AddImportedBindingGroupsRow(this._row);

            this._row.RefResource = isa5Resource.GetRow().RefResource;
        }

        #endregion

        #region IIsa5DatabaseWrapper implementation
        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (SyncRoot)
            {
                // The database is the data set that owns the row's table.
                return (ProjectStructure)this._row.Table.DataSet;
            }
        }
        #endregion

        #region IIec61499Group properties

        public bool IsFor61499
        {
            get
            {
                // An empty group is never a 61499 group. Cast throws InvalidCastException if any
                // variable is not an Isa5ImportedBindingVariable. Reading BindingVariables here
                // also creates that collection.
                if (this.BindingVariables.Count <= 0)
                {
                    return false;
                }

                return this.BindingVariables.Cast<Isa5ImportedBindingVariable>().All(importedVar => importedVar.IsFor61499);
            }
        }
        #endregion

        #region Binding

        #region creation

        public Isa5ImportedBindingVariable CreateImportedBindingVariable()
        {
            IIsa5DatabaseWrapper wrapper = this;
            var db = wrapper.GetDatabase();
            var dataTable = db.ImportedBindingVars;
            // NewImportedBindingVarsRow leaves the row detached. It is neither added to the table
            // nor linked to this group; only SetInitialValues fills it.
            var row = dataTable.NewImportedBindingVarsRow();
            row.SetInitialValues();
            return row.GetWrapper();
        }

        public Isa5ImportedBindingVariable CreateImportedBindingVariable(
            Isa5Symbol symbolTo, 
            string symbolFrom, 
            string defaultValue,
            bool lastValue)
        {
            // A symbol without a row yields null. Otherwise the symbol's RefSymbols key is passed
            // to the virtual overload.
            if (symbolTo.GetRow() == null)
            {
                return null;
            }

            return this.CreateImportedBindingVariable(
                symbolTo.GetRow().RefSymbols,
                symbolFrom,
                defaultValue, lastValue);
        }

        /// <summary>
        /// create a new row inside the imported binfing variables datatable using the given informations on export/import
        /// </summary>
        /// <param name="symbolTo">Symbol Id of the related symbol</param>
        /// <param name="symbolFrom">the target symbol to bind with</param>
        /// <param name="defaultValue">the default value of the export variable</param>
        /// <param name="lastValue">the last value of the export variable</param>
        /// <returns>Isa5ImportedBindingVariable object</returns>
        public virtual Isa5ImportedBindingVariable CreateImportedBindingVariable(
            int symbolTo, 
            string symbolFrom, 
            string defaultValue,
            bool lastValue)
        {
            IIsa5DatabaseWrapper wrapper = this;
            var db = wrapper.GetDatabase();
            var dataTable = db.ImportedBindingVars;
            // The row is added to the table at once, with this group's row as its parent.
            var row = dataTable.AddImportedBindingVarsRow(defaultValue, lastValue, GetRow(), symbolTo, symbolFrom);
            var importedVariable = row.GetWrapper();
            return importedVariable;
        }

        #endregion

        #region finder

        /// <summary>
        /// Check if this imported binding group is corresponding to an exported binding group of a service provider element.
        /// </summary>
        /// <param name="exportedGroup">the ExportedBindingGroup object</param>
        /// <returns>True or False according to correspondence</returns>
        public virtual bool IsCorrespondingTo(Isa5ExportedBindingGroup exportedGroup)
        {
            var resource = exportedGroup.Parent as Isa5Resource;

            // The cheapest test runs first. A ResourceNumber of 2 against a resource numbered 3
            // returns false before any file path is built.
            if (this.ResourceNumber != resource.Number)
            {
                return false;
            }

            var prjParent = resource.Parent.Parent as Isa5Library;

            // Compares the path built by SourceFileSystem with the exporting library's moniker,
            // ignoring case.
            if (!string.Equals(
                this.SourceFileSystem.FullName,
                prjParent.Moniker,
                StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return (this.GroupId == exportedGroup.GroupId);
        }

        /// <summary> 
        /// Method to find the network record which has a given name.
        /// If the network information is not found in the DPMNetwork table, then the method returns the first matching information from the ExportedBindingGroup that connected with the target resouce </summary>
        /// <param name="name">name of the network info</param>
        public virtual Isa5NetworkInfo FindNetworkInfo(string name)
        {
            IIsa5DatabaseWrapper wrapper = this;
            var db = wrapper.GetDatabase();
            var networkInfoTable = db.DPM_Network;

            // First pass: the DPM_Network table of this group's data set, matched by exact,
            // case-sensitive name. The first matching row wins.
            foreach (ProjectStructure.DPM_NetworkRow drow in networkInfoTable)
            {
                var nInfo = drow.GetWrapper().Info as Isa5NetworkInfo; 
                    if (nInfo.Name == name)
                    {
                        return nInfo;
                    }
            }

            // Otherwise the search falls back to the networks of the first resource above the
            // exported group, matched by name without regard to case. Null is returned when no
            // network matches.
            var exportedGroup = this.ExportedGroup;
            if (exportedGroup == null)
            {
                return null;
            }
            var resource = exportedGroup.GetThreadElements<IAcfNetworkInfoCollectionProvider>().FirstOrDefault();
            if (resource == null)
            {
                return null;
            }

            // A matching info that is not an Isa5NetworkInfo gives null.
            return resource.NetworksInfos.FirstOrDefault(info => info.Name.Equals(name, StringComparison.OrdinalIgnoreCase)) as Isa5NetworkInfo; 
        }

        /// <summary> 
        /// Method to find the network record which has a given network reference.</summary>
        /// <param name="refNet">the network reference of a NetworkInfo object</param>
        public virtual Isa5NetworkInfo FindNetwork(int refNet)
        {
            // The flag separates a real match from whatever row the loop visited last. For
            // example, with rows whose RefNet is 1, 4 and 7, asking for 4 stops at the second row.
            // Asking for 5, or searching an empty table, returns null.
            bool bNetInfo = false; 
            IIsa5DatabaseWrapper wrapper = this;
            var db = wrapper.GetDatabase();
            var network = db.Network;
            Isa5NetworkInfo nInfo = null;

            foreach (ProjectStructure.NetworkRow drow in network)
            {
                nInfo = drow.GetWrapper();
                if (nInfo.GetRow().RefNet == refNet)
                {
                    bNetInfo = true;
                    break;
                }
            }

            if (bNetInfo)
            {
                return nInfo;
            }
            return null;
        }
        #endregion

        #endregion
    }
}
