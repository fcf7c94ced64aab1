/*
 * Connection settings made of a slave byte, a timeout and retry count, a COM port with the usual
 * serial line settings from System.IO.Ports, a socket host and port, and read-only user network
 * settings.
 */
namespace ZalveLia.GaltaBex.Internal.Control.Network
{
   using System;
   using System.IO.Ports;
   using ZalveLia.Acf;
   using ZalveLia.Acf.Control.Network;
   using ZalveLia.Acf.Core.Authoring;

   public interface IIsa3ConnectionInfo : IAcfCommentedPart, IAcfViewpointProvider, IAcfVerifiablePart, IAcfNamedPart, IAcfConnectionInfo
   {
      byte Slave
      {
         get;
         set;
      }

      TimeSpan TimeOut
      {
         get;
         set;
      }

      int Retry
      {
         get;
         set;
      }

      /// <summary>
      /// Besides Com1 to Com11, Isa3ComPort also holds Simulator (0), User (254) and Ip (255).
      /// </summary>
      Isa3ComPort ComPort
      {
         get;
         set;
      }

      int BaudRate
      {
         get;
         set;
      }

      int DataBits
      {
         get;
         set;
      }

      StopBits StopBits
      {
         get;
         set;
      }

      bool HardwareFlowControl
      {
         get;
         set;
      }

      Parity Parity
      {
         get;
         set;
      }

      string SocketHostIp
      {
         get;
         set;
      }

      int SocketPort
      {
         get;
         set;
      }

      IIsa3UserNetworkSettings UserNetworkSettings
      {
         get;
      }
   }
}
