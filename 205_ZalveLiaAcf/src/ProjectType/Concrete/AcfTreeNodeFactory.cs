/*
 * Creates child tree nodes of one node base type under one parent node and attaches them to the UI
 * hierarchy, with source control checks along the way. AddChildNode picks the concrete node type
 * for the parent's project and creates the node. addChildNodeInternal then fills in the node's
 * selection, attaches its hierarchy node, and asks the document tracker whether the node's file
 * may be added. A refused node is detached again; an accepted one is recorded in _childs and
 * builds its own children. Afterwards any missing files are created, the tracker is told about the
 * added files inside a batch with file watching suspended, and the source-controlled parent saves
 * and exports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.VsxBase.Hierarchy;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Authoring.Vsc;
using System.IO;
using ZalveLia.Acf.Vsc;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.ProjectType.Nodes;
using Microsoft.VisualStudio;

namespace ZalveLia.Acf.ProjectType.Concrete
{
    /// <summary>
    /// One factory serves one parent and one node base type, and every node it adds shares both.
    /// </summary>
    public class AcfTreeNodeFactory : IAcfTreeNodeFactory
    {
        /// <summary>
        /// addChildNodeInternal and projectNode cast this to AcfTreeNode, so projectNode is null
        /// when the parent is any other IAcfTreeNode.
        /// </summary>
        protected IAcfTreeNode _parentNode;
        protected AcfTreeNodeBaseType _nodeType;
        /// <summary>
        /// A node is appended only after the source control checks pass, so a node detached after a
        /// refused query never appears here; GetChilds hands out this same list.
        /// </summary>
        protected List<AcfTreeNode> _childs = new List<AcfTreeNode>();
        /// <summary>
        /// True by default; while true, each node that is kept raises its hierarchy added event as
        /// the last step of addChildNodeInternal.
        /// </summary>
        protected bool _isFistLevel = true;

        #region Constructor

        public AcfTreeNodeFactory()
        {
        }

        internal bool IsFistLevel
        {
            get { return _isFistLevel; }
            set { _isFistLevel = value; }
        }

        /// <summary>
        /// AddChildNode needs both values, so a factory made with the parameterless constructor has
        /// to get them another way before it adds nodes.
        /// </summary>
        public AcfTreeNodeFactory(IAcfTreeNode parentNode, AcfTreeNodeBaseType nodeType)
        {
            _parentNode = parentNode;
            _nodeType = nodeType;
        }

        #endregion

        #region IAcpTreeNodeFactory Members

        public IAcfTreeNode AddChildNode(IAcfElement component, object tag)
        {
            // The concrete node type is looked up with the parent selection's CamProject, so one
            // base type can produce different node classes for different project types.
            AcfTreeNodeType node = _nodeType.GetTreeNodeType(_parentNode.Selection.CamProject);
            AcfTreeNode ret  = node.CreateAcfTreeNode();

            // CreateAcfTreeNode returning null is treated as a type mismatch rather than passed
            // on.
            if (ret == null)
                throw new InvalidCastException("The type T must derived from AcfTreeNode");

            // The node is returned even when source control refuses it and addChildNodeInternal
            // detaches it again, so callers get a node that is not in the hierarchy in that case.
            addChildNodeInternal(ret, component, tag);
            
            return ret;
            
        }

        /// <summary>
        /// The hierarchy node must be initailized before being asociated with the UIHierarchy
        /// </summary>
        /// <param name="node"></param>
        /// <param name="component"></param>
        /// <param name="tag"></param>
        protected virtual void InitDataBeforeAdding(AcfTreeNode node, IAcfElement component, object tag)
        {
            // The same type lookup as in AddChildNode is repeated here, so nodes added through the
            // protected path get their types too.
            node.NodeBaseType = _nodeType;
            node.NodeType = _nodeType.GetTreeNodeType(_parentNode.Selection.CamProject);

            // Node, Element and Tag are written to the clone, not to the parent's selection
            // object.
            AcfSelection selection = _parentNode.Selection.Clone() as AcfSelection;
            selection.Node = node;
            selection.Element = component;
            selection.Tag = tag;
            node.Selection = selection;
            
            // Init runs last, after the base type, node type and selection have all been assigned.
            node.Init(_parentNode);
        }

        /// <summary>
        /// Add a child to the list of children nodes
        /// </summary>
        /// <param name="node"></param>
        protected virtual void AddChild(AcfTreeNode node)
        {
            // The node is recorded before PostInit and folder info, and its own children are built
            // last.
            _childs.Add(node);
            node.PostInit();
            node.HierarchyNode.InitFolderInfo();
            node.CallBuildChild();
        }

        #endregion

        /// <summary>
        /// Add ChildNode when the parentNode is already added to the UIHierarchy
        /// </summary>
        /// <param name="node"></param>
        /// <param name="component"></param>
        /// <param name="tag"></param>
        protected virtual void addChildNodeInternal(AcfTreeNode node, IAcfElement component, object tag)
        {
            // Data has to be initialized before the hierarchy node is attached, which is why this
            // call comes first.
            InitDataBeforeAdding(node, component, tag);
            AcfTreeNode rootNode = _parentNode as AcfTreeNode;
            // The node is attached before the source control query, so a refusal below has to
            // remove it again.
            rootNode.HierarchyNode.AddChild(node.HierarchyNode);

            // Inform SC about node being added
            IVsTrackProjectDocuments2 trackDoc = projectNode.Site.GetService(typeof(SVsTrackProjectDocuments)) as IVsTrackProjectDocuments2;
            // The query runs only when the project manager is initialized and the tracker service
            // exists; otherwise the node is added without any source control check.
            if (projectNode.IsInitialized() && trackDoc != null)
            {
                // This is the file count passed to OnQueryAddFiles and matches the single path in
                // files.
                int result = 1;
                VSQUERYADDFILEFLAGS[] vsqueryaddfileflags = new VSQUERYADDFILEFLAGS[1];
                vsqueryaddfileflags[0] = VSQUERYADDFILEFLAGS.VSQUERYADDFILEFLAGS_NoFlags;
                VSQUERYADDFILERESULTS[] vsqueryaddfileresults = new VSQUERYADDFILERESULTS[1];

                // A node with no VSC info, or with info but no FileInfo, skips the query and goes
                // straight to AddChild.
                IAcfVscInfo vscNodeExtension = node.GetNodeVscInfo();
                if (vscNodeExtension != null)
                {
                    FileInfo fileInfo = vscNodeExtension.FileInfo;
                    if (fileInfo != null)
                    {
                        bool canBeAdded = false;
                        string[] files = new string[] { fileInfo.FullName };
                        AcfVscLogger.Log("AcfTreeFactory, OnQueryAddFiles: File=" + fileInfo.FullName + ", flags=" + vsqueryaddfileflags[0]);
                        ErrorHandler.ThrowOnFailure(trackDoc.OnQueryAddFiles(projectNode, result, files, vsqueryaddfileflags, vsqueryaddfileresults, null));
                        // Only an AddOK result lets MakeModifiableForAddingChild decide; any other
                        // result, or a false return from it, detaches the node, reports the error
                        // to the log, output window and status bar, and returns before AddChild,
                        // so the added event never fires.
                        if (vsqueryaddfileresults[0] == VSQUERYADDFILERESULTS.VSQUERYADDFILERESULTS_AddOK)
                        {
                            canBeAdded = ZalveLia.Acf.Core.Authoring.MakeModifiableUtils.MakeModifiableForAddingChild(node);   
                        }
                        if (!canBeAdded)
                        {
                            rootNode.HierarchyNode.RemoveChild(node.HierarchyNode, false);
                            AcfVscLogger.Log("Error in AcfTreeFactory, Cannot add the node", AcfVscLogger.LogLevel.Error);
                            AcfOutputUtility.OutputService.PrintToOutputWindow("Error in Source Control, Cannot add the node cause no Access in granted.", true, true);
                            AcfTreeNodeType.WriteToStatusBar("Error in Source Control, Cannot add the node cause no Access in granted.");
                            return;
                        }
                    }
                }
            }

            AddChild(node);

            // The post-add notification needs the same initialized project and tracker as the
            // query, plus VSC info on the node.
            if (projectNode.IsInitialized() && node.GetNodeVscInfo() != null && trackDoc != null)
            {
                // This can create the node's files on disk before the tracker is notified.
                string[] nodeFiles = GetNodePathAndSpecials(node);

                if (nodeFiles != null)
                {
                    // Each file is suspended before the batch and resumed in the finally block, so
                    // watching resumes even when OnAfterAddFilesEx throws.
                    IAcfFileWatcher watcher = projectNode.Site.GetService(typeof(SAcfFileWatcher)) as IAcfFileWatcher;
                    if (watcher != null)
                    {
                        foreach (string f in nodeFiles)
                        {
                            watcher.SuspendFileToWatch(f);
                        }
                    }
                    trackDoc.BeginBatch();
                    try
                    {
                        // nodeFiles[0] is the node's own path; any later entries are its special
                        // files.
                        node.DirectoryOnAfterAdd(trackDoc, nodeFiles[0]);
                        // One flag per file, all NoFlags, so the flag array length matches the
                        // count passed to OnAfterAddFilesEx.
                        var flags = new VSADDFILEFLAGS[nodeFiles.Length];
                        for (int i = 0; i < nodeFiles.Length; i++)
                        {
                            flags[i] = VSADDFILEFLAGS.VSADDFILEFLAGS_NoFlags;
                        }
                        AcfVscLogger.Log("AcfTreeFactory, OnAfterAddFilesEx: File=" + nodeFiles + ", flags=" + VSADDFILEFLAGS.VSADDFILEFLAGS_NoFlags);
                        ErrorHandler.ThrowOnFailure(trackDoc.OnAfterAddFilesEx(projectNode, nodeFiles.Length, nodeFiles, flags));
                    }
                    finally
                    {
                        trackDoc.EndBatch();
                        if (watcher != null)
                        {
                            foreach (string f in nodeFiles)
                            {
                                watcher.ResumeFileToWatch(f);
                            }
                        }
                    }
                    // The VSC parent is saved and exported only when the project is under source
                    // control and such a parent is found.
                    AcfTreeNode parentNode = node.FindVscParent();

                    if (projectNode.IsUnderSourceControl() && parentNode != null)
                    {
                        parentNode.SaveAllAcp();
                        parentNode.ExportXml();
                    }
                }
            }

            // Only first-level factories raise the added event for the nodes they add.
            if (IsFistLevel)
            {
                node.HierarchyNode.UINode.RaiseAddedEvent();
            }
        }

        /// <summary>
        /// Gets the real path and specials files
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        protected string[] GetNodePathAndSpecials(AcfTreeNode node)
        {
            // The result is null when GetVscFiles yields nothing or its first entry is null;
            // otherwise it is every VSC file followed by the special files of the first one.
            List<string> nodeFiles = node.GetVscFiles().ToList<string>();

            if (nodeFiles.Count > 0 && nodeFiles[0] != null)
            {
                // The main file is created again when it is missing or empty, with watching on
                // that path suspended around the creation.
                if (!File.Exists(nodeFiles[0]) || new FileInfo(nodeFiles[0]).Length == 0)
                {
                    IAcfFileWatcher watcher = projectNode.Site.GetService(typeof(SAcfFileWatcher)) as IAcfFileWatcher;
                    if (watcher != null)
                    {
                        watcher.SuspendFileToWatch(nodeFiles[0]);
                    }
                    node.CreateFile(nodeFiles[0]);
                    if (watcher != null)
                    {
                        watcher.ResumeFileToWatch(nodeFiles[0]);
                    }
                }
                // Special files are created only when missing, without the empty-file check, and
                // all of them are appended. For example, VSC files [a] and specials [b, c] give
                // [a, b, c].
                string[] specialList = node.GetVscSpecialFiles(nodeFiles[0]);
                if (specialList != null)
                {
                    foreach (string special in specialList)
                    {
                        if (!File.Exists(special))
                        {
                            node.CreateFile(special);
                        }
                        nodeFiles.Add(special);
                    }
                }

                return nodeFiles.ToArray();
            }

            return null;
        }

        internal List<AcfTreeNode> GetChilds()
        {
            return _childs;
        }

        /// <summary>
        /// This is the parent's project manager, or null when the parent is not an AcfTreeNode.
        /// </summary>
        protected AcfProjectManager projectNode
        {
            get
            {
                if (_parentNode is AcfTreeNode)
                {
                    return (_parentNode as AcfTreeNode).ProjectMgr;
                }
                return null;
            }
        }

        #region IAcfTreeNodeFactory Members

        public IAcfTreeNode ParentNode
        {
            get { return _parentNode; }
        }

        public IAcfTreeNodeType NodeType
        {
            get { return _nodeType; }
        }
        #endregion
    }
}
