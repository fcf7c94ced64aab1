/*
 * Rebuilds the browser's full item tree for every controller in the solution data. Each controller
 * becomes a bold root, with folders for programs, global variables, instructions and defined words
 * below it. Items come from DIBCreator, and each child is linked to its parent by passing the
 * parent's GUITreeViewID, so the tree's shape rests wholly on those IDs. Program, function-block
 * and function POUs become leaves with their local variables beneath them. Global variables,
 * library functions, function blocks, operators and defined words become leaves in their folders,
 * and each parent is added to the cache before its children.
 */
using System;
using TorvaZa.UI.WindowsControl.DIBClient;
using SELDALOR.CrossReferenceBrowserPackage.SolutionData;
using TorvaZa.Client.Services.Query.AbstractItem;
using TorvaZa.UI.DIBQuery;
using ZalveLia.Acf.Control;

namespace SELDALOR.CrossReferenceBrowserPackage.DIB
{
    /// <summary>
    /// Query-cache manager that lists every kind of name at once; it keeps only the solution data
    /// given at construction and reads it again on each drill-in.
    /// </summary>
    public class DIBClientManagerAllTypeName : DIBClientManager
    {
        private SolutionItemData _solutionData;

        public DIBClientManagerAllTypeName(SolutionItemData solutionData)
        {
            _solutionData = solutionData;
        }

