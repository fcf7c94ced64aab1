using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// An IEC 61131 resource: its tasks and program instances.
    /// </summary>
    public interface IAcf61131Resource : IAcfResource, IAcfTaskCollectionProvider, IAcfResourceProgramCollectionProvider
    {
        bool IsGeneratingDebugInfo { get; set; }
    }
}
