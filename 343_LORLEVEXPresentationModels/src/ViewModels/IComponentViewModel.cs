namespace LORLEVEX.PresentationModels.ViewModels
{
    /// <summary>
    /// A view model of one component of a device page; the page's views take it as their data
    /// context, and BlankViewModel stands in where the device has no model for the component.
    /// </summary>
    public interface IComponentViewModel
    {
    }
}
