/*
 * Declares a part that builds a MEF composable part catalog from any number of base directories.
 */
using System.ComponentModel.Composition.Primitives;

namespace ZalveLia.Acf.ComponentModel.Composition.Hosting
{
    public interface IAcfCatalogFactory : IAcfPart
    {
        ComposablePartCatalog CreateCatalog(params string[] baseDirectories);
    }

}
