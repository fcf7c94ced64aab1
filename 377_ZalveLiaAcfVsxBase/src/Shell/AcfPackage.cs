namespace ZalveLia.Acf.VsxBase.Shell
{
    using System;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// Base of the ACF packages. Besides the package services and tool windows that the shell
    /// registers from the package attributes, it watches the shell's properties: a package loaded
    /// while the shell is still a zombie (starting up) gets <see cref="PostZombieInitialize"/> once
    /// the shell is fully up, when the services of the other packages can be asked for.
    /// </summary>
    public abstract class AcfPackage : Package, IVsShellPropertyEvents
    {
        /// <summary>The subscription to the shell's property changes (0: none).</summary>
        protected uint shellPropertiesChangeEventsCookie;
        private bool _postZombieDone;

        protected IVsShell getVsShell()
        {
            return GetService(typeof(SVsShell)) as IVsShell;
        }

        /// <summary>
        /// Starts watching the zombie state. When the shell is already up, PostZombieInitialize runs
        /// at once.
        /// </summary>
        protected virtual void StartVsShellPropertyChangesMonitoring()
        {
            IVsShell shell = getVsShell();
            if (shell == null)
            {
                return;
            }
            object zombie;
            if (ErrorHandler.Succeeded(shell.GetProperty((int)__VSSPROPID.VSSPROPID_Zombie, out zombie)) && !IsTrue(zombie))
            {
                RunPostZombieInitialize();
                return;
            }
            if (shellPropertiesChangeEventsCookie == 0)
            {
                ErrorHandler.ThrowOnFailure(shell.AdviseShellPropertyChanges(this, out shellPropertiesChangeEventsCookie));
            }
        }

        /// <summary>Runs once the shell has left the zombie state (see the class comment).</summary>
        protected virtual void PostZombieInitialize()
        {
        }

        public int OnShellPropertyChange(int propid, object var)
        {
            if (propid == (int)__VSSPROPID.VSSPROPID_Zombie && !IsTrue(var))
            {
                StopVsShellPropertyChangesMonitoring();
                RunPostZombieInitialize();
            }
            return VSConstants.S_OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopVsShellPropertyChangesMonitoring();
            }
            base.Dispose(disposing);
        }

        private void RunPostZombieInitialize()
        {
            if (_postZombieDone)
            {
                return;
            }
            _postZombieDone = true;
            PostZombieInitialize();
        }

        private void StopVsShellPropertyChangesMonitoring()
        {
            if (shellPropertiesChangeEventsCookie == 0)
            {
                return;
            }
            IVsShell shell = getVsShell();
            if (shell != null)
            {
                shell.UnadviseShellPropertyChanges(shellPropertiesChangeEventsCookie);
            }
            shellPropertiesChangeEventsCookie = 0;
        }

        private static bool IsTrue(object value)
        {
            return value is bool && (bool)value;
        }
    }
}
