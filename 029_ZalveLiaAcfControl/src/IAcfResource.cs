using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// A resource of a configuration: the processing unit that runs tasks and programs.
    /// </summary>
    public interface IAcfResource : IAcfScope, IAcfSymbolicElement
    {

    }
}
