namespace LORLEVEX.Model.DSI.ControlIo
{
    using Core;

    /// <summary>
    /// Value object that knows how to load and save
    /// DSI common commands.
    /// </summary>
    public interface IDsiCommonCommandsValue : IWritableData<DsiCommonCommands>, ITrendData
    {
        /// <summary>
        /// Which object we are a value of.
        /// </summary>
        IDsiControlIoClass Manager { get; }
    }
}
