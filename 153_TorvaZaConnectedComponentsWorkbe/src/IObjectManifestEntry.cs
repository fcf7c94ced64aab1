using System;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Manifest entry representing storage configuration
    /// </summary>
    public interface IObjectManifestEntry
    {
        /// <summary>
        /// The catalog Id of the controller
        /// </summary>
        string ControllerID
        { 
            // Holds the controller's catalog ID, the same value passed as controllerID to
            // IObjectStore.
            get; 
        }

        /// <summary>
        /// Represents the type of object that is being stored
        /// </summary>
        Guid ClassID
        { 
            get;
        }

        /// <summary>
        /// Stores deserialization type. 
        /// </summary>
        Type Type
        { 
            get; 
        }

        /// <summary>
        /// Stores the version of the deserialized type. This should be used to confirm
        /// the correct deserialization of the object from disk.
        /// </summary>
        Version TypeVersion
        { 
            // Check this against the expected version before deserializing; reads with a
            // mismatched version return null.
            get; 
        }

        /// <summary>
        /// Represents an object instance. An instance likewise implies locale or user store 
        /// identification as well as attributes for same or different controllers. 
        /// For example. One may choose to store I/O modules that are fixed. The CIP instance ID
        /// is mutable depending on how one may instantiate the controller.
        /// </summary>
        int InstanceID
        { 
            // Instances can differ from one controller setup to another, so the pair of ClassID
            // and InstanceID identifies an entry only within a single controller.
            get; 
        }

        /// <summary>
        /// One of either: 'bin' or 'xml'.
        /// bin - straight binary serialization
        /// xml - XML serialization
        /// </summary>
        string StreamType
        {
            // Only the values "bin" and "xml" are valid, and the reader dispatches on this string.
            get;
        }

        /// <summary>
        /// Identify whether a data or object is a CIP or non-CIP
        /// </summary>
        bool IsCIPObject
        {
            // IObjectStore.Read filters on this flag when includeCIPObjects or
            // includeNonCIPObjects is given.
            get;
        }

        /// <summary>
        /// Reference equivalent
        /// </summary>
        bool ReferencesSameObjectAs(IObjectManifestEntry otherEntry);
    }
}
