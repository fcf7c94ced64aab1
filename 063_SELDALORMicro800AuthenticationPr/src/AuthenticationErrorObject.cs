namespace SELDALOR.Micro800.AuthenticationProtocol
{
   using TorvaZa.ConnectedComponentsWorkbench.IXL;
   using PipeBase;

   /// <summary>
   /// An Authenticator error object carrying information about what went wrong with the
   /// device authentication
   /// </summary>
   public sealed class AuthenticationErrorObject
   {
      #region Public Constructors

      /// <summary>
      /// Construct a new instance of AuthenticationErrorObject from a CCW error object.
      /// </summary>
      /// <param name="ccwErrorObject">An error object from the CCW communications pipeline</param>
      /// <returns>The object instance</returns>
      public static AuthenticationErrorObject CreateFromCCWErrorObject(CCWErrorObject ccwErrorObject)
      {
         // A null CCW error still yields an object, holding only the defaults set in the
         // constructor.
         AuthenticationErrorObject pe = new AuthenticationErrorObject();
         pe.Initialize(ccwErrorObject);

         return pe;
      }

      #endregion Public Constructors

      #region Private Constructors

      /// <summary>
      /// Initializes a new instance of the AuthenticationErrorObject class.
      /// </summary>
      private AuthenticationErrorObject()
      {
         Connected = false;
         CommsFailure = false;
         MessageDelivered = false;
         // These defaults stay in place when no CIP reply was received, so a failure that never
         // reached the device still reports not authenticated.
         GeneralStatus = IXLConfigStandard.CIPResponse_GeneralStatus.UnknownError;
         ExtendedError = IXLConfigStandard.PrivilegeViolation_ExtendedError.UnknownViolation;
      }

      #endregion Private Constructors

      #region Public Properties

      /// <summary>
      /// True iff the device is connected
      /// </summary>
      public bool Connected { get; private set; }

      /// <summary>
      /// True iff the attempted message could not be sent
      /// </summary>
      public bool CommsFailure { get; private set; }

      /// <summary>
      /// True iff the attempted message was delivered, and the CIP response
      /// is available from the embedded error object.
      /// </summary>
      public bool MessageDelivered { get; private set; }

      /// <summary>
      /// The CIP message general status extracted from the response.
      /// </summary>
      public IXLConfigStandard.CIPResponse_GeneralStatus GeneralStatus { get; private set; }

      /// <summary>
      /// The CIP message extended error extracted from the response.
      /// </summary>
      public IXLConfigStandard.PrivilegeViolation_ExtendedError ExtendedError { get; private set; }

      #endregion Public Properties

      /// <summary>
      /// Insert data from the CCW error object into the current configuration error object.
      /// </summary>
      /// <param name="ccwError">Error object</param>
      private void Initialize(CCWErrorObject ccwError)
      {
         if (ccwError == null) return;

         Connected = ccwError.IsConnected();

         CCWCipErrorObject cipError = ccwError as CCWCipErrorObject;
         if (cipError == null)
         {
            // Without a CIP reply, a nonzero error code means the message could not be delivered;
            // a zero code leaves CommsFailure false.
            CommsFailure = ccwError.ErrorCode != 0;
         }
         else
         {
            MessageDelivered = true;

            // Only the statuses listed here are copied; any other status from the device leaves
            // the UnknownError default.
            switch ((IXLConfigStandard.CIPResponse_GeneralStatus)cipError.GeneralStatus)
            {
               case IXLConfigStandard.CIPResponse_GeneralStatus.Success:
               case IXLConfigStandard.CIPResponse_GeneralStatus.PrivilegeViolation:
               case IXLConfigStandard.CIPResponse_GeneralStatus.PayloadTooSmall:
               case IXLConfigStandard.CIPResponse_GeneralStatus.PayloadTooBig:
               case IXLConfigStandard.CIPResponse_GeneralStatus.InvalidParameter:
                  GeneralStatus = (IXLConfigStandard.CIPResponse_GeneralStatus)cipError.GeneralStatus;
                  break;
            }

            if (GeneralStatus == IXLConfigStandard.CIPResponse_GeneralStatus.PrivilegeViolation)
            {
               // Extended errors are mapped only for PrivilegeViolation and only for codes 0 to 5;
               // larger codes keep UnknownViolation.
               if (cipError.ExtendedError <= 5) ExtendedError = (IXLConfigStandard.PrivilegeViolation_ExtendedError)cipError.ExtendedError;
            }
         }
      }
   }
}
