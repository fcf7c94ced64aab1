using System;
using Interop.RADrvDBMgr;
using Interop.RADrvClientDataCallBackLib;

namespace COMWrapperDT
{
    /// <summary>
    /// Wraps one drive-control COM object bound to a single schema instance. Callers must call
    /// Dispose to release it, because this class does not implement IDisposable and has no
    /// finalizer.
    /// </summary>
    public class DeviceControlState
    {
        /// <summary>
        /// object of IRADriveControlWithGenericStreamAccess Interface.
        /// </summary>
        protected IRADriveControlWithGenericStreamAccess m_RADrvControl;

        /// <summary>
        /// Schema Instance Number value.
        /// </summary>
        protected int m_nSchemaInstanceNumber;

        /// <summary>
        /// Port/Ethernet Value
        /// </summary>
        protected int m_nPortValue;

        /// <summary>
        /// constructor of DeviceControlState Class.
        /// </summary>
        /// <param name="nPortValue">
        /// Port/Ethernet Value
        /// </param>
        /// <param name="nSchemaInstanceNumber">
        /// Schema Instance Number value.
        /// </param>
        public DeviceControlState(int nPortValue, int nSchemaInstanceNumber)
        {
            // Zero is accepted; only negative schema instance numbers are rejected, and they are
            // rejected before any COM object is created.
            if (nSchemaInstanceNumber < 0)
            {
                throw new NotSupportedException(
                   My.Resources.COMWrapperDTResource.invalid_schema
                   );
            }
            m_nSchemaInstanceNumber = nSchemaInstanceNumber;
            // The port value is only stored here; none of the calls in this class pass it to the
            // drive.
            m_nPortValue = nPortValue;
            //creation of the object for the RADriveControlWithGenericStreamAccess class.
            try
            {
                // Creating the coclass needs the COM component to be registered on this machine.
                // Any failure is rethrown as NotSupportedException with the original message
                // appended, so callers see a single exception type.
                m_RADrvControl = new RADriveControlWithGenericStreamAccess();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Unexpected COM exception: " + ex.Message);
                m_RADrvControl = null;
                throw new NotSupportedException(My.Resources.COMWrapperDTResource.unex_COM_exception + ex.Message);

            }

        }

        /// <summary>
        /// This function is Set Logic Command and Reference value.
        /// </summary>
        /// <param name="nLogicCommand">
        /// Logic command Value
        /// </param>
        /// <param name="nApplicationTimeOutValue">
        /// Application time out value 
        /// </param>
        /// <returns>
        /// Returns integet value
        /// </returns>
        public int SetLogicCommandAndReference(int nLogicCommand, int nApplicationTimeOutValue)
        {
            // Always returns 0. Failures from the COM call are not caught, so they reach the
            // caller as exceptions rather than as a return code.
            m_RADrvControl.SetLogicCommandAndReference(m_nSchemaInstanceNumber, nLogicCommand, nApplicationTimeOutValue);

            return 0;

        }

        /// <summary>
        /// Reads logic status and feedback for this schema instance. Always returns 0, and COM
        /// exceptions propagate to the caller.
        /// </summary>
        public int GetLogicStatusAndFeedBack(out int nLogicStatusValue, out int nFeedBackValue)
        {
            nLogicStatusValue = 0;
            nFeedBackValue = 0;
            m_RADrvControl.GetLogicStatusAndFeedBack(m_nSchemaInstanceNumber, out nLogicStatusValue, out nFeedBackValue);
            return 0;
        }

        /// <summary>
        /// This function is used to set Current Control State.
        /// </summary>
        /// <param name="nApplicationTimeOutValue">
        /// Application time out value
        /// </param>
        /// <returns>
        /// Retruns integer value.
        /// </returns>
        public int SetControlState(int nApplicationTimeOutValue)
        {

            // A timeout of 0 sends isLocal = 0, and any other value, including negative ones,
            // sends isLocal = 1. For example, a timeout of 500 gives isLocal 1 and passes 500
            // along.
            int isLocal = 0;
            if (nApplicationTimeOutValue == 0)
                isLocal = 0;
            else isLocal = 1;

            m_RADrvControl.SetControlState(m_nSchemaInstanceNumber, isLocal, nApplicationTimeOutValue);

            return 0;
        }
        /// <summary>
        /// This function is used to dispose unmanaged code.
        /// </summary>
        public void Dispose()
        {
            // The null check and reset make repeated Dispose calls do nothing after the first. Any
            // method called after Dispose will fail on the null field.
            if (m_RADrvControl != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_RADrvControl);
                m_RADrvControl = null;
            }

        }
    }
}
