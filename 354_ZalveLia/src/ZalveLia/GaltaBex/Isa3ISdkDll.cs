using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Windows.Forms;
using ZalveLia.GaltaBex;

namespace ZalveLia.GaltaBex
{
    /// <summary>
    /// <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL linked version.
    /// </summary>
    [Serializable]
    internal abstract partial class Isa3ISdkDll : Isa3ISdk
    {
        /// <summary>
        /// Handle of the DLL.
        /// </summary>
        [NonSerialized]
        private IntPtr _dll;


        /// <summary>
        /// Loads the specified module into the address space 
        /// of the calling process. The specified module may cause other modules to be loaded.
        /// </summary>
        /// <param name="lpFileName">The name of the module.</param>
        /// <returns>If the function succeeds, the return value is a handle to the module.</returns>
        /// <remarks>
        /// <para>
        /// The search for the specified module proceeds in this sequence: the directory from which the application loaded,
        /// the current directory, the system directory, the 16-bit system directory, the Windows directory, and the directories that are listed in the PATH environment variable.
        /// </para>
        /// </remarks>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "LoadLibrary")]
        public static extern IntPtr LoadLibraryW(String lpFileName);

        /// <summary>
        /// Decrements the reference count of the loaded dynamic-link library (DLL).
        /// When the reference count reaches zero, the module is unmapped from the address space of the calling process and the handle is no longer valid.
        /// </summary>
        /// <param name="hModule">A handle to the loaded library module.</param>
        /// <returns>The function returns <see langword="true"/> if it succeeds, <see langword="false"/> if it fails.</returns>
        [DllImport("kernel32.dll", SetLastError = true, EntryPoint = "FreeLibrary")]
        public static extern Boolean FreeLibrary(IntPtr hModule);



        /// <summary>
        /// Initializes a new instance of the <see cref="ZalveLia.GaltaBex.Isa3ISdkDll"/> class.
        /// </summary>
        /// <param name="dll">Handle of the loaded DLL.</param>
        /// <param name="dllFile">The <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <b>dllFile</b> is null.
        /// </exception>
        /// <exception cref="System.BadImageFormatException">
        /// <b>dllFile</b> isn't an <see cref="ZalveLia.GaltaBex.Isa3ISdkDll"/> DLL.
        /// </exception>
        protected Isa3ISdkDll(IntPtr dll, FileInfo dllFile)
            : base(dllFile)
        {
            var success = false;
            try {
                // Pointers are cleared first, so a failure partway through leaves no stale entry
                // points for Dispose to use.
                ResetDllProcs();

                _dll = dll;
                if (IntPtr.Zero == _dll) {
                    // A zero handle still counts as a successful construction; the instance just
                    // reports itself as not loaded.
                    success = true;
                    return;
                }

                InitializeDllProcs();

                success = true;
            } finally {
                if (!success) {
                    // On failure the library is freed before the exception leaves the constructor,
                    // since no caller will hold the instance.
                    Dispose(true);
                }
            }
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before an instance of the <see cref="ZalveLia.GaltaBex.Isa3ISdkDll"/> class is reclaimed by garbage collection.
        /// </summary>
        protected override void ReleaseCore()
        {
            base.ReleaseCore();
            ReleaseDllProcs();
        }

        /// <summary>
        /// Gets a <see langword="boolean"/> value indicating if an <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> has been methods pointers initialized.
        /// </summary>
        protected override unsafe bool LoadedCore
        {
            get
            {
                // Only these three entry points decide Loaded; the others may still be null when
                // this is true.
                return null != _isdefined && null != _getname && null != _defmessage;
            }
        }
        
        /// <summary>
        /// Sets <see langword="static"/>, <see langword="non-readonly"/> fields for <see langword="non-static"/>, <see langword="non-readonly"/> fields
        /// so some code can only be run once instead of in the constructor, taking deserialization into account.
        /// </summary>
        /// <param name="context">Streaming context for the operation.</param>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            ResetDllProcs();

            // The module handle is not serialized, so the library is loaded again by path in the
            // new domain.
            _dll = LoadLibraryW(DllFile.FullName);
            if (IntPtr.Zero != _dll) {
                InitializeDllProcs();
            }
        }

        /// <summary>
        /// Sets method pointers to their initial values.
        /// </summary>
        private unsafe void ResetDllProcs()
        {
            _dll = IntPtr.Zero;

            _isdefined = null;
            _getname = null;
            _defmessage = null;

            _open = null;
            _close = null;
            _send = null;
            _receive = null;
            _abort = null;
        }

