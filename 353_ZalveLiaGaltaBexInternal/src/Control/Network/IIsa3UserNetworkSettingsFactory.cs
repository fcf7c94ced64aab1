using ZalveLia.Acf;
using System;
using System.Runtime.InteropServices;
namespace ZalveLia.GaltaBex.Internal.Control.Network
{
   /// <summary>
    /// Define User Network Settings creation
    /// </summary>
   [Guid("7F6D16D1-376A-440A-809B-D6D9A8A79151")]
   [ComVisible(true)]
   public interface IIsa3UserNetworkSettingsFactory : IAcfService
   {
      /// <summary>
       /// Create Network settings based on Connection and Network settings
       /// </summary>
      bool TryCreateSettings(IIsa3ConnectionInfo connectionInfo,IIsa3UserNetworkInfo networkInfo,out IIsa3UserNetworkSettings settings);
   }
}
