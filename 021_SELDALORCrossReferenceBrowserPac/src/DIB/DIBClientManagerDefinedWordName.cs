/*
 * Fills the query cache with a flat two-level list: one bold root per controller in the solution
 * data and, directly under it, a selectable leaf for each of that controller's defined words. The
 * cache is cleared first, so each drill-in shows only the current solution data. Leaf IDs are the
 * controller name, a dot and the word name.
 */
using TorvaZa.UI.WindowsControl.DIBClient;
using SELDALOR.CrossReferenceBrowserPackage.SolutionData;
using TorvaZa.UI.DIBQuery;


namespace SELDALOR.CrossReferenceBrowserPackage.DIB
{
    public class DIBClientManagerDefinedWordName : DIBClientManager
    {
        private SolutionItemData _solutionData;

        public DIBClientManagerDefinedWordName(SolutionItemData solutionData)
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

                // Leaves carry the DefinedWords data type and no element context.
                foreach (var definedWord in controllerProjectData.DefinedWords)
                {
                    queryCache.AddDataItem(
                        DIBCreator.CreateLeafDIB(definedWord.Name, controllerDib.GUITreeViewID, null, DIBCreator.DefinedWords));
                }

            }
        }
    }
}
