using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// An access to an item of an array variable.
    /// </summary>
    public interface IAcfArrayItemAccess : IAcfVariableAccess
    {

    }
}
