using System;
using System.Threading;

namespace ZalveLia.OPC.DA
{
    // one resource kill request event
    internal delegate void ResourceKillRequestEventHandler(UInt16 theResourceNumber, ManualResetEvent theResAcknowledge);
}
