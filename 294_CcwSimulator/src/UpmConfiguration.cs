/*
 * Serializable settings of one plug-in module, with its slot number, catalog string and input and
 * output value lists, kept in ControllerConfiguration.Plugins.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ccw.Simulator
{
    [DataContract]
    public class UpmConfiguration
    {
        [DataMember]
        public ushort Slot { get; set; }
        [DataMember]
        public string Catalog { get; set; }
        [DataMember]
        public List<ushort> Inputs { get; set; }
        [DataMember]
        public List<ushort> Outputs { get; set; }
    }
}
