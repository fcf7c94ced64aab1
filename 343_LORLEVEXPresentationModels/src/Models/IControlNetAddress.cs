namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// The node address of a device on ControlNet.
    /// </summary>
    public interface IControlNetAddress : IIndexedAddress
    {
    }
}
