// Stand-in for the activation client's managed loader (TorvaZa.FactoryTalk.FTAManagedApp.FTAApp),
// which starts the native licence runtime of the activation product; that runtime and its licence
// server are not rebuilt. It holds only the members that 058 (FTALoader) calls and ALWAYS refuses:
// there is no native activation library behind it, so Init reports that the library could not be
// loaded and nothing is ever checked out. The names here are this stand-in's own.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace TorvaZa.FactoryTalk.FTAManagedApp
{
    /// <summary>Result of Init, in the order of 058's eFTAAppInit (its callers cast one to the other).</summary>
    public enum FTAAppInitResult
    {
        Started,
        EventNotCreated,
        ThreadNotCreated,
        LibraryNotLoaded,
        RuntimeNotInitialized,
        LibraryPathInvalid,
        CommonLibraryNotLoaded
    }

    public class FTAApp : IDisposable
    {
        /// <summary>Owner window for the runtime's dialogs; kept, never used, since no dialog is shown.</summary>
        public IWin32Window Owner { get; private set; }

        /// <summary>No activation runtime is installed with this stand-in: the start always fails.</summary>
        public FTAAppInitResult Init(string uniqueID, string productID, string stubPath, bool hasUI, IWin32Window owner, CultureInfo culture)
        {
            Owner = owner;
            return FTAAppInitResult.LibraryNotLoaded;
        }

        public void SetHwndOwner(IWin32Window owner)
        {
            Owner = owner;
        }

        public void Dispose()
        {
            Owner = null;
        }
    }
}
