using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.VsxBase.Hierarchy;
using Microsoft.VisualStudio.Shell;
using NORSAREX.Logger;
using System.Linq;

namespace NORSAREX.Base
{
    /// <summary>
    /// Helpers over the ZalveLia ACF solution, project tree and current selection.
    /// </summary>
    public class ZalveLiaUtil
    {
        /// <summary>
        /// Returns null when the solution service is not available.
        /// </summary>
        public static IAcfSolution GetAcfSolution()
        {
            object service = Package.GetGlobalService(typeof(IAcfSolution));
            return service as IAcfSolution;
        }

        /// <summary>
        /// True if any direct child of a project's CAM root node matches name by unique id or by
        /// caption without the dirty marker, ignoring case. excludedNode lets a node being renamed
        /// skip itself.
        /// </summary>
        public static bool IsDeviceNameExist(string name, IAcfTreeNode excludedNode = null)
        {
            IAcfSolution solution = GetAcfSolution();

            // Throws and logs when there is no solution, instead of reporting that the name is
            // free.
            if (solution == null)
            {
                throw new LcException(typeof(ZalveLiaUtil).ToString(), "Failed to get Acf solution");
            }

            //For each project under solution to detect the same name of device node
            foreach (IAcfProject project in solution.Projects)
            {
                // Assumes every project has a tree node for its CAM project.
                IAcfTreeNode rootNode = project.FindTreeNode(project.CamProject);

                if (rootNode.Nodes == null || rootNode.Nodes.Count <= 0)
                {
                    continue;
                }

                foreach (IAcfTreeNode node in rootNode.Nodes)
                {
                    if (node == null || node == excludedNode)
                    {
                        continue;
                    }

                    //Ignore the info that indicates the node is modified
                    var captionName = DirtyFlagHelper.RemoveDirtyFlag(node.Caption);

                    if (name.EqualsOrdinal(node.UniqueId, true) ||
                        name.EqualsOrdinal(captionName, true))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True when some project whose CAM type name matches the light curtain library has a root
        /// with at least one child.
        /// </summary>
        public static bool IsLightCurtainNodeExist()
        {
            IAcfSolution solution = GetAcfSolution();

            if (solution == null)
            {
                throw new LcException(typeof(ZalveLiaUtil).ToString(), "Failed to get Acf solution");
            }

            //For each project under solution to detect the existance of light curtain root node
            foreach (IAcfProject project in solution.Projects)
            {
                if (project.CamProject == null)
                {
                    continue;
                }

                var camName = project.CamProject?.GetType().ToString();

                if (!camName.EqualsOrdinal("NORSAREX.Vsx.LcLibrary", true))
                {
                    continue;
                }

                IAcfTreeNode rootNode = project.FindTreeNode(project.CamProject);

                if (rootNode.Nodes != null && rootNode.Nodes.Count > 0)
                {
                    return true;
                }
            }

            return false;
        }

        //Find the AcfProject from the current hierarchy that has contained the AcfSelection object.
        //Because we need to compare the existing project with AcfSelection.Project, therefore we need to make sure that AcfSelection.Project != null
        private static IAcfProject GetAcfProjectFromHierarchy(IAcfSelection acfSelection)
        {
            while (true)
            {
                if (acfSelection == null)
                {
                    return null;
                }

                if (acfSelection.Project != null)
                {
                    return acfSelection.Project;
                }

                if (acfSelection.Node != null && acfSelection.Node.Parent != null)
                {
                    acfSelection = acfSelection.Node.Parent.Selection;
                    continue;
                }

                break;
            }

            return null;
        }

        /// <summary>
        /// Return the current selected project. 
        /// </summary>
        /// <returns>The selected CAM node project</returns>
        public static IAcfProject GetCurrentSelectedProject()
        {
            //Get the selected node
            foreach (var acfSelection in SelectionNodeListener.CurrentSelection.NewHierarchy)
            {
                if (acfSelection.Node == null)
                {
                    continue;
                }

                //Find the AcfProject from the current hierarchy that has contained the AcfSelection object.
                var selectedProject = GetAcfProjectFromHierarchy(acfSelection.Node.Selection);

                if (selectedProject != null)
                {
                    return selectedProject;
                }
            }

            LcLogger.Debug(typeof(ZalveLiaUtil).ToString(), "Failed to get the current selected project");
            return null;
        }

        /// <summary>
        /// Return the selected CAM node. 
        /// Note that the selected CAM node may be under a project different from the project which the selected CAM node belongs to.
        /// The selected CAM node which belongs to project A may be selected under the Project B in hierarchy. But we take the Project A in this case.
        /// </summary>
        /// <returns>The selected CAM node project</returns>
        public static IAcfCamProject GetSelectedCamProject()
        {
            //Check if solution exist
            IAcfSolution solution = GetAcfSolution();

            // An unnamed or missing solution counts as nothing selected.
            if (solution == null || string.IsNullOrWhiteSpace(solution.FullName))
            {
                return null;
            }

            //No projects exist
            if (solution.Projects == null || solution.Projects.Count == 0)
            {
                return null;
            }

            var sl = SelectionNodeListener.CurrentSelection;

            if (sl == null)
            {
                return null;
            }

            // Takes the first CAM project key in the selection map, which is the node's own
            // project rather than the hierarchy it is shown under.
            if (sl.SelectionByProject != null && sl.SelectionByProject.Count > 0)
            {
                return sl.SelectionByProject.First().Key;
            }

            return null;
        }
    }
}
