namespace ZalveLia.GaltaBex.Internal.Control.Network
{
   /// <summary>
   /// User network settings of a ZalveLia 3 connection, made by IIsa3UserNetworkSettingsFactory.
   /// </summary>
   public interface IIsa3UserNetworkSettings
   {
   }
}
