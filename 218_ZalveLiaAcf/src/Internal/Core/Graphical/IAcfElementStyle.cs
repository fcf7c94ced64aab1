/*
 * Declares an element's style: a color, its chosen category and the categories it may take.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ZalveLia.Acf.Internal.Core.Graphical
{
    public interface IAcfElementStyle
    {
        Color StyleColor { get; set; }
        IAcfElementStyleCategory StyleCategory { get; set; }
        IEnumerable<IAcfElementStyleCategory> SupportedStyleCategories { get; }
    }
}
