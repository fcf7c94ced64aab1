using EnvDTE;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf.VsxBase.Automation;
using ZalveLia.Acf.ProjectType.Nodes;
using ZalveLia.Acf.VsxBase.Hierarchy;

namespace ZalveLia.Acf.ProjectType.Automation
{
    /// <summary>
    /// Implements ProjectItem object.
    /// This object is returned by DTE.Solution.Projects.Item.ProjectItem for any node that is not a Project or nested Project, and from ProjectItems.Item.
    /// Useful for hierarchy modifications and when hierarchy nodes are created using CreateHierarchyNode it is returned by HierarchyNode.GetAutomationObject.
    ///</summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ProjectItem : OAProjectItem
    {
        //===========================================================================
        #region ctor

        /// <summary>
        /// Constructor for the ProjectItem/ File node object
        /// </summary>
        /// <param name="node">Associated node, in this case a FileNode object</param>
        public ProjectItem(HierarchyNodeWrapper node)
            :
            base(node)
        {
        }
        #endregion

        //===========================================================================
        #region overridden properties

        public override EnvDTE.ProjectItems ProjectItems
        {
            get
            {
                // The owning project object comes from the hierarchy root, so every item in one
                // project uses the same automation project.
                Project automationProject = this.HierarchyNode.ManagerNode.HierarchyRoot.GetAutomationObject() as Project;
                // The node is cast without a check; a node of another type gives a null collection
                // root.
                return new ProjectItems(automationProject, this.HierarchyNode as HierarchyNodeWrapper);
            }
        }
        #endregion
    }
}
