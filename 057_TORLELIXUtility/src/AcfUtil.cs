/*
 * Looks up ACF objects from the Visual Studio shell and the current selection. GetAcfSolution
 * fetches the solution service. GetCurrentSelectedProject walks each selected node up its parent
 * chain until a project turns up. GetSelectedCamProject checks that the solution is open and has
 * projects, then returns the first project keyed in the current multi-selection. The logger is
 * created lazily on first use and kept in a static field.
 */
using System.Diagnostics;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.VsxBase.Hierarchy;
using ZalveLia.Acf.VsxBase.Shell;
using Microsoft.VisualStudio.Shell;

namespace TORLELIX.Utility
{
    public class AcfUtil
    {
        private static Logger.GSRLogger logger_;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static Logger.GSRLogger Logger
        {
            get
            {
                // Created on first access and then reused. The type passed is the class that
                // declares this getter, so log entries are attributed to AcfUtil.
                if (logger_ == null)
                {
                    logger_ = TORLELIX.Logger.GSRLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }
        
        public static IAcfSolution GetAcfSolution()
        {
            var svc = Package.GetGlobalService(typeof(IAcfSolution));

            var result = svc as IAcfSolution;

            // The result is null when the service is not registered or does not implement
            // IAcfSolution, so callers must handle null.
            if (result == null)
            {
                Logger.ErrorFormat(@"GetAcfSolution could not get the IAcfSolution");
            }
            return result;
        }

        /// <summary>
        /// Determine if the ACFElement used to create the IAcfSelectionElement is T 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="acfSelection"></param>
        /// <returns></returns>
        private static T GetAcfElementFromHierarchy<T>(IAcfSelection acfSelection)
        {
            if (acfSelection == null)
            {
                return default(T);
            }

            // Each recursive step checks the selection's project and otherwise moves to the parent
            // node's selection. It stops with default(T), which is null for interfaces, once a
            // node has no parent.
            if (acfSelection.Project is T)
            {
                return (T)acfSelection.Project;
            }

            if (acfSelection.Node != null && acfSelection.Node.Parent != null)
            {
                return GetAcfElementFromHierarchy<T>(acfSelection.Node.Parent.Selection);
            }

            return default(T);
        }

        public static IAcfProject GetCurrentSelectedProject()
        {
            // The first selected item whose ancestry yields a project wins. Items without a node
            // are skipped.
            foreach (var item in SelectionNodeListener.CurrentSelection.NewHierarchy)
            {
                if (item.Node != null)
                {
                    IAcfProject acfProject = GetAcfElementFromHierarchy<IAcfProject>(item.Node.Selection);
                    if (acfProject != null)
                    {
                        return acfProject;
                    }
                }
            }
            return null;
        }

        public static IAcfCamProject GetSelectedCamProject()
        {
            IAcfSolution acfSolution = GetAcfSolution();
            // A blank FullName is treated as no open solution.
            if (acfSolution == null || string.IsNullOrWhiteSpace(acfSolution.FullName))
            {
                return null;
            }

            if (acfSolution.Projects == null || acfSolution.Projects.Count == 0)
            {
                return null;
            }

            AcfMultiSelection acfSelection = SelectionNodeListener.CurrentSelection;
            if (null == acfSelection)
            {
                return null;
            }

            if (acfSelection.SelectionByProject != null && acfSelection.SelectionByProject.Count > 0)
            {
                return acfSelection.SelectionByProject.First().Key;
            }

            return null;
        }
    }
}
