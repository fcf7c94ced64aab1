/*
 * Gives a part a ratio as a floating-point SizeF.
 */
namespace ZalveLia.Acf.Core.Graphical
{
    public interface IAcfRatioProvider : IAcfPart
    {
        System.Drawing.SizeF Ratio { get; }
    }
}
