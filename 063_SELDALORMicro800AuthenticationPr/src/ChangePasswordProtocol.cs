namespace SELDALOR.Micro800.AuthenticationProtocol
{
   using TorvaZa.ConnectedComponentsWorkbench.IXL;
   using Logger;
   using PipeBase;
   using PipeClient;
   using Security;
   using System.Reflection;

   /// <summary>
   /// The setting, changing and clearing of password on compatible devices.
   /// </summary>
   public sealed class ChangePasswordProtocol : NegotiatedProtocol
   {
      #region Private Fields

      /// <summary>
      /// Needed for getting the key during change password and clear password messages, so we can create the encrypting
      /// hash
      /// </summary>
      private Micro800CryptographicCapability _hashAlgorithm;

      #endregion Private Fields

      #region Internal Fields

      /// <summary>
      /// Logging
      /// </summary>
      private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      #endregion Internal Fields

      #region Public Constructors

      /// <summary>
      /// Initializes a new instance of the ChangePasswordProtocol class.
      /// </summary>
      /// <param name="authenticator">The authenticator hosting communications for this protocol</param>
      /// <param name="hashAlgorithm">The hash algorithm to use in password encryption</param>
      public ChangePasswordProtocol(Authenticator authenticator, Micro800CryptographicCapability hashAlgorithm)
         : base(authenticator)
      {
         // This value serves as the single capability offered to the device, where access
         // authentication offers the whole factory mask.
         _hashAlgorithm = hashAlgorithm;
      }

      #endregion Public Constructors

      #region Public Methods

      /// <summary>
      /// NextMessage - use the current state to determine which message is next, and generate it.
      /// </summary>
      /// <returns>Fully configured message CIPMessageTransaction to be sent, or null if all done</returns>
      public override PipeTransaction NextMessage()
      {
         // The steps follow AccessAuthenticationProtocol, with a change key message sent at
         // counter 1 in place of the challenge.
         logger_.DebugFormat("NextMessage: State: {0} Counter: {1:d}", State.ToString(), MessageCounter);

         if (State == ProtocolState.ReadyToSend)
         {
            switch (MessageCounter)
            {
               case 0:           // return the exchange key message, and advance to the next state
                  State = ProtocolState.ReadyToReceive;
                  return GetExchangeKeyMessage();

               case 1:           // return the change key message, and advance to the next state
                  State = ProtocolState.ReadyToReceive;
                  return ChangeKeyMessage();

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

         if (State == ProtocolState.ReadyToReceive)
         {
            CIPMessageTransaction r = transaction as CIPMessageTransaction;
            if (r != null)
            {
               switch (r.GeneralStatus)
               {
                  case 0:          // great, interpret the response
                     logger_.DebugFormat("NextMessage: transaction succeeded.");

                     byte[] data = r.Data.ToArray();

                     switch (MessageCounter)
                     {
                        case 0:           // arm the next message
                           // The capability the device returns here picks the key generator that
                           // CreatePassKey uses, and it may differ from the algorithm that was
                           // requested.
                           return InterpretGetExchangeKeyResponse(ref data);

                        case 1:           // arm the next message
                           return InterpretChangeKeyResponse(ref data);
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

         // Casting the single algorithm to a mask means only that one capability bit is offered to
         // the device.
         ushort mask = (ushort)_hashAlgorithm;
         return IXLConfigMessageTransactions.GetExchangeKeyPacket(mask);
      }

      /// <summary>
      /// Create the ChangeKey message to be transmitted.
      /// </summary>
      /// <returns>PipeTransaction message to be transmitted</returns>
      public PipeTransaction ChangeKeyMessage()
      {
         logger_.DebugFormat("Creating ChangeKey CIP message");

         Micro800Authentication kg = Authenticator.KeyGenerator;
         // The challenge key and the pass key are both built from the generator chosen in the
         // exchange key reply, so this must run after that reply.
         byte[] keyData = this.CreateChallengeKey(kg);

         // CreatePassKey returns null for AccessDevice, so this packet only makes sense for the
         // set, change and clear operations.
         return IXLConfigMessageTransactions.ChangeKeyPacket((ushort)AuthenticationProtocol.Authenticator.LevelOfService, (byte)kg.KeySize, keyData, CreatePassKey(kg));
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

         Authenticator.Capability = (Micro800CryptographicCapability)capability;
         Authenticator.ExchangeKey = keyData;

         logger_.DebugFormat("GetExchangeKeyResponse: {0}", Authenticator.Capability.ToString());

         return MessageReceivedSuccessfully();
      }

      /// <summary>
      /// Interpret the response to the change key message.
      /// At the moment there are no bytes to set.
      /// </summary>
      /// <param name="data">Response bytes for the change key</param>
      /// <returns>Resulting protocol state</returns>
      public ProtocolState InterpretChangeKeyResponse(ref byte[] data)
      {
         // The reply body is ignored; a zero general status alone means the device accepted the
         // change.
         return MessageReceivedSuccessfully();
      }

      #endregion Public Methods

      #region Private Methods

      /// <summary>
      /// Custom encryption for setting, changing and clearing the device password. The pass keys are derived
      /// from the passwords and the target device id, and the new pass key is encrypted with the current
      /// (or default) pass key so that it is safe to transmit.
      /// </summary>
      /// <param name="keyGenerator">The correct FIPS compliant algorithm for encoding passkeys</param>
      /// <returns>The encrypted pass key, or null for any other operation</returns>
      private byte[] CreatePassKey(Micro800Authentication keyGenerator)
      {
         switch (Authenticator.Operation)
         {
            case Operation.SetPassword:
               // The target ID is turned into a SecureString and disposed once the pass keys have
               // been built from it.
               using (System.Security.SecureString targetID = keyGenerator.GetTargetID(Authenticator.TargetID))
               {
                  byte[] newPassKey = keyGenerator.GetPassKey(Authenticator.NewPassword, targetID);
                  // Setting a password encrypts the new pass key with the default pass key, since
                  // an unkeyed device has no current one.
                  return keyGenerator.EncryptSafeToTransmitKey(newPassKey, keyGenerator.DefaultPassKey);
               }

            case Operation.ChangePassword:
               using (System.Security.SecureString targetID = keyGenerator.GetTargetID(Authenticator.TargetID))
               {
                  byte[] newPassKey = keyGenerator.GetPassKey(Authenticator.NewPassword, targetID);
                  byte[] currentPassKey = keyGenerator.GetPassKey(Authenticator.Password, targetID);
                  // Changing a password encrypts the new pass key with the current one, so a wrong
                  // old password gives a key the device cannot decrypt.
                  return keyGenerator.EncryptSafeToTransmitKey(newPassKey, currentPassKey);
               }

            case Operation.ClearPassword:
               using (System.Security.SecureString targetID = keyGenerator.GetTargetID(Authenticator.TargetID))
               {
                  byte[] currentPassKey = keyGenerator.GetPassKey(Authenticator.Password, targetID);
                  // Clearing sends the default pass key encrypted with the current one, which
                  // returns the device to the default.
                  return keyGenerator.EncryptSafeToTransmitKey(keyGenerator.DefaultPassKey, currentPassKey);
               }
         }

         return null;
      }

      #endregion Private Methods
   }
}
