using System;
using SELDALOR.PipeBase;
using SELDALOR.Micro800.Security;

using TorvaZa.ConnectedComponentsWorkbench.IXL;

namespace SELDALOR.Micro800.AuthenticationProtocol
{
  public enum Operation
  {
    NoOp,
    AccessDevice,
    SetPassword,
    ChangePassword,
    ClearPassword
  }

  public enum ProtocolState
  {
    NoState,
    ReadyToSend,
    ReadyToReceive,
    Completed,
    Failed,
    InternalError
  }

  public enum TrafficControl
  {
    NoState,
    Continue,
    Stop,
    Failed,
    InternalError,
    ImproperInitialization
  }

  public enum ProtocolError
  {
    NoError,
    Disonnected,
    GeneralStatusError,
    ExtendedStatusError,
    UnknownError
  }

  public abstract class NegotiatedProtocol : IDisposable
  {
    public ProtocolState State { get; protected set; }
    public ProtocolError Error { get; protected set; }
    public Authenticator Authenticator { get; private set; }
    public int MessageCounter { get; protected set; }

    public NegotiatedProtocol(Authenticator authenticator) {
      this.Authenticator = authenticator;
    }

    public abstract PipeTransaction NextMessage();
    public abstract ProtocolState NextResponse(PipeTransaction transaction);

    /// <summary>
    /// With no Authenticator, State, Error and MessageCounter stay as they were. The protocol is
    /// not made ready to send.
    /// </summary>
    public virtual void Initialize() {
      if (this.Authenticator != null) {
        this.State = ProtocolState.ReadyToSend;
        this.Error = ProtocolError.NoError;
        this.MessageCounter = 0;
      }
    }

    /// <summary>
    /// Counts one more completed exchange step and returns to ReadyToSend so the next message can
    /// be built.
    /// </summary>
    protected ProtocolState MessageReceivedSuccessfully() {
      ++this.MessageCounter;
      this.State = ProtocolState.ReadyToSend;
      return this.State;
    }

    bool disposed_ = false;
    public virtual void Dispose() {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
    void Dispose(bool disposing) {
      if (!this.disposed_) {
        // Disposing only drops the Authenticator reference. A second call does nothing.
        if (disposing) {
          Authenticator = null;
          this.disposed_ = true;
        }
      }
    }
  }

  public static class NegotiatedProtocolExtensions
  {
    /// <summary>
    /// Authenticator must be non-null, which no longer holds after Dispose. Its ExchangeKey must
    /// already come from the exchange-key reply.
    /// </summary>
    public static byte[] CreateChallengeKey(this NegotiatedProtocol protocol, Micro800Authentication keyGenerator) {
      byte[] challengeKey;

      // The key source depends on the device's keyed state. A device without a password answers to
      // the default pass key; a protected one to the pass key of its password and target ID.
      var keyedState = protocol.Authenticator.KeyedState;
      switch (keyedState) {
        case IXLConfigStandard.KeyedState.Idle_Unprotected:
        case IXLConfigStandard.KeyedState.Active_Unprotected:
          // Challenge key from the default pass key
          challengeKey = keyGenerator.GetChallengeKey(keyGenerator.DefaultPassKey, protocol.Authenticator.ExchangeKey);
          break;
        case IXLConfigStandard.KeyedState.Idle_Protected:
        case IXLConfigStandard.KeyedState.Active_Verified:
          // Challenge key from the password and the target ID
          using (var targetID = keyGenerator.GetTargetID(protocol.Authenticator.TargetID)) {
            var passKey = keyGenerator.GetPassKey(protocol.Authenticator.Password, targetID);
            challengeKey = keyGenerator.GetChallengeKey(passKey, protocol.Authenticator.ExchangeKey);
          }
          break;
        default:
          // Any other keyed state has no key derivation defined, so calling this there fails.
          throw new InvalidOperationException();
      }

      return challengeKey;
    }
  }
}
