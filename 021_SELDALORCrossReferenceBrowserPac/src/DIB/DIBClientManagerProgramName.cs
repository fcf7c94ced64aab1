/*
 * Fills the query cache with program names only. After the cache is cleared, each controller in
 * the solution data gets a bold root, and each of its POUs whose kind is Program becomes a
 * selectable leaf directly under that root. These leaves are tagged with the Programs data type
 * and have no element context.
 */
using TorvaZa.UI.WindowsControl.DIBClient;
using SELDALOR.CrossReferenceBrowserPackage.SolutionData;
using TorvaZa.UI.DIBQuery;
using ZalveLia.Acf.Control;

namespace SELDALOR.CrossReferenceBrowserPackage.DIB
{
    public class DIBClientManagerProgramName : DIBClientManager
    {
        private SolutionItemData _solutionData;

        public DIBClientManagerProgramName(SolutionItemData solutionData)
        {
            _solutionData = solutionData;
        }

        public override void DrillInFor(TorvaZa.Client.Services.Query.AbstractItem.DataItemBase dataItemToDrillInto, DIBQueryCache queryCache)
        {
            queryCache.ClearDataItems();

            foreach (var controllerProjectData in _solutionData.ControllerProjectDataList)
            {
                //create root level for controller
                var controllerDib = DIBCreator.CreateRootLevelDIB(controllerProjectData.ControllerName);
                queryCache.AddDataItem(controllerDib);

                foreach (var pouData in controllerProjectData.PouList)
                {
                    // Function and function-block POUs are passed over; a controller with no
                    // programs still shows its root.
                    if (pouData.Kind == AcfPouKind.Program)
                    {
                        queryCache.AddDataItem(
                            DIBCreator.CreateLeafDIB(pouData.PouName, controllerDib.GUITreeViewID, null, DIBCreator.Programs));
                    }
                }

            }
        }
    }
}
