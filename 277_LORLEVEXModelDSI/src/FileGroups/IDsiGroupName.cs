namespace LORLEVEX.Model.DSI.FileGroups
{
    using Core;
    /// <summary>
    /// Represents the name of the group.
    /// </summary>
    public interface IDsiGroupName : IWritableData<string>, ITrendData
    {
        /// <summary>
        /// Group that this name belongs to, and the class that owns it.
        /// </summary>
        IDsiGroupItem Group { get; }
        IDsiFileGroupsClass Manager { get; }

        /// <summary>
        /// Whether the connected controller supports this name.
        /// </summary>
        bool ConnectedCommSupports { get; }
    }
}
