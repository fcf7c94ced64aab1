/*
 * Static helpers that walk a project model. They go down from a CAM project to its first
 * configuration and first resource, up from any element to the nearest ancestor of a wanted type,
 * and from the shell's current selection to the selected project. The resource lookups feed the
 * POU, interrupt and target helpers, and each of these returns null when a link in the chain is
 * missing. The selection helpers read SelectionNodeListener.CurrentSelection and the solution from
 * SolutionItemsUtil. IsMicro800Context uses both selection paths to match the active project
 * against two type names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using System.Reflection;
using SELDALOR.Logger;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Acf.VsxBase.Shell;
using ZalveLia.Acf.VsxBase.Hierarchy;
using ZalveLia.ObviFen.DeviceManagement;
using SELDALOR.Framework.Types;
using ZalveLia.JALRITO.RMD.Vsx;
using ZalveLia.ObviFen.Internal.Control;
using ZalveLia.Acf.Control.Network;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    public static class AcfUtil
    {
        /// <summary>
        /// The logger is keyed by this class's type through reflection and is written only when
        /// removing a configuration fails.
        /// </summary>
        private static CCWLogger _logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// IsMicro800Context tests both constants against a single string, case-insensitively. That
        /// string is either the selected project's Name or the CAM project's runtime type name.
        /// </summary>
        private const string _micro800CamlibType = "SELDALOR.Micro800CamLibrary.Micro800CamLibrary";
        private const string _micro800ProjectType = "Controller";
        /// <summary>
        /// Return resource element from CAM project
        /// </summary>
        public static IAcfResource GetResource(IAcfCamProject camProject)
        {
            IEnumerable<IAcfConfiguration> allConfigs = null;
            if (camProject != null)
            {
                // Only the first configuration is used, and below it only the first resource; any
                // further configurations or resources are ignored.
                allConfigs = camProject.GetCollectionsItems<IAcfConfiguration>().Select(el => el as IAcfConfiguration);
            }
            // FirstOrDefault gives null when the project has no configurations, and the resource
            // lookup then returns null.
            IAcfConfiguration config = allConfigs != null ? allConfigs.FirstOrDefault() : null;
            IEnumerable<IAcfResource> allResource = null;
            if (config != null)
            {
                allResource = config.GetCollectionsItems<IAcfResource>();
            }
            return allResource != null ? allResource.FirstOrDefault() : null;
        }


        /// <summary>
        /// Return resource element from IAcfProject
        /// </summary>
        public static IAcfResource GetResource(IAcfProject project)
        {
            // The project itself must not be null; only a null CamProject is handled, and it
            // yields null.
            return GetResource(project.CamProject);
        }

        /// <summary>
        /// Return target class from 
        /// IAcfResource
        /// </summary>       
        public static IIsa5Target GetTarget(IAcfResource resource)
        {
            // Walks up from the resource to the nearest ZalveLia 5 configuration; a null resource
            // or one with no such ancestor gives a null target.
            IIsa5Configuration configuration = GetParentOfType<IIsa5Configuration>(resource);
            // The result is also null when the configuration's Info is not an IIsa5Target.
            return configuration != null ? configuration.Info as IIsa5Target : null;
        }

        /// <summary>
        /// Delete configuration data from current project
        /// </summary>
        /// <param name="deviceConfig"></param>
        /// <returns></returns>
        public static ZalveLia_RESULT RemoveConfiguration(IAcfConfiguration deviceConfig)
        {
            // A null configuration gives an error code instead of an exception.
            if (deviceConfig == null)
            {
                return ZalveLia_RESULT.ISG_ERR_UNKNOW_OBJECT;
            }
            try
            {
                // Removal works only through the parent's Configurations collection; a parent of
                // any other kind falls through to ISG_ERR_IN_PROCESSING.
                IAcfConfigurationCollectionProvider configProvider =
                    deviceConfig.Parent as IAcfConfigurationCollectionProvider;
                if (configProvider != null)
                {
                    configProvider.Configurations.Remove(deviceConfig);
                    return ZalveLia_RESULT.SUCCESS;
                }
            }
            catch (Exception e)
            {
                _logger.Error(e);
                // The exception is logged and rethrown with its stack kept, so the caller gets the
                // exception and no result code.
                throw;
            }
            return ZalveLia_RESULT.ISG_ERR_IN_PROCESSING;
        }

        /// <summary>
        /// Returns only PROGRAM pous
        /// </summary>
        /// <param name="resource"></param>
        /// <returns></returns>
        public static IEnumerable<IAcfPou> GetResourcePous(this IAcfResource resource)
        {
            if (resource != null)
            {
                // Only POUs that implement IAcfProgram pass the filter, so function blocks are
                // left out. The query is deferred and runs when the caller enumerates it.
                return resource.GetCollectionsItems<IAcfPou>().Where(el => el as IAcfProgram is IAcfProgram);
            }
            return null;
        }

        /// <summary>
        /// Returns all pous, including FB
        /// </summary>
        /// <param name="resource">IAcfResource</param>
        /// <returns></returns>
        public static IEnumerable<IAcfPou> GetAllResourcePous(IAcfResource resource)
        {
            if (resource != null)
            {
                // A null resource gives null rather than an empty sequence, so callers must check
                // for null.
                return resource.GetCollectionsItems<IAcfPou>();
            }
            return null;
        }

        /// <summary>
        /// Returns null when no target is found above the resource; otherwise the target's
        /// Interrupts as they are.
        /// </summary>
        public static IEnumerable<IIsa5TargetInterrupt> GetInterruptDefinitions(IAcfResource resource)
        {
            IIsa5Target target = GetTarget(resource);
            if (target == null)
            {
                return null;
            }
            return target.Interrupts;
        }


        /// <summary>
        /// Returns the selection's Project when it is a T. Otherwise it recurses into the parent
        /// node's selection, and it stops with null at a root node or at a null selection.
        /// </summary>
        private static object GetAcfElementFromHierarchy<T>(IAcfSelection acfSelection)
        {
            if (acfSelection != null)
            {
                if (acfSelection.Project is T)
                {
                    return acfSelection.Project;
                }
                if (acfSelection.Node != null && acfSelection.Node.Parent != null)
                {
                    return GetAcfElementFromHierarchy<T>(acfSelection.Node.Parent.Selection);
                }
            }
            return null;

        }

        public static IAcfProject GetCurrentSelectedProject()
        {
            // Selections are tried in order, and the first whose node hierarchy yields an
            // IAcfProject wins.
            var selections = SelectionNodeListener.CurrentSelection.NewHierarchy;

            foreach (var selection in selections)
            {
                if (selection.Node != null)
                {
                    // The cast cannot fail, because the helper returns only a T or null.
                    var result = (IAcfProject)GetAcfElementFromHierarchy<IAcfProject>(selection.Node.Selection);
                    if (result != null)
                    {
                        return result;
                    }               
                }
            }
            return null;
        }

        /// <summary>
        /// Gets IAcfCamProject project instance based on service selection.
        /// </summary>
        /// <returns></returns>
        public static IAcfCamProject GetSelectedCamProject()
        {
            // A project is looked up only when the solution exists, has a non-empty FullName and
            // holds at least one project.
            IAcfSolution acfSolution = SolutionItemsUtil.GetAcfSolution();
            if ((acfSolution == null) || (string.IsNullOrEmpty(acfSolution.FullName)))
            {
                return null;
            }

            if ((acfSolution.Projects == null) || (acfSolution.Projects.Count == 0))
            {
                return null;
            }

            AcfMultiSelection acfMultiSelection = SelectionNodeListener.CurrentSelection;
            if (acfMultiSelection == null)
            {
                return null;
            }
            
            if (acfMultiSelection.SelectionByProject != null && acfMultiSelection.SelectionByProject.Count > 0)
            {
                // When several projects are selected, only the first key that SelectionByProject
                // enumerates is returned.
                return acfMultiSelection.SelectionByProject.First().Key;                
            }

            return null;
        }

        /// <summary>
        /// Static method to return Rmd variable marking service
        /// </summary>
        /// <returns></returns>
        public static IRmdVariableMarking GetRmdVariableMarkingService()
        {
            // Gives null when there is no service provider, and also when the service is absent or
            // does not implement IRmdVariableMarking.
            var serviceProvider = SolutionItemsUtil.GetServiceProvider();
            if (serviceProvider == null)
            {
                return null;
            }
            return serviceProvider.GetService(typeof(IRmdVariableMarking)) as IRmdVariableMarking;
        }
        /// <summary>
        /// Compare two AcfImages
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool IsImageInfoMatch(IIsa5ResourceImageInfo left,
            IIsa5ResourceImageInfo right)
        {
            // the pointer must not null.
            if (left == null || right == null)
            {
                return false;
            }

            // compare crc.
            if (left.Crc.CompareTo(right.Crc) != 0)
            {
                return false;
            }

            // compare date.
            if (left.Date.CompareTo(right.Date) != 0)
            {
                return false;
            }

            // compare version.
            if (left.Version.CompareTo(right.Version) != 0)
            {
                return false;
            }

            // Reached only when Crc, Date and Version all compare equal. The first field that
            // differs returns false.
            return true;
        }

        /// <summary>
        /// Gets parent of type T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="element"></param>
        /// <returns></returns>
        public static T GetParentOfType<T>(this IAcfElement element) where T : class
        {
            if (element == null)
            {
                return null;
            }

            // The search starts at the parent, so the element itself is never returned even when
            // it is a T.
            var parent = element.Parent;
            // Climbs until an ancestor is a T or the chain ends, in which case the result is null.
            while (parent != null && (parent is T) == false)
            {
                parent = parent.Parent;
            }
            return parent as T;
        }
        
        /// <summary>
        /// Get the top symbol restoring from current symbol.
        /// </summary>
        /// <param name="element">IAcfSymbolicElement</param>
        /// <returns>Top symbol</returns>
        public static IAcfSymbolicElement GetComplexRootSymbol(IAcfSymbolicElement element)
        {
            // A null element is returned unchanged.
            if (element == null)
            {
                return element;
            }

            IAcfSymbolicElement comRoot = element; 
            
            IAcfTypedElement typedElement = element as IAcfTypedElement;

            IAcfTypedElement parentEle = element.Parent as IAcfTypedElement;
            // Climbs while either rule holds. The first rule is that the parent's data type is
            // complex. The second is that the element is a Bool whose name parses as an integer.
            // For example, a Bool named "3" under a parent of simple type moves up to that parent,
            // while one named "Done" stops here. The climb stops when the parent is not a typed
            // element.
            if (parentEle != null)
            {
                if (parentEle.DataType != null && parentEle.DataType.IsComplexType == true)
                {
                    comRoot = GetComplexRootSymbol((IAcfSymbolicElement)element.Parent);
                }
                else
                {
                    int index;
                    if (typedElement != null 
                        && typedElement.DataType != null 
                        && typedElement.DataType.StandardDataType == AcfStandardDataType.Bool
                        && Int32.TryParse(element.Name, out index) == true)
                    {
                        comRoot = GetComplexRootSymbol((IAcfSymbolicElement)element.Parent);
                    }
                }
            }

            return comRoot;
        }

        public static Boolean IsMicro800Context()
        {
            // With no CAM project selected the answer is false, whatever the hierarchy selection
            // holds.
            IAcfCamProject project = GetSelectedCamProject();
            if (project == null)
            {
                return false;
            }
            var currentSelectedProject = GetCurrentSelectedProject();
            // The selected IAcfProject's Name is used first. Without one, the CAM project's full
            // runtime type name is compared instead.
            string projectType = (currentSelectedProject != null)? currentSelectedProject.Name:project.GetType().ToString();
            return (projectType.Equals(_micro800ProjectType, StringComparison.OrdinalIgnoreCase) || projectType.Equals(_micro800CamlibType, StringComparison.OrdinalIgnoreCase));
        }
    }

}
