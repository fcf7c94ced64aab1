namespace SELDALOR.Micro800.AuthenticationProtocol
{
   using TorvaZa.ConnectedComponentsWorkbench.IXL;
   using Logger;
   using PipeBase;
   using PipeClient;
   using Security;
   using System.Linq;
   using System.Reflection;
   using System.Security;

   /// <summary>
   /// Implementation of the Access password protocol.
   /// This protocol is meant to support the verification and authentication of access to the device.
   /// </summary>
   public sealed class AccessAuthenticationProtocol : NegotiatedProtocol
   {
      #region Internal Fields

      /// <summary>
      /// Logging
      /// </summary>
      private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      #endregion Internal Fields

      /// <summary>
      /// Initializes a new instance of the AccessAuthenticationProtocol class.
      /// </summary>
      /// <param name="authenticator">The authenticator hosting communications for this protocol</param>
      public AccessAuthenticationProtocol(Authenticator authenticator)
         : base(authenticator)
      {
      }

      /// <summary>
      /// NextMessage - use the current state to determine which message is next, and generate it.
      /// </summary>
      /// <returns>Fully configured message CIPMessageTransaction to be sent, or null if all done</returns>
      public override PipeTransaction NextMessage()
      {
         // Both protocols run the same two-message exchange: message 0 fetches the exchange key
         // and agrees the capability, message 1 sends the derived key, and counter 2 means done.
         logger_.DebugFormat("NextMessage: State: {0} Counter: {1:d}", State.ToString(), MessageCounter);

         if (State == ProtocolState.ReadyToSend)
         {
            switch (MessageCounter)
            {
               case 0:           // return the exchange key message, and advance to the next state
                  // State is set to ReadyToReceive before the message is returned so that
                  // NextResponse accepts exactly one reply per message sent.
                  State = ProtocolState.ReadyToReceive;
                  return GetExchangeKeyMessage();

               case 1:           // return the challenge key message, and advance to the next state
                  State = ProtocolState.ReadyToReceive;
                  return ChallengeKeyMessage();

               // Completed is reported with a null message; ExecuteProtocol checks State before it
               // looks at the message, so this null ends the run rather than counting as a missing
               // message.
               case 2:           // All done so...
                  State = ProtocolState.Completed;
                  return null;
            }
         }

         // should never get here
         State = ProtocolState.InternalError;
         return null;
      }

      /// <summary>
      /// NextResponse - generate the next protocol state based on this last CIPMessageTransaction.
      /// </summary>
      /// <param name="transaction">CIPMessageTransaction containing the results of the last message</param>
      /// <returns>Resulting protocol state</returns>
      public override ProtocolState NextResponse(PipeTransaction transaction)
      {
         logger_.DebugFormat("NextMessage: State: {0} Counter: {1:d}", State.ToString(), MessageCounter);

         // A reply that arrives in any state but ReadyToReceive, or that is not a CIP transaction,
         // is treated as an internal error and never interpreted.
         if (State == ProtocolState.ReadyToReceive)
         {
            CIPMessageTransaction r = transaction as CIPMessageTransaction;
            if (r != null)
            {
               // Only a general status of zero is parsed; every nonzero status falls through to
               // InternalError, which makes ExecuteProtocol mark the run as Failed.
               switch (r.GeneralStatus)
               {
                  case 0:          // great, interpret the response
                     logger_.DebugFormat("NextMessage: transaction succeeded.");

                     // The counter has not moved yet at this point, so it still names the message
                     // whose reply this is.
                     byte[] data = r.Data.ToArray();

                     switch (MessageCounter)
                     {
                        case 0:           // arm the next message
                           return InterpretGetExchangeKeyResponse(ref data);

                        case 1:           // arm the next message
                           return InterpretChallengeKeyResponse(ref data);
                     }
                     break;

                  default:    // uh-oh - something has gone very wrong
                     logger_.DebugFormat("NextMessage: transaction failed {0}", r.ToString());
                     break;
               }
            }
         }
         
         return ProtocolState.InternalError;
      }

      /// <summary>
      /// Create the GetExchangeKey message to be transmitted.
      /// </summary>
      /// <returns>PipeTransaction message to be transmitted</returns>
      public PipeTransaction GetExchangeKeyMessage()
      {
         logger_.DebugFormat("Creating GetExchangeKey CIP message");

         // The device is offered every capability the factory supports at once, as a bit mask, and
         // it picks one in its reply.
         ushort mask = Authenticator.CapabilityMask;
         return IXLConfigMessageTransactions.GetExchangeKeyPacket(mask);
      }

      /// <summary>
      /// Create the ChallengeKey message to be transmitted.
      /// </summary>
      /// <returns>PipeTransaction message to be transmitted</returns>
      public PipeTransaction ChallengeKeyMessage()
      {
         logger_.DebugFormat("Creating ChallengeKey CIP message");

         // KeyGenerator is only set once the exchange key reply has been parsed, so this message
         // must follow message 0 and never come before it.
         Micro800Authentication kg = Authenticator.KeyGenerator;
         byte[] keyData = this.CreateChallengeKey(kg);

         // The owner ID goes out with the challenge, so it must be set by the Authenticator's
         // Initialize before the protocol runs.
         return IXLConfigMessageTransactions.ChallengeKeyPacket((ushort)AuthenticationProtocol.Authenticator.LevelOfService, (byte)kg.KeySize, keyData, Authenticator.OwnerID);
      }

      /// <summary>
      /// Interpret the response to the message to read the exchange key and set it on the authenticator.
      /// </summary>
      /// <param name="data">Response bytes for the exchange key</param>
      /// <returns>Resulting protocol state</returns>
      public ProtocolState InterpretGetExchangeKeyResponse(ref byte[] data)
      {
         ushort capability;
         byte keySize;
         byte[] keyData;

         IXLConfigMessageTransactions.ParseGetExchangeKeyReplyPacket(ref data, out capability, out keySize, out keyData);

         // Setting Capability also picks the key generator from the factory, and the challenge key
         // message depends on that generator.
         Authenticator.Capability = (Micro800CryptographicCapability)capability;
         Authenticator.ExchangeKey = keyData;

         logger_.DebugFormat("GetExchangeKeyResponse: {0}", Authenticator.Capability.ToString());

         // The exchange key and capability must be stored before this call, because it moves the
         // protocol on to the next message.
         return MessageReceivedSuccessfully();
      }

      /// <summary>
      /// Interpret the response to the challenge key message.
      /// At the moment there are no bytes to set.
      /// </summary>
      /// <param name="data">Response bytes for the challenge key</param>
      /// <returns>Resulting protocol state</returns>
      public ProtocolState InterpretChallengeKeyResponse(ref byte[] data)
      {
         // The reply body is ignored; a zero general status alone counts as acceptance of the
         // challenge.
         return MessageReceivedSuccessfully();
      }
   }
}
