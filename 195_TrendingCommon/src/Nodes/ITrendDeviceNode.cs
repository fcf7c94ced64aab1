/*
 * Wraps one device's node for trending: its identity and name, the untyped node object with its
 * type, the connection status, a trace definition per parameter, and a hierarchy entry.
 */
using System;
using Trending.Dto;

namespace Trending.Common.Nodes
{
    public interface ITrendDeviceNode
    {
        Guid DeviceIdentifier { get; }

        string DeviceName { get; }

        Type NodeType { get; }

        object Node { get; }

        string GetNodeConnectionStatus();

        TraceDefinition GetTraceDefinition(SelectedParameter parameter);

        DeviceSelectionItem GetHierarchyElements();
    }
}
