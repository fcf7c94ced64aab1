/*
 * Serializable value type holding three 16-bit readings: controller mode, fault code and CRC. They
 * are grouped under one category with descriptions and marked read-only, so property editors show
 * them together but do not allow edits.
 */
using System;
using System.ComponentModel;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    public struct NonHardFaultInformation
    {
        [Category("Non-Hard Fault Information")]
        [Description("Controller Mode")]
        [ReadOnly(true)]
        public ushort ControllerMode { get; set; }
        [Category("Non-Hard Fault Information")]
        [Description("Fault Code")]
        [ReadOnly(true)]
        public ushort FaultCode { get; set; }
        [Category("Non-Hard Fault Information")]
        [Description("CRC")]
        [ReadOnly(true)]
        public ushort CRC { get; set; }
    }
}
