/*
 * Lets a library POU report whether it is a conversion function.
 */
namespace ZalveLia.GaltaBex.Internal.Control
{
   public interface IIsa3LibraryPou
   {
      bool IsConversionFunction { get; }
   }
}
