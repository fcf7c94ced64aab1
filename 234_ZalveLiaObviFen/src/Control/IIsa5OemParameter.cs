/*
 * A symbolic parameter definition with a number, a format, default value text and an access
 * setting.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5OemParameter : IAcfSymbolicElement
    {
        int Number { get; set; }

        Isa5Format Format { get; set; }
        string Default { get; set; }
        Isa5Access Access { get; set; }
    }
}
