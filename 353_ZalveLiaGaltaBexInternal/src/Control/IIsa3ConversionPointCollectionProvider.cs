/*
 * Exposes a collection of conversion points, and IIsa3ConversionTable inherits it.
 */
namespace ZalveLia.GaltaBex.Internal.Control
{
   using ZalveLia.Acf;

   public interface IIsa3ConversionPointCollectionProvider
   {
      IAcfCollection<IIsa3ConversionPoint> ConversionPoints { get; }
   }
}
