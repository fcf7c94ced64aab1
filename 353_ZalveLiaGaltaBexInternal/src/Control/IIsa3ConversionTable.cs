/*
 * POU definition that holds conversion points and has a read-only Index.
 */
namespace ZalveLia.GaltaBex.Internal.Control
{
   using ZalveLia.Acf.Control;

   public interface IIsa3ConversionTable : IIsa3ConversionPointCollectionProvider, IAcfPouDefinition
   {
      int Index
      {
         get;
      }
   }
}
