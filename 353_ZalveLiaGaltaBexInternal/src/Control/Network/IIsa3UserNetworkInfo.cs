using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
namespace ZalveLia.GaltaBex.Internal.Control.Network
{
   /// <summary>
   /// Define GaltaBex User Network
   /// </summary>
   public interface IIsa3UserNetworkInfo : IAcfCommentedPart, IAcfViewpointProvider, IAcfVerifiablePart, IAcfNamedPart, IAcfNetworkInfo
   {
      /// <summary>
      /// Gets the File containing ICSI TCP/IP library
      /// </summary>
      System.IO.FileInfo IsdkDllFile { get; }
   }
}
