/*
 * Data contract for one expansion module's settings: slot number, enabled flag, catalog string,
 * and lists of input and output values, each a serialized data member.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ccw.Simulator
{
    /// <summary>
    /// Expansion module configuration.
    /// </summary>
    [DataContract]
    public class ExpConfiguration
    {
        [DataMember]
        public ushort Slot { get; set; }

        [DataMember]
        public bool IsEnabled { get; set;}

        [DataMember]
        public string Catalog { get; set; }

        /// <summary>
        /// The lists carry no initializer, so they stay null until set or filled by
        /// deserialization.
        /// </summary>
        [DataMember]
        public List<ushort> Inputs { get; set; }

        [DataMember]
        public List<ushort> Outputs { get; set; }

    }
}
