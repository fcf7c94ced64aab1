/*
 * Serializes an envelope to its Stream and deserializes one from it, and carries a production
 * layout Guid.
 */
using System;
using System.IO;

namespace ZalveLia.Acf.Core.DistributedComponents
{
    public interface IAcfDistributionChannel
    {
        void Serialize(IAcfEnvelope envelope);
        IAcfEnvelope Deserialize();
        Stream Stream { get; }
        Guid ProductionLayout { get; }
    }
}
