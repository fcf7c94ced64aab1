/*
 * One point in a conversion table: a settable pair of logical and physical double values, with a
 * read-only Index.
 */
namespace ZalveLia.GaltaBex.Internal.Control
{
   using ZalveLia.Acf;
   using ZalveLia.Acf.Core.Authoring;

   public interface IIsa3ConversionPoint : IAcfElement, IAcfCommentedPart, IAcfViewpointProvider, IAcfVerifiablePart, IAcfNamedPart
   {
      double LogicalValue
      {
         get;
         set;
      }

      double PhysicalValue
      {
         get;
         set;
      }

      int Index
      {
         get;
      }
   }
}
