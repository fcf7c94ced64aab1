/*
 * Declares a read-only contract that pairs an object GUID with a predicate over SuperTDB values
 * and flags for default, upload and download.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    public interface IConfiselmeBexelection
    {
        Guid ObjectID { get;  }
        Predicate<SuperTDB> FilterByControllerType { get; }
        bool IsByDefault { get;  }
        bool CanUpload { get; }
        bool CanDownload { get; }
        bool CanProgramDownload { get; }
    }
}
