namespace LORLEVEX.Model.DSI.DpiExtensions
{
    using Core;

    /// <summary>
    /// Value object that represents the name of the device.
    /// </summary>
    public interface IDsiUserText : IWritableData<string>, ITrendData
    {
        /// <summary>
        /// Which object we are a value of.
        /// </summary>
        IDsiDpiExtensionsClass Manager { get; }

        /// <summary>
        /// Whether or not the user text is supported on the connected
        /// controller fingerprint.
        /// </summary>
        bool ConnectedCommSupports { get; }
    }
}
