using System.Collections.Generic;

namespace ZalveLia.OPC.DA
{
    // reconnect request event
    internal delegate void ReconnectEventHandler(IEnumerable<ResourceDescriptor> theNewResInfo);
}
