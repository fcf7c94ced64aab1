using System;
using System.Collections.Generic;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Mode which denotes a forced controller mode change that may be invoked by user action.
    /// </summary>
    public enum SoftModeChange : int
    {
        /// <summary>
        /// No Change.  The controller will remain in the current state.
        /// </summary>
        NoChange = 0,

        /// <summary>
        /// A mode change to ProgRemote will be invoked.
        /// </summary>
        Program = 1,

        /// <summary>
        /// A mode change to RunRemote will be invoked.
        /// </summary>
        Run = 2
    }

    /// <summary>
    /// Position of controller's physical mechanical switch.
    /// </summary>
    public enum MechSwitchPosition : int
    {
        /// <summary> The Controller's Physical Mechanical Switch is in Program position</summary>
        Program = 0,

        /// <summary> The Controller's Physical Mechanical Switch is in Run position</summary>
        Run = 1,

        /// <summary> The Controller's Physical Mechanical Switch is in Remote Program position</summary>
        Remote = 2
    }

    /// <summary>
    /// Representation of the operating state of the Micro controller.
    /// </summary>
    public enum OperatingState : int
    {
        /// <summary> The Micro controller's operating state is OK.</summary>
        OK = 0,

        /// <summary> The Micro controller's operating state is Faulted.</summary>
        Faulted = 1,

        /// <summary> The Micro controller's operating state is Downloading.</summary>
        Download = 2
    }

    /// <summary>
    /// Size of the space reserved for run mode changes.
    /// </summary>
    public enum RMCReserveSpaceSize : int
    {
        /// <summary>
        /// Larger values reserve more space for run mode changes; LargeMemoryController is a
        /// separate tier.
        /// </summary>
        None = 0,
        Small = 1,
        Medium = 2,
        Large = 3,
        LargeMemoryController = 4
    }

    /// <summary>
    /// Event types raised for run mode changes.
    /// </summary>
    public enum RmdEventTypes : int
    {
        /// <summary>
        /// This is the only event type defined so far.
        /// </summary>
        ModeChanged = 0
    }

    /// <summary>
    /// Run mode change state.
    /// </summary>
    public enum RmdMode : int
    {
        /// <summary>
        /// The values are not contiguous; InTestEdit is 3 and there is no member for 2, so do not
        /// treat a stored value as an index.
        /// </summary>
        None = 0,
        InRmd = 1,
        InTestEdit = 3
    }

    /// <summary>
    /// Datasource for object persistence.
    /// </summary>
    public interface IObjectStore : IDisposable
    {
        /// <summary>
        /// Identifies if the object store is open for
        /// storing or loading objects.
        /// </summary>
        bool IsOpen
        {
            // Every Read and Write overload needs the store to be open; after Close or Dispose
            // this becomes false.
            get;
        }

        /// <summary>
        /// Gets current object manifest for an open store.
        /// </summary>
        ObjectManifest Manifest 
        { 
            // The manifest lists the entries written for each controller and is what
            // Read(IObjectManifestEntry) resolves against.
            get;
        }

        /// <summary>
        /// Writes a controller manifest to the store
        /// </summary>
        void Write(
            string controllerID,       // essentially the catalog id
            string catalogNumber,
            int firmwareMajorRevision,
            int firmwareMinorRevision);

        /// <summary>
        /// Writes a lone serialized representation of an object
        /// to the object store.
        /// </summary>
        void Write(
            string controllerID,
            Guid classID,
            Version typeVersion,
            int instanceID,
            string streamType,
            object obj
            );

        /// <summary>
        /// Writes an list of CIP configuration objects to the object store.
        /// </summary>
        void Write(
            string controllerID,
            params ICIPConfigObject[] objects
            );

        /// <summary>
        /// Reads all objects for a given controller model from an open store.
        /// </summary>
        /// <returns>Returns all objects from disk for a controller.</returns>
        IEnumerable<object> Read(string controllerID);

        /// <summary>
        /// Reads objects for a controller from an open store.
        /// </summary>
        /// <returns>Returns filtered objects from disk for a controller.</returns>
        IEnumerable<object> Read(
            string controllerID,
            bool includeCIPObjects,
            bool includeNonCIPObjects
            );

        /// <summary>
        /// Reads an object from a file on disk based on a manifest entry.
        /// </summary>
        /// <param name="entry">The manifest entry to use.</param>
        /// <returns>The deserialized object or null if the object could not be found or deserialized</returns>
        object Read(IObjectManifestEntry entry);

        /// <summary>
        /// Reads an object from a file on disk based on a unique identifer
        /// </summary>
        /// <param name="controllerID">The controller trait used to identify where to read.</param>
        /// <param name="classID">A unique identifier used to open the file.</param>
        /// <param name="typeVersion">The version of the deserialized type.</param>
        /// <param name="instanceID">The controller trait used to identify where to read.</param>
        /// <returns>The deserialized object or null if the object could not be found or deserialized</returns>
        object Read(string controllerID, Guid classID, System.Version typeVersion, int instanceID);

        /// <summary>
        /// Reads an object from a file on disk based on a unique identifer and
        /// an expected specific data type.
        /// </summary>
        /// <param name="controllerID">The controller trait used to identify where to read.</param>
        /// <param name="type">A unique identifier used to open the file.</param>
        /// <param name="typeVersion">The version of the deserialized type.</param>
        /// <param name="instanceID">The controller trait used to identify where to read.</param>
        /// <returns>The deserialized object or null if the object could not be found or deserialized</returns>
        object Read(string controllerID, Type type, System.Version typeVersion, int instanceID);

        /// <summary>
        /// Reads an object from a file on disk based on a unique identifer and
        /// an expected specific data type.
        /// </summary>
        /// <param name="controllerID">The controller trait used to identify where to read.</param>
        /// <param name="typeVersion">The version of the deserialized type.</param>
        /// <param name="instanceID">The controller trait used to identify where to read.</param>
        /// <returns>The deserialized object or null if the object could not be found or deserialized</returns>
        T Read<T>(string controllerID, System.Version typeVersion, int instanceID);

        /// <summary>
        /// Closes an open object store.
        /// </summary>
        void Close();
    }
}
