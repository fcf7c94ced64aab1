/*
 * Builds a SolutionItemData snapshot of an ACF solution for the cross-reference tree view.
 * ExtractProjectTreeInfo passes each Micro800 controller project through FillControllerProjects,
 * which names it from its first Configuration tree node and then fills operators, defined words,
 * and the global variables and POUs of every resource in the first configuration. After that,
 * functions and function blocks are read from a symbolic table and any name already in the POU
 * list is dropped, so the POUs must be filled first. POUs whose name matches a locked POU get no
 * local variables, and every list is sorted after it is filled.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using SELDALOR.CrossReferenceBrowserPackage.SolutionData;
using SELDALOR.NavigationService;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using ProjectType = ZalveLia.Acf.ProjectType;

namespace SELDALOR.CrossReferenceBrowserPackage
{
    partial class ProjectTreeInfoExtractor
    {

        // Simulator
        private const string _simulator = "SIMULATOR";
        /// <summary>
        /// Shared by the sorts of functions, function blocks, defined words, globals and locals;
        /// operators and the POU list use their own default ordering instead.
        /// </summary>
        private AlphanumericComparator alphanumericComparator = new AlphanumericComparator();
        #region Public Methods

        /// <summary>
        /// Never returns null: a null solution yields an empty SolutionItemData with no controller
        /// entries, so callers can bind the result directly.
        /// </summary>
        public SolutionItemData ExtractProjectTreeInfo(IAcfSolution2 solution, IEnumerable<IAcfPou> lockedPous)
        {
            //It is possible to open multiple solution with this tab, cross reference tab is not tied to particular solution
            SolutionItemData solutionItemData = new SolutionItemData();
            if (solution != null)
            {
                // The hard cast throws InvalidCastException if the solution object does not
                // implement IAcfProjectCollectionProvider.
                IAcfCollection<IAcfProject> projects = ((IAcfProjectCollectionProvider)solution).Projects;
                FillControllerProjects(solutionItemData, projects, lockedPous);
            }
            return solutionItemData;
        }

        #endregion Public Methods

        #region Controller

        /// <summary>
        /// Fills Controller Data for the Workspace Tree View
        /// </summary>
        /// <param name="solutionItemData"></param>
        /// <param name="projects">Acf Projects</param>
        /// <param name="lockedPous"></param>
        private void FillControllerProjects(SolutionItemData solutionItemData, IAcfCollection<IAcfProject> projects, IEnumerable<IAcfPou> lockedPous)
        {
            // Each Project (for now filtering to include only Controller projects)
            foreach (IAcfProject project in projects)
            {
                IAcfCamProject camProj = project.CamProject;
                // Projects that fail this check add no entry at all, so the controller list can be
                // shorter than the project collection.
                if (SolutionItemsUtil.IsMicro800Project(camProj))
                {
                    ControllerProjectData controllerprojectData = new ControllerProjectData();

                    // If the tree node is missing or has no children, ControllerName keeps
                    // whatever ControllerProjectData sets by default.
                    IAcfTreeNode projectNode = project.FindTreeNode(camProj);
                    if (projectNode != null && projectNode.Nodes.Count > 0)
                    {
                        IAcfTreeNode firstConfigurationNode = projectNode.Nodes.FirstOrDefault((x) => { return x.NodeType.Guid == ProjectType.NodeTypes.Configuration; });
                        // If there are children but none is a Configuration node, the name is set
                        // to the empty string.
                        controllerprojectData.ControllerName = firstConfigurationNode != null ? firstConfigurationNode.Caption : string.Empty;
                    }

                    // The entry is fully filled before it is added, so a partially built project
                    // never appears in the list.
                    FillControllerProjectData(camProj, controllerprojectData, lockedPous);
                    solutionItemData.ControllerProjectDataList.Add(controllerprojectData);
                }
            }
        }

        private void FillControllerProjectData(IAcfCamProject camProj, ControllerProjectData controllerprojectData, IEnumerable<IAcfPou> lockedPous)
        {
            // A null camProj leaves configurations null, which skips all resource work below; the
            // operator and defined-word fills check for null themselves.
            IEnumerable<IAcfConfiguration> configurations = null;
            if (camProj != null)
            {
                configurations = camProj.GetCollectionsItems<IAcfConfiguration>();
            }

            // Fill Operator
            FillOperatorData(camProj, controllerprojectData);
            FillDefinedWordData(camProj, controllerprojectData);
            IEnumerable<IAcfResource> resources = null;
            // Only the first configuration is read, and resources of any later configuration never
            // reach the tree.
            IAcfConfiguration config = configurations != null ? configurations.FirstOrDefault() : null;
            if (config != null)
            {
                resources = config.GetCollectionsItems<IAcfResource>();
            }
            if (resources != null)
            {
                // Globals and POUs accumulate across all resources, and each fill sorts the whole
                // list again, so the final order covers every resource. The function and
                // function-block passes run after this loop because they filter against the
                // completed PouList.
                foreach (IAcfResource resource in resources)
                {
                    // 1. Global Symbols
                    FillGlobalVariableData(resource, controllerprojectData);
                    // 2. POU
                    FillPOUData(resource, controllerprojectData, lockedPous);
                }

                // Fill Functions
                FillFunctionData(camProj, controllerprojectData, resources.FirstOrDefault());
                // Fill Function Blocks
                FillFunctionBlockData(camProj, controllerprojectData, resources.FirstOrDefault());
            }
        }

        private void FillOperatorData(IAcfCamProject camProj, ControllerProjectData controllerprojectData)
        {
            if (camProj != null)
            {
                IEnumerable<IAcfOperator> operators = camProj.GetCollectionsItems<IAcfOperator>();
                if (operators != null)
                {
                    foreach (IAcfOperator op in operators)
                    {
                        // Duplicate names are not merged; two operators with the same name give
                        // two entries.
                        controllerprojectData.Operators.Add(new ElementData(op, op.Name));
                    };
                    // This uses the default comparison of ElementData, not the alphanumeric
                    // comparator, so operator order can differ from the other lists.
                    controllerprojectData.Operators.Sort();
                }
            }
        }

        /// <summary>
        /// Fills the functions that the project can call, less its own POUs (listed as
        /// user-defined functions). Without a resource the project itself gives the table.
        /// </summary>
        private void FillFunctionData(IAcfCamProject camProj, ControllerProjectData controllerprojectData, IAcfResource resource)
        {
            // The first resource is preferred as the lookup context, and the project is used only
            // when there is no resource. The cast gives the ?? operator a common type.
            IAcfElement context = (IAcfElement)resource ?? camProj;
            if (context != null)
            {
                // Exclusion is by exact string equality of names. For example, a POU named "Main"
                // removes a function "Main" but keeps one named "main". Each candidate scans the
                // whole POU list.
                controllerprojectData.Functions.AddRange(GetFunctions(context)
                    .Where(f => !controllerprojectData.PouList.Any(p => p.PouName == f.Name))
                    .Select(f => new ElementData(f, f.Name)));
                // AddRange appends, so calling this twice for the same data would list each
                // function twice.
                controllerprojectData.Functions.Sort(alphanumericComparator);
            }
        }

        /// <summary>
        /// Fills the function blocks that the project can call, less its own POUs.
        /// </summary>
        private void FillFunctionBlockData(IAcfCamProject camProj, ControllerProjectData controllerprojectData, IAcfResource resource)
        {
            IAcfElement context = (IAcfElement)resource ?? camProj;
            if (context != null)
            {
                // This follows the same name rule as the function pass: a function block is
                // dropped when any POU in PouList has the same name.
                controllerprojectData.FunctionBlocks.AddRange(GetFunctionBlocks(context)
                    .Where(f => !controllerprojectData.PouList.Any(p => p.PouName == f.Name))
                    .Select(f => new ElementData(f, f.Name)));
                controllerprojectData.FunctionBlocks.Sort(alphanumericComparator);
            }
        }

        private IEnumerable<IAcfFunction> GetFunctions(IAcfElement contextElement)
        {
            // A new table is created on every call, so the function and function-block passes each
            // build their own. A null table yields an empty sequence and leaves the list
            // unchanged.
            IAcfSymbolicElementTable table = contextElement.CreateSymbolicElementTable();
            if (table != null)
            {
                return table.FindAll<IAcfFunction>(null);
            }
            return Enumerable.Empty<IAcfFunction>();
        }

        private IEnumerable<IAcfFunctionBlock> GetFunctionBlocks(IAcfElement contextElement)
        {
            // A null table yields no function blocks, the same as in GetFunctions.
            IAcfSymbolicElementTable table = contextElement.CreateSymbolicElementTable();
            if (table != null)
            {
                return table.FindAll<IAcfFunctionBlock>(null);
            }
            return Enumerable.Empty<IAcfFunctionBlock>();
        }


        private void FillDefinedWordData(IAcfCamProject camProj, ControllerProjectData controllerprojectData)
        {
            if (camProj != null)
            {
                IEnumerable<IAcfDefinedWord> definedWords = camProj.GetCollectionsItems<IAcfDefinedWord>();
                if (definedWords != null)
                {
                    foreach (IAcfDefinedWord dw in definedWords)
                    {
                        controllerprojectData.DefinedWords.Add(new ElementData(dw, dw.Name));
                    };
                    // Defined words come from the project, not from a resource, so they appear
                    // even when the project has no configuration.
                    controllerprojectData.DefinedWords.Sort(alphanumericComparator);
                }
            }
        }

        /// <summary>
        /// Fills Global variables (aka symbols)
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="controllerprojectData"></param>
        private void FillGlobalVariableData(IAcfResource resource, ControllerProjectData controllerprojectData)
        {
            if (resource != null)
            {
                IEnumerable<IAcfVariable> vars = resource.GetCollectionsItems<IAcfVariable>();
                if (vars != null)
                {
                    foreach (IAcfVariable var in vars)
                    {
                        controllerprojectData.GlobalVars.Add(new ElementData(var, var.Name));
                    };
                    // Variables are collected from every resource into one list, so globals from
                    // different resources with the same name appear as separate entries.
                    controllerprojectData.GlobalVars.Sort(alphanumericComparator);
                }
            }
        }

        /// <summary>
        /// Fills pou data for the controller
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="controllerprojectData"></param>
        /// <param name="lockedPous"></param>
        private void FillPOUData(IAcfResource resource, ControllerProjectData controllerprojectData, IEnumerable<IAcfPou> lockedPous)
        {
            if (resource != null)
            {
                IEnumerable<IAcfPou> pous = resource.GetCollectionsItems<IAcfPou>();
                if (pous != null)
                {
                    foreach (IAcfPou prog in pous)
                    {
                        PouData pouData = new PouData();
                        pouData.PouName = prog.Name;
                        pouData.Kind = prog.Kind;

                        // Locked POUs are still listed; only their local variables are left out.
                        controllerprojectData.PouList.Add(pouData);

                        // The lockedPous sequence itself must not be null, or FirstOrDefault
                        // throws. Null entries inside it are skipped, and matching is by name
                        // only, so a locked POU named "Main" suppresses locals for every POU named
                        // "Main" in any resource.
                        bool pouLocked = lockedPous.FirstOrDefault((x) => { return x != null && x.Name == prog.Name; }) != null;
                        if(pouLocked == false)
                            FillLocalVariables(prog, pouData);
                    }
                    // This uses the default comparison of PouData rather than the alphanumeric
                    // comparator.
                    controllerprojectData.PouList.Sort();
                }
            }
        }

        /// <summary>
        /// Fills Local Variables for POU
        /// </summary>
        /// <param name="prog"></param>
        /// <param name="pouData"></param>
        private void FillLocalVariables(IAcfPou prog, PouData pouData)
        {
            if (prog != null)
            {
                IEnumerable<IAcfVariable> localVars = prog.GetCollectionsItems<IAcfVariable>();
                if (localVars != null)
                {
                    foreach (IAcfVariable var in localVars)
                    {
                        // Variables of kind InternalRetainVariable are left out of the local list;
                        // every other kind is kept.
                        if (var.Kind != AcfVariableKind.InternalRetainVariable)
                        {
                            pouData.LocalVars.Add(new ElementData(var, var.Name));
                        }
                    }
                    pouData.LocalVars.Sort(alphanumericComparator);
                }
            }
        }
        #endregion Controller
    }
}
