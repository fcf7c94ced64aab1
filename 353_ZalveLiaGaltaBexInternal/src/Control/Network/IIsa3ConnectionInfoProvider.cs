/*
 * Exposes a read-only IIsa3ConnectionInfo for whatever implements it.
 */
namespace ZalveLia.GaltaBex.Internal.Control.Network
{
   public interface IIsa3ConnectionInfoProvider
   {
      IIsa3ConnectionInfo ConnectionInfo { get; }
   }
}
