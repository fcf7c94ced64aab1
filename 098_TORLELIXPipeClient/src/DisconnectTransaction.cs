/*
 * Request with no data whose server-side Execute tells the pipe server to disconnect.
 */
using System;

using TORLELIX.PipeBase;
using TORLELIX.PipeServer;

namespace TORLELIX.PipeClient
{
  [Serializable]
  public class DisconnectTransaction : PipeTransaction
  {
    public DisconnectTransaction() : base() 
    {
    }

    public override void Execute(IPipeServer server)
    {
      Logger.Debug("Disconnect");
      server.Disconnect();
    }
  }
}
