using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using NORSAREX.Device.Interfaces.Comm;
using SELDALOR.PipeBase;
using SELDALOR.PipeClient;
using LORLEVEX.Utilities.Message;
using IXLStandard = TorvaZa.ConnectedComponentsWorkbench.IXL.IXLStandard;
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
        formatter.Binder = new TransactionBinder();
        formatter.Serialize(pipe, trx);
        WaitForPipeDrain(pipe);
        trx = (PipeTransaction)formatter.Deserialize(pipe);
      }
    }

    /// <summary>
    /// Binds only what the pipe's two ends write: the transactions of the pipe base, the pipe
    /// client and this assembly, the error objects they carry, and their lists and enums. Any other
    /// type stops the read.
    /// </summary>
    internal sealed class TransactionBinder : SerializationBinder
    {
      private static readonly Type[] Types =
      {
        typeof(PipeTransaction), typeof(CIPMessageTransaction), typeof(PipeMultiTransaction), typeof(EmptyTransaction),
        typeof(ConnectionStatusTransaction), typeof(ControllerModeTransaction), typeof(DisconnectTransaction),
        typeof(GetCIPPathTransaction), typeof(IsConnectedTransaction), typeof(IXLMessageTransaction),
        typeof(SetCIPPathTransaction), typeof(StopServerTransaction),
        typeof(CCWErrorObject), typeof(CCWCipErrorObject), typeof(CCWRSLinxErrorObject), typeof(CCWExceptionErrorObject),
        typeof(CCWIXLErrorObject), typeof(CCWNamedPipeErrorObject),
        typeof(ConnectionStatus), typeof(IXLStandard.ControllerOperatingState),
        typeof(List<uint>), typeof(List<byte>), typeof(List<PipeTransaction>)
      };

      public override Type BindToType(string assemblyName, string typeName)
      {
        foreach (Type type in Types)
        {
          if (type.FullName == typeName)
            return type;
        }
        throw new SerializationException("Unexpected type in pipe message: " + typeName);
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
