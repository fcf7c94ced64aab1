/*
 * Carries one module's description to the simulator: its slot number, catalog text and a plug-in
 * flag, serialized as a WCF data contract.
 */
using System;
using System.Runtime.Serialization;


namespace Simulator.Service.DataContract
{
    [DataContract]
    public class ModuleInfo
    {
        [DataMember]
        public Boolean Plugin { get; set; }
        
        [DataMember]
        public UInt16 Slot { get; set; }
        
        [DataMember]
        public String Catalog { get; set; }
    }
}
