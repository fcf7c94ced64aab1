using System;

namespace TORLELIX.ModelInterface
{
    /// <summary>
    /// Describes one entry in a config object manifest. It identifies a device object and where its
    /// data lives.
    /// </summary>
    public interface IConfigObjectManifestEntry
    {
        string DeviceID { get; }

        int ClassCode { get; }

        int InstanceID { get; }

        bool IsCipFile { get; }

        /// <summary>
        /// The location of the entry's data.
        /// </summary>
        Uri URI { get; }

        /// <summary>
        /// The revision of the referenced object, as a System.Version.
        /// </summary>
        Version Revision { get; }

        /// <summary>Streams the type.</summary>
        string StreamType { get; }

        /// <summary>Determines whether [references same object as] [the specified other entry].</summary>
        /// <param name="otherEntry">The other entry.</param>
        /// <returns>
        /// <c>true</c> if [references same object as] [the specified other entry]; otherwise, <c>false</c>.
        /// </returns>
        bool ReferencesSameObjectAs(IConfigObjectManifestEntry otherEntry);
    }
}
