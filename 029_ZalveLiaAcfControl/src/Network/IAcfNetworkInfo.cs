using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Iec61131;

namespace ZalveLia.Acf.Control.Network
{
    /// <summary>
    /// The description of a network kind that devices connect to.
    /// </summary>
    public interface IAcfNetworkInfo : IAcfSymbolicElement
    {

    }
}
