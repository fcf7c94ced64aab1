/*
 * Declares what trending needs from a Micro800 controller: identity, status, path and hierarchy
 * queries, an event for variable updates, and starting or stopping the monitoring of trace
 * definitions at a sample rate.
 */
using Trending.Common;
using Trending.Dto;
using System;
using System.Collections.Generic;

namespace Trending.Micro800
{
    public interface IMicro800Controller
    {
        event PendingReadsHandler VariableUpdate;
        string GetStatus();
        Guid GetDeviceId();
        string GetDeviceName();
        string GetPath();
        DeviceSelectionItem GetControllerHierarchyElements();
        bool IsReadingData { get; }
        void StartMonitoring(IEnumerable<TraceDefinition> variables, long sampleRate);
        /// <summary>
        /// Micro800Trend calls this with no argument when collection stops or a connection is lost,
        /// and passes the trigger definition when only the trigger is dropped.
        /// </summary>
        void StopMonitoring(TraceDefinition variable = null);
        VariableDefinition GetVariableDefinition(string fullName);

    }
}
