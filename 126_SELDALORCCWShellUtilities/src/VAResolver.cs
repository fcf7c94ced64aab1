using System;
using System.Security.Permissions;
using ZalveLia.Acf.Control;
using Microsoft.Win32.SafeHandles;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using HabProImport;

namespace SELDALOR.CCWShellUtilities
{
    /// <summary>
    /// A wrapper class for a native project handle
    /// </summary>
    class SafePrjHandle : SafeHandle
    {
        public IntPtr Handle
        {
            get { return this.handle; }
        }

        public SafePrjHandle(IntPtr handle) : base(handle, true)
        {
        }

        /// <summary>
        /// A zero handle means invalid. The comparison works for any pointer size.
        /// </summary>
        public override bool IsInvalid
        {
            get { return handle == IntPtr.Zero; }
        }

        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        override protected bool ReleaseHandle()
        {
            // Closes the native project. The result of the close call is ignored and release is
            // always reported as successful.
            HabProInvoke.hplcClose(handle);
            return true;
        }
    }

    /// <summary>
    /// A wrapper class for a native resource handle
    /// </summary>
    class SafeResHandle : SafePrjHandle
    {
        public SafeResHandle(IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// Nothing is released for a resource handle; it is tied to the project handle, which does
        /// the close.
        /// </summary>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        override protected bool ReleaseHandle()
        {
            return true;
        }
    }

    /// <summary>
    /// Helper class for resolving variable names to PLC Virtual Addresses.
    /// </summary>
    partial class VAResolver : IDisposable
    {
        private bool disposed = false;
        private SafePrjHandle prjHandle;
        private SafeResHandle resHandle;
        private const string PROJECTDB = "PrjLibrary.mdb";

        /// <summary>
        /// Disposes this class and removes the PLC project and resource from scope
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, UnmanagedCode = true)]
        private void Dispose(bool disposing)
        {
            // disposed is set only on the disposing path, so a later explicit Dispose still runs
            // even if a finalizer path ran first.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // The project handle is disposed before the resource handle.
                    if (prjHandle != null && !prjHandle.IsInvalid)
                    {
                        prjHandle.Dispose();
                    }

                    if (resHandle != null && !resHandle.IsInvalid)
                    {
                        resHandle.Dispose();
                    }

                    disposed = true;
                }
            }
        }

        /// <summary>
        /// Get the VA from Variable Name
        /// </summary>
        /// <param name="variableName">The variable name to resolve</param>
        /// <param name="returnVa">The address</param>
        /// <returns></returns>
        internal VAResolverErrorFlag GetVA(string variableName, ref uint returnVa)
        {
            VAResolverErrorFlag errorFlag = VAResolverErrorFlag.NO_ERROR;

            //get the object's address
            HabProInvoke.str_HabPlcVD lpVd = new HabProInvoke.str_HabPlcVD();
            // Fails with UNRESOLVED_VARIABLE_ADDRESS if the name is unknown. In that case returnVa still
            // receives ulAddr from the default struct.
            if (!HabProInvoke.hplcGetVarDescription(resHandle.Handle, variableName, ref lpVd))
            {
                errorFlag = VAResolverErrorFlag.UNRESOLVED_VARIABLE_ADDRESS;
            }

            returnVa = lpVd.ulAddr;

            return errorFlag;
        }
    }
}
