/*
 * Fills the query cache with instruction names only. Each controller gets a bold root with five
 * folders directly under it: user-defined function blocks, user-defined functions, library
 * functions, library function blocks and operators. Function-block and function POUs go into the
 * two user-defined folders, and program POUs are left out. The other three folders are filled from
 * the controller's Functions, FunctionBlocks and Operators lists. Every leaf is tagged with the
 * Instructions data type and carries no element context.
 */
using System;
using TorvaZa.UI.WindowsControl.DIBClient;
using SELDALOR.CrossReferenceBrowserPackage.SolutionData;
using TorvaZa.UI.DIBQuery;
using ZalveLia.Acf.Control;

namespace SELDALOR.CrossReferenceBrowserPackage.DIB
{
    public class DIBClientManagerInstructionName : DIBClientManager
    {
        private SolutionItemData _solutionData;

        public DIBClientManagerInstructionName(SolutionItemData solutionData)
        {
            _solutionData = solutionData;
        }

        public override void DrillInFor(TorvaZa.Client.Services.Query.AbstractItem.DataItemBase dataItemToDrillInto, DIBQueryCache queryCache)
        {
            // Clearing first means a repeated drill-in replaces the list rather than adding a
            // second copy of it.
            queryCache.ClearDataItems();

            foreach (var controllerProjectData in _solutionData.ControllerProjectDataList)
            {
                //create root level for controller
                var controllerDib = DIBCreator.CreateRootLevelDIB(controllerProjectData.ControllerName);
                queryCache.AddDataItem(controllerDib);

                // These folders hang straight off the controller, not under an instruction folder.
                // An FB named FB1 in PLC1 therefore gets an ID of PLC1, the
                // UserDefinedFunctionBlocks label and FB1 joined by dots.
                var userDefFunctionFolderDib = DIBCreator.CreateMidLevelDIB(DIBCreator.UserDefinedFunctionBlocks, controllerDib.GUITreeViewID);
                queryCache.AddDataItem(userDefFunctionFolderDib);

                var userDefFunctionBlockFolderDib = DIBCreator.CreateMidLevelDIB(DIBCreator.UserDefinedFunctions, controllerDib.GUITreeViewID);
                queryCache.AddDataItem(userDefFunctionBlockFolderDib);

                // POUs of any other kind, programs included, fail both tests and add nothing.
                foreach (var pouData in controllerProjectData.PouList)
                {

                    if (pouData.Kind == AcfPouKind.FunctionBlock)
                    {
                        queryCache.AddDataItem(DIBCreator.CreateLeafDIB(pouData.PouName, userDefFunctionFolderDib.GUITreeViewID, null, DIBCreator.Instructions));
                    }
                    else if (pouData.Kind == AcfPouKind.Function)
                    {
                        queryCache.AddDataItem(DIBCreator.CreateLeafDIB(pouData.PouName, userDefFunctionBlockFolderDib.GUITreeViewID, null, DIBCreator.Instructions));
                    }
                }
                //create function folder and functions
                var functionFolderDib = DIBCreator.CreateMidLevelDIB(DIBCreator.Functions, controllerDib.GUITreeViewID);
                queryCache.AddDataItem(functionFolderDib);
                foreach (var function in controllerProjectData.Functions)
                {
                    queryCache.AddDataItem(
                        DIBCreator.CreateLeafDIB(function.Name, functionFolderDib.GUITreeViewID, null, DIBCreator.Instructions));
                }
                //create function block folder and functionblock
                var functionBlockFolderDib = DIBCreator.CreateMidLevelDIB(DIBCreator.FunctionBlocks, controllerDib.GUITreeViewID);
                queryCache.AddDataItem(functionBlockFolderDib);
                foreach (var functionBlock in controllerProjectData.FunctionBlocks)
                {
                    queryCache.AddDataItem(
                        DIBCreator.CreateLeafDIB(functionBlock.Name, functionBlockFolderDib.GUITreeViewID, null, DIBCreator.Instructions));
                }
                //create operator folder and operator
                var operatorFolderDib = DIBCreator.CreateMidLevelDIB(DIBCreator.Operator, controllerDib.GUITreeViewID);
                queryCache.AddDataItem(operatorFolderDib);
                foreach (var oper in controllerProjectData.Operators)
                {
                    // The "1 gain" operator is shown as MOV, as in the all-types tree, but both
                    // branches here pass a null context.
                    if (oper.Name.Equals("1 gain"))
                    {
                        queryCache.AddDataItem(
                        DIBCreator.CreateLeafDIB("MOV", operatorFolderDib.GUITreeViewID, null, DIBCreator.Instructions));
                    }
                    else
                    {
                        queryCache.AddDataItem(
                        DIBCreator.CreateLeafDIB(oper.Name, operatorFolderDib.GUITreeViewID, null, DIBCreator.Instructions));
                    }


                }
            }
        }
    }
}
