/*
 * Defines the tree node type for trend items that sit under a project node. When the project is
 * built, it scans the project file's folder for .trend files, loads each one through
 * TrendNodeSerializer, adds a child node for each file that loads, and then clears the project's
 * dirty flag. The Open command and a double-click both go through OpenTrendWindow. That method
 * finds the trend window by the node's item id, loads the node into it, subscribes the window to
 * the node's property changes once, and shows the frame. AddTrend creates a new unsaved node under
 * a free name, opens it at once and marks the project dirty.
 */
using System;
using System.Globalization;
using System.IO;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.ProjectType.Concrete;
using TorvaZa.TrendingPackage.Extensions;
using TorvaZa.TrendingPackage.Nodes;
using TorvaZa.TrendingPackage.Helpers;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using Trending.Common;


namespace TorvaZa.TrendingPackage.Nodes
{
    [Guid("f52190d3-499f-483c-8a5e-9e75bc64d73f")]
    public class TrendNodeType : AcfTreeNodeType
    {
        #region Commands


        /// <summary>
        /// Pairs the package command set with the Open command; InitCommands attaches the query and
        /// invoke handlers to it.
        /// </summary>
        private static readonly CommandID cmdOpen = new CommandID(Guids.GuidTrendVsxCmdSet, PkgCmdIDList.CommandOpen);


        #endregion

        public TrendNodeType()
        {
        }

        public override Guid ContextMenuGuid => Guids.GuidTrendVsxCmdSet;

        public override int ContextMenuId => PkgCmdIDList.TrendComponentContextMenu;

        /// <summary>
        /// Holds only the most recently created node, because each CreateAcfTreeNode call
        /// overwrites it.
        /// </summary>
        private AcfTreeNode TrendNode { get; set; }

        public override Guid StyleDefault
        {
            get { return Guids.GuidTrendNodeTypeStyle; }
        }
        public override Guid[] Parents
        {
            get
            {
                // A project node is the only allowed parent of a trend node.
                var parents = new Guid[1];
                parents[0] = NodeTypes.Project;
                return parents;
            }
        }

        public override AcfTreeNode CreateAcfTreeNode()
        {
            TrendNode = new TrendNode();
            return TrendNode;
        }

        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            var tProjNode = parentNode.GetTrendProject();
            // The trend project's moniker is treated as a file path, and its directory is where
            // .trend files are searched for.
            var trendProjFile = new FileInfo(tProjNode?.Moniker);
            var trendProjDir = trendProjFile.DirectoryName;
            if (trendProjDir != null)
            {
                // The format yields the pattern "*.trend", and subfolders are not searched.
                var tfiles = Directory.GetFiles(trendProjDir, string.Format(CultureInfo.InvariantCulture, "*{0}", ".trend"), SearchOption.TopDirectoryOnly);

                if (tfiles.Length != 0)
                {
                    var serializer = new TrendNodeSerializer();
                    foreach (var filename in tfiles)
                    {
                        // For a file named Speed.trend, the serializer is asked to load "Speed"
                        // from the project directory.
                        var trendName = Path.GetFileNameWithoutExtension(filename);
                        var tdata = serializer.LoadTrendNode(trendProjDir, trendName);
                        // A file the serializer cannot load is skipped, so the build continues
                        // with the remaining files.
                        if (tdata == null) continue;
                        // Nodes read from disk are created with isLoaded true, so they start
                        // clean, and they are not opened.
                        CreateProjectNode(parentNode, factory, tdata.Name, tdata.CatalogName, false, true);
                    }
                }
            }

            // This also runs when no .trend files were found, so a freshly built project is not
            // marked as changed.
            SetProjectDirtyState(parentNode, false);
        }

        public override void InitCommands()
        {

            // The command handlers are attached only when the tree node service is available, but
            // double-click is wired either way.
            var serv = GetService(typeof(IAcfTreeNodeService)) as IAcfTreeNodeService;
            if (serv != null)
            {
                var openCmd = GetCommandHandler(cmdOpen);
                openCmd.Query += OpenCmd_Query;
                openCmd.Invoke += OpenCmd_Invoke;
            }

            OnDoubleClick += TrendNodeType_OnDoubleClick;

        }

        
        private void OpenCmd_Invoke(IAcfTreeNode node)
        {
            OpenTrendWindow(node);
        }

        private void OpenCmd_Query(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            text = "This is a cmd";
        }

        private void TrendNodeType_OnDoubleClick(IAcfTreeNode node)
        {
            OpenTrendWindow(node);
        }
        

