using System;

namespace ZalveLia.OPC.DA
{
    // resource created event
    internal delegate void ResourceCreatedEventHandler(UInt16 theResourceNumber);
}
