/*
 * Request that asks the server to set a connection path and connect. If that fails, it adds an
 * error object, with code 0xFFFFFFFF and the path in the message, which the client reads from the
 * returned transaction.
 */
using System;

using TORLELIX.PipeBase;
using TORLELIX.PipeServer;

namespace TORLELIX.PipeClient
{
  [Serializable ]
  public class SetCIPPathTransaction : PipeTransaction
  {
    public String CIPPath { get; set; }
    /// <summary>
    /// Leaves CIPPath null.
    /// </summary>
    public SetCIPPathTransaction() : base()
    {
    }
    
    public SetCIPPathTransaction(String cipPath) : base()
    {
      CIPPath = cipPath;
    }

    public override void Execute(IPipeServer server )
    {
      Logger.Debug("SetPath: " + CIPPath);
      if( false == server.SetPathAndConnect(CIPPath) )
      {
        AddErrorObject(0xFFFFFFFFL, "Unable to connect to " + CIPPath);
      }
    }

    public override string ToString()
    {
      return String.Format("SetCipPath: {0}", CIPPath);
    }
  }
}
