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
    /// A POU of the function block category.
    /// </summary>
    public interface IAcfFunctionBlock : IAcfPou
    {

    }
}
