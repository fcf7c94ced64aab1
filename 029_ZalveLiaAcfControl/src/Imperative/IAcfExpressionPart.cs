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
    /// A part of the code of a language container, placed in the text or on the drawing.
    /// </summary>
    public interface IAcfExpressionPart : IAcfServiceProviderElement, IAcfXmlElementProvider, IAcfTextBufferLocationPartProvider
    {
        IAcfPoint Point { get; }
        IAcfRectangle Bounds { get; }
        IAcfBrokenLine BrokenLine { get; }
    }
}