        /// <summary>
        /// Unloads the methods see if it's not already done.
        /// </summary>
        private void ReleaseDllProcs()
        {
            if (IntPtr.Zero != _dll) {
                // The return value of FreeLibrary is ignored; the pointers are reset either way so
                // they are never called after the unload.
                FreeLibrary(_dll);
                ResetDllProcs();
            }
        }

        /// <summary>
        /// Gets a <see langword="boolean"/> value indicating if the "Setup" method of an <see cref="ZalveLia.GaltaBex.Isa3ISdkDll"/> is available.
        /// </summary>
        public sealed override unsafe bool SetupAvailable
        {
            get
            {
                return _setup != null;
            }
        }
    }

    /// <summary>
    /// A WindowsForm receiving the Isa3ISdk window message to notify it
    /// that an answer is available to be read.
    /// </summary>
    internal class Isa3ISdkWindow : Form
    {
        /// <summary>
        /// The Isa3ISdk.
        /// </summary>
        private Isa3ISdk _isdk;


        /// <summary>
        /// Initializes a new instance of the <see cref="Isa3ISdkWindow"/> class.
        /// </summary>
        /// <param name="isdk">The Isa3ISdk.</param>
        /// <exception cref="System.ArgumentNullException">
        /// isdk is null.
        /// </exception>
        public Isa3ISdkWindow(Isa3ISdk isdk)
        {
            var success = false;
            try {
                if (null == isdk) {
                    throw new ArgumentNullException("isdk");
                }

                _isdk = isdk;

                success = true;
            } finally {
                if (!success) {
                    Dispose(true);
                }
            }
        }

        /// <summary>
        /// The window procedure.
        /// </summary>
        /// <param name="m">Windows message.</param>
        protected override void WndProc(ref Message m)
        {
            // The answer is processed first, and the message still goes on to the default
            // handling.
            if (m.Msg == Isa3ISdk.AnswerWindowMessage) {
                _isdk.ProcessAnswer();
            }
            base.WndProc(ref m);
        }
    }

    /// <summary>
    /// <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL implementation that handles multiple applications at the same time.
    /// Since the <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> is serializable, this class can also support a multiple-appdomain scenario.
    /// </summary>
    [Serializable]
    internal sealed partial class Isa3IsdkMultiApplication : Isa3ISdkDll
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ZalveLia.GaltaBex.Isa3IsdkMultiApplication"/> class.
        /// </summary>
        /// <param name="dll">Handle of the loaded DLL.</param>
        /// <param name="dllFile">The <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <b>dllFile</b> is null.
        /// </exception>
        /// <exception cref="System.BadImageFormatException">
        /// <b>dllFile</b> isn't an <see cref="ZalveLia.GaltaBex.Isa3ISdkDll"/> DLL.
        /// </exception>
        public Isa3IsdkMultiApplication(IntPtr dll, FileInfo dllFile)
            : base(dll, dllFile)
        {
            var success = false;
            try {
                // This runs after the base constructor, which may have returned early on a zero
                // handle, so it is called even when no library was loaded.
                InitializeDllProcs();
                success = true;
            } finally {
                if (!success) {
                    Dispose(true);
                }
            }
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before an instance of the <see cref="ZalveLia.GaltaBex.Isa3ISdkDll"/> class is reclaimed by garbage collection.
        /// </summary>
        protected sealed override void ReleaseCore()
        {
            base.ReleaseCore();

            // This clears the pointers specific to this class, after the base class has freed the
            // library.
            ResetDllProcs();
        }

        /// <summary>
        /// Sets <see langword="static"/>, <see langword="non-readonly"/> fields for <see langword="non-static"/>, <see langword="non-readonly"/> fields
        /// so some code can only be run once instead of in the constructor, taking deserialization into account.
        /// </summary>
        /// <param name="context">Streaming context for the operation.</param>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // The pointers specific to this class are restored after deserialization, alongside
            // those the base class restores.
            InitializeDllProcs();
        }

        /// <summary>
        /// Sets method pointers to their initial values.
        /// </summary>
        private unsafe void ResetDllProcs()
        {
            _ex_open = null;
            _ex_close = null;
            _ex_send = null;
            _ex_receive = null;
            _ex_abort = null;

            _beforedownload = null;
            _afterdownload = null;
        }
    }
}
