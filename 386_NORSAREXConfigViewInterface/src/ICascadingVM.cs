namespace NORSAREX.ConfigViewInterface
{
    /// <summary>
    /// View model of one cascaded light-curtain pair, as handed out by IHwSetupVM.CascadingVMs
    /// and bound as DataContext of a cascading pair control.
    /// </summary>
    public interface ICascadingVM
    {
    }
}
