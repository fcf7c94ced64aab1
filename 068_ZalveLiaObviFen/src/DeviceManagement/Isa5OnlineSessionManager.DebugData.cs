/*
 * Handles data-change notifications from OPC DA debug subscriptions and turns them into debugger
 * actions. It moves the resource-mode item to the front of each batch, then checks each item in
 * turn: target-alive transitions, CRC mismatches, resource-mode to online-status mapping, and
 * break conditions. On a break condition it reads the POU number and step id synchronously and
 * hands them to ResolveBreakpoint on the main dispatcher. ResolveBreakpoint finds or creates the
 * breakpoint, rebuilds the call stack and notifies the session once. Shared state is
 * debugHashtable (subscription to session), _isa5BreakPointCallStack and the session's Breaked,
 * SingleCycle and CRC fields. The remaining helpers build variable names, aggregate configuration
 * status and walk element parents.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Threading;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.Control.Iec61131;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;
using DeviceManagementText = ZalveLia.ObviFen.Globalization.DeviceManagement;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public partial class Isa5OnlineSessionManager
    {
        /// <summary>
        /// Runs once per notification batch, and the items and values arrays are matched by index.
        /// Any exception caught below stops the remaining items of the batch.
        /// </summary>
        private void DebugDaSubscriptionDataChanged(DaSubscription aDaSubscription, DaItem[] items, ValueQT[] values, int[] results)
        {
            try
            {
                // Single-element arrays are reused by the synchronous POU-number and step-id reads
                // inside the loop.
                DaItem[] pouNumItems = new DaItem[1];
                DaItem[] stepIdItems = new DaItem[1];

                // the resource mode item is handled first
                DaItem[] resModeItems = items.Where(x => x.Id.EndsWith(SysvaResmode.ToLower())).ToArray();
                // Both arrays are reordered the same way, so mode, status and SingleCycle are
                // updated before the other items in the batch are checked. Example: items
                // [cyclecnt, resmode, stepid] with values [v0, v1, v2] give resModeIndex 1, then
                // [resmode, cyclecnt, stepid] and [v1, v0, v2].
                if (resModeItems.Any())
                {
                    int resModeIndex = items.ToList().IndexOf(resModeItems.FirstOrDefault());
                    DaItem[] otherItems = items.Where(x => !x.Id.EndsWith(SysvaResmode.ToLower())).ToArray();
                    items = resModeItems.Concat(otherItems).ToArray();

                    // The indexed Where keeps only the value at resModeIndex, and the next line
                    // keeps every other value in its original order.
                    ValueQT[] resModeValues = values.Where((value, position) => position == resModeIndex).ToArray();
                    ValueQT[] otherValues = values.Where((value, position) => position != resModeIndex).ToArray();
                    values = resModeValues.Concat(otherValues).ToArray();
                }

                for (int itemIndex = 0; itemIndex < items.Length; itemIndex++)
                {
                    // Items whose subscription has no debug session, and notifications with null
                    // data, are skipped entirely.
                    if (debugHashtable != null && debugHashtable.ContainsKey(aDaSubscription) && items[itemIndex] != null && values[itemIndex].Data != null)
                    {
                        Isa5DebugSession debugSession = debugHashtable[aDaSubscription];
                        // The configuration is looked up only for the failover check below.
                        Isa5Configuration configuration = ((AcfServiceProviderElement)debugSession.Resource).GetService(typeof(Isa5Configuration)) as Isa5Configuration;

                        // The item's stored ValueQT still holds the previous GOOD value here,
                        // because it is overwritten only further down. This detects a change from
                        // true to false, and it must stay before that update.
                        if (items[itemIndex].Id.EndsWith(Targetalive.ToLower())
                            && values[itemIndex].Quality == EnumQuality.GOOD
                            && values[itemIndex].Data.ToString().Equals(bool.FalseString)
                            && items[itemIndex].ValueQT.Quality == EnumQuality.GOOD
                            && items[itemIndex].ValueQT.Data.ToString().Equals(bool.TrueString)
                            && !IsSupportingFailOver(configuration))
                        {
                            // The device name is the id text before its first dot. An id without a
                            // dot makes Substring throw, and the ArgumentException handler then
                            // logs it. Answering Yes stops the debugger.
                            DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
                            DialogResult result = MessageBox.Show(
                                DeviceManagementText.Device + items[itemIndex].Id.Substring(0, items[itemIndex].Id.IndexOf(".")) + DeviceManagementText.TargetNotAliveError,
                                dte.MainWindow.Caption,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Hand,
                                MessageBoxDefaultButton.Button1);
                            if (result == DialogResult.Yes)
                            {
                                dte.Debugger.Stop(true);
                            }
                        }

                        uint runningCrc;
                        // The running CRC is compared with the compilation CRC stored by an
                        // earlier notification. A zero on either side skips the comparison, so an
                        // unknown value never triggers the mismatch dialog.
                        if (items[itemIndex].Id.EndsWith(Runningcrc.ToLower()) && values[itemIndex].Quality == EnumQuality.GOOD && uint.TryParse(values[itemIndex].Data.ToString(), out runningCrc))
                        {
                            DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
                            if (debugSession.CompilationCRCnumber != runningCrc && debugSession.CompilationCRCnumber != 0 && runningCrc != 0)
                            {
                                MessageBox.Show(
                                    string.Concat(new object[]
                                    {
                                        DeviceManagementText.CrcMismatchError, Environment.NewLine,
                                        DeviceManagementText.RunningCrc, "\t", runningCrc, Environment.NewLine,
                                        DeviceManagementText.CompilationCrc, "\t", debugSession.CompilationCRCnumber, Environment.NewLine,
                                        DeviceManagementText.StopDebugMode
                                    }),
                                    dte.MainWindow.Caption,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand,
                                    MessageBoxDefaultButton.Button1);
                                dte.Debugger.Stop(true);
                            }
                        }

                        uint compilationCrc;
                        if (items[itemIndex].Id.EndsWith(Compilationcrc.ToLower()) && values[itemIndex].Quality == EnumQuality.GOOD && uint.TryParse(values[itemIndex].Data.ToString(), out compilationCrc))
                        {
                            // The compilation CRC is stored before the comparison, so a later
                            // running-CRC notification in this or a later batch can compare
                            // against it.
                            debugSession.CompilationCRCnumber = compilationCrc;
                            if (compilationCrc != debugSession.RunningCRCnumber && compilationCrc != 0 && debugSession.RunningCRCnumber != 0)
                            {
                                DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
                                MessageBox.Show(
                                    string.Concat(new object[]
                                    {
                                        DeviceManagementText.CrcMismatchError, Environment.NewLine,
                                        DeviceManagementText.RunningCrc, "\t", debugSession.RunningCRCnumber, Environment.NewLine,
                                        DeviceManagementText.CompilationCrc, "\t", compilationCrc, Environment.NewLine,
                                        DeviceManagementText.StopDebugMode
                                    }),
                                    dte.MainWindow.Caption,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand,
                                    MessageBoxDefaultButton.Button1);
                                dte.Debugger.Stop(true);
                            }
                        }

                        // Only GOOD values are cached on the item, and that cache is what the
                        // target-alive check reads as the previous value next time.
                        if (items[itemIndex] != null && values[itemIndex].Quality == EnumQuality.GOOD)
                        {
                            items[itemIndex].ValueQT = values[itemIndex];
                        }

                        bool isResMode = items[itemIndex].Id.EndsWith(SysvaResmode.ToLower());
                        bool isCycleCount = items[itemIndex].Id.EndsWith(SysvaCyclecnt.ToLower());
                        string data = values[itemIndex].Data.ToString();

                        int resMode;
                        // The mapping is: non-GOOD quality gives Offline, 4 gives Stopped, 3
                        // Running, 0 Offline, 5 or 7 Paused, and -1 to -4 Error. Any other integer
                        // leaves Status unchanged. A non-integer skips this block.
                        if (isResMode && int.TryParse(data, out resMode))
                        {
                            if (values[itemIndex].Quality != EnumQuality.GOOD)
                            {
                                debugSession.Status = AcfOnlineStatus.Offline;
                            }
                            else if (resMode == 4)
                            {
                                debugSession.Status = AcfOnlineStatus.Stopped;
                            }
                            else if (resMode == 3)
                            {
                                debugSession.Status = AcfOnlineStatus.Running;
                            }
                            else if (resMode == 0)
                            {
                                debugSession.Status = AcfOnlineStatus.Offline;
                            }
                            else if (resMode == 7 || resMode == 5)
                            {
                                debugSession.Status = AcfOnlineStatus.Paused;
                            }
                            else if (resMode == -3 || resMode == -4 || resMode == -2 || resMode == -1)
                            {
                                debugSession.Status = AcfOnlineStatus.Error;
                            }

                            // The session status is copied to the resource, and then the enclosing
                            // configuration's status is recomputed from all its resources.
                            debugSession.Resource.Status = debugSession.Status;
                            SetDeviceOnlineStatus(AcfUtility.SearchInParent<Isa5Configuration>(debugSession.Resource));
                        }

                        int currentResMode;
                        // A break check is triggered by resource mode 7, 4, -3 or -1, by a
                        // cycle-count change while SingleCycle is set, or by a cycle-count,
                        // step-id or POU-number change while the session's stored mode reads 7.
                        // int.Parse runs only for resource-mode items, and a non-integer there
                        // throws FormatException, which is logged.
                        if ((isResMode && int.Parse(data) == 7)
                            || (isResMode && int.Parse(data) == 4)
                            || (isCycleCount && debugSession.SingleCycle)
                            || ((isCycleCount || items[itemIndex].Id.EndsWith(Stepid.ToLower()) || items[itemIndex].Id.EndsWith(Pounum.ToLower()))
                                && int.TryParse(debugSession.ResMode.ValueToString, out currentResMode) && currentResMode == 7)
                            || (isResMode && int.Parse(data) == -3)
                            || (isResMode && int.Parse(data) == -1))
                        {
                            // Entering mode 4 turns on SingleCycle, so every later cycle-count
                            // change also runs this break check.
                            if (isResMode && int.Parse(data) == 4)
                            {
                                debugSession.SingleCycle = true;
                            }
                            else if (isResMode && int.Parse(data) == 3)
                            {
                                debugSession.SingleCycle = false;
                            }
                            else if (items[itemIndex].Id.EndsWith(Pounum.ToLower()) || items[itemIndex].Id.EndsWith(Stepid.ToLower()))
                            {
                                // POU-number and step-id items store the notified value whatever
                                // its quality.
                                items[itemIndex].ValueQT = values[itemIndex];
                            }

                            ValueQT[] pouNumItemListValues;
                            int[] pouNumResults;
                            pouNumItems[0] = debugSession.PouNum;
                            // POU number and step id are read synchronously with a 10 s timeout,
                            // so the breakpoint is resolved from current values rather than from
                            // this notification. A failed read ends the batch through the outer
                            // handler only if the exception type is one it catches.
                            // InvalidOperationException is caught there as well.
                            if (ResultCode.FAILED(debugSession.DaSubscription.Read(10000, pouNumItems, out pouNumItemListValues, out pouNumResults, null)))
                            {
                                throw new InvalidOperationException(DeviceManagementText.PouNumFailed);
                            }

                            ValueQT[] stepIdItemListValues;
                            int[] stepIdResults;
                            stepIdItems[0] = debugSession.StepID;
                            if (ResultCode.FAILED(debugSession.DaSubscription.Read(10000, stepIdItems, out stepIdItemListValues, out stepIdResults, null)))
                            {
                                throw new InvalidOperationException(DeviceManagementText.StepIDFailed);
                            }

                            // Resolution runs only when both reads returned data. Invoke is
                            // synchronous, so this handler waits until the main thread finishes
                            // ResolveBreakpoint.
                            if (pouNumItemListValues[0].Data != null && stepIdItemListValues[0].Data != null)
                            {
                                Action resolve = () => ResolveBreakpoint(debugSession, stepIdItemListValues, pouNumItemListValues);
                                _dispatcherMain.Invoke(DispatcherPriority.Normal, resolve);
                            }
                        }
                        else if (isResMode && int.Parse(data) == 5 && !debugSession.Breaked)
                        {
                            // Mode 5 notifies a break without any breakpoint. While Breaked stays
                            // true, later mode-5 values do nothing here.
                            debugSession.Breaked = true;
                            debugSession.NotifyBreaked(null);
                        }
                    }
                }
            }
            catch (NullReferenceException ex)
            {
                // Only a null reference is also reported as a local error; every other caught type
                // is just logged.
                ZalveLia.Acf.VsxBase.Utility.Utilities.ReportLocalError(GetType(), Assembly.GetExecutingAssembly().GetName().Name, "Important crash in: " + MethodBase.GetCurrentMethod().Name, ex, string.Empty);
                Log(ex);
            }
            catch (ArgumentNullException ex)
            {
                Log(ex);
            }
            catch (ArgumentException ex)
            {
                Log(ex);
            }
            catch (FormatException ex)
            {
                Log(ex);
            }
            catch (OverflowException ex)
            {
                Log(ex);
            }
            catch (InvalidOperationException ex)
            {
                Log(ex);
            }
        }

        /// <summary>
        /// Runs on the main dispatcher. It derives the breakpoint from the POU number and step id,
        /// refreshes the resource mode, rebuilds the call stack and raises NotifyBreaked once per
        /// break. A POU or step of "0" leaves the breakpoint null, but the mode refresh and the
        /// notification still happen.
        /// </summary>
        private void ResolveBreakpoint(Isa5DebugSession debugSession, ValueQT[] stepIdItemListValues, ValueQT[] pouNumItemListValues)
        {
            // The key is the POU number text followed by the step id text; for example, POU 3 and
            // step 12 give "312". It is looked up in BreakpointHashtable below.
            string breakpointKey = string.Concat(pouNumItemListValues[0].Data, stepIdItemListValues[0].Data.ToString());
            Isa5Breakpoint breakpoint = null;

            int pouNumber;
            // A failed parse leaves the number at 0, and pouNumber is still passed to the call
            // stack below.
            int.TryParse(pouNumItemListValues[0].Data.ToString(), out pouNumber);
            uint stepId;
            uint.TryParse(stepIdItemListValues[0].Data.ToString(), out stepId);

            string variableFullName = string.Empty;

            if (!pouNumItemListValues[0].Data.ToString().Equals("0") && !stepIdItemListValues[0].Data.ToString().Equals("0"))
            {
                // POU numbers are 1-based positions in DwlOrder, so POU 3 reads DwlOrder[2].
                string pouName = (string)debugSession.DwlOrder[pouNumber - 1];
                Isa5FunctionBlock functionBlock = debugSession.Resource.CreateSymbolicElementTable().Find<Isa5FunctionBlock>(pouName);
                if (functionBlock != null)
                {
                    // In multiple-project mode the full name is used; otherwise the text after the
                    // first dot is used. For example, "Proj.Res1" gives "res1". The lowercased
                    // name is the prefix of the server item id.
                    string resourceName = multipleProjectMode
                        ? debugSession.Resource.FullName.ToLower()
                        : debugSession.Resource.FullName.Substring(debugSession.Resource.FullName.IndexOf(".") + 1).ToLower();

                    ValueQT[] instanceValues;
                    int[] instanceResults;
                    if (ResultCode.SUCCEEDED(DaSession.Read(0, new string[] { resourceName + Vafbinst.ToLower() }, new string[1], out instanceValues, out instanceResults, null)))
                    {
                        // The read value is the current instance name, and GetVariableFullName
                        // turns it into the variable name used for the breakpoint context.
                        variableFullName = GetVariableFullName(debugSession, functionBlock, instanceValues[0].Data.ToString(), _isa5BreakPointCallStack);
                    }
                }

                // A known key updates the existing breakpoint's context and step status. An
                // unknown key creates a running breakpoint for this POU and step.
                if (debugSession.BreakpointHashtable.ContainsKey(breakpointKey))
                {
                    breakpoint = debugSession.BreakpointHashtable[breakpointKey] as Isa5Breakpoint;
                    IAcfVariable context = Isa5Breakpoint.GetBreakpointContext(debugSession.Resource, _library, variableFullName, pouName);
                    if (breakpoint != null)
                    {
                        if (context != null)
                        {
                            breakpoint.Context = (IAcfServiceProviderElement)context;
                        }
                        breakpoint.SetStep(Isa5Breakpoint.GetStepStatus(debugSession.Resource, pouName, stepId));
                    }
                }
                else
                {
                    breakpoint = Isa5Breakpoint.CreateRunningBreakpoint(this, debugSession.Resource, _library, variableFullName, pouName, stepId);
                }
            }

            ValueQT resModeValue;
            int resModeResult;
            // The resource mode is re-read from the server, and the cached value is replaced only
            // when the item result is 0.
            if (ResultCode.SUCCEEDED(debugSession.ResMode.Read(0, out resModeValue, out resModeResult, null)) && resModeResult == 0)
            {
                debugSession.ResMode.ValueQT = resModeValue;
            }

            int resMode;
            // In mode 4 the session is notified with a null breakpoint, even if one was found
            // above.
            if (int.TryParse(debugSession.ResMode.ValueToString, out resMode) && resMode == 4)
            {
                breakpoint = null;
            }

            // The call stack is rebuilt before Breaked is set, so listeners of NotifyBreaked see
            // the stack for this break. While Breaked is set, later resolutions change nothing
            // here.
            if (!debugSession.Breaked)
            {
                string resourceName = multipleProjectMode
                    ? debugSession.Resource.FullName.ToLower()
                    : debugSession.Resource.FullName.Substring(debugSession.Resource.FullName.IndexOf(".") + 1).ToLower();

                ValueQT[] callStackValues;
                int[] callStackResults;
                if (ResultCode.SUCCEEDED(DaSession.Read(0, new string[] { resourceName + CallStack.ToLower() }, new string[1], out callStackValues, out callStackResults, null))
                    && callStackValues.Length > 0
                    && callStackValues[0] != null
                    && callStackValues[0].Data != null)
                {
                    _isa5BreakPointCallStack.CreateStack(debugSession, callStackValues[0].Data.ToString());
                    _isa5BreakPointCallStack.AddCurrentBreakPointInfo(debugSession, pouNumber, variableFullName);
                }

                debugSession.Breaked = true;
                debugSession.NotifyBreaked(breakpoint);
            }
        }

        /// <summary>
        /// Walks the dotted name from right to left and keeps the segments after the one equal to
        /// the resource name (case-insensitive). "Cfg.Res1.Prog.Var" with resource "Res1" gives
        /// "Prog.Var". With no matching segment every segment is kept, and the trailing dot is
        /// removed.
        /// </summary>
        private static string RetrieveGlobalFullName(Isa5Resource resource, string pouName)
        {
            string fullName = pouName;
            string globalName = "";
            string[] parts = pouName.Split('.');
            if (parts.Length > 0)
            {
                for (int index = parts.Length - 1; index >= 0; index--)
                {
                    string part = parts[index];
                    if (string.Compare(part, resource.Name, true, CultureInfo.InvariantCulture) == 0)
                    {
                        break;
                    }
                    globalName = part + "." + globalName;
                }

                if (globalName.Length > 0)
                {
                    fullName = globalName.Remove(globalName.Length - 1);
                }
            }
            return fullName;
        }

        /// <summary>
        /// Here pouName is the instance text read from the server. With a '/', the parent is the
        /// text before the last slash and the variable name is the text after it. Otherwise the
        /// whole text is the parent, and the variable name comes from RetrieveGlobalFullName. An
        /// unknown parent returns "".
        /// </summary>
        private static string GetVariableFullName(Isa5DebugSession debugSession, IAcfSymbolicElement typeSymbolicElement, string pouName, Isa5BreakpointCallStack breakpointCallStack)
        {
            bool isInstance = false;
            string parentName;
            int separatorIndex = pouName.LastIndexOf('/');
            if (separatorIndex > -1)
            {
                isInstance = true;
                parentName = pouName.Substring(0, separatorIndex);
            }
            else
            {
                parentName = pouName;
            }

            IAcfSymbolicElement parent = debugSession.Resource.CreateSymbolicElementTable().Find<IAcfSymbolicElement>(parentName);
            if (parent == null)
            {
                return "";
            }

            bool isTopLevel = false;
            string variableName;
            if (isInstance)
            {
                variableName = pouName.Substring(pouName.LastIndexOf('/') + 1);
            }
            else
            {
                variableName = RetrieveGlobalFullName(debugSession.Resource, pouName);
            }

            // fullName keeps the unshortened text because pouName is cut at its last dot below.
            string fullName = pouName;
            IAcfVariableAccess variableAccess = ((IAcfPartFactory)debugSession.Resource).CreatePart(typeof(IAcfVariableAccess)) as IAcfVariableAccess;
            if (variableAccess != null)
            {
                ((IAcfElementAccess)variableAccess).Reference = variableName;
                ((IAcfExpression)variableAccess).UpdateReferences(((IAcfElement)parent).CreateSymbolicElementTable());
                // A name with no dot, or with a dot only at position 0, counts as top level and
                // keeps its original text.
                if (pouName.LastIndexOf('.') > 0)
                {
                    pouName = pouName.Substring(0, pouName.LastIndexOf('.'));
                }
                else
                {
                    isTopLevel = true;
                }
            }

            // The call-stack instance name replaces the text only when the resolved variable's
            // type name differs from the function block name, the name is not top level and a call
            // stack exists.
            if (pouName != null
                && variableAccess != null
                && ((IAcfExpression)variableAccess).DataType != null
                && !((IAcfNamedPart)((IAcfExpression)variableAccess).DataType).Name.Equals(((IAcfNamedPart)typeSymbolicElement).Name, StringComparison.InvariantCultureIgnoreCase)
                && !isTopLevel
                && breakpointCallStack != null)
            {
                fullName = breakpointCallStack.RetrieveIActTypeElementInstanceName(debugSession, typeSymbolicElement);
            }
            return fullName;
        }

        /// <summary>
        /// Precedence is: any Offline resource gives Offline, otherwise all Running gives Running,
        /// otherwise any Error gives Error. In every other case the status is left unchanged; for
        /// example, Running plus Stopped keeps the old value. An empty resource list counts as all
        /// Running.
        /// </summary>
        private void SetDeviceOnlineStatus(Isa5Configuration conf)
        {
            if (conf == null)
            {
                return;
            }

            bool anyOffline = false;
            foreach (Isa5Resource resource in conf.Resources)
            {
                anyOffline |= resource.Status == AcfOnlineStatus.Offline;
            }
            if (anyOffline)
            {
                conf.Status = AcfOnlineStatus.Offline;
                return;
            }

            bool allRunning = true;
            foreach (Isa5Resource resource in conf.Resources)
            {
                allRunning &= resource.Status == AcfOnlineStatus.Running;
            }
            if (allRunning)
            {
                conf.Status = AcfOnlineStatus.Running;
                return;
            }

            bool anyError = false;
            foreach (Isa5Resource resource in conf.Resources)
            {
                anyError |= resource.Status == AcfOnlineStatus.Error;
            }
            if (anyError)
            {
                conf.Status = AcfOnlineStatus.Error;
            }
        }

        /// <summary>
        /// Walks upward from the element itself and returns the first program, or the first
        /// variable whose parent is a resource. It returns null when the chain ends without one.
        /// </summary>
        private IAcfElement GetParent(IAcfElement acfElement)
        {
            IAcfElement parent = null;
            IAcfElement element = acfElement;
            do
            {
                if (element is IAcfProgram || (element is IAcfVariable && element.Parent is IAcfResource))
                {
                    parent = element;
                }
                element = element.Parent;
            }
            while (parent == null && element != null);
            return parent;
        }

        /// <summary>
        /// Walks upward until a program is found. A resource-level variable met earlier sets the
        /// name from ToString, but a program further up overwrites it.
        /// </summary>
        private string GetParentName(IAcfElement acfVariable)
        {
            string parentName = "";
            IAcfElement element = acfVariable;
            IAcfProgram program = null;
            do
            {
                if (element is IAcfProgram)
                {
                    program = element as IAcfProgram;
                    parentName = program.Name;
                }
                if (element is IAcfVariable && element.Parent is IAcfResource)
                {
                    parentName = element.ToString();
                }
                element = element.Parent;
            }
            while (program == null && element != null);

            IAcfNamedPart namedPart = acfVariable as IAcfNamedPart;
            if (namedPart != null)
            {
                // If the found name equals the element's own Name, the result is empty, so the
                // element is not named as its own parent.
                if (!string.IsNullOrEmpty(parentName) && parentName.CompareTo(namedPart.Name) == 0)
                {
                    parentName = "";
                }
            }
            return parentName;
        }
    }
}
