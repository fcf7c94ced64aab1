namespace ZalveLia.GaltaBex.Internal.Control.Network
{
   /// <summary>
   /// Describes the communication protocol.
   /// </summary>
   public enum Isa3ComInterface
   {
      /// <summary>
      /// The communcation protocol is the Simultator one.
      /// </summary>
      Simulator = 0,
      /// <summary>
      /// The communcation protocol is on a serial port.
      /// </summary>
      Serial = 1,
      /// <summary>
      /// The communcation protocol is on IP.
      /// </summary>
      Ip = 2,
      /// <summary>
      /// The communcation protocol is defined by user.
      /// </summary>
      User = 3
   }
}
