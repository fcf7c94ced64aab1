/*
 * Defines the project root node of the tree. The node type declares no parent type and uses the
 * shell's project context menu. The node takes its caption from the project manager and builds a
 * fresh ProjectPropertyObject for the grid. Rename goes to the manager. Delete closes the project
 * through the solution-folder hierarchy or through the solution service, depending on where the
 * project sits.
 */
namespace ZalveLia.Acf.ProjectType.TreeNodes
{
    using System;
    using System.Runtime.InteropServices;

    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;

    using Ressources;

    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.VsxBase.Context;
    using ZalveLia.Acf.VsxBase.Extensions;
    using ZalveLia.Acf.VsxBase.Hierarchy;
    using ZalveLia.Acf.VsxBase.Visitor;

    using Conc = ZalveLia.Acf.ProjectType.Concrete;

    [Guid("86389958-dd40-40fe-9aef-7af661668b92")]
    public class NodeTypeProject : Conc.AcfTreeNodeType
    {
        public override void InitCommands()
        {
        }

        public override Guid ContextMenuGuid
        {
            get { return Microsoft.VisualStudio.Shell.VsMenus.guidSHLMainMenu; }
        }
        public override int ContextMenuId
        {
            get { return Microsoft.VisualStudio.Shell.VsMenus.IDM_VS_CTXT_PROJNODE; }
        }
        public override Guid StyleDefault
        {
            get { return Styles.ProjectDefault; }
        }
        /// <summary>
        /// Null means no parent node type is declared for the project node.
        /// </summary>
        public override Guid[] Parents
        {
            get { return null; }
        }
        public override int SortPriority
        {
            get { return NodeTypePriorities.Project; }
        }

        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new NodeProject();
        }
    }
    public class NodeProject : AcfTreeNode
    {
        /// <summary>
        /// Falls back to an empty caption when the node has no project manager yet.
        /// </summary>
        public override string Caption
        {
            get
            {
                string ret = string.Empty;
                if (ProjectMgr != null)
                {
                    ret = ProjectMgr.ProjectName;
                }
                return ret;
            }
        }
        /// <summary>
        /// Prefers the selected library's name and uses the project's name only when the library
        /// name is null or empty.
        /// </summary>
        public override string UniqueId
        {
            get
            {
                if (!string.IsNullOrEmpty(Selection.Library.Name))
                {
                    return Selection.Library.Name;
                }
                return Selection.Project.Name;
            }
        }

        /// <summary>
        /// Each call creates a new browse object. Its constructor throws if ProjectMgr is null or
        /// is not an AcfProjectManager.
        /// </summary>
        public override object GetPropertyObject()
        {
            return new ProjectPropertyObject(ProjectMgr);
        }
        public override string GetEditLabel()
        {
            return ProjectMgr.ProjectName;
        }

        /// <summary>
        /// Renaming the label renames the project through its manager.
        /// </summary>
        public override void SetEditLabel(string label)
        {
            this.ProjectMgr.Rename(label);
        }

        public override bool CanDeleteItem()
        {
            return true;
        }
        /// <summary>
        /// Does nothing when the manager node has no parent hierarchy. When the parent is an
        /// IHierarchyManager, only a NestedProjectNode entry is closed. Otherwise the solution's
        /// projects are searched for one with the same FileName, and the first match is closed
        /// through IVsSolution.
        /// </summary>
        public override void Delete()
        {
            if (this.HierarchyNode.ManagerNode.ParentHierarchy != null)
            {
                // the ParentHierarchy is a solutionfolder.
                IHierarchyManager parentHierarchy = this.HierarchyNode.ManagerNode.ParentHierarchy as IHierarchyManager;
                if (parentHierarchy != null)
                {
                    // this corrsponds to project add to solution folder
                    HierarchyNode node = parentHierarchy[this.HierarchyNode.ManagerNode.IdInParentHierarchy];
                    // if the node is nested
                    NestedProjectNode nestedHierarchy = node as NestedProjectNode;
                    if (nestedHierarchy != null)
                    {
                        nestedHierarchy.CloseNestedProjectNode(true);
                        return;
                    }
                }
                else
                {
                    // case of a toplevel proj
                    ProjectManager project = null;
                    // The project is matched by file name, so the object passed to
                    // CloseSolutionElement is the solution's own ProjectManager instance. If no
                    // file name matches, nothing is closed.
                    IVsSolution solution = GetService(typeof(IVsSolution)) as IVsSolution;
                    foreach (ProjectManager candidate in solution.GetProjects())
                    {
                        if (candidate.FileName == this.HierarchyNode.ProjectManager.FileName)
                        {
                            project = candidate;
                            break;
                        }
                    }
                    if (project != null)
                    {
                        // Close flags passed unchanged to CloseSolutionElement. The 0 last
                        // argument is the document cookie.
                        uint closeOptions = 0x20000;
                        solution.CloseSolutionElement(closeOptions, project, 0);
                    }
                }
            }
        }
    }
}
