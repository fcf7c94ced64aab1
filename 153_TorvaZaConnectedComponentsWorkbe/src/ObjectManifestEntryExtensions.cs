/*
 * Builds the package part URI under which ObjectStore writes and reads an entry's object.
 */
using System;
using System.IO.Packaging;

using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Some extension methods on the IObjectManifestEntry interface
    /// </summary>
    public static class ObjectManifestEntryExtensions
    {
        /// <summary>
        /// Segments are controller, class, version and instance; null controller gives "Global__",
        /// empty GUID the type's short name, no version "undefined". E.g. null, empty, Foo, 2.0, -1
        /// gives "Global__\Foo\2.0\-1".
        /// </summary>
        internal static Uri URI(this IObjectManifestEntry entry)
        {
            Utility.VerifyParamNotNull(entry, "entry");
            return PackUriHelper.CreatePartUri(new Uri(
                string.Format("{0}\\{1}\\{2}\\{3}",
                    (entry.ControllerID != null) ? entry.ControllerID : "Global__",
                    (entry.ClassID != Guid.Empty) ? entry.ClassID.ToString() : entry.Type.Name,
                    (entry.TypeVersion != null) ? entry.TypeVersion.ToString() : "undefined",
                    entry.InstanceID),
                UriKind.Relative));
        }
    }
}
