/*
 * Contract for device-specific trend collection over ITrendDeviceNode instances. It lists the node
 * types it handles, starts and stops collection with a TrendConfiguration, reacts to per-node
 * connection loss or recovery, and accepts configuration updates. Results flow back through two
 * callback properties.
 */
using System;
using System.Collections.Generic;
using Trending.Common.Nodes;
using Trending.Dto;

namespace Trending.Common
{
    public enum TrendDataAccessMode
    {
        Read,
        Write
    }

    /// <summary>
    /// Describes an object capable of providing device specific trending.
    /// </summary>
    public interface ITrendProvider : IDisposable
    {
        /// <summary>
        /// These are delegate properties rather than events, so each holds whatever handler the
        /// consumer assigns, and assigning replaces the previous one.
        /// </summary>
        PendingReadsHandler UpdatePendingReads { get; set; }
        TriggerParameterUpdatedHandler UpdateTriggerParameter { get; set; }

        Type[] SupportedNodeTypes { get; }

        void StartTrendDataCollection(IEnumerable<ITrendDeviceNode> nodes, TrendConfiguration configuration);

        void StopTrendDataCollection();

        void OnConnectionLost(ITrendDeviceNode trendNode, TrendConfiguration configuration);

        void OnConnectionEstablished(ITrendDeviceNode trendNode, TrendConfiguration configuration);

        string GetUpdatedTraceNameByGuid(Guid guid);

        void PostTriggerCleanup();

        void UpdateTrendConfiguration(IEnumerable<ITrendDeviceNode> nodes, TrendConfiguration configuration);
    }
}
