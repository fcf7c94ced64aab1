/*
 * Declares the handler signature for error navigation events, taking a sender and
 * ErrorNavigationEventArgs, and an interface whose single method reports a backup project size as
 * a long.
 */
using System.ComponentModel.Composition;
using System.Security.Cryptography;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    public delegate void ErrorNavigationEventHandler(object sender, ErrorNavigationEventArgs args);

    public interface IBackupProjectSizeCollector
    {
        long GetBackupProjectSize();
    }
}
