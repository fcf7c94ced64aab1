using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Windows.Interop;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.ProjectType.Concrete;
using ZalveLia.Acf.ProjectType.Nodes;
using ZalveLia.Acf.ProjectType.TreeNodes;
using ZalveLia.Acf.VsxBase;
using ZalveLia.Acf.VsxBase.Extensions;
using ZalveLia.Acf.VsxBase.Hierarchy;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Acf.VsxBase.Vsc;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using System.ComponentModel.Design;
using System.Linq;
using ZalveLia.Acf.Vsc;
using Microsoft.Build.BuildEngine;
using Utilities = ZalveLia.Acf.VsxBase.Utility.Utilities;
using System.Diagnostics.CodeAnalysis;

namespace ZalveLia.Acf.Core.Authoring
{
	///<summary>
	///Base class ALL tree-node;
	///
	///Basepoint source (building-block/core-class) to created any tree node:
	///- Nodes for the tree view and explorer view will be extended from here
	///- managing the node-tree-refresh, etc.
	///</summary>
    public abstract class AcfTreeNode : IAcfTreeNode2, IAcfTreeNode, IAcfDocumentProvider, IServiceProvider, IDisposable, ZalveLia.Acf.ProjectType.Authoring.IAcfInitialized
    {
	    #region Constructor, Field, Properties
	    protected AcfTreeNode()
        {
        }

        protected const string VscExtension = ".isaxml";

        private SortedDictionary<CommandID, AcfTreeNodeCommand> _commandHandlers =
            new SortedDictionary<CommandID, AcfTreeNodeCommand>(new CommandIdComparer());

        /// <summary>
        /// Gets the caption of the node.
        /// </summary>
        public abstract string Caption { get; }

        /// <summary>
        /// Gets the unique identifier of the node.
        /// </summary>
        public abstract string UniqueId { get; }

        /// <summary>
        /// Gets the object shown in the properties window.
        /// </summary>
        public abstract object GetPropertyObject();

	    internal void Init(IAcfTreeNode parent)
	    {
		    // The hierarchy wrapper is created before anything else. ProjectMgr, Parent and the
		    // refresh helpers all return null or throw until it exists.
		    _hierarchyNode = new HierarchyNodeWrapper(this);
		    if (Selection != null)
		    {
			    if (Selection.Tag is BuildItem)
			    {
				    _buildItem = Selection.Tag as BuildItem;
				    var projectManager = ((AcfTreeNode) parent).ProjectMgr;
				    // The include path in the build item is relative to the project folder and is
				    // combined into a full path to look up the document. The parent is cast
				    // without a check, so a selection with a build item needs a non-null
				    // AcfTreeNode parent.
				    var include = System.IO.Path.Combine(projectManager.ProjectFolder, _buildItem.Include);
				    var documentInfo = ((IAcfDocumentProvider) parent).DocumentFactory.GetDocumentInfo(include);
				    _docFactory = documentInfo as IAcfDocumentFactory;
			    }
			    else
			    {
				    // let's look to see if the selection is a file already
				    if ((Selection.Tag is IAcfDocumentInfo) && (parent != null) && (parent.Selection.Element != null) && (parent.Selection.Element.Id != null))
				    {
					    var info = Selection.Tag as IAcfDocumentInfo;
					    var project = ((AcfTreeNode) parent).ProjectMgr;

					    // For a file selection that has no build item yet, one is created. It is
					    // tagged with the serialized ID of the parent's element, so the file stays
					    // tied to that element in the project.
					    CreateBuildItem(info.FullPath, project);
					    var persist = parent.Selection.Element.Id as IAcfPersistId;
					    string serialized = persist.Serialize();

					    _buildItem.SetMetadata(Const.ACF_ELEMENT, serialized);
					    _docFactory = info as IAcfDocumentFactory;
				    }
			    }
		    }
	    }

	    /// <summary>
	    /// Get the hierarchy node.
	    /// </summary>
	    public HierarchyNodeWrapper HierarchyNode
	    {
		    get { return _hierarchyNode; }
	    }

	    private HierarchyNodeWrapper _hierarchyNode;

	    /// <summary>
	    /// Gets the canonical name.
	    /// </summary>
	    public string CanonicalName
	    {
		    get
		    {
			    string name = null;
			    if (_hierarchyNode != null)
			    {
				    name = _hierarchyNode.CanonicalName;
			    }
			    return name;
		    }
	    }

	    /// <summary>
	    /// Gets the project manager.
	    /// </summary>
	    public AcfProjectManager ProjectMgr
	    {
		    get
		    {
			    AcfProjectManager manager = null;

			    if (_hierarchyNode != null) manager = (AcfProjectManager) _hierarchyNode.ManagerNode;

			    return manager;
		    }
	    }

        /// <summary>
	    /// Gets the image index of the node.
	    /// </summary>
	    public virtual int ImageIndex
	    {
		    get
		    {
			    try
			    {
				    // Check if this node was disposed
				    if(_isDisposed)
				    {
					    throw new ObjectDisposedException("AcfTreeNode");
				    }
				    // An explicit expanded state wins. When it was never set, the node's
				    // expand-by-default value chooses the icon. Expanded is checked before
				    // selected.
				    if (HierarchyNode.IsExpanded ?? HierarchyNode.ExpandByDefault)
				    {
					    return GetImageIndex(NodeType.StyleExpanded);
				    }
				    else if (HierarchyNode.IsSelected)
				    {
					    return GetImageIndex(NodeType.StyleSelected); 
				    }
				    else
				    {
					    return GetImageIndex(NodeType.StyleDefault); 
				    }
			    }
			    catch (ObjectDisposedException ex)
			    {
				    var uiShell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;
				    if (uiShell != null)
				    {
					    uiShell.ReportError("You can't select this AcfTreeNode because, it was disposed!", ex, GetType());
				    }
				    throw;
			    }
		    }
	    }

	    protected int GetImageIndex(Guid styleGuid)
	    {
		    // unknown style, default to -1 - no icon.
		    if (!TreeSingleton.Instance.StyleService.ContainsStyle(styleGuid))
		    {
			    return -1; // default
		    }

		    IAcfStyle style = TreeSingleton.Instance.StyleService.GetStyle(styleGuid);
		    // Style indexes are offsets into the shared image list. For example, style index 3
		    // with an image offset of 20 gives image 23.
		    return style.Index + TreeSingleton.Instance.ImageOffset;
	    }

	    /// <summary>
	    /// Get the URL for this node.
	    /// </summary>
	    public virtual string Url
	    {
		    get { return Utilities.GetUrl(this); }
	    }

	    public IAcfTreeNode Parent
	    {
		    get
		    {
			    if (_hierarchyNode != null && _hierarchyNode.ParentNode is HierarchyNodeWrapper)
				    return ((HierarchyNodeWrapper) _hierarchyNode.ParentNode).AcfNode;
			    return null;
		    }
	    }
	    public IAcfSelection Selection
	    {
		    get
		    {
			    return _selection;
		    }
		    internal set
		    {
			    _selection = value;

				// The new selection's element is pointed back at this node's service provider
				// right away, so services resolved through the element follow the node.
				UpdateSelectionServiceProvider(value);
		    }
	    }

	    public string Path
	    {
		    get { return Url; }
	    }

		public virtual void Refresh()
		{
			// Refresh visual properties (Icon, Name, etc.)
			HierarchyNode.OnPropertyChanged((PropertyId)__VSHPROPID.VSHPROPID_Caption);
			HierarchyNode.OnPropertyChanged((PropertyId)__VSHPROPID.VSHPROPID_IconIndex);
			HierarchyNode.OnPropertyChanged((PropertyId)__VSHPROPID.VSHPROPID_StateIconIndex);
		}

		public virtual void Select()
	    {
			try
			{
				// Check if this node was disposed
				if(_isDisposed)
				{
					throw new ObjectDisposedException("AcfTreeNode");
				}

				HierarchyNode.SelectNode();
			}
			catch (ObjectDisposedException ex)
			{
				var uiShell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;
				if (uiShell != null)
				{
					uiShell.ReportError("You can't select this AcfTreeNode because, it was disposed!", ex, GetType());
				}
				throw;
			}
	    }

