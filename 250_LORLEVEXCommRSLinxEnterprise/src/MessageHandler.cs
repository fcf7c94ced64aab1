/*
 * Owns four blocks of unmanaged memory for a native response: two data buffers of MaxResponseSize
 * bytes and two four-byte size cells preset to that capacity, all handed out as IntPtrs. Alongside
 * them it carries per-request values: a user data word, a PCCC flag, the response message and a
 * callback that takes it. Dispose and the finalizer both lead to Dispose(bool), which frees the
 * four blocks at most once and then zeroes the pointers.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Comm.RSLinxEnterprise
{
    internal class MessageHandler : IDisposable {

        /// <summary>
        /// Byte capacity of each data buffer, and also the value first written into both size
        /// cells.
        /// </summary>
        private const int MaxResponseSize = 502;

        /// <summary>
        /// Starts at 0 and becomes 1 on the first Dispose; it is an int so Interlocked.Exchange can
        /// swap it.
        /// </summary>
        private int m_disposed;

        #region Constructor/Destructor

        public MessageHandler() {
            // Allocate space for response data pointer.
            // Allocated memory will not be moved or released when calling "Marshal".
            // See: https://msdn.microsoft.com/en-us/library/system.runtime.interopservices.marshal.allochglobal(v=vs.110).aspx
            ResponseDataIntPtr = Marshal.AllocHGlobal(MaxResponseSize);

            // Allocate space for response size pointer.
            ResponseSizeIntPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(uint)));

            // Write number of bytes reserved for the responseDataPtr.
            Marshal.WriteInt32(ResponseSizeIntPtr, MaxResponseSize);

            // Allocate space for extended status data pointer
            ExtendedStatusDataIntPtr = Marshal.AllocHGlobal(MaxResponseSize);

            // Allocate space for extended status size pointer
            ExtendedStatusSizeIntPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(uint)));

            // Write number of bytes reserved for the extendedStatusDataPointer
            Marshal.WriteInt32(ExtendedStatusSizeIntPtr, MaxResponseSize);
        }

        /// <summary>
        /// Runs only when Dispose was never called, so the unmanaged blocks are still released;
        /// false marks that managed objects must not be touched here.
        /// </summary>
        ~MessageHandler()
        {
            Dispose(false);
        }

        #endregion

        #region Interface Properties

        public uint UserData { get; set; }

        public bool CipSentViaPccc { get; set; }

        public OnlineResponseMessage Message { get; set; }

        public Action<OnlineResponseMessage> Handler { get; set; }

        #endregion 

        #region IntPtrs

        public IntPtr ResponseDataIntPtr { get; private set; }
        public IntPtr ResponseSizeIntPtr { get; private set; }
        public IntPtr ExtendedStatusDataIntPtr { get; private set; }
        public IntPtr ExtendedStatusSizeIntPtr { get; private set; }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the memory is already freed, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }

        void Dispose(bool disposing)
        {
            // The swap returns the old value, so only the first caller, whether on any thread or
            // in the finalizer, sees 0 and goes on to free; every later call sees 1 and returns.
            var result = Interlocked.Exchange(ref m_disposed, 1);

            if (result == 1) //This object has already been disposed
            {
                return;
            }

            if (disposing)
            {
            }

            try
            {
                Marshal.FreeHGlobal(ResponseDataIntPtr);
                Marshal.FreeHGlobal(ResponseSizeIntPtr);
                Marshal.FreeHGlobal(ExtendedStatusDataIntPtr);
                Marshal.FreeHGlobal(ExtendedStatusSizeIntPtr);
                // Zeroing the properties after freeing keeps them from handing out addresses that
                // are no longer allocated.
                ResponseDataIntPtr = IntPtr.Zero;
                ResponseSizeIntPtr = IntPtr.Zero;
                ExtendedStatusDataIntPtr = IntPtr.Zero;
                ExtendedStatusSizeIntPtr = IntPtr.Zero;
            }
            catch (Exception ex)
            {
                // A failure is logged and asserted in debug builds but not rethrown, so neither
                // Dispose nor the finalizer throws.
                string message = string.Format(CultureInfo.InvariantCulture, "Add a note about this exception in RS.UDC.Comm.RSLinxEnterprise MessageHandler.cs -- {0}", ex);

                Logger.Instance.Info("Add comment about this exception in MessageHandler.cs", ex);

                System.Diagnostics.Debug.Assert(false, message);
            }
        }

        #endregion
    }
}
