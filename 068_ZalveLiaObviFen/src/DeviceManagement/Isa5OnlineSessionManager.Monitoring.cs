/*
 * Starts OPC DA monitoring for a set of variables on an Isa5 resource, using a main subscription
 * for values and a second subscription for lock values. StartMonitoringCore builds the session,
 * connects both DaSubscriptions, maps them in MonitoringHashtable, and then calls
 * RegisterVariables. RegisterVariables creates one Isa5MonitoringSubscription per eligible
 * variable, holding a logical DaItem and, where allowed, physical-value and lock DaItems, all
 * keyed in the session's Hashtable. When a subscription's "Active" property changes,
 * monitoringSubscription_PropertyChanged queues it on _subscriptionQueue, and
 * UpdateSubscriptionsState drains that queue, validates items and connects or disconnects them.
 * IsLockAndPVEnabled reads a resource capability word to decide whether lock and physical values
 * are monitored at all.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.Globalization;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.Aam;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Statistics.Util;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;
using ThreadState = System.Threading.ThreadState;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public partial class Isa5OnlineSessionManager : AcfOnlineSessionManager, IIsa5OnlineSessionManager
    {
        #region MONITORING

        /// <summary>
        /// The session object is returned even when nothing is connected: with no variables, no
        /// resource, or a configuration other than Online or Simulation-with-code, the
        /// DaSubscription exists but is never connected and Status stays unset. Null is returned
        /// only when the last access examined by the search loop has no Variable.
        /// ArgumentNullException and ArgumentOutOfRangeException are logged and the partly built
        /// session is still returned, while the InvalidOperationException thrown on connect or
        /// validation failure reaches the caller.
        /// </summary>
        protected override IAcfMonitoringSession StartMonitoringCore(ICollection<IAcfVariableAccess> variables, uint updateRate, string context, bool physicalValueEnabled, bool lockValueEnabled)
        {
            IAcfMonitoringSession result;
            var monitoringSession = new Isa5MonitoringSession(this);

            // The handler is hooked before any registration, so later removals from this session's
            // Subscriptions reset the removed items' values.
            if (monitoringSession.Subscriptions != null)
            {
                monitoringSession.Subscriptions.CollectionChanged += Subscriptions_CollectionChanged;
            }

            try
            {
                // The caller's updateRate applies only to this main subscription, and context
                // becomes its name, which is also appended to connect error messages.
                monitoringSession.DaSubscription = new DaSubscription(updateRate, DaSession) { Name = context };
                logger.Debug("Start Monitoring \"" + context + "\"");

                if (variables != null && variables.Any())
                {
                    //Validate the configuration
                    var solution = (IAcfSolution2)((IServiceProvider)variables.First().Variable).GetService(typeof(IAcfSolution2));
                    // The resource found from the first variable only gates the configuration
                    // check below; the loop further down searches again per variable.
                    var resource = AcfUtility.SearchInParent<Isa5Resource>((IAcfElement)variables.First());
                    var activeConfiguration = solution.GetActiveConfigurationName(resource);
                    var simulationConfiguration = Debugger.Simulation;
                    var onlineConfiguration = Debugger.Online;
                    if (resource != null)
                    {
                        // Monitoring goes ahead for the Online configuration, or for Simulation
                        // only when the resource has simulation code; any other case leaves the
                        // session unconnected.
                        if (activeConfiguration.Equals(onlineConfiguration)
                            || (activeConfiguration.Equals(simulationConfiguration) && resource.HasSimulationCode))
                        {
                            IAcfVariableAccess variableAccess = null;
                            // Stops at the first access whose variable resolves to an
                            // Isa5Resource; if none resolves, variableAccess is left at the last
                            // element, and that variable is what IsLockAndPVEnabled is asked
                            // about.
                            foreach (var access in variables)
                            {
                                variableAccess = access;
                                if (variableAccess.Variable != null)
                                {
                                    // The parent's Aam viewpoint is tried first, then the
                                    // variable's own Aam viewpoint is searched upward for an
                                    // enclosing Isa5Resource.
                                    resource = variableAccess.Variable.Parent.GetViewpoint(AcfViewpoint.Aam) as Isa5Resource;
                                    if (resource == null)
                                    {
                                        resource = ((IAcfElement)variableAccess.Variable.GetViewpoint(AcfViewpoint.Aam)).SearchInParent<Isa5Resource>();
                                    }

                                    if (resource != null)
                                    {
                                        break;
                                    }
                                }
                            }

                            if (variableAccess != null && variableAccess.Variable != null)
                            {
                                //Validate the Subscription and Connect
                                var subscriptionName = monitoringSession.DaSubscription.Name;
                                // A failed result code from Connect becomes an
                                // InvalidOperationException whose message ends with the
                                // subscription name.
                                if (ResultCode.FAILED(monitoringSession.DaSubscription.Connect(true, true, null)))
                                {
                                    throw new InvalidOperationException(Globalization.DeviceManagement.SubscriptionConnectError + subscriptionName);
                                }

                                // The main and lock DaSubscriptions are both mapped to the same
                                // session Hashtable, which RegisterVariables then fills with
                                // item-to-subscription entries.
                                this.MonitoringHashtable.Add(monitoringSession.DaSubscription, monitoringSession.Hashtable);

                                //Monitoring subscription Connect() is called so it will trigger the validation and insert AddVariableInSubscription()
                                if (monitoringSession.DaSubscription.Valid)
                                {
                                    // Both subscriptions share one DataChanged handler, attached
                                    // only when the subscription reports Valid after Connect.
                                    monitoringSession.DaSubscription.DataChanged += this.monitoringDaSubscription_DataChanged;
                                }
                                else
                                {
                                    throw new InvalidOperationException(Globalization.DeviceManagement.InvalidSubscription);
                                }

                                // The lock and physical-value capability is read once per session,
                                // from the variable picked by the search loop.
                                monitoringSession.IsLockAndPVEnabled = this.IsLockAndPVEnabled(variableAccess.Variable);

                                // The lock subscription uses a fixed update rate of 2000 rather
                                // than the caller's updateRate, and its name is the context
                                // prefixed with "LOCK ".
                                monitoringSession.LockDaSubscription = new DaSubscription(2000, DaSession) { Name = "LOCK " + context };
                                logger.Debug("Start Monitoring \"LOCK " + context + "\"");

                                var lockSubscriptionName = monitoringSession.LockDaSubscription.Name;
                                if (ResultCode.FAILED(monitoringSession.LockDaSubscription.Connect(true, true, null)))
                                {
                                    throw new InvalidOperationException(Globalization.DeviceManagement.SubscriptionConnectError + lockSubscriptionName);
                                }

                                MonitoringHashtable.Add(monitoringSession.LockDaSubscription, monitoringSession.Hashtable);

                                //Monitoring subscription Connect() is called so it will trigger the validation and insert AddVariableInSubscription()
                                if (monitoringSession.LockDaSubscription.Valid)
                                {
                                    monitoringSession.LockDaSubscription.DataChanged += monitoringDaSubscription_DataChanged;
                                }
                                else
                                {
                                    throw new InvalidOperationException(Globalization.DeviceManagement.InvalidSubscription);
                                }

                                // Registration comes after both subscriptions are connected,
                                // because lock items are created on LockDaSubscription and value
                                // items on DaSubscription; Connected and IsActive are set only
                                // after that.
                                this.RegisterVariables(variables, physicalValueEnabled, lockValueEnabled, monitoringSession);
                                monitoringSession.Status = AcfOnlineStatus.Connected;
                                monitoringSession.IsActive = true;
                            }
                            else
                            {
                                return null;
                            }
                        }
                    }
                }
            }
            catch (ArgumentNullException ane)
            {
                Log(ane);
            }
            catch (ArgumentOutOfRangeException aore)
            {
                Log(aore);
            }

            result = monitoringSession;

            return result;
        }

        /// <summary>
        /// Override point for the subscription type; RegisterVariables calls it once for each
        /// variable that is not micro and has a parent.
        /// </summary>
        protected virtual Isa5MonitoringSubscription CreateSubscription()
        {
            return new Isa5MonitoringSubscription();
        }

        /// <summary>
        /// Returns false when the resource has no Isa5Configuration or no target resolves. In
        /// Simulation outside the DOWNLOAD state, the device info named "SIMULATOR" replaces the
        /// configured target, and if it is missing or not an Isa5Target the result is false. If the
        /// resource offers no device info provider, the configured target is kept.
        /// </summary>
        protected bool IsResCapsNewArrayAndFbSynced(IAcfResource resource)
        {
            var configuration = resource.GetService(typeof (Isa5Configuration)) as Isa5Configuration;

            if (configuration == null)
            {
                return false;
            }

            var target = configuration.Info as IIsa5Target;
            var solution = (IAcfSolution2)resource.GetService(typeof (IAcfSolution2));
            var activeConfiguration = solution.GetActiveConfigurationName(resource);
            if (activeConfiguration == Debugger.Simulation 
                && this.OnlineSessionManagerState != EnumOnlineSessionManagerState.DOWNLOAD)
            {
                var deviceInfos = resource.GetService(typeof(IAcfDeviceInfoCollectionProvider)) as IAcfDeviceInfoCollectionProvider;
                if (deviceInfos != null)
                {
                    target = deviceInfos.DeviceInfos.Where(x => x.Name == "SIMULATOR")
                        .FirstOrDefault() as Isa5Target;
                }
            }

            if (target == null)
            {
                return false;
            }
            return target.IsFeatureSupported(Isa5TargetFeatureDefinition.ResourceCapabilitiesNewArray);
        }

        #region Register Variables

        /// <summary>
        /// Variables whose name holds a bracketed index containing a letter are skipped: they get
        /// no item and are not added to Subscriptions, although their PropertyChanged handler is
        /// already attached.
        /// </summary>
        internal virtual void RegisterVariables(
            ICollection<IAcfVariableAccess> variables,
            bool physicalValueEnabled,
            bool lockValueEnabled,
            Isa5MonitoringSession monitoringSession)
        {
            //Parse the shared data to register the monitoring variables
            for (var v = 0; v < variables.Count; v++)
            {
                IAcfVariableAccess variableAccess = variables.ElementAt(v);

                if (!IsMicro(variableAccess.Variable) && variableAccess.Variable.Parent != null)
                {
                    var monitoringSubscription = CreateSubscription();
                    // The Active-state handler is attached before the name check below, so it is
                    // attached to every created subscription, including skipped ones.
                    monitoringSubscription.PropertyChanged += this.monitoringSubscription_PropertyChanged;

                    monitoringSubscription.VariableAccess = variableAccess as AcfVariableAccess;
                    monitoringSubscription.Variable = variableAccess.Variable;
                    monitoringSubscription.SetDataTypeCore(variableAccess.Variable.DataType);

                    var logicalValueName = GetMonitoringVariableName(monitoringSubscription);
                    // A name is registered when it lacks either bracket or its index has no
                    // letters: "Arr[3]" gives index "3" and is registered, while "Arr[idx]" gives
                    // "idx" and is skipped.
                    if (!logicalValueName.Contains("[") || !logicalValueName.Contains("]") || !IsArrayIndexAVariable(logicalValueName))
                    {
                        monitoringSubscription.Item = new DaItem(logicalValueName, monitoringSession.DaSubscription);
                        // If an equal item is already in the table, the first mapping stays and
                        // this subscription is not added as its target.
                        if (!monitoringSession.Hashtable.ContainsKey(monitoringSubscription.Item))
                        {
                            monitoringSession.Hashtable.Add(monitoringSubscription.Item, monitoringSubscription);
                        }

                        monitoringSubscription.SetStatus(AcfElementStatus.New);

                        // Function block inputs on resources that support the new capability array
                        // and are in sync get only the logical item, with no lock or
                        // physical-value items.
                        var isFbInput = IsFbInput(monitoringSubscription);
                        var registerAsNewArray = isFbInput && _isResCapsNewArrayAndFbSynced;

                        //Input, output and variables type local, global, IN_OUT
                        if (IsIo(variableAccess.Variable)
                            || (variableAccess.Variable != null && variableAccess.Variable.Kind != AcfVariableKind.Local && monitoringSession.IsLockAndPVEnabled && ((IAcfElement)monitoringSubscription).Status != AcfElementStatus.IndirectStatus))
                        {
                            // Lock and physical items are considered for IO variables, or for
                            // non-local variables when the resource supports lock and physical
                            // values and the subscription status is not IndirectStatus.
                            string physicalValueName;
                            string lockValueName;

                            //Parse for indexed variable case
                            int separator = logicalValueName.LastIndexOf(".");
                            // With no dot in the name, separator is -1 and value becomes the whole
                            // name.
                            var value = logicalValueName.Substring(separator + 1);
                            byte index = byte.MaxValue;
                            // A last segment that parses as a byte (0 to 255) marks an indexed
                            // element. "Res.Prog.Var" gives "Res.Prog.Var"+Physicalvalue and
                            // "Res.Prog.Var"+Lock, while "Res.Prog.Var.3" gives a physical name of
                            // "Res.Prog.Var.3" plus Physicalvalue without its first character, and
                            // a lock name of "Res.Prog.Var"+Lock.
                            bool isIndexedVariable = byte.TryParse(value, out index);
                            if (!isIndexedVariable)
                            {
                                physicalValueName = logicalValueName + Physicalvalue;
                                lockValueName = logicalValueName + Lock;
                            }
                            else
                            {
                                var path = logicalValueName.Substring(0, separator);
                                physicalValueName = path + "." + value + Physicalvalue.Substring(1);
                                // The index is dropped from the lock name, so every element of the
                                // same parent gets the same lock item name.
                                lockValueName = logicalValueName.Substring(0, logicalValueName.LastIndexOf('.')) + Lock;
                            }

                            // Lock items go on LockDaSubscription and physical-value items on the
                            // main DaSubscription, and both map back to the same monitoring
                            // subscription.
                            if (lockValueEnabled && !registerAsNewArray)
                            {
                                monitoringSubscription.LockItem = new DaItem(lockValueName, monitoringSession.LockDaSubscription);
                                if (!monitoringSession.Hashtable.ContainsKey(monitoringSubscription.LockItem))
                                {
                                    monitoringSession.Hashtable.Add(monitoringSubscription.LockItem, monitoringSubscription);
                                }
                            }
                            if (physicalValueEnabled && !registerAsNewArray)
                            {
                                monitoringSubscription.PhysicalValueItem = new DaItem(physicalValueName, monitoringSession.DaSubscription);
                                if (!monitoringSession.Hashtable.ContainsKey(monitoringSubscription.PhysicalValueItem))
                                {
                                    monitoringSession.Hashtable.Add(monitoringSubscription.PhysicalValueItem, monitoringSubscription);
                                }
                            }
                        }

                        // Only subscriptions that passed the bracket check reach Subscriptions.
                        monitoringSession.Subscriptions.Add(monitoringSubscription);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the text between the first "[" and the first "]" and reports whether it has any
        /// letter: "Tab[i+1]" gives "i+1" and true, while "Tab[10]" gives false. The caller only
        /// calls it once both brackets are present.
        /// </summary>
        private bool IsArrayIndexAVariable(string variableLogicalValueName)
        {
            var arrayIndexStartIndex = variableLogicalValueName.IndexOf("[") + 1;
            var arrayIndexEndIndex = variableLogicalValueName.IndexOf("]");
            var arrayIndex = variableLogicalValueName.Substring(arrayIndexStartIndex, arrayIndexEndIndex - arrayIndexStartIndex);
            var arrayIndexLetters = arrayIndex.ToCharArray().Where(c => Char.IsLetter(c));
            return arrayIndexLetters.Any();
        }

        #endregion

        /// <summary>
        /// Only Remove actions are handled. For each removed subscription the logical item is
        /// connected again with executionOptions, and only if that succeeds is it marked
        /// Disconnected with its value cleared and reset to Bad. The physical item is handled the
        /// same way when present. The lock item's value is cleared and Connect is called without
        /// checking the result.
        /// </summary>
        private void Subscriptions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                if (e.OldItems != null)
                {
                    foreach (Isa5MonitoringSubscription subscription in e.OldItems)
                    {
                        if (ResultCode.SUCCEEDED(subscription.Item.Connect(true, false, executionOptions)))
                        {
                            subscription.Status = AcfOnlineStatus.Disconnected;
                            subscription.Item.ValueQT = null;
                            subscription.UpdateLogicalValue(new AcfValue(Globalization.DeviceManagement.Bad, subscription.DataType));
                        }
                        if (subscription.PhysicalValueItem != null && ResultCode.SUCCEEDED(subscription.PhysicalValueItem.Connect(true, false, executionOptions)))
                        {
                            subscription.PhysicalValueItem.ValueQT = null;
                            subscription.UpdatePhysicalValue(new AcfValue(Globalization.DeviceManagement.Bad, subscription.DataType));
                        }
                        if (subscription.LockItem != null)
                        {
                            subscription.LockItem.ValueQT = null;
                            subscription.LockItem.Connect(true, false, executionOptions);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loops until _subscriptionQueue is seen as null, which is how the loop is stopped. The
        /// suppression covers the catch of all exceptions around each connect or disconnect.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        private void UpdateSubscriptionsState()
        {
            while (true)
            {
                // The field is read once into a local, so each pass checks and drains the same
                // queue instance even if the field is set to null meanwhile.
                var localqueue = _subscriptionQueue;
                if (null == localqueue)
                {
                    return;
                }

                if (localqueue.Count == 0)
                {
                    // An empty queue is polled every 100 ms.
                    Thread.Sleep(100);
                }
                else
                {
                    var subscriptions = new List<Isa5MonitoringSubscription>();
                    var projectSubscriptions = new HashSet<DaSubscription>();
                    Isa5MonitoringSubscription tempSub;
                    // Drains everything queued so far; projectSubscriptions keeps each distinct
                    // DaSubscription once so validation can be batched per DaSubscription. A
                    // subscription queued twice appears twice in the list.
                    while (localqueue.TryDequeue(out tempSub))
                    {
                        subscriptions.Add(tempSub);
                        projectSubscriptions.Add(tempSub.Item.DaSubscription);
                    }

                    // A stop request seen after draining ends the loop, and the drained
                    // subscriptions are not processed.
                    if (null == _subscriptionQueue)
                    {
                        return;
                    }

                    // apply subscriptions validation for each projects
                    foreach (var tempSubscription in projectSubscriptions)
                    {
                        // subs and items keep the same order, so errors[i] from validation refers
                        // back to subs[i].
                        var subs = subscriptions.Where(s => s.Item.DaSubscription == tempSubscription).ToArray();
                        var items = subs.Select(s => s.Item).ToArray();

                        int[] errors;
                        //Validate the Subscription Items
                        tempSubscription.ValidateDaItems(items, out errors, new ExecutionOptions(EnumExecutionType.SYNCHRONOUS, 0));

                        for (var i = 0; i < errors.Length; i++)
                        {
                            // A negative error code marks the subscription NotWorking, but the
                            // connect or disconnect below is still attempted for it.
                            if (errors[i] < 0)
                            {
                                subs[i].Status = AcfOnlineStatus.NotWorking;
                            }
                        }
                    }

                    // Each subscription's current IsActive, not its state when queued, decides
                    // between Connect and Disconnect, and stop requests are checked between
                    // subscriptions.
                    foreach (var subscription in subscriptions)
                    {
                        if (null == _subscriptionQueue)
                        {
                            break;
                        }

                        try
                        {
                            if (subscription.IsActive)
                            {
                                //Bring to server
                                subscription.Connect(false, true);
                            }
                            else
                            {
                                //Remove from server
                                subscription.Disconnect(true);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The error is reported through the UI shell when the library provides
                            // one and is dropped otherwise; the loop then goes on with the next
                            // subscription.
                            var uishell = _library.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                            if (uishell != null)
                            {
                                uishell.ReportError("Monitoring Subscription Property Changed Thread Error", ex, GetType(), string.Empty);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reacts only to "Active". A worker Thread still running for the subscription is cancelled
        /// and cleared first, with a warning when the cancel succeeds. An active subscription has
        /// UpdateValuesToWait called before it is queued for UpdateSubscriptionsState. A sender
        /// that is not an Isa5MonitoringSubscription, or a null PropertyName, ends in a
        /// NullReferenceException that is logged.
        /// </summary>
        private void monitoringSubscription_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName.Equals("Active"))
                {
                    var temp = sender as Isa5MonitoringSubscription;
                    if (null != temp.Thread && !temp.Thread.IsCompleted)
                    {
                        var isCancelled = temp.Thread.Cancel();
                        if (isCancelled)
                        {
                            logger.Warn("Monitoring Subscription Property Changed Thread Cancelled, this client toggle is \"Active\" status too fast for " + temp.ToString() + ".");
                        }
                        temp.Thread = null;
                    }

                    if (temp.IsActive)
                    {
                        temp.UpdateValuesToWait();
                    }

                    // Once the queue field is null, the change is no longer queued and no connect
                    // or disconnect happens for it.
                    if (null != this._subscriptionQueue)
                    {
                        this._subscriptionQueue.Enqueue(temp);
                    }
                }
            }
            catch (NullReferenceException ex)
            {
                Log(ex);
            }
            catch (ArgumentNullException ex)
            {
                Log(ex);
            }
            catch (InvalidOperationException ex)
            {
                Log(ex);
            }
            catch (ThreadStateException ex)
            {
                Log(ex);
            }
            catch (OutOfMemoryException ex)
            {
                Log(ex);
            }
            catch (NotSupportedException ex)
            {
                Log(ex);
            }
        }

        /// <summary>
        /// Reads the resource name joined with the lowercased Getresourcecapabilities suffix from
        /// DaSession and returns true when bit value 4 is set: a value of 6 gives 6 &amp; 4 = 4 and
        /// true, while 3 gives 0 and false. A failed read, a quality other than GOOD or null data
        /// logs an error and returns false, as do the logged argument exceptions.
        /// </summary>
        private bool IsLockAndPVEnabled(IAcfVariable variable)
        {
            bool result = false;
            try
            {
                var parentResource = variable.Parent.GetViewpoint(AcfViewpoint.Aam) as Isa5Resource
                                     ?? ((IAcfElement)variable.GetViewpoint(AcfViewpoint.Aam)).SearchInParent<Isa5Resource>();
                var resourceCapabilitiesArray = new string[1];

                if (null != parentResource)
                {
                    string resourceFullName;
                    // In single-project mode the text up to the first dot is dropped, so
                    // "Proj.Res" becomes "res"; a name with no dot gives IndexOf -1, and the whole
                    // name is kept.
                    if (multipleProjectMode)
                    {
                        resourceFullName = parentResource.FullName.ToLower();
                    }
                    else
                    {
                        resourceFullName = parentResource.FullName.Substring(parentResource.FullName.IndexOf(".") + 1).ToLower();
                    }
                    // read variables
                    logger.Debug("Start reading from " + resourceFullName + Getresourcecapabilities.ToLower());
                    ValueQT[] values;
                    int[] errors;
                    if (ResultCode.SUCCEEDED(DaSession.Read(0, new[] { resourceFullName + Getresourcecapabilities.ToLower() }, resourceCapabilitiesArray, out values, out errors, null)) &&
                        values[0] != null &&
                        values[0].Quality == EnumQuality.GOOD &&
                        values[0].Data != null)
                    {
                        int val = (int)values[0].Data;
                        int intermediateValue = val & 4;
                        result = intermediateValue.Equals(4);
                    }
                    else
                    {
                        logger.Error(Globalization.DeviceManagement.GetResourceCapabilitiesReadError);
                    }

                    logger.Debug("End reading from " + resourceFullName + Getresourcecapabilities.ToLower());
                }
            }
            catch (ArgumentNullException ane)
            {
                Log(ane);
            }
            catch (ArgumentOutOfRangeException aore)
            {
                Log(aore);
            }
            catch (ArgumentException ae)
            {
                Log(ae);
            }

            return result;
        }

        #endregion
    }
}
