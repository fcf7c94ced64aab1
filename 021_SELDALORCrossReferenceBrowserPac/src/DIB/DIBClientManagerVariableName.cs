/*
 * Adds the variable view to the query cache. Each controller gets a bold root with folders for
 * programs, global variables, user-defined function blocks and user-defined functions. Each
 * program, function-block or function POU becomes a non-selectable mid-level node in its folder,
 * with its local variables as selectable leaves under it. Global variables become leaves in the
 * global folder, and every variable leaf carries its element as context and the Variables data
 * type.
 */
using TorvaZa.UI.WindowsControl.DIBClient;
using SELDALOR.CrossReferenceBrowserPackage.SolutionData;
using TorvaZa.Client.Services.Query.AbstractItem;
using TorvaZa.UI.DIBQuery;
using ZalveLia.Acf.Control;

namespace SELDALOR.CrossReferenceBrowserPackage.DIB
{
    public class DIBClientManagerVariableName : DIBClientManager
    {
        private SolutionItemData _solutionData;

        public DIBClientManagerVariableName(SolutionItemData solutionData)
        {
            _solutionData = solutionData;
        }

        /// <summary>
        /// Walks the controllers in list order. For each one it adds the root and all four folders,
        /// then the POUs with their locals, then the globals.
        /// </summary>
        public override void DrillInFor(TorvaZa.Client.Services.Query.AbstractItem.DataItemBase dataItemToDrillInto, DIBQueryCache queryCache)
        {
            foreach (var controllerProjectData in _solutionData.ControllerProjectDataList)
            {
                //create root level for controller
                var controllerDib = DIBCreator.CreateRootLevelDIB(controllerProjectData.ControllerName);
                queryCache.AddDataItem(controllerDib);

                var programFolderDib = DIBCreator.CreateMidLevelDIB(DIBCreator.Programs, controllerDib.GUITreeViewID);
                queryCache.AddDataItem(programFolderDib);
                //create global variable folder
                var globalVariableFolderDib = DIBCreator.CreateMidLevelDIB(DIBCreator.GlobalVariables, controllerDib.GUITreeViewID);
                queryCache.AddDataItem(globalVariableFolderDib);

                var userDefFunctionFolderDib = DIBCreator.CreateMidLevelDIB(DIBCreator.UserDefinedFunctionBlocks, controllerDib.GUITreeViewID);
                queryCache.AddDataItem(userDefFunctionFolderDib);

                var userDefFunctionBlockFolderDib = DIBCreator.CreateMidLevelDIB(DIBCreator.UserDefinedFunctions, controllerDib.GUITreeViewID);
                queryCache.AddDataItem(userDefFunctionBlockFolderDib);

                foreach (var pouData in controllerProjectData.PouList)
                {
                    // This placeholder is always replaced by one of the branches below or the
                    // POU is skipped.
                    DataItemBase pouDib = new DataItemBase();

                    if (pouData.Kind == AcfPouKind.Program)
                    {
                        // POUs are mid-level nodes here rather than leaves, so in this view only
                        // variables can be selected.
                        pouDib = DIBCreator.CreateMidLevelDIB(pouData.PouName, programFolderDib.GUITreeViewID);
                    }
                    else if (pouData.Kind == AcfPouKind.FunctionBlock)
                    {
                        // Function blocks go to the folder labelled UserDefinedFunctionBlocks;
                        // functions, handled below, go to the one labelled UserDefinedFunctions.
                        pouDib = DIBCreator.CreateMidLevelDIB(pouData.PouName, userDefFunctionFolderDib.GUITreeViewID);
                    }
                    else if (pouData.Kind == AcfPouKind.Function)
                    {
                        pouDib = DIBCreator.CreateMidLevelDIB(pouData.PouName, userDefFunctionBlockFolderDib.GUITreeViewID);
                    }
                    else
                    {
                        // An unrecognised POU kind is skipped; the remaining POUs, the global
                        // variables and later controllers are still added.
                        continue;
                    }

                    queryCache.AddDataItem(pouDib);

                    // A local X of function F in PLC1 gets the ID formed by PLC1, the
                    // UserDefinedFunctions label, F and X joined by dots. Locals with equal names
                    // in different POUs get different IDs because the POU name is part of the
                    // path.
                    foreach (var localVariable in pouData.LocalVars)
                    {
                        queryCache.AddDataItem(DIBCreator.CreateLeafDIB(localVariable.Name,
                                pouDib.GUITreeViewID, localVariable.Element, DIBCreator.Variables));
                    }
                }

                // Global leaves sit under the controller-level global folder, so their IDs follow
                // a different path from any POU's locals.
                foreach (var globalVariable in controllerProjectData.GlobalVars)
                {
                    queryCache.AddDataItem(DIBCreator.CreateLeafDIB(globalVariable.Name,
                        globalVariableFolderDib.GUITreeViewID, globalVariable.Element,
                        DIBCreator.Variables));
                }


            }
        }
    }
}
