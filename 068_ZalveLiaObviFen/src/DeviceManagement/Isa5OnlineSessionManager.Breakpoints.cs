/*
 * Builds breakpoints for a running POU from a POU name and a 1-based step or line index. The
 * public factories look the POU up in the resource's symbol table, require exactly one language
 * container, and dispatch on LD, ST or FBD. Each language helper maps the index through the debug
 * session's step-information list to a rung Y coordinate, an FBD box number or an ST line, then
 * sets a step status. GetBreakpointContext turns an instance path into a variable stored as the
 * breakpoint's Context. Failed lookups yield null or Undefined; only bad required arguments throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Workbench.Galvara.Mlge;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// The static methods act as factories, and the instance members handle parenting and deletion.
    /// </summary>
    internal class Isa5Breakpoint : AcfBreakpoint
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="pou"></param>
        /// <param name="functionBlock"></param>
        /// <returns></returns>
        private static IAcfVariable CreateFunctionBlockIntance(Isa5Resource resource, Isa5Pou pou, Isa5Pou functionBlock)
        {
            // Needs both POUs and a monitoring manager of the ObviFen type; otherwise no instance
            // is created and null is returned.
            if (pou != null && functionBlock != null)
            {
                var monitoringManager = resource.GetMonitoringManager() as Isa5ResourceMonitoringManager;
                if (monitoringManager != null)
                    return monitoringManager.CreateFunctionBlockInstance(pou, functionBlock);
            }
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="languageContainer"></param>
        /// <param name="rungNumber"></param>
        /// <returns></returns>
        private static AcfStepStatus GetStepStatusForLd(IAcfLanguageContainer languageContainer, int rungNumber)
        {
            var result = AcfStepStatus.StepIn;
            // A rung of -1 means no rung was resolved, which is treated as stepping over.
            if (rungNumber == -1)
                return AcfStepStatus.StepOver;
            var ldLanguageContainer = languageContainer as ZalveLia.Acf.Control.Imperative.IAcfExpressionCollectionProvider;
            // Only the last rung steps over; for 3 statements, rung 2 gives StepOver and rungs 0
            // and 1 give StepIn.
            if ((ldLanguageContainer != null) && (rungNumber == ldLanguageContainer.Statements.Count - 1))
                result = AcfStepStatus.StepOver;
            return result;

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="languageContainer"></param>
        /// <param name="lineNumber"></param>
        /// <returns></returns>
        private static AcfStepStatus GetStepStatusForSt(IAcfLanguageContainer languageContainer, int lineNumber)
        {
            var result = AcfStepStatus.StepIn;
            // A negative line marks an index that could not be mapped to a step, which becomes
            // StepOver.
            if (lineNumber < 0)
                result = AcfStepStatus.StepOver;
            return result;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="pouName"></param>
        /// <param name="lineNumber"></param>
        /// <returns></returns>
        public static AcfStepStatus GetStepStatus(Isa5Resource resource, string pouName, uint lineNumber)
        {
            var result = AcfStepStatus.Undefined;
            if (resource == null)
                throw new ArgumentNullException("resource");
            if (string.IsNullOrEmpty(pouName))
                throw new ArgumentException("pouName");
            var symbolicTable = resource.CreateSymbolicElementTable();
            if (symbolicTable == null)
                return result;
            var pou = symbolicTable.Find<IAcfPou>(pouName);
            if (pou == null)
                return result;
            // POUs with zero or several language containers are not supported and return
            // Undefined.
            if (pou.LangageContainers.Count != 1)
                return result;
            var container = pou.LangageContainers.FirstOrDefault();
            if (container == null)
                return result;
            switch (container.Kind)
            {
                case AcfLanguageContainerKind.LD:
                    // The checked cast throws OverflowException if lineNumber exceeds
                    // int.MaxValue.
                    result = GetStepStatusForLd(pou.LangageContainers[0], checked((int)lineNumber));
                    break;
                case AcfLanguageContainerKind.FBD:
                    result = AcfStepStatus.StepIn;
                    break;
                case AcfLanguageContainerKind.ST:
                    result = GetStepStatusForSt(pou.LangageContainers[0], checked((int)lineNumber));
                    break;
            }
            return result;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="resource"></param>
        /// <param name="serviceProviderElement"></param>
        /// <param name="instanceName"></param>
        /// <param name="pouName"></param>
        /// <param name="lineNumber"></param>
        /// <returns></returns>
        public static Isa5Breakpoint CreateRunningBreakpoint(Isa5OnlineSessionManager manager, Isa5Resource resource, IAcfServiceProviderElement serviceProviderElement, string instanceName, string pouName, uint lineNumber)
        {
            if (resource == null)
                throw new ArgumentNullException("resource");
            if (serviceProviderElement == null)
                throw new ArgumentNullException("serviceProviderElement");
            if (string.IsNullOrEmpty(pouName))
                throw new ArgumentException("pouName");
            Isa5Breakpoint result = null;
            var symbolicTable = resource.CreateSymbolicElementTable();
            if (symbolicTable == null)
                return result;
            var pou = symbolicTable.Find<IAcfPou>(pouName);
            if (pou == null)
                return result;
            // The context is resolved before the container checks, but it is only attached when a
            // breakpoint is actually built.
            var contextVariable = GetBreakpointContext(resource, serviceProviderElement, instanceName, pouName);
            if (pou.LangageContainers.Count != 1)
                return result;
            var container = pou.LangageContainers.FirstOrDefault();
            if (container == null)
                return result;
            // Kinds other than LD, ST and FBD leave result null, so the method returns null.
            switch (container.Kind)
            {
                case AcfLanguageContainerKind.LD:
                    result = CreateRunningBreakpointForLd(manager, resource, container, pou, lineNumber);
                    break;
                case AcfLanguageContainerKind.ST:
                    result = CreateRunningBreakpointForSt(manager, resource, container, pou, lineNumber);
                    break;
                case AcfLanguageContainerKind.FBD:
                    result = CreateRunningBreakpointForFbd(manager, resource, pou, container, lineNumber);
                    break;
            }
            // A missing context is not an error; the breakpoint is returned without one.
            if (contextVariable != null && result != null)
            {
                result.Context = contextVariable;
            }
            return result;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="resource"></param>
        /// <param name="pou"></param>
        /// <param name="languageContainer"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static Isa5ExpressionBreakpoint CreateRunningBreakpointForFbd(Isa5OnlineSessionManager manager, Isa5Resource resource, IAcfPou pou, IAcfLanguageContainer languageContainer, uint index)
        {
            if (languageContainer == null)
                throw new ArgumentNullException("languageContainer");
            if (languageContainer.Kind != AcfLanguageContainerKind.FBD)
                throw new ArgumentException("languageContainer");
            // The index is 1-based, so zero is rejected.
            if (index == 0)
                throw new ArgumentException("index");
            var result = AcfStepStatus.StepIn;
            var fbdLanguageContainer = languageContainer as ZalveLia.Acf.Control.Imperative.IAcfExpressionCollectionProvider;
            if (fbdLanguageContainer == null)
                return null;
            int lineNum = checked((int)index);
            var listStepInfo = resource.DebugSession.GetStepInformation(pou, manager);
            // Maps the 1-based index to a box number: with 3 entries, index 2 gives
            // listStepInfo[1], while index 4 gives -1.
            if (listStepInfo.Count < lineNum || lineNum <= 0)
                lineNum = -1;
            else
                lineNum = listStepInfo[lineNum - 1];

            // Picks the first statement whose BoxNumber equals the mapped value; if that statement
            // is not an IAcfExpression, or none matches, null is returned.
            var expression = fbdLanguageContainer.Statements.OfType<ZalveLia.ObviFen.IIsa5BoxNumber>().FirstOrDefault(e => e.BoxNumber == lineNum) as ZalveLia.Acf.Control.Imperative.IAcfExpression;
            if (expression == null)
                return null;
            // The location's line carries the box number rather than the requested index.
            var fbdBreakpoint = new Isa5ExpressionBreakpoint(expression, new AcfLocation(checked((uint)lineNum), 0));
            fbdBreakpoint.SetStep(result);
            return fbdBreakpoint;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="resource"></param>
        /// <param name="languageContainer"></param>
        /// <param name="pou"></param>
        /// <param name="stepIndex"></param>
        /// <returns></returns>
        public static Isa5Breakpoint CreateRunningBreakpointForLd(Isa5OnlineSessionManager manager, Isa5Resource resource, IAcfLanguageContainer languageContainer, IAcfPou pou, uint stepIndex)
        {
            if (languageContainer == null)
                throw new ArgumentNullException("languageContainer");
            if (languageContainer.Kind != AcfLanguageContainerKind.LD)
                throw new ArgumentException("languageContainer");
            if (stepIndex == 0)
                throw new ArgumentException("rungNumber");
            var ldRung = (ZalveLia.ObviFen.Control.Imperative.Ld.Isa5QLDRung)null;
            Isa5ExpressionBreakpoint result = null;
            var stepStatus = AcfStepStatus.StepIn;
            var ldLanguageContainer = languageContainer as ZalveLia.Acf.Control.Imperative.IAcfExpressionCollectionProvider;
            if (ldLanguageContainer == null)
                return result;
            var listStepInfo = resource.DebugSession.GetStepInformation(pou, manager);
            int rungNumber;

            // An index past the end steps over the last rung: with 4 entries, index 6 gives
            // StepOver and rung 3, while index 2 gives rung 1 with StepIn. With an empty list any
            // index gives rung -1.
            if (stepIndex > listStepInfo.Count)
            {
                stepStatus = AcfStepStatus.StepOver;
                rungNumber = checked(listStepInfo.Count - 1);
            }
            else
                rungNumber = checked((int)stepIndex - 1);

            if (rungNumber > -1)
            {
                // Each step-information entry holds the Y coordinate where a rung starts, and it
                // is matched against each rung's StartOfRungYCoord.
                int v3Coord = listStepInfo[rungNumber];
                foreach (ZalveLia.Acf.Control.Imperative.IAcfExpression expression in ldLanguageContainer.Statements)
                {
                    ldRung = expression as ZalveLia.ObviFen.Control.Imperative.Ld.Isa5QLDRung;
                    if (ldRung != null)
                    {
                        // Non-matching rungs are reset to null, so if no rung matches, the loop
                        // ends with null and no breakpoint is made.
                        if (v3Coord == ldRung.StartOfRungYCoord)
                            break;
                        else
                            ldRung = null;
                    }
                }
            }
            else if (ldLanguageContainer.Statements != null)
            {
                // With no step information, the first rung in the container is used, still with
                // StepOver status.
                ldRung = ldLanguageContainer.Statements.OfType<ZalveLia.ObviFen.Control.Imperative.Ld.Isa5QLDRung>().FirstOrDefault();
            }

            if (ldRung == null)
                return result;

            result = new Isa5ExpressionBreakpoint(ldRung);
            result.SetStep(stepStatus);

            return result;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="resource"></param>
        /// <param name="languageContainer"></param>
        /// <param name="pou"></param>
        /// <param name="lineNumber"></param>
        /// <returns></returns>
        public static Isa5Breakpoint CreateRunningBreakpointForSt(Isa5OnlineSessionManager manager, Isa5Resource resource, IAcfLanguageContainer languageContainer, IAcfPou pou, uint lineNumber)
        {
            if (languageContainer == null)
                throw new ArgumentNullException("languageContainer");
            if (languageContainer.Kind != AcfLanguageContainerKind.ST)
                throw new ArgumentException("languageContainer");
            if (lineNumber < 0)
                throw new ArgumentException("lineNumber");

            var result = (Isa5Breakpoint)null;

            // lineNum ends as either the mapped source line or -1, and -1 later selects StepOver.
            int lineNum = checked((int)lineNumber);
            var listStepInfo = resource.DebugSession.GetStepInformation(pou, manager);
            var location = lineNumber;
            if (listStepInfo.Count == 0)
            {
                location = 1;
                lineNum = -1;
            }
            else if ((listStepInfo.Count >= lineNum) && (lineNum > 0))
            {
                lineNum = listStepInfo[lineNum - 1];
                location = checked((uint)lineNum);
            }
            else
            {
                location = 1;
                if ((listStepInfo.Count >= lineNum - 1) && ((lineNum - 2) >= 0))
                    location = checked((uint)listStepInfo[lineNum - 2]);
                lineNum = -1;
            }

            var stepStatus = GetStepStatusForSt(languageContainer, lineNum);
            // ST uses a plain breakpoint on the container, not an expression breakpoint.
            result = new Isa5Breakpoint(languageContainer, new AcfLocation(location, 0));
            result.SetStep(stepStatus);

            return result;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="serviceProviderElement"></param>
        /// <param name="instanceName"></param>
        /// <param name="pouName"></param>
        /// <returns></returns>
        public static IAcfVariable GetBreakpointContext(Isa5Resource resource, IAcfServiceProviderElement serviceProviderElement, string instanceName, string pouName)
        {
            // Without an instance name there is no context, and null is returned at once.
            if (string.IsNullOrEmpty(instanceName))
                return null;
            IAcfVariable result = null;
            var element = (IAcfSymbolicElement)null;
            var instanceId = "";
            var variableName = "";
            var symbolicTable = resource.CreateSymbolicElementTable();
            if (symbolicTable != null)
            {
                if (instanceName.Contains("/"))
                {
                    // The slash form must be exactly "instance/variable"; the first part is looked
                    // up as a symbolic element in the resource table.
                    var V2Names = instanceName.Split(new char[] { '/' });
                    if (V2Names.Length != 2)
                        return null;
                    instanceId = V2Names[0];
                    variableName = V2Names[1];
                    element = symbolicTable.Find<IAcfSymbolicElement>(instanceId);
                }
                else
                {
                    // The dot form walks backward, prepending segments until one equals the
                    // resource name, case-insensitively. With resource Res1, "Res1.Prog1.Fb1"
                    // gives "Prog1.Fb1"; if no segment matches, the whole path is used.
                    var V3Names = instanceName.Split('.');
                    if (V3Names.Length > 0)
                    {
                        for (int i = V3Names.Length - 1; i >= 0; i--)
                        {
                            string name = V3Names[i];
                            if (string.Compare(name, resource.Name, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                                break;
                            variableName = name + "." + variableName;
                        }
                        if (variableName.Length > 0)
                            variableName = variableName.Remove(variableName.Length - 1);
                        // In the dot form the variable path is resolved relative to the resource
                        // itself.
                        element = resource;
                    }
                }
                // If either the scope element or the variable path is missing, result stays null.
                if (element != null && !string.IsNullOrEmpty(variableName))
                {
                    var pou = symbolicTable.Find<IAcfPou>(pouName) as Isa5Pou;
                    if (pou != null)
                    {
                        var table = element.CreateSymbolicElementTable();
                        if (table != null)
                        {
                            // The instance-node service comes from the caller's service provider,
                            // and a missing service yields null.
                            var service = serviceProviderElement.GetService(typeof(IWbInstanceNodeService)) as IWbInstanceNodeService;
                            if (service != null)
                            {
                                var variableAccess = service.CreateIAcfVariableAccess(pou, variableName, table);
                                if (variableAccess == null) return null;
                                //这是在this pou里加入一个fb实例的情况
                                if (variableAccess.Variable == null && element is Isa5Pou)
                                    variableAccess.Variable = CreateFunctionBlockIntance(resource, element as Isa5Pou, pou);
                                if (variableAccess.Variable != null)
                                {
                                    var tn = service.CreateInstanceNode(variableAccess.Variable);
                                    // Only a variable selected by the instance node is returned;
                                    // any other selection leaves result null.
                                    if (tn != null && tn.Selection != null && tn.Selection.Element != null && tn.Selection.Element is IAcfVariable)
                                    {
                                        result = (IAcfVariable)tn.Selection.Element;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="languageContainer"></param>
        /// <param name="location"></param>
        public Isa5Breakpoint(IAcfLanguageContainer languageContainer, IAcfLocation location)
            : base(languageContainer, location)
        {
            // Parents the breakpoint to the nearest enclosing ObviFen resource of the container,
            // if one exists.
            var resource = AcfUtility.SearchInParent<IIsa5Resource>(languageContainer);
            if (resource != null)
                this.SetParentCore(resource);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="acfStep"></param>
        internal new void SetStep(AcfStepStatus acfStep)
        {
            // Redeclared as internal with new so the factories in this assembly can set the step;
            // it only forwards to the base.
            base.SetStep(acfStep);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected override bool DeleteCore()
        {
            var result = false;
            var library = AcfUtility.SearchInParent<IIsa5Library>(this);
            var manager = library != null ? ((IAcfCamProject)library).OnlineSessionManager as Isa5OnlineSessionManager : null;
            // When bit 16 of Status is clear and an online session manager is found, the
            // breakpoint is unregistered from the manager before the base deletion; otherwise only
            // the base deletion runs.
            if (((int)this.Status & 16) != 16 && manager != null)
            {
                manager.RemoveBreakpoint(this);
                result = base.DeleteCore();
            }
            else
                result = base.DeleteCore();
            return result;
        }
    }
}
