namespace LORLEVEX.Model.DSI.FileGroups
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using Core;
    using Parameters;
    using Utilities;

    /// <summary>
    /// Represents the list of element numbers tied to a group.
    /// </summary>
    public interface IDsiGroupElements
        : IWritableData<ReadOnlyCollection<UInt16>>
    {
        /// <summary>
        /// Group that owns these element numbers, and the class that owns that group.
        /// </summary>
        IDsiGroupItem Group { get; }
        IDsiFileGroupsClass Manager { get; }

        /// <summary>
        /// Returns the parameters that the element numbers refer to.
        /// </summary>
        List<IDsiParameterItem> GetGroupParameters();

        bool ConnectedCommSupports { get; }

        /// <summary>
        /// A Result rather than a bool, so that a refusal can carry its cause.
        /// </summary>
        Result SupportsWrites { get; }
    }
}
