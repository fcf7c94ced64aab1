/*
 * Defines a transaction whose Execute does nothing, so the server runs it and returns it
 * unchanged.
 */
namespace TORLELIX.PipeServer
{ 
  using System;
  using System.Diagnostics;
  using TORLELIX.PipeBase;
  using TORLELIX.Logger;

  [Serializable]
  public class EmptyTransaction : PipeTransaction 
  {
    static GSRLogger logger_;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    static GSRLogger Logger
    {
      get
      {
        if (logger_ == null)
          logger_ = GSRLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        return logger_;
      }
    }

    public EmptyTransaction()
      : base()
    {
    }

    /// <summary>
    /// No-op: during shutdown Server sends one of these to its own pipe only to release the blocked
    /// WaitForConnection.
    /// </summary>
    public override void Execute(IPipeServer server) 
    {      
    }
  }
}