	    [Browsable(false)]
	    public ReadOnlyCollection<IAcfTreeNode> Nodes
	    {
		    get
		    {
			    var list = new List<IAcfTreeNode>();
			    if (HierarchyNode != null)
			    {
				    foreach (var node in HierarchyNode.Children)
				    {
					    var hierarchyNode = node as HierarchyNodeWrapper;
					    if (hierarchyNode != null)
				        {
				            list.Add(hierarchyNode.AcfNode);
				        }
				    }
			    }
			    return new ReadOnlyCollection<IAcfTreeNode>(list);
		    }
	    }

	    public IAcfTreeNodeType NodeType
	    {
		    get { return _nodeType; }
		    internal set { _nodeType = value; }
	    }

		internal AcfTreeNodeBaseType NodeBaseType
		{
			get 
			{ 
				return _nodeBaseType; 
			}
			set 
			{ 
				_nodeBaseType = value; 
			}
		}
	    #endregion

	    #region Initialization, UI selection

		/// <summary>
		/// Updates the <see cref="IAcfAlternateServiceProviderElement"/>.
		/// </summary>
		/// <param name="selection">
		/// The selection.
		/// </param>
		protected virtual void UpdateSelectionServiceProvider(IAcfSelection selection)
		{
			var alternateServiceProviderPart = (selection == null ? null : selection.Element) as IAcfAlternateServiceProviderElement;

			if (alternateServiceProviderPart == null)
			{
				return;
			}

			// Update the alternate service provider of the part being selected.
			alternateServiceProviderPart.AlternateServiceProvider = this.AlternateServiceProvider ?? this;
		}

	    private IAcfTreeNodeType _nodeType;
	    private IAcfSelection _selection;
	    private bool _isDataAttached;
	    private BuildItem _buildItem;
	    private IAcfDocumentFactory _docFactory;
		private AcfTreeNodeBaseType _nodeBaseType;

        public virtual void PostInit()
	    {
		    if (Selection != null)
		    {
			    var notify = Selection.Element as IAcfNotifyDocumentChange;
			    if (notify != null)
			    {
				    // Every save of the selected element re-exports this node's XML. Delete and
				    // Dispose unsubscribe, so a removed node stops exporting.
				    notify.DocumentSaved += OnTreeNodeSaved;
			    }
		    }
	    }

	    public IAcfTreeNodeCommand GetCommandHandler(CommandID commandId)
	    {
		    // A handler is created on first request, so IsCommandHandler returns true only for
		    // commands asked for at least once.
		    if (!_commandHandlers.ContainsKey(commandId))
		    {
			    _commandHandlers[commandId] = new AcfTreeNodeCommand();
		    }
		    return _commandHandlers[commandId];
	    }

	    public bool IsCommandHandler(CommandID commandId)
	    {
		    return _commandHandlers.ContainsKey(commandId);
	    }

	    #endregion

	    public virtual string GetEditLabel()
        {
	        var debugMode = GetService(typeof (IAcfDebuggerListener)) as IAcfDebuggerListener;
			// Let debugger handle for watch renaming.
	        if (debugMode != null)
	        {
		        // While debugging, renaming is allowed only in halt mode. Returning null turns off
		        // label editing.
		        if (debugMode.DebugMode != AcfDBGMODE.AcfDBGMODE_Halt)
				        return null;
	        }
	        // default implementation is valid only for symbolic element part.
	        var element = Selection.Element as IAcfSymbolicElement;
            if (element != null)
            {
                return element.Name;
            }
            return null;
        }

        /// <summary>
        /// This method is called when label have been entered in Acf explorer renaming edit mode.
		/// </summary>
		/// <param name="label">
		/// The label.
		/// </param>
        public virtual void SetEditLabel(string label)
        {
            var element = Selection.Element as IAcfSymbolicElement;
            if (element != null)
            {
                // The comparison is ordinal and case-sensitive, so a change that only alters case
                // still counts as a rename.
                if (!String.Equals(element.Name, label))
                {
                    string oldFilePath;
                    var node = GetNodeVscInfo();
                    if (node != null)
                    {
                        oldFilePath = node.FileInfo.FullName;
                    }
                    else
                    {
                        oldFilePath = CanonicalName;
                    }
                    
                    var dir = System.IO.Path.GetDirectoryName(oldFilePath);
                    var extension = System.IO.Path.GetExtension(oldFilePath);
                    // The new file name keeps the old extension and folder and takes the label as
                    // its base name. For example, "C:\p\Old.isaxml" renamed to "New" becomes
                    // "C:\p\New.isaxml".
                    var newFileName = label + extension;
                    var newFilePath = System.IO.Path.Combine(dir, newFileName);
                    var THIS = this as AcfTreeNode;
                    // The rename is dropped silently when the project manager does not allow
                    // changes to this node's parents.
                    if (THIS != null && (!THIS.ProjectMgr.IsParentModificationsAllowed(THIS, false, false))) return; 

                    // Rename tree node label and also the corresponding .ext file in source control if needed
                    RenameTreeNodeCallingVSCService(label, newFilePath, oldFilePath);
                }
            }
        }

		/// <summary>
		/// Renames the tree node label and also the corresponding .ext file in source control if needed
		/// </summary>
		/// <param name="newName">
		/// The new Name
		/// </param>
		/// <param name="newFilePath">
		/// The new File Path
		/// </param>
		/// <param name="oldFilePath">
		/// The old File Path
		/// </param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Catching non-specific exceptions that occur during VSC operations here to avoid mixing them with non-VSC exceptions that are normally caught at VS level (see KB for more details)")]
        public virtual void RenameTreeNodeCallingVSCService(string newName, string newFilePath, string oldFilePath)
        {
            // Outside source control, or before the project has been initialized, only the element
            // is renamed and no files are moved.
            if (ProjectMgr.IsUnderSourceControl() && ProjectMgr.IsInitialized())
            {
                var documentTracker = GetService(typeof(SVsTrackProjectDocuments)) as IVsTrackProjectDocuments2;
                if (documentTracker != null)
                {
                    documentTracker.BeginBatch();

                    newFilePath = AdjustVscPath(newFilePath, newName);

                    var flags = VSRENAMEFILEFLAGS.VSRENAMEFILEFLAGS_NoFlags;
                    AcfVscLogger.Log("AcfTreeNode, OnQueryRenameFile: old=" + oldFilePath + ", new=" + newFilePath + ", flags=" + flags, AcfVscLogger.LogLevel.APP_TRACE);
                    int iCanContinue;
                    documentTracker.OnQueryRenameFile(ProjectMgr as IVsProject, oldFilePath, newFilePath, flags, out iCanContinue);

                    // If source control refuses the rename of the main file, the node's folder of
                    // special files is queried instead. Its answer replaces iCanContinue, so a
                    // directory-level yes can still let the rename go ahead.
                    if (iCanContinue != VSConstants.S_OK)
                    {
                        DirectoryOnQueryRenameFile(documentTracker, oldFilePath, newFilePath, out iCanContinue);
                    }

                    documentTracker.EndBatch();

                    // The rename goes ahead only when iCanContinue is nonzero. Because S_OK is 0,
                    // a plain S_OK from the direct query gets redirected to the directory query
                    // above, and that query's result decides instead.
                    if (iCanContinue != 0)
                    {
                        if (MakeModifiableUtils.MakeModifiableForRenaming(this))
                        {
                            var fileSystemWatcher = GetService(typeof(SAcfFileWatcher)) as IAcfFileWatcher;
                            // File watching is suspended across the rename and the save. Without
                            // this, the file moves done here would come back as external changes
                            // and start a reimport.
                            if (fileSystemWatcher != null) fileSystemWatcher.SuspendFileToWatch(null);

                            // The element is renamed before any file is touched. If validation
                            // throws here, nothing has moved on disk, and the watcher is
                            // resumed before the exception is passed on.
                            try
                            {
                                RenameAcfTreeNode(newName);
                            }
                            catch
                            {
                                if (fileSystemWatcher != null) fileSystemWatcher.ResumeFileToWatch(null);
                                throw;
                            }

                            try
                            {
                                //some refactorings in ZalveLia need this, to be sure that we work in the good context
                                SaveAllAcp();

                                // After the save, the file may still sit at its old path or next
                                // to the export file. It is moved to the new path, or the old copy
                                // is deleted if the new one already exists.
                                EnsureVscFileExist(oldFilePath, newFilePath);

                                documentTracker.BeginBatch();

                                // A derived node that handles its own after-rename notification
                                // returns true here. Only then are the generic notification and
                                // the parent re-export skipped.
                                if (!ProjectOnAfterRename(oldFilePath, newFilePath))
                                {
                                    flags = VSRENAMEFILEFLAGS.VSRENAMEFILEFLAGS_NoFlags;
                                    AcfVscLogger.Log("AcfTreeNode, OnAfterRenameFile: old=" + oldFilePath + ", new=" + newFilePath + ", flags=" + flags, AcfVscLogger.LogLevel.APP_TRACE);
                                    documentTracker.OnAfterRenameFile(ProjectMgr as IVsProject, oldFilePath, newFilePath, flags);

                                    AcfTreeNode vscParentInfo = FindVscParent();
                                    if (vscParentInfo != null)
                                    {
                                        // The parent's export file lists this child by name, so it
                                        // has to be written again to pick up the new name.
                                        vscParentInfo.ExportXml();
                                    }
                                }

                                DirectoryOnAfterRenameFile(documentTracker, oldFilePath, newFilePath);

                                documentTracker.EndBatch();
                            }
                            catch (Exception ex)
                            {
                                var uiShell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                                if (uiShell != null)
                                {
                                    uiShell.ReportError("Unhandled exception when renaming a Solution Explorer item.", ex, GetType());
                                }
                            }
                            if (fileSystemWatcher != null) fileSystemWatcher.ResumeFileToWatch(null);
                        }
                        else AcfVscLogger.Log("Renaming do not have access to all the file necessary.", AcfVscLogger.LogLevel.WARNING);
                    }
                }
                else
                {
                    var uiShell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                    if (uiShell != null)
                    {
                        uiShell.ReportError("Unhandled exception when renaming a Solution Explorer item.", new System.Data.NoNullAllowedException("VSC documentTracker is null"), GetType());
                    }
                }
            }
            else
            {
                RenameAcfTreeNode(newName);
            }
        }

