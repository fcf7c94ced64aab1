/*
 * Commented, verifiable authoring element that exposes a collection of conversion tables.
 */
namespace ZalveLia.GaltaBex.Internal.Control
{
   using ZalveLia.Acf;
   using ZalveLia.Acf.Core.Authoring;

   public interface IIsa3ConversionTableCollectionProvider : IAcfElement, IAcfCommentedPart, IAcfViewpointProvider, IAcfVerifiablePart
   {
      IAcfCollection<IIsa3ConversionTable> ConversionTables { get; }
   }
}
