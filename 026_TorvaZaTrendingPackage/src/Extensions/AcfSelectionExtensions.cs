/*
 * Casts a selection's CamProject to TrendingLib, giving null when the project is another type.
 */
using ZalveLia.Acf.Core.Authoring;

namespace TorvaZa.TrendingPackage.Extensions
{
    public static class AcfSelectionExtensions
    {
        public static TrendingLib GetTrendProject(this IAcfSelection selection)
        {
            return selection.CamProject as TrendingLib;
        }
    }
}
