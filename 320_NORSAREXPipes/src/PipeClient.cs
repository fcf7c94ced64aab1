using System.Threading;
using SELDALOR.CCWCommsExceptions;
using SELDALOR.PipeBase;
using SELDALOR.PipeClient;

namespace NORSAREX.Pipes
{
  /// <summary>
  /// Client of the pipe server of one device (PipeServer with the same device id).
  /// </summary>
  public class PipeClient
  {
    private readonly string pipeName_;
    private EventWaitHandle serverReadyEvent_;
    private CCWErrorObject errorObject_;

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
      if (trx.ErrorObject != null)
      {
        errorObject_ = trx.ErrorObject;
      }

      return trx.GeneralStatus == 0 && (trx.ErrorObject == null || !trx.ErrorObject.ResponseFailed);
    }

    /// <summary>
    /// Has the server connect to the device at the path, then sends the device one message (its
    /// identity status): a connection that the device never answers counts as failed.
    /// </summary>
    public bool SetCIPPathAndSendMsg(string cipPath)
    {
      errorObject_ = null;
      PipeTransaction trx = new SetCIPPathTransaction(cipPath, null);
      if (!SendMessage(ref trx))
      {
        return false;
      }
      trx = CIPMessageTransaction.GeneralStatusTransaction;
      return SendMessage(ref trx);
    }

    public void Disconnect()
    {
      PipeTransaction trx = new DisconnectTransaction();
      SendMessage(ref trx);
    }

    /// <summary>Whether the server holds an established connection to the device.</summary>
    public bool CheckConnectedStatusForPipeServer()
    {
      PipeTransaction trx = new IsConnectedTransaction();
      return SendMessage(ref trx) && ((IsConnectedTransaction)trx).Connected;
    }

    /// <summary>False once a message of this client came back as not connected.</summary>
    public bool CheckConnectedStatusFromErrorObject()
    {
      return errorObject_ == null || errorObject_.IsConnected();
    }
  }
}
