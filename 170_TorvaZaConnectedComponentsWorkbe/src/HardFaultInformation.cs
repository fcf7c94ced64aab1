/*
 * Holds one set of hard fault values for a controller as a value type that a property grid can
 * display. Every property sits in the same category and is marked read-only, so the grid shows the
 * values but offers no edits. The public setters still let code fill the fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// Serializable lets instances be serialized as a whole. ExpandableObjectConverter lets a
    /// property grid open the struct and list each property as its own row.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public struct HardFaultInformation
    {
        [Category("Hard Fault Information")]
        [Description("Controller Mode")]
        [ReadOnly(true)]
        public ushort ControllerMode { get; set; }
        [Category("Hard Fault Information")]
        [Description("Index Of Hard Fault")]
        [ReadOnly(true)]
        public ushort IndexOfHardFault { get; set; }
        [Category("Hard Fault Information")]
        [Description("Fault Code")]
        [ReadOnly(true)]
        public ushort FaultCode { get; set; }
        [Category("Hard Fault Information")]
        [Description("Test ID")]
        [ReadOnly(true)]
        public ushort TestID { get; set; }
        [Category("Hard Fault Information")]
        [Description("Fault Source")]
        [ReadOnly(true)]
        public byte FaultSource { get; set; }
        [Category("Hard Fault Information")]
        [Description("New Error Flag")]
        [ReadOnly(true)]
        public byte NewErrorFlag { get; set; }
        [Category("Hard Fault Information")]
        [Description("Fault Address")]
        [ReadOnly(true)]
        public uint FaultAddress { get; set; }
        [Category("Hard Fault Information")]
        [Description("System Stack Pointer")]
        [ReadOnly(true)]
        public uint SystemStackPointer { get; set; }
        [Category("Hard Fault Information")]
        [Description("Free Form Area")]
        [ReadOnly(true)]
        public ulong FreeFormArea { get; set; }
        [Category("Hard Fault Information")]
        [Description("Boot Reset Reason")]
        [ReadOnly(true)]
        public byte BootResetReason { get; set; }
        [Category("Hard Fault Information")]
        [Description("Boot Watchdog Reset Occured")]
        [ReadOnly(true)]
        public byte BootWatchdogResetOccured { get; set; }
        [Category("Hard Fault Information")]
        [Description("CRC")]
        [ReadOnly(true)]
        public ushort CRC { get; set; }
    }
}