        /// <summary>
        /// Clears the cache, then walks the controllers in list order. For each one it adds the
        /// root, the fixed folders, the POUs with their locals and the globals, then the Functions,
        /// FunctionBlocks, Operator and DefinedWords folders with their leaves. An empty controller
        /// list leaves the cache empty.
        /// </summary>
        public override void DrillInFor(DataItemBase dataItemToDrillInto, DIBQueryCache queryCache)
        {
            queryCache.ClearDataItems();

            foreach (var controllerProjectData in _solutionData.ControllerProjectDataList)
            {
                //create root level for controller
                var controllerDib = DIBCreator.CreateRootLevelDIB(controllerProjectData.ControllerName);
                queryCache.AddDataItem(controllerDib);

                // Folder IDs are the parent ID, a dot and the label, so for a controller named
                // PLC1 this folder's ID is PLC1 followed by a dot and the Programs label.
                var programFolderDib = DIBCreator.CreateMidLevelDIB(DIBCreator.Programs, controllerDib.GUITreeViewID);
                queryCache.AddDataItem(programFolderDib);
                //create global variable folder
                var globalVariableFolderDib = DIBCreator.CreateMidLevelDIB(DIBCreator.GlobalVariables, controllerDib.GUITreeViewID);
                queryCache.AddDataItem(globalVariableFolderDib);
                //create instruction folder
                var instructionFolderDib = DIBCreator.CreateMidLevelDIB(DIBCreator.Instructions, controllerDib.GUITreeViewID);
                queryCache.AddDataItem(instructionFolderDib);

                // Function-block POUs are placed in this folder, labelled
                // UserDefinedFunctionBlocks, under the instruction folder; the next folder,
                // labelled UserDefinedFunctions, takes function POUs.
                var userDefFunctionFolderDib = DIBCreator.CreateMidLevelDIB(DIBCreator.UserDefinedFunctionBlocks, instructionFolderDib.GUITreeViewID);
                queryCache.AddDataItem(userDefFunctionFolderDib);

                var userDefFunctionBlockFolderDib = DIBCreator.CreateMidLevelDIB(DIBCreator.UserDefinedFunctions, instructionFolderDib.GUITreeViewID);
                queryCache.AddDataItem(userDefFunctionBlockFolderDib);

                foreach (var pouData in controllerProjectData.PouList)
                {
                    // Stays null only on the skip path below, so every item added after the branch
                    // is a real leaf.
                    DataItemBase pouDib = null;

                    if (pouData.Kind == AcfPouKind.Program)
                    {
                        pouDib = DIBCreator.CreateLeafDIB(pouData.PouName, programFolderDib.GUITreeViewID);
                    }
                    else if (pouData.Kind == AcfPouKind.FunctionBlock)
                    {
                        // User POUs are tagged with the Instructions data type but carry no
                        // element context, unlike variables and operators.
                        pouDib = DIBCreator.CreateLeafDIB(pouData.PouName, userDefFunctionFolderDib.GUITreeViewID, null, DIBCreator.Instructions);
                    }
                    else if (pouData.Kind == AcfPouKind.Function)
                    {
                        pouDib = DIBCreator.CreateLeafDIB(pouData.PouName, userDefFunctionBlockFolderDib.GUITreeViewID, null, DIBCreator.Instructions);
                    }
                    else
                    {
                        // Any other POU kind is skipped, along with its variables; the remaining
                        // POUs and folders are still added.
                        continue;
                    }

                    queryCache.AddDataItem(pouDib);

                    // Local variables hang under their POU leaf. For program Main in PLC1, a
                    // variable X gets the ID formed by PLC1, the Programs label, Main and X joined
                    // by dots. Two locals with the same name in one POU therefore get the same ID.
                    foreach (var localVariable in pouData.LocalVars)
                    {
                        queryCache.AddDataItem(DIBCreator.CreateLeafDIB(localVariable.Name,
                                pouDib.GUITreeViewID,
                                localVariable.Element, DIBCreator.Variables));
                    }
                }

                foreach (var globalVariable in controllerProjectData.GlobalVars)
                {
                    queryCache.AddDataItem(DIBCreator.CreateLeafDIB(globalVariable.Name,
                        globalVariableFolderDib.GUITreeViewID, globalVariable.Element,
                        DIBCreator.Variables));
                }

                // Built-in functions, function blocks and operators go in their own folders under
                // the instruction folder, added after all POUs and globals of this controller.
                var functionFolderDib = DIBCreator.CreateMidLevelDIB(DIBCreator.Functions, instructionFolderDib.GUITreeViewID);
                queryCache.AddDataItem(functionFolderDib);

                foreach (var function in controllerProjectData.Functions)
                {
                    queryCache.AddDataItem(
                        DIBCreator.CreateLeafDIB(function.Name, functionFolderDib.GUITreeViewID, null, DIBCreator.Instructions));
                }

                var functionBlockFolderDib = DIBCreator.CreateMidLevelDIB(DIBCreator.FunctionBlocks, instructionFolderDib.GUITreeViewID);
                queryCache.AddDataItem(functionBlockFolderDib);

                foreach (var functionBlock in controllerProjectData.FunctionBlocks)
                {
                    queryCache.AddDataItem(
                        DIBCreator.CreateLeafDIB(functionBlock.Name, functionBlockFolderDib.GUITreeViewID, null, DIBCreator.Instructions));
                }

                var operatorFolderDib = DIBCreator.CreateMidLevelDIB(DIBCreator.Operator, instructionFolderDib.GUITreeViewID);
                queryCache.AddDataItem(operatorFolderDib);

                foreach (var oper in controllerProjectData.Operators)
                {
                    // An operator whose name is exactly "1 gain" (ordinal, case-sensitive match)
                    // is listed as MOV, so its ID ends in MOV. Both branches keep the operator's
                    // element as context.
                    if (oper.Name.Equals("1 gain"))
                    {
                        queryCache.AddDataItem(
                        DIBCreator.CreateLeafDIB("MOV", operatorFolderDib.GUITreeViewID, oper.Element, DIBCreator.Instructions));
                    }
                    else
                    {
                        queryCache.AddDataItem(
                        DIBCreator.CreateLeafDIB(oper.Name, operatorFolderDib.GUITreeViewID, oper.Element, DIBCreator.Instructions));
                    }
                }

                // Defined words sit directly under the controller rather than under the
                // instruction folder, and carry no element context.
                var definedWordFolderDib = DIBCreator.CreateMidLevelDIB(DIBCreator.DefinedWords, controllerDib.GUITreeViewID);
                queryCache.AddDataItem(definedWordFolderDib);

                foreach (var definedWord in controllerProjectData.DefinedWords)
                {
                    queryCache.AddDataItem(
                        DIBCreator.CreateLeafDIB(definedWord.Name, definedWordFolderDib.GUITreeViewID, null, DIBCreator.DefinedWords));
                }

            }
        }
    }
}
