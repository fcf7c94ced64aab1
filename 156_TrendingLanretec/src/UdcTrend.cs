/*
 * Collects trend samples from drive nodes by giving each device one MultiUpdater that polls its
 * selected parameters at the configured sample rate. Each polled value is pushed out through
 * UpdatePendingReads, keyed by the trace Guid. A trigger parameter that sits on a trended device
 * but was not selected is polled only until PostTriggerCleanup removes it. Connection loss closes
 * and drops a device's updater, and reconnection builds a new one. StartTrendDataCollection must
 * run first, because the connection handlers return early while the updater dictionary is still
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LORLEVEX.Comm;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using Trending.Common;
using Trending.Common.Nodes;
using Trending.Dto;
using Trending.Lanretec.Extensions;

namespace Trending.Lanretec
{
    public class UdcTrend : ITrendProvider
    {
        #region FIELDS

        private bool disposed;
        private TimeSpan readInterval;
        /// <summary>
        /// Keyed by device identifier, with one updater per device, so adding a second updater for
        /// the same device throws.
        /// </summary>
        private Dictionary<Guid, MultiUpdater> updaters;
        private List<ObservedParameter> observedParameters;
        private TraceDefinition triggerParameter;
        /// <summary>
        /// Initialize creates this list only when it is null, so recorded ids survive a restart of
        /// collection.
        /// </summary>
        private List<Guid> disconnectedParametersIds;
        /// <summary>
        /// When an update carrying exactly this timestamp arrives, ParameterUpdateHandler stops
        /// processing the rest of that batch.
        /// </summary>
        private DateTime udcMinTimeStamp = DateTime.MinValue.AddTicks(1);
        #endregion FIELDS

        public Type[] SupportedNodeTypes
        {
            get { return new[] { typeof(TrendDriveNode) }; }
        }

        public PendingReadsHandler UpdatePendingReads { get; set; }

        public TriggerParameterUpdatedHandler UpdateTriggerParameter { get; set; }

        public void StartTrendDataCollection(IEnumerable<ITrendDeviceNode> driveNodes, TrendConfiguration configuration)
        {
            Guard.ArgumentNotNull(driveNodes, "driveNodes");
            Guard.ArgumentNotNull(configuration, "configuration");

            // Rejects the whole call before any state changes if a node is not a TrendDriveNode.
            if (driveNodes.Any(x => !SupportedNodeTypes.Contains(x.NodeType)))
                throw new TrendException("Some of given nodes are not supported by UdcTrend");

            var trendDriveNodes = driveNodes.Select(x => (TrendDriveNode)x);

            readInterval = TimeSpan.FromMilliseconds(configuration.SampleRate.ToMiliseconds());
            // The trigger must be resolved before the parameters are added, because
            // AddParametersToTrend appends triggerParameter to the polled set.
            Initialize();
            AddTriggerParameter(driveNodes, configuration);
            AddParametersToTrend(trendDriveNodes, configuration.SelectedParameters);
        }

        private void AddTriggerParameter(IEnumerable<ITrendDeviceNode> nodes, TrendConfiguration configuration)
        {
            // The trigger is kept only when all three hold: the condition names a parameter, that
            // parameter's device is among the given nodes, and its Guid is not already selected. A
            // trigger that is already selected is polled anyway, so it needs no separate entry.
            var parameterIsPresentButNotForTrend = configuration.Trigger.Condition?.Parameter != null &&
                                                   nodes.Any(
                                                       node =>
                                                           node.DeviceIdentifier ==
                                                           configuration.Trigger.Condition.Parameter.DeviceIdentifier) &&
                                                   !configuration.SelectedParameters.Any(
                                                       param =>
                                                           param.Guid == configuration.Trigger.Condition.Parameter.Guid);
            if (parameterIsPresentButNotForTrend)
            {
                triggerParameter = configuration.Trigger.Condition.Parameter;
                UpdateTriggerParameter?.Invoke(triggerParameter);
            }
            else
                triggerParameter = null;
        }

        public void UpdateTrendConfiguration(IEnumerable<ITrendDeviceNode> nodes, TrendConfiguration configuration)
        {
            // Only updaters created after this call use the new interval, because existing
            // updaters are not given it again.
            readInterval = TimeSpan.FromMilliseconds(configuration.SampleRate.ToMiliseconds());
            AddTriggerParameter(nodes, configuration);
        }


        public void StopTrendDataCollection()
        {
            // Closes the updaters but leaves them in the dictionary, so the connection handlers
            // still find them.
            updaters?.Values.ToList().ForEach(x => x.Close());
        }

        #region DISPOSE

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag is set only on the disposing path, so a call with false does nothing
        /// and leaves later disposal possible.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                updaters?.Values.ToList().ForEach(x => x.Close());

                disposed = true;
            }
        }
        #endregion DISPOSE

        private void Initialize()
        {
            observedParameters = new List<ObservedParameter>();
            updaters = new Dictionary<Guid, MultiUpdater>();
            if (disconnectedParametersIds == null)
                disconnectedParametersIds = new List<Guid>();
        }

        /// <summary>
        /// Creates one updater for the device that reports all returned items at high priority, and
        /// routes every update to ParameterUpdateHandler. The node must be present, or Guard
        /// throws.
        /// </summary>
        private void BindParametersToUpdater(TrendDriveNode trendNode, IEnumerable<IChangingData> changingData)
        {
            var node = trendNode?.GetNode<INode>();
            Guard.ArgumentNotNull(node, "node");
            var updater = new MultiUpdater(node);
            updater.Items.AddRange(changingData);
            updater.UpdateInterval = readInterval;
            updater.CallbackData = CallbackData.AllReturned;
            updater.MessagePriority = LORLEVEX.Utilities.Message.MessagePriority.High;
            updater.Update += ParameterUpdateHandler;
            updaters.Add(trendNode.DeviceIdentifier, updater);
        }

        public void OnConnectionLost(ITrendDeviceNode trendNode, TrendConfiguration configuration)
        {
            if (updaters == null)
                return;

            // Nothing to do if the device has no updater, e.g. when it was already
            // removed by an earlier loss.
            MultiUpdater updater;
            if (!updaters.TryGetValue(trendNode.DeviceIdentifier, out updater))
                return;
            // Unsubscribing and setting an infinite interval come before Close, so no late update
            // from this device reaches the handler.
            updater.Update -= ParameterUpdateHandler;
            updater.UpdateInterval = Timeout.InfiniteTimeSpan;
            updater.Close();
            updaters.Remove(trendNode.DeviceIdentifier);
            var parameterIds =
                configuration.SelectedParameters.Where(x => x.DeviceIdentifier == trendNode.DeviceIdentifier)
                    .Select(traceDefinition => traceDefinition.Guid);      
            // Pushes null for each of the device's traces to clear its pending value, then records
            // the same Guids as disconnected. Both steps run the deferred query.
            parameterIds.ForEach(guid => UpdatePendingReads?.Invoke(guid, null));
            disconnectedParametersIds.AddRange(parameterIds);
        }

        public void OnConnectionEstablished(ITrendDeviceNode trendNode, TrendConfiguration configuration)
        {
            if (updaters == null)
                return;

            var driveNode = trendNode as TrendDriveNode;
            // Each trace gets a fresh ObservedParameter whose ChangingData comes from the
            // reconnected node, rather than reusing the old one.
            var reconnectedParameters =
                configuration.SelectedParameters.Where(x => x.DeviceIdentifier == trendNode.DeviceIdentifier)
                    .Select(traceDefinition => CreateObservedParameter(driveNode, traceDefinition))
                    .ToList();

            if (triggerParameter != null && trendNode.DeviceIdentifier == triggerParameter.DeviceIdentifier)
                reconnectedParameters.Add(CreateObservedParameter(driveNode, configuration.Trigger.Condition.Parameter));

            RefreshUpdaters(driveNode, reconnectedParameters);
        }

        private void AddParametersToTrend(IEnumerable<TrendDriveNode> trendDriveNodes, IEnumerable<TraceDefinition> parameters)
        {
            // Works on a copy, so appending the trigger leaves the caller's selection unchanged.
            var trendParameters = parameters?.ToList();
            if (triggerParameter != null)
                trendParameters.Add(triggerParameter);

            foreach (TrendDriveNode trendDriveNode in trendDriveNodes)
            {
                var nodeParameters = trendParameters.Where(p => p.DeviceIdentifier == trendDriveNode.DeviceIdentifier);
                // Devices with no trace get no updater.
                if (!nodeParameters.Any())
                    continue;

                observedParameters.AddRange(nodeParameters.Select(p => CreateObservedParameter(trendDriveNode, p)));
                BindParametersToUpdater(trendDriveNode,
                    observedParameters.Where(x => nodeParameters.Any(y => y.Guid == x.Guid))
                        .Select(p => p.ChangingData));
            }

            // After all updaters are bound, every observed parameter is reported once with null as
            // its starting pending value.
            observedParameters.ForEach(par => UpdatePendingReads?.Invoke(par.Guid, null));
        }

        private void ParameterUpdateHandler(object sender, UpdaterEventArgs e)
        {       
            // A deferred query, so the Contains check below re-reads the dictionary on each call.
            // Devices whose interval was set to infinite on connection loss are excluded.
            var updatersWithoutInfiniteTimespan =
                updaters.Where(x => x.Value.UpdateInterval != Timeout.InfiniteTimeSpan).Select(x => x.Key);            
            foreach (UpdateInfo item in e.CurrentUpdates)
            {
                if (item.ChangingData.Data.UtcTimeStamp == udcMinTimeStamp)
                    break;

                // An update is matched to observed parameters by the application name of its
                // manager's node and by path id. One update can therefore feed several traces, for
                // example different bits of the same word.
                var parameters = observedParameters.Where(par =>
                                ((INodeCacheable)par.ChangingData.Manager).Node.ApplicationName ==
                                ((INodeCacheable)item.ChangingData.Manager).Node.ApplicationName &&
                                 par.PathId == item.ChangingData.PathIdToNode() && updatersWithoutInfiniteTimespan.Contains(par.DeviceIdentifier));
                if (parameters != null)
                    foreach (ObservedParameter observedParameter in parameters)
                    {
                        var currentValue = observedParameter.BitNumber.HasValue
                            ? GetBitValue(item.ChangingData, observedParameter.BitNumber.Value)
                            : item.ChangingData.GetTrendValue();
                        UpdatePendingReads?.Invoke(observedParameter.Guid, currentValue);
                    }
            }
        }

        public string GetUpdatedTraceNameByGuid(Guid guid)
        {
            return observedParameters?.FirstOrDefault(p => p.Guid == guid)?.ChangingData.Manager.Node.ApplicationName;
        }

        /// <summary>
        /// For DSI scaled values, spaces are stripped and bits are counted from the right end. With
        /// "0000 0101", bit 0 reads index 7 and gives 1, and bit 1 reads index 6 and gives 0. Any
        /// other character throws.
        /// </summary>
        private double GetBitValue(IChangingData changingData, int bitNumber)
        {
            if (changingData is IDsiParameterScaledValue)
            {
                var enumString = changingData.Data.String.Replace(" ", String.Empty);
                switch (enumString[enumString.Length - 1 - bitNumber])
                {
                    case '1':
                        return 1;
                    case '0':
                        return 0;
                    default:
                        throw new ArgumentException("Received value was not a valid bit paramater");
                }                   
            }
            // Other data reads the bit from the 64-bit vector, where true converts to 1 and false
            // to 0.
            return Convert.ToDouble(changingData.Data.TrendValue.BitVector64[bitNumber]);
        }

        public void PostTriggerCleanup()
        {
            // Runs only while collection holds observed parameters and a separate trigger exists.
            if (observedParameters.Any() && triggerParameter != null)
            {
                RemoveTriggerParameter();
            }
        }

        private void RemoveTriggerParameter()
        {          
            // If the trigger is the only item polled for its device, the whole updater is closed
            // and dropped. Otherwise only items with the trigger's path id are removed, so
            // parameters on that device keep polling.
            if (updaters[triggerParameter.DeviceIdentifier].Items.Count == 1)
            {
                updaters[triggerParameter.DeviceIdentifier].Close();
                updaters.Remove(triggerParameter.DeviceIdentifier);
            }
            else
            {
                var parameter = observedParameters.Find(param => param.Guid == triggerParameter.Guid);
                updaters[triggerParameter.DeviceIdentifier].Items.RemoveWhere(data => data.PathId == parameter.ChangingData.PathId);
            }

            // Listeners are told through a null invoke that there is no longer a trigger
            // parameter.
            observedParameters.RemoveAll(param => param.Guid == triggerParameter.Guid);
            triggerParameter = null;
            UpdateTriggerParameter?.Invoke(null);
        }

        private void RefreshUpdaters(TrendDriveNode trendNode, List<ObservedParameter> reconnectedParameters)
        {
            // Reconnected Guids leave the disconnected list, and their old observed entries are
            // replaced by the fresh ones.
            disconnectedParametersIds.RemoveAll(
                id => reconnectedParameters.Select(x => x.Guid).Contains(id));

            observedParameters.RemoveAll(
                observedParam => reconnectedParameters.Select(x => x.Guid).Contains(observedParam.Guid));
            observedParameters.AddRange(reconnectedParameters);

            // Removal must come before binding, because BindParametersToUpdater adds by device key
            // and would throw on an existing entry.
            updaters.Remove(trendNode.DeviceIdentifier);
            BindParametersToUpdater(trendNode, reconnectedParameters.Select(x => x.ChangingData));
        }

        /// <summary>
        /// Copies the trace's Guid, bit and device. It then resolves the live ChangingData from the
        /// node by parameter id, virtual flag and port.
        /// </summary>
        private ObservedParameter CreateObservedParameter(TrendDriveNode trendNode, TraceDefinition traceDefinition)
        {
            return new ObservedParameter
            {
                Guid = traceDefinition.Guid,
                ChangingData =
                    trendNode.GetParameterValueById(
                        traceDefinition.ParameterId, traceDefinition.IsVirtual,
                        traceDefinition.Port),
                BitNumber = traceDefinition.Bit,
                DeviceIdentifier = traceDefinition.DeviceIdentifier
            };
        }
    }
}
