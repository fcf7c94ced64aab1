using System;
using System.Runtime.InteropServices;
using System.Threading;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Comm.RSLinx
{
    /// <summary>
    /// One message in flight through the RSLinx API: the response message and its callback, and
    /// the unmanaged reply and extended-status buffers (with their size slots) that the API fills.
    /// The buffers are freed once, by Dispose or the finalizer.
    /// </summary>
    internal class MessageHandler : IDisposable
    {
        private const int MaxResponseSize = 502;
        private int m_disposed;

        public MessageHandler()
        {
            ResponseDataIntPtr = Marshal.AllocHGlobal(MaxResponseSize);
            ResponseSizeIntPtr = Marshal.AllocHGlobal(sizeof(uint));
            Marshal.WriteInt32(ResponseSizeIntPtr, MaxResponseSize);
            ExtendedStatusDataIntPtr = Marshal.AllocHGlobal(MaxResponseSize);
            ExtendedStatusSizeIntPtr = Marshal.AllocHGlobal(sizeof(uint));
            Marshal.WriteInt32(ExtendedStatusSizeIntPtr, MaxResponseSize);
        }

        ~MessageHandler()
        {
            Dispose(false);
        }

        public uint UserData { get; set; }

        /// <summary>True when a CIP request went out wrapped in a PCCC command.</summary>
        public bool CipSentViaPccc { get; set; }

        public OnlineResponseMessage Message { get; set; }

        public Action<OnlineResponseMessage> Handler { get; set; }

        public IntPtr ResponseDataIntPtr { get; private set; }

        /// <summary>Holds a 32-bit byte count that starts at the buffer size.</summary>
        public IntPtr ResponseSizeIntPtr { get; private set; }

        public IntPtr ExtendedStatusDataIntPtr { get; private set; }

        public IntPtr ExtendedStatusSizeIntPtr { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (Interlocked.Exchange(ref m_disposed, 1) == 1) return;
            Marshal.FreeHGlobal(ResponseDataIntPtr);
            Marshal.FreeHGlobal(ResponseSizeIntPtr);
            Marshal.FreeHGlobal(ExtendedStatusDataIntPtr);
            Marshal.FreeHGlobal(ExtendedStatusSizeIntPtr);
            ResponseDataIntPtr = ResponseSizeIntPtr = ExtendedStatusDataIntPtr = ExtendedStatusSizeIntPtr = IntPtr.Zero;
        }
    }
}
