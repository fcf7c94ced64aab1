namespace SELDALOR.Micro800.AuthenticationProtocol
{
   using TorvaZa.ConnectedComponentsWorkbench.IXL;
   using PipeClient;
   using Security;
   using System.Security;

   /// <summary>
   /// This is a set of extension methods that act on the IXLMessaging to provide access to the account management functions
   /// that are supported by the Connected Components Workbench and the 2085 controller.
   /// </summary>
   public static class IXLClientExtensions
   {
      /// <summary>
      /// Request verification and authentication of unverified access to the device's configuration services.
      /// </summary>
      /// <param name="ixlClient">An IXL client instance connected to the device</param>
      /// <param name="keyedState">The keyed state of the device to be communicated with</param>
      /// <param name="ownerID">Owner ID for ConnectedComponentsWorkbench</param>
      /// <param name="capability">If supplied and nonzero, this is the device capabillity for generating encrypted communications</param>
      /// <returns>Authentication error object, either in error state or indicating if the device has been verified and authenticated</returns>
      public static AuthenticationErrorObject Authenticate_UnverifiedAccess(this IXLClient ixlClient, IXLConfigStandard.KeyedState keyedState, string ownerID, out Micro800CryptographicCapability capability)
      {
         // A disconnected client returns null with capability None and never builds an
         // Authenticator, so null can mean either no connection or success.
         if (ixlClient.Connected)
         {
            // The Authenticator is not disposed here, so the SecureStrings given to it are not
            // disposed by this method either.
            Authenticator authenticator = new Authenticator(ixlClient);
            authenticator.Initialize(keyedState, ownerID);

            // The boolean result is ignored; callers cannot tell success from a failed device
            // reply, because both can leave the error object null.
            authenticator.ExecuteProtocol();

            // Capability is read after the run, so it is None when the exchange key reply never
            // arrived or no generator matched.
            capability = authenticator.Capability;
            return authenticator.AuthenticationErrorObject;
         }
         capability = Micro800CryptographicCapability.None;
         return null;
      }

      /// <summary>
      /// Request verification and authentication of unverified access with backup to use password based verification.
      /// </summary>
      /// <param name="ixlClient">An IXL client instance connected to the device</param>
      /// <param name="keyedState">The keyed state of the device to be communicated with</param>
      /// <param name="ownerID">Owner ID for ConnectedComponentsWorkbench</param>
      /// <param name="targetID">Target ID of the device to be communicated with during the password backup procedure</param>
      /// <param name="password">Password for the device - should be validated using ValidatePassword before calling this method</param>
      /// <param name="capability">If supplied and nonzero, this is the device capabillity for generating encrypted communications</param>
      /// <returns>Authentication error object, either in error state or indicating if the device has been verified and authenticated</returns>
      public static AuthenticationErrorObject Authenticate_VerifiedAccess(this IXLClient ixlClient, IXLConfigStandard.KeyedState keyedState, string ownerID, string targetID, SecureString password, out Micro800CryptographicCapability capability)
      {
         if (ixlClient.Connected)
         {
            Authenticator authenticator = new Authenticator(ixlClient);
            // A device that is not Idle_Protected silently falls back to unverified access, and the
            // password is not used.
            authenticator.Initialize(keyedState, ownerID, targetID, password);
            authenticator.ExecuteProtocol();

            capability = authenticator.Capability;
            return authenticator.AuthenticationErrorObject;
         }
         capability = Micro800CryptographicCapability.None;
         return null;
      }

      /// <summary>
      /// Request that a password be set on an unkeyed device.
      /// </summary>
      /// <param name="ixlClient">An IXL client instance connected to the device</param>
      /// <param name="keyedState">The keyed state of the device to be communicated with</param>
      /// <param name="ownerID">Owner ID for ConnectedComponentsWorkbench</param>
      /// <param name="targetID">Target ID of the device to be communicated with during the password backup procedure</param>
      /// <param name="password">New password to set on the device and move this device to the 'Keyed' state - should be validated using
      /// ValidatePassword before calling this method</param>
      /// <param name="hashAlgorithm">This method puts the device into the keyed state, and therefore requires a hash algorithm. This should be
      /// typically the same algorithm that's been used to perform the operations set out already.</param>
      /// <returns>Authentication error object, either in error state or indicating if the device has been verified and authenticated</returns>
      public static AuthenticationErrorObject Authenticate_SetPassword(this IXLClient ixlClient, IXLConfigStandard.KeyedState keyedState, string ownerID, string targetID, SecureString password, Micro800CryptographicCapability hashAlgorithm)
      {
         if (ixlClient.Connected)
         {
            Authenticator authenticator = new Authenticator(ixlClient);
            // A device that is not unkeyed sends no message and returns null, just as a successful
            // run does.
            authenticator.InitializeSetPassword(keyedState, ownerID, targetID, password, hashAlgorithm);
            authenticator.ExecuteProtocol();

            return authenticator.AuthenticationErrorObject;
         }
         return null;
      }

      /// <summary>
      /// Request that the password of a keyed device be changed.
      /// </summary>
      /// <param name="ixlClient">An IXL client instance connected to the device</param>
      /// <param name="keyedState">The keyed state of the device to be communicated with</param>
      /// <param name="ownerID">Owner ID for ConnectedComponentsWorkbench</param>
      /// <param name="targetID">Target ID of the device to be communicated with during the password backup procedure</param>
      /// <param name="oldPassword">Current Password for the device - should be validated using ValidatePassword before calling this method, and will be
      /// required as 'old' password information in this change password message.</param>
      /// <param name="newPassword">New password to set on the device - should be validated using
      /// ValidatePassword before calling this method</param>
      /// <param name="hashAlgorithm">This method keeps the device in the keyed state, and therefore requires a hash algorithm. This should be
      /// typically the same algorithm that's been used to perform the operations set out already.</param>
      /// <returns>Authentication error object, either in error state or indicating if the device has been verified and authenticated</returns>
      public static AuthenticationErrorObject Authenticate_ChangePassword(this IXLClient ixlClient, IXLConfigStandard.KeyedState keyedState, string ownerID, string targetID, SecureString oldPassword, SecureString newPassword, Micro800CryptographicCapability hashAlgorithm)
      {
         if (ixlClient.Connected)
         {
            Authenticator authenticator = new Authenticator(ixlClient);
            // The old password and the new one are both handed to the Authenticator, which takes
            // ownership of them; the caller should not reuse them once they are disposed.
            authenticator.InitializeChangePassword(keyedState, ownerID, targetID, oldPassword, newPassword, hashAlgorithm);
            authenticator.ExecuteProtocol();

            return authenticator.AuthenticationErrorObject;
         }
         return null;
      }

      /// <summary>
      /// Request a clear password command on a secured device.
      /// </summary>
      /// <param name="ixlClient">An IXL client instance connected to the device</param>
      /// <param name="keyedState">The keyed state of the device to be communicated with</param>
      /// <param name="ownerID">Owner ID for ConnectedComponentsWorkbench</param>
      /// <param name="targetID">Target ID of the device to be communicated with during the password backup procedure</param>
      /// <param name="password">Password of the device to clear - should be validated using ValidatePassword before calling this method</param>
      /// <param name="hashAlgorithm">The hash algorithm used to encrypt the password information. This should be
      /// typically the same algorithm that's been used to perform the operations set out already.</param>
      /// <returns>Authentication error object, either in error state or indicating if the device has been verified and authenticated</returns>
      public static AuthenticationErrorObject Authenticate_ClearPassword(this IXLClient ixlClient, IXLConfigStandard.KeyedState keyedState, string ownerID, string targetID, SecureString password, Micro800CryptographicCapability hashAlgorithm)
      {
         if (ixlClient.Connected)
         {
            Authenticator authenticator = new Authenticator(ixlClient);
            // A device that is not keyed sends no message here, and the call returns null.
            authenticator.InitializeClearPassword(keyedState, ownerID, targetID, password, hashAlgorithm);
            authenticator.ExecuteProtocol();

            return authenticator.AuthenticationErrorObject;
         }
         return null;
      }
   }
}
