/*
 * Declares a style category with a default color, a deleted flag and a flag saying whether custom
 * colors are allowed.
 */
using ZalveLia.Acf.Core.Authoring;
using System.Drawing;

namespace ZalveLia.Acf.Internal.Core.Graphical
{
    public interface IAcfElementStyleCategory : IAcfCategory, IAcfHelpLinkedPart
    {
        bool IsAllowCustomColor { get; }
        bool IsDeleted { get; }
        Color DefaultColor { get; }
    }

}
