/*
 * Resolves variable names to addresses in a project's PrjLibrary.mdb through native HabProInvoke
 * calls. VAResolver opens the project and walks its resources until one name matches the requested
 * resource, ignoring case. GetVA then looks variables up on that resource handle. On dispose,
 * SafePrjHandle closes the project handle, while SafeResHandle releases nothing, so only the
 * project handle is closed.
 */
using HabProImport;
using ZalveLia.Acf.Control;
using SELDALOR.Micro800.Globalization;
using System;
using System.Runtime.InteropServices;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// Owns a native project handle and closes it with hplcClose when released.
    /// </summary>
    internal class SafePrjHandle : SafeHandle
    {
        public SafePrjHandle(IntPtr handle)
            : base(handle, true)
        {
        }

        /// <summary>
        /// Exposes the raw pointer for native calls; the wrapper still decides when it is released.
        /// </summary>
        public IntPtr Handle
        {
            get { return this.handle; }
        }

        public override bool IsInvalid
        {
            // Compares the full pointer width, so the check also works in a 64-bit process.
            get { return this.handle == IntPtr.Zero; }
        }

        [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.MayFail)]
        protected override bool ReleaseHandle()
        {
            HabProInvoke.hplcClose(handle);
            return true;
        }
    }

    /// <summary>
    /// Inherits the zero-pointer check but releases nothing, so dropping a resource handle never
    /// calls hplcClose on it.
    /// </summary>
    internal class SafeResHandle : SafePrjHandle
    {
        public SafeResHandle(IntPtr handle)
            : base(handle)
        {
        }

        [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.MayFail)]
        protected override bool ReleaseHandle()
        {
            return true;
        }
    }

    internal class VAResolver : IDisposable
    {
        private SafePrjHandle prjHandle;
        private SafeResHandle resHandle;
        private bool disposed = false;

        /// <summary>
        /// Builds the path by appending a backslash and PrjLibrary.mdb to projectFullPath. Failures
        /// only print a message. If the first description cannot be read, the first resource handle
        /// is kept. If no name matches, resHandle ends on the last resource tried or on an invalid
        /// handle.
        /// </summary>
        public VAResolver(string projectFullPath, IAcfResource resource)
        {
            string dir = projectFullPath;
            dir += @"\";
            dir += @"PrjLibrary.mdb";

            prjHandle = new SafePrjHandle(HabProInvoke.hplcOpen(dir));
            resHandle = new SafeResHandle(HabProInvoke.hplcGetFirstRes(prjHandle.Handle));

            if (resHandle.IsInvalid)
                Console.WriteLine(DataAndMetadataRes.MBMappingResourceHandleMessage);

            HabProInvoke.str_AsPlcRD rd = new HabProInvoke.str_AsPlcRD();

            if (!HabProInvoke.asGetResDescription(resHandle.Handle, ref rd))
            {
                Console.WriteLine(DataAndMetadataRes.MBMappingCanNotGetHandleMessage);
                return;
            }

            // The loop ends on a name match, or when no further resource description can be read.
            while (!string.Equals(rd.szResourceName, resource.Name, StringComparison.OrdinalIgnoreCase))
            {
                // Each step replaces the previous resource wrapper; because SafeResHandle releases
                // nothing, no native call is made for the old one.
                resHandle = new SafeResHandle(HabProInvoke.hplcGetNextRes(resHandle.Handle));
                if (resHandle.IsInvalid || !HabProInvoke.asGetResDescription(resHandle.Handle, ref rd))
                    break;
            }
        }

        /// <summary>
        /// Looks the name up on the resource the constructor chose. returnVa is overwritten with
        /// vd.ulAddr even when the lookup fails, so it is meaningful only when the result is true.
        /// </summary>
        internal bool GetVA(string variableAccessName, ref UInt32 returnVa)
        {
            HabProInvoke.str_HabPlcVD vd = new HabProInvoke.str_HabPlcVD();
            bool result = HabProInvoke.hplcGetVarDescription(resHandle.Handle, variableAccessName, ref vd);

            if (!result)
                Console.WriteLine(String.Format(DataAndMetadataRes.MBMappingAddressCanNotResolvedMessage, variableAccessName), true);

            returnVa = vd.ulAddr;

            return result;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, UnmanagedCode = true)]
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (prjHandle != null)
                        if (!prjHandle.IsInvalid)
                            prjHandle.Dispose();

                    if (resHandle != null)
                        if (!resHandle.IsInvalid)
                            resHandle.Dispose();

                    disposed = true;
                }
            }
        }
    }
}
