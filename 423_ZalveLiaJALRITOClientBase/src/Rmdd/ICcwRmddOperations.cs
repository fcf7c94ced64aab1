using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Control;

namespace ZalveLia.JALRITO.ClientBase.Rmdd
{
    /// <summary>
    /// The run-mode download operations on the running controller: enter and leave the run-mode
    /// change, build and download the edited logic as test logic, then accept it (it becomes the
    /// project on the controller) or revert it (the logic before the change comes back). Each
    /// failure comes as one of the CcwRmdd exceptions below.
    /// </summary>
    public interface ICcwRmddOperations
    {
        void EnterRunModeChange();

        void ExitRunModeChange(bool stopDebugging);

        void TestLogicChanges(IAcfResource resource);

        void AcceptLogicChanges(IAcfResource resource);

        void RevertLogicChanges(IAcfResource resource);
    }

    /// <summary>
    /// Service type under which the run-mode download offers its operations (no file gives its
    /// GUID: this one is new).
    /// </summary>
    [Guid("3b0e5e1d-6f0a-4d47-9b8e-2a6f1f0c9d41")]
    public interface SCcwRmddOperations
    {
    }

    public class CcwRmddException : Exception
    {
        public CcwRmddException(string message) : base(message) { }
    }

    public class CcwRmddBuildFailedException : CcwRmddException
    {
        public CcwRmddBuildFailedException(string message) : base(message) { }
    }

    public class CcwRmddDownloadFailedException : CcwRmddException
    {
        public CcwRmddDownloadFailedException(string message) : base(message) { }
    }

    public class CcwRmddMemoryException : CcwRmddException
    {
        public CcwRmddMemoryException(string message) : base(message) { }
    }

    public class CcwRmddTestFailedException : CcwRmddException
    {
        public CcwRmddTestFailedException(string message) : base(message) { }
    }

    public class CcwRmddDebugFailedException : CcwRmddException
    {
        public CcwRmddDebugFailedException(string message) : base(message) { }
    }

    public class CcwRmddAcceptFailedException : CcwRmddException
    {
        public CcwRmddAcceptFailedException(string message) : base(message) { }
    }

    public class CcwRmddRevertFailedException : CcwRmddException
    {
        public CcwRmddRevertFailedException(string message) : base(message) { }
    }

    public class CcwRmddBackupProjectException : CcwRmddException
    {
        public CcwRmddBackupProjectException(string message) : base(message) { }
    }

    public class CcwRmddMissingBackupException : CcwRmddException
    {
        public CcwRmddMissingBackupException(string message) : base(message) { }
    }
}
