// Stand-in for the shell's internal interop assembly (Microsoft.Internal.VisualStudio.Interop 17.0),
// which no registry serves: only the types that the shell SDK's options page (DialogPage) names on
// its constructor path. It asks the shell for the unified settings manager by its service type; the
// type has no [Guid], so the host shell knows no such service and the page keeps its settings in the
// settings store alone. Before a page loads its settings it has the shell's profile data manager
// complete pending imports, where that manager has this face (the host's has not: the SDK logs that
// and goes on). The SDK's UI contexts take the shell's private context manager where the
// shell's one is that as well (the host's is not: they ask the public one). Copied beside the shell
// example only.
using System;
using System.Reflection;
using Microsoft.VisualStudio.Shell.Interop;

[assembly: AssemblyVersion("17.0.0.0")]

namespace Microsoft.Internal.VisualStudio.Shell.Interop
{
    /// <summary>The service type of the shell's unified settings manager.</summary>
    public interface SVsUnifiedSettingsManager
    {
    }

    /// <summary>The profile data manager's face that completes the pending settings imports before a page loads its settings.</summary>
    public interface IVsProfileLazyImportControl
    {
        void CompletePendingLazyImportsForLoadedPackages();
    }

    /// <summary>The shell's context manager's private face: runs the callback with the contexts' states, under its lock.</summary>
    public interface IVsUIContextManagerPrivate
    {
        void InvokeCallbackUnderLock(Guid[] contexts, UnderLockCallback callback);
    }

    public delegate void UnderLockCallback(ContextStateInfo[] uiContextInfo);

    /// <summary>A UI context's state, as the private context manager hands it to the callback.</summary>
    public struct ContextStateInfo
    {
        public UIContextState State;
    }
}
