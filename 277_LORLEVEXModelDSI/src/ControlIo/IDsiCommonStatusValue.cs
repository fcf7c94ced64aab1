namespace LORLEVEX.Model.DSI.ControlIo
{
    using Core;

    /// <summary>
    /// Value object that knows how to load DSI common statuses
    /// and notify registered parties when they are updated.
    /// </summary>
    public interface IDsiCommonStatusValue : IChangingData<DsiCommonStatuses>, ITrendData
    {
        /// <summary>
        /// Which object we are a value of.
        /// </summary>
        IDsiControlIoClass Manager { get; }
    }
}
