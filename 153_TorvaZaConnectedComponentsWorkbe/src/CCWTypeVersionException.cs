using System;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// This exception can indicate that a particular type/version was not compatible with the system.
    /// Specifcially this is used when loading the manifest from an existing project and the versions 
    /// do not position with the current version.  The manifest has version and guid information to help
    /// us determine if the manifest can be loaded or if all or part of the configuration tree should be
    /// ignored and discarded.
    /// </summary>
    public class CCWTypeVersionException
        : TypeVersionException
    {
        /// <summary>
        /// Identifies the project manifest itself as the config object whose version failed.
        /// </summary>
        public static readonly Guid GUID_Manifest = new Guid("928CF420-58FA-4e35-AA98-013491DB1B40");

        /// <summary>
        /// Exception indicating an incompatible version was found
        /// </summary>
        /// <param name="type">Type that was being instantiated</param>
        /// <param name="version">Version of that requested load</param>
        /// <param name="guidConfigObject">The Guid associated with the config object</param>
        public CCWTypeVersionException(Type type,
                                    Version version,
                                    Guid guidConfigObject)
            : base(type, version)
        {
            // These values are kept on this class as well, so callers can read the version and
            // Guid directly.
            this.Version = version;
            this.Guid = guidConfigObject;

        }

        public Guid Guid { get; private set; }

        public Version Version { get; private set; }

        public override string ToString()
        {
            // The Guid comes first so the failing config object is named before the base details.
            return string.Format("Project Version Incompatibility with Guid: {0}\n{1}", this.Guid.ToString(), base.ToString());
        }
    }
}