        /// <summary>
        /// Calls query edit on parent hierarchy item
		/// </summary>
		/// <param name="parentVscNode">
		/// Nearest parent node that is fixed file in Solution Explorer.
		/// This means that it's not a folder.
		/// </param>
        /// <returns>
        /// <c>true</c> if query edit for parent item is finished successfully; 
        /// <c>false</c> otherwise.
        /// </returns>
        public virtual bool GetParentInEdition(AcfTreeNode parentVscNode)
        {
            bool ret = false;
            if (parentVscNode != null && parentVscNode.GetNodeVscInfo() != null)
            {
                AcfVscLogger.Log("AcfTreeNode:GetParentInEdition. Node:" + CanonicalName + ", Parent:" + parentVscNode.CanonicalName, AcfVscLogger.LogLevel.DEBUG);
                ret = ZalveLia.Acf.Aam.Util.EditUtils.MakeModifiable(parentVscNode.GetNodeVscInfo(), true);
            }
            else
            {
                AcfVscLogger.Log("AcfTreeNode:GetParentInEdition. Node:" + CanonicalName + ", Parent is Project Manager.", AcfVscLogger.LogLevel.DEBUG);

                var flags = tagVSQueryEditFlags.QEF_AllowInMemoryEdits;
                // when new folders are created, there is no query edit because they don't ever exist in system hierarchy.
                string pathToProjectFile = ProjectMgr.AcfProject.FullName;
                // With no VSC parent, the project file itself is checked out, because new folders
                // have no file of their own to query.
                ret = AcfVscUtility.QueryEditVscFiles(pathToProjectFile, (uint)flags, new uint[1]);
            }

            return ret;
        }

        /// <summary>
        /// Ensures the visual studio source control file exists by checking and for eventually moving
		/// </summary>
		/// <param name="oldFilePath">
		/// The old File Path
		/// </param>
		/// <param name="newFilePath">
		/// The new File Path
		/// </param>
        protected virtual void EnsureVscFileExist(string oldFilePath, string newFilePath)
        {
            AcfVscLogger.Log("AcfTreeNode:EnsureVscFileExist. NewPath:" + newFilePath + " OldPath:" + oldFilePath, AcfVscLogger.LogLevel.DEBUG);

            string exportPath = GetExportXmlPath();
            if (!string.IsNullOrEmpty(exportPath))
            {
                string folderPath = System.IO.Path.GetDirectoryName(exportPath);
                var anotherFileNameWithSameOldPath = System.IO.Path.Combine(folderPath, System.IO.Path.GetFileName(oldFilePath));

                // The file is moved only when the new path is free and its folder exists. A file
                // of the old name beside the export path takes priority over the file at the old
                // path itself.
                if ((!File.Exists(newFilePath)) && Directory.Exists(System.IO.Path.GetDirectoryName(newFilePath)))
                {
                    if (File.Exists(anotherFileNameWithSameOldPath))
                    {
                        AcfVscLogger.Log("AcfTreeNode, EnsureVscFileExist find a file not related to cam which need to move, the oldfile=" + anotherFileNameWithSameOldPath + " is moved to newfile=" + newFilePath + " location.", AcfVscLogger.LogLevel.WARNING);
                        File.Move(anotherFileNameWithSameOldPath, newFilePath);
                    }
                    else if (File.Exists(oldFilePath))
                    {
                        AcfVscLogger.Log("AcfTreeNode, EnsureVscFileExist find a file not related to cam which need to move, the oldfile=" + oldFilePath + " is moved to newfile=" + newFilePath + " location.", AcfVscLogger.LogLevel.APP_TRACE);
                        File.Move(oldFilePath, newFilePath);
                    }
                }
                else if (File.Exists(oldFilePath) && !string.Equals(oldFilePath, newFilePath, StringComparison.OrdinalIgnoreCase))
                {
                    FileInfo fileToRemove = new FileInfo(oldFilePath);
                    // FileSystem.DeleteFileSystemInfo is a project helper, so its flag arguments
                    // are kept exactly as they are.
                    FileSystem.DeleteFileSystemInfo(fileToRemove, false, true);
                }
            }
        }