        private void OpenTrendWindow(IAcfTreeNode node)
        {
            GuardHelper.ThrowIfNull(node, "node");
            // The window is looked up by the node's item id, and a null result ends the method
            // without showing anything.
            var tWindow = VSPackageHelper.FindTrendWindow((int)node.ItemId, true);
            if (tWindow == null)
                return;

            tWindow.Caption = node.Caption;
            var thtml = tWindow;
            var tn = node as TrendNode;
            thtml.LoadTrend(tn);

            // IsLoaded is set by CreateProjectNode for nodes read from disk; it is cleared here
            // once the node has been handed to a window.
            if (tn.IsLoaded)
            {
                tn.IsLoaded = false;
            }

            if (thtml != null && tn != null)
            {
                SetTrendNodeEvents(thtml, tn);
            }

            var frame = tWindow.Frame as IVsWindowFrame;
            if (frame == null) return;
            // ThrowOnFailure turns a failing HRESULT from Show into an exception.
            ErrorHandler.ThrowOnFailure(frame.Show());
        }
        /// <summary>
        /// IsActive prevents the window's handler from being subscribed twice when the same node is
        /// opened again: the first open subscribes and marks the node active.
        /// </summary>
        private void SetTrendNodeEvents(TrendWindow trendWindow, TrendNode trendNode)
        {
            trendWindow.TrendNode = trendNode;
            if (trendNode.IsActive == false)
                trendNode.PropertyChanged += trendWindow.NodePropertiesChanged;
            trendNode.IsActive = true;
        }
        /// <summary>
        /// Clears the window's node dirty flag even when no frame is found, and closes the frame
        /// only if one exists.
        /// </summary>
        internal void CloseWindow(IAcfTreeNode node)
        {
            GuardHelper.ThrowIfNull(node, "node");
            var tw = VSPackageHelper.FindTrendWindow((int)node.ItemId, false);

            var frame = tw?.Frame as IVsWindowFrame;

            if (tw?.TrendNode != null)
                tw.TrendNode.IsDirty = false;

            if (frame == null)
                return;

            frame.CloseFrame(0x10100u);
        }

        /// <summary>
        /// Returns false when the factory gives no node, or a node that is not a TrendNode. In that
        /// case nothing is added to the project's list and no folder is created.
        /// </summary>
        private bool CreateProjectNode(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory, string trendName, string catalogId, bool openAfterCreate = false, bool isLoaded = false)
        {
            var tProp = new TrendNodeProperties
            {
                Name = trendName,
                CatalogName = catalogId
            };
            var newNode = factory.AddChildNode(null, tProp);
            if (newNode == null)
                return false;
            var tnode = newNode as TrendNode;
            if (tnode == null)
                return false;
            tnode.Name = trendName;

            // New Project needs Guid
            tnode.SetUniqueID(Guid.NewGuid().ToString());

            tnode.CatalogName = catalogId;

            var tProj = parentNode.GetTrendProject();

            tProj?.TrendNodes.Add(tnode);

            // Nodes loaded from disk start clean, while newly added nodes start dirty.
            if (isLoaded)
            {
                tnode.IsLoaded = true;
                tnode.IsDirty = false;
            }
            else
            {
                tnode.IsDirty = true;
            }
            // Creates the node's ProjectPath folder if it is missing, before the window can be
            // opened below.
            if (!Directory.Exists(tnode.ProjectPath))
            {
                Directory.CreateDirectory(tnode.ProjectPath);
            }
            if (openAfterCreate)
            {
                OpenTrendWindow(tnode);
            }
            return true;
        }
        /// <summary>
        /// Returns false if the project node has no trend factory or creation fails; the project is
        /// marked dirty only on success.
        /// </summary>
        public bool AddTrend(IAcfTreeNode acfProjectNode, string catalogName)
        {
            var avlName = acfProjectNode.Nodes.FindAvaliableName();

            var factory = acfProjectNode.GetFactory(Guids.GuidTrendNodeType);
            if (factory == null)
                return false;
            if (!CreateProjectNode(acfProjectNode, factory, avlName, catalogName, true))
            {
                return false;
            }
            SetProjectDirtyState(acfProjectNode, true);
            return true;
        }

        private void SetProjectDirtyState(IAcfTreeNode node, bool isDirty)
        {
            var tProj = node.GetTrendProject();
            if (tProj != null)
                tProj.IsDirty = isDirty;
        }

    }
}
