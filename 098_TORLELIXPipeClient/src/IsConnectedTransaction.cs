/*
 * Request that copies the server's IsConnected flag into Connected when executed on the server.
 * The flag defaults to false.
 */
using System;

using TORLELIX.PipeBase;
using TORLELIX.PipeServer;

namespace TORLELIX.PipeClient
{
  [Serializable]
  public class IsConnectedTransaction : PipeTransaction
  {
    public Boolean Connected { get; set; }

    public IsConnectedTransaction()
    {
      Connected = false;
      }

      public override void Execute(IPipeServer server)
    {
      Connected = server.IsConnected;
    }
  }
}
