using System;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.JALRITO.Control.Iec61131
{
    /// <summary>
    /// Project library of the workbench's controller projects: the IEC 61131 library that a
    /// controller's project document (such as the Micro800 one) derives from. The shell constructs
    /// it with its service provider.
    /// </summary>
    public class CcwLibrary : Isa5Library
    {
        public CcwLibrary(IServiceProvider host)
            : base(host)
        {
        }
    }
}
