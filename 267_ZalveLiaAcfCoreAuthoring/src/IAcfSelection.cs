/*
 * Describes one selection as a set of views on it, from tree node up to solution; Clone gives a
 * separate IAcfSelection, and Tag carries extra untyped data.
 */
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfSelection
    {
        IAcfSelection Clone();

        IAcfTreeNode Node { get; }
        IAcfSolution Solution { get; }
        IAcfProject Project { get; }

        IAcfCamProject CamProject { get; }
        IAcfLibrary Library { get; }

        IAcfConfiguration Configuration { get; }

        IAcfResource Resource { get; }
        IAcfPou Pou { get; }

        IAcfElement Element { get; }

        object Tag { get; }
    }
}
