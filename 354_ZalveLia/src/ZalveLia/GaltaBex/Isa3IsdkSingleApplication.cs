using ZalveLia.GaltaBex;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace ZalveLia.GaltaBex
{
    /// <summary>
    /// <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL implementation that handles only one application at the same time.
    /// </summary>
    [Serializable]
    internal sealed class Isa3IsdkSingleApplication : Isa3ISdkDll
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ZalveLia.GaltaBex.Isa3IsdkSingleApplication"/> class.
        /// </summary>
        /// <param name="dll">Handle of the loaded DLL.</param>
        /// <param name="dllFile">The <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <b>dllFile</b> is null.
        /// </exception>
        /// <exception cref="System.BadImageFormatException">
        /// <b>dllFile</b> isn't an <see cref="ZalveLia.GaltaBex.Isa3ISdkDll"/> DLL.
        /// </exception>
        public Isa3IsdkSingleApplication(IntPtr dll, FileInfo dllFile)
            : base(dll, dllFile)
        {}

        /// <summary>
        /// Does nothing: the single-application DLL has no BeforeDownload method.
        /// </summary>
        /// <param name="hWnd">Handle of the window on which to callback.</param>
        protected sealed override unsafe void BeforeDownloadCore(HWND__* hWnd)
        {}

        /// <summary>
        /// Does nothing: the single-application DLL has no AfterDownload method.
        /// </summary>
        /// <param name="hWnd">Handle of the window on which to callback.</param>
        /// <param name="ok"><see langword="true"/> in case of successful download, <see langword="false"/> otherwise.</param>
        protected sealed override unsafe void AfterDownloadCore(HWND__* hWnd, [MarshalAs(UnmanagedType.U1)]Boolean ok)
        {}
    }
}
