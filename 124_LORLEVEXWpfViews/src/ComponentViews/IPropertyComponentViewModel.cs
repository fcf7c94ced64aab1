using LORLEVEX.PresentationModels.ViewModels;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// View model of the device properties component: the view shows the hardware view it holds.
    /// </summary>
    public interface IPropertyComponentViewModel : IComponentViewModel
    {
        object HardwareView { get; }
    }
}
