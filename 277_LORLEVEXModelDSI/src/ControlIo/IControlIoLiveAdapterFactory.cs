namespace LORLEVEX.Model.DSI.ControlIo
{
    using Core;
    using StdDrive.ControlIo;

    /// <summary>
    /// Provides reader instances to dependent objects.
    /// </summary>
    public interface IControlIoLiveAdapterFactory
    {
        /// <summary>
        /// Returns the reader that loads the reference feedback into the given value object. Each
        /// owner gets its own reader.
        /// </summary>
        IReadable GetReferenceFeedbackReadSource(IDsiRefFdbkDefinitionValue owner);
    }
}