        /// <summary>
        /// Renames the label of the item, overridable if other needs to be done
		/// </summary>
		/// <param name="label">
		/// The label.
		/// </param>
        public virtual void RenameAcfTreeNode(string label)
        {
            var element = Selection.Element as IAcfSymbolicElement;

            if (element != null)
            {
                var oldName = element.Name;
                // The name is set before validation because the validator checks the element as it
                // is now. If any result is invalid, the old name is restored before throwing, so a
                // rejected label leaves the element unchanged.
                element.Name = label;

                IAcfVerifiablePart verifiablePart = element;
                var results = verifiablePart.Validator.Validate(element);

                // A non-empty result list can still hold only valid entries. The rename fails only
                // if at least one message was collected.
                if (results.Count > 0)
                {
                    var errorMsg = new StringBuilder();
                    foreach (IAcfValidationResult validation in results)
                    {
                        if (!validation.IsValid) errorMsg.AppendLine(validation.Message);
                    }

                    //Some error happened!
                    if (errorMsg.Length > 0)
                    {
                        element.Name = oldName;
                        throw new Exception(errorMsg.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// If tree node can be deleted.
        /// </summary>
        /// <returns>
        /// false.
        /// </returns>
        public virtual bool CanDeleteItem()
        {
            return false;
        }

        /// <summary>
        /// If node can be deleted as is.
        /// </summary>
        /// <returns>
        /// true.
        /// </returns>
        public virtual bool DeleteSupported()
        {
            return true;
        }

        /// <summary>
        /// Get flag to see if the item want his parent folder to be used for it's serialization
		/// </summary>
		/// <returns>
		/// false.
		/// </returns>
        public virtual bool UseParentFolderForSerialization()
        {
            return false;
        }

        /// <summary>
        /// Delete this item 
		/// </summary>
        public virtual void Delete()
        {
            if (_selection != null)
            {
                var notify = _selection.Element as IAcfNotifyDocumentChange;
                if (notify != null)
                {
                    notify.DocumentSaved -= OnTreeNodeSaved;
                }
            }
        }

        #region Commands for 2.0 version

        /// <summary>
        /// Called to determine if a command is enabled for this node.
		/// </summary>
		/// <param name="command">
		/// The command.
		/// </param>
        /// <returns>
        /// <c>true</c> if command is enabled; 
        /// <c>false</c> otherwise.
        /// </returns>
        public virtual bool IsCommandEnabled(int command)
        {
            return true;  //command enabled by default
        }

        /// <summary>
        /// Calls Build on the node items that have some(only for mdl type)
		/// </summary>
		[SuppressMessage("Microsoft.Design","CA1031")]
        internal void CallBuildChild()
        {
	        foreach (AcfTreeNodeBaseType childBaseType in NodeBaseType.GetChildNodeTypes(Selection.CamProject))
	        {
		        try
		        {
			        // Invalid data stops the build of all remaining child types. Any other
			        // exception is reported and the loop moves on to the next child type.
			        childBaseType.CallBuild(this, false);
		        }
		        catch (AcfInvalidDataException)
		        {
			        throw;
		        }
		        catch (Exception ex)
		        {
			        var uiShell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;
			        if (uiShell != null)
			        {
				        uiShell.ReportError("Unhandled exception when adding a Solution Explorer item.", ex, GetType());
			        }
		        }
	        }
        }

        public void RefreshChild()
        {
			foreach (AcfTreeNodeBaseType childBaseType in NodeBaseType.GetChildNodeTypes(Selection.CamProject))
	        {
		        childBaseType.RefreshChild(this);
	        }
        }

        public bool Visible
        {
            get { return _hierarchyNode.Visible; }
            set { _hierarchyNode.Visible = value; }
        }

        public bool ShowVisibleChildren
        {
            get { return _hierarchyNode.ShowVisibleChilder; }
            set { _hierarchyNode.ShowVisibleChilder = value; }
        }

        public virtual void RefreshChildren()
        {
            _hierarchyNode.UINode.Invalidate();
        }

        public void RefreshParentChildren(bool invalidate)
        {
            if (!invalidate)
            {
                Refresh();
            }

            // to see and update a child, we need to invalidate the parent.
            if (_hierarchyNode.ParentNode != null)
            {
                // The parent is invalidated only on request. Without invalidation, only this
                // node's own caption and icons are refreshed.
                if (invalidate)
                {
                    _hierarchyNode.ParentNode.UINode.Invalidate();
                }
            }

            // refresh children list in the window frame
            _hierarchyNode.GetMkDocument();
        }

        #endregion

        protected SortedList<Guid, IAcfTreeNodeFactory> _factories = new SortedList<Guid, IAcfTreeNodeFactory>();

        public virtual IAcfTreeNodeFactory GetFactory(Guid nodeTypeGuid)
        {
            AcfTreeNodeBaseType type = TreeSingleton.Instance.Service.GetNodeType(nodeTypeGuid) as AcfTreeNodeBaseType;

            if (type == null)
            {
                return null;
            }

            if (!_factories.ContainsKey(nodeTypeGuid))
            {
                _factories[nodeTypeGuid] = CreateNodeFactory(type);
            }

            AcfTreeNodeFactory factory = _factories[nodeTypeGuid] as AcfTreeNodeFactory;
            // Every factory returned here is marked as first level. A factory that was not created
            // as an AcfTreeNodeFactory makes this line throw.
            factory.IsFistLevel = true;

            return _factories[nodeTypeGuid];
        }

        protected virtual IAcfTreeNodeFactory CreateNodeFactory(AcfTreeNodeBaseType nodeType)
        {
            return new AcfTreeNodeFactory(this, nodeType);
        }

        public void ResetFactories()
        {
            _factories.Clear();
        }

        public IList<IAcfTreeNodeFactory> Getfactories()
        {
            return _factories.Values;
        }

		public virtual void UpdateBuildItem(string projectFolder)
		{
			// Does nothing by default
		}

		public virtual bool IsBuildVisible(int commandId)
        {
            return true;
        }

        public virtual bool IsCleanVisible(int commandId)
        {
            return true;
        }

        #region IServiceProvider Members

        protected virtual object GetServiceCore(Type serviceType)
        {
            return TreeSingleton.Instance.ServiceProvider.GetService(serviceType);
        }

		private System.IServiceProvider _alternateServiceProvider;
		private bool _isDisposed;
		protected object sync;

		public System.IServiceProvider AlternateServiceProvider
		{
			get
			{
				return _alternateServiceProvider;
			}

			set
			{
				_alternateServiceProvider = value;
				
				UpdateSelectionServiceProvider(Selection);
			}
		}

		private object GetServiceFromAlternateServiceProvider(Type serviceType)
		{
			if (AlternateServiceProvider != null)
			{
				return AlternateServiceProvider.GetService(serviceType);
			}

			return null;
		}

		public object GetService(Type serviceType)
        {
            object service;

            // A null type yields null. A type this node already implements yields the node itself.
            // Otherwise the tree-wide provider is asked first, and the alternate provider is asked
            // only when that finds nothing.
            if (serviceType == null)
            {
                service = null;
            }
			else if (serviceType.IsInstanceOfType( this))
			{
				return this;
			}
            else
            {
                service = GetServiceCore(serviceType);

                if (service == null)
                {
					return GetServiceFromAlternateServiceProvider(serviceType);
                }
            }

            return service;
        }

        #endregion

        #region DocumentFactory

        /// <summary>
        /// Gets IAcfDocumentFactory to create documents in this node.
        /// </summary>
        public virtual IAcfDocumentFactory DocumentFactory
        {
            get
            {
                IAcfDocumentProvider partWithFile = Selection.Element as IAcfDocumentProvider;
                // An element that provides documents takes priority over the factory stored during
                // Init.
                if (partWithFile != null) return partWithFile.DocumentFactory; // document provider like ladder is giving one
                return _docFactory; // else we hope that selection.tag was saying something
            }
        }

        #endregion

        public bool IsDataAttached
        {
            get { return _isDataAttached; }
            set { _isDataAttached = value; }
        }
        /// <summary>
        /// Created a BuildItem for this instance, and stores it with the ACF_ELEMENT metadata set properly
        /// </summary>
        /// <param name="include">including</param>
        protected void CreateBuildItem(string include, AcfProjectManager manager)
        {
            var attributes = Attribute.GetCustomAttribute(NodeType.GetType(), typeof(AcfBuildItemAttribute));
            if (attributes is AcfBuildItemAttribute)
            {
                string directory = System.IO.Path.GetDirectoryName(manager.BuildProject.FullFileName);
                // The project folder is normalized first, so the include is made relative to it in
                // a consistent form.
                directory = directory.Format(true);

                string relative = PathExtensions.MakeRelative(directory, include);
                AcfBuildItemAttribute bAttrib = attributes as AcfBuildItemAttribute;
                _buildItem = manager.BuildProject.AddNewItem(bAttrib.ItemName, relative);
            }
            else
                throw new ArgumentException("Need a AcfBuildItemAttribute");
        }

        public BuildItem BuildItem
        {
            get { return _buildItem; }
            internal set
            {
                _buildItem = value;
            }
        }

        /// <summary>
        /// Auto-called when the Reflector manages the tree node
        /// 
        /// This set the app the cool behavior to update the tree node-view list alphabetically, possibility to override it
        /// </summary>
        /// <param name="node">the tree node to compare</param>
        /// <returns>comparaison done</returns>
        public virtual int Compare(IAcfTreeNode node)
        {
            // The arguments are reversed, other node before this one, so the sign is the opposite
            // of the usual Compare order. The comparison ignores case and uses the invariant
            // culture.
            return String.Compare(node.Caption, Caption, true, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Removes a given child of this node
        /// </summary>
        /// <param name="child">Valid child of this node</param>
        public void RemoveChild(IAcfTreeNode child)
        {
            AcfTreeNode target = child as AcfTreeNode;
            if(target == null) throw new ArgumentException("Must be an AcfTreeNode");

            // Open editors for the child and all its children are closed before the child is
            // removed from the hierarchy.
            HierarchyNode.CloseDocumentWindowRecursive(target.HierarchyNode);
            HierarchyNode.RemoveChild(target.HierarchyNode, true);
        }

        public virtual string GenerateUniqueItemName(string ext, string suggestedRoot)
        {
            return suggestedRoot; //nothing to do
        }

        #region Copy/paste methods

        /// <summary>
        /// Copy command is allowed for given type of object.
        /// </summary>
        /// <returns></returns>
        protected internal virtual bool CopyQuery()
        {
            return false;
        }

        /// <summary>
        /// Cut command is allowed for given type of object.
        /// </summary>
        /// <returns></returns>
        protected internal virtual bool CutQuery()
        {
            return false;
        }

        /// <summary>
        /// Copy is a possible operation for the tree node type.
        /// </summary>
        /// <returns>True to allow copy operation.</returns>
        public virtual bool CopySupported()
        {
            return true;
        }

        /// <summary>
        /// Invokes copy command.
        /// </summary>
        protected internal virtual void CopyInvoke(IAcfExportSession session)
        {
        }

        /// <summary>
        /// Checks if data is available in clipboard for paste.
        /// </summary>
        /// <param name="host">Host factory to recognize tree type data.</param>
        /// <param name="envelope">Envelope holding serialized data.</param>
        /// <returns>True to pase.</returns>
        protected internal virtual bool PasteQuery(IAcfPortFactory host, IAcfEnvelope envelope)
        {
	        // Paste is allowed as soon as any child type accepts the envelope. Child types with no
	        // tree node type are skipped.
	        foreach (AcfTreeNodeBaseType childBaseType in NodeBaseType.GetChildNodeTypes(Selection.CamProject))
	        {
		        var type = childBaseType.GetTreeNodeType(Selection.CamProject);
		        if (type != null)
		        {
			        var ret = type.CallParentPasteQuery(host, envelope);

			        if (ret)
			        {
				        return true;
			        }
		        }
	        }

	        return false;
        }

        /// <summary>
        /// Paste is a possible operation for the tree node type.
        /// </summary>
        /// <returns>True to allow paste operation.</returns>
        public virtual bool PasteSupported()
        {
            return true;
        }

        /// <summary>
        /// Invokes paste command.
        /// </summary>
        /// <param name="host">Factory to ceate nodes.</param>
        /// <param name="envelope">Envelope holding serialized data.</param>
        protected internal virtual void PasteInvoke(IAcfPortFactory host, IAcfEnvelope envelope)
        {
	        // Every child type gets the paste, not just the first one that accepted it in
	        // PasteQuery.
	        foreach (AcfTreeNodeBaseType childBaseType in NodeBaseType.GetChildNodeTypes(Selection.CamProject))
	        {
		        var type = childBaseType.GetTreeNodeType(Selection.CamProject);
		        if (type != null)
		        {
			        type.CallParentPaste(this, host, envelope);
		        }
	        }
        }

        /// <summary>
        /// Gets F1 help keyword of specified node. For example var name.
        /// </summary>
        /// <returns>F1 keyword or null.</returns>
        protected internal virtual string GetF1HelpKeyword()
        {
            return null;
        }

        /// <summary>
        /// Provides default implementation in case node doesn't want to support Drag&amp;Drop
        /// </summary>
        /// <param name="arg">Target DragEventArgs</param>
        protected internal virtual void OnDragOver(DragEventArgs arg)
        {
        }

        /// <summary>
        /// Provides default implementation in case node doesn't want to support Drag&amp;Drop
        /// </summary>
        /// <param name="arg">Target DragEventArgs</param>
        protected internal virtual void OnDragDrop(DragEventArgs arg)
        {
        }

        /// <summary>
        /// Helper to enable debugger
        /// </summary>
        /// <param name="arg">Target DragEventArgs</param>
        public void CallOnDragOver(DragEventArgs arg)
        {
            OnDragOver(arg);
        }

        /// <summary>
        /// Helper to enable debugger
        /// </summary>
        /// <param name="arg">Target DragEventArgs</param>
        public void CallOnDragDrop(DragEventArgs arg)
        {
            OnDragDrop(arg);
        }

        #endregion

        public bool IsDocumentOpen
        {
            get { return HierarchyNode.IsDocumentOpen; }
        }

        /// <summary>
        /// Called by the environment when the user double-clicks on the item in the hierarchy, or selects it and presses Enter. By default it opens the editor.
        /// </summary>
        public virtual void DoDefaultAction()
        {
            HierarchyNode.DoDefaultAction(false);
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
		public void Dispose()
        {
            // Dispose runs only once. Children are disposed first, while Nodes can still read the
            // hierarchy node that is cleared below.
            if (_isDisposed) return;

            foreach (AcfTreeNode child in Nodes)
            {
                child.Dispose();
            }

            DisposeInternal();
        	
            _hierarchyNode = null;
            _nodeType = null;

	        if (_selection != null)
	        {
		        var notify = _selection.Element as IAcfNotifyDocumentChange;
		        if (notify != null)
		        {
			        notify.DocumentSaved -= OnTreeNodeSaved;
		        }

		        ((AcfSelection)_selection).Dispose();
	        }
	        _selection = null;
	        _commandHandlers.Clear();
	        _buildItem = null;
	        _docFactory = null;
	        _nodeBaseType = null;
	        _isDisposed = true;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        protected virtual void DisposeInternal()
        {
            // Nothing to do here
        }

        #region IAcfTreeNode<2.1 Members

        /// <summary>
        /// Gets the hierarchy (part) associated to node.
        /// </summary>
        /// <value>
        /// <see cref="IAcfPart"/> or null if the node has no hierarchy node.
		/// </value>
        public IAcfPart Hierarchy
        {
            get
            {
                if (_hierarchyNode == null)
                {
                	return null;
                }

                return _hierarchyNode.ProjectManager;
            }
        }

        public uint ItemId
        {
            // This throws after Dispose, because the hierarchy node is null by then.
            get { return (uint)_hierarchyNode.HierarchyId; }
        }

		/// <summary>
		/// Helper method to save the complete solution
		/// </summary>
		public void SaveAllAcp()
		{
			AcfVscLogger.Log("AcfTreeNode:SaveAllAcp.", AcfVscLogger.LogLevel.APP_TRACE);

			var vsSolution = GetService(typeof(SVsSolution)) as IVsSolution;
			if (vsSolution == null)
			{
				return;
			}

			// VS will do all the stuff
			var hr = vsSolution.SaveSolutionElement((uint)__VSSLNSAVEOPTIONS.SLNSAVEOPT_SaveIfDirty, null, 0);
			// Save failures from the solution are thrown as exceptions. Inside a rename they are
			// caught and reported.
			ErrorHandler.ThrowOnFailure(hr);
		}

        // IAcfVscInfo section
        #region IAcfVscInfo

	    #region Const

		protected static readonly IAcfVscInfoProvider DefaultVscInfoProvider = new ImmutableVscInfoProvider();

		#region ImmutableVscInfoProvider Class

		/// <summary>
		/// An empty immutable VSC info provider.
		/// </summary>
		[Serializable]
		private class ImmutableVscInfoProvider : IAcfVscInfoProvider, IAcfPart
		{
			#region Implementation of IAcfVscInfoProvider

			public IList<IAcfVscInfo> VscInfo
			{
				get { return _vscInfo; }
			}

			#endregion

			#region Implementation of IAcfPart

			public object SyncRoot
			{
				get { return _vscInfo; }
			}

			#endregion

			// no reference to another object is allowed here because the class must be serializable, and handling serializable for all other objects isn't needed.
			private readonly IList<IAcfVscInfo> _vscInfo = Enumerable.Empty<IAcfVscInfo>().ToList().AsReadOnly();
		}

		#endregion 

		#endregion

	    public IAcfVscInfoProvider FindVscInfoProvider()
		{
			object current = this;
			var info = GetNodeVscInfo();
			if (info != null)
			{
				current = info;
			}

			// The node's own VSC info, if it has any, is preferred over the node itself. When the
			// current object is a service provider, the service lookup on this node comes next.
			// The fallback is the empty read-only provider, so the result is never null.
			var found = current as IAcfVscInfoProvider ??
                (current is IServiceProvider
					? ((IServiceProvider)this).GetService(typeof(IAcfVscInfoProvider)) as IAcfVscInfoProvider ??
                      (this as IAcfVscInfoProvider ??
                       DefaultVscInfoProvider)
					: (current as IAcfVscInfoProvider ??
						DefaultVscInfoProvider));

			return found;
		}

		public IAcfVscInfo FindVscInfoProvider(string filePath, IAcfVscInfoProvider vscInfoProvider)
		{
			if (string.IsNullOrEmpty(filePath) || vscInfoProvider == null)
			{
				return null;
			}

			// This is a depth-first search. Each entry is compared by full path, ignoring case and
			// culture, and otherwise its nested entries are searched. The first match wins, and
			// null is returned if none is found.
			var found = vscInfoProvider.VscInfo
                .Select(vscInfo => StringComparer.InvariantCultureIgnoreCase.Equals(filePath, vscInfo.FileInfo.FullName) 
                    ? vscInfo 
                    : FindVscInfoProvider(filePath, vscInfo))
				.FirstOrDefault(fch => fch != null);
			return found;
		}

	    /// <summary>
		/// Gets all the VSC files of this instance.
		/// </summary>
		/// <returns>An array with all files path or an empty array.</returns>
		public string[] GetVscFiles()
		{
			var provider = FindVscInfoProvider();

            // A provider that is itself a single VSC info gives just its own file. Otherwise its
            // direct entries are used. Entries without file information are skipped.
            var vscFilesPaths
                = ((provider is IAcfVscInfo)
                       ? new[] {(IAcfVscInfo) provider}
                       : provider.VscInfo)
                    .Where(vscInfo => (vscInfo.FileInfo != null))
                    .Select(vscInfo => new { FilePath = vscInfo.FileInfo.FullName });

		    var filePaths = vscFilesPaths.Select(vscInfo => vscInfo.FilePath).ToArray();
			return filePaths;
		}

	    /// <summary>
		/// Gets all VSC special files of this instance, if any.
		/// </summary>
		/// <param name="mainFilePath">The main file path.</param>
		/// <returns>An array with all files path or null if none found.</returns>
		public string[] GetVscSpecialFiles(string mainFilePath)
		{
			var provider = FindVscInfoProvider();

		    // The special files are the nested entries of the entry whose file is mainFilePath, or
		    // of the provider itself when it is a single info. A null result means no such entry
		    // was found.
		    var specialInfoVaults
		        = (((provider is IAcfVscInfo) ? provider as IAcfVscInfo : FindVscInfoProvider(mainFilePath, provider)) as IAcfVscInfoProvider);

		    if (specialInfoVaults != null)
		    {
                var specialFilePaths = specialInfoVaults.VscInfo.Select(specialFileInfo => new { FilePath = specialFileInfo.FileInfo.FullName });

                var filePaths = specialFilePaths.Select(vscInfoSpecialFile => vscInfoSpecialFile.FilePath).ToArray();
                return filePaths;
            }

			return null;
		}

		#region Implementation of IAcfPart

        /// <summary>
        /// Gets an object that can be used to synchronize access to this instance.<br />
        /// Typically, hierarchy IAcfPart(s) are sharing the same instance for locking operation.
        /// </summary>
        /// <value>
        /// <see cref="T:System.Object"/> A <see cref="T:System.Object"/> that can be used to synchronize access to this instance.
        /// </value>
        public object SyncRoot
		{
			get
			{
				// This locks on the object it returns, and it throws if sync was never assigned.
				lock(sync)
				{
					return sync;
				}
			}
		}

		#endregion

        /// <summary>
		/// Gets all the nested VSC info instance of this instance, if any.
		/// </summary>
		/// <returns>
		/// The collection of the VSC info.<br />
		/// See the documentation of the <see cref="IAcfVscInfoProvider.VscInfo"/> property
		/// for more details about null result.
		/// </returns>
		public virtual IList<IAcfVscInfo> VscInfo
		{
			get { return DefaultVscInfoProvider.VscInfo; }
		}

        #endregion

        #region Virtual member methods

        /// <summary>
		/// Gets the export XML path of this instance.
		/// </summary>
		/// <returns>The selection element export XML path or an empty string if invalid.</returns>
		protected virtual string GetExportXmlPath()
		{
			if ((Selection != null) && (Selection.Element is IAcfVscInfo && Selection.Element is AcfElement))
			{
				return ((AcfElement)Selection.Element).GetExportXmlPath();
			}
			return "";
		}

        public virtual void ExportXml()
		{
			if ((Selection != null) && (Selection.Element is IAcfVscInfo && Selection.Element is AcfElement))
			{
				var element = (AcfElement)Selection.Element;
				
				// If the element is already exporting, the call is skipped. This prevents a second
				// export from starting while a save is being handled.
				if (!element.IsExportingXml)
				{
					element.ExportXml();
				}
			}
			else
			{
				AcfVscLogger.Log("AcfTreeNode \"" + this.Caption + "\"cannot be exported, AcfElement is invalid", AcfVscLogger.LogLevel.WARNING);
			}
		}

		public virtual void UpdateElement()
		{
			AcfVscLogger.Log("AcfTreeNode:UpdateElement modified from external to Acf. Node:" + this.CanonicalName, AcfVscLogger.LogLevel.APP_TRACE);

			var exportXml = GetExportXmlPath();
			if (!String.IsNullOrEmpty(exportXml) && File.Exists(exportXml))
			{
				var service = GetService(typeof(SAcfPortControllerService)) as IAcfPortControllerService;
				if (service != null)
				{
					var args = new AcfCorePortArguments {FilePath = exportXml, Recursive = true};

					var suspendable = Selection.Element as IAcfSuspendableQueryEditPart;
					IDisposable ignoreEdit = null;

					// Query-edit is suspended while the element is overwritten from its own file.
					// Otherwise the reimport would ask to check the file out as if it were a user
					// edit.
					if (suspendable != null)
					{
						ignoreEdit = suspendable.SuspendQueryEdit(true);
					}

					try
					{
						service.Deserialize(Selection.Element, args);

						// After a project node is deserialized, its extended file is reloaded so
						// that the added content matches the reimported project.
						if (this.NodeType.Guid == ZalveLia.Acf.ProjectType.NodeTypes.AcfProject)
						{
							AcfProjectManager.ReloadExtendedFile(this.Selection.CamProject);
						}
					}
					finally
					{
						// The suspension is released even if deserialization throws. Messages and
						// missing files are handled only after a successful load.
						if (ignoreEdit != null)
						{
							ignoreEdit.Dispose();
						}
					}

					foreach (var message in args.Messages)
				    {
						AcfVscLogger.Log(message, AcfVscLogger.LogLevel.WARNING);
				    }

					// Check all .xml referenced in the AcpExtended.xml are present in the file system.
					if (args.MissingFiles.Count() > 0)
					{
						AcfVscLogger.Log("AcfTreeNode:UpdateElement, Deserialize fails some file(s) missing:", AcfVscLogger.LogLevel.WARNING);

						foreach (var missingFile in args.MissingFiles)
						{
							AcfVscLogger.Log(missingFile, AcfVscLogger.LogLevel.WARNING);
						}
						var missingFileDialog = new MissingFileDialog(ZalveLia.Acf.Globalization.Vsc.WarningMissingFiles, args.MissingFiles);
						IVsUIShell shell = ((IServiceProvider)AcfShell.Shell).GetService(typeof(SVsUIShell)) as IVsUIShell;
						var interopHelper = new WindowInteropHelper(missingFileDialog);
						if (shell != null)
						{
							IntPtr owner;
							shell.GetDialogOwnerHwnd(out owner);
							interopHelper.Owner = owner;
						}
						missingFileDialog.ShowDialog();
						// After a partial import the export file is deleted and written again from
						// the element, so the file and the element agree again.
						DeleteFileNotEntirelyImported(exportXml);
					}
				}
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void DeleteFileNotEntirelyImported(string pathToImport)
		{
			var fileSystemWatcher = GetService(typeof(SAcfFileWatcher)) as IAcfFileWatcher;
            try
            {
	            // The watcher ignores this one path while it is deleted and rewritten, so the
	            // rewrite does not start UpdateElement again. It is resumed in the finally block
	            // whether or not the delete works.
	            if (fileSystemWatcher != null) fileSystemWatcher.SuspendFileToWatch(pathToImport);
	            // The attributes are cleared first, because File.Delete fails on a read-only file,
	            // such as one not checked out.
	            File.SetAttributes(pathToImport, FileAttributes.Normal);
	            File.Delete(pathToImport);
	            ExportXml();
            }
            catch (Exception ex)
            {
                AcfVscLogger.Log("UpdateElement Deserialize Fails and file \"" + pathToImport + "\" cannot be deleted, Error:" + ex.Message, AcfVscLogger.LogLevel.ERROR);
            }
            finally
            {
				if (fileSystemWatcher != null) fileSystemWatcher.ResumeFileToWatch(pathToImport);
            }
		}

		protected virtual void OnTreeNodeSaved(object sender, AcfDocumentSavedEventArgs e)
		{
			this.ExportXml();	
		}

		public virtual AcfTreeNode FindVscParent()
		{
			// The walk goes up through the parents and stops at the first one that is not an
			// AcfTreeNode. Nodes without VSC info, such as folders, are skipped.
			for (IAcfTreeNode node = this.Parent; node != null && node is AcfTreeNode; node = node.Parent)
			{
				IAcfVscInfo info = ((AcfTreeNode)node).GetNodeVscInfo();
				if (info != null)
				{
					return node as AcfTreeNode;
				}
			}

			return null;
		}

        public AcfTreeNode FindVscProjectParent()
        {
            for (IAcfTreeNode node = this.Parent; node != null && node is AcfTreeNode; node = node.Parent)
            {
                IAcfVscInfo info = ((AcfTreeNode)node).GetNodeVscInfo();
                if ((info != null) && node is NodeProject)
                {
                    return node as AcfTreeNode;
                }
            }

            return null;
        }
         
        protected virtual string AdjustVscPath(string newFilePath, string newName)
        {
            return newFilePath;
        }

        /// <summary>
        /// Directory QueryRenameFile call. Basename is recalculated in every notification even if in normal
        /// flow only extension is changed. This can be exploited for custom cases.
        /// </summary>
        /// <param name="documentTracker">Tracker.</param>
        /// <param name="oldFilePath">Full path to the file being renamed.</param>
        /// <param name="newFilePath">Full path to the new file name it should have.</param>
        /// <param name="iCanContinue"></param>
        protected virtual void DirectoryOnQueryRenameFile(IVsTrackProjectDocuments2 documentTracker, string oldFilePath, string newFilePath, out int iCanContinue)
        {
            // children node implementation
            ChildOnQueryRenameFile(documentTracker, oldFilePath, newFilePath, out iCanContinue, false);
        }
        /// <summary>
        /// Common OnQueryRenameFile to be called by the derived classes.
        /// </summary>
        /// <param name="documentTracker"></param>
        /// <param name="oldFilePath"></param>
        /// <param name="newFilePath"></param>
        /// <param name="iCanContinue"></param>
        /// <param name="inSubLevel"></param>
        public virtual void ChildOnQueryRenameFile(IVsTrackProjectDocuments2 documentTracker, string oldFilePath, string newFilePath, out int iCanContinue, bool inSubLevel)
        {
            iCanContinue = 1;

            VSRENAMEFILEFLAGS flags = VSRENAMEFILEFLAGS.VSRENAMEFILEFLAGS_NoFlags;
            
            // Rename any associated special files
            var exportPath = GetExportXmlPath();
            var specialFiles = GetVscSpecialFiles(exportPath);

            if (specialFiles != null)
            {
                var oldSpecialFilesList = specialFiles.ToList();
				string specFile;
            	string oldFolder;
				string newFolder;
				string subPath;

            	foreach (var oldSpecialFile in oldSpecialFilesList)   // Add this structure for things like MDB, which can have subfolders under Networks that are considered as Special files
                {
                    specFile = oldSpecialFile;

                    // The folder names are swapped here on purpose: oldFolder is built from
                    // newFilePath and newFolder from oldFilePath. A special file under the current
                    // (old) folder is reported as moving to the matching path under the new
                    // folder. For example, with old "C:\p\A.x" and new "C:\p\B.x", the file
                    // "C:\p\A\n1.xml" is reported as "C:\p\B\n1.xml".
                    oldFolder = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(newFilePath), System.IO.Path.GetFileNameWithoutExtension(newFilePath));
                    newFolder = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(oldFilePath), System.IO.Path.GetFileNameWithoutExtension(oldFilePath));
                    // This is a plain ordinal-prefix match, so "C:\p\AB\..." also matches a
                    // renamed "C:\p\A". Special files outside the renamed folder are left alone.
                    if (specFile.StartsWith(newFolder))
                    {
                        subPath = specFile.Substring(newFolder.Length);
                        specFile = newFolder + subPath;
                        subPath = oldFolder + subPath;
                        AcfVscLogger.Log("SpecialFile, OnQueryRenameFile: old=" + specFile + ", new=" + subPath + ", flags=" + flags, AcfVscLogger.LogLevel.APP_TRACE);
                        // Each call overwrites iCanContinue, so only the last matching special
                        // file decides whether the rename can go on. If no special file matches,
                        // the value stays at 1.
                        documentTracker.OnQueryRenameFile(ProjectMgr as IVsProject, specFile, subPath, flags, out iCanContinue);
                    }
                }
            }
        }

        /// <summary>
        /// Common OnAfterRenameFile to be called by the derived classes.
        /// </summary>
        /// <param name="documentTracker"></param>
        /// <param name="oldFilePath"></param>
        /// <param name="newFilePath"></param>
        protected virtual void DirectoryOnAfterRenameFile(IVsTrackProjectDocuments2 documentTracker, string oldFilePath, string newFilePath)
        {
            ChildOnAfterRenameFile(documentTracker, oldFilePath, newFilePath);
        }

        public virtual void ChildOnAfterRenameFile(IVsTrackProjectDocuments2 documentTracker, string oldFileDirectory, string newFileDirectory)
        {
            string newDirectory;
            string oldDirectory;
            var flags = VSRENAMEFILEFLAGS.VSRENAMEFILEFLAGS_Directory;

            // to manage the rename of hierarchyFolders (names of the subitems Hierarchy Folders must also be modified)
            newDirectory = System.IO.Path.GetDirectoryName(newFileDirectory);
            string newDirectoryWithoutExtension = System.IO.Path.Combine(newDirectory, System.IO.Path.GetFileNameWithoutExtension(newFileDirectory));
            oldDirectory = System.IO.Path.GetDirectoryName(oldFileDirectory);
            string oldDirectoryWithoutExtension = System.IO.Path.Combine(oldDirectory, System.IO.Path.GetFileNameWithoutExtension(oldFileDirectory));

            // Rename any associated special files
            var exportPath = GetExportXmlPath();
            var specialFiles = GetVscSpecialFiles(exportPath);

            if (specialFiles != null)
            {
                var oldSpecialFilesList = specialFiles.ToList();
                string specFile;
                string subPath;
                foreach (var oldSpecialFile in oldSpecialFilesList)
                {
                    specFile = oldSpecialFile;

                    // After the rename, the special files are matched against the new folder. The
                    // notification maps each one back to its old path, so OnAfterRenameFile gets
                    // the pair (old, new). For example, "C:\p\B\n1.xml" is reported as renamed
                    // from "C:\p\A\n1.xml".
                    if (specFile.StartsWith(newDirectoryWithoutExtension))
                    {
                        subPath = specFile.Substring(newDirectoryWithoutExtension.Length);
                        specFile = oldDirectoryWithoutExtension + subPath;
                        subPath = newDirectoryWithoutExtension + subPath;
                        AcfVscLogger.Log("SpecialFile, OnAfterRenameFile: old=" + specFile + ", new=" + subPath + ", flags=" + flags, AcfVscLogger.LogLevel.WARNING);
                        documentTracker.OnAfterRenameFile(ProjectMgr as IVsProject, specFile, subPath, flags);
                    }
                }
            }
        }

        public virtual bool ProjectOnAfterRename(string oldFilePath, string newFilePath)
        {
            return false;
        }

        #region Remove

        public virtual VSQUERYREMOVEFILERESULTS VscQueryRemove()
        {
            VSQUERYREMOVEFILERESULTS result = VSQUERYREMOVEFILERESULTS.VSQUERYREMOVEFILERESULTS_RemoveOK;

            var documentTracker = GetService(typeof(SVsTrackProjectDocuments)) as IVsTrackProjectDocuments2;
            if ((documentTracker != null) && (GetNodeVscInfo() != null))
            {
                var filesPath = new[] { GetNodeVscInfo().FileInfo.FullName }; //call it for all files
                result = DirectoryOnQueryRemove(documentTracker, GetNodeVscInfo().FileInfo.FullName);

                if (result == VSQUERYREMOVEFILERESULTS.VSQUERYREMOVEFILERESULTS_RemoveOK)
                {
                    // Removal is queried with no flags, as the existing note explains. The query
                    // gives a per-file result in canRemove, and only an explicit RemoveNotOK stops
                    // the removal. Any other value goes on to check the special files.
                    var flags = new[] { VSQUERYREMOVEFILEFLAGS.VSQUERYREMOVEFILEFLAGS_NoFlags }; //bug VS : must be call with NOFlag because with DontSupportIncremental the vscserver doesn't found changeset
                    var canRemove = new[] { VSQUERYREMOVEFILERESULTS.VSQUERYREMOVEFILERESULTS_RemoveOK }; //flag returned
                    var flagsOut = new[] { VSQUERYREMOVEFILERESULTS.VSQUERYREMOVEFILERESULTS_RemoveOK };  //flag returned
                    AcfVscLogger.Log("AcfProjectManager, OnQueryRemoveFiles: File=" + GetNodeVscInfo().FileInfo.FullName + ", flags=" + VSQUERYREMOVEFILEFLAGS.VSQUERYREMOVEFILEFLAGS_NoFlags, AcfVscLogger.LogLevel.APP_TRACE);

                    documentTracker.OnQueryRemoveFiles(ProjectMgr as IVsProject, 1, filesPath, flags, canRemove, flagsOut);
                    if (canRemove[0] == VSQUERYREMOVEFILERESULTS.VSQUERYREMOVEFILERESULTS_RemoveNotOK)
                    {
                        result = VSQUERYREMOVEFILERESULTS.VSQUERYREMOVEFILERESULTS_RemoveNotOK;
                    }
                    else
                    {
                        // we check if the child remove is ok
                        result = ChildOnQueryRemove(documentTracker);
                    }
                }
            }

            return result;
        }

        public virtual VSQUERYREMOVEFILERESULTS DirectoryOnQueryRemove(IVsTrackProjectDocuments2 documentTracker, string removePath)
        {
            return VSQUERYREMOVEFILERESULTS.VSQUERYREMOVEFILERESULTS_RemoveOK;
        }

        public virtual VSQUERYREMOVEFILERESULTS ChildOnQueryRemove(IVsTrackProjectDocuments2 documentTracker)
        {
            VSQUERYREMOVEFILERESULTS result = VSQUERYREMOVEFILERESULTS.VSQUERYREMOVEFILERESULTS_RemoveOK;
            // Remove any associated special files
            var exportPath = GetExportXmlPath();
            var specialFiles = GetVscSpecialFiles(exportPath);

            if (specialFiles != null)
            {
                // An empty special-file list returns RemoveOK without querying source control.
                if (specialFiles.Count() > 0)
                {
                    var oldSpecialFilesList = specialFiles.ToList();
                    var flags = new VSQUERYREMOVEFILEFLAGS[oldSpecialFilesList.Count];
                    for (int index = 0; index < flags.Length; index++)
                        flags[index] = VSQUERYREMOVEFILEFLAGS.VSQUERYREMOVEFILEFLAGS_NoFlags;
                    var iCanContinue = new VSQUERYREMOVEFILERESULTS[oldSpecialFilesList.Count];
                    var removeOk = new VSQUERYREMOVEFILERESULTS[oldSpecialFilesList.Count];
                    AcfVscLogger.Log("AcfTreeNode, OnQueryRemoveFiles of Special File=" + GetNodeVscInfo().FileInfo.FullName + ", flags=" + VSQUERYREMOVEFILEFLAGS.VSQUERYREMOVEFILEFLAGS_NoFlags, AcfVscLogger.LogLevel.APP_TRACE);
                    // Every special file gets a NoFlags entry, and any result other than RemoveOK
                    // refuses the whole removal.
                    documentTracker.OnQueryRemoveFiles(ProjectMgr as IVsProject, oldSpecialFilesList.Count, oldSpecialFilesList.ToArray(), flags, iCanContinue, removeOk);

                    foreach (var status in iCanContinue)
                    {
                        if (status != VSQUERYREMOVEFILERESULTS.VSQUERYREMOVEFILERESULTS_RemoveOK)
                        {
                            result = VSQUERYREMOVEFILERESULTS.VSQUERYREMOVEFILERESULTS_RemoveNotOK;
                            break;
                        }
                    }
                }
            }

            return result;
        }

        public virtual int VscAfterRemove(List<string> filesRemovedList, string directoryRemovePath)
        {
            int hr = 0;
            var documentTracker = GetService(typeof(SVsTrackProjectDocuments)) as IVsTrackProjectDocuments2;
            if ((documentTracker != null) && (GetNodeVscInfo() != null))
            {
                var oldFilesList = filesRemovedList.ToArray();
                // Every removed path is reported with the directory flag, including plain files.
                var flags = new VSREMOVEFILEFLAGS[filesRemovedList.Count];
                for (int index = 0; index < flags.Length; index++)
                    flags[index] = VSREMOVEFILEFLAGS.VSREMOVEFILEFLAGS_IsDirectoryBased;
                documentTracker.BeginBatch();

                // This indexes the first removed path, so an empty filesRemovedList throws here
                // while the batch is still open.
                AcfVscLogger.Log("AcfProjectManager, OnAfterRemoveFiles: File=" + oldFilesList[0] + ", flags=" + VSREMOVEFILEFLAGS.VSREMOVEFILEFLAGS_IsDirectoryBased, AcfVscLogger.LogLevel.APP_TRACE);
                hr = documentTracker.OnAfterRemoveFiles(ProjectMgr as IVsProject, filesRemovedList.Count, oldFilesList, flags);

                if (!ErrorHandler.Failed(hr))
                {
                    // we check if the child rename is ok
                    hr = DirectoryOnAfterRemove(documentTracker, directoryRemovePath);
                }
                else
                {
                    // Any failure reported by the tracker is turned into E_FAIL, and the directory
                    // step is skipped.
                    hr = VSConstants.E_FAIL;
                }

                documentTracker.EndBatch();

                // The parent is re-exported even if the notification failed, because its export
                // file no longer has to list the removed child.
                AcfTreeNode vscParentInfo = FindVscParent();
                if (vscParentInfo != null && vscParentInfo.GetNodeVscInfo() != null)
                {
                    vscParentInfo.ExportXml();
                }
            }

            return hr;
        }

        public virtual int DirectoryOnAfterRemove(IVsTrackProjectDocuments2 documentTracker, string removePath)
        {
            return (VSConstants.S_OK);
        }

        #endregion

        public virtual void AddChildForAfterRemove(List<string> filesRemovedList)
        {
            // add child special files
            var exportPath = GetExportXmlPath();
            var specialFiles = GetVscSpecialFiles(exportPath);
            if (specialFiles != null)
            {
                // Add child node like network directory.
                filesRemovedList.AddRange(specialFiles);
            }
        }

        public virtual void DirectoryOnAfterAdd(IVsTrackProjectDocuments2 documentTracker, string pathToAdd)
        {
            // nothing to do for the default implementation
        }

        public virtual void DeleteVscFileAndDirectory(List<string> pathToRemove)
        {
            // No common implementation for sub node is possible here, let the derived class implement it.
        }
        #endregion

        public virtual void CreateFile(string filePath)
        {
            AcfVscLogger.Log("AcfTreeNode, CreateFile:" + filePath, AcfVscLogger.LogLevel.DEBUG);

            string directory = System.IO.Path.GetDirectoryName(filePath);
            if (directory != null)
            {
                var dirInfo = new DirectoryInfo(directory);

                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }

                // The file is created empty, replacing any existing content, and its stream is
                // closed at once so the handle is not kept open.
                FileStream fileStream = File.Create(filePath);
                fileStream.Close();
            }
        }

        public virtual IAcfVscInfo GetNodeVscInfo()
        {
            // When source control support is off, no node has VSC info. That turns off the
            // source-control paths in rename, remove and EnsureVscFileExist as well.
            if (AcfVscOptions.SupportSourceControl)
            {
                if (this is IAcfVscInfo)
                {
                    return this as IAcfVscInfo;
                }
                if (this.Selection != null)
                {
                    if (this.Selection.Element is IAcfVscInfo)
                    {
                        return this.Selection.Element as IAcfVscInfo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Get Command Display Name.
        /// </summary>
        /// <param name="command">Integer containing the command we need the display Name.</param>
        /// <returns>Display Name, or string.Empty if name is missing.</returns>
        public virtual string GetCommandDisplayName(int command)
        {
            return string.Empty;
        }

        /// <summary>
        /// Gets the document.
        /// </summary>
        /// <value>The document in which the tree node is located.</value>
        public virtual IAcfDocument Document
        {
            get
            {
                IAcfDocument document = null;

                HierarchyNodeWrapper hierarchyNode = this.HierarchyNode;
                if (hierarchyNode != null)
                {
                    document = hierarchyNode.GetDocumentManager() as IAcfDocument;
                }
                return document;
            }
        }

        public bool IsInitialized
        {
            get
            {
                bool ret = false;
                if (ProjectMgr != null)
                {
                    ret = ProjectMgr.IsInitialized();
                }
                return ret;
            }
        }

        #endregion
    }
}
