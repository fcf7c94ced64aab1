/*
 * Runs trend data collection for Micro800 controllers. On start it keeps the supported nodes and
 * has each controller monitor its connected, selected parameters plus any separate trigger
 * parameter. Every value update from a controller is passed on to UpdatePendingReads. The
 * trendActive flag is set at the end of start and cleared on stop, and it decides whether a
 * reconnect restarts monitoring and whether a lost connection reports null values. A trigger that
 * is not among the selected parameters is monitored only until PostTriggerCleanup removes it.
 */
using Trending.Common;
using Trending.Common.Nodes;
using Trending.Dto;
using Trending.Lanretec.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Trending.Micro800
{
    public class Micro800Trend : ITrendProvider
    {
        #region variables
        /// <summary>
        /// This flag is true from the end of StartTrendDataCollection until
        /// StopTrendDataCollection, and the connection handlers check it.
        /// </summary>
        private bool trendActive;
        #endregion

        #region fields
        /// <summary>
        /// Holds the controllers being monitored. It is replaced on each start and walked on stop
        /// and when the trigger is removed.
        /// </summary>
        private List<IMicro800Controller> microDevices = new List<IMicro800Controller>();
        /// <summary>
        /// Holds the trigger condition parameter when it is not already selected, or null
        /// otherwise.
        /// </summary>
        protected TraceDefinition triggerParameter;
        /// <summary>
        /// Holds the selected parameters of every node passed to the last start. It stays null
        /// until the first start.
        /// </summary>
        protected List<TraceDefinition> observedParameters;
        #endregion

        #region properties
        /// <summary>
        /// A new array is built on every access, and start compares it with each node's runtime
        /// type.
        /// </summary>
        public Type[] SupportedNodeTypes => new Type[]
        {
            typeof(Micro800Device),
            typeof(IMicro800Controller)
        };

        public TriggerParameterUpdatedHandler UpdateTriggerParameter { get; set; }

        public PendingReadsHandler UpdatePendingReads { get; set; }

        #endregion

        public void Dispose()
        {
        }

        public string GetUpdatedTraceNameByGuid(Guid guid)
        {
            // Returns null before the first start or when no observed parameter has this Guid.
            return observedParameters?.FirstOrDefault(p => p.Guid == guid)?.ParameterName;
        }

        public void OnConnectionEstablished(ITrendDeviceNode trendNode, TrendConfiguration configuration)
        {
            // When the configuration is missing, the event is ignored before the node is checked
            // for null.
            if (configuration == null)
                return;

            GuardHelper.ThrowIfNull(trendNode, nameof(trendNode));
            var deviceParameters = trendNode.GetHierarchyElements();
            // Keeps this device's parameters whose id still appears in its current hierarchy.
            // Unlike start, it does not filter by connection status and does not add the trigger.
            var parameters = configuration.SelectedParameters
                                                    .Where(x => x.DeviceIdentifier == trendNode.DeviceIdentifier && Micro800Helper.ParameterExists(x.ParameterId, deviceParameters))
                                                    .ToList();
            var node = trendNode.GetNode<IMicro800Controller>();
            if (node != null)
            {
                // The handler is attached whether or not a trend is running, but monitoring
                // resumes only while one is active.
                node.VariableUpdate += VariableUpdateHandler;
                if (trendActive)
                {
                    node.StartMonitoring(parameters, configuration.SampleRate.ToMiliseconds());
                }
            }
        }

        public void OnConnectionLost(ITrendDeviceNode trendNode, TrendConfiguration configuration)
        {
            if (configuration == null)
                return;

            GuardHelper.ThrowIfNull(trendNode, nameof(trendNode));

            var node = trendNode.GetNode<IMicro800Controller>();
            // Monitoring stops even when no trend is active.
            node?.StopMonitoring();

            var guids = configuration.SelectedParameters
                                        .Where(x => x.DeviceIdentifier == trendNode.DeviceIdentifier)
                                        .Select(traceDefinition => traceDefinition.Guid).ToList();

            // While a trend runs, each selected parameter of this device is reported with a null
            // value.
            if (trendActive)
                guids?.ForEach(guid => UpdatePendingReads?.Invoke(guid, null));
        }

        public void StartTrendDataCollection(IEnumerable<ITrendDeviceNode> trendNodes, TrendConfiguration configuration)
        {
            GuardHelper.ThrowIfNull(trendNodes, nameof(trendNodes));
            GuardHelper.ThrowIfNull(configuration, nameof(configuration));

            // The trigger is resolved first so it can be appended to each device's monitoring list
            // below.
            SetTriggerParameter(trendNodes, configuration);

            // Only nodes whose runtime type appears in SupportedNodeTypes are kept, and their
            // controllers replace the previous list.
            microDevices = trendNodes
                            .Where(x => SupportedNodeTypes.Contains(x.GetType()))
                            .Select(x => x.GetNode<IMicro800Controller>()).ToList();

            //Set monitored parameters and variable update handler for each device
            microDevices.ForEach(device =>
            {
                var deviceParameters = device.GetControllerHierarchyElements();
                // A parameter is kept when it belongs to this device, its status is exactly the
                // text Connected, and its id matches the hierarchy. For example, ParameterId
                // 0x1234 is kept only if some variable's hashed full name yields 0x1234.
                var parameters = configuration.SelectedParameters.Where(x => x.DeviceIdentifier == device.GetDeviceId() 
                                                                        && x.ConnectionStatus == "Connected" 
                                                                        && Micro800Helper.ParameterExists(x.ParameterId, deviceParameters)).ToList();
                // The same trigger definition is appended to every device's list, not only to the
                // device it belongs to.
                if (triggerParameter != null)
                    parameters.Add(triggerParameter);

                device.VariableUpdate += VariableUpdateHandler;
                device.StartMonitoring(parameters, configuration.SampleRate.ToMiliseconds());
            });

            // Observed parameters cover every node passed in, including unsupported ones, and each
            // one is first reported with a null value.
            observedParameters = new List<TraceDefinition>();
            foreach (var trendNode in trendNodes)
            {
                var nodeTraceDefinitions = configuration.SelectedParameters.Where(p => p.DeviceIdentifier == trendNode.DeviceIdentifier);

                if (nodeTraceDefinitions.Any())
                    observedParameters.AddRange(nodeTraceDefinitions);
            }
            observedParameters.ForEach(p => UpdatePendingReads?.Invoke(p.Guid, null));

            trendActive = true;
        }

        public void UpdateTrendConfiguration(IEnumerable<ITrendDeviceNode> trendNodes, TrendConfiguration configuration)
        {
            if (trendNodes != null && configuration != null)
            {
                // Only the trigger is resolved again here. The monitoring lists already sent to
                // the controllers are left unchanged.
                SetTriggerParameter(trendNodes, configuration);
            }
        }

        public void PostTriggerCleanup()
        {
            // Nothing is done before start, when no parameters are observed, or when no separate
            // trigger was added.
            if (observedParameters != null && observedParameters.Any() && triggerParameter != null)
            {
                RemoveTriggerParameter();
            }
        }

        public void StopTrendDataCollection()
        {
            microDevices?.ForEach(x =>
            {
                // The handler is detached first, so updates raised while monitoring stops no
                // longer reach UpdatePendingReads.
                x.VariableUpdate -= VariableUpdateHandler;
                x.StopMonitoring();
            });
            trendActive = false;
        }

        #region methods        
        protected virtual void SetTriggerParameter(IEnumerable<ITrendDeviceNode> trendNodes, TrendConfiguration configuration)
        {
            // A trigger is kept when it exists, belongs to one of the given nodes and is not
            // already selected by Guid. A trigger that is already selected is monitored as an
            // ordinary parameter.
            if (configuration.Trigger.Condition?.Parameter != null
                && trendNodes.Any(node => node.DeviceIdentifier == configuration.Trigger.Condition.Parameter.DeviceIdentifier)
                && configuration.SelectedParameters.All(param => param.Guid != configuration.Trigger.Condition.Parameter.Guid))
            {
                triggerParameter = configuration.Trigger.Condition.Parameter;
                // Only an accepted trigger is announced. The else branch clears it without raising
                // the callback.
                UpdateTriggerParameter?.Invoke(triggerParameter);
            }
            else
            {
                triggerParameter = null;
            }
        }

        protected virtual void RemoveTriggerParameter()
        {
            // The trigger is removed from the observed list and from every controller's
            // monitoring, and then consumers receive null. The triggerParameter field itself is
            // not reset here.
            observedParameters.RemoveAll(param => param.Guid == triggerParameter.Guid);
            microDevices?.ForEach(x => x.StopMonitoring(triggerParameter));
            UpdateTriggerParameter?.Invoke(null);
        }

        private void VariableUpdateHandler(Guid parameterId, double? value)
        {
            // Values are passed on unchanged, keyed by the parameter Guid that the controller
            // reports.
            UpdatePendingReads?.Invoke(parameterId, value);
        }
        #endregion
    }
}
