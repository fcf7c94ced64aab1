/*
 * Flat description of a parameter: a 16-bit id, name, device, byte-sized port and unit.
 */
using System;

namespace Trending.Dto
{
    public class ParameterDefinition
    {
        public UInt16 Id { get; set; }
        public string Name { get; set; }
        public string Device { get; set; }
        public byte Port { get; set; }
        public string Unit { get; set; }
    }
}
