namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// The vendor name of a device, shown through the name editor.
    /// </summary>
    public interface IVendorInfo : IName
    {
    }
}
