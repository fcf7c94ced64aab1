using System;
using ZalveLia.Acf;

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
