/*
 * Device info that joins the GaltaBex and Acf device contracts and adds a read-only application
 * extension string.
 */
namespace ZalveLia.GaltaBex.Internal.Control.Network
{
   using ZalveLia.Acf;
   using ZalveLia.Acf.Control;
   using ZalveLia.Acf.Control.Network;
   using ZalveLia.Acf.Core.Authoring;
   using ZalveLia.GaltaBex.Internal.Core.Authoring;

   public interface IIsa3TargetDeviceInfo : IIsa3DeviceInfo, IAcfDeviceInfo
   {
      string ApplicationExtention { get; }
   }
}
