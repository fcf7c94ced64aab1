/*
 * Full definition of one trace. It holds parameter identity, where the parameter sits on the
 * device, connection status, display range, unit and precision. TrendConfiguration lists these
 * definitions, and TriggerCondition points at one.
 */
using System;
using Newtonsoft.Json;

namespace Trending.Dto
{
    public class TraceDefinition
    {
        public Guid Guid { get; set; }
        public string ParameterName { get; set; }
        public UInt16 ParameterId { get; set; }
        public string NodeId { get; set; }
        public string DeviceName { get; set; }
        /// <summary>
        /// Port is nullable here, while SelectedParameter uses a plain byte, so a trace can carry
        /// no port.
        /// </summary>
        public byte? Port { get; set; }
        public string File { get; set; }
        public string Group { get; set; }
        public string Path { get; set; }
        public string ConnectionStatus { get; set; }
        /// <summary>
        /// Min and Max are separate doubles, and nothing here requires Min to be at most Max.
        /// </summary>
        public double Min { get; set; }
        public double Max { get; set; }
        public string Unit { get; set; }
        public Guid DeviceIdentifier { get; set; }
        /// <summary>
        /// Bit and Visible are nullable, so the absence of a value can be stored as distinct from 0
        /// or false.
        /// </summary>
        public ushort? Bit { get; set; }
        public bool? Visible { get; set; }
        public Int16 ValuePrecision { get; set; }
        public bool IsVirtual { get; set; }
    }
}
