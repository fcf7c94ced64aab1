namespace ZalveLia.GaltaBex.Internal.Control.Network
{
   /// <summary>
   /// Available values for COM ports. If the target embeds eight serial ports,
   /// only Com1 to Com8 are available, if target has 2 serials, only Com1 and COM2 can be accessed.
   /// If Simulator is chosen, then the communcation protocol is the Simultator one.
   /// IP protocol shall be used for the 7535 PLC.
   /// </summary>
   public enum Isa3ComPort
   {
      /// <summary>
      /// The communcation protocol is the Simultator one.
      /// </summary>
      Simulator = 0,
      /// <summary>
      /// The communcation protocol is on the Com1 serial port.
      /// </summary>
      Com1 = 1,
      /// <summary>
      /// The communcation protocol is on the Com2 serial port.
      /// </summary>
      Com2 = 2,
      /// <summary>
      /// The communcation protocol is on the Com3 serial port.
      /// </summary>
      Com3 = 3,
      /// <summary>
      /// The communcation protocol is on the Com4 serial port.
      /// </summary>
      Com4 = 4,
      /// <summary>
      /// The communcation protocol is on the Com5 serial port.
      /// </summary>
      Com5 = 5,
      /// <summary>
      /// The communcation protocol is on the Com6 serial port.
      /// </summary>
      Com6 = 6,
      /// <summary>
      /// The communcation protocol is on the Com7 serial port.
      /// </summary>
      Com7 = 7,
      /// <summary>
      /// The communcation protocol is on the Com8 serial port.
      /// </summary>
      Com8 = 8,
      /// <summary>
      /// The communcation protocol is on the Com9 serial port.
      /// </summary>
      Com9 = 9,
      /// <summary>
      /// The communcation protocol is on the Com10 serial port.
      /// </summary>
      Com10 = 10,
      /// <summary>
      /// The communcation protocol is on the Com11 serial port.
      /// </summary>
      Com11 = 11,
      /// <summary>
      /// The communcation protocol is defined by user.
      /// </summary>
      User = 254,
      /// <summary>
      /// The communcation protocol is on IP.
      /// </summary>
      Ip = 255
   }
}
