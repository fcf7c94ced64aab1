namespace ZalveLia.Acf.VsxBase.Utility
{
    using System;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;
    using ZalveLia.Acf.DebugEngine;

    /// <summary>
    /// Follows the shell debugger's mode (design, break, run) and tells the ACF parts when it
    /// changes: editing is allowed only in design mode.
    /// </summary>
    public sealed class DebuggerListener : IAcfDebuggerListener, IVsDebuggerEvents
    {
        private static readonly DebuggerListener _instance = new DebuggerListener();
        private AcfDBGMODE _mode = AcfDBGMODE.DBGMODE_Design;
        private IVsDebugger _debugger;
        private uint _cookie;

        private DebuggerListener()
        {
        }

        public static DebuggerListener Instance
        {
            get { return _instance; }
        }

        public AcfDBGMODE DebugMode
        {
            get { return _mode; }
        }

        public event Action<AcfDBGMODE> OnDebugModeChanged;

        /// <summary>Subscribes to the shell debugger and takes its current mode.</summary>
        public void Init(IServiceProvider provider)
        {
            if (_debugger != null || provider == null)
            {
                return;
            }
            _debugger = provider.GetService(typeof(SVsShellDebugger)) as IVsDebugger;
            if (_debugger == null)
            {
                return;
            }
            ErrorHandler.ThrowOnFailure(_debugger.AdviseDebuggerEvents(this, out _cookie));
            DBGMODE[] mode = new DBGMODE[1];
            if (ErrorHandler.Succeeded(_debugger.GetMode(mode)))
            {
                _mode = (AcfDBGMODE)(int)mode[0];
            }
        }

        public bool IsInitialized()
        {
            return _debugger != null;
        }

        public int OnModeChange(DBGMODE dbgmodeNew)
        {
            AcfDBGMODE mode = (AcfDBGMODE)(int)dbgmodeNew;
            if (mode != _mode)
            {
                _mode = mode;
                Action<AcfDBGMODE> handler = OnDebugModeChanged;
                if (handler != null)
                {
                    handler(mode);
                }
            }
            return VSConstants.S_OK;
        }
    }
}
