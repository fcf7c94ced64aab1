/*
 * Collects the per-controller data of a solution in one list. ClearSolutionItemData empties that
 * list in place, so any holder of the same list reference also sees it emptied.
 */
using System.Collections.Generic;

namespace SELDALOR.CrossReferenceBrowserPackage.SolutionData
{
    public sealed class SolutionItemData
    {
        public List<ControllerProjectData> ControllerProjectDataList;

        public SolutionItemData()
        {
            ControllerProjectDataList = new List<ControllerProjectData>();
        }

        public void ClearSolutionItemData()
        {
            ControllerProjectDataList.Clear();            
        }
    }
}
