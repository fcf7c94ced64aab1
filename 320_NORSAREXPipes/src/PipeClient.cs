using System.Threading;
using SELDALOR.CCWCommsExceptions;
using SELDALOR.PipeBase;

namespace NORSAREX.Pipes
{
  /// <summary>
  /// Client of the pipe server of one device (PipeServer with the same device id).
  /// </summary>
  public class PipeClient
  {
    private readonly string pipeName_;
    private EventWaitHandle serverReadyEvent_;

    public PipeClient(int deviceId)
    {
      pipeName_ = PipeHelper.GetPipeName(deviceId);
      // When the server is not running the handle stays null and a send fails to connect.
      new PipeCommsExceptionPolicy().Process(() =>
      {
        serverReadyEvent_ = EventWaitHandle.OpenExisting(PipeHelper.GetServerReadyEventName(pipeName_));
      });
    }

    /// <summary>
    /// Sends the transaction and replaces it with the executed one. Succeeds when the general
    /// status is 0 and no error object marks the response as failed.
    /// </summary>
    public bool SendMessage(ref PipeTransaction trx)
    {
      var policy = new PipeCommsExceptionPolicy();
      PipeTransaction sent = trx;
      policy.Process(() => PipeHelper.SendPipeMessage(ref sent, pipeName_, serverReadyEvent_, Device.Interfaces.Comm.PipeConstants.ClientConnectToPipeTimeout), false);
      trx = sent;
      if (policy.HRESULT != 0)
      {
        trx.AddErrorObject(new CCWExceptionErrorObject(policy.HRESULT, "Exception Policy Error"));
      }

      return trx.GeneralStatus == 0 && (trx.ErrorObject == null || !trx.ErrorObject.ResponseFailed);
    }
  }
}
