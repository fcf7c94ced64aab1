namespace ZalveLia.GaltaBex.Internal.Control.Network
{
   /// <summary>
   /// Device information of the ZalveLia 3 target.
   /// </summary>
   public interface IIsa3DeviceInfo
   {
   }
}
