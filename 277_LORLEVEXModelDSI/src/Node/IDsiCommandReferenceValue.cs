namespace LORLEVEX.Model.DSI.Node
{
    using Core;

    /// <summary>
    /// Value object that knows how to load / save
    /// <see cref="IDsiNode.CommandReference"/>.
    /// </summary>
    public interface IDsiCommandReferenceValue
        : IWritableData<NodeCommandReference>
    {
        /// <summary>
        /// The node we are a value for.
        /// </summary>
        IDsiNode Manager { get; }        
    }
}
