using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.Control.Imperative.Sfc
{
    /// <summary>
    /// An element of a sequential function chart: a step, a transition, a jump or a macro call.
    /// </summary>
    public interface IAcfSfcElement : IAcfSymbolicElement, IAcfExpressionPart
    {

    }
}
