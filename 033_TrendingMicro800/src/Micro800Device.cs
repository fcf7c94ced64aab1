/*
 * Adapts a Micro800 controller to the trend device node contract. Identity, name, status and
 * hierarchy are read from the wrapped controller on every access, and none of them are cached.
 * Selected parameters become trace definitions that carry the controller's path and status and the
 * variable's value range.
 */
using Trending.Common;
using Trending.Common.Nodes;
using Trending.Dto;
using System;

namespace Trending.Micro800
{
    public class Micro800Device : ITrendDeviceNode
    {
        private readonly IMicro800Controller controller;

        public Micro800Device(IMicro800Controller controller)
        {
            GuardHelper.ThrowIfNull(controller, nameof(controller));
            this.controller = controller;
        }

        public Guid DeviceIdentifier => controller.GetDeviceId();

        public string DeviceName => controller.GetDeviceName();

        /// <summary>
        /// Node returns the wrapped controller itself, and NodeType names the interface it is
        /// exposed as.
        /// </summary>
        public Type NodeType => typeof(IMicro800Controller);

        public object Node => controller;

        public DeviceSelectionItem GetHierarchyElements()
        {
            return controller.GetControllerHierarchyElements();
        }

        public string GetNodeConnectionStatus()
        {
            return controller.GetStatus();
        }

        public TraceDefinition GetTraceDefinition(SelectedParameter parameter)
        {
            // A null parameter gives an empty definition, and the controller is not queried.
            if (parameter == null)
                return new TraceDefinition();

            // The variable is looked up by its full name, and its Min and Max become the trace's
            // range.
            var variable = controller.GetVariableDefinition(parameter.FullName);

            // Unit is always the fixed text N/A and Port is always null. The status and path are
            // read from the controller at the moment the definition is built.
            return new TraceDefinition
            {
                ParameterName = parameter.Name,
                ParameterId = parameter.Id,
                DeviceName = parameter.Device,
                ConnectionStatus = controller.GetStatus(),
                Path = controller.GetPath(),
                Unit = "N/A",
                Guid = parameter.Guid,
                DeviceIdentifier = DeviceIdentifier,
                Min = variable.Min,
                Max = variable.Max,
                Group = parameter.Group,
                Port = null
            };
        }
    }
}
