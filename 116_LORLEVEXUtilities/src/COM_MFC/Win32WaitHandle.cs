/*
 * Wraps raw Win32 handles as WaitHandle objects and makes independent copies of existing wait
 * handles. DuplicateHandle asks the operating system for a second handle in the current process
 * with the same access rights. It then wraps that copy, so the new object owns and closes only its
 * copy and leaves the source handle open.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Microsoft;
using Microsoft.Win32.SafeHandles;

namespace LORLEVEX.Utilities.COM_MFC
{
    public class Win32WaitHandle : WaitHandle
    {
        public Win32WaitHandle(IntPtr handle)
        {
            SafeWaitHandle = new SafeWaitHandle(handle, ownsHandle: true);
        }

        public static Win32WaitHandle DuplicateHandle(WaitHandle handle)
        {
            var currentProcess = Process.GetCurrentProcess().Handle;
            IntPtr duplicatedHandle;
            if (
                !NativeMethods.DuplicateHandle(
                    sourceProcessHandle: currentProcess,
                    sourceHandle: handle.SafeWaitHandle.DangerousGetHandle(),
                    targetProcessHandle: currentProcess,
                    targetHandle: out duplicatedHandle,
                    desiredAccess: 0, inheritHandle: false,
                    options: NativeMethods.DuplicateOptions.DUPLICATE_SAME_ACCESS))
            {
                // A false return from the native call means no copy exists, so no wrapper is
                // built.
                throw new Exception("Could not duplicate handle");
            }
            return new Win32WaitHandle(duplicatedHandle);
        }
    }
}
