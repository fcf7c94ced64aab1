namespace LORLEVEX.Model.DSI.ControlIo
{
    using Core;

    /// <summary>
    /// Value object that knows how to load and notify registered parties
    /// when reference feedback is updated.
    /// </summary>
    public interface IDsiRefFdbkDefinitionValue
        : IChangingData<DsiReferenceFeedback>
    {
        /// <summary>
        /// Which object we are a value of.
        /// </summary>
        IDsiControlIoClass Manager { get; }
    }
}
