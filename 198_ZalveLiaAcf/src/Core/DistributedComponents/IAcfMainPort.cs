/*
 * A port that registers and unregisters other ports by Guid; it is COM-identified by a fixed Guid.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalveLia.Acf.Core.DistributedComponents
{
    [GuidAttribute("34E394BF-4694-4ace-8CE4-BC2825BF92A7")]
    public interface IAcfMainPort : IAcfPort
    {
        void RegisterPort(Guid portId, IAcfPort port);

        void UnregisterPort(Guid portId);
    }
}
