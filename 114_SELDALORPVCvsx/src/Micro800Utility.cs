using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.PVC.vsx
{
    ////Class defining utilities specific to Micro800 contollers.
    public static class Micro800Utility
    {
        //// Method to get the Micro800 CAM resource.
        public static IAcfResource GetMicro800Resource()
        {
            IEnumerable<IAcfProject> micro800Prjs = GetMicro800Projects();
            // Only the first Micro800 project is used. Null is returned when the solution has
            // none.
            IAcfProject micro800Project = micro800Prjs.FirstOrDefault();
            if (null == micro800Project)
            {
                return null;
            }
            return AcfUtil.GetResource(micro800Project);    ////Get Micro800 CAM resource.
        }

        //// Method to get the Micro800 CAM projects.
        internal static IEnumerable<IAcfProject> GetMicro800Projects()
        {
            // Projects are matched by the full type name of their CamProject, upper-cased with the
            // invariant culture, so the letter case of the name does not affect the match.
            return SolutionItemsUtil.GetAcfSolution().Projects.Where(
                prj => prj.CamProject?.GetType().ToString().ToUpperInvariant() == "SELDALOR.MICRO800CAMLIBRARY.MICRO800CAMLIBRARY");
        }
    }
}
