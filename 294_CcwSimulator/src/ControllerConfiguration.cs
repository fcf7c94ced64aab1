/*
 * Serializable controller settings, covering address, switch, embedded input and output states,
 * plug-ins and expansions, that ConfigurationFileManager saves to and loads from Config.json; only
 * DataMember properties are written.
 */
using System.Collections.Generic;
using System.Net;
using System.Runtime.Serialization;
using Ccw.Simulator.Enum;

namespace Ccw.Simulator
{
    [DataContract]
    public class ControllerConfiguration
    {
        [DataMember]
        public IPAddress IpAddress { get; set; }
        [DataMember]
        public ControllerSwitch Switch { get; set; }
        [DataMember]
        public List<bool> EmInputs { get; set; }
        [DataMember]
        public List<bool> EmOutputs { get; set; }
        [DataMember]
        public List<UpmConfiguration> Plugins { get; set; }
        [DataMember]
        public List<ExpConfiguration> Expansions { get; set; }
    }
}
