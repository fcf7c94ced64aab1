/*
 * Request that reads the connection path on the server side. It returns an empty string when the
 * server has no communication driver.
 */
using System;

using TORLELIX.PipeBase;
using TORLELIX.PipeServer;

namespace TORLELIX.PipeClient
{
  [Serializable]
  public class GetCIPPathTransaction : PipeTransaction
  {
    public String CIPPath { get; private set; }
    public GetCIPPathTransaction() : base()
    {
    }

    public override void Execute(IPipeServer server )
    {
      CIPPath = server.CommDriver != null ? server.CommDriver.ConnectionPath : "";
      Logger.Debug("GetPath: " + CIPPath);
    }

    public override string ToString()
    {
      // Used to describe the request, for example in logs.
      return String.Format("GetCipPath: {0}", CIPPath);
    }
  }
}
