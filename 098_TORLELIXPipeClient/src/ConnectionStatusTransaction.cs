/*
 * Request that asks the pipe server for its connection status. When it runs on the server, Execute
 * copies the server's ConnStatus into the transaction for the client to read.
 */
using System;

using TORLELIX.PipeBase;
using TORLELIX.PipeServer;
using LORLEVEX.Utilities.Message;

namespace TORLELIX.PipeClient
{
  [Serializable]
  public class ConnectionStatusTransaction : PipeTransaction
  {
    public ConnectionStatus ConnectionStatus { get; private set; }

    public ConnectionStatusTransaction(): base() 
    {
      // Disconnected is the default reported if Execute never runs.
      ConnectionStatus = ConnectionStatus.Disconnected;
    }
    
    public override void Execute(IPipeServer server)
    {
      Logger.Debug("ConnectionStatusTransaction" + server.ConnStatus);
      ConnectionStatus = server.ConnStatus;
    }    
  }
}
