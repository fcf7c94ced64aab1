using LORLEVEX.Utilities.Message;

namespace TORLELIX.PipeBase
{
   /// <summary>
   /// Common Interface for the CCW IPC server
   /// </summary>
   public interface IPipeServer
   {
      /// <summary>
      /// Gets a persistent comm driver
      /// </summary>
      LORLEVEX.Comm.CommConnection CommDriver { get; }

      /// <summary>
      /// True if the connection driver is connected and ready for communication
      /// </summary>
      bool IsConnected { get; }

      /// <summary>
      /// Gets ConnectionStatus.
      /// </summary>
      ConnectionStatus ConnStatus { get; }

      /// <summary>
      /// Disconnect the driver entirely
      /// </summary>
      void Disconnect();

      /// <summary>
      /// Gets the event that indicates if the server is ready
      /// </summary>
      System.Threading.EventWaitHandle ServerReadyEvent { get; }

      /// <summary>
      /// Connect to driver by browsing for execting connection String
      /// </summary>
      /// <param name="cipPath">cip path</param>
      /// <returns>connection success true or failure false</returns>
      bool SetPathAndConnect(string cipPath);

      /// <summary>
      /// Update last sent method
      /// </summary>
      void UpdateLastSent();

      /// <summary>
      /// handler for connection closed.  Typically done to release all CCW resources.
      /// </summary>
      event System.EventHandler<System.EventArgs> ConnectionClosed;
   }
}
