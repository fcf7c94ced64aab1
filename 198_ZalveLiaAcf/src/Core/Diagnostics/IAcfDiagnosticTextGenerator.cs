/*
 * A text generator that adds a settable Margin string.
 */
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Core.Diagnostics
{
    public interface IAcfDiagnosticTextGenerator : IAcfTextGenerator, IAcfPart
    {
        string Margin { get; set; }
    }
}
