using System.Runtime.InteropServices;
using EnvDTE;
using ZalveLia.Acf.VsxBase.Automation;
using ZalveLia.Acf.ProjectType.Nodes;
using ZalveLia.Acf.VsxBase.Hierarchy;

namespace ZalveLia.Acf.ProjectType.Automation
{
    /// <summary>
    /// Implements ProjectItems object.
    /// Collection object returned by ProjectItem.ProjectItems or Project.Project.ProjectItems property.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ProjectItems : OANavigableProjectItemCollection
    {
        /// <summary>
        /// Cosntructor for ProjectItems object
        /// </summary>
        /// <param name="project">Associated project</param>
        /// <param name="nodeWithItems">Associated PrjectNode or any other ProjectNode that has items</param>
        public ProjectItems(OAProject project, HierarchyNodeWrapper nodeWithItems)
            : base(project, nodeWithItems)
        {
        }
    }
}
