using System;
using System.IO.Pipes;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using NORSAREX.Device.Interfaces.Comm;
using SELDALOR.PipeBase;
using PipeConstants = NORSAREX.Device.Interfaces.Comm.PipeConstants;

namespace NORSAREX.Pipes
{
  /// <summary>
  /// Names of the pipe and ready event of a device's pipe server, and the client side of one
  /// pipe exchange: the transaction goes to the server and comes back executed.
  /// </summary>
  public static class PipeHelper
  {
    public static string GetPipeName(int deviceId)
    {
      return "NORSAREX.Pipe." + deviceId;
    }

    public static string GetServerReadyEventName(string pipeName)
    {
      return pipeName + PipeConstants.ServerReady;
    }

    /// <summary>
    /// Sends the transaction and replaces it with the server's answer. When the server does not
    /// signal ready in time, the transaction comes back unsent with a client-timeout error.
    /// </summary>
    public static void SendPipeMessage(ref PipeTransaction trx, string pipeName, EventWaitHandle serverReadyEvent, int connectionTimeout)
    {
      using (var pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut))
      {
        pipe.Connect(connectionTimeout);
        if (serverReadyEvent != null && !serverReadyEvent.WaitOne(PipeConstants.ServerWaitForReadyEvent))
        {
          trx.AddErrorObject(new CCWNamedPipeErrorObject((long)PipeError.ClientTimeout, "NamedPipe Client ServerReady Timeout"));
          return;
        }

        var formatter = new BinaryFormatter();
        formatter.Serialize(pipe, trx);
        WaitForPipeDrain(pipe);
        trx = (PipeTransaction)formatter.Deserialize(pipe);
      }
    }

    /// <summary>
    /// Mono's pipes on Unix cannot drain (written bytes stay readable after the writer closes).
    /// </summary>
    internal static void WaitForPipeDrain(PipeStream pipe)
    {
      if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        pipe.WaitForPipeDrain();
    }
  }
}
