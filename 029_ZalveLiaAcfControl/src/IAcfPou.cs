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
    /// A program organisation unit: a program, function or function block with its variables and code.
    /// </summary>
    public interface IAcfPou : IAcfPouDefinition, IAcfPouBody, IAcfFactory<AcfLanguageContainerKind, IAcfLanguageContainer>
    {
        AcfPouCategory Category { get; }
        AcfPouKind Kind { get; }
        event EventHandler LanguageContainersInitialized;
        event EventHandler LanguageContainersReset;
        void ResetLanguageContainers();
    }
}
