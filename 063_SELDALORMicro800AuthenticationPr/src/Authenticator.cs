namespace SELDALOR.Micro800.AuthenticationProtocol
{
   using TorvaZa.ConnectedComponentsWorkbench.IXL;
   using Logger;
   using PipeBase;
   using PipeClient;
   using Security;
   using System;
   using System.Linq;
   using System.Reflection;
   using System.Security;

   /// <summary>
   /// Device agnostic device authenticator manager. Runs authentication protocol and reports success or failure.
   /// </summary>
   public sealed class Authenticator : IDisposable
   {
      #region Public Fields

      /// <summary>
      /// Authentication factory version - in the future this could be parameterized, but at the moment it's defined to version 1.0.
      /// </summary>
      public static Micro800AuthenticationFactoryVersion Version
      {
         get { return Micro800AuthenticationFactoryVersion.Version10; }
      }

      /// <summary>
      /// The service index at which we can request password or access actions.
      /// </summary>
      public static IXLConfigStandard.AuthenticationLevelOfService LevelOfService
      {
         get { return IXLConfigStandard.AuthenticationLevelOfService.AccessLock; }
      }

      #endregion Public Fields

      #region Private Fields

      /// <summary>
      /// A new password to establish in the authenticator if a change or set password operation is in progress.
      /// </summary>
      private SecureString newPassword_ = null;

      /// <summary>
      /// A password to establish in a device in the case of set or clear password operations, or to set up
      /// access in the case of a verified access attempt
      /// </summary>
      private SecureString password_ = null;

      /// <summary>
      /// Disposal flag
      /// </summary>
      private bool disposed_ = false;

      #endregion Private Fields

      #region Internal Fields

      /// <summary>
      /// Logging
      /// </summary>
      private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      #endregion Internal Fields

      #region Public Constructors

      /// <summary>
      /// Create an Authenticator. The caller is expected to supply a CIP client or interface so
      /// that the Authenticator can send and receive messages to complete this negotiation
      /// protocol.
      /// </summary>
      /// <param name="client">The communications client to use to talk to the device</param>
      public Authenticator(Client client)
      {
         // No Client means no messages can be sent, so the constructor throws rather than building
         // an authenticator that cannot work.
         if (client == null) throw new ArgumentNullException(); // client is required for normal operation

         Client = client;
         // The factory is chosen by the fixed Version, and it drives both the capability mask that
         // is offered and the key generator that is picked.
         Factory = Micro800AuthenticationFactoryFactory.GetAuthenticationFactory(Authenticator.Version);
         AuthenticationErrorObject = null;
      }

      #endregion Public Constructors

      #region Public Initializers

      /// <summary>
      /// Set up the Authenticator for unverified access to an unkeyed device.
      /// </summary>
      /// <param name="keyedState">The keyed state of the device</param>
      /// <param name="ownerID">ID of the owner of this device</param>
      public void Initialize(IXLConfigStandard.KeyedState keyedState, string ownerID)
      {
         // Only Idle_Unprotected is accepted here; Active_Unprotected and every other state leave TrafficControl
         // at ImproperInitialization, so ExecuteProtocol sends nothing and returns false.
         if (keyedState == IXLConfigStandard.KeyedState.Idle_Unprotected)
         {
            ServiceIndex = IXLConfigStandard.AuthenticationLevelOfService.AccessLock;
            Operation = Operation.AccessDevice;
            KeyedState = keyedState;
            OwnerID = ownerID;
            Protocol = new AccessAuthenticationProtocol(this);
            // StartProtocol must run last, after every field the protocol reads has been set,
            // because it resets the protocol and enables the send loop.
            StartProtocol();
            return;
         }

         // TrafficControl has no other setter in this path, so any value other than Continue stops
         // the loop before it starts.
         TrafficControl = TrafficControl.ImproperInitialization;
      }

      /// <summary>
      /// Set up the Authenticator for verified access to a keyed device. Devices in any other state
      /// fall back to unverified access.
      /// </summary>
      /// <param name="keyedState">The keyed state of the device</param>
      /// <param name="ownerID">ID of the owner of this device</param>
      /// <param name="targetID">Target ID of the device</param>
      /// <param name="password">Password of the device</param>
      public void Initialize(IXLConfigStandard.KeyedState keyedState, string ownerID, string targetID, SecureString password)
      {
         // A keyed state other than Idle_Protected falls through to the unverified overload, which drops
         // the password and target ID; the password is then never stored or disposed here.
         if (keyedState == IXLConfigStandard.KeyedState.Idle_Protected)
         {
            ServiceIndex = IXLConfigStandard.AuthenticationLevelOfService.AccessLock;
            Operation = Operation.AccessDevice;
            KeyedState = keyedState;
            OwnerID = ownerID;
            // The Password setter disposes any earlier SecureString, so the caller's instance is
            // owned by this Authenticator from now on and is disposed in Dispose.
            Password = password;
            TargetID = targetID;
            Protocol = new AccessAuthenticationProtocol(this);
            StartProtocol();
            return;
         }

         Initialize(keyedState, ownerID);
      }

      /// <summary>
      /// Set up the Authenticator to set a password on an unkeyed device.
      /// </summary>
      /// <param name="keyedState">The keyed state of the device</param>
      /// <param name="ownerID">ID of the owner of this device</param>
      /// <param name="targetID">Target ID of the device</param>
      /// <param name="newPassword">Password to set on the device</param>
      /// <param name="hashAlgorithm">The hash algorithm to use in password encryption</param>
      public void InitializeSetPassword(IXLConfigStandard.KeyedState keyedState, string ownerID, string targetID, SecureString newPassword, Micro800CryptographicCapability hashAlgorithm)
      {
         // Setting a password is allowed from either unkeyed state; a keyed device is rejected
         // without sending any message.
         if (keyedState == IXLConfigStandard.KeyedState.Idle_Unprotected || keyedState == IXLConfigStandard.KeyedState.Active_Unprotected)
         {
            ServiceIndex = IXLConfigStandard.AuthenticationLevelOfService.AccessLock;
            Operation = Operation.SetPassword;
            KeyedState = keyedState;
            OwnerID = ownerID;
            // NewPassword takes ownership of the caller's SecureString, which is disposed when
            // this Authenticator is disposed.
            NewPassword = newPassword;
            TargetID = targetID;
            // The hash algorithm, not the factory mask, becomes the capability offered in the
            // exchange key request for password operations.
            Protocol = new ChangePasswordProtocol(this, hashAlgorithm);
            StartProtocol();
            return;
         }

         TrafficControl = TrafficControl.ImproperInitialization;
      }

      /// <summary>
      /// Set up the Authenticator to change the password of a keyed device.
      /// </summary>
      /// <param name="keyedState">The keyed state of the device</param>
      /// <param name="ownerID">ID of the owner of this device</param>
      /// <param name="targetID">Target ID of the device</param>
      /// <param name="password">Current password of the device</param>
      /// <param name="newPassword">New password to set on the device</param>
      /// <param name="hashAlgorithm">The hash algorithm to use in password encryption</param>
      public void InitializeChangePassword(IXLConfigStandard.KeyedState keyedState, string ownerID, string targetID, SecureString password, SecureString newPassword, Micro800CryptographicCapability hashAlgorithm)
      {
         // Change and clear both need the device's current password, so only the keyed states are
         // accepted.
         if (keyedState == IXLConfigStandard.KeyedState.Idle_Protected || keyedState == IXLConfigStandard.KeyedState.Active_Verified)
         {
            ServiceIndex = IXLConfigStandard.AuthenticationLevelOfService.AccessLock;
            Operation = Operation.ChangePassword;
            KeyedState = keyedState;
            OwnerID = ownerID;
            Password = password;
            NewPassword = newPassword;
            TargetID = targetID;
            Protocol = new ChangePasswordProtocol(this, hashAlgorithm);
            StartProtocol();
            return;
         }

         TrafficControl = TrafficControl.ImproperInitialization;
      }

      /// <summary>
      /// Set up the Authenticator to clear the password of a keyed device.
      /// </summary>
      /// <param name="keyedState">The keyed state of the device</param>
      /// <param name="ownerID">ID of the owner of this device</param>
      /// <param name="targetID">Target ID of the device</param>
      /// <param name="oldPassword">Current password of the device</param>
      /// <param name="hashAlgorithm">The hash algorithm to use in password encryption</param>
      public void InitializeClearPassword(IXLConfigStandard.KeyedState keyedState, string ownerID, string targetID, SecureString oldPassword, Micro800CryptographicCapability hashAlgorithm)
      {
         if (keyedState == IXLConfigStandard.KeyedState.Idle_Protected || keyedState == IXLConfigStandard.KeyedState.Active_Verified)
         {
            ServiceIndex = IXLConfigStandard.AuthenticationLevelOfService.AccessLock;
            Operation = Operation.ClearPassword;
            KeyedState = keyedState;
            OwnerID = ownerID;
            // The old password goes into Password, which is where ChangePasswordProtocol reads the
            // current pass key from.
            Password = oldPassword;
            TargetID = targetID;
            Protocol = new ChangePasswordProtocol(this, hashAlgorithm);
            StartProtocol();
            return;
         }

         TrafficControl = TrafficControl.ImproperInitialization;
      }

      #endregion Public Initializers

      #region Public Properties

      /// <summary>
      /// Operation for this protocol instance.
      /// </summary>
      public Operation Operation { get; private set; }

      /// <summary>
      /// Each authentication object has two exchanges associated with it and
      /// this is the index of the service index the object implements.
      /// </summary>
      public IXLConfigStandard.AuthenticationLevelOfService ServiceIndex { get; private set; }

      /// <summary>
      /// The keyed state of the device at the start of the operation
      /// </summary>
      public IXLConfigStandard.KeyedState KeyedState { get; private set; }

      /// <summary>
      /// ID of the owner of this device, always required
      /// </summary>
      public string OwnerID { get; private set; }

      /// <summary>
      /// If protocol execution fails an error object will be available to report what
      /// went wrong with communications or the device interface.
      /// </summary>
      public AuthenticationErrorObject AuthenticationErrorObject { get; private set; }

      /// <summary>
      /// A new password to establish in the authenticator if a change or set password operation is in progress.
      /// Disposed when clean-up occurs.
      /// </summary>
      public SecureString NewPassword
      {
         get { return newPassword_; }
         // The previous value is disposed before it is replaced, so a SecureString must not be
         // assigned here while another owner still uses it.
         private set { if (newPassword_ != null) newPassword_.Dispose(); newPassword_ = value; }
      }

      /// <summary>
      /// A password to establish in a device in the case of set or clear password operations, or to set up
      /// access in the case of a verified access attempt.
      /// Disposed when clean-up occurs.
      /// </summary>
      public SecureString Password
      {
         get { return password_; }
         private set { if (password_ != null) password_.Dispose(); password_ = value; }
      }

      /// <summary>
      /// The Micro800 Target ID of the target device of a verified connection request
      /// </summary>
      public string TargetID { get; private set; }

      #endregion Public Properties

      #region Internal Properties

      /// <summary>
      /// The traffic control flag decides whether an Authenticator should send another message to the device,
      /// or whether the negotiated protocol is completed. The Authenticator controls it's own continuation,
      /// as opposed to the Authentication Protocol so that protocols and control can be isolated.
      /// </summary>
      internal TrafficControl TrafficControl { get; private set; }

      /// <summary>
      /// An intermediate object that can handle request and replies like a normal pipe client. In other words,
      /// this could be an extension of Client, or a CIP client. Or, it could be completely different as long as
      /// it provides the necessary services of a messaging client.
      /// </summary>
      internal Client Client { get; private set; }

      /// <summary>
      /// The Protocol that we will execute
      /// </summary>
      internal NegotiatedProtocol Protocol { get; private set; }

      /// <summary>
      /// The authentication factory appropriate to this version of the firmware.
      /// </summary>
      internal Micro800AuthenticationFactory Factory { get; private set; }

      /// <summary>
      /// The ruling key generator type for this device. Once established, this value sets the negotiation
      /// path for calculating security correspondences.
      /// </summary>
      internal Micro800Authentication KeyGenerator { get; private set; }

      /// <summary>
      /// The exchange key returned by the device. Get and Set allowed.
      /// </summary>
      internal byte[] ExchangeKey { get; set; }

      /// <summary>
      /// The capability mask, fetched from the Authentication factory.
      /// </summary>
      internal ushort CapabilityMask
      {
         get
         {
            // Every capability bit in the factory list is ORed into one mask; with an empty list
            // the seed leaves the mask at 0.
            return Factory.CapabilityList.Aggregate((ushort)0, (mask, cap) => mask |= (ushort)cap);
         }
      }

      /// <summary>
      /// Capability property; setting it selects the matching key generator from the authentication factory.
      /// </summary>
      internal Micro800CryptographicCapability Capability
      {
         get
         {
            // Before the exchange key reply, or when the factory has no generator for the
            // capability, this reads as None.
            return KeyGenerator != null ? KeyGenerator.Capability : Micro800CryptographicCapability.None;
         }

         set
         {
            // The factory lookup replaces KeyGenerator; a capability the factory cannot serve
            // leaves the later key messages without a generator.
            KeyGenerator = Factory.GetAuthenticationObject(value);
         }
      }

      #endregion Internal Properties

      #region Public Methods

      /// <summary>
      /// Execute the authentication protocol.
      /// </summary>
      /// <returns>True if everything worked and we're authenticated</returns>
      public bool ExecuteProtocol()
      {
         logger_.DebugFormat("Authenticator - starting protocol execution");

         // The loop runs only while Continue holds, which only StartProtocol sets, so an
         // authenticator that was never properly initialized returns false at once.
         while (TrafficControl == TrafficControl.Continue)
         {
            PipeTransaction pt = Protocol.NextMessage();
            // State is checked before the message because the final NextMessage call returns null
            // and also sets Completed.
            if (Protocol.State == ProtocolState.Completed)
            {
               TrafficControl = TrafficControl.Stop;
               logger_.DebugFormat("Authenticator - protocol stopped");

               break;
            }
            else if (pt != null)
            {
               logger_.DebugFormat("Authenticator - sending message: count {0:d}", Protocol.MessageCounter);
               // SendMessage takes the transaction by ref and fills in its reply or its
               // ErrorObject, which the following lines read.
               if (Client.SendMessage(ref pt))
               {
                  logger_.DebugFormat("Authenticator - receiving message: count {0:d}", Protocol.MessageCounter);
                  // Only Completed and ReadyToSend keep the run healthy; any other state,
                  // including ReadyToReceive, ends it as Failed.
                  switch (Protocol.NextResponse(pt))
                  {
                     case ProtocolState.Completed:
                        TrafficControl = TrafficControl.Stop;
                        logger_.DebugFormat("Authenticator - protocol stopped");
                        break;

                     case ProtocolState.ReadyToSend:
                        logger_.DebugFormat("Authenticator - protocol continues");
                        break;

                     // Failures at this point leave AuthenticationErrorObject null, so callers see
                     // no error object even though the protocol failed.
                     default:
                        logger_.DebugFormat("Authenticator - indeterminate response failure: last message {0}", pt.ToString());
                        TrafficControl = TrafficControl.Failed;
                        break;
                  }
               }
               else
               {
                  logger_.DebugFormat("Authenticator - message send failed: last message {0}", pt.ToString());

                  // An error object is built only when the send itself fails; device rejections
                  // handled above do not produce one.
                  AuthenticationErrorObject = AuthenticationErrorObject.CreateFromCCWErrorObject(pt.ErrorObject);
                  TrafficControl = TrafficControl.Failed;
               }
            }
            else
            {
               logger_.DebugFormat("Authenticator - internal error: no message to send");
               TrafficControl = TrafficControl.InternalError;
            }
         }

         logger_.DebugFormat("Authenticator - protocol execution ended: final state: {0}", TrafficControl.ToString());
         // Only a normal Stop counts as success; Failed, InternalError and ImproperInitialization
         // all return false.
         return TrafficControl == TrafficControl.Stop;
      }

      #endregion Public Methods

      #region Private Methods

      /// <summary>
      /// Private method used to initialize the communications pipeline and set the Authenticator up for the initial
      /// state needed to execute the negotiated protocol.
      /// </summary>
      private void StartProtocol()
      {
         // Protocol.Initialize runs before TrafficControl is set so that the state machine is back
         // at its first message before the loop can run.
         Protocol.Initialize();
         TrafficControl = TrafficControl.Continue;
      }

      #endregion Private Methods

      #region Public Methods

      /// <summary>
      /// Destruction - implemented because the Authenticator's job is done at end of the scope, so it cleans up.
      /// </summary>
      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      /// <summary>
      /// Dispose to clean up all sensitive information.
      /// </summary>
      /// <param name="disposing">True when called from Dispose</param>
      private void Dispose(bool disposing)
      {
         if (!disposed_)
         {
            if (disposing)
            {
               // Both passwords handed in by the caller are disposed here; a caller that keeps
               // using its SecureString after this gets a disposed instance.
               if (newPassword_ != null) newPassword_.Dispose();
               newPassword_ = null;

               if (password_ != null) password_.Dispose();
               password_ = null;

               // The disposed flag is set only on the Dispose(true) path, so a second Dispose does
               // nothing.
               disposed_ = true;
            }
         }
      }

      #endregion Public Methods
   }
}
